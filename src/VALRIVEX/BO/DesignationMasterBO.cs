using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// Action is one value for the whole batch in designationMasterList.
    /// </summary>
    public class DesignationMasterBO
    {
        public string Action { get; set; }
        public List<DesignationMasterList> designationMasterList { get; set; }
    }

    public class DesignationMasterList
    {
        public int BranchId { get; set; }
        public int CategoryId { get; set; }
        public int DesignationCode { get; set; }
        public string DesignationName { get; set; }
        /// <summary>
        /// IsActive is a string here, but an int on most other types in this namespace.
        /// </summary>
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int DesignationId { get; set; }
        public int SchoolId { get; set; }
        public string BranchName { get; set; }
        public string CategoryName { get; set; }
    }

    /// <summary>
    /// RecordCount is set separately from responseObject.Count.
    /// </summary>
    public class ResponseDesignationMasterBO
    {
        public List<DesignationMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
