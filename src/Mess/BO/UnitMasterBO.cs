/*
 * One unit of measure record with its name, description, branch id and name, active flag, creator
 * and upload date. A response wrapper carries a list of these with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class UnitMasterBO
    {
        public string Action { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public string UnitDescription { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// UploadDate is text, and no format is enforced.
        /// </summary>
        public string UploadDate { get; set; }
    }
    public class ResponseUnitMasterBO
    {
        public List<UnitMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
