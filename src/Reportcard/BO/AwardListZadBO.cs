/*
 * Data types for an award list: AwardListZadBO pairs branch, class and section ids with lists of
 * student rows and branch details, and ResponseAwardListBO wraps a list of them with a code, a
 * message and a count.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System.Collections.Generic;
    public class AwardListZadBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public List<StudentList> AllStudentList { get; set; }
        public List<BranchList> BranchDetails { get; set; }
    }
    public class ResponseAwardListBO
    {
        public List<AwardListZadBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is set independently of how many items responseObject holds.
        /// </summary>
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// One student line of the list, carrying names rather than ids for class and section.
    /// </summary>
    public class StudentList
    {
        public string StudentName { get; set; }
        public string SectionName { get; set; }
        public string ClassMasterName { get; set; }
        /// <summary>
        /// RollNo is an int here, unlike the string roll numbers in other row types, so values
        /// copied across need parsing.
        /// </summary>
        public int RollNo { get; set; }
    }
    /// <summary>
    /// Branch header fields, all held as strings.
    /// </summary>
    public class BranchList
    {
        public string BranchName { get; set; }
        public string AddressLine1 { get; set; }
        public string MobileNo1 { get; set; }
        public string BranchLogo { get; set; }
    }
}
