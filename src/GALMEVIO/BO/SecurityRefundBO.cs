/*
 * Carries security refund records. SecurityRefundBO pairs an Action with a list of SecurityRefund
 * rows. Each row holds a FromDate and ToDate range, an inserting user id, one student's branch,
 * admission, class and hostel details, an amount, remarks and two status strings.
 * ResponseSecurityRefundBO wraps a list of them with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class SecurityRefundBO
    {
        public string Action { get; set; }
        public List<SecurityRefund> ObjectSecurityRefundList { get; set; }
    }

    public class ResponseSecurityRefundBO
    {
        public List<SecurityRefundBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class SecurityRefund
    {
        public int InsertedUserID { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int SecurityRefundId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int StudentId { get; set; }
        public string AdmissionNumber { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string RollNo { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Amount is a string, unlike the int money fields on the receipt and ledger records, so
        /// totals need parsing, and int.Parse throws on a blank value.
        /// </summary>
        public string Amount { get; set; }
        public string Remarks { get; set; }
        public string DeactiveStudent { get; set; }
        public string CreatedOn { get; set; }
        public string SecurityStatus { get; set; }
        public string HostelNo { get; set; }
        public string HostelNoOldSecurity { get; set; }
    }
}
