/*
 * Describes one purchase of a mess item from a vendor, with unit, quantity, purchase price and
 * date text, tied to a bill id. The response wraps a list with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class ItemPriceBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int PurchaseItemBillId { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// Quantity and PurchasePrice are double, while the DietCostBO amounts are decimal, so
        /// values moved between them need a conversion.
        /// </summary>
        public double Quantity { get; set; }
        public int VendorId { get; set; }
        public string VendorName { get; set; }
        public double PurchasePrice { get; set; }
        public string PurchaseDate { get; set; }
    }
    public class ResponseItemPriceBO
    {
        public List<ItemPriceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
