/*
 * Data holders for one staff member's monthly earning and deduction allowances in a branch, with a
 * response wrapper that returns a list of them plus a code, a message and a record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Salary.BO
{
    public class StaffMonthlyAllowanaceBO
    {
        /// <summary>
        /// Two pairs of lists share element types: EarningAllowancesList with
        /// StaffEarningAllowancesList, and likewise the deduction pair. They are separate
        /// properties, so filling one leaves the other null.
        /// </summary>
        public List<StaffEarningAllowancesList> EarningAllowancesList { get; set; }
        public List<StaffDeductionAllowancesList> DeductionAllowancesList { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int StaffId { get; set; }
        public int MonthId { get; set; }
        public string MonthName { get; set; }
        public List<StaffEarningAllowancesList> StaffEarningAllowancesList { get; set; }
        public List<StaffDeductionAllowancesList> StaffDeductionAllowancesList { get; set; }
    }

    public class ResponseStaffMonthlyAllowanaceBO
    {
        public List<StaffMonthlyAllowanaceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StaffEarningAllowancesList
    {
        public int Id { get; set; }
        public int EarningAllowancesId { get; set; }
        public string AllowancesName { get; set; }
        public string CreateDate { get; set; }
        /// <summary>
        /// Fix amount and percentage are both doubles that default to 0, and nothing here says
        /// which one applies when both are set.
        /// </summary>
        public double EarningAllowancesFixAmount { get; set; }
        public double EarningAllowancesPercentage { get; set; }
    }

    public class StaffDeductionAllowancesList
    {
        public int Id { get; set; }
        public int DeductionAllowancesId { get; set; }
        public string AllowancesName { get; set; }
        public string CreateDate { get; set; }
        public double DeductionAllowancesFixAmount { get; set; }
        public double DeductionAllowancesPercentage { get; set; }
    }
}
