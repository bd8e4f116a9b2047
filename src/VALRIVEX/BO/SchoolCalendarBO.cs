/*
 * A branch calendar request with a staff category and date range, returning per-day rows that hold
 * the day status, description and hour thresholds; ResponseSchoolCalendarBO wraps it with a code,
 * message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class SchoolCalendarBO
    {
        public List<Calendarlist> Calendarlist { get; set; }
        public int BranchId { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Spelled StaffcategoryId and typed int here, but StaffCategoryId and typed string on
        /// Calendarlist.
        /// </summary>
        public int StaffcategoryId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }

    public class Calendarlist
    {
        /// <summary>
        /// Every field in a calendar row is a string, including ids, dates, hour values and
        /// UpdateCount, so arithmetic or ordering on them needs parsing first.
        /// </summary>
        public string StaffCategoryId { get; set; }
        public string StaffCategory { get; set; }
        public string BranchId { get; set; }
        public string WeekDayName { get; set; }
        public string Date { get; set; }
        public string Day_Status { get; set; }
        public string description { get; set; }
        public string TotalWorkingHours { get; set; }
        public string PresentMinHours { get; set; }
        public string halfDayMinHours { get; set; }
        public string AbsentMinHours { get; set; }
        public string Intime { get; set; }
        public string Outtime { get; set; }
        public string CreateOn { get; set; }
        public string UpdatedOn { get; set; }
        public string UpdateCount { get; set; }
    }

    public class ResponseSchoolCalendarBO
    {
        public List<SchoolCalendarBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
