/*
 * GetSchoolCalenderBO takes a branch id, an optional staff category id and a FromDate string, and
 * holds a list of calendar rows. ResponseGetSchoolCalenderBO wraps a list of these holders with a
 * code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GetSchoolCalenderBO
    {
        public int BranchId { get; set; }
        public int? StaffCategoryId { get; set; }
        public string FromDate { get; set; }
        public List<GetSchoolCalenderList> getSchoolCalenderList { get; set; }
    }

    public class ResponseGetSchoolCalenderBO
    {
        public List<GetSchoolCalenderBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class GetSchoolCalenderList
    {
        /// <summary>
        /// Every row field is a string, including the hour and time values, so sums and comparisons
        /// need parsing first. Day_Status and description keep their own casing for any name-based
        /// mapping.
        /// </summary>
        public string Day_Status { get; set; }
        public string Date { get; set; }
        public string AbsentMinHours { get; set; }
        public string halfDayMinHours { get; set; }
        public string PresentMinHours { get; set; }
        public string TotalWorkingHours { get; set; }
        public string Intime { get; set; }
        public string Outtime { get; set; }
        public string description { get; set; }
    }
}
