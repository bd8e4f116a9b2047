/*
 * Describes a subject and its assignment to a class, branch and school, with flags for mandatory
 * and report-card subjects. ResponseSubject wraps a list of these with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Subject
    {
        public string SubjectName { get; set; }
        public int SubjectId { get; set; }
        public int ClassId { get; set; }
        public int ClassSubjectAssignmentId { get; set; }
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public string SubjectCode { get; set; }
        public string BranchName { get; set; }
        public string SchoolName { get; set; }
        public int IsActive { get; set; }
        public int StaffId { get; set; }
        /// <summary>
        /// InsertedUserID is an int here, while other types in these files store it as a string.
        /// </summary>
        public int InsertedUserID { get; set; }
        public int IsMandatory { get; set; }
        public int IsReportCard { get; set; }
        /// <summary>
        /// SubjectIdList and IsmandatorySubjectIdList pack several ids into single strings, so
        /// their format is not checked here. IsMandatory and IsReportCard are ints that default to
        /// 0.
        /// </summary>
        public string SubjectIdList { get; set; }
        public string IsmandatorySubjectIdList { get; set; }
        public int SectionId { get; set; }
    }

    public class ResponseSubject
    {
        public List<Subject> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
