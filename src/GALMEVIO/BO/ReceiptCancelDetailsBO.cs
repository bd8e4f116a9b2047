/*
 * Carries receipt cancellation data. ReceiptCancelDetailsBO pairs an Action with a list of
 * ReceiptCancelDetailsList rows, which hold a student's receipt number, paid date, money columns
 * and admission details. ResponseReceiptCancelDetailsBO wraps a list of them with a code, a
 * message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class ReceiptCancelDetailsBO
    {
        public string Action { get; set; }
        public List<ReceiptCancelDetailsList> recieptcanceldetailsList { get; set; }
    }

    public class ResponseReceiptCancelDetailsBO
    {
        public List<ReceiptCancelDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ReceiptCancelDetailsList
    {
        public int BranchId { get; set; }
        public int Receiptno { get; set; }
        public int StudentId { get; set; }
        public string PaidDate { get; set; }
        /// <summary>
        /// GrossPayable, Concession, DirectDiscount, NetPayable, Paid and Balalnce are independent
        /// ints: nothing here derives one from the others, so whoever fills a row must keep them
        /// consistent.
        /// </summary>
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int DirectDiscount { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int Balalnce { get; set; }
        public string AdmissionNumber { get; set; }
        public string StudentName { get; set; }
    }
}
