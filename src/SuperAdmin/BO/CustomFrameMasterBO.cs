/*
 * Data shapes for a custom frame, made up of images, category, image space, upload type and audit
 * fields, with a response wrapper. Its fields nearly match FrameMasterBO, but it has UploadType
 * instead of FrameIds.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class CustomFrameMasterBO
    {
        public string Action { get; set; }
        public int FrameId { get; set; }
        /// <summary>
        /// FrameImages and FrameImage are separate strings that this type does not split or relate.
        /// </summary>
        public string FrameImages { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// ImageSpace is a string that this type does not parse.
        /// </summary>
        public string ImageSpace { get; set; }
        public string IsActive { get; set; }
        public string UploadType { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        public string FrameImage { get; set; }
        public string CategoryName { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
    }
    public class ResponseCustomFrameMasterBO
    {
        public List<CustomFrameMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
