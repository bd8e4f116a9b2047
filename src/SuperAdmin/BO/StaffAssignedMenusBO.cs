/*
 * StaffAssignedMenusBO holds one menu row for a staff member with an IsAssigned flag, and
 * ResponseStaffAssignedMenusBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class StaffAssignedMenusBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string StaffId { get; set; }
        public int MenuId { get; set; }
        public string MenuName { get; set; }
        public string MenuUrl { get; set; }
        public string IsActive { get; set; }
        /// <summary>
        /// IsAssigned is an int while IsActive is a string.
        /// </summary>
        public int IsAssigned { get; set; }
    }
    public class ResponseStaffAssignedMenusBO
    {
        public List<StaffAssignedMenusBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
