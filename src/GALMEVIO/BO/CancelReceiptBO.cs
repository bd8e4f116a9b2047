/*
 * Carries the details for cancelling a fee receipt, namely branch, student, receipt and challan
 * numbers, a remark and the creating and deleting users, and ResponseCancelReceiptBO wraps a list
 * of them.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class CancelReceiptBO
    {
        public int BranchId { get; set; }
        /// <summary>
        /// ReceiptNo is an int while ChallanNo is a string, so a receipt number with non-digit
        /// characters cannot be held here.
        /// </summary>
        public int ReceiptNo { get; set; }
        public string CancelRemarks { get; set; }
        public int CreatedBy { get; set; }
        public string ChallanNo { get; set; }
        public int StudentId { get; set; }
        public int DeletedBy { get; set; }
    }

    public class ResponseCancelReceiptBO
    {
        public List<CancelReceiptBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
