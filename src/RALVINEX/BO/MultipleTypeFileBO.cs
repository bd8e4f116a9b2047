/*
 * Data classes for files and the students they are sent to. MultiTypeFileBO carries the filters
 * and the file being sent: branch, class, section, subject, category, date range, schedule, title,
 * type and description. It also holds lists of grouped file summaries, per-student rows and
 * notification records. ResponseMultiTypeFileBO wraps a list of MultiTypeFileBO with a code, a
 * message and a record count. FileStudentList describes one student's copy of a file,
 * FileGroupList one summary row and StudentNotificationRecord one prepared message. Lists start
 * null and ints start at 0.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class MultiTypeFileBO
    {
        public string ActionResult { get; set; }
        public int BranchId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int CreatedBy { get; set; }
        public string CategoryCode { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        /// <summary>
        /// SubjectId is a string here, unlike the int ClassId and SectionId beside it, so any code
        /// that treats a subject id as an int must convert it.
        /// </summary>
        public string SubjectId { get; set; }
        public List<FileGroupList> filegrouplist { get; set; }
        /// <summary>
        /// ClassListId, StudentIdList, filePathList, FileIdList and studentFileHistoryIdList are
        /// plain strings, not lists, so any multiple values travel inside one string whose format
        /// is set by the code that fills it.
        /// </summary>
        public string ClassListId { get; set; }
        public string StudentIdList { get; set; }
        public string filePathList { get; set; }
        public string FileTitle { get; set; }
        public string FileType { get; set; }
        public string FileDescription { get; set; }
        public string MagazinePath { get; set; }
        public string UploadDate { get; set; }
        public string SentTo { get; set; }
        public string FileCategoryName { get; set; }
        public string composeSMSOption { get; set; }
        public string pageName { get; set; }
        public string SentType { get; set; }
        public List<FileStudentList> studentList { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public int FeeGroupId { get; set; }
        public string ScheduleTime { get; set; }
        /// <summary>
        /// IsScheduleWise is a bool, while ScheduleTime, StartDate, EndDate, StartTime and EndTime
        /// are strings whose format and order this class does not check.
        /// </summary>
        public bool IsScheduleWise { get; set; }
        public string Title { get; set; }
        public string dtasstring { get; set; }
        public string FileId { get; set; }
        public string FileIdList { get; set; }
        /// <summary>
        /// IsActive and AdmissionStatus are strings here, not bool or int flags.
        /// </summary>
        public string IsActive { get; set; }
        public string AdmissionStatus { get; set; }
        public string studentFileHistoryIdList { get; set; }
        public List<StudentNotificationRecord> StudentNotificationRecord { get; set; }
    }

    public class ResponseMultiTypeFileBO
    {
        public List<MultiTypeFileBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FileStudentList
    {
        public int studentFileHistoryId { get; set; }
        public string CategoryName { get; set; }
        public int StudentId { get; set; }
        public int RollNo { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string EnrollmentNo { get; set; }
        public string ImagePath { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public string uploadDate { get; set; }
        public string NotificationResponse { get; set; }
        public string MagazinePath { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int FileId { get; set; }
        public string StudentFileStatus { get; set; }
        public string IsRead { get; set; }
        public string ReadDate { get; set; }
    }

    public class FileGroupList
    {
        /// <summary>
        /// FileCount, totlaStudent, StudentReply and StudentNotReply are strings, so they must be
        /// parsed before any sum or comparison.
        /// </summary>
        public string FileCount { get; set; }
        public string CategoryName { get; set; }
        public string totlaStudent { get; set; }
        public string fileCategoryCode { get; set; }
        public string FilePath { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public string UploadDate { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public int FileId { get; set; }
        public string SenderName { get; set; }
        public string StudentNotReply { get; set; }
        public string StudentReply { get; set; }
        public string MagazinePath { get; set; }
        public string SubjectName { get; set; }
        public string SentBy { get; set; }
        /// <summary>
        /// EditStatus is the only bool in this row; FileStatus beside it is free text.
        /// </summary>
        public bool EditStatus { get; set; }
        public string FileStatus { get; set; }
        public string FileType { get; set; }
        public string StartDate { get; set; }
        public string StartTime { get; set; }
        public string EndDate { get; set; }
        public string EndTime { get; set; }
    }

    /// <summary>
    /// Every field here is a string, StudentId and studentFileHistoryId included, unlike
    /// FileStudentList, where both are ints.
    /// </summary>
    public class StudentNotificationRecord
    {
        public string studentFileHistoryId { get; set; }
        public string StudentId { get; set; }
        public string Mobile1 { get; set; }
        public string SentMessageTemplate { get; set; }
        public string Title { get; set; }
        public string UsedApp { get; set; }
        public string UsedSMS { get; set; }
        public string PTCSMS { get; set; }
        public string Subjectname { get; set; }
    }
}
