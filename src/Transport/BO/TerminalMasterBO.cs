using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for terminal actions (get, getactiveterminal, save, update, changestatus) on
    /// terminalMasterList, and for the terminals of one transport relation, which come back as
    /// the JSON text dtaString.
    /// </summary>
    public class TerminalMasterBO
    {
        public string Action { get; set; }
        public string CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int TrasportRelationId { get; set; }
        public string dtaString { get; set; }
        public List<TerminalMasterList> terminalMasterList { get; set; }
    }

    public class ResponseTerminalMasterBO
    {
        public List<TerminalMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One terminal (pickup point) with its fee, times and position. The branch key is spelled
    /// Branchid; times and coordinates are strings.
    /// </summary>
    public class TerminalMasterList
    {
        public int Id { get; set; }
        public int Branchid { get; set; }
        public string TerminalName { get; set; }
        public string IsActive { get; set; }
        public string BranchName { get; set; }
        public double FeeAmount { get; set; }
        public string PickTime { get; set; }
        public string DropTime { get; set; }
        public string Latitude { get; set; }
        public string LongLatitude { get; set; }
    }
}
