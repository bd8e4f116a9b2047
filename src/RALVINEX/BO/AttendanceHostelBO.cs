/*
 * Mirrors the attendance types with extra building and block selection. AttendanceHostelBo selects
 * a branch, building, block, class and section, together with an Action and dates. It holds
 * StudentAttendanceHostelRecord rows, SectionMaster entries and AbsentStudentList rows, the last
 * of these shared with AttendanceBo. ResponseAttendanceHostel wraps a list of AttendanceHostelBo
 * with a code, a message and a count. Every member is a plain auto-property, so nothing is
 * validated or computed here.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// Adds building, block and gender names, each paired with an int id, plus HostelNo and
    /// HostelName, to the student attendance fields. Unlike StudentAttendanceRecord, it has no
    /// round, terminal, late-comer or period-master fields.
    /// </summary>
    public class StudentAttendanceHostelRecord
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public string FatherName { get; set; }
        public string HostelNo { get; set; }
        public string Gender { get; set; }
        public int GenderId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string BuildingName { get; set; }
        public int BuildingId { get; set; }
        public string BlockName { get; set; }
        public int BlockId { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string usedApp { get; set; }
        public string UsedSMS { get; set; }
        public string RALVINEX { get; set; }
        public int RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string EnrollmentNo { get; set; }
        public string SentSMS { get; set; }
        public int Absent { get; set; }
        public int Persent { get; set; }
        public int Leave { get; set; }
        public int Holiday { get; set; }
        public string LeaveResion { get; set; }
        public string status { get; set; }
        public int GameLeave { get; set; }
        public int SummerVacation { get; set; }
        public int Pending { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
        public string SentNotification { get; set; }
        public string SMSResponse { get; set; }
        public string NotificationResponse { get; set; }
        public string UploadDate { get; set; }
        public string SentBy { get; set; }
        public int PeriodId { get; set; }
        public int SubjectId { get; set; }
        public string PeriodName { get; set; }
        public string SubjectName { get; set; }
        public int Amount { get; set; }
        public string HostelName { get; set; }
    }

    public class AttendanceHostelBo
    {
        public int BranchId { get; set; }
        public int BuildingId { get; set; }
        public int BlockId { get; set; }
        public int ClassId { get; set; }
        /// <summary>
        /// sectionId and SectionId are separate properties that differ only in case; C# keeps both,
        /// so each must be set on its own.
        /// </summary>
        public int sectionId { get; set; }
        public List<StudentAttendanceHostelRecord> StudentAttendanceHostelList { get; set; }
        public List<SectionMaster> SectionList { get; set; }
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string SchoolCode { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public int PeriodId { get; set; }
        public string TodayDate { get; set; }
        /// <summary>
        /// absentStudentList reuses AbsentStudentList from the attendance types, so any change to
        /// that class affects both request types.
        /// </summary>
        public List<AbsentStudentList> absentStudentList { get; set; }
        public int StaffId { get; set; }
    }

    public class ResponseAttendanceHostel
    {
        public List<AttendanceHostelBo> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
