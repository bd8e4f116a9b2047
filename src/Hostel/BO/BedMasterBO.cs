/*
 * Describes a bed with its full location, from building through block, floor and room, along with
 * its category, branch, school and any assigned student, plus a matching response envelope.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    public class BedMasterBO
    {
        public int BuildingId { get; set; }
        public string BuildingName { get; set; }
        public int BlockId { get; set; }
        public string BlockName { get; set; }
        public int FloorId { get; set; }
        public string FloorName { get; set; }
        public int RoomId { get; set; }
        public string RoomNo { get; set; }
        public int BedId { get; set; }
        /// <summary>
        /// BedNo is numeric while RoomNo is text, so room labels can hold letters but bed numbers
        /// cannot.
        /// </summary>
        public int BedNo { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int AssignedId { get; set; }
        public int StudentId { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// CreatedDate and CreatedOn are both plain strings; nothing here parses them or relates
        /// one to the other.
        /// </summary>
        public string CreatedDate { get; set; }
        public string Action { get; set; }
        public string CreatedOn
        {
            get;
            set;
        }
    }
    public class ResponseBedMasterBO
    {
        public List<BedMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
