/*
 * Settings and state of one online exam module: identifiers, timing mode and limits,
 * negative-marking values, counts, and per-student qualify and attempt fields, plus an Action
 * string. ResponseModule wraps a list with a code and message, and nothing here computes or checks
 * these values.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Module
    {
        public int StudentID { get; set; }
        public int ModuleId { get; set; }
        public int ExamID { get; set; }
        public string ExamName { get; set; }
        public string ModuleTitle { get; set; }
        /// <summary>
        /// The two timing flags are independent bools, so both can be true at once, and nothing
        /// here chooses between them.
        /// </summary>
        public bool IsQuestionWiseTime { get; set; }
        public bool IsModuleWiseTime { get; set; }
        public int QuestionWiseTime { get; set; }
        public int ModuleWiseTime { get; set; }
        public int SameTimeExamResult { get; set; }
        public int IsNegativeMarking { get; set; }
        /// <summary>
        /// An int with no range check, so values below zero or above 100 are not rejected here.
        /// </summary>
        public int NegativeMarkingPercentage { get; set; }
        public string ClassName { get; set; }
        public string ModuleTypeName { get; set; }
        public int ModuleType { get; set; }
        /// <summary>
        /// IsQualified and IsAttempted are shorts that read as zero until set.
        /// </summary>
        public short IsQualified { get; set; }
        public short IsAttempted { get; set; }
        public string StartTiming { get; set; }
        public string EndTiming { get; set; }
        public string QualifyMessage { get; set; }
        public string AttemptMessage { get; set; }
        public int TotalQuestion { get; set; }
        public string Action { get; set; }
        public string TimeType { get; set; }
        public int NoOfQuestion { get; set; }
        public short QuestionMark { get; set; }
        public int TimeTypeId { get; set; }
        public int InsertedUserID { get; set; }
    }

    public class ResponseModule
    {
        public List<Module> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
