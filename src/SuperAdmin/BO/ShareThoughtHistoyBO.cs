/*
 * ShareThoughtHistoyBO records one share of a thought image, with a festival image, an upload date
 * and the name, designation, institution and photo shown. ResponseShareThoughtHistoyBO returns a
 * list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ShareThoughtHistoyBO
    {
        public string Action { get; set; }
        public int ShareId { get; set; }
        /// <summary>
        /// ThoughtId is a string here, while NotificationThoughtBO.ThoughtId is an int, so matching
        /// the two needs a conversion.
        /// </summary>
        public string ThoughtId { get; set; }
        public string Id { get; set; }
        public string ProfileId { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string AppAccessId { get; set; }
        public string ThoughtImage { get; set; }
        public string ShareTime { get; set; }
        public string FestivalImage { get; set; }
        public string IpAddress { get; set; }
        public string UploadDate { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string Institution { get; set; }
        public string PhotoPath { get; set; }
    }
    public class ResponseShareThoughtHistoyBO
    {
        public List<ShareThoughtHistoyBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
