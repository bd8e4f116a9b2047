/*
 * Plain data carriers for a module-wise exam check. A request names a module and a student, and it
 * can carry a list of per-question check rows. The response returns student rows with a code, a
 * message and a count. Nothing here validates input: unset lists are null and unset ints are 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudentExamModulewise
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
        public string EnrollmentNo { get; set; }
        public string RollNo { get; set; }
    }

    public class ExcelCheckModule
    {
        public string CheckerAnswer { get; set; }
        public string CheckerComment { get; set; }
        public int QuestionId { get; set; }
        /// <summary>
        /// QuestionMark is text, so no numeric range check is made here; a caller that needs a
        /// number must parse it.
        /// </summary>
        public string QuestionMark { get; set; }
        public int StudentId { get; set; }
    }

    public class RequestStudentExamModulewise
    {
        public int ModuleId { get; set; }
        public int StudentId { get; set; }
        public string InsertedUserID { get; set; }
        /// <summary>
        /// Null unless assigned; each row carries its own StudentId beside the request's StudentId,
        /// and nothing keeps the two equal.
        /// </summary>
        public List<ExcelCheckModule> lstExcel { get; set; }
    }

    public class ResponseStudentExamModulewise
    {
        public List<StudentExamModulewise> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
