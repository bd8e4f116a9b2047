/*
 * Plain data carriers with no logic: StudentBranchShiftBO holds one student's target branch,
 * class, section, route, fee group and remarks as integer ids plus text, and
 * ResponseStudentBranchShiftBO wraps a list of them with code and message strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudentBranchShiftBO
    {
        public int ToBranchID { get; set; }
        public int StudentID { get; set; }
        public int ClassID { get; set; }
        public int SectionID { get; set; }
        public int RouteId { get; set; }
        public int FeeGroup { get; set; }
        public string Remarks { get; set; }
    }

    public class ResponseStudentBranchShiftBO
    {
        public List<StudentBranchShiftBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
