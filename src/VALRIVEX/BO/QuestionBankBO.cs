/*
 * A question-bank entry with four answer options and the correct one, class, subject, branch and
 * module links, an Action string, and a list of rows read from a spreadsheet import.
 * ResponseQuestionBank wraps a list of entries with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class QuestionBank
    {
        public int QuestionBankId { get; set; }
        public string Question { get; set; }
        public int ClassId { get; set; }
        public int SubjectId { get; set; }
        public string AnswerOption1 { get; set; }
        public string AnswerOption2 { get; set; }
        public string AnswerOption3 { get; set; }
        public string AnswerOption4 { get; set; }
        /// <summary>
        /// A string, so nothing here checks that it names one of the four options.
        /// </summary>
        public string CorrectOption { get; set; }
        public string QuestionImage { get; set; }
        /// <summary>
        /// A string in this class, unlike the int InsertedUserID on most other request types here.
        /// </summary>
        public string InsertedUserID { get; set; }
        public List<ExcelImport> lstExcel { get; set; }
        public string Action { get; set; }
        public int ModuleId { get; set; }
        public string SubjectName { get; set; }
        public string ClassName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// Several ids packed into one string; nothing here splits or checks it.
        /// </summary>
        public string QuestionBankIdList { get; set; }
    }

    public class ExcelImport
    {
        public string ClassName { get; set; }
        public string Question { get; set; }
        public string SubjectName { get; set; }
        public string AnswerOption1 { get; set; }
        public string AnswerOption2 { get; set; }
        public string AnswerOption3 { get; set; }
        public string AnswerOption4 { get; set; }
        public string CorrectOption { get; set; }
    }

    public class ResponseQuestionBank
    {
        public List<QuestionBank> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
