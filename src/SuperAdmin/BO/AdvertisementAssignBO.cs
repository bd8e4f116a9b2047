/*
 * Describes assigning an advertisement to schools and branches. AdvertisementAssignBO carries an
 * Action string, the assignment id, a SchoolIds string beside a single SchoolId, the
 * advertisement, branch and app access ids as strings, display fields and a list of
 * SchoolMasterList entries. ResponseAdvertisementAssignBO returns a list of these objects with a
 * code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AdvertisementAssignBO
    {
        public string Action { get; set; }
        public int AdvAssignId { get; set; }
        /// <summary>
        /// SchoolIds is one string for many schools, so its separator and format are set outside
        /// this type.
        /// </summary>
        public string SchoolIds { get; set; }
        public string AdvId { get; set; }
        public string BranchId { get; set; }
        public string AppAccessId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string SchoolId { get; set; }
        public string BranchName { get; set; }
        public string CompanyName { get; set; }
        public string AdvImage { get; set; }
        public string IpAddress { get; set; }
        public string CreatedOn { get; set; }
        public string AdvWebUrl { get; set; }
        public List<SchoolMasterList> schoolMasterList { get; set; }
    }
    public class SchoolMasterList
    {
        public int CompanyMasterId { get; set; }
        public string CompanyName { get; set; }
        public string CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// IsAssigned is an int flag for each school, while IsActive on the same entry is a string.
        /// </summary>
        public int IsAssigned { get; set; }
        public string CompanyCode { get; set; }
        public string MobileNo { get; set; }
        public string AdminImage { get; set; }
        public string CompanyLogo { get; set; }
        public string Location { get; set; }
        public string PermanentAddress { get; set; }
        public string IsActive { get; set; }
        public string AppAccessDisplayName { get; set; }
        public string LoginStatus { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SchoolImg { get; set; }
        public string Description { get; set; }
    }
    public class ResponseAdvertisementAssignBO
    {
        public List<AdvertisementAssignBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
