/*
 * Data shapes for exam seating rooms: a record class carries room, class, section and roll-range
 * fields plus an Action string, an allocation row type describes one room's seating, and a
 * response wrapper holds a list of records with a code, a message and a count. None of the classes
 * validates or computes anything.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class ExamSeatingRoomBO
    {
        public string Action { get; set; }
        public string RoomName { get; set; }
        public int BranchId { get; set; }
        public int RoomNo { get; set; }
        public int SeatingCapacity { get; set; }
        public string CreatedBy { get; set; }
        public int IsActive { get; set; }
        public int Id { get; set; }
        public string UploadDate { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int RollNoFrom { get; set; }
        public int RollNoTo { get; set; }
        /// <summary>
        /// Stays null until a caller assigns it, since nothing here creates the list.
        /// </summary>
        public List<ExamSeatingRoomAllocationList> ExamSeatingRoomAllocationList { get; set; }
    }

    public class ExamSeatingRoomAllocationList
    {
        public int Id { get; set; }
        public int ExamSeatingRoomId { get; set; }
        public int BranchId { get; set; }
        public int RoomNo { get; set; }
        public string RoomName { get; set; }
        public int SeatingCapacity { get; set; }
        public int TotalStudent { get; set; }
        public int RollNoFrom { get; set; }
        /// <summary>
        /// This class spells it RollNoto, while ExamSeatingRoomBO uses RollNoTo, so copying a range
        /// between the two classes needs an explicit mapping.
        /// </summary>
        public int RollNoto { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
    }

    public class ResponseExamSeatingRoomBO
    {
        public List<ExamSeatingRoomBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
