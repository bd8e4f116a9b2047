/*
 * Carries file categories with their schedule times. FileCategoryBO holds the category code and
 * name for a branch and school, plus a list of ScheduleTimeList rows. ResponseFileCategoryBO wraps
 * a list of these with a code, message and record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class FileCategoryBO
    {
        public int BranchId { get; set; }
        public int FileId { get; set; }
        public string FileCategoryCode { get; set; }
        public string CategoryName { get; set; }
        public List<ScheduleTimeList> scheduleTimeLists { get; set; }
        public int SchoolId { get; set; }
        public int CreatedBy { get; set; }
    }

    public class ResponseFileCategoryBO
    {
        public List<FileCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Each schedule row repeats FileCategoryCode and CategoryName, so rows from several categories
    /// can share one list and still be told apart. CategoryScheduleTime is a string.
    /// </summary>
    public class ScheduleTimeList
    {
        public string FileCategoryCode { get; set; }
        public string CategoryScheduleTime { get; set; }
        public int Id { get; set; }
        public string CategoryName { get; set; }
    }
}
