/*
 * The same shape as MessStaffsBO, but for students. The outer record holds the branch, mess,
 * active flag and creator. Each StudentsList row adds class, section and parent names to one
 * student's mess link. ResponseMessStudentsBO returns a list of the outer records with a code, a
 * message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MessStudentsBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int MessId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// The rows repeat BranchId, MessId and IsActive, so they can disagree with the outer
        /// fields.
        /// </summary>
        public List<StudentsList> StudentsList { get; set; }
    }
    public class StudentsList
    {
        public int StudentMessId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string DOB { get; set; }
        public int GenderId { get; set; }
        public string GenderName { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public string MobileNo1 { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        /// <summary>
        /// ClassId and SectionId come with their display names, and keeping each id in step with
        /// its name is up to the code that fills the row.
        /// </summary>
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public string IsActive { get; set; }
        /// <summary>
        /// The dates here are text, and no format is checked.
        /// </summary>
        public string JoiningDate { get; set; }
    }
    public class ResponseMessStudentsBO
    {
        public List<MessStudentsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
