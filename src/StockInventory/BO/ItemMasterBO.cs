/*
 * Carries item master data. ItemMasterBO combines an Action string and the creating user with
 * common-master code and value fields, a single record of receipt, bill date, student, father
 * name, quantity and balance, and a list of ItemMasterList rows. ResponseItemMasterBO returns a
 * list of these objects with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class ItemMasterBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public int CommonBranchId { get; set; }
        public string CommonMasterCode { get; set; }
        public string CommonMasterValueCode { get; set; }
        public string CommonMasterValueName { get; set; }
        public int ItemId { get; set; }
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int Receipt { get; set; }
        public string BillDate { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Balance is a string while Quantity and Receipt are ints, so callers must parse it before
        /// using it as a number.
        /// </summary>
        public string Balance { get; set; }
        public List<ItemMasterList> ItemMasterList { get; set; }
    }

    public class ItemMasterList
    {
        public int ItemMasterId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string ItemName { get; set; }
        public string ItemCode { get; set; }
        public string IsActive { get; set; }
    }

    public class ResponseItemMasterBO
    {
        public List<ItemMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
