/*
 * Data holders for recording and reporting paid staff salary. SalaryPaidMasterBO carries one
 * month's payment for one staff member as numeric totals and attendance counts, with nested lists
 * of report rows and of earning and deduction components. ResponseSalaryPaidMasterBO wraps a list
 * of those masters with a response code, a message and a record count. SalaryReport repeats most
 * of the master's amounts and counts as strings, alongside staff and branch display details, so
 * moving data between the two types needs conversion in each direction. No class here performs
 * calculations or validation.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Salary.BO
{
    public class SalaryPaidMasterBO
    {
        public string Remarks { get; set; }
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// MonthName and MonthId are stored separately, and nothing here checks that they name the
        /// same month.
        /// </summary>
        public string MonthName { get; set; }
        public int MonthId { get; set; }
        /// <summary>
        /// The totals, security, overtime, advance, fine, paid amount and balance fields are
        /// independent doubles that default to 0. Nothing here derives Balance or PaidAmount from
        /// the others, so callers must keep them consistent.
        /// </summary>
        public double TotalEarningAllowancesAmount { get; set; }
        public double TotalDeductionAllowancesAmount { get; set; }
        public double SecurityPercentage { get; set; }
        public double SecurityAmount { get; set; }
        public double SecurityAmountReturn { get; set; }
        public double OverTimeAmount { get; set; }
        public double AdvanceGiven { get; set; }
        public double AdvanceReturn { get; set; }
        public double Fine { get; set; }
        public double TotalPaidSalaryAmount { get; set; }
        public double TotalDeductionAmount { get; set; }
        public double PaidAmount { get; set; }
        public double Balance { get; set; }
        public string PaidType { get; set; }
        /// <summary>
        /// The attendance figures are ints that default to 0. TotalOverTimeHours is an int as well,
        /// so it cannot hold fractional hours.
        /// </summary>
        public int TotalAttendance { get; set; }
        public int TotalPersent { get; set; }
        public int TotalAbsent { get; set; }
        public int TotalHalfDay { get; set; }
        public int TotalOverTimeHours { get; set; }
        public string PaidDate { get; set; }
        /// <summary>
        /// These three lists are null on a new instance until a caller assigns them.
        /// </summary>
        public List<SalaryReport> SalaryReport { get; set; }
        public List<EarningCpmponent> EarningCpmponent { get; set; }
        public List<DeductionCpmponent> DeductionCpmponent { get; set; }
    }

    public class ResponseSalaryPaidMasterBO
    {
        public List<SalaryPaidMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// SalaryReport keeps every amount, count and date as a string, unlike the double and int
    /// fields of SalaryPaidMasterBO, so any sum or comparison needs parsing first.
    /// </summary>
    public class SalaryReport
    {
        public int BranchId { get; set; }
        public int Id { get; set; }
        public int StaffId { get; set; }
        public int MonthId { get; set; }
        public string MonthName { get; set; }
        public string TotalEarningAllowancesAmount { get; set; }
        public string TotalDeductionAllowancesAmount { get; set; }
        public string SecurityPercentage { get; set; }
        public string SecurityAmount { get; set; }
        public string SecurityAmountReturn { get; set; }
        public string OverTimeAmount { get; set; }
        public string AdvanceGiven { get; set; }
        public string AdvanceReturn { get; set; }
        public string Fine { get; set; }
        public string TotalPaidSalaryAmount { get; set; }
        public string TotalDeductionAmount { get; set; }
        public string PaidAmount { get; set; }
        public string Balance { get; set; }
        public string Remarks { get; set; }
        public string PaidType { get; set; }
        public string TotalAttendance { get; set; }
        public string TotalPersent { get; set; }
        public string TotalAbsent { get; set; }
        public string TotalHalfDay { get; set; }
        public string TotalOverTimeHours { get; set; }
        public string PaidDate { get; set; }
        public string UploadDate { get; set; }
        public string StaffName { get; set; }
        public string FatherName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string BankDetail { get; set; }
        public string ImagePath { get; set; }
        public string MobileNo1 { get; set; }
        public string StaffCode { get; set; }
        public string BranchName { get; set; }
        public string BranchAddress { get; set; }
        public string BranchLogo { get; set; }
        public string BranchMobileNo { get; set; }
        public string DesignationName { get; set; }
        public string DOB { get; set; }
        public string DOJ { get; set; }
    }

    /// <summary>
    /// One earning line for a staff member's month, keyed by branch, staff, month and receipt
    /// number. Its fix amount and percentage are strings, whereas StaffEarningAllowancesList holds
    /// the same kind of values as doubles.
    /// </summary>
    public class EarningCpmponent
    {
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public int MonthId { get; set; }
        public int SalaryRecieptNo { get; set; }
        public string MonthName { get; set; }
        public string EarningAllowance { get; set; }
        public int EarningAllowancesId { get; set; }
        public string EarningAllowancesFixAmount { get; set; }
        public string EarningAllowancesPercentage { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// Mirrors EarningCpmponent for deductions, with the same keys and the same string-typed amount
    /// and percentage.
    /// </summary>
    public class DeductionCpmponent
    {
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public int MonthId { get; set; }
        public int SalaryRecieptNo { get; set; }
        public string MonthName { get; set; }
        public string DeductionAllowance { get; set; }
        public int DeductionAllowancesId { get; set; }
        public string DeductionAllowancesFixAmount { get; set; }
        public string DeductionAllowancesPercentage { get; set; }
        public string UploadDate { get; set; }
    }
}
