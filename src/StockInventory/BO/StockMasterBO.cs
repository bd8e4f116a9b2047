/*
 * Models purchase bills and their item lines. StockMasterBO carries an Action string, the creating
 * user, a branch, a list of ItemPurchaseOrderDetail bill headers and a list of PurchageItemList
 * lines. Each line points to its bill through PurchageItemBillId and to an item brand through
 * ItemBrandMasterId. ResponseStockMasterBO returns a list of StockMasterBO objects with a code, a
 * message and a record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class StockMasterBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public List<ItemPurchaseOrderDetail> ItemPurchaseOrderDetail { get; set; }
        public List<PurchageItemList> PurchageItemList { get; set; }
    }

    public class ItemPurchaseOrderDetail
    {
        public int Id { get; set; }
        public int FirmId { get; set; }
        public string FirmName { get; set; }
        public string BillNo { get; set; }
        public string BillImage { get; set; }
        public string BillDate { get; set; }
        /// <summary>
        /// TotalPaidAmount, PaidAmount and Balance are stored side by side; this type does not
        /// check that they agree.
        /// </summary>
        public double TotalPaidAmount { get; set; }
        public double PaidAmount { get; set; }
        public double Balance { get; set; }
        public string PaidMode { get; set; }
        public string Remarks { get; set; }
    }

    public class PurchageItemList
    {
        public int Id { get; set; }
        public int ItemBrandMasterId { get; set; }
        public int PurchageItemBillId { get; set; }
        /// <summary>
        /// PurchasePrice is an int while price and TotalAmount are doubles, so the same line holds
        /// both whole and fractional amounts.
        /// </summary>
        public int PurchasePrice { get; set; }
        public int noofSet { get; set; }
        public int OpenSet { get; set; }
        public int PieceInSet { get; set; }
        public double price { get; set; }
        public double TotalAmount { get; set; }
        public string Remarks { get; set; }
        public string ItemName { get; set; }
        public string ColorName { get; set; }
        public string SIzeName { get; set; }
        public string WeightName { get; set; }
    }

    public class ResponseStockMasterBO
    {
        public List<StockMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
