/*
 * Carries other-fee entries for students. OtherFeeSaveBO holds an Action, one entry's branch,
 * student, month, fee id, amount and remarks, and a list of OtherFeeList rows; those rows add the
 * student and fee names, the creator, the creation time and a fee status. ResponseOtherFeeSaveBO
 * wraps a list of OtherFeeSaveBO with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class OtherFeeSaveBO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string StudentId { get; set; }
        public string Month { get; set; }
        public string OtherFeeId { get; set; }
        /// <summary>
        /// Amount is text in both classes, so summing entries needs parsing, which fails on a blank
        /// or non-numeric value.
        /// </summary>
        public string Amount { get; set; }
        public string Remarks { get; set; }
        public List<OtherFeeList> OtherFeeList { get; set; }
    }

    public class ResponseOtherFeeSaveBO
    {
        public List<OtherFeeSaveBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class OtherFeeList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string Month { get; set; }
        public string OtherFeeId { get; set; }
        public string FeeName { get; set; }
        public string Amount { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string FeeStatus { get; set; }
    }
}
