/*
 * Defines a holder with an Action string and a list of month rows, and a response that wraps a
 * list of those holders with a code, a message and a count; every type only stores values.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeMonthMasterBO
    {
        public string Action { get; set; }
        public List<FeeMonthMasterList> feeMonthMasterList { get; set; }
    }

    public class ResponseFeeMonthMasterBO
    {
        public List<FeeMonthMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FeeMonthMasterList
    {
        public int BranchId { get; set; }
        public int MonthOrder { get; set; }
        public string Months { get; set; }
        public int MonthValue { get; set; }
    }
}
