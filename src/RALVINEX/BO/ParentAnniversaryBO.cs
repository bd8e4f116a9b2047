/*
 * Data classes for parent anniversary messages. ParentAnniversaryBO carries a branch, a from and
 * to date and send options with a list of ParentAnniversaryRecord rows. Each row holds one
 * parent's contact numbers, message text and the SMS and notification results.
 * ResponseParentAnniversary wraps a list of ParentAnniversaryBO with a code, a message and a
 * record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class ParentAnniversaryRecord
    {
        public int parentId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// totalStudent sits on each parent row next to a single StudentId; both are ints that
        /// default to 0 when unset.
        /// </summary>
        public int totalStudent { get; set; }
        public string FatherName { get; set; }
        public string anniversaryDate { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        /// <summary>
        /// SMSResponce, SentSMS, SentNotification and NotificationResponse are all strings, so send
        /// outcomes are recorded as text rather than flags.
        /// </summary>
        public string SMSResponce { get; set; }
        public string SentSMS { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
        public string uploadDate { get; set; }
        public string Title { get; set; }
        public string UsedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public string Status { get; set; }
    }

    public class ParentAnniversaryBO
    {
        public string ActionResult { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public List<ParentAnniversaryRecord> AnniversaryParentList { get; set; }
    }

    public class ResponseParentAnniversary
    {
        public List<ParentAnniversaryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
