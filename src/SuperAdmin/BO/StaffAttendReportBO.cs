/*
 * StaffAttendBO carries a branch id, a Month int with no range check and a dtasstring text value,
 * and ResponseStaffAttendReportBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class StaffAttendBO
    {
        public int BranchId { get; set; }
        public int Month { get; set; }
        public string dtasstring { get; set; }
    }
    public class ResponseStaffAttendReportBO
    {
        public List<StaffAttendBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
