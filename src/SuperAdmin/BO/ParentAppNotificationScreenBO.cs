/*
 * ParentAppNotificationScreenBO groups a date, a branch and a parent with a wishScreenList, and
 * ResponseParentAppNotificationScreenBO returns a list of these groups with a code, a message and
 * a count. WishScreenList carries the student and parent fields of the birthday and anniversary
 * screen classes, with one FrameImage in place of their separate frame fields, and adds a WishType
 * string.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ParentAppNotificationScreenBO
    {
        public string Action { get; set; }
        public string NotificationDate { get; set; }
        public string BranchId { get; set; }
        public string ParentId { get; set; }
        public List<WishScreenList> wishScreenList { get; set; }
    }
    public class WishScreenList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string StudentImage { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string FatherImage { get; set; }
        public string MotherImage { get; set; }
        public string FrameImage { get; set; }
        public string MergedImage { get; set; }
        /// <summary>
        /// WishType is free text, and nothing here limits its values.
        /// </summary>
        public string WishType { get; set; }
    }
    public class ResponseParentAppNotificationScreenBO
    {
        public List<ParentAppNotificationScreenBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
