/*
 * Pairs a student with a fee group in a branch as three ints that read 0 when unset, and
 * ResponseAssignFeeGroupToStudentBO wraps a list of these with a code and message.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class AssignFeeGroupToStudentBO
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public int FeeGroupId { get; set; }
    }

    public class ResponseAssignFeeGroupToStudentBO
    {
        public List<AssignFeeGroupToStudentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
