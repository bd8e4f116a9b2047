/*
 * Holds lecture and class-availability data. TimeTableBO is the request, with branch, class,
 * section and date keys and one lecture number and time. It carries lecture rows in lectureList
 * and class and section rows by date and lecture in ClassNotAvailList, and ResponseTimeTableBO
 * wraps such records with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.TimeTable.BO
{
    /// <summary>
    /// Request and response carrier for the lecture master and the class-not-available calls.
    /// </summary>
    public class TimeTableBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int lectureNo { get; set; }
        /// <summary>
        /// lectureTime is free text, so its layout is whatever the producer stored.
        /// </summary>
        public string lectureTime { get; set; }
        public int CreatedBy { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string Date { get; set; }
        public List<LectureList> lectureList { get; set; }
        public List<ClassNotAvailList> ClassNotAvailList { get; set; }
    }
    public class LectureList
    {
        public int BranchId { get; set; }
        public int lectureNo { get; set; }
        public string lectureTime { get; set; }
    }
    public class ClassNotAvailList
    {
        /// <summary>
        /// LectNo is an int and LectureNo a string; both are kept, and nothing here derives one
        /// from the other.
        /// </summary>
        public int LectNo { get; set; }
        public string Date { get; set; }
        public int BranchId { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string LectureNo { get; set; }
    }

    public class ResponseTimeTableBO
    {
        public List<TimeTableBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
