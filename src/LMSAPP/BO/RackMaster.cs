/*
 * Describes a library rack on a floor with its row count and book capacity, and inherits Common's
 * action fields. The response wraps a list with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class RackMaster : Common
    {
        #region Public Properties
        public long RackID { get; set; }
        public string RackNo { get; set; }
        public int FloorID { get; set; }
        public string FloorName { get; set; }
        /// <summary>
        /// NumberOfRows and NumberOfBooks are plain ints with no range enforced here, so zero or
        /// negative values pass through.
        /// </summary>
        public int NumberOfRows { get; set; }
        public int NumberOfBooks { get; set; }
        public bool? IsActive { get; set; }
        public string ActiveStatus { get; set; }
        public DateTime? CreatedOn { get; set; }
        public long? CreatedBy { get; set; }
        #endregion Public Properties
    }
    public class ResponseRackMaster
    {
        public List<RackMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
