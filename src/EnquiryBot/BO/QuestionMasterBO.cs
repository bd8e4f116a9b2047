/*
 * Holds enquiry bot questions with their answers, plus a response wrapper around a list of them. A
 * question refers to others through ParentQuestionId, ChildQuestionId and RelationId, with
 * ParentQuestion carrying the parent's text; nothing here checks that these ids match real
 * questions or form no cycles.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for the enquiry bot's questions.
    /// </summary>
    public class QuestionMasterBO
    {
        public string Action { get; set; }
        public int QuestionId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string Question { get; set; }
        public string ParentQuestion { get; set; }
        public string Answer { get; set; }
        public string UserName { get; set; }
        public int RelationId { get; set; }
        public int ParentQuestionId { get; set; }
        public int ChildQuestionId { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// CreatedBy and CreatedOn are strings, so neither an id type nor a date format is
        /// enforced.
        /// </summary>
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
    }

    public class ResponseQuestionMasterBO
    {
        public List<QuestionMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is assigned separately and is not derived from responseObject.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
