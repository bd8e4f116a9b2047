/*
 * Carries staff fee challans. StaffFeeBO holds an Action, the payment fields for one challan
 * (branch, mode, receipt, cheque, bank, paid date, display challan, creator, transaction id, clear
 * date) and a list of StaffFeeDetails rows in the property named FeeCancelReport.
 * ResponseStaffFeeBO wraps a list of StaffFeeBO with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class StaffFeeBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string PaymentMode { get; set; }
        public string ReceiptNo { get; set; }
        public string ChequeNo { get; set; }
        public string BankName { get; set; }
        public string PaidDate { get; set; }
        public string DisplayChallan { get; set; }
        public int CreatedBy { get; set; }
        public string TransactionId { get; set; }
        public string ClearDate { get; set; }
        /// <summary>
        /// This list holds StaffFeeDetails, not the FeeCanceDetail type used by the property of the
        /// same name on StudentFeeBO, so the two lists cannot be assigned to each other.
        /// </summary>
        public List<StaffFeeDetails> FeeCancelReport { get; set; }
    }

    public class ResponseStaffFeeBO
    {
        public List<StaffFeeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StaffFeeDetails
    {
        public int Id { get; set; }
        public string ReceiptNo { get; set; }
        public string DisplayChallan { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Narration { get; set; }
        public string ChallanDate { get; set; }
        public string PaidDate { get; set; }
        public int BranchId { get; set; }
        public string Contact { get; set; }
        /// <summary>
        /// Amount and the date fields are strings, so none of them is parsed or range-checked in
        /// this class.
        /// </summary>
        public string Amount { get; set; }
        public string Address { get; set; }
        public string Bank { get; set; }
        public string PaymentMode { get; set; }
        public string ChequeDDNo { get; set; }
        public string TransactionId { get; set; }
        public string ValidUpto { get; set; }
        public string PaidStatus { get; set; }
        public string ClearDate { get; set; }
        public string Remarks { get; set; }
    }
}
