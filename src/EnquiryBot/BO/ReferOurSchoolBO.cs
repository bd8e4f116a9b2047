/*
 * A promotion row with title, brochure, photo and contact fields, plus a response wrapper around a
 * list of such rows whose list is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for the "refer our school" promotions.
    /// </summary>
    public class ReferOurSchoolBO
    {
        public string Action { get; set; }
        public int SchoolReferId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// The property is spelled Tittle, and default Json.NET output uses that spelling as
        /// declared.
        /// </summary>
        public string Tittle { get; set; }
        public string Brochure { get; set; }
        public string Description { get; set; }
        public string Photo { get; set; }
        public string WebsiteUrl { get; set; }
        public string EmailId { get; set; }
        public string MobileNo1 { get; set; }
        /// <summary>
        /// IsActive is an int flag, not a bool.
        /// </summary>
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
    }

    public class ResponseReferOurSchoolBO
    {
        public List<ReferOurSchoolBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
