/*
 * Carries route definitions. RouteMasterBO pairs an Action and creator with a route list, a
 * JsonData string and a MultiBranchId held as one string, and ResponseRouteMasterBO returns a list
 * of such BOs with a code, a message and a count.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    public class RouteMasterBO
    {
        public string MultiBranchId { get; set; }
        public string JsonData { get; set; }
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public List<RouteMasterList> routeMasterList { get; set; }
    }
    public class ResponseRouteMasterBO
    {
        public List<RouteMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }

        public int RecordCount { get; set; }
    }
    public class RouteMasterList
    {
        public int Id { get; set; }
        public int Branchid { get; set; }
        
        public int SessionId { get; set; }
        public string RouteName { get; set; }
        public double FeeAmount { get; set; }
        public string IsActive { get; set; }
        public string BranchName { get; set; }
        public string BatchNo { get; set; }
    }
}
