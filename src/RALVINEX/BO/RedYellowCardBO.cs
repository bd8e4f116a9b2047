/*
 * Data classes for student warning status. RedYellowCardBO carries a branch, class and section
 * with send options, a list of StudentWarningStatusList rows and a list of Warninglist entries.
 * ResponseRedYellowCardBO wraps a list of RedYellowCardBO with a code, a message and a record
 * count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class StudentWarningStatusList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo1 { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        /// <summary>
        /// WarningStatus is free text in both row types, so its allowed values are set by the code
        /// that fills it.
        /// </summary>
        public string WarningStatus { get; set; }
        public string usedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
    }

    /// <summary>
    /// Unlike the student rows, a Warninglist entry has an int Id and an upload date but no student
    /// field.
    /// </summary>
    public class Warninglist
    {
        public int Id { get; set; }
        public string WarningStatus { get; set; }
        public string UploadDate { get; set; }
    }

    public class RedYellowCardBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public List<StudentWarningStatusList> studentWarningStatusList { get; set; }
        public List<Warninglist> warninglist { get; set; }
        public int CreatedBy { get; set; }
        public string composeSMSOption { get; set; }
        public string pageName { get; set; }
        public string SentType { get; set; }
    }

    public class ResponseRedYellowCardBO
    {
        public List<RedYellowCardBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
