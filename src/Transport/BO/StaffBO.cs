using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for transport staff lookups: by category, designation and branch, by staff
    /// or by vehicle. Category, StaffId and TransportId are strings, as they are sent.
    /// </summary>
    public class StaffBO
    {
        public string Category { get; set; }
        public string DesignationName { get; set; }
        public int BranchId { get; set; }
        public string StaffId { get; set; }
        public string TransportId { get; set; }
        public List<StaffList> staffList { get; set; }
        public List<StaffTransportDetails> StaffTransportDetails { get; set; }
    }

    public class ResponseStaffBO
    {
        public List<StaffBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One staff member; the joining date is a string as the database returns it.
    /// </summary>
    public class StaffList
    {
        public int StaffMasterId { get; set; }
        public string StaffCode { get; set; }
        public string StaffName { get; set; }
        public string ImagePath { get; set; }
        public string JoiningDate { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string Designation { get; set; }
    }

    /// <summary>
    /// One vehicle, route, shift and round assignment. All but TransportId are strings.
    /// </summary>
    public class StaffTransportDetails
    {
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public string RouteId { get; set; }
        public string RouteName { get; set; }
        public string ShiftMasterId { get; set; }
        public string ShiftName { get; set; }
        public string RoundNo { get; set; }
        public string TransportRouteShiftRelationId { get; set; }
        public string TtransportShiftRouteStaffId { get; set; }
    }
}
