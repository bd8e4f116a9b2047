/*
 * Data holders for consolidated fee data and challan reconciliation. FeeConsolidateBO carries a
 * branch, class and section filter and an Action string. FeeTVP rows travel in, and consolidated,
 * student, remark and reconciliation rows come back. The same class is the item type of
 * ResponseFeeConsolidateBO.responseObject. Most amounts are strings, so arithmetic requires
 * parsing at the point of use.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeConsolidateBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SecId { get; set; }
        public List<FeeConsolidateList> feeConsolidateList { get; set; }
        public List<FeeDetailsNewList> feeDetailsNewList { get; set; }
        public List<FeeDetailsRemarksList> feeDetailsRemarksList { get; set; }
        /// <summary>
        /// A list of challan payment rows, each holding a challan number, two dates and an int
        /// amount; stays null until assigned.
        /// </summary>
        public List<FeeTVP> FeeTVP { get; set; }
        public string Action { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// FeeReconciliationList and FeeReconciliationList2 have identical members but are distinct
        /// types, so rows cannot be moved between these two lists without copying.
        /// </summary>
        public List<FeeReconciliationList> FeeReconciliationList { get; set; }
        public List<FeeReconciliationList2> FeeReconciliationList2 { get; set; }
    }

    public class ResponseFeeConsolidateBO
    {
        public List<FeeConsolidateBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FeeDetailsRemarksList
    {
        /// <summary>
        /// The student id is a string here, and so is StudentId in FeeConsolidateList, while other
        /// types in this namespace use ints.
        /// </summary>
        public string RStudentID { get; set; }
        public string ChallanNo { get; set; }
        public string Remarks { get; set; }
    }

    public class FeeConsolidateList
    {
        /// <summary>
        /// Each fee head below is a separate string column. Parsing and summing happen elsewhere,
        /// and a null or empty column fails a plain int.Parse.
        /// </summary>
        public string StudentId { get; set; }
        public string Months { get; set; }
        public string ChallanType { get; set; }
        public string AdmissionNumber { get; set; }
        public string QuarterId { get; set; }
        public string Challan { get; set; }
        public string PaidDate { get; set; }
        public string ClearDate { get; set; }
        public string TransactionId { get; set; }
        public string ChequeNo { get; set; }
        public string AdmissionFee { get; set; }
        public string Arrear { get; set; }
        public string Bonafide { get; set; }
        public string DiaryandIDcardCharges { get; set; }
        public string LateFine { get; set; }
        public string Migration { get; set; }
        public string MISC { get; set; }
        public string Other { get; set; }
        public string Preliminary { get; set; }
        public string ProspectusFee { get; set; }
        public string RegistrationFee { get; set; }
        public string RunningMaintenanceCharges { get; set; }
        public string Security { get; set; }
        public string StudentActivityFee { get; set; }
        public string TransferCertificate { get; set; }
        public string Transport { get; set; }
        public string TransportFee { get; set; }
        public string TuitionFee { get; set; }
        /// <summary>
        /// Stored, not computed. A row with TuitionFee "500" and LateFine "50" does not get Total
        /// "550" from this type.
        /// </summary>
        public string Total { get; set; }
        public string TotalDue { get; set; }
        /// <summary>
        /// Classid and sectionid are the only ints in this row, and their casing differs from
        /// ClassId/SectionId elsewhere, so any name-based mapping must use these exact spellings.
        /// </summary>
        public int Classid { get; set; }
        public int sectionid { get; set; }
    }

    public class FeeDetailsNewList
    {
        public int BranchId { get; set; }
        /// <summary>
        /// A string id, unlike the int BranchId, ClassId and SectionId on the same row.
        /// </summary>
        public string StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string IsActive { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
    }

    public class FeeTVP
    {
        public string ChallanNo { get; set; }
        public string ClearDate { get; set; }
        /// <summary>
        /// An int amount beside string dates, so the dates are neither parsed nor checked here.
        /// </summary>
        public int PaidAmount { get; set; }
        public string PaidDate { get; set; }
    }

    public class FeeReconciliationList
    {
        public string Receiptno { get; set; }
        public string ChallanNo { get; set; }
        public int PaidAmount { get; set; }
        public string PaidDate { get; set; }
        public string ClearDate { get; set; }
        /// <summary>
        /// ChallanPaidAmt is text while PaidAmount is an int, and nothing here checks that they
        /// match.
        /// </summary>
        public string ChallanPaidAmt { get; set; }
    }

    public class FeeReconciliationList2
    {
        public string Receiptno { get; set; }
        public string ChallanNo { get; set; }
        public int PaidAmount { get; set; }
        public string PaidDate { get; set; }
        public string ClearDate { get; set; }
        public string ChallanPaidAmt { get; set; }
    }
}
