/*
 * BSStationaryListBO carries a branch id, string date bounds and a dtasstring text field, with two
 * lists: one of transaction rows and one of categories. ResponseIncomeExpenseLedgerBO wraps a list
 * of these holders with a code, a message and a count. Transaction rows link to categories only by
 * a matching CategoryId.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class BSStationaryListBO
    {
        public int BranchId { get; set; }
        public string Todate { get; set; }
        public string Fromdate { get; set; }
        public List<BSStationaryList> BSStationaryList { get; set; }
        public List<CategoryList> CategoryList { get; set; }
        public string dtasstring { get; set; }
    }

    public class BSStationaryList
    {
        public string CategoryName { get; set; }
        public string HeadName { get; set; }
        public string TransactionDate { get; set; }
        public string Narration { get; set; }
        public int CategoryId { get; set; }
        public int TransactionId { get; set; }
        /// <summary>
        /// Amount is a whole int, and TransactionDate is a string, so sorting by date compares text
        /// unless the value is parsed first.
        /// </summary>
        public int Amount { get; set; }
        public string BranchName { get; set; }
    }

    public class CategoryList
    {
        public int BranchId { get; set; }
        public string CategoryName { get; set; }
        public int CategoryId { get; set; }
    }

    public class ResponseIncomeExpenseLedgerBO
    {
        public List<BSStationaryListBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
