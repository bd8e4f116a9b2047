/*
 * Shape of a time-table save request: one TimetableSaveBO holds a teacher time-table id, the
 * inserting user's id and a list of slots, each tying a class section, class subject, day, period
 * and staff member together.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class TimetableSaveBO
    {
        public List<TeacherPeriodDayIdList> PeriodDayIdList { get; set; }
        public int TeacherTimeTableId { get; set; }
        public int InsertedUserID { get; set; }
    }

    public class TeacherPeriodDayIdList
    {
        public int ClassSectionId { get; set; }
        public int ClassSubjectId { get; set; }
        /// <summary>
        /// DayCode is text here, while the time-table records in the other BO files hold it as an
        /// int.
        /// </summary>
        public string DayCode { get; set; }
        public int PeriodId { get; set; }
        public int StaffId { get; set; }
    }

    public class ResponseTimetableSaveBO
    {
        public List<TimetableSaveBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
