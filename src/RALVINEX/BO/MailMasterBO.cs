/*
 * Data classes for mail records. MailMaster carries one message with its sender, recipients,
 * attachments and sender or student profile fields. AttachMentFile describes one attached file,
 * and ResponseMailMaster wraps a list of MailMaster with a code, a message and a record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class AttachMentFile
    {
        public int FileId { get; set; }
        public string FilePath { get; set; }
        public string FileType { get; set; }
    }

    public class MailMaster
    {
        public int BranchId { get; set; }
        public string Title { get; set; }
        public string AppAccessId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// FilePaths and FileType are single strings next to the AttachMentFileList list, so
        /// attachments can travel either way, and nothing here keeps the two in step.
        /// </summary>
        public string FilePaths { get; set; }
        public string FileType { get; set; }
        public int MailFrom { get; set; }
        /// <summary>
        /// MailToIds is a string while MailTo and MailFrom are ints; the format of MailToIds is set
        /// by whichever code fills it.
        /// </summary>
        public string MailToIds { get; set; }
        public string SendBy { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string Action { get; set; }
        public int MailTo { get; set; }
        public int MailId { get; set; }
        public string MailSentTime { get; set; }
        public string CreatedOn { get; set; }
        public int SenderId { get; set; }
        public string StaffName { get; set; }
        public string MobileNo1 { get; set; }
        public string AddressLine1 { get; set; }
        public string StudentName { get; set; }
        public string CurrentClassId { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionId { get; set; }
        public string SectionName { get; set; }
        public string ImagePath { get; set; }
        public List<AttachMentFile> AttachMentFileList { get; set; }
    }

    public class ResponseMailMaster
    {
        public List<MailMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
