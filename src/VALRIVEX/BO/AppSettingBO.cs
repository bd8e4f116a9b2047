/*
 * Holds app settings as one record type, AppSettingBO, and ResponseAppSettingBO wraps a list of
 * such records with a response code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class AppSettingBO
    {
        public string Action { get; set; }
        public string AppName { get; set; }
        public string AppSenderId { get; set; }
        public string AppSenderAuthKey { get; set; }
        public string AppVersion { get; set; }
        public string PlayStoreURL { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// The record carries both Id and AppSettingId as separate integers, and nothing in the
        /// type ties one to the other.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// IsActive is held as text rather than a flag. ReleaseDate and UploadDate below are also
        /// text rather than dates.
        /// </summary>
        public string IsActive { get; set; }
        public string NormalUpdate { get; set; }
        public string NormalUpdateCode { get; set; }
        public string WebLink { get; set; }
        public string AppUpdateDescription { get; set; }
        public int AppSettingId { get; set; }
        public string ReleaseDate { get; set; }
        public string UploadDate { get; set; }
    }

    public class ResponseAppSettingBO
    {
        public List<AppSettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
