/*
 * GroupMasterBO carries one group's values, and ResponseGroupMasterBO wraps a list of them with a
 * status code, a message and RecordCount. Neither class holds any logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class GroupMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public string GroupName { get; set; }
        public string GroupImage { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int GroupId { get; set; }
        /// <summary>
        /// TotalCategory and TotalMember are strings, not numbers, so callers must parse them
        /// before doing any arithmetic.
        /// </summary>
        public string TotalCategory { get; set; }
        public string TotalMember { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseGroupMasterBO
    {
        public List<GroupMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
