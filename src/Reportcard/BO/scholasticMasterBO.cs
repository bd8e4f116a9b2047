/*
 * Data types for scholastic results. scholasticMasterBO mixes scalar selection fields for branch,
 * school, class, section, subject, exam, tool, term, session and student with many lists of row
 * types for marks, headers, assigned tools, school details, remarks, results, lock state and
 * compiled lists. ResponsescholasticMasterBO wraps a list of scholasticMasterBO with a code, a
 * message and a count. The row types are plain property bags; the same id is often an int in one
 * type and a string or long in another, so values moving between them need converting.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System.Collections.Generic;
    public class scholasticMasterBO
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        /// <summary>
        /// CommonMasterValueCode is an int that defaults to 0 when unassigned, which cannot be told
        /// apart from an explicit 0.
        /// </summary>
        public int CommonMasterValueCode { get; set; }
        public string TermName { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string TestType { get; set; }
        /// <summary>
        /// IsDisplayOnApp is a string, not a bool, so any text fits and no yes or no value is
        /// enforced.
        /// </summary>
        public string IsDisplayOnApp { get; set; }
        /// <summary>
        /// StudentId is long here while the row types use int; copying it into them needs an
        /// explicit cast, and values above 2147483647 do not fit in an int.
        /// </summary>
        public long StudentId { get; set; }
        /// <summary>
        /// dtaScholasticString and the dtasstring fields are plain strings; nothing in these types
        /// fixes their content or format.
        /// </summary>
        public string dtaScholasticString { get; set; }
        public string Action { get; set; }
        public int SchoolId { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// ExamId and ExamToolId are long here but int in ScholasticMarksList and the other row
        /// types, and string in the compile row types.
        /// </summary>
        public long ExamId { get; set; }
        public string ExamName { get; set; }
        public long ExamToolId { get; set; }
        public string Term { get; set; }
        /// <summary>
        /// UniqueStudentList, CompileList, SubjectList and DTScholasticMarksList are strings, not
        /// lists, despite the List properties of similar names below; any structure inside them is
        /// up to whoever fills them.
        /// </summary>
        public string UniqueStudentList { get; set; }
        public string CompileList { get; set; }
        public string SubjectList { get; set; }
        /// <summary>
        /// Date is a plain string with no format enforced.
        /// </summary>
        public string Date { get; set; }
        public string DTScholasticMarksList { get; set; }
        public string dtasstring { get; set; }
        public string dtasstring1 { get; set; }
        public string dtasstring2 { get; set; }
        public string dtasstring3 { get; set; }
        public string SubTermName { get; set; }
        /// <summary>
        /// Every list property below starts as null, so a reader must check for null before
        /// enumerating.
        /// </summary>
        public List<ScholasticStudentsMarksList> ScholasticStudentsMarksList { get; set; }
        public List<ScholasticMarksList> ScholasticMarksList { get; set; }
        public List<SchoolMasterList> SchoolMasterList { get; set; }
        public List<StudentsMarksList> StudentsMarksList { get; set; }
        public List<DisciplineMarksList> DisciplineMarksList { get; set; }
        public List<GradeSubjectMarksList> GradeSubjectMarksList { get; set; }
        /// <summary>
        /// Top5, Last5 and AllStudent share one element type; nothing here limits Top5 or Last5 to
        /// five rows.
        /// </summary>
        public List<ScholasticStudentsMarksList> Top5 { get; set; }
        public List<ScholasticStudentsMarksList> Last5 { get; set; }
        public List<ScholasticStudentsMarksList> AllStudent { get; set; }
        public List<ScholasticAssignedToolsList> ScholasticAssignedToolsList { get; set; }
        public List<LockUnLockList> LockUnLockList { get; set; }
        public List<ScholasticHeaderList> ScholasticHeaderList { get; set; }
        /// <summary>
        /// The property CoscholasticList holds CoscholasticList1 rows, so the property and type
        /// names differ by the suffix.
        /// </summary>
        public List<CoscholasticList1> CoscholasticList { get; set; }
        public List<RemarksList> RemarksList { get; set; }
        public List<ResultList> ResultList { get; set; }
        public List<StudentIdList> StudentIdList { get; set; }
        public List<CompileListMarksList> CompileListMarksList { get; set; }
        public List<CompileToollist> CompileToollist { get; set; }
        public List<CompilesubjectToolcount> CompilesubjectToolcount { get; set; }
        public List<GetStudentDetails> GetStudentDetailsList { get; set; }
        public List<AllCompileList> AllCompileList { get; set; }
        public List<AllCompileToollist> AllCompileToollist { get; set; }
        /// <summary>
        /// ClassIdSectionIdLockStatus and ScholasticEvaluationLockingList have the same element
        /// type and can hold rows of the same shape.
        /// </summary>
        public List<ScholasticEvaluationLockingList> ClassIdSectionIdLockStatus { get; set; }
        public List<ScholasticEvaluationLockingList> ScholasticEvaluationLockingList { get; set; }
    }
    public class ResponsescholasticMasterBO
    {
        /// <summary>
        /// responseObject may carry several scholasticMasterBO objects; RecordCount is set
        /// separately and is not derived from the list.
        /// </summary>
        public List<scholasticMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// One mark entry for one student, subject and exam tool. MaxMarks, MarksObtain, Total and
    /// Percentage are strings, so "40" and "35" must be parsed before adding them to get 75.
    /// </summary>
    public class ScholasticMarksList
    {
        public int StudentId { get; set; }
        public string SubjectName { get; set; }
        public int SubjectId { get; set; }
        public string MaxMarks { get; set; }
        public string MarksObtain { get; set; }
        public string TestType { get; set; }
        public int CommonMasterValueCode { get; set; }
        public int ClassId { get; set; }
        public int ExamId { get; set; }
        public int ExamToolId { get; set; }
        public int AssignExamToolId { get; set; }
        public string Session { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public int SectionId { get; set; }
        public string Term { get; set; }
        public string Total { get; set; }
        public string Percentage { get; set; }
        /// <summary>
        /// SemiAttributeId, DescriptiveId and the semi-tool ids default to 0 when unassigned, which
        /// cannot be told apart from an explicit 0.
        /// </summary>
        public int SemiAttributeId { get; set; }
        public int DescriptiveId { get; set; }
        public int ExamSemiToolId { get; set; }
        public int AssignExamSemiToolId { get; set; }
    }
    /// <summary>
    /// A wide row combining student identity, class and section, subject, exam and tool, marks,
    /// ranks and counts; a reader uses only the columns it needs, and the rest stay null or 0.
    /// </summary>
    public class ScholasticStudentsMarksList
    {
        public int StudentId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int SubjectId { get; set; }
        public int CommonMasterCode { get; set; }
        public int CommonMasterValueCode { get; set; }
        public string SubjectName { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string SectionName { get; set; }
        public string TestType { get; set; }
        public string ClassName { get; set; }
        public string TermName { get; set; }
        /// <summary>
        /// MaxMarks, MarksObtain and AssignedMaximumMarks are separate strings; nothing here keeps
        /// them consistent.
        /// </summary>
        public string MaxMarks { get; set; }
        public string MarksObtain { get; set; }
        public string UploadDate { get; set; }
        public string AssignedMaximumMarks { get; set; }
        public string MotherName { get; set; }
        public string AadharNumber { get; set; }
        public string DOB { get; set; }
        public string BloodGroup { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string RemarksTerm1 { get; set; }
        public string CBSESubjectCode { get; set; }
        public string Additional { get; set; }
        /// <summary>
        /// SectionRank and ClassRank are strings, so sorting them as text puts "10" before "2".
        /// </summary>
        public string SectionRank { get; set; }
        public string ClassRank { get; set; }
        /// <summary>
        /// IsOptional, IsAdditional and IsCompulsory are ints, so any value fits; nothing here
        /// limits them to 0 or 1.
        /// </summary>
        public int IsOptional { get; set; }
        public int IsAdditional { get; set; }
        public int IsCompulsory { get; set; }
        public int SubSubjectId { get; set; }
        public string SubSubject { get; set; }
        public int BranchId { get; set; }
        public string Percentage { get; set; }
        /// <summary>
        /// TotalStudent, Girls and Boys are ints, while Percentage and percentageBetween are
        /// strings.
        /// </summary>
        public int TotalStudent { get; set; }
        public string percentageBetween { get; set; }
        public string ExamName { get; set; }
        public int ExamId { get; set; }
        public string ExamToolName { get; set; }
        public int ExamToolId { get; set; }
        public int AssignExamToolId { get; set; }
        public int CreatedBy { get; set; }
        public string StaffName { get; set; }
        public string UpdatedOn { get; set; }
        public string AddressLine1 { get; set; }
        /// <summary>
        /// Gender is an int here but a string in CompileListMarksList and StaffForm16Report, so
        /// copying between them needs a conversion.
        /// </summary>
        public int Gender { get; set; }
        public string HouseName { get; set; }
        public string ExamMonth { get; set; }
        public string ExamCategory { get; set; }
        public string RegistrationNox { get; set; }
        public string RegistrationNoix { get; set; }
        public string SRNNo { get; set; }
        public int Girls { get; set; }
        public int Boys { get; set; }
        public string ExamSemiToolName { get; set; }
        public int ExamSemiToolId { get; set; }
    }
    /// <summary>
    /// A tool assigned to a class and subject, with its maximum marks held as a string.
    /// </summary>
    public class ScholasticAssignedToolsList
    {
        public int ClassId { get; set; }
        public string SubjectName { get; set; }
        public int SubjectId { get; set; }
        public string ExamName { get; set; }
        public int ExamId { get; set; }
        public string ExamToolName { get; set; }
        public int ExamToolId { get; set; }
        public int AssignExamToolId { get; set; }
        public string AssignedMaximumMarks { get; set; }
        public string ExamSemiToolName { get; set; }
        public int ExamSemiToolId { get; set; }
    }
    /// <summary>
    /// Branch details, all as strings, including BranchId, which is an int in most other types.
    /// </summary>
    public class SchoolMasterList
    {
        public string BranchId { get; set; }
        public string BranchName { get; set; }
        public string BranchCode { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string LandlineNo { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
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
        public string DisplayBranchName { get; set; }
    }
    /// <summary>
    /// DisciplineMarksList carries both Marks and MarksObtain as separate strings; nothing here
    /// keeps them equal.
    /// </summary>
    public class DisciplineMarksList
    {
        public int StudentId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CommonMasterCode { get; set; }
        public int CommonMasterValueCode { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string SectionName { get; set; }
        public string CommonMasterValueName { get; set; }
        public string ClassName { get; set; }
        public string TermName { get; set; }
        public string Marks { get; set; }
        public string UploadDate { get; set; }
        public int ExamId { get; set; }
        public string ExamCategory { get; set; }
        public string ExamToolName { get; set; }
        public int ExamToolId { get; set; }
        public string MarksObtain { get; set; }
        public string ExamName { get; set; }
    }
    /// <summary>
    /// Grades per term are held as strings next to exam and tool ids.
    /// </summary>
    public class GradeSubjectMarksList
    {
        public int StudentId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CommonMasterValueCode { get; set; }
        public string StudentName { get; set; }
        public string RollNo { get; set; }
        public string CommonMasterValueName { get; set; }
        public string GradeTerm1 { get; set; }
        public string GradeTerm2 { get; set; }
        public int ExamId { get; set; }
        public string ExamCategory { get; set; }
        public string ExamToolName { get; set; }
        public int ExamToolId { get; set; }
        public string MarksObtain { get; set; }
        public string ExamName { get; set; }
    }
    /// <summary>
    /// RemarksList and ResultList declare the same property names and types, yet as separate
    /// classes one cannot be assigned to the other, so copying needs a field-by-field map.
    /// </summary>
    public class RemarksList
    {
        public int BranchId { get; set; }
        public string ExamName { get; set; }
        public int ExamId { get; set; }
        public int StudentId { get; set; }
        public string ClassId { get; set; }
        public string SectionId { get; set; }
        public string MarksObtain { get; set; }
        public string Session { get; set; }
        public string ExamCategory { get; set; }
    }
    /// <summary>
    /// The header row names its limit AssignedMaxMarks, whereas the tool and mark row types call it
    /// AssignedMaximumMarks.
    /// </summary>
    public class ScholasticHeaderList
    {
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public int ExamToolId { get; set; }
        public string ExamToolName { get; set; }
        public int AssignExamToolId { get; set; }
        public int ClassId { get; set; }
        public string AssignedMaxMarks { get; set; }
    }
    /// <summary>
    /// Co-scholastic mark per student, exam and tool, with the mark kept as a string.
    /// </summary>
    public class CoscholasticList1
    {
        public int StudentId { get; set; }
        public int ExamId { get; set; }
        public string ExamCategory { get; set; }
        public string ExamToolName { get; set; }
        public int ExamToolId { get; set; }
        public string MarksObtain { get; set; }
        public string ExamName { get; set; }
    }
    public class ResultList
    {
        public int BranchId { get; set; }
        public string ExamName { get; set; }
        public int ExamId { get; set; }
        public int StudentId { get; set; }
        public string ClassId { get; set; }
        public string SectionId { get; set; }
        public string MarksObtain { get; set; }
        public string Session { get; set; }
        public string ExamCategory { get; set; }
    }
    /// <summary>
    /// Lock state per branch, session, class, section and exam, held as a bool, while
    /// ScholasticEvaluationLockingList holds a similar flag as a string.
    /// </summary>
    public class LockUnLockList
    {
        public int BranchId { get; set; }
        public string Session { get; set; }
        public string ClassId { get; set; }
        public string ClassName { get; set; }
        public string SectionId { get; set; }
        public string SectionName { get; set; }
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public bool IsLocked { get; set; }
        public string UploadDate { get; set; }
        public int CreatedBy { get; set; }
    }
    /// <summary>
    /// CompileListMarksList keeps its ids as strings, except assignedSubjects, which is an int.
    /// </summary>
    public class CompileListMarksList
    {
        public string StudentId { get; set; }
        public int assignedSubjects { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNumber { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string RollNo { get; set; }
        public string ClassId { get; set; }
        public string ClassName { get; set; }
        public string SectionId { get; set; }
        public string SectionName { get; set; }
        public string DOB { get; set; }
        public string Gender { get; set; }
        public string SubjectId { get; set; }
        public string SubjectName { get; set; }
        public string ExamId { get; set; }
        public string ExamName { get; set; }
        public string ExamToolId { get; set; }
        public string ExamToolName { get; set; }
        public string AssignExamToolId { get; set; }
        public string MarksObtain { get; set; }
        public string AssignedMaximumMarks { get; set; }
    }
    /// <summary>
    /// CompileToollist, CompilesubjectToolcount and AllCompileToollist share column names and
    /// string ids; CompilesubjectToolcount drops AssignExamToolId and AssignedMaximumMarks, and
    /// AllCompileToollist drops the subject columns too.
    /// </summary>
    public class CompileToollist
    {
        public string ClassId { get; set; }
        public string SubjectName { get; set; }
        public string SubjectId { get; set; }
        public string ExamName { get; set; }
        public string ExamId { get; set; }
        public string ExamToolName { get; set; }
        public string ExamToolId { get; set; }
        public string AssignExamToolId { get; set; }
        public string AssignedMaximumMarks { get; set; }
    }
    public class CompilesubjectToolcount
    {
        public string ClassId { get; set; }
        public string SubjectName { get; set; }
        public string SubjectId { get; set; }
        public string ExamName { get; set; }
        public string ExamId { get; set; }
        public string ExamToolName { get; set; }
        public string ExamToolId { get; set; }
    }
    /// <summary>
    /// One mark per student and tool, every field a string, including BranchId.
    /// </summary>
    public class AllCompileList
    {
        public string BranchId { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNumber { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string RollNo { get; set; }
        public string ClassId { get; set; }
        public string ClassName { get; set; }
        public string SectionId { get; set; }
        public string SectionName { get; set; }
        public string ExamId { get; set; }
        public string ExamName { get; set; }
        public string ExamCategory { get; set; }
        public string ExamToolId { get; set; }
        public string ExamToolName { get; set; }
        public string MarksObtain { get; set; }
        public string AssignExamToolId { get; set; }
    }
    public class AllCompileToollist
    {
        public string ClassId { get; set; }
        public string ExamName { get; set; }
        public string ExamId { get; set; }
        public string ExamToolName { get; set; }
        public string ExamToolId { get; set; }
    }
    /// <summary>
    /// A row type despite its verb-like name; its ids are ints and its names strings.
    /// </summary>
    public class GetStudentDetails
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int StudentId { get; set; }
        public string Session { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
    }
    public class ScholasticEvaluationLockingList
    {
        public string ClassId { get; set; }
        public string ClassName { get; set; }
        public string SectionId { get; set; }
        public string SectionName { get; set; }
        public string TermName { get; set; }
        public string SubTermName { get; set; }
        /// <summary>
        /// IsLockecd and UploadDate are strings, so the lock flag is text here.
        /// </summary>
        public string IsLockecd { get; set; }
        public string UploadDate { get; set; }
    }
}
