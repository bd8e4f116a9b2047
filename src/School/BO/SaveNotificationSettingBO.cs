/*
 * Request and response shapes for saving notification permissions: one request carries
 * menu-id/status pairs plus the staff ids to save them for, and the response returns the
 * procedure's code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.School.BO
{
    public class SaveNotificationSettingBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int AppAccessTypeId { get; set; }
        public int ModuleId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// This list and staffList must both be non-null; each item becomes one row of a
        /// table-valued parameter.
        /// </summary>
        public List<StaffNotificationPermissionList> staffNotificationPermissionList { get; set; }
        public List<StaffList> staffList { get; set; }
    }

    public class ResponseSaveNotificationSettingBO
    {
        /// <summary>
        /// The save path never fills responseObject or RecordCount.
        /// </summary>
        public List<SaveNotificationSettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class StaffNotificationPermissionList
    {
        public int MenuId { get; set; }
        public int NotificationStatus { get; set; }

    }
    public class StaffList
    {
        public int StaffId { get; set; }

    }
}
