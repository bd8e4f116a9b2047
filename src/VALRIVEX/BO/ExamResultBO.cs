/*
 * Summarises one student's result for a module: RequestExamResult names the student and module,
 * and ResponseExamResult returns ExamResult rows with question counts, score, qualification flag
 * and display text, plus a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class ExamResult
    {
        /// <summary>
        /// The counts are stored separately; this type does not check that attempted plus skipped
        /// equals total, e.g. 20 = 15 + 5.
        /// </summary>
        public int TotalQuestion { get; set; }
        public int AttempedQuestion { get; set; }
        public int SkippedQuestion { get; set; }
        public int RightQuestion { get; set; }
        public int WrongQuestion { get; set; }
        public int Score { get; set; }
        public int ModuleType { get; set; }
        public short IsQualified { get; set; }
        public string Description { get; set; }
        public string TitleMessage { get; set; }
        public string Image { get; set; }
    }

    public class RequestExamResult
    {
        public int StudentID { get; set; }
        public int ModuleId { get; set; }
    }

    public class ResponseExamResult
    {
        public List<ExamResult> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
