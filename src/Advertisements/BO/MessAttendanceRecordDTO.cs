/*
 * Carries one mess attendance submission: the mess, slot, date and creator, plus a
 * messAttendanceList of Present and Absent values for each user.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class MessAttendanceRecordDTO
    {
        public string Action { get; set; }
        public int MessId { get; set; }
        public int MessSlotId { get; set; }
        public string AttendanceDate { get; set; }
        public long CreatedBy { get; set; }
        public List<MessAttendanceList> messAttendanceList { get; set; }
    }
    public class MessAttendanceList
    {
        public int UserId { get; set; }
        /// <summary>
        /// Present and Absent are separate ints; nothing here stops both being set for the same
        /// user.
        /// </summary>
        public int Present { get; set; }
        public int Absent { get; set; }
    }
}
