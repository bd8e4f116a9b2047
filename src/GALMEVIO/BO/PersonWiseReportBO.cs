/*
 * PersonWiseReportBO carries a branch id, an AssignTo id and a dtasstring string, and
 * ResponsePersonWiseReportBO wraps a list of them with a response code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class PersonWiseReportBO
    {
        public int BranchId { get; set; }
        public int AssignTo { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponsePersonWiseReportBO
    {
        public List<PersonWiseReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
