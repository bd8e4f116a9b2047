using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for a student's class-test marks (pageload, subject, subjectandtesttype) and
    /// for the subjects and test types to filter by.
    /// </summary>
    public class TestMarksBO
    {
        public string Action { get; set; }
        public int StudentId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Subject { get; set; }
        public string TestType { get; set; }
        public List<SubjectList> subjectList { get; set; }
        public List<TestTyleList> testTyleList { get; set; }
        public List<TestMarksList> testMarksList { get; set; }
    }

    public class ResponseTestMarksBO
    {
        public List<TestMarksBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A subject the student has test marks in.
    /// </summary>
    public class SubjectList
    {
        public string Subject { get; set; }
    }

    /// <summary>
    /// A test type the student has marks in.
    /// </summary>
    public class TestTyleList
    {
        public string TestType { get; set; }
    }

    /// <summary>
    /// One test's marks, or one test with its totals and the marks of each subject
    /// (TestMarksListNested). Marks are text as read.
    /// </summary>
    public class TestMarksList
    {
        public string Subject { get; set; }
        public string TestType { get; set; }
        public string Title { get; set; }
        public string TestDate { get; set; }
        public string MaxMarks { get; set; }
        public string MarksObtain { get; set; }
        public string remarks { get; set; }
        public string TotalMaxMarks { get; set; }
        public string TotalMarksObtain { get; set; }
        public List<TestMarksListNested> TestMarksListNested { get; set; }
    }

    /// <summary>
    /// One subject's marks within a test.
    /// </summary>
    public class TestMarksListNested
    {
        public string Subject { get; set; }
        public string TestType { get; set; }
        public string Title { get; set; }
        public string TestDate { get; set; }
        public string MaxMarks { get; set; }
        public string MarksObtain { get; set; }
        public string remarks { get; set; }
    }
}
