/*
 * Groups the data for admit cards. PrintAdmitBO carries branch, class, section, exam and student
 * selectors and two lists. StudentDetailsList rows hold names, class, exam, photo, roll number,
 * contact details and branch logo and signature paths; SubjectDateList rows pair a subject with a
 * date and a day name. ResponsePrintAdmitBO wraps a list of PrintAdmitBO with a code, a message
 * and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class PrintAdmitBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int ExamId { get; set; }
        public List<StudentDetailsList> StudentDetailsList { get; set; }
        public List<SubjectDateList> SubjectDateList { get; set; }
        /// <summary>
        /// StudentId is a string while the other selectors are ints, so it reads as null, not 0,
        /// when unset.
        /// </summary>
        public string StudentId { get; set; }
    }

    public class ResponsePrintAdmitBO
    {
        public List<PrintAdmitBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StudentDetailsList
    {
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public int BranchId { get; set; }
        public string ExaminationName { get; set; }
        public string ExaminationCenter { get; set; }
        public string ExamTime { get; set; }
        public string ImagePath { get; set; }
        public int RollNo { get; set; }
        public string EmailId { get; set; }
        public string MobileNo1 { get; set; }
        public string AddressLine1 { get; set; }
        public string MotherName { get; set; }
        public string DOB { get; set; }
        public string BranchLogo { get; set; }
        public string BranchName { get; set; }
        public string TeacherSignaturePath { get; set; }
        public string Session { get; set; }
    }

    public class SubjectDateList
    {
        public string Subject { get; set; }
        /// <summary>
        /// date is a string, and DayName is stored beside it rather than derived from it, so the
        /// two can disagree if they are set separately.
        /// </summary>
        public string date { get; set; }
        public string DayName { get; set; }
    }
}
