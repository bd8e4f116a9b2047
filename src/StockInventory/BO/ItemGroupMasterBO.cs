/*
 * Describes item groups. ItemGroupMasterBO carries an Action string, a branch, the creating user,
 * a list of GroupMasterList headers and a list of GroupItemList lines. ResponseItemGroupMasterBO
 * returns a list of those objects with a code, a message and a count. A GroupItemList line points
 * to its header through ItemGroupId and to an item brand through ItemBrandId.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class ItemGroupMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public List<GroupMasterList> GroupMasterList { get; set; }
        public List<GroupItemList> GroupItemList { get; set; }
    }

    public class GroupMasterList
    {
        public int Id { get; set; }
        public string GroupName { get; set; }
        public int TotalItem { get; set; }
        public double TotalAmount { get; set; }
        public double Discount { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// GroupIdList is a string beside the int Id, so a set of group ids travels as text in a
        /// format this type does not fix. Nothing here derives TotalItem or TotalAmount from the
        /// group's lines.
        /// </summary>
        public string GroupIdList { get; set; }
        public string IsActive { get; set; }
    }

    public class GroupItemList
    {
        public int Id { get; set; }
        public int ItemGroupId { get; set; }
        public int ItemBrandId { get; set; }
        public int Quantity { get; set; }
        public double SalePrice { get; set; }
        public double TotalAmount { get; set; }
        public string ItemName { get; set; }
        public string ColorName { get; set; }
        public string SIzeName { get; set; }
        public string WeightName { get; set; }
    }

    public class ResponseItemGroupMasterBO
    {
        public List<ItemGroupMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
