/*
 * Holds per-question data for marking a student's answers: RequestCheckingQuestion names the
 * student and module, and ResponseCheckingQuestion returns CheckingQuestion rows with a code,
 * message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class CheckingQuestion
    {
        public int QuestionId { get; set; }
        public string Question { get; set; }
        public string QuestionImage { get; set; }
        public int QuestionMarks { get; set; }
        public string Answer { get; set; }
        public int ObtainMarks { get; set; }
        public string CheckedAnswer { get; set; }
        public string CheckerComment { get; set; }
    }

    public class RequestCheckingQuestion
    {
        public int StudentID { get; set; }
        public int ModuleId { get; set; }
    }

    public class ResponseCheckingQuestion
    {
        public List<CheckingQuestion> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// Set apart from responseObject, so nothing in this type keeps it equal to the list's
        /// Count.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
