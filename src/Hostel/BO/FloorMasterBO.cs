/*
 * Describes a floor of a hostel building block, carrying both the ids and the display names of its
 * building and block, plus a response envelope.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    public class FloorMasterBO
    {
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string BuildingName { get; set; }
        public string BlockName { get; set; }
        public int BuildingId { get; set; }
        public int BlockId { get; set; }
        public int FloorId { get; set; }
        public int CreatedBy { get; set; }
        public string FloorName { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// CreatedDate is kept as a string, and no format is imposed here.
        /// </summary>
        public string CreatedDate { get; set; }
        public string Action { get; set; }
    }
    public class ResponseFloorMasterBO
    {
        public List<FloorMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
