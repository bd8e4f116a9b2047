/*
 * Separate shapes for reading and writing class periods: PeriodMaster is the returned row with
 * branch and school names, and RequestPeriodMaster is the write input with an Action and the
 * inserting user. ResponsePeriodMaster wraps a list of rows with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class PeriodMaster
    {
        public int PeriodId { get; set; }
        public string PeriodName { get; set; }
        /// <summary>
        /// Times are strings, and nothing checks their format or that StartTime comes before
        /// EndTime.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int IsActive { get; set; }
        public int SchoolId { get; set; }
        public string SchoolName { get; set; }
    }

    public class RequestPeriodMaster
    {
        public string Action { get; set; }
        public int PeriodId { get; set; }
        public int BranchId { get; set; }
        public string PeriodName { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public int InsertedUserID { get; set; }
    }

    public class ResponsePeriodMaster
    {
        public List<PeriodMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
