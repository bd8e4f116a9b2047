/*
 * ManageAppAccessBO carries a request with a nested list of WorkAppAccess items, and
 * ResponseAppAccess returns ManageAppAccessBO objects with a code, a message and a count. The
 * classes hold properties only.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ManageAppAccessBO
    {
        public string Action { get; set; }
        public int AppAccessType { get; set; }
        public int UpdatedBy { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// StaffId is a string here, unlike the int ids beside it.
        /// </summary>
        public string StaffId { get; set; }
        /// <summary>
        /// This list is null until it is assigned, so a new instance has no list.
        /// </summary>
        public List<WorkAppAccess> NewAppAccessList { get; set; }
    }
    public class WorkAppAccess
    {
        public int AppAccessID { get; set; }
        public int AppAccessType { get; set; }
        public string AppAccessDisplayName { get; set; }
        public int BRId { get; set; }
        public string CompanyCode { get; set; }
    }
    public class ResponseAppAccess
    {
        public List<ManageAppAccessBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
