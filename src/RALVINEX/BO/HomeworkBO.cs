/*
 * Carries homework data in two shapes. Homework1BO carries homework lists, per-student message
 * rows and per-student status rows for a class and section, along with send options. Homework2BO
 * carries per-student, per-subject completion counts (StudentSubjectListForHomeworkIncomplete)
 * with staff, subject and date filters. Each shape has its own response wrapper with a code,
 * message and record count. All collections start null until assigned.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// Adds no members, so an instance carries exactly the members of HomeworkMessageStudentList.
    /// It is the element type Homework1BO uses for its message list.
    /// </summary>
    public class HomeworkMessageStudentList1 : HomeworkMessageStudentList
    {
    }

    public class Homework1BO
    {
        public List<HomeworkList> objHomeworkList { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// The property is named HomeworkMessageStudentList but holds the derived
        /// HomeworkMessageStudentList1 type. Base-class instances cannot be added without
        /// conversion.
        /// </summary>
        public List<HomeworkMessageStudentList1> HomeworkMessageStudentList { get; set; }
        public string ActionResult { get; set; }
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public int SectionId { get; set; }
        public List<HomeworkStatusList> HomeworkStatusList { get; set; }
    }

    public class ResponseHomework1BO
    {
        public List<Homework1BO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One student-subject row of day counts with class, section, staff and subject details.
    /// </summary>
    public class StudentSubjectListForHomeworkIncomplete
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        /// <summary>
        /// WorkingDaysOfSchool, HomeworkReceivedDays, TotalCheckDays, CompletedDays and
        /// NotCompletedDays are independent ints. Nothing here derives one from another or checks
        /// that they add up.
        /// </summary>
        public int WorkingDaysOfSchool { get; set; }
        public int HomeworkReceivedDays { get; set; }
        public int TotalCheckDays { get; set; }
        public int CompletedDays { get; set; }
        public int NotCompletedDays { get; set; }
        public string SubjectName { get; set; }
        public int SubjectId { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public int RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string Fathername { get; set; }
        public string Mothername { get; set; }
        /// <summary>
        /// IsCompulsory, IsAdditional and IsOptional are ints, not bools. Nothing stops more than
        /// one from being set at once.
        /// </summary>
        public int IsCompulsory { get; set; }
        public int IsAdditional { get; set; }
        public int IsOptional { get; set; }
    }

    public class Homework2BO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<StudentSubjectListForHomeworkIncomplete> StudentSubjectListHomework { get; set; }
        /// <summary>
        /// DashboardAccess is a free string; its accepted values are set outside this type.
        /// </summary>
        public string DashboardAccess { get; set; }
        public int StaffId { get; set; }
        public int SubjectId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
    }

    public class ResponseHomework2BO
    {
        public List<Homework2BO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One daily homework status entry for a student, subject and staff member. HomeworkStatus is
    /// an int code and Date is a string.
    /// </summary>
    public class HomeworkStatusList
    {
        public int BranchId { get; set; }
        public int SubjectId { get; set; }
        public int StudentId { get; set; }
        public int HomeworkStatus { get; set; }
        public string Date { get; set; }
        public int StaffId { get; set; }
        /// <summary>
        /// CreatedBy and UpdatedBy are strings here, while CreatedBy is an int on Homework1BO.
        /// Copying between them needs conversion.
        /// </summary>
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
    }
}
