/*
 * Plain property bags for weekly question-and-answer reports. WeeklyReportBO gathers branch,
 * class, section, student, creator and date fields with lists of question, answer-count, student
 * and upload-date rows. ResponseWeeklyReportBO wraps a list of WeeklyReportBO with a code, a
 * message and a count. None of the classes has logic; every list property starts as null and every
 * int at 0 until something assigns it.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// One question paired with one answer, each with an int id and its text.
    /// </summary>
    public class QuestionList
    {
        public int QuestionId { get; set; }
        public string Question { get; set; }
        public int AnswerId { get; set; }
        public string Answer { get; set; }
    }

    public class WeeklyReportBO
    {
        /// <summary>
        /// AnswerList and QuestionList share the element type QuestionList. Inside this class the
        /// name QuestionList can mean either the property or the type, and C# picks by context.
        /// </summary>
        public List<QuestionList> AnswerList { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// ReportUploadDate is a plain string, so no date format is checked on assignment.
        /// </summary>
        public string ReportUploadDate { get; set; }
        public List<QuestionList> QuestionList { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CreatedBy { get; set; }
        public List<AnswerCountList> AnswerCountList { get; set; }
        /// <summary>
        /// Action is a free string; nothing in these types limits its values.
        /// </summary>
        public string Action { get; set; }
        public List<MarkAndNotMarkAnswerStudentList> MarkAndNotMarkAnswerStudentList { get; set; }
        public List<StudentQuestionAnswerList> StudentQuestionAnswerList { get; set; }
        public List<ReportUploadDateList> ReportUploadDateList { get; set; }
    }

    /// <summary>
    /// Envelope returned around report data: responseObject may hold several WeeklyReportBO objects
    /// next to a code and a message.
    /// </summary>
    public class ResponseWeeklyReportBO
    {
        public List<WeeklyReportBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// RecordCount is assigned on its own; nothing ties it to responseObject.Count.
        /// </summary>
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Per-class-and-section answer tally, with ids as ints and names and dates as strings.
    /// </summary>
    public class AnswerCountList
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// The counts are strings, so "30" + "12" gives "3012"; parse them to 30 and 12 before any
        /// arithmetic to get 42.
        /// </summary>
        public string TotalStudent { get; set; }
        public string NotMarkAnswer { get; set; }
        public string MarkAnswer { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
        public string ReportUploadDate { get; set; }
        public string ForGetDataDate { get; set; }
    }

    /// <summary>
    /// One student row for either the marked or the not-marked group; the class itself does not
    /// record which group it belongs to.
    /// </summary>
    public class MarkAndNotMarkAnswerStudentList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string ImagePath { get; set; }
    }

    /// <summary>
    /// One student's answer to one question, with two separate date strings that nothing here keeps
    /// in step.
    /// </summary>
    public class StudentQuestionAnswerList
    {
        public int QuestionId { get; set; }
        public string Question { get; set; }
        public int AnswerId { get; set; }
        public string Answer { get; set; }
        public string ReportUploadDate { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// Two string forms of an upload date; the class does not convert one into the other.
    /// </summary>
    public class ReportUploadDateList
    {
        public string ReportUploadDate { get; set; }
        public string ReportUploadDateNew { get; set; }
    }
}
