using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for linking a vehicle and shift to routes (get, save, assignunassign).
    /// RouteIdList is comma-separated route ids; IsActive is the text "active" or another word.
    /// </summary>
    public class TransportRouteShiftRelationBO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int TransportId { get; set; }
        public int ShiftId { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string IsActive { get; set; }
        public string RouteIdList { get; set; }
        public List<TransportRouteShiftRelationList> transportRouteShiftRelationList { get; set; }
        public List<RouteList> routeList { get; set; }
        public List<TransportShiftRouteRoundNoList> transportShiftRouteRoundNoList { get; set; }
    }

    public class ResponseTransportRouteShiftRelationBO
    {
        public List<TransportRouteShiftRelationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One vehicle, route and shift link with its round number.
    /// </summary>
    public class TransportRouteShiftRelationList
    {
        public int Id { get; set; }
        public int TransportId { get; set; }
        public int RouteId { get; set; }
        public int ShiftId { get; set; }
        public int RoundNo { get; set; }
        public string TransportName { get; set; }
        public string RouteName { get; set; }
        public string ShiftName { get; set; }
        public string IsActive { get; set; }
    }

    /// <summary>
    /// A route of the branch with its fee, a whole number.
    /// </summary>
    public class RouteList
    {
        public int RouteMasterId { get; set; }
        public string RouteName { get; set; }
        public int FeeAmount { get; set; }
    }

    /// <summary>
    /// A round and its display text (shift, route and round number).
    /// </summary>
    public class TransportShiftRouteRoundNoList
    {
        public int Id { get; set; }
        public string TSRWithRoundNo { get; set; }
    }
}
