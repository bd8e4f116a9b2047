/*
 * A referral code record for a school branch, with a hashtag, active flag and audit fields, plus a
 * response wrapper.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class GreetingReferralCodeBO
    {
        public string Action { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// The Reffer spelling is used in the property names, and any code that maps by name must
        /// use the same spelling.
        /// </summary>
        public int RefferBranchId { get; set; }
        public int RefferId { get; set; }
        public string RefferCode { get; set; }
        public string HashTag { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// CreatedOn and UpdatedOn are strings, so no date format is enforced here.
        /// </summary>
        public string CreatedOn { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
    }
    public class ResponseGreetingReferralCodeBO
    {
        public List<GreetingReferralCodeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
