/*
 * SliderImagesMasterBO holds one slider image with its link, date window, order, branch and
 * assignment id, and ResponseSliderImagesMasterBO returns a list of them with a code, a message
 * and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SliderImagesMasterBO
    {
        public string Action { get; set; }
        public int SliderId { get; set; }
        public string ImagePath { get; set; }
        public string Link { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int OrderImage { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// CreatedBy is a string here but an int in SliderMasterBO.
        /// </summary>
        public string CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int ImageAssignmentId { get; set; }
    }
    public class ResponseSliderImagesMasterBO
    {
        public List<SliderImagesMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
