/*
 * Carries branch, FeegroupId and QuaterId ids with a dtasstring text field, and wraps a list of
 * these in a response with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GenerateExcelBO
    {
        public int BranchId { get; set; }
        public int FeegroupId { get; set; }
        public int QuaterId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseGenerateExcelBO
    {
        public List<GenerateExcelBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
