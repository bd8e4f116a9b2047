/*
 * Carries issued certificate records: CertificateRecordsBO gives a branch, class, section and
 * student with a reference number, certificate type and issue date, plus a list of
 * CertificateRecordsList rows holding the same fields along with an id, creation time and IP
 * address; ResponseCertificateRecordsBO wraps a list of these with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class CertificateRecordsBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string RefNo { get; set; }
        public string CertificateType { get; set; }
        /// <summary>
        /// The issue date is a string with no format enforced.
        /// </summary>
        public string DateofIssue { get; set; }
        public int CreatedBy { get; set; }
        public List<CertificateRecordsList> certificateRecordsList { get; set; }
    }

    public class ResponseCertificateRecordsBO
    {
        public List<CertificateRecordsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class CertificateRecordsList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string RefNo { get; set; }
        public string CertificateType { get; set; }
        public string DateofIssue { get; set; }
        public string CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public string IpAddress { get; set; }
    }
}
