/*
 * Describes a hostel category with its charge and description for a branch and school, plus a
 * response envelope.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    public class CategoryMasterBO
    {
        public int SchoolId { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// Amount is an int, so only whole amounts can be stored.
        /// </summary>
        public int Amount { get; set; }
        public string Description { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int IsActive { get; set; }
        public string UploadDate { get; set; }
        public string Action { get; set; }
    }
    public class ResponseCategoryMasterBO
    {
        public List<CategoryMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
