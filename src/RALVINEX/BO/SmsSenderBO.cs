/*
 * Maps a branch id to an SMS sender id string, and wraps a list of such pairs with a response
 * code, message and record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class SmsSenderBO
    {
        public int BranchId { get; set; }
        public string SenderId { get; set; }
    }

    public class ResponseSmsSenderBO
    {
        public List<SmsSenderBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
