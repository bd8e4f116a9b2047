/*
 * Data shapes for hostel attendance reports: HostelStaff carries the branch, date range and Action
 * of a request and, on the way back, three result lists. The record type holds per-person
 * attendance counts, and the two "highest" types each hold a single count. ResponseHostelStaff
 * wraps a list of HostelStaff with a code, message and count, and no class computes or validates
 * anything.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class HostelStaff
    {
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public List<HostelStaffAttendanceRecord> HostelStaffAttendanceList { get; set; }
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// FromDate and ToDate are plain strings; nothing here parses them or checks that FromDate
        /// comes before ToDate.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<HostelStaffHighestAbsent> HostelStaffHighestAbsent { get; set; }
        public List<HostelStaffHighestLeave> HostelStaffHighestLeave { get; set; }
    }

    /// <summary>
    /// Holds staff fields (StaffId, DesignationName) and student fields (Studentmasterid,
    /// ClassName) in one row, so which ones are filled depends on whatever populates it, and the
    /// rest stay null or zero.
    /// </summary>
    public class HostelStaffAttendanceRecord
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string Gender { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        /// <summary>
        /// Each day-type tally is a separate int, and nothing here keeps their sum equal to the
        /// number of days in the range.
        /// </summary>
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Holiday { get; set; }
        public int Leave { get; set; }
        public string LeaveResion { get; set; }
        public int GameLeave { get; set; }
        public int SummerVacation { get; set; }
        public int Pending { get; set; }
        public int ThreeFourth { get; set; }
        public int OneFourth { get; set; }
        public int HalfDay { get; set; }
        public int OnDuty { get; set; }
        public int GenderId { get; set; }
        public string UploadDate { get; set; }
        public string IpAddress { get; set; }
        public int Studentmasterid { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string FatherName { get; set; }
    }

    /// <summary>
    /// Same shape as HostelStaffHighestLeave except that it carries Absent in place of Leave.
    /// </summary>
    public class HostelStaffHighestAbsent
    {
        public int Studentmasterid { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int Absent { get; set; }
    }

    public class HostelStaffHighestLeave
    {
        public int Studentmasterid { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int Leave { get; set; }
    }

    public class SchoolWiseStaff
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int SchoolId { get; set; }
    }

    public class ResponseHostelStaff
    {
        public List<HostelStaff> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// Set separately from responseObject; nothing ties it to responseObject.Count.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
