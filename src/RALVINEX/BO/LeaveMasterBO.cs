/*
 * Carries staff leave data. LeaveMasterBO holds one leave application's fields, including type,
 * day type, session, address, date range, duration and status. It also bundles many lists: staff
 * ids, leave types, settings, applications, calendar days, rules, taken-leave totals, differences,
 * staff leave rows, reports and staff. ResponseLeaveMasterBO wraps a list of LeaveMasterBO with a
 * code, message and record count. No member computes balances or durations. Values such as
 * LeaveBalance or EarnedLeave_Balance arrive already filled, and the types do not check them
 * against each other.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// Wraps one StaffId so a list of staff can be sent together.
    /// </summary>
    public class StaffIdList
    {
        public int StaffId { get; set; }
    }

    /// <summary>
    /// One id and name pair for a leave type, used as lookup rows in LeaveTypeList.
    /// </summary>
    public class LeaveTypeList
    {
        public int Id { get; set; }
        public string LeaveTypeName { get; set; }
    }

    /// <summary>
    /// One object carries both input fields for a single application and the output lists. Which
    /// lists are filled for a given Action is decided by the code that handles it.
    /// </summary>
    public class LeaveMasterBO
    {
        public List<StaffIdList> StaffIdList { get; set; }
        public int BranchId { get; set; }
        public List<LeaveTypeList> LeaveTypeList { get; set; }
        public int LeaveTypeId { get; set; }
        public List<LeaveSettingList> LeaveSettingList { get; set; }
        public int CreatedBy { get; set; }
        public int StaffId { get; set; }
        public string LeaveDayType { get; set; }
        public string LeaveSession { get; set; }
        public string LeaveAddress { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// LeaveDuration is an int here, while ApplyLeaveList, EmployeeLeaveRecord, StaffLeaveList
        /// and LeaveReport hold it as a string. Copies between them need conversion.
        /// </summary>
        public int LeaveDuration { get; set; }
        public int StaffCategoryid { get; set; }
        /// <summary>
        /// dtasstring is a free string whose content is set by the code that fills it.
        /// </summary>
        public string dtasstring { get; set; }
        public List<ApplyLeaveList> ApplyLeaveList { get; set; }
        public int Id { get; set; }
        public string LeaveStatus { get; set; }
        public List<SchoolCalanderList> SchoolCalanderList { get; set; }
        public List<LeaveRullList> LeaveRullList { get; set; }
        public List<EmployeeLeaveRecord> EmployeeLeaveRecord { get; set; }
        public List<StafftakenLeave> StafftakenLeave { get; set; }
        public List<LeaveDiffrence> LeaveDiffrence { get; set; }
        public string Action { get; set; }
        public List<StaffLeaveList> StaffLeaveList { get; set; }
        /// <summary>
        /// LeaveBalance is an int, while UpdatedBy below is a string although CreatedBy is an int.
        /// </summary>
        public int LeaveBalance { get; set; }
        public string UpdatedBy { get; set; }
        public List<LeaveReport> leaveReport { get; set; }
        public List<StaffList1> staffList1 { get; set; }
        public string Stafftype { get; set; }
    }

    public class ResponseLeaveMasterBO
    {
        public List<LeaveMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Every field in a setting row is a string, including TotalLeave, FirstHalf, SecondHalf and
    /// LeaveTypeId. Any arithmetic on them needs parsing first.
    /// </summary>
    public class LeaveSettingList
    {
        public string TotalLeave { get; set; }
        public string FirstHalf { get; set; }
        public string SecondHalf { get; set; }
        public string LeaveTypeId { get; set; }
        public string LeaveTypeName { get; set; }
        public string StaffType { get; set; }
        public string Grade { get; set; }
        /// <summary>
        /// IsDevidedInHalfSetting is a string flag, not a bool.
        /// </summary>
        public string IsDevidedInHalfSetting { get; set; }
    }

    /// <summary>
    /// One applied leave with the applicant's details, status, status remarks and approval date.
    /// Ids are ints, and the dates and duration are strings.
    /// </summary>
    public class ApplyLeaveList
    {
        public int Id { get; set; }
        public int LeaveTypeId { get; set; }
        public int StaffId { get; set; }
        public string LeaveTypeName { get; set; }
        public string LeaveDayType { get; set; }
        public string LeaveSession { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string UploadDate { get; set; }
        public string LeaveDuration { get; set; }
        public string Remarks { get; set; }
        public string StaffName { get; set; }
        public string StaffCode { get; set; }
        public string MobileNo1 { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// IsActive is a string rather than a bool.
        /// </summary>
        public string IsActive { get; set; }
        public string LeaveStatus { get; set; }
        public string LeaveStatusRemarks { get; set; }
        public string ApprovedDate { get; set; }
        public string LeaveAddress { get; set; }
    }

    /// <summary>
    /// One calendar day. Date and Date2 are both strings held side by side, and Day_Status, Intime
    /// and Outtime are free text as well.
    /// </summary>
    public class SchoolCalanderList
    {
        public int Id { get; set; }
        public string Date { get; set; }
        public string Day_name { get; set; }
        public string Day_Status { get; set; }
        public string Description { get; set; }
        public string Intime { get; set; }
        public string Outtime { get; set; }
        public string Date2 { get; set; }
    }

    /// <summary>
    /// One leave entry in an employee's record; every field, including Id and LeaveTypeId, is a
    /// string.
    /// </summary>
    public class EmployeeLeaveRecord
    {
        public string LeaveTypeId { get; set; }
        public string LeaveTypeName { get; set; }
        public string Id { get; set; }
        public string LeaveSession { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string LeaveDuration { get; set; }
        public string LeaveDayType { get; set; }
        public string Remarks { get; set; }
        public string LeaveStatus { get; set; }
        public string StaffName { get; set; }
        public string DesignationName { get; set; }
        public string LeaveAddress { get; set; }
        public string UploadDate { get; set; }
        /// <summary>
        /// FromDateAfterconvert sits beside FromDate as a second string copy of the start date; the
        /// two are filled independently.
        /// </summary>
        public string FromDateAfterconvert { get; set; }
    }

    /// <summary>
    /// One rule per leave type. TakeMaxLeaveOnetime, LeaveDaysDiffrence and DeductWichLeavetype are
    /// strings with no enforced format.
    /// </summary>
    public class LeaveRullList
    {
        public string LeaveTypeId { get; set; }
        public string LeaveTypeName { get; set; }
        public string TakeMaxLeaveOnetime { get; set; }
        public string LeaveDaysDiffrence { get; set; }
        public string DeductWichLeavetype { get; set; }
        public string Remarks { get; set; }
    }

    /// <summary>
    /// Taken-leave totals for one leave type. Only LeaveTypeId is an int; the counts and balances
    /// are all strings.
    /// </summary>
    public class StafftakenLeave
    {
        public int LeaveTypeId { get; set; }
        public string LeaveTypeName { get; set; }
        /// <summary>
        /// Full-day and half-day totals are held in parallel fields, FirstHalfTaken beside
        /// FirstHalfTakenHalfDay and so on, and are not derived from each other here.
        /// </summary>
        public string FirstHalfTaken { get; set; }
        public string SecontHalfTaken { get; set; }
        public string TotalLeaveTaken { get; set; }
        public string FirstHalfTakenHalfDay { get; set; }
        public string SecontHalfTakenHalfDay { get; set; }
        public string TotalLeaveTakenHalfDay { get; set; }
        /// <summary>
        /// The casual first-half and second-half groups each carry their own taken count and
        /// balance, and the earned fields below do the same. No field is computed from another.
        /// </summary>
        public string CasualFirstHalf { get; set; }
        public string TotalCasualLeaveTaken_First { get; set; }
        public string TotalCasualLeaveTaken_First_Balance { get; set; }
        public string CasualSecondHalf { get; set; }
        public string TotalCasualLeaveTaken_Second { get; set; }
        public string TotalCasualLeaveTaken_Second_Balance { get; set; }
        public string EarnedTotalLeave { get; set; }
        public string EarnedTotalLeaveTaken { get; set; }
        public string EarnedLeave_Balance { get; set; }
    }

    /// <summary>
    /// Earned-leave day difference, applicable days, total and taken, all strings. HowTakenLeave is
    /// free text.
    /// </summary>
    public class LeaveDiffrence
    {
        public string EarnedLeaveDayDifference { get; set; }
        public string ApplicableLeavedays { get; set; }
        public string TotalLeave { get; set; }
        public string totalTakenLeave { get; set; }
        public string HowTakenLeave { get; set; }
    }

    /// <summary>
    /// One staff leave row. TotalLeave and LeaveBalance are ints, while TotalTakenLeave and
    /// LeaveDuration are strings, so a balance check across them needs parsing.
    /// </summary>
    public class StaffLeaveList
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string StaffCode { get; set; }
        public string MobileNo1 { get; set; }
        public string LeaveAddress { get; set; }
        public string LeaveDayType { get; set; }
        public string LeaveSession { get; set; }
        public string LeaveStatusRemarks { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string UploadDate { get; set; }
        public string ApprovedDate { get; set; }
        public string LeaveStatus { get; set; }
        public string Remarks { get; set; }
        public string LeaveTypeName { get; set; }
        public string StaffType { get; set; }
        public string StaffCategory { get; set; }
        public string DesignationName { get; set; }
        public string ApprovedBy { get; set; }
        public string LeaveDuration { get; set; }
        public int TotalLeave { get; set; }
        public string TotalTakenLeave { get; set; }
        public string FromDateAfterconvert { get; set; }
        public int BranchId { get; set; }
        public int LeaveTypeId { get; set; }
        public int LeaveBalance { get; set; }
    }

    /// <summary>
    /// One report row where every field, including StaffId, TotalLeave and RemaingLeave, is a
    /// string.
    /// </summary>
    public class LeaveReport
    {
        public string StaffId { get; set; }
        public string LeaveStatus { get; set; }
        public string StaffType { get; set; }
        public string LeaveTypeName { get; set; }
        public string LeaveSession { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string ApplyDate { get; set; }
        public string LeaveDuration { get; set; }
        public string TotalLeave { get; set; }
        public string LeaveDayType { get; set; }
        public string RemaingLeave { get; set; }
        public string LeaveStatusRemarks { get; set; }
        public string FirstHalf { get; set; }
        public string SecondHalf { get; set; }
    }

    /// <summary>
    /// One staff entry for lists; StaffId is a string here, unlike the int StaffId in StaffIdList
    /// and StaffLeaveList.
    /// </summary>
    public class StaffList1
    {
        public string StaffId { get; set; }
        public string StaffName { get; set; }
        public string EmpId { get; set; }
        public string DisplayBranchName { get; set; }
        public string BranchLogo { get; set; }
    }
}
