/*
 * Data shapes for assigning file categories to a branch. One object carries the assigned and the
 * unassigned categories as two lists.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class FileCategoryBranchAssignmentBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string FileCategoryCode { get; set; }
        public int CreatedBy { get; set; }
        public string IsActive { get; set; }
        /// <summary>
        /// Id is a string here, while the rows in both lists use int Id.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Categories are split into two lists rather than flagged in one. Nothing here prevents
        /// the same category from appearing in both lists.
        /// </summary>
        public List<BranchAssignFilecategory> branchAssignFilecategory { get; set; }
        public List<BranchUnAssignFilecategory> branchUnAssignFilecategory { get; set; }
    }
    public class BranchAssignFilecategory
    {
        public int Id { get; set; }
        public string CategoryName { get; set; }
        public string IsActive { get; set; }
        public string FileCategoryCode { get; set; }
        /// <summary>
        /// Only the assigned row type carries BranchId, while the unassigned type has the same
        /// fields without it.
        /// </summary>
        public int BranchId { get; set; }
    }
    public class BranchUnAssignFilecategory
    {
        public int Id { get; set; }
        public string CategoryName { get; set; }
        public string IsActive { get; set; }
        public string FileCategoryCode { get; set; }
    }
    public class ResponseFileCategoryBranchAssignmentBO
    {
        public List<FileCategoryBranchAssignmentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
