/*
 * One recipe row with ids and display names for mess and branch, plus an active flag, a creator
 * and an upload date. ResponseRecipeMasterBO returns a list of these with a code, a message and a
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class RecipeMasterBO
    {
        public string Action { get; set; }
        public int RecipeId { get; set; }
        public string RecipeName { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// IsActive is text rather than a bool, and UploadDate below is text with no enforced
        /// format.
        /// </summary>
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string UploadDate { get; set; }
    }
    public class ResponseRecipeMasterBO
    {
        public List<RecipeMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
