/*
 * Holds one reminder record and a wrapper that returns a list of them with a response code,
 * message and record count; every member is a plain settable property with no checks.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class ReminderBO
    {
        public int Id { get; set; }
        /// <summary>
        /// IsActive is an int, not a bool, so any integer fits; an unset object reads 0.
        /// </summary>
        public int IsActive { get; set; }
        public string ReminderMessage { get; set; }
        public string ReminderDate { get; set; }
        public int AlretBeforeday { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string Action { get; set; }
        public string Uploaddate { get; set; }
    }

    public class ResponseReminderBO
    {
        public List<ReminderBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
