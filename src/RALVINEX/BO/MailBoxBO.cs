/*
 * Data classes for an in-app mailbox. MailBox carries one message (title, detail, priority, type)
 * with its recipients and attachments, plus lists of sent items, inbox items and teachers.
 * ResponseMailBox wraps a list of MailBox with a code, a message and a record count. SentMail and
 * Inbox share their fields except that SentMail names the receiver in MailSentTo and Inbox names
 * the sender in SendBy.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class MailBox
    {
        /// <summary>
        /// Each recipient is a UserId and StudentId pair; the list is null until assigned, and
        /// nothing here removes duplicate pairs.
        /// </summary>
        public List<MailSentUserId> MailSentUserIdList { get; set; }
        public List<MailBoxAttachmentFile> MailBoxAttachmentFileList { get; set; }
        public int MailBoxMasterId { get; set; }
        public string Title { get; set; }
        public int UserId { get; set; }
        public int StudentId { get; set; }
        public string MailBoxDetail { get; set; }
        public int PriorityNo { get; set; }
        public string MailType { get; set; }
        public int AppAccessType { get; set; }
        public List<SentMail> SentMailList { get; set; }
        public List<Inbox> InboxMailList { get; set; }
        public int ClassId { get; set; }
        public int BranchId { get; set; }
        public List<TeacherList> TeacherDetailList { get; set; }
    }

    public class ResponseMailBox
    {
        public List<MailBox> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class SentMail
    {
        public int MailBoxMasterId { get; set; }
        public string Title { get; set; }
        public int AppAccessType { get; set; }
        public string CreateOn { get; set; }
        public int MailDetailId { get; set; }
        public string MailBoxDetail { get; set; }
        public int PriorityNo { get; set; }
        public int StudentId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// IsActive is an int rather than a bool, so any integer can be stored, not only 0 and 1.
        /// </summary>
        public int IsActive { get; set; }
        public string FilePath { get; set; }
        public string MailSentTo { get; set; }
    }

    public class Inbox
    {
        public int MailBoxMasterId { get; set; }
        public string Title { get; set; }
        public int AppAccessType { get; set; }
        public string CreateOn { get; set; }
        public int MailDetailId { get; set; }
        public string MailBoxDetail { get; set; }
        public int PriorityNo { get; set; }
        public int StudentId { get; set; }
        public int UserId { get; set; }
        public int IsActive { get; set; }
        public string FilePath { get; set; }
        public string SendBy { get; set; }
    }

    public class TeacherList
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int AppAccessId { get; set; }
        public string ImagePath { get; set; }
    }

    public class MailSentUserId
    {
        public int UserId { get; set; }
        public int StudentId { get; set; }
    }

    /// <summary>
    /// Holds only a path string; no file content, type or size travels with it.
    /// </summary>
    public class MailBoxAttachmentFile
    {
        public string FilePath { get; set; }
    }
}
