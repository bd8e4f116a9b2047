/*
 * Names one student, one concession, the branch and the creating user, with no Action field, and
 * ResponseAssignConcessionToStudentBO wraps a list of these with a status code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class AssignConcessionToStudentBO
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public int ConcessionId { get; set; }
        public int CreatedBy { get; set; }
    }

    public class ResponseAssignConcessionToStudentBO
    {
        public List<AssignConcessionToStudentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
