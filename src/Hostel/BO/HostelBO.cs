/*
 * Plain data-transfer classes for hostel screens: gate passes, dashboard attendance counts, hostel
 * occupancy, hostel numbers, students who left, entry records, rooms, room-wise student details
 * and an age-by-class headcount. Most regions pair a row class with a Response class. The row
 * class often also carries request fields such as Action, BranchId or a date range. All nine
 * Response classes have the same four members: a row list, a string code, a message and a record
 * count. The classes hold no logic; values are set by whatever reads the request or the database.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    #region GetGatePassList

    /// <summary>
    /// Acts both as a filter (StaffId, FromDate, ToDate, BranchId, Action) and as a result row with
    /// student, class and room details.
    /// </summary>
    public class GetGatePassListBO
    {
        public string HostelName { get; set; }
        public int StaffId { get; set; }
        /// <summary>
        /// Dates and times in this file are strings, so their format is whatever the producer
        /// writes; nothing here parses or checks them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int BranchId { get; set; }
        public int StudentMasterID { get; set; }
        public string AppointmentStatus { get; set; }
        public string AppointmentBy { get; set; }
        public string GatePassGenerationDate { get; set; }
        public string InTime { get; set; }
        public int ClassID { get; set; }
        public int SectionID { get; set; }
        public string SectionName { get; set; }
        public string RoomNo { get; set; }
        public string BuildingName { get; set; }
        public string HostelNo { get; set; }
        public string BlockName { get; set; }
        public string StudentName { get; set; }
        public int GenderId { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string Gender { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string Action { get; set; }
    }
    /// <summary>
    /// Same four-member shape as the wrappers the hostel API methods fill: there, responseObject is
    /// set only when rows come back, and RecordCount then equals the list length.
    /// </summary>
    public class ResponseGetGatePassListBO
    {
        public List<GetGatePassListBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion


    #region HostelDashboardAttendanceBO
    /// <summary>
    /// Counter-only record: student attendance totals, then the matching staff totals, plus
    /// staff-only categories such as summer vacation and holiday.
    /// </summary>
    public class HostelDashboardAttendanceBO
    {
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int TotalStudent { get; set; }
        public int TotalAbsent { get; set; }
        public int TotalPresent { get; set; }
        public int TotalLeave { get; set; }
        public int GameLeave { get; set; }
        /// <summary>
        /// Each counter is set on its own; nothing here derives one from another or checks that
        /// they add up to TotalStudent.
        /// </summary>
        public int TotalStudentNotMark { get; set; }
        public int TotalTeacher { get; set; }
        public int StaffTotalAbsent { get; set; }
        public int StaffTotalPresent { get; set; }
        public int StaffTotalLeave { get; set; }
        public int StaffGameLeave { get; set; }
        public int StaffSummerVacation { get; set; }
        public int StaffHoliday { get; set; }
        public int StaffNotMark { get; set; }
    }
    public class ResponseHostelDashboardAttendanceBO
    {
        public List<HostelDashboardAttendanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion


    #region Get Hostel
    /// <summary>
    /// Carries building, block, floor and room ids with their names, next to integer fields without
    /// an Id suffix (Building, Block, Floor, Room, Bed, Student) and the Total and ReservedBed
    /// counters.
    /// </summary>
    public class HostelRecordBO
    {
        public string Action { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public int BuildingId { get; set; }
        public int BlockId { get; set; }
        public int RoomId { get; set; }
        public string RoomNo { get; set; }
        public int FloorId { get; set; }
        public string BuildingName { get; set; }
        public int Building { get; set; }
        public int Block { get; set; }
        public string BlockName { get; set; }
        public int Floor { get; set; }
        public string FloorName { get; set; }
        public int Room { get; set; }
        public int Bed { get; set; }
        public int Student { get; set; }
        public int ReservedBed { get; set; }
        public int TotalBed { get; set; }
        public int TotalRoom { get; set; }
        public int TotalFloor { get; set; }
        public int TotalVacant { get; set; }
    }
    public class ResponseHostelRecordBO
    {
        public List<HostelRecordBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion


    #region Hostel No
    /// <summary>
    /// Links a student, by StudentMasterId, to a HostelNo string, with the usual Action, IsActive,
    /// CreatedBy and BranchId fields.
    /// </summary>
    public class HostelNoBO
    {
        public int StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public string HostelNo { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string Action { get; set; }
        public int BranchId { get; set; }
        
    }
    public class ResponseHostelNoBO
    {
        public List<HostelNoBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion



    #region HostelLeaveStudent
    /// <summary>
    /// Row for a student who has left the hostel: student and class details, the full
    /// building-to-bed location, the leaving date as a string, and request-side fields IpAddress
    /// and CreatedBy.
    /// </summary>
    public class GetLeaveStudentBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string AdmissionNumber { get; set; }
        public string HostelNo { get; set; }
        public string FatherName { get; set; }
        public string BlockName { get; set; }
        public int BlockId { get; set; }
        public string BuildingName { get; set; }
        public int BuildingId { get; set; }
        public string FloorName { get; set; }
        public int FloorId { get; set; }
        public string RoomNo { get; set; }
        public int RoomId { get; set; }
        public int BedNo { get; set; }
        public string LeftDate { get; set; }
        public int BedId { get; set; }
        /// <summary>
        /// MobileNo is an int here but a string in StudentDetailsRoomWiseBO, so values moving
        /// between the two need a conversion.
        /// </summary>
        public int MobileNo { get; set; }
        public string IpAddress { get; set; }
        public int CreatedBy { get; set; }
    }
    public class ResponseGetLeaveStudentBO
    {
        public List<GetLeaveStudentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion



    #region HostelStudentEntryIn
    /// <summary>
    /// One class holds the entry filter (Date, FromDate, ToDate, StaffId), the student and room
    /// details, and summary fields such as StdCount, StaffName and DisplayBranchName.
    /// </summary>
    public class HostelStudentEntryInBO
    {
        public int StaffId { get; set; }
        public int StudentId { get; set; }
        public string HostelName { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public string Action { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// EntryStatus is a free string; this class fixes no set of allowed values.
        /// </summary>
        public string EntryStatus { get; set; }
        public string Date { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string BuildingName { get; set; }
        public string BlockName { get; set; }
        public string RoomNo { get; set; }
        public string HostelNo { get; set; }
        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        public string DisplayBranchName { get; set; }
        public int RoomId { get; set; }
        public string StaffName { get; set; }
        public int StdCount { get; set; }
        public string MotherName { get; set; }
    }
    public class ResponseHostelStudentEntryInBO
    {
        public List<HostelStudentEntryInBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion

    #region Room_Master
    /// <summary>
    /// Room record keyed by RoomId and placed by building, block and floor, each with its id and
    /// name.
    /// </summary>
    public class RoomMasterBO
    {
        /// <summary>
        /// JsonData is an opaque string; nothing in this class parses it.
        /// </summary>
        public string JsonData { get; set; }
        public int SchoolId { get; set; }
        public int RoomId { get; set; }
        public int BuildingId { get; set; }
        public string BuildingName { get; set; }
        public int BlockId { get; set; }
        public string BlockName { get; set; }
        public int FloorId { get; set; }
        public string FloorName { get; set; }
        public int CreatedBy { get; set; }
        public string RoomNo { get; set; }
        public int IsActive { get; set; }
        public string CreatedDate { get; set; }
        public string Action { get; set; }
        public int BranchId { get; set; }
    }
    public class ResponseRoomMasterBO
    {
        public List<RoomMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion


    #region HostelStudentDetailRoomWise
    /// <summary>
    /// Carries the same student and location fields as GetLeaveStudentBO, without the leaving date
    /// and request-side fields, and adds ImagePath and a string MobileNo.
    /// </summary>
    public class StudentDetailsRoomWiseBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string AdmissionNumber { get; set; }
        public string HostelNo { get; set; }
        public string FatherName { get; set; }
        public string BlockName { get; set; }
        public int BlockId { get; set; }
        public string BuildingName { get; set; }
        public int BuildingId { get; set; }
        public string FloorName { get; set; }
        public int FloorId { get; set; }
        public string RoomNo { get; set; }
        public int RoomId { get; set; }
        public int BedNo { get; set; }
        public int BedId { get; set; }
        public string MobileNo { get; set; }
        public string ImagePath { get; set; }
    }
    public class ResponseStudentDetailsRoomWiseBO
    {
        public List<StudentDetailsRoomWiseBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion


    #region AgeWiseClassWiseToatl

    /// <summary>
    /// One block of the age-wise report: a branch id, header details in branchnameList and one
    /// AgeList row per entry in ageList. The response wraps a list of these, so one response can
    /// carry several such blocks.
    /// </summary>
    public class AgeWiseClassWiseTotalBO
    {
        public int BranchId { get; set; }
        public List<BranchnameList> branchnameList { get; set; }
        public List<AgeList> ageList { get; set; }
    }
    /// <summary>
    /// Report header values; AffiliationNo is typed int.
    /// </summary>
    public class BranchnameList
    {
        public string DisplayBranchName { get; set; }
        public int AffiliationNo { get; set; }
        public string AddressLine1 { get; set; }
    }
    /// <summary>
    /// One headcount row keyed by the Age string, with a Boy and a Girl counter for each class
    /// grouping named in the properties; the XI and XII groupings are each split three ways by Sci,
    /// Comm and Arts.
    /// </summary>
    public class AgeList
    {
        public string Age { get; set; }
        public int I_Boy { get; set; }
        public int I_Girl { get; set; }
        public int II_Boy { get; set; }
        public int II_Girl { get; set; }
        public int III_Boy { get; set; }
        public int III_Girl { get; set; }
        public int IV_Boy { get; set; }
        public int IV_Girl { get; set; }
        public int V_Boy { get; set; }
        public int V_Girl { get; set; }
        public int VI_Boy { get; set; }
        public int VI_Girl { get; set; }
        public int VII_Boy { get; set; }
        public int VII_Girl { get; set; }
        public int VIII_Boy { get; set; }
        public int VIII_Girl { get; set; }
        public int IX_Boy { get; set; }
        public int IX_Girl { get; set; }
        public int X_Boy { get; set; }
        public int X_Girl { get; set; }
        /// <summary>
        /// Casing differs between pairs (XISci_Boy but XISCI_Girl, likewise XIISci_Boy and
        /// XIISCI_Girl), so any code that maps by name must use these exact spellings.
        /// </summary>
        public int XISci_Boy { get; set; }
        public int XISCI_Girl { get; set; }
        public int XIComm_Boy { get; set; }
        public int XIComm_Girl { get; set; }
        public int XIArts_Boy { get; set; }
        public int XIArts_Girl { get; set; }
        public int XIISci_Boy { get; set; }
        public int XIISCI_Girl { get; set; }
        public int XIIComm_Boy { get; set; }
        public int XIIComm_Girl { get; set; }
        public int XIIArts_Boy { get; set; }
        public int XIIArts_Girl { get; set; }
        /// <summary>
        /// TotalBoys and TotalGirls are separately settable values; nothing in this class computes
        /// them from the per-class counters.
        /// </summary>
        public int TotalBoys { get; set; }
        public int TotalGirls { get; set; }
    }
    /// <summary>
    /// Each list item is a whole report block with its own header and age rows, not a single age
    /// row.
    /// </summary>
    public class ResponseAgeWiseClassWiseTotalBO
    {
        public List<AgeWiseClassWiseTotalBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    #endregion
}
