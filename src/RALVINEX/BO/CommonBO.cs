/*
 * Holds shared lookup rows: branch id and name pairs, and class rows tied to a branch. Each comes
 * with its own response wrapper.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class BranchMaster
    {
        /// <summary>
        /// The members here are camel-cased as branchName and branchId, unlike BranchId elsewhere;
        /// name-based mapping must match this casing.
        /// </summary>
        public string branchName { get; set; }
        public int branchId { get; set; }
    }

    public class ResponseBranch
    {
        public List<BranchMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ClassEntities
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
    }

    /// <summary>
    /// Unlike the other response wrappers, this one has no RecordCount, so callers can only count
    /// responseObject itself.
    /// </summary>
    public class ResponseClassEntities
    {
        public List<ClassEntities> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
