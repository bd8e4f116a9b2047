using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for a vehicle's live position on a round. CreatedBy is an int, as the
    /// notification calls take it.
    /// </summary>
    public class TransportLiveLocationBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public List<TransportLiveLocationList> transportLiveLocationList { get; set; }
    }

    public class ResponseTransportLiveLocationBO
    {
        public List<TransportLiveLocationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One position of a round (TRSRoundId). Coordinates, time and distance are strings.
    /// </summary>
    public class TransportLiveLocationList
    {
        public int Id { get; set; }
        public int TransportShiftRouteRelationId { get; set; }
        public string Latitude { get; set; }
        public string LongLatitude { get; set; }
        public string UploadDateTime { get; set; }
        public string Distance { get; set; }
    }
}
