/*
 * Carries a stock report for one branch. ReportBO holds the BranchId and a list of StockList rows,
 * and ResponseReportBO returns a list of ReportBO objects with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class ReportBO
    {
        public int BranchId { get; set; }
        public List<StockList> StockList { get; set; }
    }

    public class StockList
    {
        public int ItemBrandMasterId { get; set; }
        public int ItemMasterId { get; set; }
        public string ItemName { get; set; }
        public string Brand { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
        public string Weight { get; set; }
        /// <summary>
        /// TotalItem, TotalSaleItem and CurrentStock are strings, so any arithmetic on them needs
        /// parsing first.
        /// </summary>
        public string TotalItem { get; set; }
        public string TotalSaleItem { get; set; }
        public string CurrentStock { get; set; }
    }

    public class ResponseReportBO
    {
        public List<ReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
