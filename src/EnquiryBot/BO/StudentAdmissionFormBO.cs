/*
 * Carries an admission form submitted through the enquiry bot and, through
 * ResponseStudentAdmissionFormBO, a list of such forms with a code, message and count. All fields
 * are open auto-properties with no checks, so a missing mobile number or name simply stays null.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.EnquiryBot.BO
{
    /// <summary>
    /// Admission form sent by the enquiry bot. DOB is text in dd-MM-yyyy form.
    /// </summary>
    public class StudentAdmissionFormBO
    {
        /// <summary>
        /// Plural in name but a single string; this class sets no separator or format for it.
        /// </summary>
        public string BatchTimingIds { get; set; }
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string CurrentSchool { get; set; }
        public int GenderId { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string EducationalBackground { get; set; }
        public string LandlineNo { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string DOB { get; set; }
        public string Guardian1Name { get; set; }
        /// <summary>
        /// InsertedUserID is an int while CreatedBy is a string, so the two are set separately and
        /// nothing here keeps them in step.
        /// </summary>
        public int InsertedUserID { get; set; }
        public string EmailId { get; set; }
        public int IsActive { get; set; }
        public string CreatedBy { get; set; }
    }

    public class ResponseStudentAdmissionFormBO
    {
        public List<StudentAdmissionFormBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
