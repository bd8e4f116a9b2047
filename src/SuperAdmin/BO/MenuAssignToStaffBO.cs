/*
 * MenuAssignToStaffBO carries a staff menu assignment with a DashBoardmenuList of menu id and
 * order pairs, and ResponseMenuAssignToStaffBO returns a list of assignments with a code, a
 * message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class MenuAssignToStaffBO
    {
        public string Action { get; set; }
        /// <summary>
        /// Each entry pairs a MenuId with an OrderNo. Nothing here stops duplicate ids or orders,
        /// and the list is null until it is assigned.
        /// </summary>
        public List<DashBoardmenuList> DashBoardmenuList { get; set; }
        public int MenuAssignId { get; set; }
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public int CreatedBy { get; set; }
        public int MenuId { get; set; }
        public string MenuUrl { get; set; }
        public string MenuName { get; set; }
        public int OrderNo { get; set; }
        public string StaffName { get; set; }
        public int IsActive { get; set; }
        public string IpAddress { get; set; }
        public string CreatedOn { get; set; }
    }
    public class DashBoardmenuList
    {
        public int MenuId { get; set; }
        public int OrderNo { get; set; }
    }
    public class ResponseMenuAssignToStaffBO
    {
        public List<MenuAssignToStaffBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
