/*
 * Models sale bills. SaleBillMasterBO is one wide object: an Action string with a branch and the
 * creating user, a buyer given as a student or staff member with class and section, payment
 * fields, totals, a bill date and number, a from/to date pair, a single item line, admission,
 * hostel and house fields, two JSON strings and three lists. SaleItemList holds item lines, and
 * BillMasterList holds bill headers with buyer and payment text. BillSaleItemList holds the lines
 * of a bill and is tied to its header through ItemSaleMasterId. ResponseSaleBillMasterBO returns a
 * list of SaleBillMasterBO objects with a code, a message and a record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class SaleBillMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int StudentId { get; set; }
        public int StaffId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string BankName { get; set; }
        public string TransactionNo { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// PreviousBalance is an int, while Balance and the other money fields are decimals, so a
        /// previous balance with a fractional part cannot be held here.
        /// </summary>
        public int PreviousBalance { get; set; }
        public int TotalItem { get; set; }
        /// <summary>
        /// The money totals use decimal, which keeps base-ten amounts such as 10.10 exact.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public decimal Discount { get; set; }
        public decimal TotalPaidAmount { get; set; }
        public decimal RecievedAmount { get; set; }
        public decimal Balance { get; set; }
        public int walletId { get; set; }
        public string PaymentMode { get; set; }
        public string BillDate { get; set; }
        public int BillNo { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int SaleId { get; set; }
        public string ItemName { get; set; }
        public int ItemBrandId { get; set; }
        public int GroupId { get; set; }
        /// <summary>
        /// SalePrice and Quantity on the master object are ints, unlike the decimal SalePrice on
        /// SaleItemList.
        /// </summary>
        public int SalePrice { get; set; }
        public int Quantity { get; set; }
        public int FeeGroupId { get; set; }
        public int NCode { get; set; }
        public string ClassSectionIds { get; set; }
        public string FromAdm { get; set; }
        public string ToAdm { get; set; }
        public short HostelId { get; set; }
        public string HouseName { get; set; }
        /// <summary>
        /// JsonData and JsonData2 are plain strings; nothing in this type parses them or fixes
        /// their structure.
        /// </summary>
        public string JsonData { get; set; }
        public string JsonData2 { get; set; }
        public List<SaleItemList> SaleItemList { get; set; }
        public List<BillMasterList> BillMasterList { get; set; }
        public List<BillSaleItemList> BillSaleItemList { get; set; }
    }

    public class SaleItemList
    {
        public int GroupId { get; set; }
        public int ItemBrandId { get; set; }
        public string ItemName { get; set; }
        public string AdmNo { get; set; }
        public int Quantity { get; set; }
        public decimal SalePrice { get; set; }
        public decimal TotalAmount { get; set; }
        public string BillDate { get; set; }
    }

    public class BillMasterList
    {
        public int RowNo { get; set; }
        /// <summary>
        /// ItemSaleMasterId and BillNo are nullable, so a row may come without them; read them
        /// through HasValue or a null check.
        /// </summary>
        public int? ItemSaleMasterId { get; set; }
        public int? BillNo { get; set; }
        public string BillDate { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string Address { get; set; }
        public string Mobile { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNumber { get; set; }
        public string FatherName { get; set; }
        public string StudentMobileNo { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string RollNo { get; set; }
        public string StaffId { get; set; }
        public string StaffName { get; set; }
        public string StaffMobileNo { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// From Quantity on, amounts and counts are strings, so this type holds text as delivered,
        /// and any totals must be parsed before arithmetic.
        /// </summary>
        public string Quantity { get; set; }
        public string SalePrice { get; set; }
        public string TotalItem { get; set; }
        public string TotalAmount { get; set; }
        public string Discount { get; set; }
        public string TotalPaidAmount { get; set; }
        public string RecievedAmount { get; set; }
        public string Balance { get; set; }
        public string PreviousBalance { get; set; }
        public string Cash { get; set; }
        public string Online { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string TransactionNo { get; set; }
        public string Remarks { get; set; }
    }

    public class BillSaleItemList
    {
        public int Id { get; set; }
        /// <summary>
        /// ItemSaleMasterId links each line to its BillMasterList header. The header's
        /// ItemSaleMasterId is nullable, while this one is not.
        /// </summary>
        public int ItemSaleMasterId { get; set; }
        public int StudentId { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public string ItemName { get; set; }
        public string BrandName { get; set; }
        public string ColorName { get; set; }
        public string SIzeName { get; set; }
        public string WeightName { get; set; }
        public string Quantity { get; set; }
        public string SalePrice { get; set; }
        public string TotalAmount { get; set; }
    }

    public class ResponseSaleBillMasterBO
    {
        public List<SaleBillMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
