/*
 * Pairs an Action string, a branch id and a creator id with a list of fee priority rows, and wraps
 * a list of such holders in a response with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeePriorityMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// Each row also carries its own BranchId, and nothing here keeps it equal to the outer
        /// BranchId.
        /// </summary>
        public List<FeePriorityDetailsList> feePriorityDetailsList { get; set; }
        public int CreatedBy { get; set; }
    }

    public class ResponseFeePriorityMasterBO
    {
        public List<FeePriorityMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FeePriorityDetailsList
    {
        public int BranchId { get; set; }
        public int FeeId { get; set; }
        public int PriorityOrder { get; set; }
        public int Id { get; set; }
        public string FeeName { get; set; }
    }
}
