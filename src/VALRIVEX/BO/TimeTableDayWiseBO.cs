/*
 * Carries one time-table record per branch and day (branch id, numeric day code and the dtasstring
 * text), and a response that returns a list of them with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class TimeTableDayWiseBO
    {
        public int BranchId { get; set; }
        public int DayCode { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseTimeTableDayWiseBO
    {
        public List<TimeTableDayWiseBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
