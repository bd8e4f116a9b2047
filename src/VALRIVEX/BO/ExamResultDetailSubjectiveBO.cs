/*
 * Gives the review of written-answer questions: RequestExamResultDetailSubjective names student
 * and module, and ResponseExamResultDetailSubjective returns rows with question, student answer,
 * image, link, full and obtained marks and the checker's comment, plus a code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class ExamResultDetailSubjective
    {
        public string Question { get; set; }
        public string MySelectedAnswer { get; set; }
        public string QuestionImage { get; set; }
        public string WebURL { get; set; }
        /// <summary>
        /// Marks are ints; this type does not keep QuestionObtainMark at or below QuestionMark.
        /// </summary>
        public int QuestionMark { get; set; }
        public int QuestionObtainMark { get; set; }
        public string CheckerComment { get; set; }
    }

    public class RequestExamResultDetailSubjective
    {
        public int StudentID { get; set; }
        public int ModuleId { get; set; }
    }

    public class ResponseExamResultDetailSubjective
    {
        public List<ExamResultDetailSubjective> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
