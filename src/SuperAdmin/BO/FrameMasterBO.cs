/*
 * Data shapes for frame master records with images, category, image space and audit fields, plus a
 * response wrapper. The type closely matches CustomFrameMasterBO.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class FrameMasterBO
    {
        public string Action { get; set; }
        public int FrameId { get; set; }
        public string FrameImages { get; set; }
        public int CategoryId { get; set; }
        public string ImageSpace { get; set; }
        public string IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// FrameIds is one string that this type does not split, kept next to the single int
        /// FrameId.
        /// </summary>
        public string FrameIds { get; set; }
        public string FrameImage { get; set; }
        public string CategoryName { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
    }
    public class ResponseFrameMasterBO
    {
        public List<FrameMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
