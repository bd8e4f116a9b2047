using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for the students of a route or of one round (shift-route relation) in a
    /// branch.
    /// </summary>
    public class StudentListBO
    {
        public int RouteId { get; set; }
        public int BranchId { get; set; }
        public int TransportShiftRouteRelationId { get; set; }
        public List<TransportStudentList> TransportStudentList { get; set; }
    }

    public class ResponseStudentListBO
    {
        public List<StudentListBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One student on a route. Every field, the ids included, is a string as read.
    /// </summary>
    public class TransportStudentList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string ImagePath { get; set; }
        public string AddressLine1 { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string RouteId { get; set; }
        public string RouteName { get; set; }
    }
}
