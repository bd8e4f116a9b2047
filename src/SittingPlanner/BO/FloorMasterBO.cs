/*
 * Holds floor request fields and, in FloorJSONData, the JSON of the first result table from the
 * floor procedure. ResponseFloorMasterBO wraps a list of these with the code, message and row
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SittingPlanner.BO
{
    public class FloorMasterBO
    {
        public string Action { get; set; }
        public int BuildingMasterId { get; set; }
        public int FloorMasterId { get; set; }
        public int Quantity { get; set; }
        public string FloorName { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string IpAddress { get; set; }
        public string FloorJSONData { get; set; }
    }



    /// <summary>
    /// Its responseObject is null when the call ended in an exception, and a one-item list
    /// otherwise.
    /// </summary>
    public class ResponseFloorMasterBO
    {
        public List<FloorMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
