/*
 * Carries a weekly student report: StudentWeeklyReportBO holds the branch, class, section and
 * student keys with one text field per report heading, and StudentWeeklyReportList holds the same
 * headings for stored reports read back, adding Id and CreateOn. The response wrapper returns
 * StudentWeeklyReportBO objects with a code, message and count. Every report field is a string, so
 * nothing here checks format or length.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class StudentWeeklyReportBO
    {
        /// <summary>
        /// All keys are ints defaulting to 0, so an unset StudentId reads as 0.
        /// </summary>
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// Each report field appears again in StudentWeeklyReportList with the same name; a field
        /// added to one class has no counterpart in the other unless added there too.
        /// </summary>
        public string behavior_Hobby_specialties { get; set; }
        public string Handwriting_Presentation { get; set; }
        /// <summary>
        /// Day counts are kept as text and must be parsed before arithmetic; this class does not
        /// check what is written.
        /// </summary>
        public string Present_Absent_Days { get; set; }
        public string Pending_Work_Subject { get; set; }
        public string Student_uniform_smartness_report { get; set; }
        public string Health_Issue { get; set; }
        public string complaint_parent_student { get; set; }
        public string complaint_teacher { get; set; }
        public string Favourite_subject { get; set; }
        public string Improvement_subject_area { get; set; }
        public string Extra_assignments { get; set; }
        public string Performance_PA_Term_exam { get; set; }
        public string Discipline_In_class { get; set; }
        public string Activities_In_class { get; set; }
        public string Food_hygiene { get; set; }
        public string Parents_care { get; set; }
        public string Parents_Diary_Note { get; set; }
        public string Participate_assemblies_and_activities { get; set; }
        public string apologies_received { get; set; }
        public string Apologies_signed_by_parents_not { get; set; }
        public string Warning_given_Student { get; set; }
        public string Books_or_notebooks_tools_record { get; set; }
        public string English_speaking { get; set; }
        public string FeesStatus { get; set; }
        public string Class_incharge { get; set; }
        public string School_diary_notes { get; set; }
        public string PTM_record { get; set; }
        /// <summary>
        /// parents_visit_Count is likewise a string, despite holding a count.
        /// </summary>
        public string parents_visit_Count { get; set; }
        public string School_property_Damage_Report { get; set; }
        public string Bus_report { get; set; }
        public string TeacherReportInBus { get; set; }
        public string PhoneCallToParents { get; set; }
        public string StudentFeedbackFromParents { get; set; }
        /// <summary>
        /// ReportUploadDate is a string with no date format enforced.
        /// </summary>
        public string ReportUploadDate { get; set; }
        /// <summary>
        /// Null until assigned; it holds stored rows alongside the single report fields above.
        /// </summary>
        public List<StudentWeeklyReportList> StudentWeeklyReportList { get; set; }
    }

    public class ResponseStudentWeeklyReportBO
    {
        public List<StudentWeeklyReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StudentWeeklyReportList
    {
        /// <summary>
        /// Id exists only on the list row; the request object above carries no row id of its own.
        /// </summary>
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string behavior_Hobby_specialties { get; set; }
        public string Handwriting_Presentation { get; set; }
        public string Present_Absent_Days { get; set; }
        public string Pending_Work_Subject { get; set; }
        public string Student_uniform_smartness_report { get; set; }
        public string Health_Issue { get; set; }
        public string complaint_parent_student { get; set; }
        public string complaint_teacher { get; set; }
        public string Favourite_subject { get; set; }
        public string Improvement_subject_area { get; set; }
        public string Extra_assignments { get; set; }
        public string Performance_PA_Term_exam { get; set; }
        public string Discipline_In_class { get; set; }
        public string Activities_In_class { get; set; }
        public string Food_hygiene { get; set; }
        public string Parents_care { get; set; }
        public string Parents_Diary_Note { get; set; }
        public string Participate_assemblies_and_activities { get; set; }
        public string apologies_received { get; set; }
        public string Apologies_signed_by_parents_not { get; set; }
        public string Warning_given_Student { get; set; }
        public string Books_or_notebooks_tools_record { get; set; }
        public string FeesStatus { get; set; }
        public string Class_incharge { get; set; }
        public string School_diary_notes { get; set; }
        public string PTM_record { get; set; }
        public string parents_visit_Count { get; set; }
        public string School_property_Damage_Report { get; set; }
        public string Bus_report { get; set; }
        public string TeacherReportInBus { get; set; }
        public string PhoneCallToParents { get; set; }
        public string StudentFeedbackFromParents { get; set; }
        public string ReportUploadDate { get; set; }
        /// <summary>
        /// English_speaking sits at a different place in this class than in the request object;
        /// property order has no effect on access by name.
        /// </summary>
        public string English_speaking { get; set; }
        /// <summary>
        /// CreateOn appears only on the list row and, like the other dates here, is a string.
        /// </summary>
        public string CreateOn { get; set; }
    }
}
