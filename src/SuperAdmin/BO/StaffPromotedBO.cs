/*
 * Holds a request with old and new branch ids and staff ids; ResponseStaffPromotedBO returns such
 * records with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class StaffPromotedBO
    {
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        public int PromoteId { get; set; }
        public string CreatedOn { get; set; }
        public string Action { get; set; }
        public int OldBranchId { get; set; }
        public int NewBranchId { get; set; }
        /// <summary>
        /// StaffIdList is one string, not a List, so several ids travel as text.
        /// </summary>
        public string StaffIdList { get; set; }
    }
    public class ResponseStaffPromotedBO
    {
        public List<StaffPromotedBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
