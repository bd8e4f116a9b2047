/*
 * Holds the fields of one thought image and the details of the person shown with it;
 * ResponseThoughtImageBO returns a list of them with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ThoughtImageBO
    {
        public string Action { get; set; }
        public int ThoughtId { get; set; }
        public string FileType { get; set; }
        public string ThoughtImage { get; set; }
        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// filePathList is a single string here, unlike the List&lt;FilePathList&gt; property of
        /// the same name in SubCategoryMasterBO.
        /// </summary>
        public string filePathList { get; set; }
        public string UploadDate { get; set; }
        public string IpAddress { get; set; }
        public string ThoughtDateUser { get; set; }

        public int ProfileId { get; set; }

        /// <summary>
        /// UpdatedBy is a string while CreatedBy is an int, so one cannot be assigned to the other
        /// without conversion.
        /// </summary>
        public string UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }

        public string ImgLanguage { get; set; }

        /// <summary>
        /// BranchId and ByDefault are integers, while AppAccessId below is text.
        /// </summary>
        public int BranchId { get; set; }
        public int ByDefault { get; set; }
        public string AppAccessId { get; set; }

        public string Name { get; set; }

        public string Designation { get; set; }

        public string Institution { get; set; }

        public string PhotoPath { get; set; }



    }
    public class ResponseThoughtImageBO
    {
        public List<ThoughtImageBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
