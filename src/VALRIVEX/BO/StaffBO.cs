/*
 * Data shapes for staff management: Staff is a single wide class that carries, next to an Action
 * string, personal and document details, login and access types, timetable periods, class and
 * subject assignments, attendance ranges, salary and tax figures, bus complaints and mess slots.
 * Most of the other classes are item types of its lists, while Profile and ProfileTableList form a
 * separate pair. All properties are plain data with no logic, so reference types start as null and
 * value types as zero. ResponseStaff and ResponseProfile wrap lists of Staff and Profile with a
 * code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Staff
    {
        public string Action { get; set; }
        public int StaffId { get; set; }
        /// <summary>
        /// IsActive1 is a string and IsActive an int; they are separate properties, and nothing
        /// here keeps them in step.
        /// </summary>
        public string IsActive1 { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string StaffCode { get; set; }
        public string StaffName { get; set; }
        public string JoiningDate { get; set; }
        public string ImagePath { get; set; }
        public string AadharPath { get; set; }
        public string OtherDocPath { get; set; }
        public string PanPath { get; set; }
        /// <summary>
        /// AadharNoId, PanNoId and OtherDocumentId are ints kept beside the AadharNo, PanNo and
        /// OtherDocumentName strings and the path strings above, and each is set on its own.
        /// </summary>
        public int AadharNoId { get; set; }
        public int PanNoId { get; set; }
        public int OtherDocumentId { get; set; }
        public int IsActive { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AadharNo { get; set; }
        public string PanNo { get; set; }
        public string OtherDocumentName { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public int CountryId { get; set; }
        public string Country { get; set; }
        public int StateId { get; set; }
        public string State { get; set; }
        public int CityId { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Held as an int, so any integer fits, and nothing here limits it to 0 or 1.
        /// </summary>
        public int HaveAppacces { get; set; }
        public string EmergencyMobileNo { get; set; }
        public int StaffCategoryId { get; set; }
        public string StaffCategory { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        public string DOB { get; set; }
        public string BankDetail { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string HusbandName { get; set; }
        public string FamilyId { get; set; }
        public string Qualification { get; set; }
        public string EmailId { get; set; }
        public string OtherDetails { get; set; }
        public string StaffType { get; set; }
        /// <summary>
        /// Fully qualified because BranchMaster and AppAccessTypeList come from the
        /// BusinessLayer.SuperAdmin.BO namespace, which this file does not import.
        /// </summary>
        public List<BusinessLayer.SuperAdmin.BO.BranchMaster> BranchMasterList { get; set; }
        /// <summary>
        /// BranchNames is a single string beside BranchMasterList, and nothing here builds one from
        /// the other.
        /// </summary>
        public string BranchNames { get; set; }
        public List<BusinessLayer.SuperAdmin.BO.AppAccessTypeList> AppAccessTypeList { get; set; }
        public string UserTypes { get; set; }
        public string SchoolName { get; set; }
        public string AssigndClass { get; set; }
        public string AssigndSection { get; set; }
        /// <summary>
        /// AppAccessType is a string here, AppAccessID is an int, and AppAccessTypeId further down
        /// is a string; the three are independent properties.
        /// </summary>
        public string AppAccessType { get; set; }
        public string BloodGroup { get; set; }
        public List<LoginType> LoginTypeList { get; set; }
        public string ProfilePic { get; set; }
        public string ConfirmationDate { get; set; }
        public int InsertedUserID { get; set; }
        public string Password { get; set; }
        public int AgreeTermConditions { get; set; }
        public string RefferCode { get; set; }
        public int AppAccessID { get; set; }
        public int TeacherTimeTableId { get; set; }
        public int PeriodId { get; set; }
        public string PeriodName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int ClassSectionId { get; set; }
        public string SectionName { get; set; }
        public int ClassSubjectId { get; set; }
        public string SubjectName { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// Null until assigned; each day entry carries its own TeacherTimeTableId, and nothing here
        /// checks it against this object's TeacherTimeTableId.
        /// </summary>
        public List<StaffPeriodDayIdList> DayIdList { get; set; }
        public int SubjectId { get; set; }
        public List<AssignPeriodStaff> AssignPeriodStaffList { get; set; }
        /// <summary>
        /// PeriodList, PeriodTime and StaffPeriodTime are single strings; nothing here splits or
        /// formats them.
        /// </summary>
        public string PeriodList { get; set; }
        public string PeriodTime { get; set; }
        public string StaffPeriodTime { get; set; }
        public string UserName { get; set; }
        public string AppAccessName { get; set; }
        public string DeleteAccountForGreetingApp { get; set; }
        public int StaffClassSubjectAssignmentId { get; set; }
        public string ClassSubjectName { get; set; }
        /// <summary>
        /// An id list held in one string rather than a List; nothing here splits or parses it.
        /// </summary>
        public string ClassSubjectAssignIdList { get; set; }
        public int Category { get; set; }
        public List<StaffAttendanceRecord> StaffAttendanceList { get; set; }
        /// <summary>
        /// The range is held as strings, and nothing here parses the dates or checks their order.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// C# is case-sensitive, so staffId is a property separate from StaffId above, and setting
        /// one leaves the other at zero.
        /// </summary>
        public int staffId { get; set; }
        /// <summary>
        /// CategoryId, Category and StaffCategoryId are three separate ints, and nothing here keeps
        /// them equal.
        /// </summary>
        public int CategoryId { get; set; }
        public int Studentmasterid { get; set; }
        public List<StaffHighestAbsent> StaffHighestAbsent { get; set; }
        public int CreatedBy { get; set; }
        public string QRCode { get; set; }
        /// <summary>
        /// Rows of an imported staff sheet; each ImportStaffExcell row holds every column as a
        /// string and has its own Message field.
        /// </summary>
        public List<ImportStaffExcell> ImportStaffExcell { get; set; }
        public string SchoolCode { get; set; }
        /// <summary>
        /// The pay and tax figures below are whole-number ints, so an amount such as 1250.75 cannot
        /// be held without rounding. Each figure is stored as given, and nothing here derives
        /// GrossSalary, TotalDeduction or NetSalary from the others.
        /// </summary>
        public int ProvidentFund { get; set; }
        public string UAN { get; set; }
        /// <summary>
        /// PAN here and PanNo above are separate string properties.
        /// </summary>
        public string PAN { get; set; }
        public string EmpId { get; set; }
        public int Rate { get; set; }
        public int Period { get; set; }
        public int BasicConsolePay { get; set; }
        public int GradePay { get; set; }
        public int DA { get; set; }
        public int HRA { get; set; }
        public int MedicalAll { get; set; }
        public int TotalDeduction { get; set; }
        public int IncomeTax { get; set; }
        public int GrossSalary { get; set; }
        public int ESI { get; set; }
        public int ContToCoronaFund { get; set; }
        public int NetSalary { get; set; }
        public string PFNo { get; set; }
        public int Adv { get; set; }
        public List<StaffCreateLoginList> StaffLoginList { get; set; }
        public int Id { get; set; }
        public int SectionId { get; set; }
        public List<StaffSectionAssignList> StaffSectionList { get; set; }
        /// <summary>
        /// Salary is an int and SalaryWord below is a string; nothing here produces one from the
        /// other.
        /// </summary>
        public int Salary { get; set; }
        /// <summary>
        /// Each date appears twice, as a value field (CurrentDate, FromDate, ToDate, ReportDate)
        /// and as a Display field; both are strings, and nothing here derives the Display form from
        /// the other.
        /// </summary>
        public string CurrentDate { get; set; }
        public string ReportDate { get; set; }
        public string DisplayCurrentDate { get; set; }
        public string DisplayFromDate { get; set; }
        public string DisplayToDate { get; set; }
        public string DisplayReportDate { get; set; }
        public string mobile { get; set; }
        public string address { get; set; }
        public string SalaryWord { get; set; }
        public string Designation { get; set; }
        /// <summary>
        /// C80, D80, E80 and TTA80 are strings, so any figures they carry stay unparsed here.
        /// </summary>
        public string C80 { get; set; }
        public string D80 { get; set; }
        public string E80 { get; set; }
        public string TTA80 { get; set; }
        public string DateOfJoining { get; set; }
        public string Date { get; set; }
        public string Tentative { get; set; }
        public string Declaration { get; set; }
        public int Radiobtn { get; set; }
        public int TDSID { get; set; }
        public string BranchLogo { get; set; }
        public string AffiliationNo { get; set; }
        public string RelieveDate { get; set; }
        public string PromoteStatus { get; set; }
        /// <summary>
        /// PromoteBranchId is a string, although BranchId is an int.
        /// </summary>
        public string PromoteBranchId { get; set; }
        public string AppAccessTypeId { get; set; }
        public string HashTag { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// Address and MobileNo sit beside address, mobile, AddressLine1 and MobileNo1; C# treats
        /// each as a different property, so filling one leaves the others null.
        /// </summary>
        public string Address { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// Aadhaar is another string kept beside AadharNo, and the two are set independently.
        /// </summary>
        public string Aadhaar { get; set; }
        public string NameAndAddress { get; set; }
        public List<StaffHighestLeave> StaffHighestLeave { get; set; }
        public string MenuName { get; set; }
        public string MenuUrl { get; set; }
        public string ComplaintStatus { get; set; }
        public string Type { get; set; }
        public string Details { get; set; }
        public string Complaint_Attachment { get; set; }
        public string ComplaintBy { get; set; }
        public string Action_Remarks { get; set; }
        /// <summary>
        /// BusComplaintInAPPobj holds complaint rows and BusComplaintInAPPCountobj holds tally
        /// rows; both are null until set.
        /// </summary>
        public List<BusComplaintInAPP> BusComplaintInAPPobj { get; set; }
        public List<BusComplaintInAPPCount> BusComplaintInAPPCountobj { get; set; }
        public List<StaffAttendance> StaffAttendanceList2 { get; set; }
        /// <summary>
        /// Despite its name, this property is a list of StaffAttendance, not of the
        /// StaffAttendanceRecord class; StaffAttendanceList above is the one typed as a list of
        /// StaffAttendanceRecord.
        /// </summary>
        public List<StaffAttendance> StaffAttendanceRecord { get; set; }
        public int MessId { get; set; }
        public int MessSlotId { get; set; }
        public string ActionDate { get; set; }
        public int ClassTeacherAssignId { get; set; }
        /// <summary>
        /// Each ClassSecSubArray item holds a class id with its sections and subjects as strings,
        /// not lists, and nothing here splits them.
        /// </summary>
        public List<ClassSecSubArray> ClassSecSubArray { get; set; }
        /// <summary>
        /// ClassIDListArray is a single string, not an array type.
        /// </summary>
        public string ClassIDListArray { get; set; }
        /// <summary>
        /// Three separate strings kept under these names; nothing in this class reads them.
        /// </summary>
        public string dtasstring { get; set; }
        public string dtasstring2 { get; set; }
        public string dtasstring3 { get; set; }
        public List<AssignStaffBranch> AssignStaffBranch { get; set; }
    }

    /// <summary>
    /// A short staff row with id, name, first mobile, access type and access id; no property of
    /// Staff refers to this class.
    /// </summary>
    public class StaffListNew
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string MobileNo1 { get; set; }
        public int AppAccessType { get; set; }
        public int AppAccessId { get; set; }
    }

    /// <summary>
    /// An attendance row that holds staff fields, student fields (Studentmasterid, StudentName) and
    /// the Auth and Mess fields together; whichever group is not filled stays null or zero.
    /// </summary>
    public class StaffAttendanceRecord
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        /// <summary>
        /// Each day-type count (Present through OnDuty, plus OneThird, LateComer and ShortLeave) is
        /// a separate int, and nothing here keeps them consistent with Totalday, which is a string.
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
        public string UploadDate { get; set; }
        public int TotalStaff { get; set; }
        public string FatherName { get; set; }
        /// <summary>
        /// In and out times, their differences and their statuses are all strings; nothing here
        /// computes InTimeDiff or OutTimeDiff from Intime and OutTime.
        /// </summary>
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
        public string InTimeCreateOn { get; set; }
        public string InAttendanceMode { get; set; }
        public int StaffCategoryId { get; set; }
        public string StaffCategoryName { get; set; }
        public string LeaveDayType { get; set; }
        public string Calenderdate { get; set; }
        public int Studentmasterid { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string Attendance { get; set; }
        public int OneThird { get; set; }
        public string Totalday { get; set; }
        public string Reason { get; set; }
        public string IsBioMetricAttendance { get; set; }
        public string CreateOn { get; set; }
        public int LateComer { get; set; }
        /// <summary>
        /// AuthAdd, AuthDelete and AuthEdit are ints with no 0-or-1 limit here.
        /// </summary>
        public int AuthAdd { get; set; }
        public int AuthDelete { get; set; }
        public int AuthEdit { get; set; }
        public int CategoryId { get; set; }
        public int MenuId { get; set; }
        public int StaffMessId { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public int MessSlotId { get; set; }
        public string MessSlotName { get; set; }
        public int ShortLeave { get; set; }
    }

    /// <summary>
    /// One login choice for a staff member: the access type name, BrId, and the school and staff
    /// codes, all except BrId held as strings.
    /// </summary>
    public class LoginType
    {
        public string AppAccessType { get; set; }
        public int BrId { get; set; }
        public string SchoolCode { get; set; }
        public string StaffCode { get; set; }
    }

    public class StaffPeriodDayIdList
    {
        /// <summary>
        /// DayCode (int) and DayName (string) are set separately, and nothing here maps one to the
        /// other.
        /// </summary>
        public int DayCode { get; set; }
        public string DayName { get; set; }
        public int TeacherTimeTableId { get; set; }
    }

    /// <summary>
    /// Each entry links a period to a class subject and a class section by id, and carries the
    /// period name for display.
    /// </summary>
    public class AssignPeriodStaff
    {
        public int TeacherTimeTableId { get; set; }
        public int PeriodId { get; set; }
        public int ClassSubjectId { get; set; }
        public int ClassSectionId { get; set; }
        public string PeriodName { get; set; }
    }

    /// <summary>
    /// Staff and student identity fields sit together with a single Absent count, and unused fields
    /// stay null or zero.
    /// </summary>
    public class StaffHighestAbsent
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        public int Absent { get; set; }
        public int Studentmasterid { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
    }

    /// <summary>
    /// Every column is a string, including JoiningDate, DOB, Gender and City, so dates and names
    /// arrive unconverted; Message is a separate field on each row.
    /// </summary>
    public class ImportStaffExcell
    {
        public string StaffCode { get; set; }
        public string StaffName { get; set; }
        public string JoiningDate { get; set; }
        public string Gender { get; set; }
        public string City { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AadharNo { get; set; }
        public string PanNo { get; set; }
        public string StaffCategory { get; set; }
        public string EmergencyMobileNo { get; set; }
        public string Designation { get; set; }
        public string DOB { get; set; }
        public string BankDetail { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string HusbandName { get; set; }
        public string FamilyId { get; set; }
        public string OtherDetails { get; set; }
        public string Qualification { get; set; }
        public string EmailId { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// A login-list row pairing a staff id with the school code, staff code and access type
    /// strings.
    /// </summary>
    public class StaffCreateLoginList
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string StaffCode { get; set; }
        public string SchoolCode { get; set; }
        public string AppAccessType { get; set; }
        public string JoiningDate { get; set; }
    }

    /// <summary>
    /// Links one staff member to a class and section by ids; nothing here prevents duplicates.
    /// </summary>
    public class StaffSectionAssignList
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StaffId { get; set; }
    }

    /// <summary>
    /// Same shape as HostelStaffHighestLeave in the hostel types, but the two are distinct classes
    /// and cannot be used in place of each other.
    /// </summary>
    public class StaffHighestLeave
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

    /// <summary>
    /// Complaint dates (ViewDate, AppliedDate, ActionDate) are strings, and nothing here checks
    /// their order.
    /// </summary>
    public class BusComplaintInAPP
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Details { get; set; }
        public string ComplaintBy { get; set; }
        public string ComplaintStatus { get; set; }
        public string ViewDate { get; set; }
        public string AppliedDate { get; set; }
        public string ActionDate { get; set; }
        public string Action_Remarks { get; set; }
        public string Complaint_Attachment { get; set; }
    }

    /// <summary>
    /// Ten separate tallies in Today and Total pairs; nothing here checks that a Today value stays
    /// at or below its Total or that the viewed and not-viewed counts add up.
    /// </summary>
    public class BusComplaintInAPPCount
    {
        public int TodayComplained { get; set; }
        public int TotalComplained { get; set; }
        public int TodayNotViewed { get; set; }
        public int TotalNotViewed { get; set; }
        public int TodayViewed { get; set; }
        public int TotalViewed { get; set; }
        public int TodayActioned { get; set; }
        public int TotalActioned { get; set; }
        public int TodayNotActioned { get; set; }
        public int TotalNotActioned { get; set; }
    }

    /// <summary>
    /// One profile row with contact, logo and detail fields and a ByDefault int; nothing here
    /// limits how many rows in a list have ByDefault set.
    /// </summary>
    public class ProfileTableList
    {
        public int BranchId { get; set; }
        public int ProfileId { get; set; }
        public int ByDefault { get; set; }
        public int AppAccessId { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string Institution { get; set; }
        public string PhotoPath { get; set; }
        public string ProfileType { get; set; }
        public int IsActive { get; set; }
        public string Logo { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Website { get; set; }
        public string Address { get; set; }
        public string Detail1 { get; set; }
        public string Detail2 { get; set; }
        public string HashTag { get; set; }
    }

    /// <summary>
    /// Repeats the single-profile fields of ProfileTableList, adds an Action and a list of such
    /// rows, and serves as the item type of ResponseProfile.
    /// </summary>
    public class Profile
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int AppAccessId { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string Institution { get; set; }
        public string PhotoPath { get; set; }
        public int ProfileId { get; set; }
        public List<ProfileTableList> ProfileTableList { get; set; }
        public string ProfileType { get; set; }
        public string Logo { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Website { get; set; }
        public string Address { get; set; }
        public string Detail1 { get; set; }
        public string Detail2 { get; set; }
        public string dtasstring { get; set; }
    }

    /// <summary>
    /// A reduced attendance row with one counter per day type and in and out times as strings; it
    /// is the item type of StaffAttendanceList2 and of the property named StaffAttendanceRecord on
    /// Staff.
    /// </summary>
    public class StaffAttendance
    {
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int StaffCategoryId { get; set; }
        public string StaffCategory { get; set; }
        public string UploadDate { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Holiday { get; set; }
        public int Leave { get; set; }
        public string LeaveReason { get; set; }
        public int GameLeave { get; set; }
        public int Pending { get; set; }
        public string IsBioMetricAttendance { get; set; }
        public string Intime { get; set; }
        public string OutTime { get; set; }
    }

    /// <summary>
    /// Holds a single id as a string, while Staff.ClassTeacherAssignId is an int.
    /// </summary>
    public class Teacherassignment
    {
        public string ClassTeacherAssignId { get; set; }
    }

    public class ClassSecSubArray
    {
        public int ClassId { get; set; }
        public string SectionIdList { get; set; }
        public string SubjectArray { get; set; }
    }

    /// <summary>
    /// One branch-to-staff pair by id, used as the item type of Staff.AssignStaffBranch.
    /// </summary>
    public class AssignStaffBranch
    {
        public int BranchId { get; set; }
        public int StaffId { get; set; }
    }

    public class ResponseStaff
    {
        public List<Staff> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// Set independently of responseObject.Count.
        /// </summary>
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Same wrapper shape as ResponseStaff, but holding Profile items.
    /// </summary>
    public class ResponseProfile
    {
        public List<Profile> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
