/*
 * Data classes for online class links, with no behaviour. OnlineClassLinkBO carries one link with
 * its class, section, subject, date, start and end time and details, plus the filters and send
 * options used with it. It also holds lists of link rows, notification rows, student rows,
 * filtered students and senders. OnlineClassLinkList is a flat row that joins link fields with one
 * student's fields. ResponseOnlineClassLinkBO wraps a list of OnlineClassLinkBO with a code, a
 * message and a record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// Link fields and student fields sit side by side in one flat record, so a row can describe
    /// both the link and a single student's read state.
    /// </summary>
    public class OnlineClassLinkList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string SubjectName { get; set; }
        public string Link { get; set; }
        public string OnlineDate { get; set; }
        public string OnlineTime { get; set; }
        public string EndTime { get; set; }
        public string Details { get; set; }
        public string LinkStatus { get; set; }
        public string SentBy { get; set; }
        public int StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string RollNo { get; set; }
        public string MobileNo1 { get; set; }
        public string IsRead { get; set; }
        public string Subject { get; set; }
        public string StaffName { get; set; }
    }

    public class OnlineClassLinkBO
    {
        /// <summary>
        /// StudentIdList and StaffIdList are strings, unlike the int StudentId and StaffId, so
        /// multiple ids, when given, travel as one string whose format is set by the code that
        /// fills it.
        /// </summary>
        public string StudentIdList { get; set; }
        public string Action { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public string Link { get; set; }
        /// <summary>
        /// OnlineDate, OnlineTime and EndTime are strings; this class checks neither their format
        /// nor that EndTime follows OnlineTime.
        /// </summary>
        public string OnlineDate { get; set; }
        public string OnlineTime { get; set; }
        public string EndTime { get; set; }
        public string Details { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int Id { get; set; }
        public int StudentId { get; set; }
        public List<OnlineClassLinkList> OnlineClassLinkList { get; set; }
        public List<StudentNotificationList> StudentNotificationList { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public string ReadStatus { get; set; }
        public List<OnlineClassLinkStudentList> StudentListOnlineClass { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<StudentFilterList> StudentFilterList { get; set; }
        public string StaffIdList { get; set; }
        public string Subject { get; set; }
        public int StaffId { get; set; }
        public List<OnlineClassSenderllist> OnlineClassSenderllist { get; set; }
    }

    public class ResponseOnlineClassLinkBO
    {
        public List<OnlineClassLinkBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class OnlineClassLinkStudentList
    {
        public int StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string RollNo { get; set; }
        public string MobileNo1 { get; set; }
        public string IsRead { get; set; }
    }

    /// <summary>
    /// TotalClass, Persent and Absent are strings, so they must be parsed before any arithmetic
    /// such as checking that the two counts add up to the total.
    /// </summary>
    public class StudentFilterList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo1 { get; set; }
        public string TotalClass { get; set; }
        public string Persent { get; set; }
        public string Absent { get; set; }
    }

    /// <summary>
    /// CreatedBy and StaffId are strings here, while OnlineClassLinkBO holds CreatedBy and StaffId
    /// as ints, so values moving between them need conversion.
    /// </summary>
    public class OnlineClassSenderllist
    {
        public string CreatedBy { get; set; }
        public string StaffId { get; set; }
        public string StaffName { get; set; }
        public string DesignationName { get; set; }
    }

    public class StudentNotificationList
    {
        public int StudentId { get; set; }
        public string MobileNo1 { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
        public string UsedApp { get; set; }
        public string UsedSMS { get; set; }
        public string RALVINEX { get; set; }
    }
}
