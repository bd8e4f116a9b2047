/*
 * Four unrelated property bags with no behavior: a branch paired with a session, a fee-balance row
 * per student, a concession row tied to a receipt, and a homework file update keyed by Id and
 * BranchId.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class SessionByBranch
    {
        public int BranchId { get; set; }
        public string Session { get; set; }
    }
    public class FeeBalanceAppList
    {
        public int StudentId { get; set; }
        public string AdmissionNumber { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// BalanceAmt is an int, as is ConcessionAmount below, so neither can hold a fractional
        /// amount.
        /// </summary>
        public int BalanceAmt { get; set; }
    }
    public class ConcessionDetailBO
    {
        public int BranchId { get; set; }
        public int ReceiptNo { get; set; }
        /// <summary>
        /// AdmissionNo is an int here, while FeeBalanceAppList keeps AdmissionNumber as a string.
        /// </summary>
        public int AdmissionNo { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public int ConcessionAmount { get; set; }
    }
    public class UpdateHomeworkBO
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public int CreatedBy { get; set; }
    }
}
