/*
 * Describes one social media page link of a branch, carrying both its own UrlId and the DetailId
 * also found on SchoolSocialMediaDetailBO, and ResponseSchoolSocialMediaPageBO returns a list of
 * these with a code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for social media page links.
    /// </summary>
    public class SchoolSocialMediaPageBO
    {
        public string Action { get; set; }
        public int UrlId { get; set; }
        public int DetailId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string PageUrl { get; set; }
        public string Name { get; set; }
        public string MediaIcon { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Created and updated times are plain strings, so their format is whatever the caller or
        /// data source puts in; nothing parses them here.
        /// </summary>
        public string CreatedOn { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string IpAddress { get; set; }
    }

    public class ResponseSchoolSocialMediaPageBO
    {
        public List<SchoolSocialMediaPageBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
