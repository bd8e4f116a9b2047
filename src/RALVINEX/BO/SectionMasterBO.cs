/*
 * Section lookup shapes: SectionMaster pairs a section id and name with its class id, and
 * ResponseSectionMaster wraps a list of sections with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class SectionMaster
    {
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
    }
    public class ResponseSectionMaster
    {
        public List<SectionMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
