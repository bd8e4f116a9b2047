/*
 * Shapes for student leave reports. StudentLeaveReportBO carries the filters (branch, class,
 * section, staff, student, a date range, a status and an Action) and two result lists. One list
 * has a row per leave and the other a summary per student. ResponseStudenLeaveReport wraps a list
 * of them with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class StudentLeaveReportBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StaffId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// FromDate, Status and ToDate are plain strings, so this type enforces no date format and
        /// no set of status values.
        /// </summary>
        public string FromDate { get; set; }
        public string Status { get; set; }
        public string ToDate { get; set; }
        public string Action { get; set; }
        public List<StudentleaveReportRecord> stdLeaveReportRecord{ get; set; }
        public List<StudentleaveReportRecordStudentWise> stdLeaveReportRecordStudentWise { get; set; }
    }

    public class ResponseStudenLeaveReport
    {
        public List<StudentLeaveReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One leave entry, with the student, class, section and staff ids and names, its dates as
    /// strings, and leaveDuration as an int.
    /// </summary>
    public class StudentleaveReportRecord
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public int SectionId { get; set; }
        public int StaffId { get; set; }
        public int ClassId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string LeaveStatus { get; set; }
        public string  ClassName{ get; set; }
        public string Approveddate { get; set; }
        public string ApprovedRemarks{ get; set; }
        public string CancelOn { get; set; }
        public string SectionName { get; set; }
        public string StaffName { get; set; }
        public int leaveDuration { get; set; }
        public string Remarks { get; set; }
    }
    
    
    /// <summary>
    /// The per-student summary has no dates or ids other than StudentId; it carries only names, a
    /// total leaveDuration and a times count, both as ints.
    /// </summary>
    public class StudentleaveReportRecordStudentWise
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string StaffName { get; set; }
        public int leaveDuration { get; set; }
        public int times { get; set; }
    }

}
