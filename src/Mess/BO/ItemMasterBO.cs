/*
 * Describes a mess item with its category, unit, minimum value, branch and active text. The
 * response holds a list, code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class ItemMasterBO
    {
        public string Action { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// CategoryIdList holds several category ids in one string, beside the single int
        /// CategoryId.
        /// </summary>
        public string CategoryIdList { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// MinValue is text, so any numeric comparison needs parsing first.
        /// </summary>
        public string MinValue { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string UploadDate { get; set; }
    }
    public class ResponseItemMasterBO
    {
        public List<ItemMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
