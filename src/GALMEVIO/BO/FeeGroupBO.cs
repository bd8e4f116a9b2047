/*
 * Data holders for fee-group records. FeeGroupBO carries an Action, a branch and an opaque
 * dtasstring, and returns rows in feeGroupList. The same class is the item type of
 * ResponseFeeGroupBO.responseObject.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeGroupBO
    {
        public string Action { get; set; }
        public List<FeeGroupList> feeGroupList { get; set; }
        /// <summary>
        /// A string here, but BranchId on FeeGroupList is an int, so filtering rows by it needs a
        /// conversion.
        /// </summary>
        public string BranchId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseFeeGroupBO
    {
        public List<FeeGroupBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FeeGroupList
    {
        public int BranchId { get; set; }
        public int FeeGroupId { get; set; }
        public string FeeGroup { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// IsActive and CreatedOn are strings, so their values are not checked or parsed here.
        /// </summary>
        public string IsActive { get; set; }
        public string CreatedOn { get; set; }
    }
}
