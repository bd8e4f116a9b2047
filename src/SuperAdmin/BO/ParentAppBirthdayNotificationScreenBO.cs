/*
 * ParentAppBirthdayNotificationScreenBO holds one student's name, image, birthday frame and merged
 * image, and its Response class returns a list of them with a code, a message and a count. All of
 * its fields are strings.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ParentAppBirthdayNotificationScreenBO
    {
        public string Action { get; set; }
        /// <summary>
        /// NotificationDate is text, so no date format is checked.
        /// </summary>
        public string NotificationDate { get; set; }
        public string BranchId { get; set; }
        public string ParentId { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string StudentImage { get; set; }
        public string BirthdayFrame { get; set; }
        public string MergedImage { get; set; }
    }
    public class ResponseParentAppBirthdayNotificationScreenBO
    {
        public List<ParentAppBirthdayNotificationScreenBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
