/*
 * Exam question-and-answer shapes: Questionare carries one multiple-choice question as a student
 * sees it, together with exam, module, answer and status fields, and QuestionareSubjective does
 * the same for written-answer questions. The two Excel types hold rows read from import sheets,
 * and each question type has its own response wrapper with a code and message. Nothing here scores
 * an answer or checks it against CorrectOption.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Questionare
    {
        public int StudentID { get; set; }
        public int ModuleID { get; set; }
        public int QuestionNumber { get; set; }
        public int QuestionID { get; set; }
        /// <summary>
        /// QuestionID and AnsweredQuestionID are separate ints, and nothing here ties one to the
        /// other.
        /// </summary>
        public int AnsweredQuestionID { get; set; }
        public string ExamName { get; set; }
        public string ModuleName { get; set; }
        public string Question { get; set; }
        public string AnswerOption1 { get; set; }
        public string AnswerOption2 { get; set; }
        public string AnswerOption3 { get; set; }
        public string AnswerOption4 { get; set; }
        public string CorrectOption { get; set; }
        public string Answer { get; set; }
        public int TotalQuestion { get; set; }
        public string QuestionStatus { get; set; }
        public string QuestionImage { get; set; }
        public string WebURL { get; set; }
        public int QuestionMark { get; set; }
        /// <summary>
        /// Held as a string; nothing here parses or checks the time value.
        /// </summary>
        public string MyTrackingTime { get; set; }
        public string InsertedUserID { get; set; }
        public string Action { get; set; }
        public string SelectedID { get; set; }
        /// <summary>
        /// An int here but a string on QuestionareSubjective, so copying between the two needs a
        /// conversion.
        /// </summary>
        public int ExamId { get; set; }
        public string ModuleType { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string ExamStatus { get; set; }
        public string Reason { get; set; }
        public int UserId { get; set; }
        public List<ExcelQuestionareImport> lstExcel { get; set; }
        public string SubjectName { get; set; }
        public string ClassName { get; set; }
        public string ExamStartDate { get; set; }
        /// <summary>
        /// ExamFinalStatus is an int, while ExamStatus is a string, and the two are set
        /// independently.
        /// </summary>
        public int ExamFinalStatus { get; set; }
        public string ModuleTitle { get; set; }
        public string QuestionSummery { get; set; }
        public int ModuleTypeId { get; set; }
    }

    public class QuestionareSubjective
    {
        public int QuestionNumber { get; set; }
        public int QuestionID { get; set; }
        public int AnsweredQuestionID { get; set; }
        public string ExamName { get; set; }
        public int ModuleID { get; set; }
        public string ModuleName { get; set; }
        public string Question { get; set; }
        public int TotalQuestion { get; set; }
        public string QuestionStatus { get; set; }
        public string QuestionImage { get; set; }
        public string WebURL { get; set; }
        public int QuestionMark { get; set; }
        public int StudentID { get; set; }
        public string Answer { get; set; }
        public List<ExcelQuestionareSubjectiveImport> lstExcel { get; set; }
        /// <summary>
        /// A string in this class, unlike Questionare.ExamId.
        /// </summary>
        public string ExamId { get; set; }
        public string InsertedUserID { get; set; }
    }

    public class ExcelQuestionareImport
    {
        public string AnswerOption1 { get; set; }
        public string AnswerOption2 { get; set; }
        public string AnswerOption3 { get; set; }
        public string AnswerOption4 { get; set; }
        public string CorrectOption { get; set; }
        public string Question { get; set; }
    }

    public class ExcelQuestionareSubjectiveImport
    {
        public string Question { get; set; }
        /// <summary>
        /// Marks arrive as a string from the sheet, while QuestionareSubjective.QuestionMark is an
        /// int, so a value such as "5" must be parsed, and a blank or non-numeric cell handled,
        /// before it can be stored.
        /// </summary>
        public string QuestionMarks { get; set; }
    }

    public class ResponseQuestionare
    {
        public List<Questionare> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }

    public class ResponseQuestionareSubjective
    {
        public List<QuestionareSubjective> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
