/*
 * Defines the shapes used for co-scholastic setup and marks: one object holding filter ids, with
 * nested lists of classes, value codes, configured entries and per-student marks. ClassIdList and
 * CoscholasticValueList each wrap a single int, so a list of them carries a set of ids or codes as
 * objects. The discipline and grade-subject objects in the same namespace reuse ClassIdList,
 * CoscholasticValueList and StudentsMarksList from here.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Serves as both request and result: the ids and TermName pick what to work on, and the four
    /// lists carry the related rows.
    /// </summary>
    public class CoscholasticMasterBO
    {
        public string dtaString { get; set; }
        public string dtaString1 { get; set; }
        public string dtaString2 { get; set; }
        public string Action { get; set; }
        public int StaffId { get; set; }
        public int ExamId { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// CommonMasterCode and CommonMasterValueCode are ints here, while Common in the same
        /// namespace holds the same names as strings. Values must be converted when moving between
        /// the two.
        /// </summary>
        public int CommonMasterCode { get; set; }
        public int CommonMasterValueCode { get; set; }
        public int SubjectId { get; set; }
        public int SubSubjectId { get; set; }
        public string TermName { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public List<ClassIdList> ClassIdList { get; set; }
        public List<CoscholasticValueList> CoscholasticValueList { get; set; }
        public List<CoscholasticList> CoscholasticList { get; set; }
        public List<StudentsMarksList> StudentsMarksList { get; set; }

        

    }
    public class ResponseCoscholasticMasterBO
    {
        public List<CoscholasticMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// Holds one class id; a list of these carries several ids.
    /// </summary>
    public class ClassIdList
    {
        public int ClassId { get; set; }
    }
    public class CoscholasticValueList
    {
        public int CommonMasterValueCode { get; set; }
    }
    /// <summary>
    /// One configured entry, with ids paired with display names. UploadDate and IsActive are
    /// strings, not a date and a bool.
    /// </summary>
    public class CoscholasticList
    {
        public int Id { get; set; }
        public int CommonMasterCode { get; set; }
        public int CommonMasterValueCode { get; set; }
        public int ClassId { get; set; }
        public int SubjectId { get; set; }
        public int SubSubjectId { get; set; }
        public string SubSubject { get; set; }
        public string SubjectName { get; set; }
        public string CommonMasterValueName { get; set; }
        public string ClassName { get; set; }
        public string TermName { get; set; }
        public string UploadDate { get; set; }
        public string IsActive { get; set; }
    }
    /// <summary>
    /// One student's row of marks data. Marks, MarksObtain, GradeTerm1 and GradeTerm2 are strings,
    /// so any marks or grade text fits without conversion.
    /// </summary>
    public class StudentsMarksList
    {
        public int StaffId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CommonMasterCode { get; set; }
        public int CommonMasterValueCode { get; set; }
        public string CommonMasterValueName { get; set; }
        public string ClassName { get; set; }
        public string GradeTerm1 { get; set; }
        public string GradeTerm2 { get; set; }
        public string SectionName { get; set; }
        public string TermName { get; set; }
        public string Marks { get; set; }
        public string UploadDate { get; set; }
        public int ExamId { get; set; }
        public string ExamCategory { get; set; }
        public string ExamToolName { get; set; }
        public int ExamToolId { get; set; }
        public int AssignExamToolId { get; set; }
        public string MarksObtain { get; set; }
        public string ExamName { get; set; }
    }
    /// <summary>
    /// Pairs an exam tool's id and name with its exam's id and name.
    /// </summary>
    public class CoscholasticTools
    {
        public int ExamToolId { get; set; }
        public string ExamToolName { get; set; }
        public int ExamId { get; set; }
        public string ExamName { get; set; }
    }
}
