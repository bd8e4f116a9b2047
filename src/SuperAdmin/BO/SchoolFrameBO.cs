/*
 * SchoolFrameBO holds one frame image with its group and category ids and names, and
 * ResponseSchoolFrameBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SchoolFrameBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int GroupId { get; set; }
        public int CategoryId { get; set; }
        public string FrameImage { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int FrameId { get; set; }
        public string GroupName { get; set; }
        public string CategoryName { get; set; }
        public string CreatedOn { get; set; }
        /// <summary>
        /// MaxView is a plain int, and nothing here bounds it or counts views against it.
        /// </summary>
        public int MaxView { get; set; }
    }
    public class ResponseSchoolFrameBO
    {
        public List<SchoolFrameBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
