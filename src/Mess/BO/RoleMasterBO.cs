/*
 * One role record per branch with its name, active flag, creator and upload date, and a response
 * wrapper holding a list of such records with a code, a message and a count; the dates and flags
 * are plain text.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class RoleMasterBO
    {
        public string Action { get; set; }
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string UploadDate { get; set; }
    }
    public class ResponseRoleMasterBO
    {
        public List<RoleMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
