/*
 * Bulk save request for recipes. It reuses the RecipeList row from MenuUpdateBO, with one branch,
 * active flag and creator for the request.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class SaveRecipeMasterBO
    {
        public string Action { get; set; }
        /// <summary>
        /// Each RecipeList row also carries its own BranchId and IsActive, which may differ from
        /// the outer ones.
        /// </summary>
        public List<RecipeList> Recipe_List { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
    public class ResponseSaveRecipeMasterBO
    {
        public List<SaveRecipeMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
