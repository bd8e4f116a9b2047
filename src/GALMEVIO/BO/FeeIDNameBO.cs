/*
 * Defines data holders with no logic. FeeIDNameBO carries branch, student and school ids plus two
 * nested lists of id/name pairs. ResponseFeeIDNameBO wraps a list of FeeIDNameBO with a code, a
 * message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeIDNameBO
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Neither list has an initializer, so both stay null until assigned, and calling Add on
        /// one first throws NullReferenceException.
        /// </summary>
        public List<FeeIDNameList> FeeIDNameListObject { get; set; }
        public int SchoolId { get; set; }
        public List<FeeAssignNameList> FeeAssignNameList { get; set; }
    }

    public class ResponseFeeIDNameBO
    {
        public List<FeeIDNameBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is a separate int that defaults to 0 and is not tied to
        /// responseObject.Count, so whoever fills the response must set it.
        /// </summary>
        public int RecordCount { get; set; }
    }

    public class FeeIDNameList
    {
        public int FeeId { get; set; }
        public string FeeName { get; set; }
    }

    public class FeeAssignNameList
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
    }
}
