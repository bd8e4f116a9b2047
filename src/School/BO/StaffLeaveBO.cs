/*
 * Data shapes for staff leave. StaffLeaveBO carries a request's ids, status and remarks plus a
 * list of leave records, and ResponseStaffLeaveBO wraps results with code, message and count.
 * StaffLeaveList holds one leave record, with its dates and its approval or cancellation details
 * kept as strings. StaffNotificationDetails holds a title and message addressed to one staff id.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.School.BO

{
    public class StaffLeaveBO
    {
        public string Action { get; set; }
        public int LeaveId { get; set; }
        /// <summary>
        /// Nullable, so a request may carry no canceller, whereas StaffLeaveList holds CancelBy as
        /// a string.
        /// </summary>
        public int? CancelBy { get; set; }
        public int AdminId { get; set; }
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string LeaveStatusRemarks { get; set; }
        public string Status { get; set; }
        public List<StaffLeaveList> StaffLeaveList { get; set; }

    }
    public class ResponseStaffLeaveBO
    {
        public List<StaffLeaveBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class StaffLeaveList
    {
        /// <summary>
        /// Every date in this type is a string, so its format is whatever the producer writes;
        /// nothing here parses or checks it.
        /// </summary>
        public string ApplyDate { get; set; }
        public int LeaveId { get; set; }
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public string Session { get; set; }
        public string FromDate { get; set; }
        public string Todate { get; set; }
        public string Daytype { get; set; }
        public string LeaveDuration { get; set; }
        public string LeaveStatus { get; set; }
        public string Remarks { get; set; }
        public string ApprovedBy { get; set; }
        public string ApprovedRemarks { get; set; }
        public string ApprovedDate { get; set; }
        public string StaffName { get; set; }
        public string FatherName { get; set; }
        public string DesignationName { get; set; }
        public string StaffCategory { get; set; }
        public string MobileNo1 { get; set; }
        /// <summary>
        /// A string here, while StaffLeaveBO carries AdminId as an int.
        /// </summary>
        public string AdminId { get; set; }
        public string AdminName { get; set; }
        public string CancelDate { get; set; }
        public string CancelBy { get; set; }
        public string Attachment { get; set; }
        public string AttachmentType { get; set; }

    }
    public class StaffNotificationDetails
    {
        public int StaffId { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
