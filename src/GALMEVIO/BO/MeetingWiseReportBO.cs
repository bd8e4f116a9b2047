/*
 * MeetingWiseReportBO carries a branch id, an assignee id and a dtasstring string, and
 * ResponseMeetingWiseReportBO wraps a list of them with a response code, a message and a
 * RecordCount that nothing here ties to the list's length.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class MeetingWiseReportBO
    {
        public int BranchId { get; set; }
        public int AssignToId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseMeetingWiseReportBO
    {
        public List<MeetingWiseReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
