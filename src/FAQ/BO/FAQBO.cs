/*
 * Plain data holders for a question-and-answer entry and for a response that wraps a list of them
 * with a code, a message and a record count. They hold values only and run no checks of their own.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.FAQ.BO
{
    public class FAQBO
    {
        public string Action { get; set; }
        public string Id { get; set; }
        public int AppId { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
        public int CreatedBy { get; set; }
        public string UploadDate { get; set; }
        public string IsActive { get; set; }
    }

    public class ResponseFAQBO
    {
        public List<FAQBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
