/*
 * FeeStructureBO holds an Action string, two ids and a set of free-form strings, plus a list of
 * FeeStructureList rows. ResponseFeeStructureBO wraps a list of these holders with a code, a
 * message and a count. Every type only stores values.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeStructureBO
    {
        public string Action { get; set; }
        public List<FeeStructureList> feeStructureList { get; set; }
        public int BranchId { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Narration { get; set; }
        public string Contact { get; set; }
        /// <summary>
        /// Amount and CreatedBy are strings here, while CreatedBy is an int on FeeStructureList, so
        /// moving a value between the two types needs a conversion that can fail on non-numeric
        /// text.
        /// </summary>
        public string Amount { get; set; }
        public string Address { get; set; }
        public string CreatedBy { get; set; }
        public string ChallanDate { get; set; }
        public string PaidDate { get; set; }
        public int Id { get; set; }
        public int SchoolId { get; set; }
    }

    public class ResponseFeeStructureBO
    {
        public List<FeeStructureBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Row type that mixes fee fields with branch display text and payment fields. Amount, LateFine
    /// and every date are strings, so numeric and date checks happen wherever they are parsed.
    /// </summary>
    public class FeeStructureList
    {
        public int BranchId { get; set; }
        public int FeeId { get; set; }
        public string FeeName { get; set; }
        /// <summary>
        /// Optional and IsActive are strings rather than bools, so their accepted values are fixed
        /// by the code that reads and writes them.
        /// </summary>
        public string Optional { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string BranchLogo { get; set; }
        public string BranchName { get; set; }
        public string addressline { get; set; }
        public string DisplayChallan { get; set; }
        public string AddressLine4 { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public string Category { get; set; }
        public string Narration { get; set; }
        public string ChallanDate { get; set; }
        public string PaidDate { get; set; }
        public string ValidUpto { get; set; }
        public string Contact { get; set; }
        public string Amount { get; set; }
        public string Address { get; set; }
        public string Bank { get; set; }
        public string PaymentMode { get; set; }
        public string ChequeDDNo { get; set; }
        public string TransactionId { get; set; }
        public string LateFine { get; set; }
        public string Remarks { get; set; }
        public string PaidStatus { get; set; }
    }
}
