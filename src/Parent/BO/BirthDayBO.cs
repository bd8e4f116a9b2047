using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for the upcoming birthdays seen by a student's parents.
    /// </summary>
    public class BirthDayBO
    {
        public int StudentId { get; set; }
        public List<BirthDayList> birthDayList { get; set; }
    }

    public class ResponseBirthDayBO
    {
        public List<BirthDayBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A student with a birthday in the coming days; RollNo and DOB are text.
    /// </summary>
    public class BirthDayList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string RollNo { get; set; }
        public string EnrollmentNo { get; set; }
        public string Gender { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public string DOB { get; set; }
    }
}
