/*
 * Holds a branch id with a list of rows that pair a student with a fee group id and name, and
 * wraps a list of such holders in a response with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GetFeeGroupDetailsBO
    {
        public int BranchId { get; set; }
        public List<GetFeeGroupDetailsList> getFeeGroupDetailsList { get; set; }
    }

    public class ResponseGetFeeGroupDetailsBO
    {
        public List<GetFeeGroupDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class GetFeeGroupDetailsList
    {
        public string FeeGroup { get; set; }
        /// <summary>
        /// Each row carries its own BranchId, set independently of the outer one.
        /// </summary>
        public int BranchId { get; set; }
        public int StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public int FeeGroupId { get; set; }
    }
}
