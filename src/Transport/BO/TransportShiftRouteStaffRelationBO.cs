using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for driver and conductor assignment to a round (save, activedeactive, get),
    /// the rounds of a staff member or branch, the terminals of a route and their positions, and
    /// the multi-branch student report. Id, TransportShiftRouteRelationId, MultiBranchId, Routes,
    /// Terminals, Class and MonthId are sent as text; JsonData and JsonData2 carry result tables
    /// as JSON.
    /// </summary>
    public class TransportShiftRouteStaffRelationBO
    {
        public string Action { get; set; }
        public string Id { get; set; }
        public string TransportShiftRouteRelationId { get; set; }
        public int BranchId { get; set; }
        public int DriverId { get; set; }
        public int ConductorId { get; set; }
        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        public int StaffMasterId { get; set; }
        public int RouteId { get; set; }
        public int TerminalId { get; set; }
        public string Latitude { get; set; }
        public string LongLatitude { get; set; }
        public string MultiBranchId { get; set; }
        public string Routes { get; set; }
        public string Terminals { get; set; }
        public string Class { get; set; }
        public string MonthId { get; set; }
        public string JsonData { get; set; }
        public string JsonData2 { get; set; }
        public List<TransportShiftRouteStaffRelationList> transportShiftRouteStaffRelationList { get; set; }
        public List<TransportShiftRouteList> transportShiftRouteList { get; set; }
        public List<TerminalList> terminalList { get; set; }
    }

    public class ResponseTransportShiftRouteStaffRelationBO
    {
        public List<TransportShiftRouteStaffRelationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// The driver and conductor of one round, with their mobile numbers.
    /// </summary>
    public class TransportShiftRouteStaffRelationList
    {
        public int Id { get; set; }
        public int DriverId { get; set; }
        public int ConductorId { get; set; }
        public string DriverName { get; set; }
        public string DriverMobileNo { get; set; }
        public string ConductorName { get; set; }
        public string ConductorMobileNo { get; set; }
        public string TransportName { get; set; }
        public string ShiftName { get; set; }
        public string RouteName { get; set; }
        public int RoundNo { get; set; }
        public string IsActive { get; set; }
    }

    /// <summary>
    /// One round: vehicle, route, shift and round number. DriverId and ConductorId are text here.
    /// </summary>
    public class TransportShiftRouteList
    {
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public int RouteId { get; set; }
        public string RouteName { get; set; }
        public int ShiftMasterId { get; set; }
        public string ShiftName { get; set; }
        public int RoundNo { get; set; }
        public int TransportRouteShiftRelationId { get; set; }
        public int TtransportShiftRouteStaffId { get; set; }
        public string TransportStatus { get; set; }
        public string DriverId { get; set; }
        public string ConductorId { get; set; }
    }

    /// <summary>
    /// A terminal of a route with its position.
    /// </summary>
    public class TerminalList
    {
        public int TerminalId { get; set; }
        public string TerminalName { get; set; }
        public string Latitude { get; set; }
        public string LongLatitude { get; set; }
    }
}
