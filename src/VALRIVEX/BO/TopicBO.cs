/*
 * A topic record holding its chapter, subject, class and class-subject ids and names, plus a
 * question count, study and active flags, a code and an Action string. The response wraps a list
 * of topics with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Topic
    {
        public int TopicId { get; set; }
        public string TopicName { get; set; }
        public string ChapterName { get; set; }
        public int ChapterId { get; set; }
        public int QuestionCount { get; set; }
        public int IsStudyDone { get; set; }
        public string TopicDescription { get; set; }
        public string Action { get; set; }
        public int TopicCode { get; set; }
        public int IsActive { get; set; }
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int ClassSubjectId { get; set; }
        /// <summary>
        /// InsertedUserID is a string here, while TimetableSaveBO holds its InsertedUserID as an
        /// int.
        /// </summary>
        public string InsertedUserID { get; set; }
    }

    public class ResponseTopic
    {
        public List<Topic> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
