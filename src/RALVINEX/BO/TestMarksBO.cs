/*
 * Groups the data shapes for test marks, attendance and monthly remarks: TestMarksBO and
 * TestMarksSMSBO are request objects that carry class, section and branch keys with lists of row
 * types, and each has a response wrapper returning a list of itself with a code, message and
 * count. The row classes hold students, marks, attendance, school details, remarks and result
 * analysis. No type validates anything; lists start null, ints start at 0, and many numbers and
 * dates are strings. TestMarksBO takes its keys as ints, while TestMarksSMSBO takes BranchId,
 * ClassId and SectionId as strings.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// One student row with contact numbers, message template and per-subject attendance fields;
    /// RollNo is an int but SubjectId is a string, unlike the int SubjectId in SubjectList and
    /// TestMarksBO.
    /// </summary>
    public class TestMarksStudentList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        /// <summary>
        /// usedApp, UsedSMS and PTCSMS are strings with no fixed set of values here.
        /// </summary>
        public string usedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public int RollNo { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string SMSTemplate { get; set; }
        public string Subject { get; set; }
        public string MonthName { get; set; }
        public string SentDate { get; set; }
        /// <summary>
        /// Attendance totals are strings here and must be parsed before arithmetic.
        /// </summary>
        public string TotalDays { get; set; }
        public string AttendanceTheory { get; set; }
        public string AttendancePractical { get; set; }
        /// <summary>
        /// IsDisplayOnApp is a string in this row and an int in TestMarksBO, so copying one to the
        /// other needs a conversion.
        /// </summary>
        public string IsDisplayOnApp { get; set; }
        public string SubjectId { get; set; }
    }

    public class SubjectList
    {
        public string SubjectName { get; set; }
        public int SubjectId { get; set; }
    }

    public class TestMarksBO
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// studentList and subjectList are filled independently; nothing here ties a student row to
        /// a subject.
        /// </summary>
        public List<TestMarksStudentList> studentList { get; set; }
        public List<SubjectList> subjectList { get; set; }
        public string OrderBy { get; set; }
        /// <summary>
        /// marksDetails, AttendanceDetails, AttendanceEntryList and SubResultAnalysis are separate
        /// lists that may be filled at the same time; each row carries its own StudentId.
        /// </summary>
        public List<MarksDetails> marksDetails { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        public string SentType { get; set; }
        public int IsDisplayOnApp { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// An unset MaxMarks reads 0, the same as an explicit 0.
        /// </summary>
        public int MaxMarks { get; set; }
        public string Subject { get; set; }
        public string TestType { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
        /// <summary>
        /// TestDate is a string; no date format is enforced.
        /// </summary>
        public string TestDate { get; set; }
        public List<AttendanceDetails> AttendanceDetails { get; set; }
        public List<AttendanceEntryList> AttendanceEntryList { get; set; }
        public int SubjectId { get; set; }
        public List<SubResultAnalysis> SubResultAnalysis { get; set; }
    }

    public class ResponseTestMarksBO
    {
        public List<TestMarksBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Mixes per-test fields with TestCount, AvgMarks, Month and TotalStudent, so the same type can
    /// hold detail rows and summary rows; which fields are meaningful depends on what filled it.
    /// </summary>
    public class TestMarksSMSList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public int RollNo { get; set; }
        public string EnrollmentNo { get; set; }
        public string ClassName { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string SectionName { get; set; }
        public string UploadDate { get; set; }
        public string SentSMS { get; set; }
        public string SentNotification { get; set; }
        public string SMSResponse { get; set; }
        public string NotificationResponse { get; set; }
        public string SentMessageTemplate { get; set; }
        public string AdmissionNumber { get; set; }
        public string TestType { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
        public string TestDate { get; set; }
        public int MaxMarks { get; set; }
        /// <summary>
        /// MarksObtains is a string and MarksObtain an int; they are separate properties, and
        /// setting one leaves the other at its default.
        /// </summary>
        public string MarksObtains { get; set; }
        public string remarks { get; set; }
        public string IsDisplayOnApp { get; set; }
        public int Id { get; set; }
        public int MarksObtain { get; set; }
        /// <summary>
        /// CreateBy is a string and CreatedBy an int, two separate properties.
        /// </summary>
        public string CreateBy { get; set; }
        public int CreatedBy { get; set; }
        public string MarkStudents { get; set; }
        public int BranchId { get; set; }
        public string TotalStudent { get; set; }
        public int TestCount { get; set; }
        public int AvgMarks { get; set; }
        public int Month { get; set; }
        public string MonthName { get; set; }
    }

    public class TestMarksSMSBO
    {
        public string Action { get; set; }
        /// <summary>
        /// These keys are strings here, unlike the int keys in TestMarksBO, so a value copied
        /// across needs conversion.
        /// </summary>
        public string BranchId { get; set; }
        public string ClassId { get; set; }
        public string SectionId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<TestMarksSMSList> testMarksSmsList { get; set; }
        /// <summary>
        /// dtasstring, dtasstring2 and dtasstring3 are free strings; this class enforces no
        /// content.
        /// </summary>
        public string dtasstring { get; set; }
        /// <summary>
        /// CreatedBy and createdby below are distinct properties because C# names are
        /// case-sensitive; setting one does not set the other.
        /// </summary>
        public int CreatedBy { get; set; }
        public string TestType { get; set; }
        public string Subject { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string Title { get; set; }
        public string TestDate { get; set; }
        public string TestDateTo { get; set; }
        public int MaxMarks { get; set; }
        public List<StudentIdList2> StudentIdList2 { get; set; }
        public List<SchoolMasterList> SchoolMasterList { get; set; }
        public List<AttendanceList> AttendanceList { get; set; }
        /// <summary>
        /// MonthId is a string, while the Month property in TestMarksSMSList is an int.
        /// </summary>
        public string MonthId { get; set; }
        public List<TestMarksRecordList> TestMarksRecordList { get; set; }
        public List<TestMarksRecordList2> TestMarksRecordList2 { get; set; }
        public List<MonthlyAttendanceList> MonthlyAttendanceList { get; set; }
        public int Id { get; set; }
        public int Fine { get; set; }
        public List<MockMarksList> MockMarksList { get; set; }
        public List<weakMarksList> weakMarksList { get; set; }
        /// <summary>
        /// Studentid here is an int, while StudentId in the record and remarks rows is a string.
        /// </summary>
        public int Studentid { get; set; }
        /// <summary>
        /// The remark fields here match those in RemarksAppraisal by name and are strings in both,
        /// so values copy across without conversion.
        /// </summary>
        public string Punishment { get; set; }
        public string NextMonthTarget { get; set; }
        public string NextMonthTargetRemarks { get; set; }
        public string SelfAssessmentBasedRemarks { get; set; }
        public string BehaviourRemarks { get; set; }
        public string Appraisal { get; set; }
        public int createdby { get; set; }
        public List<RemarksAppraisal> RemarksAppraisal { get; set; }
        public string dtasstring2 { get; set; }
        public string dtasstring3 { get; set; }
        public string Remarks { get; set; }
        public int SubjectId { get; set; }
        public string Topic { get; set; }
        public string Marks { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// SelfSatisfaction is an int while UnSatisfaction, StudyHours and TotalDays are strings.
        /// </summary>
        public int SelfSatisfaction { get; set; }
        public string UnSatisfaction { get; set; }
        public string StudyHours { get; set; }
        public string TotalDays { get; set; }
        public string Behaviour { get; set; }
        public int AppraisalID { get; set; }
        /// <summary>
        /// AssignTestType is a list of school and test-type id pairs, while AssignIds is a single
        /// string; nothing here keeps them in step.
        /// </summary>
        public List<AssignTestType> AssignTestType { get; set; }
        public int SchoolId { get; set; }
        public string AssignIds { get; set; }
    }

    public class ResponseTestMarksSMSBO
    {
        public List<TestMarksSMSBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AttendanceList
    {
        public int StudentId { get; set; }
        public string Month { get; set; }
        public string Absent { get; set; }
        public string Present { get; set; }
        public string leave { get; set; }
        public string holiday { get; set; }
    }

    /// <summary>
    /// Branch and school details held as strings, including BranchId, which is an int in most other
    /// types here.
    /// </summary>
    public class SchoolMasterList
    {
        public string BranchId { get; set; }
        public string DisplayBranchName { get; set; }
        public string BranchCode { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public string AffiliationNo { get; set; }
        public string SchoolCode { get; set; }
        public string EmailId { get; set; }
        public string WebsiteUrl { get; set; }
        public string BranchLogo { get; set; }
        public string Palace { get; set; }
        public string Releasingdate { get; set; }
        public string TeacherSignaturePath { get; set; }
    }

    /// <summary>
    /// One test mark row; every field is a string except ShiftDiifer, an int, so marks and max
    /// marks need parsing before any total or percentage.
    /// </summary>
    public class TestMarksRecordList
    {
        public string Date { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ImagePath { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string ClassName { get; set; }
        public string MobileNo1 { get; set; }
        public string SectionName { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
        public string MarksObtain { get; set; }
        public string maxmarks { get; set; }
        public string remarks { get; set; }
        public string Month { get; set; }
        public string MonthName { get; set; }
        public string DayName { get; set; }
        public int ShiftDiifer { get; set; }
    }

    /// <summary>
    /// Holds a test count and average marks per student, subject and month, as strings, unlike the
    /// int fields of the same names in TestMarksSMSList.
    /// </summary>
    public class TestMarksRecordList2
    {
        public string StudentId { get; set; }
        public string Subject { get; set; }
        public string TestCount { get; set; }
        public string AvgMarks { get; set; }
        public string MonthName { get; set; }
        public string Month { get; set; }
    }

    /// <summary>
    /// Each row holds a student's entries for a date in morning, afternoon and evening slots as
    /// strings; TotalLateDay, inWhichMonth and isold are the only ints.
    /// </summary>
    public class MonthlyAttendanceList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string RollNo { get; set; }
        public string Morning { get; set; }
        /// <summary>
        /// Afteroon is spelled as shown; code reading the afternoon slot must use this exact name.
        /// </summary>
        public string Afteroon { get; set; }
        public string evening { get; set; }
        public string WorkingStatus { get; set; }
        public string PresentStatus { get; set; }
        public string AbsentStatus { get; set; }
        public string LeaveStatus { get; set; }
        public string GreenEntries { get; set; }
        public string RedEntries { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string Month { get; set; }
        public string MonthName { get; set; }
        public string DayName { get; set; }
        public string Date { get; set; }
        public string Remarks { get; set; }
        public int TotalLateDay { get; set; }
        public int inWhichMonth { get; set; }
        public int isold { get; set; }
    }

    /// <summary>
    /// Every field, including Id and the keys, is a string here, unlike AttendanceDetails, whose
    /// StudentId and SubjectId are ints.
    /// </summary>
    public class AttendanceEntryList
    {
        public string Id { get; set; }
        public string StudentId { get; set; }
        public string Subject { get; set; }
        public string MonthName { get; set; }
        public string SentDate { get; set; }
        public string TotalDays { get; set; }
        public string AttendanceTheory { get; set; }
        public string AttendancePractical { get; set; }
        public string uploaddate { get; set; }
        public string BranchId { get; set; }
        public string IsDisplayOnApp { get; set; }
        public string ClassId { get; set; }
        public string SectionId { get; set; }
        public string SubjectId { get; set; }
    }

    /// <summary>
    /// weakMarksList and MockMarksList below have the same property names and types, so a row of
    /// one copies to the other field by field.
    /// </summary>
    public class weakMarksList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string RollNo { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Subjectid and ClassId are ints, while StudentId, MarksObtain and MaxMarks are strings.
        /// </summary>
        public int Subjectid { get; set; }
        public string Topic { get; set; }
        public string TestDate { get; set; }
        public string TestType { get; set; }
        public string MarksObtain { get; set; }
        public string MonthName { get; set; }
        public string MaxMarks { get; set; }
        public string TestYear { get; set; }
        public string MonthId { get; set; }
    }

    public class MockMarksList
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string RollNo { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string Subject { get; set; }
        public int Subjectid { get; set; }
        public string Topic { get; set; }
        public string TestDate { get; set; }
        public string TestType { get; set; }
        public string MarksObtain { get; set; }
        public string MonthName { get; set; }
        public string MaxMarks { get; set; }
        public string TestYear { get; set; }
        public string MonthId { get; set; }
    }

    /// <summary>
    /// Every field is a string, including Studentid, BranchId and Monthid; TestMarksSMSBO holds the
    /// same remark fields singly.
    /// </summary>
    public class RemarksAppraisal
    {
        public string Monthid { get; set; }
        public string uploaddate { get; set; }
        public string createdby { get; set; }
        public string Appraisal { get; set; }
        public string BehaviourRemarks { get; set; }
        public string SelfAssessmentBasedRemarks { get; set; }
        public string NextMonthTargetRemarks { get; set; }
        public string NextMonthTarget { get; set; }
        public string Punishment { get; set; }
        public string Studentid { get; set; }
        public string BranchId { get; set; }
    }

    /// <summary>
    /// GrandTotal and Percentage are strings, so they are stored as given and must be parsed to
    /// compare.
    /// </summary>
    public class SubResultAnalysis
    {
        public int StudentId { get; set; }
        public int SubjectId { get; set; }
        public string Exam { get; set; }
        public string GrandTotal { get; set; }
        public string Percentage { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
    }

    /// <summary>
    /// MarksObtains and MarksObtain are both strings here, unlike TestMarksSMSList, where
    /// MarksObtain is an int.
    /// </summary>
    public class MarksDetails
    {
        public int StudentId { get; set; }
        public string TestType { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
        public string TestDate { get; set; }
        public int MaxMarks { get; set; }
        public string MarksObtains { get; set; }
        public string remarks { get; set; }
        public string MarksObtain { get; set; }
        public int Id { get; set; }
    }

    /// <summary>
    /// Wraps a single int studentId, written in lower camel case unlike StudentId in most rows
    /// here.
    /// </summary>
    public class StudentIdList2
    {
        public int studentId { get; set; }
    }

    /// <summary>
    /// Per-student, per-subject attendance with SubjectId as an int and the totals as strings.
    /// </summary>
    public class AttendanceDetails
    {
        public int StudentId { get; set; }
        public string MonthName { get; set; }
        public string Subject { get; set; }
        public int SubjectId { get; set; }
        public string SentDate { get; set; }
        public string TotalDays { get; set; }
        public string AttendancePractical { get; set; }
        public string AttendanceTheory { get; set; }
    }

    /// <summary>
    /// Pairs a school id with a test type id, both ints defaulting to 0.
    /// </summary>
    public class AssignTestType
    {
        public int SchoolId { get; set; }
        public int TestTypeId { get; set; }
    }
}
