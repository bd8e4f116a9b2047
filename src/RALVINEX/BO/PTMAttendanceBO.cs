/*
 * Data classes for attendance records. PTMAttendanceBO carries a branch, class, section and
 * attendance date with a list of PTMList student rows. ResponsePTMAttendanceBO wraps a list of
 * PTMAttendanceBO with a code, a message and a record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class PTMList
    {
        /// <summary>
        /// Every field of a row is a string, StudentId and RollNo included, unlike the int ids on
        /// PTMAttendanceBO; AttendanceDate appears on both levels.
        /// </summary>
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string ImagePath { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string AttendanceDate { get; set; }
        public string AttendanceStatus { get; set; }
        public string Remarks { get; set; }
    }

    public class PTMAttendanceBO
    {
        public int ClassId { get; set; }
        public int BranchId { get; set; }
        public int SectionId { get; set; }
        public string AttendanceDate { get; set; }
        public List<PTMList> PTMList { get; set; }
        public int CreatedBy { get; set; }
    }

    public class ResponsePTMAttendanceBO
    {
        public List<PTMAttendanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
