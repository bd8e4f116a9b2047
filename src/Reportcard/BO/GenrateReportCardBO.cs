/*
 * Holds class, section and branch ids, a list of school detail records, and the marks as one
 * string instead of a typed list. ResponseGenrateReportCardBO wraps a list of these with a code, a
 * message and a count.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System.Collections.Generic;
    public class GenrateReportCardBO
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int BranchId { get; set; }
        public List<SchoolDetails> schoolDetails { get; set; }
        public string MarksDetails { get; set; }
    }

    public class ResponseGenrateReportCardBO
    {
        public List<GenrateReportCardBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// Branch contact, address and registration details, all stored as strings, including
    /// BranchLogo.
    /// </summary>
    public class SchoolDetails
    {
        public string BranchName { get; set; }
        public string MobileNo1 { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public string EmailId { get; set; }
        public string WebsiteUrl { get; set; }
        public string WebURL { get; set; }
        public string RegistrationNumber { get; set; }
        public string BranchLogo { get; set; }
    }
}
