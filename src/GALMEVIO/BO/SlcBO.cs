/*
 * Plain data carriers with no logic. SlcBO holds a request's action, branch, class, date range,
 * student and security cheque fields, plus a list of SlcList rows. ResponseSlcBO wraps a list of
 * SlcBO with a response code, a message and a record count. SlcList holds one record's student,
 * class, branch and school details, and every date is kept as a string, so nothing here checks its
 * format.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class SlcBO
    {
        public string Action { get; set; }
        /// <summary>
        /// Not initialised, so it stays null until a caller assigns a list.
        /// </summary>
        public List<SlcList> slcList { get; set; }
        /// <summary>
        /// An unset BranchId or StudentId reads as 0 rather than null, so 0 cannot be told apart
        /// from a missing value.
        /// </summary>
        public int BranchId { get; set; }
        /// <summary>
        /// ClassId is a string here but an int in SlcList, so copying between the two needs a
        /// conversion.
        /// </summary>
        public string ClassId { get; set; }
        public string ToDate { get; set; }
        public string FromDate { get; set; }
        public int StudentId { get; set; }
        public string SecurityChequeNo { get; set; }
        public string SecurityChequeIssuedTo { get; set; }
        /// <summary>
        /// The amount is a string, and nothing here checks that it holds a number.
        /// </summary>
        public string SecurityChequeAmount { get; set; }
        public string SecurityChequeReceiverName { get; set; }
        public string SecurityChequeIssueDate { get; set; }
        public string SecurityChequeReceiveDate { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseSlcBO
    {
        /// <summary>
        /// Same shape as the event attendance and purpose responses: a code, a message and a count
        /// beside the list, which stays null until assigned.
        /// </summary>
        public List<SlcBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class SlcList
    {
        public int SlcId { get; set; }
        public int BranchId { get; set; }
        public string TCNumber { get; set; }
        public string SRNNumber { get; set; }
        public string PermanentEduNo { get; set; }
        public int StudentId { get; set; }
        public string Admissionno { get; set; }
        public string Name { get; set; }
        public string Mname { get; set; }
        public string Fname { get; set; }
        public string Nationality { get; set; }
        public string ScheduleCaste { get; set; }
        public string FirstAdmissiondateWithClass { get; set; }
        public string Dob { get; set; }
        /// <summary>
        /// Dob and DobInWords are separate strings, and nothing here keeps them in agreement; the
        /// same holds for the other figure and word pairs below.
        /// </summary>
        public string DobInWords { get; set; }
        public string Lastclass { get; set; }
        public string LastclassInWords { get; set; }
        public string Lastschool { get; set; }
        public string Failedclass { get; set; }
        public string Subjects { get; set; }
        public string QualifiedPromotion { get; set; }
        public string PromotionclassInFigures { get; set; }
        public string PromotionclassInWords { get; set; }
        public string MonthUptoPaid { get; set; }
        public string Concessionname { get; set; }
        public string Workingdays { get; set; }
        public string Presentdays { get; set; }
        public string Nccdetail { get; set; }
        public string Games { get; set; }
        public string Generalconduct { get; set; }
        public string Applicationdate { get; set; }
        public string Issuedate { get; set; }
        public string Reason { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public string IsActive { get; set; }
        public string ChallanNo { get; set; }
        /// <summary>
        /// ClassId is an int, so it defaults to 0 when a row leaves it unset.
        /// </summary>
        public int ClassId { get; set; }
        public string HouseName { get; set; }
        public string CreatedOn { get; set; }
        public string ModifyDate { get; set; }
        public string BranchName { get; set; }
        public string BranchAddress { get; set; }
        public string BranchPhoneNo { get; set; }
        public string BranchEmail { get; set; }
        public string AffiliationNo { get; set; }
        public string SchoolCode { get; set; }
        public string BranchLogo { get; set; }
        public string ChallanStatus { get; set; }
        public string SectionName { get; set; }
        public string ClassMasterName { get; set; }
        public string AadharNumber { get; set; }
        public string RegistrationXI { get; set; }
        public string RegistrationNoix { get; set; }
        public string DeactivateDate { get; set; }
        public string Religion { get; set; }
        public string ProofofDOB { get; set; }
        public string IsSchoolUnderGovt { get; set; }
        public string PermanentEducationNum { get; set; }
    }
}
