/*
 * An image row placed under a branch, a category and a subcategory, each given as an id and a
 * display name, plus a response wrapper around a list of such rows.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for facility images per branch, category and subcategory.
    /// </summary>
    public class SchoolFacilityImageBO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string Image { get; set; }
        /// <summary>
        /// Spelled Tittle, as in ReferOurSchoolBO; the name is serialized as declared.
        /// </summary>
        public string Tittle { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// FileType is a free string; no set of allowed types is defined here.
        /// </summary>
        public string FileType { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int SubCategoryId { get; set; }
        public string SubCategoryName { get; set; }
        /// <summary>
        /// IsActive is an int flag, not a bool.
        /// </summary>
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
    }

    public class ResponseSchoolFacilityImageBO
    {
        public List<SchoolFacilityImageBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
