/*
 * PayablePaidBalanceBO carries report filters as ints (branch, a from and to month pair, class,
 * fee group) plus a dtasstring string, and ResponsePayablePaidBalanceBO wraps a list of them with
 * a response code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class PayablePaidBalanceBO
    {
        public int BranchId { get; set; }
        public int FromMonth { get; set; }
        public int ToMonth { get; set; }
        public string dtasstring { get; set; }
        public int ClassId { get; set; }
        public int FeeGroupId { get; set; }
    }

    public class ResponsePayablePaidBalanceBO
    {
        public List<PayablePaidBalanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
