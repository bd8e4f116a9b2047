/*
 * Data types for uploading co-scholastic marks. UploadCoScholasticMarksBO carries an action
 * string, class and section ids, a creator id and two lists of per-student subject marks.
 * ResponseUploadCoScholasticMarksBO wraps a list of them with a code, a message and a count.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System.Collections.Generic;
    public class UploadCoScholasticMarksBO
    {
        public string Action { get; set; }
        /// <summary>
        /// ClassId and SectionId are strings here, while UploadStudentMarksBO holds them as int.
        /// </summary>
        public string ClassId { get; set; }
        public string SectionId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// marksList and studentCoScholasticMarksList share one element type; nothing here says
        /// which one a caller fills.
        /// </summary>
        public List<StudentCoScholasticMarksList> marksList { get; set; }
        public List<StudentCoScholasticMarksList> studentCoScholasticMarksList { get; set; }
    }
    public class ResponseUploadCoScholasticMarksBO
    {
        public List<UploadCoScholasticMarksBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// One student's mark in one subject, with identity fields repeated on every row.
    /// </summary>
    public class StudentCoScholasticMarksList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Marks is a string, so any text fits and no range is checked.
        /// </summary>
        public string Marks { get; set; }
    }
}
