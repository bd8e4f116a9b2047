using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for a student's attendance and rank, a class's attendance and a staff
    /// member's attendance reports. ClassId and SectionId are sent as text; the dates are text,
    /// dd-MM-yyyy where the report parses them. The result lists come back in one record.
    /// </summary>
    public class AttendanceBO
    {
        public string Action { get; set; }
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public string ClassId { get; set; }
        public string SectionId { get; set; }
        public int StaffId { get; set; }
        public string Category { get; set; }
        public string Type { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string AttendanceDate { get; set; }
        public string DashboardAccess { get; set; }
        public List<AttendanceList> attendancelist { get; set; }
        public List<AttendanceList> attendanceRecordList { get; set; }
        public List<Ranklist> Ranklist { get; set; }
        public List<AttendanceData> attendanceData { get; set; }
        public List<AttendanceReportlist> AttendanceReportList { get; set; }
    }

    public class ResponseAttendanceBO
    {
        public List<AttendanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One attendance entry (a day or period of a student), or one student's or class's counts in
    /// a report; periodList holds the periods of one day.
    /// </summary>
    public class AttendanceList
    {
        public string UploadDate { get; set; }
        public string AttendanceStatus { get; set; }
        public string PeriodName { get; set; }
        public string Attendance { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string Fathername { get; set; }
        public string Mothername { get; set; }
        public int BranchId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Leave { get; set; }
        public int GameLeave { get; set; }
        public int Pending { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public int RollNo { get; set; }
        public string TotalStudent { get; set; }
        public List<PeriodList> periodList { get; set; }
    }

    /// <summary>
    /// One period's attendance within a day.
    /// </summary>
    public class PeriodList
    {
        public string AttendanceStatus { get; set; }
        public string PeriodName { get; set; }
        public string Attendance { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// A student's attendance percentage and rank in section, class and school.
    /// </summary>
    public class Ranklist
    {
        public int AttendancePercentage { get; set; }
        public string StudentName { get; set; }
        public int StudentId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public int StudentRankSectionWise { get; set; }
        public int StudentRankClassWise { get; set; }
        public int StudentRankSchoolWise { get; set; }
    }

    /// <summary>
    /// A student's attendance totals: counts, or percentages as text (the ...P fields).
    /// </summary>
    public class AttendanceData
    {
        public int AttendancePercentage { get; set; }
        public string StudentName { get; set; }
        public int StudentId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public int TotalWorkingDays { get; set; }
        public int TotalPresent { get; set; }
        public int TotalAbsent { get; set; }
        public int TotalLeave { get; set; }
        public int Pending { get; set; }
        public string TotalPresentP { get; set; }
        public string TotalAbsentP { get; set; }
        public string TotalLeaveP { get; set; }
        public string PendingP { get; set; }
    }

    /// <summary>
    /// A class-section's attendance counts on a day, as marked by a staff member.
    /// </summary>
    public class AttendanceReportlist
    {
        public int BranchId { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public int TotalPresent { get; set; }
        public int TotalAbsent { get; set; }
        public int TotalLeave { get; set; }
        public int GameLeave { get; set; }
        public int Pending { get; set; }
        public string TotalStudent { get; set; }
        public string UploadDate { get; set; }
    }
}
