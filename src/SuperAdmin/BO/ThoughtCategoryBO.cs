/*
 * Carries one thought category with its logo, sub-category count and audit fields;
 * ResponseThoughtCategoryBO returns a list of them with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ThoughtCategoryBO
    {
        public string Action { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryLogo { get; set; }
        /// <summary>
        /// AppAccessId is a string here, while IsActive and CreatedBy are integers.
        /// </summary>
        public string AppAccessId { get; set; }
        public int SubCategoryCount { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
        public string UploadDate { get; set; }

    }
    public class ResponseThoughtCategoryBO
    {
        public List<ThoughtCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
