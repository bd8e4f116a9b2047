/*
 * Vendor records and their documents. VendorMasterBO carries a creator, a list of VendorList rows
 * with contact, address and registration details, and a list of MessDocumentList rows. A document
 * points to a vendor only through VendorId, which matches a VendorList Id by value, and nothing
 * here links them. VendorList is also the row type of SaveVendorMasterBO.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class VendorMasterBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public List<VendorList> VendorList { get; set; }
        public List<MessDocumentList> MessDocumentList { get; set; }
    }
    public class VendorList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string VendorName { get; set; }
        public string OwnerName { get; set; }
        public string MobileNo { get; set; }
        public string ProfilePic { get; set; }
        public string OtherContactNo { get; set; }
        /// <summary>
        /// State and City are codes as text, with their display names in StateName and CityName.
        /// </summary>
        public string State { get; set; }
        public string StateName { get; set; }
        public string City { get; set; }
        public string CityName { get; set; }
        public string Address { get; set; }
        public string GSTNo { get; set; }
        public string PanNo { get; set; }
        public string RegistrationNo { get; set; }
        public string WebSite { get; set; }
        public string MailId { get; set; }
        public string OtherDetails { get; set; }
        /// <summary>
        /// IsActive is text, not a bool.
        /// </summary>
        public string IsActive { get; set; }
    }
    public class MessDocumentList
    {
        public int VendorId { get; set; }
        public int DocId { get; set; }
        public string DocName { get; set; }
        /// <summary>
        /// DocPath is text and is not checked here as a path.
        /// </summary>
        public string DocPath { get; set; }
    }
    public class ResponseVendorMasterBO
    {
        public List<VendorMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
