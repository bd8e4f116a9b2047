/*
 * Plain data carriers for kitchen stock. KitchenMasterBO carries one date and the creating user,
 * with a list of per-item KitchenStockList rows. KitchenMasterGetBO is a flat record that holds
 * both filter fields (branch, mess, category list, date range) and one result row with names and
 * stock figures. Each has a Response wrapper with a list, a code, a message and a count. The types
 * hold no logic, so nothing here checks values, parses dates or relates StockIn to StockOut.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class KitchenMasterBO
    {
        public string Action { get; set; }
        /// <summary>
        /// The date is kept as text, and this type enforces no format on it.
        /// </summary>
        public string OnDate { get; set; }
        public int CreatedBy { get; set; }
        public List<KitchenStockList> KitchenStockList { get; set; }
    }
    /// <summary>
    /// One stock line per branch, mess, category, item and unit; the quantities are doubles, so
    /// fractional amounts are kept.
    /// </summary>
    public class KitchenStockList
    {
        public int BranchId { get; set; }
        public int MessId { get; set; }
        public int CategoryId { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public double StockIn { get; set; }
        public double StockOut { get; set; }
    }
    public class ResponseKitchenMasterBO
    {
        /// <summary>
        /// RecordCount is set apart from this list, so the two need not match unless the code that
        /// fills them makes them.
        /// </summary>
        public List<KitchenMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class KitchenMasterGetBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        /// <summary>
        /// CategoryIdList is one string, unlike the single CategoryId below, and nothing here sets
        /// how it is split.
        /// </summary>
        public string CategoryIdList { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string IssueDate { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public double StockIn { get; set; }
        public double StockOut { get; set; }
    }
    public class ResponseKitchenMasterGetBO
    {
        public List<KitchenMasterGetBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
