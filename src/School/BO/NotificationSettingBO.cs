/*
 * Data shapes for reading notification settings: NotificationSettingBO serves both as the request,
 * with school, branch, staff and category ids, and as each returned row, with menu, staff name and
 * status. ResponseNotificationSettingBO wraps the list with a code, a message and a count.
 */
using BusinessLayer.School.API;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BusinessLayer.School.BO
{
    public class NotificationSettingBO
    {
        public string Action { get; set; }
        public int SchoolId { get; set; }
        public int CategoryId { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int MenuId { get; set; }
        public string MenuName { get; set; }
        public int NotificationStatus { get; set; }
    }
    public class ResponseNotificationSettingBO
    {
        /// <summary>
        /// Null when no rows are found or an error occurs, so callers must check it before
        /// iterating.
        /// </summary>
        public List<NotificationSettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
