using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for the upcoming wedding anniversaries of parents, seen by a student's
    /// parents.
    /// </summary>
    public class ParentAnniversaryBO
    {
        public int StudentId { get; set; }
        public List<ParentAnniversaryList> parentAnniversaryList { get; set; }
    }

    public class ResponseParentAnniversaryBO
    {
        public List<ParentAnniversaryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A student whose parents' anniversary is in the coming days; RollNo and the date are text.
    /// </summary>
    public class ParentAnniversaryList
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
        public string anniversaryDate { get; set; }
    }
}
