/*
 * Request and reply shapes for template records. TemplateMasterBO sends an Action with a list of
 * TemplateMasterList rows, and ResponseTemplateMasterBO returns such objects with a code, message
 * and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class TemplateMasterBO
    {
        public string Action { get; set; }
        public List<TemplateMasterList> templateMasterList { get; set; }
    }
    public class ResponseTemplateMasterBO
    {
        public List<TemplateMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class TemplateMasterList
    {
     public int TemplateMasterId { get; set; }
        public string TemplateName { get; set; }
        /// <summary>
        /// IsActive is text here, not a number.
        /// </summary>
        public string IsActive { get; set; }
        public int BranchId { get; set; }
        public string SchoolName { get; set; }
        public string BranchName { get; set; }

        public int SchoolId { get; set; }
    }
}
