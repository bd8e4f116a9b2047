/*
 * Models a student's path from enquiry through registration to admission in one wide
 * StudentRegistration record. It holds enquiry details, registration and admission flags, fee and
 * payment fields, and branch header fields. Bulk input arrives as ExcelStudentRegistration rows
 * attached through lstRegExcel, each a flat set of text columns. ResponseStudentRegistration
 * returns a list of records with a code, a message, a count and an extra login-info string.
 * Nothing here converts or validates; the classes only hold values.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// Many attributes appear twice, once as an int id and once as display text: GenderId and
    /// Gender, CategoryId and Category, CountryId and Country, CurrentClassId and CurrentClass.
    /// Each pair is independent, so setting one does not update the other.
    /// </summary>
    public class StudentRegistration
    {
        /// <summary>
        /// TransactionType and Amount are text, and TransactionTypeId is a separate int further
        /// down. An Amount such as "1500.00" stays a string until a caller parses it.
        /// </summary>
        public string TransactionType { get; set; }
        public string Amount { get; set; }
        public string Remarks { get; set; }
        public int StudentEnquiryMasterId { get; set; }
        public string FeeGroup { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, so no range check or ordering between them happens
        /// here.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int ClassIdEnquiryFor { get; set; }
        public int SchoolId { get; set; }
        public string BranchName { get; set; }
        public string EnquiryMasterCode { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string DOB { get; set; }
        public string AadharNumber { get; set; }
        /// <summary>
        /// GenderId is 0 when unset, and this type does not require it to agree with the Gender
        /// text.
        /// </summary>
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public string ClassEnquiryFor { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string LandlineNo { get; set; }
        public string EnquiryDate { get; set; }
        public int CategoryId { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public string EWS { get; set; }
        public string ReferalBy { get; set; }
        public string Country { get; set; }
        public int CountryId { get; set; }
        public string State { get; set; }
        public int StateId { get; set; }
        public string City { get; set; }
        public int CityId { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string FatherJob { get; set; }
        public string FatherMaxQualification { get; set; }
        public string MotherJob { get; set; }
        public string MotherMaxQualification { get; set; }
        public string FatherAadharNo { get; set; }
        public string MotherAadharNo { get; set; }
        public string FamilyId { get; set; }
        public string AnniversaryDate { get; set; }
        public string BankAccountNo { get; set; }
        public string CurrentClass { get; set; }
        public int CurrentClassId { get; set; }
        public string CurrentClassPercentage { get; set; }
        public string CurrentSchoolName { get; set; }
        /// <summary>
        /// ShiftPreferenceId and SpecialProblemId pair with text fields in the same way; both
        /// default to 0.
        /// </summary>
        public int ShiftPreferenceId { get; set; }
        public string ShiftPreference { get; set; }
        public string SpecialTalent { get; set; }
        public string SpecialProblem { get; set; }
        public int SpecialProblemId { get; set; }
        public string EnquiryDescription { get; set; }
        /// <summary>
        /// IsActive, AdmissionStatus, IsRegistrationActive, IsRegistration and IsAdmission are ints
        /// rather than bools. Any value can be stored, not just 0 or 1, and each is 0 when unset.
        /// </summary>
        public int IsActive { get; set; }
        public int AdmissionStatus { get; set; }
        public int IsRegistrationActive { get; set; }
        public string RegistrationDate { get; set; }
        public string RegistrationNo { get; set; }
        public int IsRegistration { get; set; }
        public int IsAdmission { get; set; }
        public string AdmissionDate { get; set; }
        public int TransactionTypeId { get; set; }
        public string BankName { get; set; }
        public string ChequeNo { get; set; }
        public string AdmissionNo { get; set; }
        public string Email { get; set; }
        public string FatherAnnualIncome { get; set; }
        public string MotherAnnualIncome { get; set; }
        public string Reference { get; set; }
        public string AlreadyStudyingStudent { get; set; }
        public string AlreadyStudyingStudentClass { get; set; }
        public string AlreadyStudentYearOfJoining { get; set; }
        public string RelationShipWithAlreadyStudyingStudent { get; set; }
        public string IntrestedStudent1 { get; set; }
        public string IntrestedStudent1MobileNo { get; set; }
        public string IntrestedStudent2 { get; set; }
        public string IntrestedStudent2MobileNo { get; set; }
        public string AdvisorName { get; set; }
        public string ContactedAgain { get; set; }
        /// <summary>
        /// TotalFee is text, so it is not tied to or checked against Amount or any other fee field.
        /// </summary>
        public string TotalFee { get; set; }
        /// <summary>
        /// AdmissionStatusNew and StudentAdmissionStatus are text fields, separate from the int
        /// AdmissionStatus, and nothing keeps the three in step.
        /// </summary>
        public string AdmissionStatusNew { get; set; }
        public int SectionId { get; set; }
        public string StudentAdmissionStatus { get; set; }
        public int StudentFeeGroupID { get; set; }
        public string EnrollmentNo { get; set; }
        public string SRNNo { get; set; }
        public string HouseName { get; set; }
        /// <summary>
        /// SubjectList and SubjectIdList carry several subjects in single strings. This type does
        /// not enforce the separator or the pairing of names to ids.
        /// </summary>
        public string SubjectList { get; set; }
        public string SubjectIdList { get; set; }
        public int TransportId { get; set; }
        public int TerminalId { get; set; }
        /// <summary>
        /// Null unless set. When present, it carries imported rows next to the single-record fields
        /// of the same object.
        /// </summary>
        public List<ExcelStudentRegistration> lstRegExcel { get; set; }
        /// <summary>
        /// InsertedUserID is a string here, unlike the int InsertedUserID on Subject.
        /// </summary>
        public string InsertedUserID { get; set; }
        public string Session { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string BranchMobile1 { get; set; }
        public string BranchMobile2 { get; set; }
        public string AffilatedBy { get; set; }
        public string BranchRegistrationNo { get; set; }
        public string ClassMasterName { get; set; }
        public string FeeGroupName { get; set; }
        public string AdmBoarder { get; set; }
        public string AdmScholars { get; set; }
    }

    /// <summary>
    /// Every column is a string, including dates, percentage and amounts, so spreadsheet values are
    /// held exactly as text. The names differ from StudentRegistration (ClassEnquiry against
    /// ClassEnquiryFor, ReferBy against ReferalBy, ShiftPrefrence against ShiftPreference), so
    /// copying between the two must map each field by hand.
    /// </summary>
    public class ExcelStudentRegistration
    {
        public string ClassEnquiry { get; set; }
        public string EnrollmentNo { get; set; }
        public string DOB { get; set; }
        public string FatherName { get; set; }
        public string Gender { get; set; }
        public string MotherName { get; set; }
        public string StudentAadharNumber { get; set; }
        public string StudentName { get; set; }
        public string Category { get; set; }
        public string ClassRegistration { get; set; }
        public string LandlineNo { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        /// <summary>
        /// RegistrationDate is text, so an unparseable date is kept as entered.
        /// </summary>
        public string RegistrationDate { get; set; }
        public string FatherOccupation { get; set; }
        public string FatherQualification { get; set; }
        public string IsEWS { get; set; }
        public string MotherOccupation { get; set; }
        public string ReferBy { get; set; }
        public string SubCategory { get; set; }
        public string FamilyIdNumber { get; set; }
        public string FatherAadharNumber { get; set; }
        public string MotherAadharNumber { get; set; }
        public string MotherQualification { get; set; }
        public string anniversaryDate { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string ParentBankAccountNumber { get; set; }
        public string Pincode { get; set; }
        public string PreviousClass { get; set; }
        public string Description { get; set; }
        public string ExtraTalent { get; set; }
        public string Percentage { get; set; }
        public string PreviousSchoolName { get; set; }
        public string Problem { get; set; }
        public string ShiftPrefrence { get; set; }
        /// <summary>
        /// Holds two sets of payment fields: TransactionType, Amount and Remarks, then
        /// RegistrationAmount and RegistrationRemarks. The type keeps them separate and never
        /// combines them.
        /// </summary>
        public string TransactionType { get; set; }
        public string Amount { get; set; }
        public string Remarks { get; set; }
        public string RegistrationAmount { get; set; }
        public string RegistrationRemarks { get; set; }
    }

    /// <summary>
    /// responseLoginInfo is an extra string that no other response wrapper in these files has, and
    /// RecordCount is set independently of responseObject's count.
    /// </summary>
    public class ResponseStudentRegistration
    {
        public List<StudentRegistration> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
        public string responseLoginInfo { get; set; }
    }
}
