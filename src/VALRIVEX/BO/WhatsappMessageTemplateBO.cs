/*
 * A WhatsApp template request holds an Action string and a list of WhatsappTemplate rows (id,
 * branch, message text and status). The response wraps a list of such requests with a code,
 * message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class WhatsappMessageTemplateBO
    {
        public string Action { get; set; }
        public List<WhatsappTemplate> ObjectWhatsappTemplateList { get; set; }
    }

    public class WhatsappTemplate
    {
        public int WhatsappId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string Message { get; set; }
        public string Status { get; set; }
    }

    public class ResponseWhatsappMessageTemplateBO
    {
        public List<WhatsappMessageTemplateBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
