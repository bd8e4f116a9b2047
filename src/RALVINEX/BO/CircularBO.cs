/*
 * Carries circular broadcasts as plain data. CircularBO holds the targeting filters (class,
 * section, subject, staff, fee group, route, bus), the message, title and media paths, and send
 * options. It nests one CircularList row per recipient student. ResponseCircularBO wraps a list of
 * CircularBO with a code, message and record count. TransportNotificationReport is a standalone
 * summary row holding a student count, time, message and staff name.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// One recipient's row: identity, class and section, contact numbers, and the circular's id,
    /// text and media paths. It also holds the sent message and the SMS and notification responses.
    /// </summary>
    public class CircularList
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
        public string UsedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public int RollNo { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public int CircularId { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// CircularImagePath is the circular's media, while ImagePath above belongs to the student;
        /// the two are set independently.
        /// </summary>
        public string CircularImagePath { get; set; }
        public string AudioPath { get; set; }
        public string VideoPath { get; set; }
        public string Title { get; set; }
        public string SentMessageTemplate { get; set; }
        public string SentSMS { get; set; }
        public string SMSResponse { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
        public string uploadDate { get; set; }
        public string BusName { get; set; }
    }

    public class BusList
    {
        public string BusNo { get; set; }
        public string BusName { get; set; }
    }

    public class CircularBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public List<CircularList> NewCircularList { get; set; }
        public int StaffId { get; set; }
        public string AdmissionStatus { get; set; }
        public int FeeGroupId { get; set; }
        public int RouteId { get; set; }
        public int TransportShiftRouteRelationId { get; set; }
        /// <summary>
        /// studentidList, MobileNoList and ClassIdList are single strings rather than lists. How
        /// items inside them are separated is decided by the code that builds and splits them.
        /// </summary>
        public string studentidList { get; set; }
        public string Action { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Message { get; set; }
        public string ActionResult { get; set; }
        public string MobileNoList { get; set; }
        public string Title { get; set; }
        public string ClassIdList { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int CreatedBy { get; set; }
        public string ImagePath { get; set; }
        public string AudioPath { get; set; }
        public string VideoPath { get; set; }
        /// <summary>
        /// BusId, BusNo and BusName describe one bus, while BusList below can hold many. Nothing
        /// here keeps the single fields consistent with the list.
        /// </summary>
        public int BusId { get; set; }
        public string BusNo { get; set; }
        public List<BusList> BusList { get; set; }
        public string BusName { get; set; }
    }

    public class ResponseCircularBO
    {
        public List<CircularBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class TransportNotificationReport
    {
        public int StudentCount { get; set; }
        /// <summary>
        /// Time is a string, so ordering these rows by time needs parsing; StudentCount is an int.
        /// </summary>
        public string Time { get; set; }
        public string Message { get; set; }
        public string StaffName { get; set; }
    }
}
