/*
 * Holds app settings for branches. AppsettingBO carries an Action string, the creating user, a
 * list of AppSettingList entries, a list of user name and school code pairs with their app access
 * id, and a list of branch ids. ResponseAppsettingBO returns a list of these objects with a code,
 * a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AppsettingBO
    {
        public string Action { get; set; }
        public List<AppSettingList> appSettingList { get; set; }
        public int CreateBy { get; set; }
        public List<UserNameandSchoolCodeList> UserNameandSchoolCodeList { get; set; }
        public List<BranchIdList> BranchIdList { get; set; }
    }
    public class AppSettingList
    {
        public string AppName { get; set; }
        public string AppSenderAuthKey { get; set; }
        public string AppSenderId { get; set; }
        public string AppVersion { get; set; }
        public string IsActive { get; set; }
        public int BranchId { get; set; }
        public int Id { get; set; }
        public string BranchName { get; set; }
        public int schoolId { get; set; }
        public string SchoolName { get; set; }
        /// <summary>
        /// NormalUpdate, NormalUpdateCode and DashboardUpdate are strings, and this type fixes no
        /// set of values for them.
        /// </summary>
        public string NormalUpdate { get; set; }
        public string NormalUpdateCode { get; set; }
        public string DashboardUpdate { get; set; }
    }
    public class UserNameandSchoolCodeList
    {
        public int AppAccessId { get; set; }
        public string SchoolCode { get; set; }
        public string UserName { get; set; }
    }
    /// <summary>
    /// BranchIdList wraps one BranchId per entry, so a set of branches is carried as a list of
    /// these objects.
    /// </summary>
    public class BranchIdList
    {
        public int BranchId { get; set; }
    }
    public class ResponseAppsettingBO
    {
        public List<AppsettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
