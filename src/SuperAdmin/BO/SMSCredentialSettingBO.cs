/*
 * SMSCredentialSettingBO carries a createdBy id and a list of credential rows, and
 * ResponseSMSCredentialSettingBO returns a list of these bundles with a code, a message and a
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SMSCredentialSettingBO
    {
        public string Action { get; set; }
        public List<SMSCredentialSettingList> sMSCredentialSettingList { get; set; }
        public int createdBy { get; set; }
    }
    public class SMSCredentialSettingList
    {
        /// <summary>
        /// Each row pairs a branch id and a school id with its own token, sender and login values,
        /// so one bundle can hold settings for several branches.
        /// </summary>
        public string tokenKey { get; set; }
        public string senderId { get; set; }
        public string userName { get; set; }
        public string Password { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int SchoolId { get; set; }
        public int Id { get; set; }
        public string BranchName { get; set; }
        public string SchoolName { get; set; }
    }
    public class ResponseSMSCredentialSettingBO
    {
        public List<SMSCredentialSettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
