/*
 * Carries transport complaints. ComplaintBoxBO sends an Action, creator, replier, branch and a
 * text date range together with a list of complaints, and ResponseComplaintBoxBO returns a list of
 * such BOs with a code, a message and a count.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    public class ComplaintBoxBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int ReplyBy { get; set; }
        public int BranchId { get; set; }
        public string Fromdate { get; set; }
        public string ToDate { get; set; }
        public List<ComplaintBoxList> complaintBoxList { get; set; }
    }

    public class ResponseComplaintBoxBO
    {
        public List<ComplaintBoxBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One complaint with its reply state. IsActive, IsReplied and all the dates are held as text,
    /// so comparing them depends on the format the producer uses.
    /// </summary>
    public class ComplaintBoxList
    {
        public int CompaintId { get; set; }
        public int TransportId { get; set; }
        public int StaffMasterId { get; set; }
        public string StaffName { get; set; }
        public string TransportName { get; set; }
        public string ComplaintDetails { get; set; }
        public string ComplaintDate { get; set; }
        public string ComplaintResources { get; set; }
        public string complainantName { get; set; }
        public string complainantContactNo { get; set; }
        public string ComplaintDecision { get; set; }
        public string IsActive { get; set; }
        public string IsReplied { get; set; }
        public string RepliedDate { get; set; }
    }
}
