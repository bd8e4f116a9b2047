/*
 * Carries fee priority settings. PriorityNumberBO pairs an Action with a list of
 * PriorityNumberList rows, each tying a branch and a fee to a priority id and number.
 * ResponsePriorityNumberBO wraps a list of them with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class PriorityNumberBO
    {
        public string Action { get; set; }
        public List<PriorityNumberList> priorityNumberList { get; set; }
    }

    public class ResponsePriorityNumberBO
    {
        public List<PriorityNumberBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class PriorityNumberList
    {
        public int BranchId { get; set; }
        public int FeeId { get; set; }
        public int PriorityId { get; set; }
        public int PriorityNumber { get; set; }
        /// <summary>
        /// IsActive is an int rather than a bool, so any integer value fits.
        /// </summary>
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string FeeName { get; set; }
        public string CreatedOn { get; set; }
    }
}
