/*
 * Holds a hostel building's details for a branch and school, with a response envelope that returns
 * a list of buildings, a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    public class BuildingMasterBO
    {
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// BuildingId is nullable, so it can be left as null, while the other ids fall back to 0
        /// when not set.
        /// </summary>
        public int? BuildingId { get; set; }
        public int CreatedBy { get; set; }
        public string BuildingName { get; set; }
        public int IsActive { get; set; }
        public string UploadDate { get; set; }
        public string Action { get; set; }
        public string BuildingCode { get; set; }
        public string BuildingLocation { get; set; }
        public string BuildingDescription { get; set; }
    }
    public class ResponseBuildingMasterBO
    {
        public List<BuildingMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
