/*
 * Carries certificate records that list subject marks: CertificateSubjectMarksRecordsBO names the
 * student, class, reference, term and session and holds up to six subject slots, and each
 * CertificateSubjectMarksRecordsList row repeats those fields with an id, creation time and IP
 * address. ResponseCertificateSubjectMarksRecordsBO wraps a list of these objects with a code,
 * message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class CertificateSubjectMarksRecordsBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string RefNo { get; set; }
        public string Term { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// Six fixed slots, each a serial number, subject and marks triple; a seventh subject has
        /// no place, and any slot not set stays null, so a reader must skip null slots rather than
        /// assume all six are filled.
        /// </summary>
        public string SrNo1 { get; set; }
        public string Subject1 { get; set; }
        /// <summary>
        /// Marks are strings, so a value like 78 must be parsed before it is added or compared
        /// numerically, and non-numeric text is accepted.
        /// </summary>
        public string Marks1 { get; set; }
        public string SrNo2 { get; set; }
        public string Subject2 { get; set; }
        public string Marks2 { get; set; }
        public string SrNo3 { get; set; }
        public string Subject3 { get; set; }
        public string Marks3 { get; set; }
        public string SrNo4 { get; set; }
        public string Subject4 { get; set; }
        public string Marks4 { get; set; }
        public string SrNo5 { get; set; }
        public string Subject5 { get; set; }
        public string Marks5 { get; set; }
        public string SrNo6 { get; set; }
        public string Subject6 { get; set; }
        public string Marks6 { get; set; }
        public string CertificateType { get; set; }
        public string DateofIssue { get; set; }
        public int CreatedBy { get; set; }
        public List<CertificateSubjectMarksRecordsList> certificateSubjectMarksRecordsList { get; set; }
    }

    public class ResponseCertificateSubjectMarksRecordsBO
    {
        public List<CertificateSubjectMarksRecordsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class CertificateSubjectMarksRecordsList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string RefNo { get; set; }
        public string Term { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// The row type mirrors the request's six slots field for field, so adding a slot means
        /// adding it to both classes.
        /// </summary>
        public string SrNo1 { get; set; }
        public string Subject1 { get; set; }
        public string Marks1 { get; set; }
        public string SrNo2 { get; set; }
        public string Subject2 { get; set; }
        public string Marks2 { get; set; }
        public string SrNo3 { get; set; }
        public string Subject3 { get; set; }
        public string Marks3 { get; set; }
        public string SrNo4 { get; set; }
        public string Subject4 { get; set; }
        public string Marks4 { get; set; }
        public string SrNo5 { get; set; }
        public string Subject5 { get; set; }
        public string Marks5 { get; set; }
        public string SrNo6 { get; set; }
        public string Subject6 { get; set; }
        public string Marks6 { get; set; }
        public string CertificateType { get; set; }
        public string DateofIssue { get; set; }
        public string CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public string IpAddress { get; set; }
    }
}
