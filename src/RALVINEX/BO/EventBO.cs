/*
 * Carries school events as plain data. EventMasterBO holds one event's category, name,
 * description, location, date and time strings, and audience. It nests file paths, house names,
 * class ids, student ids, per-student notification rows and per-student result rows.
 * ResponseEventMasterBO wraps a list of EventMasterBO with a code, message and record count.
 * Several small types, HouseNameList, ClassIdList1 and EventFilePathList, wrap one or a few values
 * so they can travel as lists.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class EventMasterBO
    {
        public List<EventFilePathList> EventFilePathList { get; set; }
        public List<HouseNameList> HouseNameList { get; set; }
        /// <summary>
        /// The property is named ClassIdList but holds ClassIdList1 objects, each wrapping one
        /// ClassId.
        /// </summary>
        public List<ClassIdList1> ClassIdList { get; set; }
        public List<StudentIdList> StudentIdList { get; set; }
        public string Action { get; set; }
        public string Location { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int EventCategoryId { get; set; }
        public string EventName { get; set; }
        public string Description { get; set; }
        public string SentTo { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// StartTime and EndTime are strings, as are FromDate and ToDate. Nothing here checks that
        /// the end comes after the start.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public int CommonMasterValueCode { get; set; }
        public int Id { get; set; }
        public List<StudentEventNotificationList> StudentEventNotificationList { get; set; }
        public string CategoryName { get; set; }
        public string UploadDate { get; set; }
        /// <summary>
        /// FileCount and StudentCount are strings, not ints, so arithmetic on them needs parsing
        /// first.
        /// </summary>
        public string FileCount { get; set; }
        public string StudentCount { get; set; }
        public string EventType { get; set; }
        public string EventLocation { get; set; }
        /// <summary>
        /// composeSMSOption and pageName are lower camel case here, unlike ComposeSMSOption and
        /// PageName elsewhere.
        /// </summary>
        public string composeSMSOption { get; set; }
        public string pageName { get; set; }
        public string SentType { get; set; }
        public List<EventStudentList> EventStudentList { get; set; }
        public int StudentId { get; set; }
        public int UpdatedBy { get; set; }
    }

    public class ResponseEventMasterBO
    {
        public List<EventMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A per-student event row in which every field is a string, including StudentId, BranchId and
    /// EventCategoryId. These are ints on EventMasterBO, so copying between the two needs
    /// conversion.
    /// </summary>
    public class EventStudentList
    {
        public int Id { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string MobileNo1 { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string HouseName { get; set; }
        /// <summary>
        /// StudentResult and OverAllResult are free strings; their allowed values are not limited
        /// by this type.
        /// </summary>
        public string StudentResult { get; set; }
        public string OverAllResult { get; set; }
        public string BranchId { get; set; }
        public string CategoryName { get; set; }
        public string EventCategoryId { get; set; }
        public string EventName { get; set; }
        public string Description { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string EventLocation { get; set; }
        public string SentTo { get; set; }
        public string Title { get; set; }
        public string MessageDetail { get; set; }
        public string SentSMS { get; set; }
        public string SMSResponse { get; set; }
        public string Date { get; set; }
    }

    /// <summary>
    /// One notification row per student per event, linked by EventId and StudentId. It holds the
    /// template, the channels used, and the SMS and notification responses.
    /// </summary>
    public class StudentEventNotificationList
    {
        public int EventId { get; set; }
        public int StudentId { get; set; }
        public string MobileNo1 { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
        public string UsedApp { get; set; }
        public string UsedSMS { get; set; }
        public string RALVINEX { get; set; }
        public string SentSMS { get; set; }
        public string SMSResponse { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
    }

    /// <summary>
    /// One attached file. EventMasterId is the only field linking it back to an event, and FileType
    /// is a free string.
    /// </summary>
    public class EventFilePathList
    {
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public int Id { get; set; }
        public int EventMasterId { get; set; }
    }

    /// <summary>
    /// Wraps a single house name so a list of houses can be carried.
    /// </summary>
    public class HouseNameList
    {
        public string HouseName { get; set; }
    }

    public class ClassIdList1
    {
        /// <summary>
        /// Wraps one class id; the list of these replaces a comma-style string.
        /// </summary>
        public int ClassId { get; set; }
    }
}
