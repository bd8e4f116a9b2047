/*
 * Bulk save request for messes. One branch, active flag and creator apply to the whole request,
 * and each MessList entry holds only a name and a location.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MessMasterSaveBO
    {
        public string Action { get; set; }
        /// <summary>
        /// An empty or null list carries no messes, and this type does not reject it.
        /// </summary>
        public List<MessList> MessList { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
    public class MessList
    {
        public string MessName { get; set; }
        public string MessLocation { get; set; }
    }
    public class ResponseMessMasterSaveBO
    {
        public List<MessMasterSaveBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
