using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for the pickup time of a terminal on a round (save, delete, get). Every
    /// field is sent as text; DateTime is the creation time.
    /// </summary>
    public class TransportShiftRoundTerminalRelationBO
    {
        public string Action { get; set; }
        public string TransportShiftRouteRoundRelationId { get; set; }
        public string BranchId { get; set; }
        public string TerminalId { get; set; }
        public string TerminalRelationId { get; set; }
        public string PickUpTime { get; set; }
        public string IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string DateTime { get; set; }
    }

    /// <summary>
    /// responseObject holds the terminal rows of the round themselves.
    /// </summary>
    public class ResponseTransportShiftRoundTerminalBO
    {
        public List<TransportShiftRoundTerminalResponse> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One terminal of a round with its pickup time, all as text.
    /// </summary>
    public class TransportShiftRoundTerminalResponse
    {
        public string TerminalRelationId { get; set; }
        public string TransportShiftRouteRoundRelationId { get; set; }
        public string TerminalName { get; set; }
        public string PickUpTime { get; set; }
    }
}
