/*
 * Plain data holders for a student application record and for a response that wraps a list of them
 * with a code, a message and a record count. They hold values only and run no code of their own.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.FAQ.BO
{
    public class StudentApplicationBO
    {
        public string Action { get; set; }
        public string ApplicationId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FilePath { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        /// <summary>
        /// ApplicationDate is kept as a string, as are UploadDate, FromDate and ToDate below. Their
        /// date format is therefore set by the code that fills and reads them, not by this type.
        /// </summary>
        public string ApplicationDate { get; set; }
        public string AdmissionNo { get; set; }
        public string Subject { get; set; }
        public string Remarks { get; set; }
        public string CreatedBy { get; set; }
        public string UploadDate { get; set; }
        public string IsActive { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }

    /// <summary>
    /// RecordCount is set separately from responseObject. Nothing here keeps it equal to the list
    /// length.
    /// </summary>
    public class ResponseStudentApplicationBO
    {
        public List<StudentApplicationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
