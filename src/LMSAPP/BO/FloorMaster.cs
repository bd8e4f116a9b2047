/*
 * Describes a library floor by id, name, description and nullable active flag, and inherits
 * Common's action fields. The response wraps a list with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class FloorMaster : Common
    {
        #region Public Properties
        public int FloorID { get; set; }
        public string FloorName { get; set; }
        public string FloorDesc { get; set; }
        public bool? IsActive { get; set; }
        #endregion Public Properties
    }
    public class ResponseFloorMaster
    {
        public List<FloorMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
