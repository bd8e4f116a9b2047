/*
 * Carries timetable allocation data. ManageAllocationBO is the request, with branch, class,
 * section, subject and teacher keys and date filters. Its results sit in two lists:
 * ManageAllocationWorkList holds allocation and lecture rows, and LectNotAvailList holds rows
 * naming a staff member, a date and a lecture number. Two timetables are held as single strings,
 * and ResponseManageAllocation returns a list of these records with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.TimeTable.BO
{
    /// <summary>
    /// Request and response carrier for allocation, timetable master, teacher-not-available,
    /// lecture details and the class-wise and teacher-wise timetables.
    /// </summary>
    public class ManageAllocationBO
    {
        public string Action { get; set; }
        public int AutoId { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SubjectId { get; set; }
        public int SectionId { get; set; }
        public int TeacherId { get; set; }
        public int Counting { get; set; }
        /// <summary>
        /// IsSaturday and isClassTeacher are ints, not bools; nothing here limits them to 0 or 1.
        /// </summary>
        public int IsSaturday { get; set; }
        public int isClassTeacher { get; set; }
        public int CreatedBy { get; set; }
        public int StaffCategoryId { get; set; }
        public string Tday { get; set; }
        public int Lecture { get; set; }
        public string Lstatus { get; set; }
        public int StaffId { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// Fromdate, Todate and Date are plain text; nothing here parses them or checks that
        /// Fromdate comes before Todate.
        /// </summary>
        public string Fromdate { get; set; }
        public string Todate { get; set; }
        public string Day { get; set; }
        public List<LectNotAvailList> LectNotAvailList { get; set; }
        public List<ManageAllocationWork> ManageAllocationWorkList { get; set; }
        /// <summary>
        /// Each timetable is held as one string rather than as rows, so a reader must parse that
        /// text itself.
        /// </summary>
        public string ClassWiseTimetable { get; set; }
        public string TeacherwiseTimeTable { get; set; }
    }
    public class ManageAllocationWork
    {
        public int AutoId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public int Counting { get; set; }
        public int IsSaturday { get; set; }
        public int isClassTeacher { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public int StaffCategoryId { get; set; }
        public string Tday { get; set; }
        public int TeacherId { get; set; }
        public int Lecture { get; set; }
        public string Lstatus { get; set; }
        public int LectureId { get; set; }
        public string LectureTime { get; set; }
        /// <summary>
        /// lectNo sits beside Lecture and LectureId; the three are separate fields, and nothing
        /// here keeps them in step.
        /// </summary>
        public int lectNo { get; set; }
    }
    public class LectNotAvailList
    {
        /// <summary>
        /// LectNo is an int while LectureNo is a string; both are kept, and neither is derived from
        /// the other here.
        /// </summary>
        public int LectNo { get; set; }
        public int BranchId { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public int StaffCategoryId { get; set; }
        public string Date { get; set; }
        public string LectureNo { get; set; }
        public string DesignationName { get; set; }
    }

    public class ResponseManageAllocation
    {
        public List<ManageAllocationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
