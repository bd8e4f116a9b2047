using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for student assignments: upload (filePathList is comma-separated paths),
    /// the groups of replies by branch, class, section, subject or dates (dd-MM-yyyy), the files
    /// of one assignment and the students who have not replied.
    /// </summary>
    public class AssignmentBO
    {
        public string Action { get; set; }
        public int StudentId { get; set; }
        public int FileId { get; set; }
        public string filePathList { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public string FIleCategoryCode { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string SubjectId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<AssignmentGroupList> assignmentGroupList { get; set; }
        public List<AssignmentList> assignmentList { get; set; }
        public List<StudentAssignmentList> StudentAssignmentList { get; set; }
        public List<AssignmetNotReplyStudentList> assignmetNotReplyStudentList { get; set; }
    }

    public class ResponseAssignmentBO
    {
        public List<AssignmentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A student's reply to an assignment, with the assignment itself and its file count.
    /// </summary>
    public class AssignmentGroupList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public int RollNo { get; set; }
        public string StudentFilePath { get; set; }
        public int FileId { get; set; }
        public string AssignmentPath { get; set; }
        public string StudentUploaddate { get; set; }
        public string AssignmentDate { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public int totalFile { get; set; }
    }

    /// <summary>
    /// One file a student uploaded for an assignment.
    /// </summary>
    public class AssignmentList
    {
        public int Id { get; set; }
        public string FilePath { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public string UploadDate { get; set; }
        public string FileType { get; set; }
    }

    /// <summary>
    /// One assignment file sent by or to a student; FileCount is the files in its group.
    /// </summary>
    public class StudentAssignmentList
    {
        public int Id { get; set; }
        public int StudentId { get; set; }
        public int FileId { get; set; }
        public int FileCount { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public string GroupNo { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// A student who has not replied to an assignment.
    /// </summary>
    public class AssignmetNotReplyStudentList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public int RollNo { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string AdmissionNumber { get; set; }
        public string EnrollmentNo { get; set; }
        public string Gender { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
    }
}
