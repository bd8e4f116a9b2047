/*
 * ShareWishesHistoryBO holds one shared framed image with its member and branch ids, and
 * ResponseShareWishesHistoryBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ShareWishesHistoryBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int MemberId { get; set; }
        public int CreatedBy { get; set; }
        public int Id { get; set; }
        public int IsActive { get; set; }
        public string FramedImage { get; set; }
        /// <summary>
        /// TotalCount is a string, so it must be parsed before any arithmetic.
        /// </summary>
        public string TotalCount { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseShareWishesHistoryBO
    {
        public List<ShareWishesHistoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
