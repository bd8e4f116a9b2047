/*
 * Data shapes for a school branch record: contact, address, numbering sequences, plan, app flags,
 * director and principal details and login fields. BranchMaster can also carry a list of sessions
 * and a list of BranchList rows, so one object can hold a branch together with related rows.
 * BranchList repeats most of BranchMaster's fields but is a separate class, and nothing copies
 * values between the two. ResponseBranchMaster wraps a list of BranchMaster objects with a code,
 * message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    /// <summary>
    /// The ids and the names for city, state, country and affiliation sit side by side, and nothing
    /// here checks that each pair matches.
    /// </summary>
    public class BranchMaster
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// InsertedUserID exists only on BranchMaster, not on BranchList.
        /// </summary>
        public int InsertedUserID { get; set; }
        public string BranchName { get; set; }
        public string BranchCode { get; set; }
        public int CityId { get; set; }
        public string CityName { get; set; }
        public int StateId { get; set; }
        public string StateName { get; set; }
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public int AffilatedById { get; set; }
        public string EmailId { get; set; }
        public string WebsiteUrl { get; set; }
        public string BranchLogo { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string LandlineNo { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// IsActive and IsDefaultBranch are ints, not bools, so the type itself does not limit them
        /// to 0 and 1.
        /// </summary>
        public int IsDefaultBranch { get; set; }
        public string RegistrationNumber { get; set; }
        /// <summary>
        /// The three numbering sequences are strings and this type does not parse them.
        /// </summary>
        public string ReceiptNumberSequence { get; set; }
        public string AdmissionNumberSequence { get; set; }
        /// <summary>
        /// The bool flags here and below default to false when they are not set, which cannot be
        /// told apart from a false that was set on purpose.
        /// </summary>
        public bool SameTimeExamResult { get; set; }
        public string WebURL { get; set; }
        public string RegistrationNumberSequence { get; set; }
        public string DirectorName { get; set; }
        public string DirectorContact { get; set; }
        public string PrincipalName { get; set; }
        public string PrincipalContact { get; set; }
        public string ReferredBy { get; set; }
        /// <summary>
        /// ProjectStartdate and MobileAppStartDate are strings, so no date format is enforced here.
        /// </summary>
        public string ProjectStartdate { get; set; }
        public string ClientType { get; set; }
        public string ClientTypeName { get; set; }
        public int PlanId { get; set; }
        public string PlanName { get; set; }
        public bool MobileAppStatus { get; set; }
        public bool MobileAppSMSStatus { get; set; }
        public bool ERPSMSStatus { get; set; }
        public string MobileAppStartDate { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// Each SessionList entry wraps one Session string. The list sits alongside the single
        /// Session property above, and nothing here links the two.
        /// </summary>
        public List<SessionList> SessionList { get; set; }
        /// <summary>
        /// A BranchMaster can hold BranchList rows, which have no list properties of their own, so
        /// the nesting goes only one level deep.
        /// </summary>
        public List<BranchList> BranchList { get; set; }
        /// <summary>
        /// DisplayBranchName, AppId, SchoolName and StaffId exist only on BranchMaster, and
        /// BranchList has no counterpart for them.
        /// </summary>
        public string DisplayBranchName { get; set; }
        public string AppId { get; set; }
        public string SchoolName { get; set; }
        public int StaffId { get; set; }
    }
    /// <summary>
    /// BranchList mirrors BranchMaster's scalar fields except Action, InsertedUserID,
    /// DisplayBranchName, AppId, SchoolName and StaffId. A field added to one class must be added
    /// to the other by hand if both should carry it.
    /// </summary>
    public class BranchList
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string Session { get; set; }
        public string BranchCode { get; set; }
        public int CityId { get; set; }
        public string CityName { get; set; }
        public int StateId { get; set; }
        public string StateName { get; set; }
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public int AffilatedById { get; set; }
        public string EmailId { get; set; }
        public string WebsiteUrl { get; set; }
        public string BranchLogo { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string LandlineNo { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public int IsActive { get; set; }
        public int IsDefaultBranch { get; set; }
        public string RegistrationNumber { get; set; }
        public string ReceiptNumberSequence { get; set; }
        public string AdmissionNumberSequence { get; set; }
        public bool SameTimeExamResult { get; set; }
        public string WebURL { get; set; }
        public string RegistrationNumberSequence { get; set; }
        public string DirectorName { get; set; }
        public string DirectorContact { get; set; }
        public string PrincipalName { get; set; }
        public string PrincipalContact { get; set; }
        public string ReferredBy { get; set; }
        public string ProjectStartdate { get; set; }
        public string ClientType { get; set; }
        public string ClientTypeName { get; set; }
        public int PlanId { get; set; }
        public string PlanName { get; set; }
        public bool MobileAppStatus { get; set; }
        public bool MobileAppSMSStatus { get; set; }
        public bool ERPSMSStatus { get; set; }
        public string MobileAppStartDate { get; set; }
        /// <summary>
        /// SchoolId comes near the end here but near the top in BranchMaster. Property order has no
        /// effect on assignment.
        /// </summary>
        public int SchoolId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
    public class SessionList
    {
        public string Session { get; set; }
    }
    /// <summary>
    /// RecordCount is independent of responseObject and must be set by whoever builds the response.
    /// </summary>
    public class ResponseBranchMaster
    {
        public List<BranchMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
