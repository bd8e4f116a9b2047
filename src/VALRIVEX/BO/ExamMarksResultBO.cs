/*
 * Carries exam marks per student: RequestExamMarksResult names an exam and module, and
 * ResponseExamMarksResult returns ExamMarksResult rows of total and scored marks with student
 * details, plus a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class ExamMarksResult
    {
        /// <summary>
        /// Both marks are ints; a percentage such as 45 of 60 giving 75 is not stored and must be
        /// computed by the reader.
        /// </summary>
        public int TotalMark { get; set; }
        public int ScoreMarks { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string EnrollmentNo { get; set; }
    }

    public class RequestExamMarksResult
    {
        public int ExamID { get; set; }
        public int ModuleId { get; set; }
    }

    public class ResponseExamMarksResult
    {
        public List<ExamMarksResult> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
