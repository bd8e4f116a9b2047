/*
 * Pairs an Action string with a list of fine rows, and wraps a list of such holders in a response
 * with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FineMasterBO
    {
        public string Action { get; set; }
        public List<FineMasterList> fineMasterList { get; set; }
    }

    public class ResponseFineMasterBO
    {
        public List<FineMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FineMasterList
    {
        public int BranchId { get; set; }
        public int FineMasterId { get; set; }
        public int MonthValue { get; set; }
        public string Months { get; set; }
        /// <summary>
        /// Nothing here keeps FineStartDay at or below FineEndDay, or either day within the days of
        /// a month. FineAmt is a whole int.
        /// </summary>
        public int FineStartDay { get; set; }
        public int FineEndDay { get; set; }
        public int FineAmt { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
    }
}
