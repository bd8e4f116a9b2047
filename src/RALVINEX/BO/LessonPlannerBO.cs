/*
 * Plain data classes for lesson planning with no behaviour. A LessonPlannerBO carries the branch,
 * class, section, subject and teacher ids with a from and to date. It holds three nested lists:
 * HolidayEventDate entries, per-date LessonPlannerDateList1 rows and LessonPlannerList summary
 * rows. ResponseLessonPlannerBO wraps a list of LessonPlannerBO with a code, a message and a
 * record count. Every list property is null until a caller assigns it, and every int starts at 0.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// Pairs one date with its Resion text; both are strings, so no date format or uniqueness
    /// across entries is enforced here.
    /// </summary>
    public class HolidayEventDate
    {
        public string Date { get; set; }
        public string Resion { get; set; }
    }

    public class LessonPlannerBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public int TeacherId { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, not DateTime values, so parsing them and checking that
        /// FromDate comes first falls to whatever code reads them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<HolidayEventDate> HolidayEventDate { get; set; }
        public List<LessonPlannerDateList1> LessonPlannerDateList1 { get; set; }
        public string Subject { get; set; }
        public string LessionName { get; set; }
        public int CreateBy { get; set; }
        public int LessonMasterId { get; set; }
        public List<LessonPlannerList> LessonPlannerList { get; set; }
        public int Id { get; set; }
        public int StaffId { get; set; }
    }

    public class ResponseLessonPlannerBO
    {
        /// <summary>
        /// The payload is a list even when a single planner comes back; RecordCount is a separate
        /// int, and nothing here ties it to the list's Count.
        /// </summary>
        public List<LessonPlannerBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class LessonPlannerList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int TeacherId { get; set; }
        public int SubjectId { get; set; }
        public string Subject { get; set; }
        public string SectionName { get; set; }
        public string ClassName { get; set; }
        public string StaffCode { get; set; }
        public string StaffName { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string LessionName { get; set; }
        public string UploadDate { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string LessionStatus { get; set; }
    }

    /// <summary>
    /// A single dated lesson row that repeats the header fields of LessonPlannerList and adds
    /// chapter, homework, teacher response and progress values such as done, NotDone, Percentage
    /// and totalworkingdays.
    /// </summary>
    public class LessonPlannerDateList1
    {
        public string LessonDate { get; set; }
        public string ChapterName { get; set; }
        public string Description { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
        public string IsEvent { get; set; }
        public string IsHoliday { get; set; }
        public int Id { get; set; }
        public int LessonMasterId { get; set; }
        public string TeacherResponse { get; set; }
        public string TeacherResponseDate { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int TeacherId { get; set; }
        public string Subject { get; set; }
        public string SectionName { get; set; }
        public string ClassName { get; set; }
        public string StaffCode { get; set; }
        public string StaffName { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string LessionName { get; set; }
        public string UploadDate { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string LessionStatus { get; set; }
        public string TeacherRemarks { get; set; }
        /// <summary>
        /// done and NotDone are ints while Percentage is a string, so this class keeps no
        /// arithmetic link between them; any percentage is produced by the code that fills the row.
        /// </summary>
        public int NotDone { get; set; }
        public int done { get; set; }
        public string Percentage { get; set; }
        public int StaffId { get; set; }
        public int SubjectId { get; set; }
        public int totalworkingdays { get; set; }
        public string DesignationName { get; set; }
        public string Homework { get; set; }
    }
}
