/*
 * Holds a nullable StaffMasterId with a list of rows that link an incharge staff id to an under
 * staff id and a name, and wraps a list of such holders in a response with a code, a message and a
 * count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GetInchargeStaffWiseBO
    {
        public int? StaffMasterId { get; set; }
        public List<GetInchargeStaffWiseList> getInchargeStaffWiseList { get; set; }
    }

    public class ResponseGetInchargeStaffWiseBO
    {
        public List<GetInchargeStaffWiseBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class GetInchargeStaffWiseList
    {
        public int InchargeStaffId { get; set; }
        public int UnderStaffId { get; set; }
        public string StaffName { get; set; }
    }
}
