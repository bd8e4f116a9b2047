/*
 * Carries report-card exam setup between layers: ReportCardTestTypeBO is the request or filter
 * object, holding single keys such as ClassId, ExamId and SubjectId beside lists of class,
 * test-type, subject-tool and max-mark rows, while ReportCardTestTypeList is the flat row returned
 * inside ResponseReportCardTestTypeBO. No type here validates or links its fields, so which
 * singular keys and which lists are filled is decided by the code that builds the object. Lists
 * start null because no constructor creates them.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class ReportCardTestTypeBO
    {
        /// <summary>
        /// The property shares its name with its element type, which C# resolves by context;
        /// renaming either one means checking both uses.
        /// </summary>
        public List<ClassIdList> ClassIdList { get; set; }
        public List<TestTypeList> TestTypeList { get; set; }
        public int BranchId { get; set; }
        public string TermName { get; set; }
        public int CreatedBy { get; set; }
        public int Id { get; set; }
        public int ClassId { get; set; }
        /// <summary>
        /// Holds result rows, separate from the input lists above; an object can carry both at
        /// once.
        /// </summary>
        public List<ReportCardTestTypeList> ReportCardTestTypeList { get; set; }
        public string Action { get; set; }
        public string ExamName { get; set; }
        public string ExamCode { get; set; }
        public string ExamCategory { get; set; }
        public string ExamMonth { get; set; }
        public string Session { get; set; }
        public string ExamStatus { get; set; }
        public int SchoolId { get; set; }
        public int ExamId { get; set; }
        public string ExamToolName { get; set; }
        public int ExamToolId { get; set; }
        public List<ExamSubjectToolList> ExamSubjectToolList { get; set; }
        public int SubjectId { get; set; }
        public List<MaxMarksList> MaxMarksList { get; set; }
        public string ExamSemiToolName { get; set; }
        public int ExamSemiToolId { get; set; }
        public List<ClassNameList> ClassNameList { get; set; }
        public int SemiToolId { get; set; }
        /// <summary>
        /// dtasstring is a free string with no format enforced by this class.
        /// </summary>
        public string dtasstring { get; set; }
    }

    public class ResponseReportCardTestTypeBO
    {
        public List<ReportCardTestTypeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class ReportCardTestTypeList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int CommonMasterValueCode { get; set; }
        public string TermName { get; set; }
        public string TestType { get; set; }
        public string UploadDate { get; set; }
        public string ClassName { get; set; }
        /// <summary>
        /// Maximum marks and the ConvertNoInto value are held as text, not numbers, so any
        /// arithmetic on them needs parsing first.
        /// </summary>
        public string AssignedMaximumMarks { get; set; }
        public int ExamId { get; set; }
        public string ExamName { get; set; }
        public string ExamCode { get; set; }
        public string Session { get; set; }
        public string ExamStatus { get; set; }
        public string ExamCategory { get; set; }
        public string ExamMonth { get; set; }
        public string CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public string UserName { get; set; }
        public int ExamToolId { get; set; }
        public string ExamToolName { get; set; }
        public string ExamToolStatus { get; set; }
        public string SubjectName { get; set; }
        public int SubjectId { get; set; }
        public string ToolsList { get; set; }
        public int ToolId { get; set; }
        public string ToolName { get; set; }
        /// <summary>
        /// The spelling differs from AssignExamToolId in MaxMarksList; code copying between the two
        /// must name each one exactly.
        /// </summary>
        public int AssignedExamToolId { get; set; }
        public string ConvertNoInto { get; set; }
        public int ExamSemiToolId { get; set; }
        public string ExamSemiToolName { get; set; }
        public string ExamSemiToolStatus { get; set; }
        public int SchoolId { get; set; }
    }

    public class ExamToolList
    {
        public int ExamToolId { get; set; }
        public string ExamToolName { get; set; }
    }

    public class ClassIdList
    {
        public int ClassId { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
    }

    public class TestTypeList
    {
        public int CommonMasterValueCode { get; set; }
        public string TestType { get; set; }
    }

    /// <summary>
    /// Each entry carries the full key set of school, branch, session, class, exam, subject, tool
    /// and semi-tool, so a row stands on its own without the outer object's keys.
    /// </summary>
    public class ExamSubjectToolList
    {
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string Session { get; set; }
        public int ClassId { get; set; }
        public int ExamId { get; set; }
        public int SubjectId { get; set; }
        public int ExamToolId { get; set; }
        public int ExamSemiToolId { get; set; }
    }

    /// <summary>
    /// Pairs an assigned exam tool id with its maximum marks and ConvertNoInto value, the last two
    /// as strings.
    /// </summary>
    public class MaxMarksList
    {
        public int AssignExamToolId { get; set; }
        public string AssignedMaximumMarks { get; set; }
        public string ConvertNoInto { get; set; }
    }

    public class ClassNameList
    {
        public string ClassName { get; set; }
    }
}
