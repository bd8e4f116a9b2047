using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for a manual (delay or emergency) notice to the students still ahead on a
    /// round: Message is the text sent, Title and PageUrl go with it.
    /// </summary>
    public class SendTransportNotificationBO
    {
        public int TrsRoundId { get; set; }
        public int DelayInMinute { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
        public string PageUrl { get; set; }
        public int CreatedBy { get; set; }
    }

    /// <summary>
    /// recordCount is the number of notifications handed to the sender.
    /// </summary>
    public class ResponseSendTransportNotificationBO
    {
        public List<SendTransportNotificationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int recordCount { get; set; }
    }
}
