/*
 * Room request and seating-plan result shapes nest three levels deep. A RoomMasterBO can hold
 * SittingPlanner entries for a room, floor and building. Each of those holds SittingPlannerList
 * rows, which carry student, class, section, roll number, room and layout fields. Dates are plain
 * strings throughout. ResponseRoomMasterBO is the same code, message and row-count envelope used
 * by the other responses.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SittingPlanner.BO
{
    public class RoomMasterBO
    {
        /// <summary>
        /// FromDate and ToDate are strings, so no date format is enforced here.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }

        public string Action { get; set; }
        public int Quantity { get; set; }
        public int RoomMasterId { get; set; }
        public int FloorMasterId { get; set; }
        public int BuildingMasterId { get; set; }
        public String Date { set; get; }
        public string RoomName { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int Shift { get; set; }
        public int UpdatedBy { get; set; }
        public string IpAddress { get; set; }


        public string FloorName { get; set; }
        public string BuildingName { get; set; }

        public string RoomJSONData { get; set; }

        public List<SittingPlanner> SittingPlanner { set; get; }
    }


    public class SittingPlanner
    {

        public string BuildingName { get; set; }
        public int RoomMasterId { get; set; }
        public int FloorMasterId { get; set; }
        public int BuildingMasterId { get; set; }

        public string RoomName { get; set; }
        public string FloorName { get; set; }
        public string SchoolName { get; set; }
        public List<SittingPlannerList> SittingPlannerList { set; get; }

    }

    public class SittingPlannerList
    {
        public string Date { get; set; }
        public string SectionName { get; set; }
        public string ClassMasterName { get; set; }
        public string StudentName { get; set; }
        public string RoomName { get; set; }
        public string FloorName { get; set; }
        public string BuildingName { get; set; }
        public int BenchAssignToStudentId { get; set; }
        public int Rows { get; set; }
        public int RollNo { get; set; }
        public string ToFromRollNo { get; set; }
        public int CurrentClassId { get; set; }
        public int SectionId { get; set; }
        public int RoomId { get; set; }
        public int FloorId { get; set; }
        public int BuildingId { get; set; }
        public int SittingStructure { get; set; }
        public int FloGaporId { get; set; }
        public int Shift { get; set; }
        public int OrderBy { get; set; }
        /// <summary>
        /// Matches the StudentPerDeskCapacity column name built in AssignBenchToStudent.
        /// </summary>
        public int StudentPerDeskCapacity { get; set; }
        /// <summary>
        /// Bench is an int here, while BenchMasterList.Bench and BenchMasterBO.Bench are strings,
        /// so copying between them needs a conversion.
        /// </summary>
        public int Bench { get; set; }




    }

    public class ResponseRoomMasterBO
    {
        public List<RoomMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
