using System;
using System.Collections.Generic;

namespace BusinessLayer.Todo.BO
{
    /// <summary>
    /// Request and response carrier for the to-do calls; which lists are filled depends on the call.
    /// </summary>
    public class TodoBO
    {
        public string Action { get; set; }
        public string Work { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        /// <summary>
        /// WorkId is a string here but an int in every row type below that has one, so it must be
        /// converted when copied between them.
        /// </summary>
        public string WorkId { get; set; }
        public int StaffId { get; set; }
        public string Date { get; set; }
        public string Remark { get; set; }
        public int WorkStatusId { get; set; }
        /// <summary>
        /// FromDate, ToDate and Date are plain text; nothing here parses them or checks their
        /// order.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<AssignTodoList> AssignTodoList { get; set; }
        /// <summary>
        /// AssignedWorkEntryList and AssignedWorkEntry are two separate lists of the same row type;
        /// filling one does not fill the other.
        /// </summary>
        public List<AssignworkEntry> AssignedWorkEntryList { get; set; }
        public List<AssignworkEntry> AssignedWorkEntry { get; set; }
        public List<TodoWork> Todoworklist { get; set; }
        public List<StaffAssignedTodoList> StaffAssignedTodoList { get; set; }
        public List<ToDoReportDetail> ToDoReportDetail { get; set; }
        public List<ToDoReportSingleStaff> ToDoReportSingleStaff { get; set; }
        public List<SchoolMasterList> SchoolMasterList { get; set; }
    }
    public class TodoWork
    {
        public int WorkId { get; set; }
        public int BranchId { get; set; }
        public string Work { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public int IsActive { get; set; }
        public string IpAddress { get; set; }
    }
    public class AssignTodoList
    {
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public int WorkId { get; set; }
        public int AssignStatus { get; set; }
        public int CreatedBy { get; set; }
        public int AssignWorkId { get; set; }
    }
    public class StaffAssignedTodoList
    {
        public int AssignWorkId { get; set; }
        public int BranchId { get; set; }
        public string StaffName { get; set; }
        public string AssignedBy { get; set; }
        public int StaffId { get; set; }
        public string Work { get; set; }
        public string CreatedOn { get; set; }
        public int AssignStatus { get; set; }
        public int WorkId { get; set; }
    }
    public class AssignworkEntry
    {
        public int BranchId { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public int WorkId { get; set; }
        public string Work { get; set; }
        public string Date { get; set; }
        public string CreatedOn { get; set; }
        public string WorkRemarks { get; set; }
        /// <summary>
        /// WorkStatusId and Status are separate ints, and WorkRemarks, Remarks and MasterRemarks
        /// are separate texts; nothing here ties one to another.
        /// </summary>
        public int WorkStatusId { get; set; }
        public int Status { get; set; }
        public string Remarks { get; set; }
        public string MasterRemarks { get; set; }
    }
    public class ToDoReportDetail
    {
        public string StaffName { get; set; }
        public string DesignationName { get; set; }
        /// <summary>
        /// StaffID here is a string with a capital D, unlike the int StaffId of the other rows, so
        /// it binds under a different name and needs conversion.
        /// </summary>
        public string StaffID { get; set; }
        public string Date { get; set; }
        public int WorkStatusId { get; set; }
        /// <summary>
        /// The four counts are independent ints; nothing here makes Pending, Done and NotDone add
        /// up to TotalWorkAssigned, so 5 assigned with 2, 2 and 0 is storable.
        /// </summary>
        public int TotalWorkAssigned { get; set; }
        public int Pending { get; set; }
        public int Done { get; set; }
        public int NotDone { get; set; }
        public string MasterRemarks { get; set; }
    }
    public class ToDoReportSingleStaff
    {
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public int WorkId { get; set; }
        public string Date { get; set; }
        public int WorkStatusId { get; set; }
        public string Work { get; set; }
        public int Status { get; set; }
        public string MasterRemarks { get; set; }
        public string Remarks { get; set; }
        public string DesignationName { get; set; }
    }
    public class SchoolMasterList
    {
        /// <summary>
        /// Every field of SchoolMasterList, BranchId included, is a string, unlike the int BranchId
        /// of the other rows.
        /// </summary>
        public string BranchId { get; set; }
        public string DisplayBranchName { get; set; }
        public string BranchCode { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        /// <summary>
        /// SocityName, AffilatedBy and Palace are used as spelled; code that binds by name must use
        /// the same spelling.
        /// </summary>
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public string AffiliationNo { get; set; }
        public string SchoolCode { get; set; }
        public string EmailId { get; set; }
        public string WebsiteUrl { get; set; }
        public string BranchLogo { get; set; }
        public string Palace { get; set; }
        public string Releasingdate { get; set; }
        public string TeacherSignaturePath { get; set; }
    }

    public class ResponseTodoBO
    {
        public List<TodoBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
