/*
 * A history row for a framed image, tied to an assigned frame, school, branch and category, with a
 * response wrapper.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class FramedImageHistoryBO
    {
        public string Action { get; set; }
        /// <summary>
        /// AssignFrameId is an int here, matching AssignFrameMasterBO, where the school and branch
        /// ids are strings instead.
        /// </summary>
        public int AssignFrameId { get; set; }
        public string ImagePath { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public int CategoryId { get; set; }
        public int Id { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// CreatedOn is a string, so no date format is enforced here.
        /// </summary>
        public string CreatedOn { get; set; }
    }
    public class ResponseFramedImageHistoryBO
    {
        public List<FramedImageHistoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
