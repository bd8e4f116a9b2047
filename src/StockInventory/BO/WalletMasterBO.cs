/*
 * Models wallets held by students or staff. The scalar fields of WalletMasterBO name one wallet,
 * its account type, an amount, an owner, a class and section, a lock state and remarks. Seven
 * lists carry wallet numbers, unassigned and assigned wallets, wallet holders, students and staff
 * without a wallet, transactions and balances. List entries refer to a wallet through walletId or
 * Id. ResponseWalletMasterBO returns a list of WalletMasterBO objects with a code, a message and a
 * record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class WalletMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int WalletId { get; set; }
        public string AccountType { get; set; }
        public decimal Amount { get; set; }
        public int StudentId { get; set; }
        public int StaffId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        /// <summary>
        /// IsLocked is an int here but a string in WalletUnAssignList and WalletAssignList, so
        /// moving the value between them needs a conversion.
        /// </summary>
        public int IsLocked { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// The property WalletNo holds a list of WalletNoList entries, each of which pairs an
        /// IndexNo with a walletNo string.
        /// </summary>
        public List<WalletNoList> WalletNo { get; set; }
        public List<WalletUnAssignList> WalletUnAssignList { get; set; }
        public List<WalletAssignList> WalletAssignList { get; set; }
        public List<WalletUserList> WalletUserList { get; set; }
        public List<StudentAndStaffListNotAssignWallet> StudentAndStaffListNotAssignWallet { get; set; }
        public List<WalletTransactionList> WalletTransactionList { get; set; }
        public List<WalletBalance> WalletBalance { get; set; }
    }

    public class WalletNoList
    {
        public int IndexNo { get; set; }
        public string walletNo { get; set; }
    }

    /// <summary>
    /// WalletUnAssignList and WalletAssignList have the same four members, so only the list an
    /// entry sits in tells an assigned wallet from an unassigned one.
    /// </summary>
    public class WalletUnAssignList
    {
        public int Id { get; set; }
        public string walletNo { get; set; }
        public string Password { get; set; }
        public string IsLocked { get; set; }
    }

    public class WalletAssignList
    {
        public int Id { get; set; }
        public string walletNo { get; set; }
        public string Password { get; set; }
        public string IsLocked { get; set; }
    }

    public class WalletUserList
    {
        public int Id { get; set; }
        public int walletId { get; set; }
        public string walletNo { get; set; }
        public string Name { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// StudentId and StaffId are strings here, while the master object holds them as ints.
        /// </summary>
        public string StudentId { get; set; }
        public string StaffId { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string Amount { get; set; }
        public string CreateOn { get; set; }
        public string AccountType { get; set; }
        public string MobileNo { get; set; }
    }

    public class StudentAndStaffListNotAssignWallet
    {
        public string StudentId { get; set; }
        public string StaffId { get; set; }
        public string Name { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo { get; set; }
    }

    public class WalletTransactionList
    {
        public int TransactionId { get; set; }
        public int walletId { get; set; }
        public string walletno { get; set; }
        public string TransactionType { get; set; }
        public string CreditType { get; set; }
        public string DebitType { get; set; }
        /// <summary>
        /// Amount and WalletBalance are strings, so sums or comparisons need parsing. The balance
        /// is stored with each transaction and is not computed here.
        /// </summary>
        public string Amount { get; set; }
        public string Remarks { get; set; }
        public string TransactionDate { get; set; }
        public string WalletBalance { get; set; }
    }

    /// <summary>
    /// WalletBalance gives the credit and debit totals and AccountBalance as text; this type does
    /// not check that AccountBalance equals credits minus debits.
    /// </summary>
    public class WalletBalance
    {
        public int walletId { get; set; }
        public string TotalCreditAmount { get; set; }
        public string TotalDebitAmount { get; set; }
        public string AccountBalance { get; set; }
    }

    public class ResponseWalletMasterBO
    {
        public List<WalletMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
