/*
 * InstructionsMasterBO holds one instruction record, and ResponseInstructionsMasterBO wraps a list
 * of them with a code, a message and RecordCount. Its fields match InstructionsBO's, with the same
 * types, except that it has no VideoList or VideoId.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class InstructionsMasterBO
    {
        public string Action { get; set; }
        public string Instructions { get; set; }
        public string FilePath { get; set; }
        public string InstructionType { get; set; }
        public int CategoryId { get; set; }
        public int MenuId { get; set; }
        public string IsActive { get; set; }
        public string CreatedBy { get; set; }
        public int InstructionsMasterId { get; set; }
        public string MenuName { get; set; }
        /// <summary>
        /// UploadDate is a string, so no date format is enforced.
        /// </summary>
        public string UploadDate { get; set; }
    }
    public class ResponseInstructionsMasterBO
    {
        public List<InstructionsMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
