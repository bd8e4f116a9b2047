/*
 * Data shapes for homework requests and results. HomeworkBO carries the branch, class, audit
 * fields and sending options, together with a list of per-section homework items, and
 * ResponseHomework1 wraps a list of them with a code, a message and a record count. The types only
 * hold values.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class HomeworkBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int CreatedBy { get; set; }
        public string IpAddress { get; set; }
        public DateTime UploadDate { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string UpdatedIpAddress { get; set; }
        public string SectionIdList { get; set; }
        public string SentType { get; set; }
        public string composeSMSOption { get; set; }
        public string pageName { get; set; }
        public int UserId { get; set; }
        public List<HomeworkSection1> HomeworkSectionList { get; set; }

    }
    public class ResponseHomework1
    {
        public List<HomeworkBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class HomeworkSection1 
    {
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public int HomeworkId { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string HomeworkImage { get; set; }
        public string Title { get; set; }
        public string audioPath { get; set; }
        public string videoPath { get; set; }
        /// <summary>
        /// UploadDate is a string here but a DateTime in HomeworkBO, so moving a date between the
        /// two needs a conversion.
        /// </summary>
        public string UploadDate { get; set; }
    }
}
