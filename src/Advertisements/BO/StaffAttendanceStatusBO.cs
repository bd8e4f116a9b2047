using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    /// <summary>
    /// This carries the request fields and the two result lists together. A list a call doesn't
    /// fill stays null.
    /// </summary>
    public class StaffAttendanceStatusBO
    {
        public string Action { get; set; }
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// The date range is text and is not checked here.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<StaffAttendanceStatusList> StaffAttendanceStatusList { get; set; }
        public List<StaffAttendanceCountList> StaffAttendanceCountList { get; set; }
    }
    public class StaffAttendanceStatusList
    {
        public int StaffId { get; set; }
        public string AttendanceStatus { get; set; }
        public string Attendance { get; set; }
        public string UploadDate { get; set; }
    }
    /// <summary>
    /// These totals are stored ints, and nothing here checks them against the status rows.
    /// </summary>
    public class StaffAttendanceCountList
    {
        public int TotalPresent { get; set; }
        public int TotalAbsent { get; set; }
        public int TotalLeave { get; set; }
    }
    public class QRCodeOfAttendance
    {
        public int BranchId { get; set; }
        /// <summary>
        /// QRContent is stored as given and is not parsed here.
        /// </summary>
        public string QRContent { get; set; }
        public string AttendanceDate { get; set; }
        public int CreatedBy { get; set; }
    }
}
