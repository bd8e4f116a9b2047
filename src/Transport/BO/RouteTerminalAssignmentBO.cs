using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for linking terminals to a route. TerminalMasterId and IsActive are strings,
    /// unlike the integer ids beside them.
    /// </summary>
    public class RouteTerminalAssignmentBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int RouteMasterId { get; set; }
        public int BranchId { get; set; }
        public string TerminalMasterId { get; set; }
        public string IsActive { get; set; }
        public List<RouteUnAssignTerminalList> routeUnAssignTerminalList { get; set; }
        public List<RouteAssignTerminalList> routeAssignTerminalList { get; set; }
    }
   
    public class ResponseRouteTerminalAssignmentBO
    {
        public List<RouteTerminalAssignmentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
