/*
 * Student row shapes shared by the messaging types. StudentList carries identity, class and
 * section ids, contact numbers, the app and SMS flags as strings, and the last message's outcome.
 * MessageStudentList carries the same student and outcome fields without the ids or flags.
 */
namespace BusinessLayer.RALVINEX.BO
{
    public class StudentList
    {
        public int studentId { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public string fatherName { get; set; }
        public string ClassName { get; set; }
        public int classId { get; set; }
        public string SectionName { get; set; }
        public int sectionId { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        /// <summary>
        /// The property casing differs from MessageStudentList, for example studentId against
        /// StudentId and rollNo against RollNo. This matters to any code that matches names
        /// exactly.
        /// </summary>
        public string usedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public string SentSMS { get; set; }
        public string sentNotification { get; set; }
        public string SMSResponce { get; set; }
        public string NotificationResponse { get; set; }
        public string message { get; set; }
        public string sentMessageTemplate { get; set; }
        public string Title { get; set; }
        public int messageId { get; set; }
        public int rollNo { get; set; }
        public string EnrollmentNo { get; set; }
    }

    /// <summary>
    /// Compared with StudentList, this type drops classId, sectionId, usedApp, UsedSMS, PTCSMS and
    /// Title, and adds uploadDate as a string.
    /// </summary>
    public class MessageStudentList

    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public string fatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public int RollNo { get; set; }
        public string EnrollmentNo { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string SentSMS { get; set; }
        public string SMSResponce { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
        public string message { get; set; }
        public string SentMessageTemplate { get; set; }
        public int messageId { get; set; }
        public string uploadDate { get; set; }
    }
}
