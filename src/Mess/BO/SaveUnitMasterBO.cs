/*
 * Bulk save request for units of measure. The branch, active flag and creator are given once, and
 * each UnitList entry holds only a name and a description.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class SaveUnitMasterBO
    {
        public string Action { get; set; }
        public List<UnitList> UnitList { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
    /// <summary>
    /// There is no UnitId here; the ids appear in UnitMasterBO.
    /// </summary>
    public class UnitList
    {
        public string UnitName { get; set; }
        public string UnitDescription { get; set; }
    }
    public class ResponseSaveUnitMasterBO
    {
        public List<SaveUnitMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
