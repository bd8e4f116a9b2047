/*
 * Describes a bed available for assignment in a branch, with the ids and names of its building,
 * block, floor and room and its category name, plus a response envelope holding a list of such
 * beds.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    /// <summary>
    /// Class for the Business Objects(BO) for Hostel
    /// </summary>
    public class GetBedForAssignBO
    {
        public int BranchId { get; set; }
        public int BedId { get; set; }
        /// <summary>
        /// AssignedId and IsActive are plain integers, and no meaning is attached to their values
        /// here.
        /// </summary>
        public int AssignedId { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string UploadDate { get; set; }
        public string Action { get; set; }
        public string BlockName { get; set; }
        public string CategoryName { get; set; }
        public int BlockId { get; set; }
        public string BuildingName { get; set; }
        public int BuildingId { get; set; }
        public string FloorName { get; set; }
        public int FloorId { get; set; }
        public string RoomNo { get; set; }
        public int RoomId { get; set; }
        /// <summary>
        /// BedNo is numeric, while RoomNo and the location names are text.
        /// </summary>
        public int BedNo { get; set; }
    }
    public class ResponseGetBedForAssignBO
    {
        public List<GetBedForAssignBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
