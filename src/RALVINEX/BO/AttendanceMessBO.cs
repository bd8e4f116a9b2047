/*
 * Carries mess attendance data as plain data objects. AttendanceMessBo holds one request or
 * result: branch, mess, slot, class, section, date fields and send options. It nests one
 * StudentAttendanceMessRecord per student in StudentAttendanceMessList. ResponseAttendanceMess
 * wraps a list of AttendanceMessBo with a response code, a message and a record count. No member
 * computes or validates anything, so every rule about these values lies with the code that fills
 * them. Unassigned lists stay null and unassigned ints stay 0.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// One student's row: identity, mess and slot, class and section, contact numbers, attendance
    /// state, and the message and responses for what was sent. UploadDate is a string, so the type
    /// enforces no date format.
    /// </summary>
    public class StudentAttendanceMessRecord
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public string FatherName { get; set; }
        public int StudentMessId { get; set; }
        public int MessSlotId { get; set; }
        public string MessSlotName { get; set; }
        public string Gender { get; set; }
        public int GenderId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string MessName { get; set; }
        public int MessId { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string usedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public int RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string EnrollmentNo { get; set; }
        /// <summary>
        /// Absent, Present, Holiday, Leave, GameLeave, SummerVacation and Pending are separate ints
        /// beside the string status and Attendance fields. Nothing here keeps them consistent with
        /// one another.
        /// </summary>
        public int Absent { get; set; }
        public int Present { get; set; }
        public string status { get; set; }
        public string Attendance { get; set; }
        public string UploadDate { get; set; }
        public int Holiday { get; set; }
        public int Leave { get; set; }
        public string LeaveResion { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
        public string SentSMS { get; set; }
        public string SentNotification { get; set; }
        public int GameLeave { get; set; }
        public int SummerVacation { get; set; }
        public int Pending { get; set; }
        public string SMSResponse { get; set; }
        public string NotificationResponse { get; set; }
        public int PeriodId { get; set; }
        public int SubjectId { get; set; }
        public string PeriodName { get; set; }
        public string SubjectName { get; set; }
        /// <summary>
        /// Amount is an int, so fractional values cannot be held here.
        /// </summary>
        public int Amount { get; set; }
    }

    public class AttendanceMessBo
    {
        public int BranchId { get; set; }
        public int MessId { get; set; }
        public int MessSlotId { get; set; }
        public int ClassId { get; set; }
        /// <summary>
        /// sectionId and SectionId below differ only in case, so C# treats them as two independent
        /// properties. Setting one leaves the other at 0, and readers must use the same one the
        /// writer set.
        /// </summary>
        public int sectionId { get; set; }
        public List<StudentAttendanceMessRecord> StudentAttendanceMessList { get; set; }
        /// <summary>
        /// TodayDate, FromDate and ToDate are plain strings; any parsing or range check happens
        /// where they are read.
        /// </summary>
        public string TodayDate { get; set; }
        public string Action { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<SectionMaster> SectionList { get; set; }
        public int CreatedBy { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public int PeriodId { get; set; }
        /// <summary>
        /// absentStudentList and SectionList are separate from StudentAttendanceMessList and stay
        /// null unless a caller assigns them.
        /// </summary>
        public List<AbsentStudentList> absentStudentList { get; set; }
    }

    public class ResponseAttendanceMess
    {
        /// <summary>
        /// responseObject is a list even when one AttendanceMessBo is returned. RecordCount is set
        /// independently and is not derived from the list's length.
        /// </summary>
        public List<AttendanceMessBo> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
