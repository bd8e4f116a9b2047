/*
 * Carries a staff appraisal form, and ResponseAppraisalFormBO returns a list of such forms with a
 * response code, message and record count. The form holds the branch and staff member, many rating
 * and remark fields, and a list of staff ids. One group of ratings is held as text and another as
 * whole numbers. Several text fields repeat a topic under a second name, so the same idea can
 * arrive in two places.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class AppraisalFormBO
    {
        public int BranchId { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// StaffId names one staff member. StaffIdListForAppraisal below carries a list, so a form
        /// can name one staff member or many.
        /// </summary>
        public int StaffId { get; set; }
        public string Session { get; set; }
        public string ClassSubTaught { get; set; }
        /// <summary>
        /// Punctuality through Frequently are ratings or remarks held as text, and the type does
        /// not limit the values they may take.
        /// </summary>
        public string Punctuality { get; set; }
        public string Planning { get; set; }
        public string Effectiveness { get; set; }
        public string Interest { get; set; }
        public string HomeWork { get; set; }
        public string ClassControl { get; set; }
        public string RelationWithStudent { get; set; }
        public string RelationWithStaff { get; set; }
        public string RelationWithHead { get; set; }
        public string Learning { get; set; }
        public string AnyAdditionalDuty { get; set; }
        public string IfYes { get; set; }
        public string Webinar { get; set; }
        public string Frequently { get; set; }
        public string AnyOtherInfo { get; set; }
        /// <summary>
        /// FromMonth, like Session, is text, so the period of the form is whatever string the
        /// caller sends.
        /// </summary>
        public string FromMonth { get; set; }
        public string IpAddress { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// JoiningDate through FatherName describe the staff member, all as text.
        /// </summary>
        public string JoiningDate { get; set; }
        public string StaffName { get; set; }
        public string EmergencyMobileNo { get; set; }
        public string DesignationName { get; set; }
        public string FatherName { get; set; }
        /// <summary>
        /// A list of StaffIdList entries, kept apart from the single StaffId above.
        /// </summary>
        public List<StaffIdList> StaffIdListForAppraisal { get; set; }
        /// <summary>
        /// Confidence through LibraryVist are whole-number scores. Because they are ints, a score
        /// that is never set reads as zero, so zero and missing look the same.
        /// </summary>
        public int Confidence { get; set; }
        public int BodyLanguage { get; set; }
        public int AcademicResponsibility { get; set; }
        public int ExecutionofDuty { get; set; }
        public int CommunicationSkills { get; set; }
        public int Preparationand { get; set; }
        public int Implementation { get; set; }
        public int ClassroomManagement { get; set; }
        public int StudentFeedback { get; set; }
        public int WithStudents { get; set; }
        public int WithStaffmember { get; set; }
        public int Involvementinschool { get; set; }
        public int Evaluationwork { get; set; }
        public int AssigmentPreparation { get; set; }
        public int LibraryVist { get; set; }
        public string AdditionalDuty { get; set; }
        public string SeminarAttended { get; set; }
        public string ContributioninProject { get; set; }
        public string OtherInfo { get; set; }
        /// <summary>
        /// Some of these text fields pair with earlier ones under another name: ClassSubjectTaught
        /// with ClassSubTaught, RelationWithStudents with RelationWithStudent, and AdditionalDuty
        /// with AnyAdditionalDuty. A change to one should be checked against its pair.
        /// </summary>
        public string ClassSubjectTaught { get; set; }
        public string PlanningAndPreparation { get; set; }
        public string WorkInterest { get; set; }
        public string HomeworkChecking { get; set; }
        public string AnySpecialTask { get; set; }
        public string SpecialAchievements { get; set; }
        public string CoCurricularActivities { get; set; }
        public string AdviceFromPrincipal { get; set; }
        public string CheckedByPrincipal { get; set; }
        public string ParentsComplaint { get; set; }
        public string WorkshopsAndWebinars { get; set; }
        public string ClassDiscipline { get; set; }
        public string RelationWithStudents { get; set; }
        public string RelationWithColleagues { get; set; }
        public string LearningHabit { get; set; }
        public string SpecifiedDutyAssigned { get; set; }
        public string Results { get; set; }
        public string ClassMasterName { get; set; }
        public string SubjectName { get; set; }
    }

    public class ResponseAppraisalFormBO
    {
        public List<AppraisalFormBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
