/*
 * Data holders for fee certificates and related student letters, with no behaviour of their own.
 * FeeCertificateBO is both the request, holding a branch, a student, a month range and an
 * admission-number list, and the item type of ResponseFeeCertificateBO.responseObject. Header
 * rows, per-fee detail rows and student detail rows come back in its nested lists. Every list
 * stays null until assigned.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeCertificateBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Two independent ints; nothing here checks that FromMonthValue is no larger than
        /// ToMonthValue.
        /// </summary>
        public int FromMonthValue { get; set; }
        public int ToMonthValue { get; set; }
        public List<FeeCertificateList> feeCertificateList { get; set; }
        public List<FeeCertificateDetailsList> feeDetailsList { get; set; }
        /// <summary>
        /// A single admission number. admissionNoList below can carry many, and the two are not
        /// tied together.
        /// </summary>
        public string Admno { get; set; }
        public List<GameEventList> GameEventList { get; set; }
        public List<AdmissionNoList> admissionNoList { get; set; }
        /// <summary>
        /// Carried as an opaque string; nothing in this type interprets it.
        /// </summary>
        public string dtasstring { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string SubjectToChange { get; set; }
        public string ChangedSubject { get; set; }
        /// <summary>
        /// Held as text, so a numeric use must parse it first and decide what to do with null or
        /// empty input.
        /// </summary>
        public string ChallanAmount { get; set; }
        public string Value { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// A string Id here, while BranchId and StudentId are ints, so comparisons across them need
        /// a conversion.
        /// </summary>
        public string Id { get; set; }
        public string BranchDetails { get; set; }
    }

    public class ResponseFeeCertificateBO
    {
        public List<FeeCertificateBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Header data for one certificate: branch details, student details and print fields. Every
    /// value except BranchId, StudentId and LetterNo is a string.
    /// </summary>
    public class FeeCertificateList
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string BranchMobile1 { get; set; }
        public string BranchMobile2 { get; set; }
        public string BranchAddressLine3 { get; set; }
        public string BranchAddressLine4 { get; set; }
        public string AffilationIdBy { get; set; }
        public string BranchRegistrationNo { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string EnrollmentNo { get; set; }
        public string MobileNo1 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public int StudentId { get; set; }
        public string BranchLogo { get; set; }
        public string AffiliationNo { get; set; }
        public string SchoolCode { get; set; }
        public string Gender { get; set; }
        public string Date { get; set; }
        public string CityName { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// An int, so it defaults to 0 when the source gives no value, and 0 cannot be told apart
        /// from a real letter number 0.
        /// </summary>
        public int LetterNo { get; set; }
        public string HostelNo { get; set; }
    }

    public class FeeCertificateDetailsList
    {
        /// <summary>
        /// The identifying fields are nullable, but GrossPayable, Paid and PerMonthIncome are plain
        /// ints that fall back to 0. A missing amount therefore looks exactly like a zero amount.
        /// </summary>
        public int? BranchId { get; set; }
        public int? Receiptno { get; set; }
        public int? StudentId { get; set; }
        public int? MonthId { get; set; }
        public int? FeeId { get; set; }
        public string FeeName { get; set; }
        public int GrossPayable { get; set; }
        public int Paid { get; set; }
        public int PerMonthIncome { get; set; }
    }

    /// <summary>
    /// Student and branch details for a letter. All dates, including DOB, AdmissionDate and
    /// ClassDate, are plain strings, so their format is whatever the filler supplies.
    /// </summary>
    public class GameEventList
    {
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string AddressLine1 { get; set; }
        public string AdmissionDate { get; set; }
        /// <summary>
        /// Year, Month and Days are three separate strings; nothing here computes any of them from
        /// the dates above.
        /// </summary>
        public string Year { get; set; }
        public string Month { get; set; }
        public string Days { get; set; }
        public string DOB { get; set; }
        public string AadharNumber { get; set; }
        public string SRNNo { get; set; }
        public string CurrentClassId { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo1 { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string BranchAddress { get; set; }
        public string BranchMobile { get; set; }
        public string DisplayBranchName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string BranchPhoneNo { get; set; }
        public string date { get; set; }
        public string StudentImage { get; set; }
        public string BranchLogo { get; set; }
        public string FatherJob { get; set; }
        public string FatherMaxQualification { get; set; }
        public string MotherJob { get; set; }
        public string MotherMaxQualification { get; set; }
        public string Gender { get; set; }
        public string FatherAadharNo { get; set; }
        public string MotherAadharNo { get; set; }
        public string BloodGroup { get; set; }
        public string CategoryName { get; set; }
        public string PermanentEducationNum { get; set; }
        /// <summary>
        /// Plain ints, defaulting to 0 when unset.
        /// </summary>
        public int LetterNo { get; set; }
        public int FeeGroupId { get; set; }
        public string ClassDate { get; set; }
    }

    /// <summary>
    /// A wrapper with one string, so a list of admission numbers can travel as objects rather than
    /// as bare strings.
    /// </summary>
    public class AdmissionNoList
    {
        public string Admno { get; set; }
    }
}
