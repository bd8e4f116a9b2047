/*
 * Data shapes for linking compulsory columns to a school branch, plus a wrapper that returns a
 * list of those rows with a response code, message and count. Every member is a plain
 * auto-property with no logic, so unset strings stay null and unset ints stay 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AssignCompulsoryFieldBO
    {
        public string Action { get; set; }
        public int AssignId { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string ColumnType { get; set; }
        /// <summary>
        /// Ids is one string that this type neither splits nor checks, so its format is up to
        /// whoever fills and reads it.
        /// </summary>
        public string Ids { get; set; }
        public string CreatedBy { get; set; }
        public int Id { get; set; }
        public string CompulsoryColumnName { get; set; }
        public string BranchName { get; set; }
        public string CompanyName { get; set; }
        public int IsActive { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
    }
    /// <summary>
    /// RecordCount is set on its own, so nothing here ties it to the number of items in
    /// responseObject.
    /// </summary>
    public class ResponseAssignCompulsoryFieldBO
    {
        public List<AssignCompulsoryFieldBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
