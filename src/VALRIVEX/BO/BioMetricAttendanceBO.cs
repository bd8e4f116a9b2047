/*
 * Carries staff attendance for a branch: season timetables, per-staff in and out records, a flat
 * list of attendance items, and biometric records. ResponseBioMetricAttendanceBO returns a list of
 * such holders with a response code, message and count. Present, Absent and the other marks are
 * integers in the staff records but text in AttendanceItemList, so moving values between them
 * needs a conversion. Times and dates are held as text throughout.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class BioMetricAttendanceBO
    {
        public int BranchId { get; set; }
        public List<SeasonMaster> SeasonMaster { get; set; }
        public int CreatedBy { get; set; }
        public int StaffcategoryId { get; set; }
        /// <summary>
        /// AttendanceDate is text, and the type fixes no date format.
        /// </summary>
        public string AttendanceDate { get; set; }
        public List<StaffInOutAttendanceRecord> StaffInOutAttendanceRecord { get; set; }
        public List<AttendanceItemList> AttendanceItemList { get; set; }
        public List<StaffBiometricAttendanceRecordList> StaffBiometricAttendanceRecordList { get; set; }
    }

    /// <summary>
    /// One season for a staff category, holding StartDate, EndDate and the school in and out times,
    /// all as text.
    /// </summary>
    public class SeasonMaster
    {
        public int Id { get; set; }
        public int StaffcategoryId { get; set; }
        public string StaffCategory { get; set; }
        public string SeasonName { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string SchoolInTime { get; set; }
        public string SchoolOutTime { get; set; }
        /// <summary>
        /// LateIntime and EarlyOutTime are whole numbers here, while StaffInOutAttendanceRecord
        /// holds LateInTime and EarlyOutTime as text. Note the casing also differs: LateIntime
        /// versus LateInTime.
        /// </summary>
        public int LateIntime { get; set; }
        public int EarlyOutTime { get; set; }
        /// <summary>
        /// IsActive is a bool here, whereas other records in these files use an int or text for the
        /// same name.
        /// </summary>
        public bool IsActive { get; set; }
        public string Uploaddate { get; set; }
    }

    /// <summary>
    /// One staff member's attendance: Present through Pending are integers, and the in and out
    /// times each carry their own remarks, status and diff fields.
    /// </summary>
    public class StaffInOutAttendanceRecord
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Holiday { get; set; }
        public int Leave { get; set; }
        /// <summary>
        /// LeaveResion keeps this spelling in each attendance record that has it, and any
        /// serialized names must match it as written.
        /// </summary>
        public string LeaveResion { get; set; }
        public int GameLeave { get; set; }
        public int SummerVacation { get; set; }
        public int Pending { get; set; }
        public string StaffCategory { get; set; }
        public string Intime { get; set; }
        public string InTimeRemarks { get; set; }
        public string InTimeStatus { get; set; }
        public string OutTime { get; set; }
        public string OutTimeRemarks { get; set; }
        public string OutTimeStatus { get; set; }
        public string InSchoolTime { get; set; }
        public string OutSchoolTime { get; set; }
        public string LateInTime { get; set; }
        public string EarlyOutTime { get; set; }
        public string InTimeDiff { get; set; }
        public string OutTimeDiff { get; set; }
    }

    /// <summary>
    /// The same attendance marks held as text. Each item carries its own StaffId and
    /// AttendanceDate, plus an IsBiometricStatus text.
    /// </summary>
    public class AttendanceItemList
    {
        public string Absent { get; set; }
        public string GameLeave { get; set; }
        public string Holiday { get; set; }
        public string Pending { get; set; }
        public string Present { get; set; }
        public int StaffId { get; set; }
        public string SummerVacation { get; set; }
        public string AttendanceDate { get; set; }
        public string InTime { get; set; }
        public string InTimeRemarks { get; set; }
        public string Leave { get; set; }
        public string LeaveResion { get; set; }
        public string OutTime { get; set; }
        public string OutTimeRemarks { get; set; }
        public string IsBiometricStatus { get; set; }
    }

    /// <summary>
    /// Matches StaffInOutAttendanceRecord in its counts and times, but drops the remarks, status,
    /// LateInTime and EarlyOutTime fields and adds UploadDate and BiometricStatus.
    /// </summary>
    public class StaffBiometricAttendanceRecordList
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Holiday { get; set; }
        public int Leave { get; set; }
        public string LeaveResion { get; set; }
        public int GameLeave { get; set; }
        public int SummerVacation { get; set; }
        public int Pending { get; set; }
        public string StaffCategory { get; set; }
        /// <summary>
        /// Intime is spelled with a lower-case t in both staff record types, while
        /// AttendanceItemList uses InTime.
        /// </summary>
        public string Intime { get; set; }
        public string OutTime { get; set; }
        public string InSchoolTime { get; set; }
        public string OutSchoolTime { get; set; }
        public string InTimeDiff { get; set; }
        public string OutTimeDiff { get; set; }
        public string UploadDate { get; set; }
        public string BiometricStatus { get; set; }
    }

    public class ResponseBioMetricAttendanceBO
    {
        public List<BioMetricAttendanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
