/*
 * Data classes for notification messages. NotificationMessageBO carries branch, school, class and
 * section filters, a month order range and send options. It also holds user fields such as
 * Username, Usertype and OTP, plus lists of fee balance rows and per-student messages.
 * ResponseNotificationMessageBO wraps a list of it with a code, a message and a record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class NotificationMessageBO
    {
        public string Action { get; set; }
        public List<StudentFeeBalanceDetails> StudentFeeBalanceDetails { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        /// <summary>
        /// MonthOrderFrom and MonthOrderTo are ints that default to 0; nothing here checks that
        /// From is not above To.
        /// </summary>
        public int MonthOrderFrom { get; set; }
        public int MonthOrderTo { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int CreatedBy { get; set; }
        public List<StudentNotificationDetails> StudentNotificationDetails { get; set; }
        public string PageUrl { get; set; }
        /// <summary>
        /// MobileNo1 and MobileNO are two separate properties, so a reader must use the one its
        /// caller filled; the other stays null.
        /// </summary>
        public string MobileNo1 { get; set; }
        public string Username { get; set; }
        public string SchoolCode { get; set; }
        public string Usertype { get; set; }
        public string OTP { get; set; }
        public int Id { get; set; }
        public string MobileNO { get; set; }
        public string BRID { get; set; }
        public string SendDate { get; set; }
        public string AppAccessId { get; set; }
    }

    public class ResponseNotificationMessageBO
    {
        public List<NotificationMessageBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StudentFeeBalanceDetails
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string MobileNo1 { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// A reduced per-student row holding only the id, message and title, against the fuller
    /// StudentFeeBalanceDetails with name, class and template fields.
    /// </summary>
    public class StudentNotificationDetails
    {
        public int StudentId { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
    }
}
