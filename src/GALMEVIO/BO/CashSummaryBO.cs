/*
 * Carries a cash collection summary: CashSummaryBO gives the branch, school, a date range as
 * strings and a receipt range as ints, and CashSummaryList rows report each receipt with its
 * student, class, payment mode and amounts split by channel. ResponseCashSummaryBO wraps a list of
 * these objects with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class CashSummaryBO
    {
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, so their format and order are not checked; FromReceipt
        /// and ToReceipt likewise have no check that the start is not above the end.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<CashSummaryList> cashSummaryList { get; set; }
        public int CreatedBy { get; set; }
        public int FromReceipt { get; set; }
        public int ToReceipt { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseCashSummaryBO
    {
        public List<CashSummaryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class CashSummaryList
    {
        /// <summary>
        /// These three ids are nullable, so a row can report no branch, receipt or student, which
        /// reads null rather than the 0 a plain int gives.
        /// </summary>
        public int? BranchId { get; set; }
        public int? Receiptno { get; set; }
        public int? StudentId { get; set; }
        public string BranchName { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string PaidDate { get; set; }
        public string PaidStatus { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ChequeDDCardNo { get; set; }
        public string Remarks { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string AdmissionStatus { get; set; }
        public string HostelNo { get; set; }
        /// <summary>
        /// Amounts are whole-number ints, so fractional amounts cannot be held; Card and
        /// BankTransfer below are strings while Cash, Cheque, Swipe, Gateway, Online and UPI are
        /// ints, so only the int ones can be added directly.
        /// </summary>
        public int GrossPayable { get; set; }
        public int BothDiscount { get; set; }
        public int NetPayable { get; set; }
        public int Cash { get; set; }
        public int Cheque { get; set; }
        public int Swipe { get; set; }
        public int Gateway { get; set; }
        public int Online { get; set; }
        public int Paid { get; set; }
        public string Card { get; set; }
        public string BankTransfer { get; set; }
        /// <summary>
        /// Balance is nullable, so for a newly created row Paid reads 0 while Balance reads null.
        /// </summary>
        public int? Balance { get; set; }
        public string BranchCode { get; set; }
        public string Months { get; set; }
        public string UserName { get; set; }
        public string Createdon { get; set; }
        public string CancelByName { get; set; }
        public string Receipts { get; set; }
        public string ReceiptDate { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public int UPI { get; set; }
    }
}
