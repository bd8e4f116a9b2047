/*
 * Holds a list of class, section, staff and subject assignment rows under an Action text.
 * ResponseAssignClassTeacherTwoBO returns a list of such holders with a response code, message and
 * record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class AssignClassTeacherTwoBO
    {
        public string Action { get; set; }
        public List<AssignClassTwo> ObjectAssignClassTwoList { get; set; }
    }

    /// <summary>
    /// Each row carries integer ids alongside their display names: branch, class, section and
    /// staff.
    /// </summary>
    public class AssignClassTwo
    {
        public int ClassTeacherAssignId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        /// <summary>
        /// ClassSubjectAssignmentId and SubjectName tie a row to a subject. StaffType is text.
        /// </summary>
        public int ClassSubjectAssignmentId { get; set; }
        public string SubjectName { get; set; }
        public string StaffType { get; set; }
    }

    public class ResponseAssignClassTeacherTwoBO
    {
        public List<AssignClassTeacherTwoBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
