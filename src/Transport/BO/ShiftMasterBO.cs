using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for shift actions (get, save, update, changestatus) on shiftMasterList.
    /// </summary>
    public class ShiftMasterBO
    {
        public string Action { get; set; }
        public string CreatedBy { get; set; }
        public List<ShiftMasterList> shiftMasterList { get; set; }
    }

    public class ResponseShiftMasterBO
    {
        public List<ShiftMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One shift of a branch. IsActive is the text "active" or another word, not a bool.
    /// </summary>
    public class ShiftMasterList
    {
        public int ShiftMasterId { get; set; }
        public int BranchId { get; set; }
        public string ShiftName { get; set; }
        public string BranchName { get; set; }
        public string IsActive { get; set; }
    }
}
