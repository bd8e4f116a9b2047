/*
 * Bulk save request for stock items. The outer record gives a branch, an active flag and a
 * creator. Each ItemList entry gives its own branch, category, name, minimum value and unit.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class SaveItemMasterBO
    {
        public string Action { get; set; }
        public List<ItemList> ItemList { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
    public class ItemList
    {
        /// <summary>
        /// This per-item BranchId can differ from the outer one, and nothing here keeps them equal.
        /// </summary>
        public int BranchId { get; set; }
        public int CategoryId { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// MinValue is text, unlike the numeric stock fields elsewhere, so it is not checked as a
        /// number.
        /// </summary>
        public string MinValue { get; set; }
        public int UnitId { get; set; }
    }
    public class ResponseSaveItemMasterBO
    {
        public List<SaveItemMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
