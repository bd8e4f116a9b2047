/*
 * Data holders for the annual confidential report. ACRReportBO carries request values such as
 * staff, branch, session and Action, together with lists of the report's row types.
 * ResponseACRReportBO wraps a list of those objects with a code, message and count. The row
 * classes hold one staff member's report fields, tabular detail rows and a per-staff submission
 * status. No class contains logic; every member is an auto-property.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// Branchid is spelled with a lower-case i here and in AnnualConfidentialReport, while the
    /// detail row classes use BranchId; code that maps by exact property name must use each
    /// spelling as it stands.
    /// </summary>
    public class ACRReportBO
    {
        public string noticerecieved {  get; set; }
        public int StaffId { get; set; }
        public int Branchid { get; set; }
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public string Session { get; set; }
        public string SessionNew { get; set; } 
        /// <summary>
        /// The three report lists and ACRQuestion_14_a let one object carry a staff member's main
        /// report along with its repeating detail rows.
        /// </summary>
        public List<AnnualConfidentialReport> annualConfidentialReport { get; set; }
        public List<AnnualConfidentialReport13> annualConfidentialReport13 { get; set; }
        public List<AnnualConfidentialReport22> annualConfidentialReport22 { get; set; }
        public List<ACRQuestion_14_a> ACRQuestion_14_a { get; set; }
        /// <summary>
        /// Each staff id sits in its own StaffIdList object rather than in a plain list of int.
        /// </summary>
        public List<StaffIdList> StaffIdList { get; set; }
       public string EmployeeType {  get; set; }
        public string FromMonth     {  get; set; }
        public int EmployeeStatus {  get; set; }
        public int StaffCategoryId {  get; set; }
        public List<StaffACRSubmittedorNotSubmitRecord> StaffACRSubmittedorNotSubmitRecord { get; set; }

    }

    /// <summary>
    /// responseCode is a string, not a number, and responseObject is null until something assigns
    /// it.
    /// </summary>
    public class ResponseACRReportBO
    {
        public List<ACRReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// One row per staff member; Status and ACRStatus are free strings, and nothing here limits
    /// their values.
    /// </summary>
    public class StaffACRSubmittedorNotSubmitRecord
    {
        public int StaffId {  get; set; }
        public string StaffName {  get; set; }
        public string MobileNo {  get; set; }
        public string FatherName {  get; set; }
        public string Status {  get; set; } 
        public string ACRStatus {  get; set; } 
        public string DesignationName {  get; set; }

    }
    /// <summary>
    /// Every report field is a string, including dates such as JoiningDate and DOB, so parsing or
    /// format checks happen outside this class. The members from _6 to _33 have no defaults, so an
    /// unset one is null.
    /// </summary>
    public class AnnualConfidentialReport
    {
        public string noticerecieved { get; set; }
        public int StaffId { get; set; } 
        public int Branchid { get; set; } 
        public string Session { get; set; } 
		public string StaffName { get; set; }
        public string FatherName { get; set; }
        public string JoiningDate { get; set; }
        public string DOB { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string Qualification { get; set; }
        public string DesignationName { get; set; }
        public string _6 { get; set; }
        public string _7 { get; set; }
        public string _8 { get; set; }
        public string _11 { get; set; }
        public string _12 { get; set; }
        public string _14_b { get; set; }
        public string _15 { get; set; }
        public string _16 { get; set; }
        public string _17 { get; set; }
        public string _18 { get; set; }
        public string _19 { get; set; }
        public string _20 { get; set; }
        public string _21 { get; set; }
        public string _23 { get; set; }
        public string _24 { get; set; }
        public string _25 { get; set; }
        public string _26 { get; set; }
        public string _27 { get; set; }
        public string _28 { get; set; }
        public string _29 { get; set; }
        public string _30 { get; set; }
        public string _31 { get; set; }
        public string _32_a_1 { get; set; }
        public string _32_a_2 { get; set; }
        public string _32_b_3 { get; set; }
        public string _32_b_4 { get; set; }
        public string _32_b_5 { get; set; }
        public string _32_c_6 { get; set; }
        public string _32_c_7 { get; set; }
        public string _32_c_8 { get; set; }
        public string _33 { get; set; }
        public string Inserted { get; set; }
    }
    /// <summary>
    /// Detail rows holding StaffId and BranchId; Periods_Per_Week is a string, not a number.
    /// </summary>
    public class AnnualConfidentialReport13
    {
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public string Class { get; set; }
        public string Subject { get; set; }
        public string Periods_Per_Week { get; set; }
    }
    /// <summary>
    /// Detail rows with StaffId and BranchId but no Session field.
    /// </summary>
    public class AnnualConfidentialReport22
    {
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public string Book_ArticalName { get; set; }
        public string Author { get; set; }
        public string Remarks { get; set; }
    }

    /// <summary>
    /// Carries Session along with StaffId and BranchId, which AnnualConfidentialReport13 and
    /// AnnualConfidentialReport22 do not.
    /// </summary>
    public class ACRQuestion_14_a
    {
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public string Session { get; set; }
        public string Description { get; set; }
    }
    public class StaffIdList
    {
        public int StaffId { get; set; }
    }
}
