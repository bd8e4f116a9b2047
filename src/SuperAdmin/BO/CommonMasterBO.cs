/*
 * Data shapes for common master entries and their values per branch, returned together in one
 * CommonMasterBO. A request names a branch and school, and the two lists hold the master rows and
 * the value rows.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class CommonMasterBO
    {
        public string Action { get; set; }
        /// <summary>
        /// Both lists are null until assigned. The master and value rows are kept in separate lists
        /// rather than nested.
        /// </summary>
        public List<CommonMasterList> commonMasterList { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public List<CommonMasterValueList> commonMasterValueList { get; set; }
    }
    public class CommonMasterList
    {
        public int CommonMasterId { get; set; }
        /// <summary>
        /// CommonMasterCode appears on both row types, so a value row can be matched to its master
        /// by that code. Nothing here enforces that the codes match.
        /// </summary>
        public int CommonMasterCode { get; set; }
        public string CommonMasterName { get; set; }
        /// <summary>
        /// IsActive is a string on both row types.
        /// </summary>
        public string IsActive { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
    }
    public class CommonMasterValueList
    {
        public int CommonMasterValueId { get; set; }
        public int CommonMasterCode { get; set; }
        public int CommonMasterValueCode { get; set; }
        public string CommonMasterValueName { get; set; }
        public string BranchName { get; set; }
        public string CommonMasterName { get; set; }
        /// <summary>
        /// PriorityNo is an int that this type does not bound or make unique.
        /// </summary>
        public int PriorityNo { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
    }
    public class ResponseCommonMasterBO
    {
        public List<CommonMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
