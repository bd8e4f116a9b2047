/*
 * Describes a click on an advertisement: the click id and time, the app access, branch and
 * advertisement ids as strings, an int active flag, the creator, the image, the IP address and the
 * creation time. ResponseAdvClickBO returns a list of these with a code, a message and a record
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AdvClickBO
    {
        public string Action { get; set; }
        public int ClickId { get; set; }
        public string ClickTime { get; set; }
        public string AppAccessId { get; set; }
        public string BranchId { get; set; }
        public string AdvId { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string AdvImage { get; set; }
        public string IpAddress { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseAdvClickBO
    {
        public List<AdvClickBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
