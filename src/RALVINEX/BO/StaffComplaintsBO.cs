/*
 * Models staff complaints and their reply threads: StaffComplaintsList is one complaint row,
 * ComplaintsReplyList one message in its thread, and StaffComplaintsBO carries the request keys
 * and date range along with lists of both. The response wrapper returns StaffComplaintsBO objects
 * with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class StaffComplaintsList
    {
        public int ComplaintId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string FilePath { get; set; }
        public int BranchId { get; set; }
        public string SentBy { get; set; }
        public string StaffImage { get; set; }
        public string SentTo { get; set; }
        public string UploadDate { get; set; }
        public int AuthorizeUserId { get; set; }
        public string AuthorizeUserName { get; set; }
        public string AuthorizeUserDesignation { get; set; }
    }

    public class ComplaintsReplyList
    {
        public string Description { get; set; }
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public int Id { get; set; }
        public int ComplaintId { get; set; }
        public string ReplyBy { get; set; }
        public string replyerImage { get; set; }
        public string UploadDate { get; set; }
        /// <summary>
        /// AskOrReply is free text; this class does not limit which values it holds.
        /// </summary>
        public string AskOrReply { get; set; }
    }

    public class StaffComplaintsBO
    {
        /// <summary>
        /// This and ComplaintsReplyList below share one element type, so a reply row fits in either
        /// list; which one is filled is decided by the code that builds the object.
        /// </summary>
        public List<ComplaintsReplyList> ComplaintsReplyFileList { get; set; }
        public string FilePath { get; set; }
        public string Title { get; set; }
        public int AuthorizeUserId { get; set; }
        public int StaffId { get; set; }
        public string Description { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// Named CreateBy, not CreatedBy as in the other request types here.
        /// </summary>
        public int CreateBy { get; set; }
        public int ComplaintId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<StaffComplaintsList> StaffComplaintsList { get; set; }
        public List<ComplaintsReplyList> ComplaintsReplyList { get; set; }
    }

    public class ResponseStaffComplaintsBO
    {
        public List<StaffComplaintsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
