/*
 * Plain data carriers for student enquiries: StudentEnquiry holds one enquiry's fields,
 * ExcelStudentEnquiry holds one spreadsheet-style row with its own field names, and
 * ResponseStudentEnquiry wraps a list of enquiries with a code, a message and a count. None of the
 * classes has constructors, logic or validation; every value is set and read through public
 * auto-properties, so any checks live in the code that fills them.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// Numeric ids sit beside their text labels (BranchId and BranchName, GenderId and Gender,
    /// CategoryId and Category, CityId and City, and so on); nothing here keeps each pair in step,
    /// so changing one without the other leaves them disagreeing.
    /// </summary>
    public class StudentEnquiry
    {
        public int StudentEnquiryMasterId { get; set; }
        public int BranchId { get; set; }
        public int ClassIdEnquiryFor { get; set; }
        public int SchoolId { get; set; }
        public string BranchName { get; set; }
        public string EnquiryMasterCode { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        /// <summary>
        /// Dates here and below are held as strings, so no format or range is enforced and an empty
        /// or unparsable value passes through unchanged.
        /// </summary>
        public string DOB { get; set; }
        public string AadharNumber { get; set; }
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
        public int ShiftPreferenceId { get; set; }
        public string ShiftPreference { get; set; }
        public string SpecialTalent { get; set; }
        public string SpecialProblem { get; set; }
        public int SpecialProblemId { get; set; }
        public string EnquiryDescription { get; set; }
        /// <summary>
        /// IsActive, RegistrationStatus and AdmissionStatus are ints rather than bools, so any
        /// value, not just 0 or 1, can be stored; AdmissionStatusNew further down is a separate
        /// string field with no link to AdmissionStatus.
        /// </summary>
        public int IsActive { get; set; }
        public int RegistrationStatus { get; set; }
        public int AdmissionStatus { get; set; }
        public string FollowUP1 { get; set; }
        public string FollowUP2 { get; set; }
        public string FollowUP3 { get; set; }
        /// <summary>
        /// FromDate and ToDate are plain strings with no check that one comes before the other.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// Total and TotalFee are strings, so any arithmetic on them requires parsing by the
        /// caller.
        /// </summary>
        public string Total { get; set; }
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
        public string TotalFee { get; set; }
        public string AdmissionStatusNew { get; set; }
        /// <summary>
        /// One StudentEnquiry can carry many ExcelStudentEnquiry rows; the list stays null until
        /// assigned, since no constructor creates it.
        /// </summary>
        public List<ExcelStudentEnquiry> lstExcel { get; set; }
        public string InsertedUserID { get; set; }
    }

    /// <summary>
    /// Several names differ from the matching StudentEnquiry fields, for example FatherOccupation
    /// versus FatherJob, ExtraTalent versus SpecialTalent, ShiftPrefrence versus ShiftPreference
    /// and ReferBy versus ReferalBy, so copying between the two needs explicit field-by-field
    /// mapping. Every field here, including Gender, Category and Percentage, is a string with no
    /// matching id.
    /// </summary>
    public class ExcelStudentEnquiry
    {
        public string ClassEnquiry { get; set; }
        public string DOB { get; set; }
        public string FatherName { get; set; }
        public string Gender { get; set; }
        public string LandlineNo { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string MotherName { get; set; }
        public string StudentAadharNumber { get; set; }
        public string StudentName { get; set; }
        public string Category { get; set; }
        public string EnquiryDate { get; set; }
        public string FatherOccupation { get; set; }
        public string FatherQualification { get; set; }
        public string IsEWS { get; set; }
        public string MotherOccupation { get; set; }
        public string MotherQualification { get; set; }
        public string ReferBy { get; set; }
        public string SubCategory { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string FamilyIdNumber { get; set; }
        public string FatherAadharNumber { get; set; }
        public string MotherAadharNumber { get; set; }
        public string ParentBankAccountNumber { get; set; }
        public string Pincode { get; set; }
        public string anniversaryDate { get; set; }
        public string Description { get; set; }
        public string ExtraTalent { get; set; }
        public string Percentage { get; set; }
        public string PreviousClass { get; set; }
        public string PreviousSchoolName { get; set; }
        public string Problem { get; set; }
        public string ShiftPrefrence { get; set; }
    }

    /// <summary>
    /// Same list, responseCode and responseMessage shape as ResponseStudentBranchShiftBO, with an
    /// added count.
    /// </summary>
    public class ResponseStudentEnquiry
    {
        public List<StudentEnquiry> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is set independently of responseObject; nothing ties it to the list's Count,
        /// so it need not equal the number of items actually returned.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
