/*
 * Defines request and result shapes for a fee collection summary. TotalSummaryBO carries a branch,
 * a school and a date range, plus two result lists: one row per receipt, and one row per
 * particular giving totals by payment mode. ResponseTotalSummaryBO wraps these objects together
 * with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
  public class TotalSummaryBO
    {
    public int BranchId { get; set; }
    public int SchoolId { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, so their format is whatever the caller and the data
        /// source agree on; nothing here parses them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<TotalSummaryList> totalSummaryList { get; set; }
        public List<TotalSummaryCounterList> totalSummaryCounterList { get; set; }

    }

    public class ResponseTotalSummaryBO
    {
        public List<TotalSummaryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class TotalSummaryList
    {
        public string DisplayBranchName { get; set; }
        /// <summary>
        /// The nullable ints here can hold a missing database value as null. GrossPayable through
        /// Paid are plain int, so they default to 0.
        /// </summary>
        public int? BranchId { get; set; }
        public int? Receiptno { get; set; }
        public int? StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string PaidDate { get; set; }
        public string PaidStatus { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ChequeDDCardNo { get; set; }
        public string Remarks { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string AdmissionStatus { get; set; }
        /// <summary>
        /// Amounts are whole ints, so paise or other fractional parts cannot be held.
        /// </summary>
        public int GrossPayable { get; set; }
        public int BothDiscount { get; set; }
        public int NetPayable { get; set; }
        public int Cash { get; set; }
        public int Cheque { get; set; }
        public int Swipe { get; set; }
        public int Online { get; set; }
        public int Paid { get; set; }
        public int? Balance { get; set; }
        public string BranchCode { get; set; }
        public string Months { get; set; }

    }

    public class TotalSummaryCounterList
    {
        /// <summary>
        /// Each row holds one particular's amounts split by payment mode. Every amount is nullable,
        /// so an absent mode can be null rather than 0.
        /// </summary>
        public string Particulars { get; set; }
        public int? Cash { get; set; }
        public int? Cheque { get; set; }
        public int? Swipe { get; set; }
        public int? Online { get; set; }
        public int? UPI { get; set; }
        public int? Total { get; set; }
        public int? BankTransfer { get; set; }
    }
}
