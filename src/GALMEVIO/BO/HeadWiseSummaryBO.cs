/*
 * Collects report filters as ids, month bounds, payment text and several selectedValues strings,
 * plus three dtasstring text fields. A response wraps a list of such holders with a code, a
 * message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class HeadWiseSummaryBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int QuarterId { get; set; }
        public int SessionId { get; set; }
        public string PaymentMode { get; set; }
        public string PaymentType { get; set; }
        public string PaidStatus { get; set; }
        public string SearchBy { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string dtasstring { get; set; }
        public string BankName { get; set; }
        /// <summary>
        /// Each selectedValues field is a single string rather than a list, so the code that builds
        /// and reads it decides how several values are packed into it.
        /// </summary>
        public string BranchselectedValues { get; set; }
        public string ReceiptModeselectedValues { get; set; }
        public string FeeStructureselectedValues { get; set; }
        public string FeeUserselectedValues { get; set; }
        public string dtasstring1 { get; set; }
        public string dtasstring2 { get; set; }
        public string NCodeId { get; set; }
        /// <summary>
        /// FromMonth and ToMonth are ints, while FromDate and ToDate are strings, and nothing here
        /// checks that either range is ordered.
        /// </summary>
        public int FromMonth { get; set; }
        public int ToMonth { get; set; }
        public string IsActive { get; set; }
    }

    public class ResponseHeadWiseSummaryBO
    {
        public List<HeadWiseSummaryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
