/*
 * Carries the selection keys for a question paper lookup (BRID, class subject, year, paper and
 * chapter), together with the chapter, question paper and topic lists that come back.
 * ResponseStudentQuestionPaper wraps a list of these with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudentQuestionPaper
    {
        public int BRID { get; set; }
        public int ClassSubjectId { get; set; }
        /// <summary>
        /// Year is a string, unlike the int keys around it.
        /// </summary>
        public string Year { get; set; }
        public int QuestionPaperId { get; set; }
        public List<Chapter> ChapterList { get; set; }
        public List<QuestionPaper> QuestionPaperList { get; set; }
        public int ChapterId { get; set; }
        public List<Topic> TopicList { get; set; }
    }

    public class ResponseStudentQuestionPaper
    {
        public List<StudentQuestionPaper> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
