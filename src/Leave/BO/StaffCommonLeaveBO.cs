/*
 * Carries a staff leave application to SaveCommonLeave, with its dates as dd-MM-yyyy text. Also
 * defines a leave sheet record keyed by branch and month, together with its response wrapper.
 */
using System.Collections.Generic;

namespace BusinessLayer.Leave.BO
{
    public class StaffCommonLeaveBO
    {

        public int LeaveTypeId { get; set; }
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public string Session { get; set; }
        public string FromDate { get; set; }
        public string FromDateStatus { get; set; }
        public string ToDate { get; set; }
        public string ToDateStatus { get; set; }
        public string LeaveDuration { get; set; }
        public string Reason { get; set; }
        public string Attachment { get; set; }
        public string AttachmentType { get; set; }
        /// <summary>
        /// Sent to the save procedure as an Int32 creator id.
        /// </summary>
        public int CreatedBy { get; set; }
    }

    public class StaffLeaveSheetBO
    {
        public int BranchId { get; set; }
        public string Month { get; set; }
        public string dtasstring { get; set; }
    }
    /// <summary>
    /// Response wrapper for leave sheet records; its count property is spelled RecordCount, unlike
    /// the recordCount of ResponseClass.
    /// </summary>
    public class ResponseStaffLeaveSheetBO
    {
        public List<StaffLeaveSheetBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
