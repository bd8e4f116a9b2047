/*
 * Two property-only classes: GreetingsCustomCardBO carries one custom card's values, and
 * ResponseGreetingsCustomCardBO returns a list of them with a code, a message and a count. Nothing
 * ties RecordCount to the list's length.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class GreetingsCustomCardBO
    {
        public string Action { get; set; }
        public int CustomCardId { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public string CustomCardName { get; set; }
        public string CustomCardImage { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Both timestamps are plain strings, so nothing here parses them or checks their format.
        /// </summary>
        public string CreatedOn { get; set; }
        public string UpdatedOn { get; set; }
        public string IpAddress { get; set; }
        public int DesignCount { get; set; }
    }
    public class ResponseGreetingsCustomCardBO
    {
        public List<GreetingsCustomCardBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
