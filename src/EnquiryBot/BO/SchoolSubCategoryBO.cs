/*
 * Holds one school subcategory with the category and branch it sits under, each given both as an
 * id and as a display name, and ResponseSchoolSubCategoryBO carries a list of them back with a
 * status code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for school subcategories.
    /// </summary>
    public class SchoolSubCategoryBO
    {
        public string Action { get; set; }
        public int SubCategoryId { get; set; }
        public string SubCategoryName { get; set; }
        /// <summary>
        /// Kept as a string; the class does not check or load the image itself.
        /// </summary>
        public string SubCategoryImage { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string IpAddress { get; set; }
    }

    public class ResponseSchoolSubCategoryBO
    {
        public List<SchoolSubCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
