/*
 * Carries staff birthday and anniversary rows for a branch: StaffBirthdayBO holds the branch and
 * staff keys with one list of each row type, and ResponseStaffBirthdayBO returns a list of such
 * records with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class StaffBirthdayBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        /// <summary>
        /// Birthday rows and anniversary rows sit in separate lists, so one record can carry both
        /// kinds at once.
        /// </summary>
        public List<StaffBirthdayList> StaffBirthdayList { get; set; }
        public List<StaffAnniversary> StaffAnniversary { get; set; }
    }
    public class StaffAnniversary
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string Designation { get; set; }
        public string Gender { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// Anniversary, like DOB below, is plain text; nothing here parses it, so date comparisons
        /// must parse it first.
        /// </summary>
        public string Anniversary { get; set; }
        public string FrameImage { get; set; }
    }
    public class StaffBirthdayList
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string Designation { get; set; }
        public string Gender { get; set; }
        public string ImagePath { get; set; }
        public string DOB { get; set; }
        public string FrameImage { get; set; }
    }
    public class ResponseStaffBirthdayBO
    {
        public List<StaffBirthdayBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
