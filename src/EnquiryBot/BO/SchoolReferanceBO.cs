/*
 * A referral row for a prospective student, recording contact details, current school, status,
 * offer applicability and the referral and admission dates, together with audit fields and a
 * response wrapper around a list of rows.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Request and row carrier for referrals of prospective students.
    /// </summary>
    public class SchoolReferanceBO
    {
        public string Action { get; set; }
        public int ReferId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string Name { get; set; }
        public string MobileNo { get; set; }
        public string Address { get; set; }
        public string CurrentSchool { get; set; }
        /// <summary>
        /// AppAccessId is an int here, while some Advertisements BOs hold it as a long.
        /// </summary>
        public int AppAccessId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// ReferStatus and OfferApplicable are free strings; no allowed values are defined here.
        /// </summary>
        public string ReferStatus { get; set; }
        public string OfferApplicable { get; set; }
        /// <summary>
        /// ReferDate and AdmissionDate are strings, so no order between them is enforced.
        /// </summary>
        public string ReferDate { get; set; }
        public string AdmissionDate { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public string IpAddress { get; set; }
    }

    public class ResponseSchoolReferanceBO
    {
        public List<SchoolReferanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is assigned separately and is not derived from the list's Count.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
