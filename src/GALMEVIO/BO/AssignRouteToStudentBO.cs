/*
 * Pairs a student with a route in a branch as three plain ints, and ResponseAssignRouteToStudentBO
 * wraps a list of these with a status code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class AssignRouteToStudentBO
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public int RouteId { get; set; }
    }

    public class ResponseAssignRouteToStudentBO
    {
        public List<AssignRouteToStudentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
