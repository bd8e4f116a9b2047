/*
 * Pairs an Action string with a list of fine setting rows, and wraps a list of such holders in a
 * response with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FineSettingBO
    {
        public string Action { get; set; }
        public List<FineSettingList> fineSettingList { get; set; }
    }

    public class ResponseFineSettingBO
    {
        public List<FineSettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FineSettingList
    {
        public int BranchId { get; set; }
        public int FineSettingId { get; set; }
        /// <summary>
        /// FineMode, ApplyFor and IsActive are plain strings, so their allowed values are fixed by
        /// the code that sets them.
        /// </summary>
        public string FineMode { get; set; }
        public string ApplyFor { get; set; }
        public int CreatedBy { get; set; }
        public string IsActive { get; set; }
        public string CreatedOn { get; set; }
    }
}
