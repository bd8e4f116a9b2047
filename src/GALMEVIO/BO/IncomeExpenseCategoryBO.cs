/*
 * Pairs an Action string with a list of category rows, and wraps a list of such holders in a
 * response with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class IncomeExpenseCategoryBO
    {
        public string Action { get; set; }
        public List<IncomeExpenseCategoryList> incomeExpenseCategoryList { get; set; }
    }

    public class ResponseIncomeExpenseCategoryBO
    {
        public List<IncomeExpenseCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class IncomeExpenseCategoryList
    {
        public int BranchId { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// IsActive and CreatedOn are strings, so their format is set by whoever fills them.
        /// </summary>
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
    }
}
