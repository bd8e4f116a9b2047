/*
 * Carries income and expense transaction data. IncomeExpenseTransactionBO holds an Action string,
 * filter values (mode, branch, head, four date strings, school) and a list of
 * IncomeExpenseTransactionList rows. ResponseIncomeExpenseTransactionBO wraps a list of such
 * objects with a response code, a message and a record count. Every member is an auto-property, so
 * nothing is validated or computed here: lists stay null and numbers stay 0 until a caller assigns
 * them.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class IncomeExpenseTransactionBO
    {
        public string Action { get; set; }
        /// <summary>
        /// Null until assigned, so a caller must create or check it before iterating.
        /// </summary>
        public List<IncomeExpenseTransactionList> incomeExpenseTransactionList { get; set; }
        public int CreatedBy { get; set; }
        public int ModeId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// HeadId is a long here but an int on IncomeExpenseTransactionList, so copying it into a
        /// row needs an explicit cast, which overflows for values above int.MaxValue (2147483647).
        /// </summary>
        public long HeadId { get; set; }
        /// <summary>
        /// Date, EndDate, FromDate and ToDate are plain strings: no format is parsed or checked
        /// here, and nothing requires FromDate to come before ToDate.
        /// </summary>
        public string Date { get; set; }
        public string EndDate { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int Schoolid { get; set; }
    }

    public class ResponseIncomeExpenseTransactionBO
    {
        public List<IncomeExpenseTransactionBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is set separately from responseObject, and nothing here keeps it equal to
        /// the list's Count.
        /// </summary>
        public int RecordCount { get; set; }
    }

    public class IncomeExpenseTransactionList
    {
        public int BranchId { get; set; }
        public int CategoryId { get; set; }
        public int ModeId { get; set; }
        public int HeadId { get; set; }
        public string HeadName { get; set; }
        public string CategoryName { get; set; }
        public int TransactionId { get; set; }
        public int BranchTransactionId { get; set; }
        /// <summary>
        /// Amount and the cash and online totals below are ints, so only whole amounts fit; a value
        /// such as 250.75 must be rounded by whoever sets it.
        /// </summary>
        public int Amount { get; set; }
        public string TransactionDate { get; set; }
        public string Narration { get; set; }
        public int FirmId { get; set; }
        public string FirmName { get; set; }
        public string BillNo { get; set; }
        public string BillDocument { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ChequeTransNo { get; set; }
        public int CreatedBy { get; set; }
        public bool IsActive { get; set; }
        public string CreatedOn { get; set; }
        public string BranchName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string DisplayBranchName { get; set; }
        public string Session { get; set; }
        public string ModeName { get; set; }
        public string Cash { get; set; }
        public string Online { get; set; }
        public int FeeCollectionCash { get; set; }
        public int OtherIncomeCash { get; set; }
        public int ExpenseCash { get; set; }
        /// <summary>
        /// CashinHand, OnlineinHand and Total are plain properties, not computed from the fee,
        /// income and expense fields, so whoever fills the row must set each one.
        /// </summary>
        public int CashinHand { get; set; }
        public int FeeCollectionOnline { get; set; }
        public int OtherIncomeOnline { get; set; }
        public int ExpenseOnline { get; set; }
        public int OnlineinHand { get; set; }
        public int FeeCollection { get; set; }
        public int OtherIncome { get; set; }
        public int Expense { get; set; }
        public int Total { get; set; }
        public string ReceiptNoRemarks { get; set; }
        public string CheckTransactionDate { get; set; }
        public string Staffname { get; set; }
        public string UpdatedOn { get; set; }
    }
}
