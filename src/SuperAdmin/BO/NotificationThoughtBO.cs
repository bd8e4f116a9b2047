/*
 * NotificationThoughtBO holds one thought image record, and ResponseNotificationThoughtBO returns
 * a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class NotificationThoughtBO
    {
        public string Action { get; set; }
        public string ThoughtDate { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// BranchId and SchoolId are strings here, while GroupMasterBO and PopUpMasterBO use int
        /// for them.
        /// </summary>
        public string BranchId { get; set; }
        public string SchoolId { get; set; }
        public int ThoughtId { get; set; }
        public string ThoughtImage { get; set; }
        public string UploadDate { get; set; }
        public string ImgLanguage { get; set; }
        public string FileType { get; set; }
    }
    public class ResponseNotificationThoughtBO
    {
        public List<NotificationThoughtBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
