/*
 * Carries doubts and their threads as plain data. DoutesMasterBO holds one doubt's title,
 * description, file, teacher and student, plus filters and send options. It nests the doubt
 * headers, the replies, the shares and the student–teacher pairs. ResponseDoutesMasterBO wraps a
 * list of DoutesMasterBO with a code, message and record count. DoutesReplyList rows link back to
 * a header through DoutesMasterId; no other field in these types ties a reply to its doubt.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// One student–teacher pair, so several pairs can be sent in a single list.
    /// </summary>
    public class StudentTeacherIdList
    {
        public int StudentId { get; set; }
        public int TeacherId { get; set; }
    }

    public class DoutesMasterBO
    {
        /// <summary>
        /// DouteReplyFileList and DoutesReplyList below share the element type DoutesReplyList but
        /// are separate properties. Filling one leaves the other null.
        /// </summary>
        public List<DoutesReplyList> DouteReplyFileList { get; set; }
        public List<StudentTeacherIdList> StudentTeacherIdList { get; set; }
        public List<StudentNotificationList> studentNotificationList1 { get; set; }
        public string FilePath { get; set; }
        public string Title { get; set; }
        public int TeacherId { get; set; }
        public int StudentId { get; set; }
        public string Description { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// This member is named CreateBy, not CreatedBy as in the other types, so name-based
        /// mapping must use this spelling.
        /// </summary>
        public int CreateBy { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<DoutesMasterList> DoutesMasterList { get; set; }
        public string Action { get; set; }
        public int DoutesMasterId { get; set; }
        public List<DoutesReplyList> DoutesReplyList { get; set; }
        public List<DouteShareList> DouteShareList { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
    }

    public class ResponseDoutesMasterBO
    {
        public List<DoutesMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class DoutesMasterList
    {
        /// <summary>
        /// Header row; the StaffId, StaffName and DesignationName here sit alongside the string
        /// SentBy and SentTo fields.
        /// </summary>
        public int DoutesMasterId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string FilePath { get; set; }
        public int BranchId { get; set; }
        public string SentBy { get; set; }
        public string StudentImage { get; set; }
        public string SentTo { get; set; }
        public string UploadDate { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string DesignationName { get; set; }
    }

    /// <summary>
    /// One message in a doubt's thread. AskOrReply is a free string that marks the entry's kind,
    /// and its accepted values are set outside these types.
    /// </summary>
    public class DoutesReplyList
    {
        public string Description { get; set; }
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public int Id { get; set; }
        public int DoutesMasterId { get; set; }
        public string ReplyBy { get; set; }
        public string replyerImage { get; set; }
        public string UploadDate { get; set; }
        public string AskOrReply { get; set; }
    }

    /// <summary>
    /// One person a doubt was shared with. Student fields such as RollNo and AdmissionNumber sit
    /// next to UserType, so which fields are filled can depend on that type.
    /// </summary>
    public class DouteShareList
    {
        public int Id { get; set; }
        public int SharedPersonId { get; set; }
        public string SharedPersonName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string UserType { get; set; }
        public string UploadDate { get; set; }
    }
}
