/*
 * Groups the data for class ranking and result analysis. SaveRankBO holds class, branch, section
 * and term selectors plus five lists: RankList rows of decimal marks, percentage and attendance
 * per student; StudentRankList rows of display text, including class and section ranks;
 * StudentSubjectTotalList rows of per-subject marks; SchoolMasterList rows of branch contact,
 * affiliation and logo details; and SubjectTotalList rows with per-subject columns named Above90
 * to below33. ResponseSaveRankBO wraps a list of SaveRankBO with a code, a message and a count.
 * Marks are decimals in RankList and StudentSubjectTotalList but strings in StudentRankList, so
 * moving data between them needs formatting or parsing.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class SaveRankBO
    {
        public List<RankList> RankList { get; set; }
        public int ClassId { get; set; }
        public List<StudentRankList> StudentRankList { get; set; }
        public List<StudentSubjectTotalList> StudentSubjectTotalList { get; set; }
        /// <summary>
        /// BranchId and SectionId are strings here while ClassId is an int, so an unset BranchId is
        /// null rather than 0.
        /// </summary>
        public string BranchId { get; set; }
        public string SectionId { get; set; }
        public string Term { get; set; }
        public List<SchoolMasterList> SchoolMasterList { get; set; }
        public List<SubjectTotalList> SubjectTotalList { get; set; }
    }

    public class ResponseSaveRankBO
    {
        public List<SaveRankBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class RankList
    {
        /// <summary>
        /// A decimal keeps fractions exactly, so marks such as 72.5 and sums of 0.1 steps add
        /// without the binary rounding a double would bring.
        /// </summary>
        public decimal Marks { get; set; }
        public decimal Percentage { get; set; }
        public int StudentId { get; set; }
        public decimal Attendance { get; set; }
    }

    public class StudentRankList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string ClassName { get; set; }
        public string ImagePath { get; set; }
        public string SectionName { get; set; }
        /// <summary>
        /// ClassRank, SectionRank, Percentage and Marks are text, so sorting rows by them compares
        /// characters: "10" sorts before "9".
        /// </summary>
        public string ClassRank { get; set; }
        public string Percentage { get; set; }
        public string Marks { get; set; }
        public string SectionRank { get; set; }
    }

    public class StudentSubjectTotalList
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public decimal Marks { get; set; }
        public int SectionId { get; set; }
        public string Session { get; set; }
        public int StudentId { get; set; }
        public int SubjectId { get; set; }
        public string Term { get; set; }
        public string classname { get; set; }
    }

    public class SchoolMasterList
    {
        public string BranchId { get; set; }
        public string DisplayBranchName { get; set; }
        public string BranchCode { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public string AffiliationNo { get; set; }
        public string SchoolCode { get; set; }
        public string EmailId { get; set; }
        public string WebsiteUrl { get; set; }
        public string BranchLogo { get; set; }
        public string Palace { get; set; }
        public string Releasingdate { get; set; }
        public string TeacherSignaturePath { get; set; }
    }

    public class SubjectTotalList
    {
        public string Branchid { get; set; }
        public string SubjectName { get; set; }
        public string TotalStudent { get; set; }
        /// <summary>
        /// The Above and below columns are strings too, so the same character ordering applies and
        /// totals need parsing first.
        /// </summary>
        public string Above90 { get; set; }
        public string Above80 { get; set; }
        public string Above70 { get; set; }
        public string Above60 { get; set; }
        public string Above50 { get; set; }
        public string Above40 { get; set; }
        public string Above33 { get; set; }
        public string below33 { get; set; }
        public string Class { get; set; }
        public string Term { get; set; }
        public string Session { get; set; }
        public string Section { get; set; }
    }
}
