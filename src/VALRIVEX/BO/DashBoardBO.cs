/*
 * Shapes the data behind school dashboards and menus. Dashboard carries exam, student and news
 * figures with nested lists of Exam, NewsMsgList and FeeChart; Menu nests itself, Category and
 * AdvertisementList to describe menus; DashBoardCountRecord is a flat set of attendance, fee,
 * expense, transport and hostel totals with CircularList and FeeChart lists; OperatorDashBoard
 * groups today's homework, attendance and birthday lists. Each Response type wraps a list of one
 * of these with a code, message and record count. None of the types hold logic, so every value is
 * whatever the filling code assigns.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// One type carries both inputs and results: ids, the date range and Action sit beside counts
    /// and lists, and both ResponseDashboard and ResponseDashBoardCountRecord2 return lists of it.
    /// </summary>
    public class Dashboard
    {
        public int SchoolId { get; set; }
        public int ExamCount { get; set; }
        public int StudentCount { get; set; }
        /// <summary>
        /// Both exam lists reuse the full Exam type from ExamBO.cs, so each entry carries every
        /// Exam property, set or not.
        /// </summary>
        public List<Exam> ExamApprovalList { get; set; }
        public List<Exam> ExamExpiredList { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Dates and times are plain strings, so their format is fixed by whoever fills them, not
        /// by this type.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string ExamName { get; set; }
        public string ModuleTitle { get; set; }
        public int TotalCount { get; set; }
        public int TotalAttempted { get; set; }
        public int Skipped { get; set; }
        public string ModuleStatus { get; set; }
        public string ExamStartDate { get; set; }
        public string ExamStartTime { get; set; }
        public string SubjectName { get; set; }
        public int StaffId { get; set; }
        public List<NewsMsgList> NewsMsgList { get; set; }
        public int CreatedBy { get; set; }
        public string Action { get; set; }
        public string Message { get; set; }
        public int ClassId { get; set; }
        public List<FeeChart> FeeChart { get; set; }
    }

    /// <summary>
    /// All ids and flags except NewsId are strings, so comparing them is a text comparison, e.g.
    /// "1" does not equal "01".
    /// </summary>
    public class NewsMsgList
    {
        public string BranchId { get; set; }
        public string Message { get; set; }
        public int NewsId { get; set; }
        public string UploadDate { get; set; }
        public string UpdateDate { get; set; }
        public string Id { get; set; }
        public string isActive { get; set; }
        public string CreatedOn { get; set; }
    }

    /// <summary>
    /// Menu refers to itself through MenuList and TopMenuList, so a menu can hold submenus to any
    /// depth; both lists stay null until assigned.
    /// </summary>
    public class Menu
    {
        public int AppaccessTypeId { get; set; }
        public int SchoolId { get; set; }
        public string MenuURL { get; set; }
        public string MenuName { get; set; }
        public int CategoryId { get; set; }
        public string MenuIcon { get; set; }
        public string MenuAppURL { get; set; }
        public string MenuAppIcon { get; set; }
        public List<Menu> MenuList { get; set; }
        public List<Category> CategoryList { get; set; }
        public List<Menu> TopMenuList { get; set; }
        public int BranchId { get; set; }
        public int AppaccessId { get; set; }
        public int ParentId { get; set; }
        public int StudentId { get; set; }
        public int permissionStudentImage { get; set; }
        public List<AdvertisementList> TopAdsList { get; set; }
        public int MenuId { get; set; }
        public int StaffId { get; set; }
        public string Action { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// Category rows sit in Menu.CategoryList apart from the menu items; only the shared CategoryId
    /// int links an item to its category.
    /// </summary>
    public class Category
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryIcon { get; set; }
    }

    /// <summary>
    /// Each advertisement carries its own BranchId, so one list can mix branches.
    /// </summary>
    public class AdvertisementList
    {
        public int Id { get; set; }
        public string ImagePath { get; set; }
        public string Url { get; set; }
        public int BranchId { get; set; }
    }

    /// <summary>
    /// One flat record of totals: counts are int while money amounts are double, so fractional sums
    /// such as 1250.5 survive only in the double fields.
    /// </summary>
    public class DashBoardCountRecord
    {
        public int TotalCount { get; set; }
        public int SameDateReceipts { get; set; }
        public int AdvanceDateReceipt { get; set; }
        public int CanceledReceipt { get; set; }
        public int BackDateReceipt { get; set; }
        public int UpdatedReceipt { get; set; }
        public int TotalStudent { get; set; }
        public int TotalAbsent { get; set; }
        public int TotalPresent { get; set; }
        public int TotalLeave { get; set; }
        public int GameLeave { get; set; }
        public int SummerVacation { get; set; }
        public int Holiday { get; set; }
        public int TotalTeacher { get; set; }
        public int StaffTotalAbsent { get; set; }
        public int StaffTotalPresent { get; set; }
        public int StaffTotalLeave { get; set; }
        public int StaffGameLeave { get; set; }
        public int StaffSummerVacation { get; set; }
        public int StaffHoliday { get; set; }
        public int TotalClass { get; set; }
        public int TotalTransport { get; set; }
        /// <summary>
        /// Unlike the other counts these three are strings, so numeric use needs parsing by the
        /// caller.
        /// </summary>
        public string TodayEnquiries { get; set; }
        public string TodayRegistration { get; set; }
        public string TodayAdmission { get; set; }
        /// <summary>
        /// Cheque, Cash and Online are separate doubles; this type does not compute TotalFee or any
        /// other total from them, so a total and its parts can disagree if set apart.
        /// </summary>
        public double Cheque { get; set; }
        public double Cash { get; set; }
        public double Online { get; set; }
        public double TotalFee { get; set; }
        public int Meal { get; set; }
        public int Transport { get; set; }
        public double Balance { get; set; }
        public double Concession { get; set; }
        public double ExpenseCheque { get; set; }
        public double ExpenseCash { get; set; }
        public double ExpenseOnline { get; set; }
        public double ExpenseTotal { get; set; }
        public List<CircularList> CircularList { get; set; }
        public List<FeeChart> FeeChart { get; set; }
        public int TotalBus { get; set; }
        public int TotalDriver { get; set; }
        public int TotalComplain { get; set; }
        public int TotalBuilding { get; set; }
        public int TotalBlock { get; set; }
        public int TotalFloor { get; set; }
        public int TotalRoom { get; set; }
        public int TotalBed { get; set; }
        public int TotalUnAssignBed { get; set; }
        public int TotalAssignBed { get; set; }
        public int TotalHostelStudent { get; set; }
        /// <summary>
        /// The Net, OtherIncome and Yesterday groups follow the same pattern of cheque, cash and
        /// online amounts with a separately set total.
        /// </summary>
        public double NetCheque { get; set; }
        public double NetCash { get; set; }
        public double NetOnline { get; set; }
        public double TotalNetCashOnline { get; set; }
        public double OtherIncomeCheque { get; set; }
        public double OtherIncomeCash { get; set; }
        public double OtherIncomeOnline { get; set; }
        public double OtherIncomeTotal { get; set; }
        public int DailyVisitorTotal { get; set; }
        public int DailyVisitorComplete { get; set; }
        public int DailyVisitorIncomplete { get; set; }
        public double TodayConcession { get; set; }
        public double YesterdayCheque { get; set; }
        public double YesterdayCash { get; set; }
        public double YesterdayOnline { get; set; }
        public double TotalYesterdayCashOnline { get; set; }
        /// <summary>
        /// Status counts for students and teachers are separate ints; nothing here ties them to
        /// TotalStudent or TotalTeacher.
        /// </summary>
        public int TotalActiveStudent { get; set; }
        public int TotalDeActiveStudent { get; set; }
        public int TotalSLCStudent { get; set; }
        public int TotalDropOutStudent { get; set; }
        public int TotalDeRegistredStudent { get; set; }
        public int TotalActiveTeacher { get; set; }
        public int TotalDeActiveTeacher { get; set; }
    }

    public class CircularList
    {
        public string Status { get; set; }
        public string AppAccessDisplayName { get; set; }
        public string Message { get; set; }
        public string sendDate { get; set; }
    }

    /// <summary>
    /// One month's point for a chart; Fee is an int, and an explicit cast from double truncates,
    /// e.g. (int)1250.75 gives 1250.
    /// </summary>
    public class FeeChart
    {
        public string Month { get; set; }
        public int Fee { get; set; }
    }

    /// <summary>
    /// TodayHomeworkStatus and TodayAttendanceStatus have the same three string members yet are
    /// distinct types, so one cannot be assigned where the other is expected.
    /// </summary>
    public class TodayHomeworkStatus
    {
        public string Status { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
    }

    public class TodayAttendanceStatus
    {
        public string Status { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
    }

    /// <summary>
    /// Birthday rows carry DOB as a string; nothing here parses it or checks that it falls today.
    /// </summary>
    public class TodayStudentBirthdayList
    {
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        public string Class { get; set; }
        public string SectionName { get; set; }
        public string DOB { get; set; }
        public string AddressLine1 { get; set; }
        public string MotherJob { get; set; }
        public string Gender { get; set; }
        public string FrameImage { get; set; }
    }

    public class TodayStaffBirthdayList
    {
        public string StaffName { get; set; }
        public string DesignationName { get; set; }
        public string ImagePath { get; set; }
        public string DOB { get; set; }
        public string FrameImage { get; set; }
    }

    /// <summary>
    /// Groups four lists under one branch id; any list left unset is null rather than empty.
    /// </summary>
    public class OperatorDashBoard
    {
        public int BranchId { get; set; }
        public List<TodayHomeworkStatus> TodayHomeworkStatus { get; set; }
        public List<TodayAttendanceStatus> TodayAttendanceStatus { get; set; }
        public List<TodayStudentBirthdayList> TodayStudentBirthdayList { get; set; }
        public List<TodayStaffBirthdayList> TodayStaffBirthdayList { get; set; }
    }

    /// <summary>
    /// The response wrappers in this file share four members: a list, code and message strings, and
    /// a RecordCount int that defaults to 0 and is set apart from the list.
    /// </summary>
    public class ResponseDashboard
    {
        public List<Dashboard> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ResponseMenu
    {
        public List<Menu> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ResponseDashBoardCountRecord
    {
        public List<DashBoardCountRecord> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ResponseOperatorDashBoard
    {
        public List<OperatorDashBoard> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Same members as ResponseDashboard, both wrapping List&lt;Dashboard&gt;; the two differ only
    /// in type name.
    /// </summary>
    public class ResponseDashBoardCountRecord2
    {
        public List<Dashboard> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
