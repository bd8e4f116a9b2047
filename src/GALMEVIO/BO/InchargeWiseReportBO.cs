/*
 * Carries branch and incharge ids with a dtasstring text field, and wraps a list of such holders
 * in a response with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class InchargeWiseReportBO
    {
        public int BranchId { get; set; }
        public int InchargeId { get; set; }
        public string dtasstring { get; set; }
        public int StaffInchargeId { get; set; }
        /// <summary>
        /// StaffId and CreatedBy are strings here, while the other ids are ints, so comparing them
        /// with int ids needs a conversion.
        /// </summary>
        public string StaffId { get; set; }
        public string CreatedBy { get; set; }
    }

    public class ResponseInchargeWiseReportBO
    {
        public List<InchargeWiseReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
