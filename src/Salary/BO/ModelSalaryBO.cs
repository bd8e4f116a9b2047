/*
 * Plain data holders for salary and staff-contract operations. ModelSalaryBO carries a request's
 * branch, creator, action and staff fields, plus three nested lists: month ids, per-staff salary
 * rows and contract rows. ResponseModelSalaryBO wraps a list of ModelSalaryBO with a response
 * code, a message and a record count. None of the classes contains logic, so every value,
 * including all money amounts held as strings, passes through unchanged and unchecked.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Salary.BO
{
    public class ModelSalaryBO
    {
        /// <summary>
        /// Nothing here initialises the three list properties, so they are null on a new instance;
        /// callers that iterate over them must assign or null-check them first.
        /// </summary>
        public List<MonthIdList> MonthIdList { get; set; }
        public List<SalaryStaffList> SalaryStaffList { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// Action is free text and this class defines no accepted values, so whatever string a
        /// caller puts here is carried along as it is.
        /// </summary>
        public string Action { get; set; }
        public int StaffId { get; set; }
        public string Salary { get; set; }
        public string Post { get; set; }
        public string Address { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string ReportDate { get; set; }
        public List<StaffContractList> StaffContractList { get; set; }
    }

    /// <summary>
    /// RecordCount is a separate int and is not computed from responseObject, so it stays 0 unless
    /// set and can differ from the list's Count.
    /// </summary>
    public class ResponseModelSalaryBO
    {
        public List<ModelSalaryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StaffContractList
    {
        public int renewalid { get; set; }
        public int StaffId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string ReportDate { get; set; }
        public string SalaryAllot { get; set; }
        public string Post { get; set; }
        public string address { get; set; }
        public string session { get; set; }
        public string StaffName { get; set; }
        public string BranchName { get; set; }
        public string AddressLine1 { get; set; }
        public string MobileNo1 { get; set; }
        public string EmailId { get; set; }
        public string FatherName { get; set; }
        /// <summary>
        /// The amount in words is stored next to SalaryAllot as its own string, and nothing here
        /// ties the two together.
        /// </summary>
        public string salaryinword { get; set; }
        public string HusbandName { get; set; }
        public int Gender { get; set; }
    }

    public class MonthIdList
    {
        public int MonthId { get; set; }
    }

    /// <summary>
    /// Each pay figure below is a string, so arithmetic needs parsing first, and an empty or
    /// non-numeric value is not rejected here.
    /// </summary>
    public class SalaryStaffList
    {
        public int StaffId { get; set; }
        public string PFNo { get; set; }
        public string ESINo { get; set; }
        public string PAN { get; set; }
        public string NameOfEmployee { get; set; }
        public int EmpId { get; set; }
        public string LOP { get; set; }
        public string Rate { get; set; }
        public string Period { get; set; }
        public string BasicPay { get; set; }
        public string GradePay { get; set; }
        public string DA { get; set; }
        public string HRA { get; set; }
        public string MedicalAll { get; set; }
        public string GrossSalary { get; set; }
        public string ProvidentFund { get; set; }
        public string ESI { get; set; }
        public string PFRull { get; set; }
        public string Advance { get; set; }
        public string IncomeTax { get; set; }
        public string OtherAllownce { get; set; }
        public string CoronaFund { get; set; }
        public string TotalDeduction { get; set; }
        public string NetSalary { get; set; }
        public string UAN { get; set; }
        public string Remarks { get; set; }
    }
}
