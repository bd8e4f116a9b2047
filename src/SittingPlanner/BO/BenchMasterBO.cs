/*
 * Request and response shapes for bench calls. BenchMasterBO carries the action, ids and seating
 * options in, and the JSON strings out. BenchMasterList rows become the table sent on Save, and
 * AssignBenchToStudentList rows become the numbered assignment table.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SittingPlanner.BO
{
    public class BenchMasterBO
    {
        public string Action { get; set; }
        public int RoomMasterId { get; set; }
        public int BenchMasterId { get; set; }
        public int FloorMasterId { get; set; }
        public int BuildingMasterId { get; set; }
        public int StudentPerDesk { get; set; }
        public string Bench { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// The API fills this with the first result table as JSON; RoomFilledJSONData gets the
        /// second table when one is returned.
        /// </summary>
        public string BenchJSONData { get; set; }
        public string RoomFilledJSONData { get; set; }

        public string Time { get; set; }
        public int Gap { get; set; }
        public int Shift { get; set; }
        public int OrderBy { get; set; }
        public int SittingStructure { get; set; }
        public List<BenchMasterList> BenchMasterList { get; set; }

        /// <summary>
        /// Passed to the procedures as a string without any parsing.
        /// </summary>
        public String Date { set; get; }

        public List<AssignBenchToStudentList> AssignBenchToStudentList { get; set; }


    }

    public class BenchMasterList
    {
        public int RoomMasterId { get; set; }
        public int StudentPerDesk { get; set; }
        public string Bench { get; set; }
        public int Rows { get; set; }
    }
    public class AssignBenchToStudentList
    {
        public int StudentPerDesk { get; set; }
        public int RoomId { get; set; }
        public int StudentId { get; set; }
        public int BenchAssignToStudentId { get; set; }

    }



    public class ResponseBenchMasterBO
    {
        public List<BenchMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// Row count of the first result table; 0 after an exception or when no table came back.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
