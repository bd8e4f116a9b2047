/*
 * Data shapes that combine festival image fields and frame fields in one row, with a response
 * wrapper. Both sets are plain auto-properties, so fields unused by a given row stay null or 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class CustomImageMasterBO
    {
        public string Action { get; set; }
        public string UploadType { get; set; }
        public int IsActive { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// FestivalId and FrameId are independent ints, and either one may be left at 0.
        /// </summary>
        public int FestivalId { get; set; }
        public string FestivalImage { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// ImgLanguage and FileType are strings with no fixed set of values in this type.
        /// </summary>
        public string ImgLanguage { get; set; }
        public string CategoryName { get; set; }
        public string FileType { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public int FrameId { get; set; }
        public string FrameImage { get; set; }
        public string ImageSpace { get; set; }
        public string IpAddress { get; set; }
    }
    public class ResponseCustomImageMasterBO
    {
        public List<CustomImageMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
