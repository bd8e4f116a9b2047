/*
 * Flat request and response shapes that tie a branch, a current class and a fee group, plus an
 * opaque dtasstring. ResponseFeeGroupDetailBO wraps a list of the same objects with a code, a
 * message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeGroupDetailBO
    {
        public int BranchId { get; set; }
        public int CurrentClassId { get; set; }
        public int FeeGroupId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseFeeGroupDetailBO
    {
        public List<FeeGroupDetailBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
