/*
 * Holds a hostel block's details for a branch and school, with a response envelope that returns a
 * list of blocks, a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    public class BlockMasterBO
    {
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// BlockId is nullable, so it can be left as null, while the other ids fall back to 0 when
        /// not set.
        /// </summary>
        public int? BlockId { get; set; }
        public int CreatedBy { get; set; }
        public string BlockName { get; set; }
        public int IsActive { get; set; }
        public string UploadDate { get; set; }
        public string Action { get; set; }
        public string BlockCode { get; set; }
        public string BlockLocation { get; set; }
        public string BlockDescription { get; set; }
    }
    public class ResponseBlockMasterBO
    {
        public List<BlockMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
