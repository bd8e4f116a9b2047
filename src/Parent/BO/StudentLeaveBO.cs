using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for a student's leave: apply (the leave is StudentLeaveList[0]), cancel,
    /// approve, and the leaves of a student or of a staff member's students.
    /// </summary>
    public class StudentLeaveBO
    {
        public string Action { get; set; }
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public int LeaveId { get; set; }
        public int StaffId { get; set; }
        public int CreatedBy { get; set; }
        public int CancelBy { get; set; }
        public List<StudentLeaveList> StudentLeaveList { get; set; }
    }

    public class ResponseStudentLeaveBO
    {
        public List<StudentLeaveBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One leave with its approval or cancellation. Dates, duration and StaffId are text as read.
    /// </summary>
    public class StudentLeaveList
    {
        public int LeaveId { get; set; }
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public string Session { get; set; }
        public string FromDate { get; set; }
        public string Todate { get; set; }
        public string Daytype { get; set; }
        public string LeaveDuration { get; set; }
        public string LeaveStatus { get; set; }
        public string Remarks { get; set; }
        public string ApprovedBy { get; set; }
        public string ApprovedRemarks { get; set; }
        public string ApprovedDate { get; set; }
        public string StaffId { get; set; }
        public string StaffName { get; set; }
        public string CancelDate { get; set; }
        public string CancelBy { get; set; }
        public string ApplyDate { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
    }
}
