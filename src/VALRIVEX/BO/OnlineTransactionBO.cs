/*
 * Data for an online payment report: OnlineTransactionBO carries the branch and date range of a
 * request and a list of transaction rows, and ResponseOnlineTransaction wraps the results with a
 * code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class OnlineTransactionBO
    {
        public int BranchId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<TransactionList> transactionList { get; set; }
    }

    /// <summary>
    /// Every field is a string, including StudentId, BranchId and Amount, so numeric work needs
    /// parsing first; compared as strings, "100" sorts before "99".
    /// </summary>
    public class TransactionList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RecieptNo { get; set; }
        public string ChalanNo { get; set; }
        public string order_status { get; set; }
        public string response_code { get; set; }
        /// <summary>
        /// A string here, although OnlineTransactionBO.BranchId is an int, so filtering rows by the
        /// parent's branch needs a conversion.
        /// </summary>
        public string BranchId { get; set; }
        public string billing_name { get; set; }
        public string RequestSentdate { get; set; }
        public string tracking_id { get; set; }
        public string mer_amount { get; set; }
        public string Amount { get; set; }
        public string bank_ref_no { get; set; }
        public string Trans_date { get; set; }
        public string MobileNo1 { get; set; }
        public string payment_mode { get; set; }
        public string card_name { get; set; }
        public string status_message { get; set; }
        public string AdmissionNumber { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
    }

    public class ResponseOnlineTransaction
    {
        public List<OnlineTransactionBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
