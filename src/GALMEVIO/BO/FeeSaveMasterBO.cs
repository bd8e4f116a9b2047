/*
 * Groups the values of a fee save. FeeSaveMasterBO holds header amounts and payment text, plus
 * four nested lists of per-fee rows, payment-mode rows, per-student rows and SaveFee rows.
 * ResponseFeeSaveMasterBO returns a list of such holders with a code, a message and a count. Every
 * type only stores values, so no total is computed from any other field, and whoever fills the
 * object must keep the numbers consistent.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeSaveMasterBO
    {
        public string Action { get; set; }
        public List<FeeSaveDetailsList> feeSaveDetailsList { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Dates are strings here, except CancelDate, so no format is enforced and a bad date only
        /// surfaces where it is parsed.
        /// </summary>
        public string PaidDate { get; set; }
        public string CheqDate { get; set; }
        public int PreviousBalance { get; set; }
        /// <summary>
        /// Amounts are whole ints, so fractional values cannot be held, and none of them is derived
        /// from the others in this type.
        /// </summary>
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int DirectDiscount { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int CurrentBalance { get; set; }
        public string PaidStatus { get; set; }
        public string Remarks { get; set; }
        public string CancelRemarks { get; set; }
        /// <summary>
        /// CancelDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null, unlike the string CancelDate on StudentFeeSaveList.
        /// </summary>
        public DateTime CancelDate { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ChequeDDCardNo { get; set; }
        public int CreatedBy { get; set; }
        public int OtherFee { get; set; }
        public string OtherFeeRemarks { get; set; }
        public string IssueDate { get; set; }
        public int ConcessionId { get; set; }
        /// <summary>
        /// The nested lists have no initializer and stay null until assigned, so readers must
        /// null-check them before enumerating.
        /// </summary>
        public List<MultifeeSaveDetailsList> MultifeeSaveDetailsList { get; set; }
        public string ManualReceiptNo { get; set; }
        public List<StudentFeeSaveList> StudentFeeSaveList { get; set; }
        public List<SaveFee> SaveFee { get; set; }
    }

    public class ResponseFeeSaveMasterBO
    {
        public List<FeeSaveMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// The per-row amounts share names with the header amounts, but nothing sums the rows into the
    /// header values.
    /// </summary>
    public class FeeSaveDetailsList
    {
        public int Balance { get; set; }
        public int BranchId { get; set; }
        public int Concession { get; set; }
        public int DirectDiscount { get; set; }
        public int FeeId { get; set; }
        public int GrossPayable { get; set; }
        public int MonthId { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int StudentId { get; set; }
    }

    public class MultifeeSaveDetailsList
    {
        public string Chequedate { get; set; }
        public int Amount { get; set; }
        public string BankName { get; set; }
        public int BranchId { get; set; }
        public int MonthId { get; set; }
        public string PaymentMode { get; set; }
        public string ReffNo { get; set; }
        public int StudentId { get; set; }
    }

    /// <summary>
    /// Carries the same header fields as FeeSaveMasterBO plus IpAddress, but with CancelDate as a
    /// string, so a date moved between the two types needs a conversion.
    /// </summary>
    public class StudentFeeSaveList
    {
        public string PaidDate { get; set; }
        public string CheqDate { get; set; }
        public string CancelDate { get; set; }
        public string BankName { get; set; }
        public int BranchId { get; set; }
        public string CancelRemarks { get; set; }
        public string ChequeDDCardNo { get; set; }
        public int Concession { get; set; }
        public int CreatedBy { get; set; }
        public int CurrentBalance { get; set; }
        public int DirectDiscount { get; set; }
        public int GrossPayable { get; set; }
        public string IpAddress { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public string PaidStatus { get; set; }
        public string PaymentMode { get; set; }
        public int PreviousBalance { get; set; }
        public string Remarks { get; set; }
        public int StudentId { get; set; }
    }

    /// <summary>
    /// Feeid and Monthid are cased differently from FeeId and MonthId in the other row types, so
    /// any name-based lookup must use each spelling exactly as written.
    /// </summary>
    public class SaveFee
    {
        public int Amount { get; set; }
        public int Feeid { get; set; }
        public int Monthid { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
        public int StudentId { get; set; }
    }
}
