/*
 * Holds filter fields and student result fields in one flat AttendanceNotMarkedBO. One object can
 * carry Action, a date range, branch, class and section as well as a student's name and contact
 * details. ResponseAttendanceNotMarkedBO wraps a list of these with a response code, message and
 * record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class AttendanceNotMarkedBO
    {
        public string Action { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        /// <summary>
        /// RollNo is a string here, while the attendance and birthday records use an int RollNo, so
        /// values moving between them need a conversion.
        /// </summary>
        public string RollNo { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
    }

    public class ResponseAttendanceNotMarkedBO
    {
        /// <summary>
        /// RecordCount is a separate field; nothing ties it to responseObject.Count.
        /// </summary>
        public List<AttendanceNotMarkedBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
