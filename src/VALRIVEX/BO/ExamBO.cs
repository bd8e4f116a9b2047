/*
 * Models online exams and quizzes from setup to results. Exam is a wide record carrying schedule,
 * module timing, student, winner, terms, notification and report data, with most detail in nested
 * lists such as ExamList, WinnerList and the QuizReport types; ExamList and WinnerList each group
 * their nested rows under one exam. SelectedAnswer and ModuleCurrentQuestion hold a student's
 * answer and current position within a module. QuizWinners and QuizStudents gather winner and
 * participant views, and the three Response types wrap lists with a code and message. All types
 * are plain get/set properties without logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// One type covers setup, scheduling, results and reports, so an instance can have only some
    /// members set; unset ints read 0, bools false, and strings and lists null.
    /// </summary>
    public class Exam
    {
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public string ExamCode { get; set; }
        public string ExamStatus { get; set; }
        public string ClassName { get; set; }
        public string SubjectName { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// Dates and times are strings split into date and time parts; this type neither parses nor
        /// orders them.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Description { get; set; }
        public string FinalizeRemarks { get; set; }
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int ClassSubjectId { get; set; }
        public int ClassId { get; set; }
        public int SubjectId { get; set; }
        /// <summary>
        /// An int rather than a bool, unlike IsQuestionWiseTime and IsModuleWiseTime below.
        /// </summary>
        public int IsMultiModule { get; set; }
        public string ViewButtons { get; set; }
        public string BranchName { get; set; }
        public string NewExamStartDate { get; set; }
        public string NewExamEndDate { get; set; }
        public string NewExamStartTime { get; set; }
        public string NewExamEndTime { get; set; }
        public string ExamFinalStatus { get; set; }
        public string InsertedUserID { get; set; }
        public int DataCount { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string Section { get; set; }
        public string Class { get; set; }
        public string StudentIdList { get; set; }
        public int ModuleID { get; set; }
        public string ModuleTitle { get; set; }
        /// <summary>
        /// The two bools and two ints pair up by name, each flag beside its own int time value, and
        /// this type does not stop both flags being true at once.
        /// </summary>
        public bool IsQuestionWiseTime { get; set; }
        public bool IsModuleWiseTime { get; set; }
        public int QuestionWiseTime { get; set; }
        public int ModuleWiseTime { get; set; }
        public int IsQualified { get; set; }
        public string QualifiedMessage { get; set; }
        public string ExamDate { get; set; }
        /// <summary>
        /// Three lists for exam rows, winners to save and winners to show; WinnerListSave holds
        /// position and percentage as strings, while WinnerList nests WinnerListNested rows.
        /// </summary>
        public List<ExamList> ExamList { get; set; }
        public List<WinnerListSave> WinnerListSave { get; set; }
        public List<WinnerList> WinnerList { get; set; }
        public int CreatedBy { get; set; }
        public int IsAccepted { get; set; }
        public string ReferCode { get; set; }
        public List<IsAboutTerms> IsAboutTerms { get; set; }
        public List<QuizNotification> QuizNotification { get; set; }
        public string PageUrl { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string StudentType { get; set; }
        public List<QuizReportDashboard> QuizReportDashboard { get; set; }
        public List<QuizReportList> QuizReportList { get; set; }
        public string Type { get; set; }
        public List<QuizReportDateWise> QuizReportDateWise { get; set; }
        public List<QuizReportBranchWise> QuizReportBranchWise { get; set; }
        public string DynamicTable { get; set; }
    }

    /// <summary>
    /// Groups ExamListNested rows under one exam; QualifyingPercentage is an int, so a threshold
    /// like 33.5 cast to it becomes 33.
    /// </summary>
    public class ExamList
    {
        public List<ExamListNested> ExamListNested { get; set; }
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public int QualifyingPercentage { get; set; }
        public string ExamDate { get; set; }
    }

    /// <summary>
    /// Records one answer; TimeConsumedInSeconds is a whole count of seconds, so 90 means one and a
    /// half minutes.
    /// </summary>
    public class SelectedAnswer
    {
        public int Enrollment { get; set; }
        public int QuestionID { get; set; }
        public string Answer { get; set; }
        public int TimeConsumedInSeconds { get; set; }
        public int CreatedBy { get; set; }
    }

    /// <summary>
    /// Ids here are long rather than int as elsewhere, so copying them into the int ids of other
    /// types needs an explicit cast that overflows above 2147483647; it holds both InsertUserID and
    /// InsertedUserID.
    /// </summary>
    public class ModuleCurrentQuestion
    {
        public long ModuleID { get; set; }
        public long StudentID { get; set; }
        public long Idnum { get; set; }
        public long QuestionID { get; set; }
        public long InsertUserID { get; set; }
        /// <summary>
        /// A DateTime that reads DateTime.MinValue when unset, unlike the string dates in Exam.
        /// </summary>
        public DateTime InsertDateTime { get; set; }
        public long InsertedUserID { get; set; }
    }

    public class exam1
    {
    }

    /// <summary>
    /// CurrentQuestion is a string, while ModuleCurrentQuestion holds QuestionID as a long.
    /// </summary>
    public class ModuleWiseQuestionare
    {
        public string CurrentQuestion { get; set; }
    }

    public class ExamListNested
    {
        public int ExamId { get; set; }
        public int BranchId { get; set; }
        public string ExamName { get; set; }
        public string ModuleTitle { get; set; }
        public int ModuleID { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Marks is a float, while ScorePercentage and TimeConsumed are strings, so sorting rows by
        /// score or time as text puts "9" after "10".
        /// </summary>
        public float Marks { get; set; }
        public int AttemptedQuestion { get; set; }
        public int TotalQuestion { get; set; }
        public string StartTiming { get; set; }
        public string EndTiming { get; set; }
        public string ScorePercentage { get; set; }
        public string StudentName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string DisplayBranchName { get; set; }
        public string BranchLogo { get; set; }
        public string Position { get; set; }
        public string TimeConsumed { get; set; }
        /// <summary>
        /// A short, so its range is -32768 to 32767.
        /// </summary>
        public short PreviousWins { get; set; }
    }

    /// <summary>
    /// Groups WinnerListNested rows under one exam with a result date string.
    /// </summary>
    public class WinnerList
    {
        public List<WinnerListNested> WinnerListNested { get; set; }
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public int QualifyingPercentage { get; set; }
        public string ResultDate { get; set; }
    }

    public class WinnerListSave
    {
        public string PassPercentage { get; set; }
        public string Position { get; set; }
        public int StudentId { get; set; }
    }

    public class WinnerListNested
    {
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string BranchLogo { get; set; }
        /// <summary>
        /// A short here, whereas ExamListNested keeps ScorePercentage as a string, so moving a
        /// value between them needs parsing, e.g. "85" to 85.
        /// </summary>
        public short ScorePercentage { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string StudentImage { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string Position { get; set; }
        public string PrizeTakenPhoto { get; set; }
    }

    /// <summary>
    /// IsAccepted is a short here but an int on Exam.
    /// </summary>
    public class IsAboutTerms
    {
        public int StudentId { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public short IsAccepted { get; set; }
    }

    public class QuizNotification
    {
        public string Message { get; set; }
        public string NotificationResponse { get; set; }
        public string SentNotification { get; set; }
        public int StudentId { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// QuizReportDashboard and QuizReportDateWise share the same counts, the latter adding a Date
    /// string; TotalQualified, NotQualified and TotalParticipants are separate values, not derived
    /// from one another here.
    /// </summary>
    public class QuizReportDashboard
    {
        public int TotalQualified { get; set; }
        public int NotQualified { get; set; }
        public int TotalParticipants { get; set; }
        public short TotalBranch { get; set; }
        public short TotalSchool { get; set; }
    }

    public class QuizReportDateWise
    {
        public string Date { get; set; }
        public int TotalQualified { get; set; }
        public int NotQualified { get; set; }
        public int TotalParticipants { get; set; }
        public short TotalBranch { get; set; }
        public short TotalSchool { get; set; }
    }

    /// <summary>
    /// One row per student result with an AutoId int; ModuleId is a short here but an int on Exam
    /// and ExamListNested.
    /// </summary>
    public class QuizReportList
    {
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string DisplayBranchName { get; set; }
        public string Session { get; set; }
        public short ModuleId { get; set; }
        public int StudentId { get; set; }
        public int ExamId { get; set; }
        public int IsQualified { get; set; }
        public string ExamName { get; set; }
        public string ExamStartDate { get; set; }
        public string ExamEndDate { get; set; }
        public string Position { get; set; }
        public int AutoId { get; set; }
        public string ResultDate { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string StudentName { get; set; }
    }

    public class QuizReportBranchWise
    {
        public string Date { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string DisplayBranchName { get; set; }
        public string Session { get; set; }
        public int TotalQualified { get; set; }
        public int NotQualified { get; set; }
        public int TotalParticipants { get; set; }
        /// <summary>
        /// Kept as a string, so a value like "42.5" is not computed from TotalParticipants and
        /// TotalStudents by this type.
        /// </summary>
        public string ParticipantsPercentage { get; set; }
        public int TotalStudents { get; set; }
    }

    /// <summary>
    /// One count per period; QuizWinners holds this summary as a single object, not a list.
    /// </summary>
    public class QuizWinnerDashboard
    {
        public int Weekly { get; set; }
        public int Monthly { get; set; }
        public int Quaterly { get; set; }
        public int HalfYearly { get; set; }
        public int Yearly { get; set; }
        public int Daily { get; set; }
    }

    public class QuizWinnerSchoolWise
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int TotalWinner { get; set; }
        public int PrizeDistributed { get; set; }
    }

    /// <summary>
    /// Bundles a summary object with two lists; the summary is null until assigned, just as the
    /// lists are.
    /// </summary>
    public class QuizWinners
    {
        public QuizWinnerDashboard QuizWinnerDashboard { get; set; }
        public List<QuizWinnerSchoolWise> QuizWinnerSchoolWise { get; set; }
        public List<QuizWinnerStudents> QuizWinnerStudents { get; set; }
    }

    public class QuizWinnerStudents
    {
        public string StudentName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string StdImage { get; set; }
        public string ExamName { get; set; }
        public string ExamDate { get; set; }
        public string ExamType { get; set; }
        public string Position { get; set; }
        public string PrizeName { get; set; }
        public string PrizePhoto { get; set; }
        public string BranchName { get; set; }
    }

    /// <summary>
    /// Names an exam with a from and to date, both strings.
    /// </summary>
    public class ExamListForResult
    {
        public string ExamName { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int ExamId { get; set; }
    }

    /// <summary>
    /// IsResultDeclare is an int beside the student list; the flags on each QuizStudentsList row
    /// are ints as well.
    /// </summary>
    public class QuizStudents
    {
        public int IsResultDeclare { get; set; }
        public List<QuizStudentsList> QuizStudentsList { get; set; }
    }

    public class QuizStudentsList
    {
        public string School { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public int TotalParticipation { get; set; }
        public int Siblings { get; set; }
        public string FatherName { get; set; }
        public string FatherJob { get; set; }
        public string MotherName { get; set; }
        public string MotherJob { get; set; }
        /// <summary>
        /// These three flags are ints, so any value the caller sets, zero or not, is kept as is.
        /// </summary>
        public int IsTodayAttempted { get; set; }
        public int IsYesterdayAttempted { get; set; }
        public int IsWinner { get; set; }
    }

    /// <summary>
    /// Only ResponseExam carries RecordCount; ResponseSelectedAnswer and
    /// ResponseModuleCurrentQuestion have just the list, code and message.
    /// </summary>
    public class ResponseExam
    {
        public List<Exam> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ResponseSelectedAnswer
    {
        public List<SelectedAnswer> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }

    public class ResponseModuleCurrentQuestion
    {
        public List<ModuleCurrentQuestion> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
