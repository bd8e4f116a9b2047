/*
 * Gives a question-by-question review of an exam: RequestExamResultDetail names student, module,
 * exam and a status string, and ResponseExamResultDetail returns ExamResultDetail rows with the
 * question, four options, correct and chosen option and answer, image, link and serial number.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class ExamResultDetail
    {
        public string Question { get; set; }
        /// <summary>
        /// Exactly four option slots; any slot the filling code does not set stays null.
        /// </summary>
        public string Answeroption1 { get; set; }
        public string Answeroption2 { get; set; }
        public string Answeroption3 { get; set; }
        public string Answeroption4 { get; set; }
        public string CorrectOption { get; set; }
        public string MySelectedOption { get; set; }
        public string CorrectAnswer { get; set; }
        public string MySelectedAnswer { get; set; }
        public string QuestionImage { get; set; }
        public string WebURL { get; set; }
        /// <summary>
        /// SerialNo is a string, so ordering rows by it as text puts "10" before "2".
        /// </summary>
        public string SerialNo { get; set; }
    }

    public class RequestExamResultDetail
    {
        public int StudentID { get; set; }
        public int ModuleId { get; set; }
        public int ExamID { get; set; }
        public string Status { get; set; }
    }

    public class ResponseExamResultDetail
    {
        public List<ExamResultDetail> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
