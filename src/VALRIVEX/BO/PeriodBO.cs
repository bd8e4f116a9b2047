/*
 * A branch filter with an IsActive value and, on return, a list of period id and name pairs;
 * ResponsePeriodBO wraps it with a code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class PeriodBO
    {
        public int BranchId { get; set; }
        public int IsActive { get; set; }
        public List<PeriodBOList> objectPeriodBO { get; set; }
    }

    public class PeriodBOList
    {
        public int PeriodId { get; set; }
        public string PeriodName { get; set; }
    }

    public class ResponsePeriodBO
    {
        public List<PeriodBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
