/*
 * Holds building request fields and, in BuildingJSONData, the JSON of the first result table.
 * ResponseBuildingMasterBO wraps a list of these with the procedure's code, message and row count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SittingPlanner.BO
{
    public class BuildingMasterBO
    {
        public string Action { get; set; }
        public int BuildingMasterId { get; set; }
        public int Quantity { get; set; }
        public string BulidingName { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string IpAddress { get; set; }
        public string BuildingJSONData { get; set; }

    }



    public class ResponseBuildingMasterBO
    {
        public List<BuildingMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
