/*
 * ShareCustomCardDesignHistoyBO records one share of a custom card design: its card, design,
 * profile and access ids, its images, and the name, designation and institution shown.
 * ResponseShareCustomCardDesignHistoyBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ShareCustomCardDesignHistoyBO
    {
        public string Action { get; set; }
        public int DesignShareId { get; set; }
        public int CustomCardId { get; set; }
        public int DesignId { get; set; }
        public string MergedImage { get; set; }
        public int ProfileId { get; set; }
        public string ImageType { get; set; }
        public int AppAccessId { get; set; }
        public string CreatedBy { get; set; }
        public string DesignImage { get; set; }
        /// <summary>
        /// Sharetime and CardDesignLanguge are strings, so no time format or language value is
        /// checked here.
        /// </summary>
        public string Sharetime { get; set; }
        public string CardDesignLanguge { get; set; }
        /// <summary>
        /// FormIndex is a string, not an int.
        /// </summary>
        public string FormIndex { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string Institution { get; set; }
        public string PhotoPath { get; set; }
        public int IsActive { get; set; }
        public string IpAddress { get; set; }
    }
    public class ResponseShareCustomCardDesignHistoyBO
    {
        public List<ShareCustomCardDesignHistoyBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
