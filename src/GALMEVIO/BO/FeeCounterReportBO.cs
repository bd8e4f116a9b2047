/*
 * Data holders for counter, attendance, homework, receipt, balance, birthday and concession
 * reports. FeeCounterReportBO carries the filters (branch, dates, payment mode, status, class,
 * section, month range, student). It also carries one list per report kind and is the item type of
 * ResponseFeeCounterReportBO.responseObject. Several unrelated report lists share the
 * CounterDetails row type, so which fields are filled depends on whoever fills each list.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeCounterReportBO
    {
        public string Action { get; set; }
        /// <summary>
        /// PaymentMode and Status are free strings; no set of allowed values is enforced here.
        /// </summary>
        public string PaymentMode { get; set; }
        public string Status { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// Dates are plain strings here, so their format is not checked.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<FeeCounterReportList> feeCounterReportList { get; set; }
        public List<TotalFeeCounterReportList> TotalFeeCounterReportList { get; set; }
        public List<FeeDetailReportList> feeDetailReportList { get; set; }
        public List<IncomeExpenseDetailReportList> incomeExpenseDetailReportList { get; set; }
        public List<StudentAttendanceReportList> studentAttendanceReportList { get; set; }
        public List<StaffAttendanceReportList> staffAttendanceReportList { get; set; }
        public List<AttendanceMarkStatusReportList> attendanceMarkStatusReportList { get; set; }
        public List<AttendanceMarkStatusDetailReportList> attendanceMarkStatusDetailReportList { get; set; }
        public List<HomeworkSendStatusReportList> homeworkSendStatusReportList { get; set; }
        public List<HomeworkSendStatusDetailReportList> homeworkSendStatusDetailReportList { get; set; }
        public List<ReceiptReportList> receiptReportList { get; set; }
        /// <summary>
        /// CounterDetails is the row type for six lists on this class: this one, TotalStudentList,
        /// ClassWiseList, SectionWiseList, feeBalanceList and ConcessionReport.
        /// </summary>
        public List<CounterDetails> CounterDetails { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public List<CounterDetails> TotalStudentList { get; set; }
        public List<CounterDetails> ClassWiseList { get; set; }
        public List<CounterDetails> SectionWiseList { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// Independent ints with no ordering check.
        /// </summary>
        public int MonthOrderFrom { get; set; }
        public int MonthOrderTo { get; set; }
        /// <summary>
        /// Shares its name with FeeBalanceBO.feeBalanceList but holds CounterDetails rows, not
        /// FeeBalanceList rows.
        /// </summary>
        public List<CounterDetails> feeBalanceList { get; set; }
        public List<BirthdayList> BirthdayList { get; set; }
        public int StudentId { get; set; }
        public List<CounterDetails> ConcessionReport { get; set; }
    }

    public class ResponseFeeCounterReportBO
    {
        public List<FeeCounterReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FeeCounterReportList
    {
        public int BranchId { get; set; }
        public string PaidDate { get; set; }
        /// <summary>
        /// Per-mode sums stored as ints. Total is a separate field, so Cash 100, Cheque 200 and
        /// Online 300 do not by themselves make Total 600.
        /// </summary>
        public int Cash { get; set; }
        public int Cheque { get; set; }
        public int Online { get; set; }
        public int Total { get; set; }
    }

    /// <summary>
    /// A single-field row so a grand total can travel as a list like the other results.
    /// </summary>
    public class TotalFeeCounterReportList
    {
        public int Total { get; set; }
    }

    public class FeeDetailReportList
    {
        public int BranchId { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNumber { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string PaidDate { get; set; }
        /// <summary>
        /// ReceiptNo and Amount are ints here, while ReceiptNo is a string in ReceiptCountsDetails
        /// and Receiptno is an int? in the certificate detail rows.
        /// </summary>
        public int ReceiptNo { get; set; }
        public int Amount { get; set; }
        public string PaymentMode { get; set; }
    }

    public class IncomeExpenseDetailReportList
    {
        public int BranchId { get; set; }
        public string HeadName { get; set; }
        public string Narration { get; set; }
        public string TransactionDate { get; set; }
        public int TransactionId { get; set; }
        public int Amount { get; set; }
        public string PaymentMode { get; set; }
        public string ModeName { get; set; }
    }

    /// <summary>
    /// Same members as StaffAttendanceReportList, but a separate type. The counts are stored
    /// values, with no check that Present + Absent + Leave + Holiday + NotMark equals Total.
    /// </summary>
    public class StudentAttendanceReportList
    {
        public string Date { get; set; }
        public int BranchId { get; set; }
        public int Total { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Leave { get; set; }
        public int Holiday { get; set; }
        public int NotMark { get; set; }
    }

    public class StaffAttendanceReportList
    {
        public string Date { get; set; }
        public int BranchId { get; set; }
        public int Total { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Leave { get; set; }
        public int Holiday { get; set; }
        public int NotMark { get; set; }
    }

    /// <summary>
    /// Mark and NotMark are stored next to Total, not derived from it.
    /// </summary>
    public class AttendanceMarkStatusReportList
    {
        public string Date { get; set; }
        public int Total { get; set; }
        public int Mark { get; set; }
        public int NotMark { get; set; }
    }

    public class AttendanceMarkStatusDetailReportList
    {
        public string Date { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// Send and NotSend are stored next to Total, not derived from it.
    /// </summary>
    public class HomeworkSendStatusReportList
    {
        public string Date { get; set; }
        public int Total { get; set; }
        public int Send { get; set; }
        public int NotSend { get; set; }
    }

    public class HomeworkSendStatusDetailReportList
    {
        public string Date { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string Status { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
    }

    /// <summary>
    /// Per-date receipt counts by kind; Total is stored rather than summed here.
    /// </summary>
    public class ReceiptReportList
    {
        public string Date { get; set; }
        public int Total { get; set; }
        public int CurrentDate { get; set; }
        public int BackDate { get; set; }
        public int AdvanceDate { get; set; }
        public int Updated { get; set; }
        public int Cancelled { get; set; }
    }

    /// <summary>
    /// A wide shared row. Each report fills only the fields it uses, and the rest stay null or 0.
    /// </summary>
    public class CounterDetails
    {
        public int BranchId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNumber { get; set; }
        public int RollNo { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string RouteName { get; set; }
        public string ConcessionName { get; set; }
        /// <summary>
        /// ConcessionAmount and Total are long, which holds sums beyond the int limit of
        /// 2,147,483,647, while BalanceAmt and Count stay int.
        /// </summary>
        public long ConcessionAmount { get; set; }
        public int Count { get; set; }
        public int BalanceAmt { get; set; }
        public string BalanceMonths { get; set; }
        public long Total { get; set; }
        public string MonthName { get; set; }
    }

    /// <summary>
    /// Holds both student fields and staff fields (StaffName, StaffId, designation, category), so
    /// one list can mix both kinds, with the unused fields left null or 0.
    /// </summary>
    public class BirthdayList
    {
        public string DOB { get; set; }
        public int BranchId { get; set; }
        public int RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string Frameimage { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public int DesignationId { get; set; }
        public string DesignationName { get; set; }
        public string StaffCategory { get; set; }
    }
}
