/*
 * A category row with audit fields, plus a response wrapper whose responseObject list, string code
 * and message, and RecordCount follow the other EnquiryBot wrappers.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for school categories.
    /// </summary>
    public class SchoolCategoryBO
    {
        public string Action { get; set; }
        public int CategoryId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string CategoryName { get; set; }
        public string CategoryImage { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        /// <summary>
        /// UpdatedBy and UpdatedOn are strings, like the created fields.
        /// </summary>
        public string UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// SubCategoryCount is a stored int, not derived from any collection in this type.
        /// </summary>
        public int SubCategoryCount { get; set; }
    }

    public class ResponseSchoolCategoryBO
    {
        public List<SchoolCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
