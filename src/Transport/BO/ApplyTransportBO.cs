/*
 * Carries transport applications between caller and service. ApplyTransportBO pairs an Action with
 * a list of application rows, and ResponseApplyTransportBO wraps a list of such BOs with a code, a
 * message and a record count.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    public class ApplyTransportBO
    {
        public string Action { get; set; }
        public List<ApplyTransportList> applyTransportList { get; set; }
    }

    public class ResponseApplyTransportBO
    {
        public List<ApplyTransportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ApplyTransportList
    {
        public int BranchId { get; set; }

        public int ApplyId { get; set; }
        

        public int StudentId { get; set; }
        

        public int TransportId { get; set; }
        

        public string Status { get; set; }
        

        /// <summary>
        /// ApplyDate is held as text, so its format is whatever the code that fills it writes.
        /// </summary>
        public string ApplyDate { get; set; }

        public string StudentName { get; set; }
        
        public string Class { get; set; }
        
        public string Section { get; set; }
        
        public string AdmissionNumber { get; set; }

        public string TransportName { get; set; }
    }
}
