/*
 * One dashboard row per branch, mess and slot, giving present and total counts for students and
 * staff; ResponseMessDashboardBO wraps a list of these with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MessDashboardBO
    {
        public int BranchId { get; set; }
        public int MessId { get; set; }
        /// <summary>
        /// TotalPresent and PresentStaff are stored counts, and nothing here ties them to
        /// TotalStudent or TotalStaff.
        /// </summary>
        public int TotalPresent { get; set; }
        public int PresentStaff { get; set; }
        public string SlotName { get; set; }
        public int TotalStudent { get; set; }
        public int TotalStaff { get; set; }
    }
    public class ResponseMessDashboardBO
    {
        public List<MessDashboardBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
