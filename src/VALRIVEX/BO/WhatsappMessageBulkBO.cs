/*
 * A bulk WhatsApp request holds an Action string and a list of WhatsappBulk rows. Unlike Whatsapp
 * rows, each names an admin mobile, a parent mobile, a student, a class and an attachment
 * alongside the message, with dates kept as strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class WhatsappMessageBulkBO
    {
        public string Action { get; set; }
        public List<WhatsappBulk> ObjectWhatsappBulkList { get; set; }
    }

    public class WhatsappBulk
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int WhatsappId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string AdminMobile { get; set; }
        public string ParentsMobile { get; set; }
        public string StudentName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public string Message { get; set; }
        public string Attachment { get; set; }
        public string CreatedOn { get; set; }
    }

    public class ResponseWhatsappMessageBulkBO
    {
        /// <summary>
        /// Like the other WhatsApp responses, this wraps whole requests rather than rows, with a
        /// code, message and record count.
        /// </summary>
        public List<WhatsappMessageBulkBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
