/*
 * Pairs an Action string with a list of head rows, each linked to a category only through its
 * CategoryId, and wraps a list of such holders in a response with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class IncomeExpenseHeadBO
    {
        public string Action { get; set; }
        public List<IncomeExpenseHeadList> incomeExpenseHeadList { get; set; }
    }

    public class ResponseIncomeExpenseHeadBO
    {
        public List<IncomeExpenseHeadBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class IncomeExpenseHeadList
    {
        public int BranchId { get; set; }
        /// <summary>
        /// ModeId is a plain int with no values defined here, so an unset one reads as 0.
        /// </summary>
        public int ModeId { get; set; }
        public int CategoryId { get; set; }
        public int HeadId { get; set; }
        public string HeadName { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
    }
}
