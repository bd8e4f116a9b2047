/*
 * Shapes for staff leave permissions: a request with branch, module name, creator and a list of
 * per-staff entries, and a response that wraps results with code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.School.BO
{
    public class StaffLeavePermissionBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string ModuleName { get; set; }
        public int CreatedBy { get; set; }
        public List<StaffLeavePermissionList> StaffLeavePermissionList { get; set; }

    }
    public class ResponseStaffLeavePermissionBO
    {
        public List<StaffLeavePermissionBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class StaffLeavePermissionList
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string StaffCategory { get; set; }
        public string DesignationName { get; set; }
        public string PermissionType { get; set; }
        /// <summary>
        /// IsView and IsApproved are ints rather than bools, so these flags travel as numbers.
        /// </summary>
        public int IsView { get; set; }
        public int IsApproved { get; set; }
        public string CreatedOn { get; set; }
    }
}
