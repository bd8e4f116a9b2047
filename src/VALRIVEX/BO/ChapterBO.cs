/*
 * Carries chapter records: Chapter holds one chapter's ids, names, code, status and an optional
 * topic list, and ResponseChapter wraps a list of chapters with a response code and message. Both
 * are plain get/set property bags without logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Chapter
    {
        public string Action { get; set; }
        public int ChapterId { get; set; }
        public int ClassSubjectId { get; set; }
        public string ChapterName { get; set; }
        public string ChapterDescription { get; set; }
        public int ChapterCode { get; set; }
        public int IsActive { get; set; }
        public string ClassName { get; set; }
        public string SubjectName { get; set; }
        public int ClassId { get; set; }
        public string InsertedUserID { get; set; }
        /// <summary>
        /// Stays null unless a caller assigns it, so readers must check before iterating.
        /// </summary>
        public List<Topic> TopicList { get; set; }
    }

    public class ResponseChapter
    {
        public List<Chapter> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
