/*
 * GetBranchDetailsBO takes nullable filter ids and string date bounds and holds a list of result
 * rows. ResponseGetBranchDetailsBO wraps a list of these holders with a code, a message and a
 * count. The row type combines branch fields with lesson fields in one class.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GetBranchDetailsBO
    {
        /// <summary>
        /// The filter ids are nullable, so an unset filter is null, which stays distinct from an id
        /// of 0.
        /// </summary>
        public int? BranchId { get; set; }
        public List<GetBranchDetailsList> getBranchDetailsList { get; set; }
        /// <summary>
        /// Fromdate and Todate are strings, and nothing here checks their format or that Fromdate
        /// comes before Todate.
        /// </summary>
        public string Fromdate { get; set; }
        public string Todate { get; set; }
        public int? TeacherId { get; set; }
        public int? SubjectId { get; set; }
        public int? SectionId { get; set; }
        public int? ClassId { get; set; }
    }

    public class ResponseGetBranchDetailsBO
    {
        public List<GetBranchDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class GetBranchDetailsList
    {
        /// <summary>
        /// Every int in the row is non-nullable, so an unset id reads as 0 rather than null.
        /// </summary>
        public int BranchMasterId { get; set; }
        public string BranchName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string BranchLogo { get; set; }
        public string AffiliationNo { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string DisplayBranchName { get; set; }
        public string Session { get; set; }
        public string Date { get; set; }
        public int LessonMasterId { get; set; }
        public int Id { get; set; }
        public int TeacherId { get; set; }
        public string Description { get; set; }
        public string Remarks { get; set; }
        public string ChapterName { get; set; }
    }
}
