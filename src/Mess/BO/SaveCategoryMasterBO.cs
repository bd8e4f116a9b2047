/*
 * Bulk save request for categories. The branch, active flag and creator are given once for the
 * whole request and apply to every name in CategoryList.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class SaveCategoryMasterBO
    {
        public string Action { get; set; }
        public List<CategoryList> CategoryList { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
    /// <summary>
    /// Each entry holds only a name, and no id is carried.
    /// </summary>
    public class CategoryList
    {
        public string CategoryName { get; set; }
    }
    public class ResponseSaveCategoryMasterBO
    {
        public List<SaveCategoryMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
