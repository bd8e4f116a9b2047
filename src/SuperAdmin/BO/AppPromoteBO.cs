/*
 * Describes app promotion messages. AppPromoteBO names a school, a branch, a staff member, a
 * parent and an app access id together with an Action string. Its list of AppPromoteList entries
 * carries a title, a message, Android and Apple links, flags, source and target app names, and
 * login fields. ResponseAppPromoteBO returns a list of these objects with a code, a message and a
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AppPromoteBO
    {
        public string Action { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public int ParentId { get; set; }
        public int AppAccessId { get; set; }
        public List<AppPromoteList> AppPromoteList { get; set; }
    }
    public class AppPromoteList
    {
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string AndroidLink { get; set; }
        public string AppleLink { get; set; }
        /// <summary>
        /// IsForcfully, IsLogout and IsClosed are int flags, while FromApp and ToApp are free
        /// strings.
        /// </summary>
        public int IsForcfully { get; set; }
        public int IsLogout { get; set; }
        public int IsClosed { get; set; }
        public string FromApp { get; set; }
        public string ToApp { get; set; }
        public string CompanyCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int IsActive { get; set; }
        public string Name { get; set; }
        public string AppId { get; set; }
    }
    public class ResponseAppPromoteBO
    {
        public List<AppPromoteBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
