/*
 * Purchases from vendors. PurchaseMasterBO carries the branch, vendor, a date range and the
 * creator, together with three lists. ItemPurchaseOrderDetail holds the bill headers,
 * PurchaseItemList the bill lines, and PurchaseReportList flat report rows that merge bill and
 * line fields. ResponsePurchaseMasterBO returns a list of these with a code, a message and a
 * count. Nothing here calculates totals or balances; each amount is a stored double.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class PurchaseMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int VendorId { get; set; }
        /// <summary>
        /// FromDate and ToDate are text with no enforced format.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int CreatedBy { get; set; }
        public List<ItemPurchaseOrderDetail> ItemPurchaseOrderDetail { get; set; }
        public List<PurchaseItemList> PurchaseItemList { get; set; }
        /// <summary>
        /// This property name starts in lower case, unlike its siblings, so any code or payload
        /// that refers to it by name must match that exactly.
        /// </summary>
        public List<PurchaseReportList> purchaseReportList { get; set; }
    }
    public class ItemPurchaseOrderDetail
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public string VendorName { get; set; }
        public string BillNo { get; set; }
        public string BillImage { get; set; }
        public string BillDate { get; set; }
        /// <summary>
        /// TotalPaidAmount, PaidAmount and Balance are three independent fields, and this type does
        /// not derive any one of them from the others.
        /// </summary>
        public double TotalPaidAmount { get; set; }
        public double PaidAmount { get; set; }
        public double Balance { get; set; }
        public string PaidMode { get; set; }
        public string Remarks { get; set; }
    }
    public class PurchaseItemList
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// PurchaseItemBillId sits on each line; matching it to a bill header's Id is left to the
        /// code that fills it.
        /// </summary>
        public int PurchaseItemBillId { get; set; }
        public double PurchasePrice { get; set; }
        public double Quantity { get; set; }
        /// <summary>
        /// TotalAmount is stored, not computed here from PurchasePrice and Quantity.
        /// </summary>
        public double TotalAmount { get; set; }
        public string Remarks { get; set; }
    }
    public class PurchaseReportList
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public string VendorName { get; set; }
        public string BillNo { get; set; }
        public string BillImage { get; set; }
        public string BillDate { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public int PurchaseItemBillId { get; set; }
        public double PurchasePrice { get; set; }
        public double Quantity { get; set; }
        public double TotalAmount { get; set; }
    }
    public class ResponsePurchaseMasterBO
    {
        public List<PurchaseMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
