/*
 * Models item brand and price records. ItemBrandandPriceMasterBO pairs an Action string with a
 * branch, a category, the creating user and a list of ItemBrandandPriceMasterList rows, and
 * ResponseItemBrandandPriceMasterBO returns a list of those objects with a code, a message and a
 * count. Each row holds both the ids and the display names for item, brand, weight, color, size,
 * category and branch.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class ItemBrandandPriceMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CategoryId { get; set; }
        public int CreatedBy { get; set; }
        public List<ItemBrandandPriceMasterList> ItemBrandandPriceMasterList { get; set; }
    }

    public class ItemBrandandPriceMasterList
    {
        public int ItemBrandMasterId { get; set; }
        public int ItemMasterId { get; set; }
        public string ItemName { get; set; }
        public int BrandId { get; set; }
        public string BrandName { get; set; }
        public int WeightId { get; set; }
        public string WeightName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }
        public int SizeId { get; set; }
        public string SIzeName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// CategoryIdList is a string beside the single int CategoryId, so several categories can
        /// only travel here as text, in a format this type leaves open.
        /// </summary>
        public string CategoryIdList { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public double Price { get; set; }
        public string IsActive { get; set; }
    }

    public class ResponseItemBrandandPriceMasterBO
    {
        public List<ItemBrandandPriceMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
