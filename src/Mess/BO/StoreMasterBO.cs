/*
 * A flat store stock record that holds both filter values and one result row. The filters are
 * branch, mess, category list and date range. The result gives category, item, unit, minimum
 * value, and stock in and out, each id paired with its name. ResponseStoreMasterBO wraps a list of
 * these with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class StoreMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// CategoryIdList is a single string beside the single CategoryId, and nothing here sets
        /// how it is split.
        /// </summary>
        public string CategoryIdList { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// MinValue is text while StockIn and StockOut are doubles, so comparing them needs a
        /// conversion.
        /// </summary>
        public string MinValue { get; set; }
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public double StockIn { get; set; }
        public double StockOut { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string IsActive { get; set; }
        public string UpdateDate { get; set; }
    }
    public class ResponseStoreMasterBO
    {
        public List<StoreMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
