/*
 * Property bags for fee-balance queries and results, with no behaviour. FeeBalanceBO serves as
 * both the filter a caller fills in and the item type of ResponseFeeBalanceBO.responseObject.
 * Results come back through its nested lists: balance rows, receipt counts, receipt details and a
 * receipt total. Every list starts null and every int starts at 0, so a reader cannot tell an
 * unset filter from a real 0.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeBalanceBO
    {
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int ClassId { get; set; }
        public int Status { get; set; }
        public int SecId { get; set; }
        /// <summary>
        /// These two ints are set independently, and nothing here keeps From at or below To.
        /// </summary>
        public int MonthOrderFrom { get; set; }
        public int MonthOrderTo { get; set; }
        public string Action { get; set; }
        public int Amount { get; set; }
        /// <summary>
        /// Carried as an opaque string, the same as dtasstring1 and dtasstring2 below; this type
        /// neither builds nor reads any of them.
        /// </summary>
        public string dtasstring { get; set; }
        public List<FeeBalanceList> feeBalanceList { get; set; }
        public List<ClassIdList> ClassIdList { get; set; }
        /// <summary>
        /// A string, beside the int BranchId above; the two are not linked, so setting one leaves
        /// the other unchanged.
        /// </summary>
        public string BranchIds { get; set; }
        public string MonthFrom { get; set; }
        public string dtasstring1 { get; set; }
        public string dtasstring2 { get; set; }
        public int FeeGroupId { get; set; }
        /// <summary>
        /// FromAdmission/ToAdmission and FromAdm/ToAdm below are two separate pairs, and assigning
        /// one pair does not fill in the other.
        /// </summary>
        public int FromAdmission { get; set; }
        public int ToAdmission { get; set; }
        public int StaffId { get; set; }
        public int StudentId { get; set; }
        public int FromAdm { get; set; }
        public int ToAdm { get; set; }
        public List<ReceiptCounts> ReceiptCounts { get; set; }
        public List<ReceiptCountsDetails> ReceiptCountsDetails { get; set; }
        public List<TotalReceiptCountsDetails> TotalReceiptCountsDetails { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }

    public class ResponseFeeBalanceBO
    {
        public List<FeeBalanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FeeBalanceList
    {
        /// <summary>
        /// Nullable, so a row can hold "no value" apart from 0. Readers must handle null before
        /// doing arithmetic, because in C# an int? null plus 5 gives null rather than 5.
        /// </summary>
        public int? BranchId { get; set; }
        public int? StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string AdmissionStatus { get; set; }
        public string BranchCode { get; set; }
        /// <summary>
        /// Stored as text and not derived from BalanceAmt; nothing here keeps the two consistent.
        /// </summary>
        public string BalanceMonths { get; set; }
        public int? BalanceAmt { get; set; }
        public string HostelNo { get; set; }
        public string dtasstring { get; set; }
    }

    /// <summary>
    /// Each entry pairs a class with a section, plus a Row value, so one request can carry several
    /// class/section combinations.
    /// </summary>
    public class ClassIdList
    {
        public int ClassId { get; set; }
        public int Row { get; set; }
        public int SectionId { get; set; }
    }

    public class ReceiptCounts
    {
        /// <summary>
        /// These are stored counts, not computed ones. TotalCount is not worked out from the other
        /// five fields, so 3 same-date receipts plus 2 back-date receipts do not by themselves set
        /// TotalCount to 5.
        /// </summary>
        public int TotalCount { get; set; }
        public int SameDateReceipts { get; set; }
        public int AdvanceDateReceipt { get; set; }
        public int CanceledReceipt { get; set; }
        public int BackDateReceipt { get; set; }
        public int UpdatedReceipt { get; set; }
    }

    public class ReceiptCountsDetails
    {
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public string AdmissionNumber { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo { get; set; }
        public string Paid { get; set; }
        public string PaymentMode { get; set; }
        public string ReceiptNo { get; set; }
        public string paidStatus { get; set; }
        public string PaidDate { get; set; }
    }

    public class TotalReceiptCountsDetails
    {
        public string Paid { get; set; }
    }
}
