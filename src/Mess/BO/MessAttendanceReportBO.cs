/*
 * Filter record for a mess attendance report, with its response wrapper of list, code, message and
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MessAttendanceReportBO
    {
        public string Action { get; set; }
        /// <summary>
        /// The ids and dates here are all strings, unlike the int ids in the other mess types, so
        /// they are not checked as numbers or dates when set.
        /// </summary>
        public string BranchId { get; set; }
        public string MessId { get; set; }
        public string StudentId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string dtasstring { get; set; }
    }
    public class ResponseMessAttendanceReportBO
    {
        public List<MessAttendanceReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
