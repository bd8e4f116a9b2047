/*
 * Holds per-student app and SMS flags for one branch, class and section. AppAndSMSSettingHostelBO
 * carries the selection, an Action, the StudentSettingHostelList rows and the UserNameHostelList
 * entries. ResponseAppAndSMSSettingHostelBO returns a list of such objects with a code, a message
 * and a count. These members match AppAndSMSSettingBO field for field, except for the list names.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class StudentSettingHostelList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// In the rows, classId, SectionId and BatchId are strings, while the request's ClassId and
        /// SectionId are ints, so comparing them needs a conversion.
        /// </summary>
        public string classId { get; set; }
        public string ClassName { get; set; }
        public string SectionId { get; set; }
        public string SectionName { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string ImagePath { get; set; }
        public string DOB { get; set; }
        /// <summary>
        /// UsedApp, UsedSMS, PTCSMS and TransportSMS are strings, so no fixed on/off values are
        /// enforced here.
        /// </summary>
        public string UsedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public string TransportSMS { get; set; }
        public string BatchId { get; set; }
    }

    public class AppAndSMSSettingHostelBO
    {
        public string Action { get; set; }
        public List<StudentSettingHostelList> StudentSettingHostelList { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int BranchId { get; set; }
        public string AppaccessId { get; set; }
        public List<UserNameHostelList> UserNameHostelList { get; set; }
    }

    public class ResponseAppAndSMSSettingHostelBO
    {
        public List<AppAndSMSSettingHostelBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class UserNameHostelList
    {
        public string UserName { get; set; }
        /// <summary>
        /// BranchId for each user name is text, but on the request it is an int.
        /// </summary>
        public string BranchId { get; set; }
    }
}
