/*
 * Data types for uploading scholastic marks. UploadStudentMarksBO carries an action string, class,
 * section and creator ids, rows of per-student subject marks, and a list of ScholasticMarksList
 * rows declared alongside scholasticMasterBO in this namespace. ResponseUploadStudentMarksBO wraps
 * a list of them with a code, a message and a count.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System.Collections.Generic;
    public class UploadStudentMarksBO
    {
        public string Action { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int CreatedBy { get; set; }
        public List<StudentMarksList> studentMarksList { get; set; }
        /// <summary>
        /// testMarksList reuses ScholasticMarksList, so changes to that class also change what this
        /// list can carry.
        /// </summary>
        public List<ScholasticMarksList> testMarksList { get; set; }
    }
    public class ResponseUploadStudentMarksBO
    {
        public List<UploadStudentMarksBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// One student and subject per row; SubjectMasterID is an int while the name fields are
    /// strings.
    /// </summary>
    public class StudentMarksList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string SubjectName { get; set; }
        public int SubjectMasterID { get; set; }
        /// <summary>
        /// Each exam column is a separate string property, so a mark stays text until it is parsed,
        /// and an unset column reads as null.
        /// </summary>
        public string PT1 { get; set; }
        public string SE1 { get; set; }
        public string NB1 { get; set; }
        public string Half_Yearly { get; set; }
        public string Yearly { get; set; }
        public string PT2 { get; set; }
        public string SE2 { get; set; }
        public string NB2 { get; set; }
    }
}
