/*
 * Describes a greeting notification request: a title, message, page URL and app name for a branch,
 * with an optional per-student list. The response carries only a code, message and count, with no
 * result list.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class SendGreetingNotificationBO
    {
        public int BranchId { get; set; }
        public string Action { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
        public string PageUrl { get; set; }
        public int CreatedBy { get; set; }
        public int ExamId { get; set; }
        public List<StudentAppNotificationList> StudentAppNotificationList { get; set; }
        public string AppName { get; set; }
    }

    public class ResponseSendGreetingNotificationBO
    {
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int recordCount { get; set; }
    }

    public class StudentIdList
    {
        public int StudentId { get; set; }
    }

    public class StudentAppNotificationList
    {
        /// <summary>
        /// Each entry can hold its own Message beside the outer one; studentId and Branchid are
        /// spelled in this case.
        /// </summary>
        public int studentId { get; set; }
        public string Message { get; set; }
        public int Branchid { get; set; }
    }
}
