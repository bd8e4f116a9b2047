/*
 * SectionMasterBO pairs an Action with a list of SectionMasterList rows, and
 * ResponseSectionMasterBO returns a list of those bundles with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SectionMasterBO
    {
        public string Action { get; set; }
        public List<SectionMasterList> sectionMasterList { get; set; }
    }
    public class SectionMasterList
    {
        public int SectionMasterId { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        /// <summary>
        /// IsActive is a string. The branch and school names travel beside their ids, and nothing
        /// here keeps them in step with those ids.
        /// </summary>
        public string IsActive { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int SchoolId { get; set; }
        public string SchoolName { get; set; }
    }
    public class ResponseSectionMasterBO
    {
        public List<SectionMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
