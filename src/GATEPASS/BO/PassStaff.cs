/*
 * Describes a staff member holding a gate pass: code, joining date, profile image, and Aadhar, PAN
 * and one other document, each with its own id, number and path. It also covers phone numbers, two
 * address lines, gender, country, state and city as id-and-name pairs, app access and staff
 * category. The response wraps a list of these with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GATEPASS.BO
{
    /// <summary>
    /// A gate-pass staff record with its address, documents and category. JoiningDate is
    /// dd-MM-yyyy text.
    /// </summary>
    public class PassStaff
    {
        public int PassStaffId { get; set; }
        public string PassStaffName { get; set; }
        public string PassStaffCode { get; set; }
        public string JoiningDate { get; set; }
        public string ImagePath { get; set; }
        public string ProfilePic { get; set; }
        public string AadharPath { get; set; }
        public string PanPath { get; set; }
        public string OtherDocPath { get; set; }
        /// <summary>
        /// Each document is spread over an id, a number and a stored path in separate fields, so
        /// changing a document means keeping all three in step.
        /// </summary>
        public int AadharNoId { get; set; }
        public int PanNoId { get; set; }
        public int OtherDocumentId { get; set; }
        public string AadharNo { get; set; }
        public string PanNo { get; set; }
        public string OtherDocumentName { get; set; }
        /// <summary>
        /// IsActive and HaveAppacces are int rather than bool, so callers test them against
        /// numbers.
        /// </summary>
        public int IsActive { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string EmergencyMobileNo { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        /// <summary>
        /// Lookups come as pairs: the Id field holds the key and the string beside it the display
        /// name of the same item.
        /// </summary>
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public int CountryId { get; set; }
        public string Country { get; set; }
        public int StateId { get; set; }
        public string State { get; set; }
        public int CityId { get; set; }
        public string City { get; set; }
        public int HaveAppacces { get; set; }
        public int StaffCategoryId { get; set; }
        public string StaffCategory { get; set; }
    }

    public class ResponsePassStaff
    {
        public List<PassStaff> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
