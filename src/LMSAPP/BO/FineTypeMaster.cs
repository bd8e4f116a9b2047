/*
 * Describes a library fine rule with type, charge type, charge text, amount and days, scoped to a
 * branch and school, and inherits Common's action fields. The response wraps a list with a code,
 * message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class FineTypeMaster : Common
    {
        #region Public Properties
        public long FineID { get; set; }
        /// <summary>
        /// FineType is a long id with its text in FineTypeName, and Charge is text kept beside the
        /// decimal Amount.
        /// </summary>
        public long FineType { get; set; }
        public string FineTypeName { get; set; }
        public string ChargeType { get; set; }
        public string Charge { get; set; }
        public decimal Amount { get; set; }
        public int Days { get; set; }
        public long BranchId { get; set; }
        public long Schoolid { get; set; }
        public bool? IsActive { get; set; }
        public string ActiveStatus { get; set; }
        public long? CreatedBy { get; set; }
        #endregion Public Properties
    }
    public class ResponseFineTypeMaster
    {
        public List<FineTypeMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
