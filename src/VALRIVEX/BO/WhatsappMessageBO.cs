/*
 * A WhatsApp message request holds an Action string and a list of Whatsapp rows. Each row has a
 * date range, a branch, a source page, a sender mobile, the message text, a status and a creation
 * time, with all dates kept as strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class WhatsappMessageBO
    {
        public string Action { get; set; }
        public List<Whatsapp> ObjectWhatsappList { get; set; }
    }

    public class Whatsapp
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int WhatsappId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string MessageFromPage { get; set; }
        public string FromMobile { get; set; }
        public string Message { get; set; }
        public string Status { get; set; }
        public string CreatedOn { get; set; }
    }

    public class ResponseWhatsappMessageBO
    {
        /// <summary>
        /// The response wraps a list of whole requests, not of Whatsapp rows, with a code, message
        /// and record count.
        /// </summary>
        public List<WhatsappMessageBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
