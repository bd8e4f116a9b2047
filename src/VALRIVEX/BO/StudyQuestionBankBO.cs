/*
 * Represents a study question bank entry tied to a class subject, chapter and topic, with display
 * names for each level and an Action string. It can also carry lookup lists of classes, chapters,
 * subjects and topics, plus a list of spreadsheet rows for bulk input. ResponseStudyQuestionBank
 * wraps a list with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudyQuestionBank
    {
        public string Action { get; set; }
        public int StudyQuestionBankId { get; set; }
        public int ClassSubjectId { get; set; }
        public int ChapterId { get; set; }
        public int TopicId { get; set; }
        public string QuestionTitle { get; set; }
        public string QuestionAnswer { get; set; }
        public string TopicName { get; set; }
        public string ChapterName { get; set; }
        public string SubjectName { get; set; }
        public int SubjectId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string InsertedUserID { get; set; }
        public int StudentId { get; set; }
        public List<ClassMaster> ClassList { get; set; }
        public List<Chapter> ChapterList { get; set; }
        public string Year { get; set; }
        /// <summary>
        /// IsActive is an int, not a bool, so values other than 0 and 1 are not excluded.
        /// </summary>
        public int IsActive { get; set; }
        public int YearId { get; set; }
        public int TopicStudentwiseStudyId { get; set; }
        /// <summary>
        /// Null unless assigned; the lookup lists below also start null.
        /// </summary>
        public List<ExcelStudyQuestionBank> lstExcel { get; set; }
        public List<Subject> SubjectList { get; set; }
        public List<Topic> TopicList { get; set; }
    }

    /// <summary>
    /// Imported rows carry only Question and Answer text, with no ids of their own.
    /// </summary>
    public class ExcelStudyQuestionBank
    {
        public string Answer { get; set; }
        public string Question { get; set; }
    }

    public class ResponseStudyQuestionBank
    {
        public List<StudyQuestionBank> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
