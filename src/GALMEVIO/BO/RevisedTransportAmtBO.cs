/*
 * RevisedTransportAmtBO carries a branch, a student, a single MonthId and a MonthIdList string,
 * and ResponseRevisedTransportAmtBO wraps a list of them with a code, a message and a count;
 * nothing here links MonthId to the contents of MonthIdList.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class RevisedTransportAmtBO
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public int MonthId { get; set; }
        public string MonthIdList { get; set; }
    }

    public class ResponseRevisedTransportAmtBO
    {
        public List<RevisedTransportAmtBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
