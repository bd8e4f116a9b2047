/*
 * One mess record (name, location, branch, active flag, creator and upload date), used both as a
 * request through Action and as the element of the list inside ResponseMessMasterBO.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MessMasterBO
    {
        public string Action { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public string MessLocation { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// UploadDate is text, and no date format is enforced here.
        /// </summary>
        public string UploadDate { get; set; }
    }
    public class ResponseMessMasterBO
    {
        public List<MessMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
