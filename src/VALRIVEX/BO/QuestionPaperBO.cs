/*
 * A question paper with year, type and description fields, an Action string and a list of attached
 * documents. Each document carries the QuestionPaperId of its paper, and ResponseQuestionPaper
 * wraps a list of papers with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class QuestionPaper
    {
        public string Action { get; set; }
        public int YearId { get; set; }
        /// <summary>
        /// Year and YearId are separate ints, and nothing here keeps them consistent.
        /// </summary>
        public int Year { get; set; }
        public int IsActive { get; set; }
        public int QuestionPaperId { get; set; }
        public string QuestionPaperName { get; set; }
        public string QuestionType { get; set; }
        public int CommonId { get; set; }
        public string QuestionDescription { get; set; }
        public int InsertedUserID { get; set; }
        /// <summary>
        /// Null until assigned, and nothing here checks that each document's QuestionPaperId
        /// matches this paper.
        /// </summary>
        public List<QuestionPaperDocument> DocumentList { get; set; }
    }

    public class QuestionPaperDocument
    {
        public int DocumentId { get; set; }
        public int QuestionPaperId { get; set; }
        public string DocumentName { get; set; }
        public string FullPath { get; set; }
        public string DocumentType { get; set; }
        public int InsertedUserID { get; set; }
    }

    public class ResponseQuestionPaper
    {
        public List<QuestionPaper> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
