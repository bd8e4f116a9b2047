/*
 * Carries the assignment of terminals to a route. RouteTerminalAssignmentBO names a route, branch
 * and terminal with an Action and active flag, and also holds the lists of terminals off and on
 * the route; ResponseRouteTerminalAssignmentBO wraps a list of such BOs with a code, a message and
 * a count.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    public class RouteTerminalAssignmentBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int RouteMasterId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// TerminalMasterId is a string here but an int in both list types, so values moved between
        /// them need converting.
        /// </summary>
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

    /// <summary>
    /// A terminal not yet on the route, with its fee.
    /// </summary>
    public class RouteUnAssignTerminalList
    {
        public int TerminalMasterId { get; set; }
        public string TerminalName { get; set; }
        public string IsActive { get; set; }
        public double FeeAmount { get; set; }
    }

    /// <summary>
    /// A terminal assigned to the route: Id is the assignment row.
    /// </summary>
    public class RouteAssignTerminalList
    {
        public int Id { get; set; }
        public int TerminalMasterId { get; set; }
        public string TerminalName { get; set; }
        public string IsActive { get; set; }
        public double FeeAmount { get; set; }
    }
}
