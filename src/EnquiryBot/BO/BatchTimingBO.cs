/*
 * Pairs the BatchTimingBO row type with a response wrapper that holds a responseObject list, null
 * until assigned, plus a string code and message and an int RecordCount.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for the batch-timing lookup.
    /// </summary>
    public class BatchTimingBO
    {
        public string Action { get; set; }
        public int BatchTimingId { get; set; }
        public int BranchId { get; set; }
        public string StudentId { get; set; }
        /// <summary>
        /// isSelected is an int flag, and StudentId is a string even though BranchId and
        /// BatchTimingId are ints.
        /// </summary>
        public int isSelected { get; set; }
        public string SubjectName { get; set; }
        public string BatchTime { get; set; }
    }

    public class ResponseBatchTimingBO
    {
        public List<BatchTimingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is set on its own and is not tied to the Count of responseObject.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
