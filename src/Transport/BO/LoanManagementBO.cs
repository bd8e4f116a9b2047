/*
 * Carries vehicle loan records. LoanManagementBO pairs an Action, creator and branch with a list
 * of loans, and ResponseLoanManagementBO returns a list of such BOs with a code, a message and a
 * count.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    public class LoanManagementBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public List<LoanManagementList> loanManagementList { get; set; }
    }
    public class ResponseLoanManagementBO
    {
        public List<LoanManagementBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class LoanManagementList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public string TransportNo { get; set; }
        /// <summary>
        /// The amounts are doubles, so sums of installments can pick up binary rounding error;
        /// round them before showing or comparing them.
        /// </summary>
        public double ExShowRoomAmount { get; set; }
        public double LoanAmount { get; set; }
        public string LoanDuration { get; set; }
        public double PermonthInstallment { get; set; }
        /// <summary>
        /// DueDate and the loan dates are strings, and nothing in this type checks that
        /// LoanStartDate comes before LoanEndDate.
        /// </summary>
        public string DueDate { get; set; }
        public string Bankname { get; set; }
        public string LoanStartDate { get; set; }
        public string LoanEndDate { get; set; }
        public string LoanCordinator { get; set; }
        public string CordinatorContactNo { get; set; }
        public int NotificationDay { get; set; }
        public string NotificationStatus { get; set; }
    }
}
