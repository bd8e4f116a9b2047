/*
 * Carries attendance requests and results between layers. AttendanceBo selects a branch, class,
 * section, subject, period or round, together with an Action and dates. It also holds result lists
 * of StudentAttendanceRecord, AbsentStudentList, StaffNotificationRecord and SectionMaster
 * entries. ResponseAttendance wraps a list of AttendanceBo with a code, a message and a count.
 * AbsentStudentList rows pair each student with branch address and contact fields, all as text.
 * Every member is an auto-property with no validation, so which fields are meaningful depends on
 * the Action the caller sets.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// One object serves as both request and result, so fields that are not set keep their
    /// defaults: ints read as 0, and strings and lists read as null.
    /// </summary>
    public class AttendanceBo
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public int PeriodId { get; set; }
        public List<StudentAttendanceRecord> StudentAttendanceList { get; set; }
        public List<SectionMaster> SectionList { get; set; }
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int StudentId { get; set; }
        public int StaffId { get; set; }
        public List<StaffNotificationRecord> StaffNotificationRecord { get; set; }
        public string SchoolCode { get; set; }
        public string TodayDate { get; set; }
        /// <summary>
        /// sectionId and SectionId are two separate int properties that differ only in case. Each
        /// keeps its own value, so setting one leaves the other at 0.
        /// </summary>
        public int sectionId { get; set; }
        public List<AbsentStudentList> absentStudentList { get; set; }
        public string date { get; set; }
        public int RoundId { get; set; }
        /// <summary>
        /// ClassIds, SectionIds and StudentIds hold several ids in one string, beside the single-id
        /// int fields; nothing here defines their separator.
        /// </summary>
        public string ClassIds { get; set; }
        public string SectionIds { get; set; }
        public string NotificationforStatus { get; set; }
        public string MessageTemplates { get; set; }
        public string StudentIds { get; set; }
    }

    public class ResponseAttendance
    {
        public List<AttendanceBo> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// StudentId here is text, unlike the int StudentId of StudentAttendanceRecord.
    /// </summary>
    public class AbsentStudentList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string MobileNo1 { get; set; }
        public string AdmissionNumber { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string BranchName { get; set; }
        public string RollNo { get; set; }
        public string DisplayBranchName { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine3 { get; set; }
        public string BranchAddressLine4 { get; set; }
        public string BranchContactNo { get; set; }
        public string BranchLogo { get; set; }
        public string EmailId { get; set; }
        public string IsAbsent { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string TodayDate { get; set; }
    }

    /// <summary>
    /// Absent, Persent, Leave, Holiday, GameLeave, SummerVacation, Pending and LateCommer are ints
    /// that default to 0, so a row where none of them is set reads as all zeros.
    /// </summary>
    public class StudentAttendanceRecord
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string usedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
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
        public int PeriodId { get; set; }
        public int SubjectId { get; set; }
        public string PeriodName { get; set; }
        public string SubjectName { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
        public string SentNotification { get; set; }
        public string SMSResponse { get; set; }
        public string NotificationResponse { get; set; }
        public string UploadDate { get; set; }
        public int BranchId { get; set; }
        public int Amount { get; set; }
        public string CreatedOn { get; set; }
        public int LateCommer { get; set; }
        public string SentBy { get; set; }
        /// <summary>
        /// PeriodMasterId and PeriodMasterName sit beside PeriodId and PeriodName as separate
        /// fields; nothing here links them.
        /// </summary>
        public int PeriodMasterId { get; set; }
        public string PeriodMasterName { get; set; }
        public string Time { get; set; }
        public int RoundId { get; set; }
        public int TerminalId { get; set; }
        public string TerminalName { get; set; }
    }

    /// <summary>
    /// Holds one notification for a staff member, with text fields for the page, message, template,
    /// title, response and creation time.
    /// </summary>
    public class StaffNotificationRecord
    {
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public string PageUrl { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
        public string NotificationResponse { get; set; }
        public string CreatedOn { get; set; }
    }
}
