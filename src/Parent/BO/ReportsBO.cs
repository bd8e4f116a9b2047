using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for the teachers of a class-section and their subjects.
    /// </summary>
    public class ReportsBO
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int BranchId { get; set; }
        public List<ClassSubjectInchargeStaffList> ClassSubjectInchargeStaffList { get; set; }
    }

    public class ResponseReportsBO
    {
        public List<ReportsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A teacher, the subject taught and whether the teacher is class in-charge (as text).
    /// </summary>
    public class ClassSubjectInchargeStaffList
    {
        public string StaffName { get; set; }
        public string StaffCode { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string ClassName { get; set; }
        public string SubjectName { get; set; }
        public string IsClassIncharge { get; set; }
    }
}
