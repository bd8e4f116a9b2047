/*
 * Time-table data for staff. TimetableBO carries branch, active-flag, staff-category and staff ids
 * alongside two lists: staff entries (TimetableBOList) and assigned period slots
 * (StaffPeriodDayList). The response wraps a list of TimetableBO with a code, message and record
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class TimetableBO
    {
        public int BranchId { get; set; }
        public int IsActive { get; set; }
        public int StaffCategoryId { get; set; }
        public List<TimetableBOList> objectTimetableBO { get; set; }
        public int StaffId { get; set; }
        public List<StaffPeriodDayList> objectStaffPeriodDayList { get; set; }
    }

    /// <summary>
    /// One assigned slot, with each id paired with its display name: staff, class, subject,
    /// section, period and day; DayCode is an int here but a string in TeacherPeriodDayIdList.
    /// </summary>
    public class StaffPeriodDayList
    {
        public int TeacherTimeTableId { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public int PeriodId { get; set; }
        public string PeriodName { get; set; }
        public int DayCode { get; set; }
        public string DayName { get; set; }
    }

    /// <summary>
    /// A staff entry with its branch, type, designation and category, each category given both as
    /// an id and as a name.
    /// </summary>
    public class TimetableBOList
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int BranchId { get; set; }
        public string StaffType { get; set; }
        public string DesignationName { get; set; }
        public int StaffCategoryId { get; set; }
        public string StaffCategory { get; set; }
    }

    public class ResponseTimetableBO
    {
        public List<TimetableBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
