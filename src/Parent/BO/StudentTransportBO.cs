using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for a student's transport rounds and the live position of the bus, by
    /// student or by round (TRSRoundId).
    /// </summary>
    public class StudentTransportBO
    {
        public int StudentId { get; set; }
        public int TRSRoundId { get; set; }
        public List<StudentTransportRecordList> StudentTransportRecordList { get; set; }
        public List<TransportLiveLocation> TransportLiveLocation { get; set; }
    }

    public class ResponseStudentTransportBO
    {
        public List<StudentTransportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One round the student is on: vehicle, shift, route and round number.
    /// </summary>
    public class StudentTransportRecordList
    {
        public int TransportShiftRouteStudentRelationId { get; set; }
        public int TransportId { get; set; }
        public int ShiftMasterId { get; set; }
        public int RouteId { get; set; }
        public int RoundNo { get; set; }
        public string TransportName { get; set; }
        public string ShiftName { get; set; }
        public string RouteName { get; set; }
        public int TransportShiftRouteRelationId { get; set; }
    }

    /// <summary>
    /// One recorded position of the bus; coordinates and time are text.
    /// </summary>
    public class TransportLiveLocation
    {
        public int Id { get; set; }
        public string Latitude { get; set; }
        public string LongLatitude { get; set; }
        public string UploadDateTime { get; set; }
    }
}
