/*
 * Data shapes for viewing and changing homework status for one class on one date. homeworkList
 * carries full homework rows, while homeworkStatusList carries only HomeworkId and status pairs
 * for updates.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ChangeHomeworkStatusBO
    {
        public string HomeworkDate { get; set; }
        public int ClassId { get; set; }
        /// <summary>
        /// Both lists are null until assigned, and nothing here ensures every HomeworkId in one
        /// list also appears in the other.
        /// </summary>
        public List<HomeworkList> homeworkList { get; set; }
        public List<HomeworkStatusList> homeworkStatusList { get; set; }
    }
    public class HomeworkList
    {
        public int HomeworkId { get; set; }
        public string HomeworkMessage { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Status { get; set; }
        public string UploadDate { get; set; }
    }
    public class HomeworkStatusList
    {
        public int HomeworkId { get; set; }
        /// <summary>
        /// The property is named status in lower case here, while HomeworkList names it Status.
        /// </summary>
        public string status { get; set; }
    }
    public class ResponseChangeHomeworkStatusBO
    {
        public List<ChangeHomeworkStatusBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
