/*
 * Holds report filters in two forms, int ids and their string counterparts, plus dtasstring and
 * dtasstring1 text fields. A response wraps a list of such holders with a code, a message and a
 * count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class HeadWisePendingBO
    {
        public int BranchId { get; set; }
        public int TillMonth { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string dtasstring { get; set; }
        public int StatusId { get; set; }
        public int QuarterId { get; set; }
        /// <summary>
        /// These string fields are separate properties from the int filters above, so setting one
        /// does not update the other, and both must be filled wherever both are read.
        /// </summary>
        public string BranchIdString { get; set; }
        public string TillMonthString { get; set; }
        public string ClassIdString { get; set; }
        public string SectionIdString { get; set; }
        public string FeeStructureselectedValues { get; set; }
        public string dtasstring1 { get; set; }
    }

    public class ResponseHeadWisePendingBO
    {
        public List<HeadWisePendingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
