/*
 * Plain data holders for sharing files with staff. StaffSharingBO gathers the inputs: the files,
 * the target staff, the title, the description and an Action string. Next to them it carries
 * result lists of sent files, received files and per-staff delivery rows. ResponseStaffSharingBO
 * wraps a list of StaffSharingBO with a code, a message and a record count. No type here has logic
 * or initializers, so every list and string starts null and every int starts 0 until assigned.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StaffSharingBO
    {
        /// <summary>
        /// Neither list is created by the class, so code that iterates FileList or StaffList must
        /// first handle null.
        /// </summary>
        public List<FileList> FileList { get; set; }
        public List<StaffList> StaffList { get; set; }
        /// <summary>
        /// CreatedBy is a string here, while Student.CreatedBy in this namespace is an int, so
        /// copying between them needs a conversion.
        /// </summary>
        public string CreatedBy { get; set; }
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public string FileTitle { get; set; }
        public string FileTypeName { get; set; }
        public string FileDescription { get; set; }
        public string Action { get; set; }
        public string PageUrl { get; set; }
        public List<SentFileList> SentFileList { get; set; }
        public List<RecievedFileList> RecievedFileList { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// The member name starts lowercase, unlike its siblings. A serializer that matches names
        /// by exact case sees it as fileSentStaffList.
        /// </summary>
        public List<FileSentStaffList> fileSentStaffList { get; set; }
    }

    public class StaffList
    {
        public int StaffId { get; set; }
    }

    public class FileList
    {
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public int FileId { get; set; }
    }

    public class SentFileList
    {
        public int Id { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public string UploadDate { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// FileCount, SentToCount, ReadCount and UnReadCount are strings, so any sum or comparison,
        /// such as ReadCount plus UnReadCount, needs parsing first.
        /// </summary>
        public string FileCount { get; set; }
        public string SentToCount { get; set; }
        public string ReadCount { get; set; }
        public string UnReadCount { get; set; }
    }

    public class RecievedFileList
    {
        public int Id { get; set; }
        public string FileTitle { get; set; }
        public string FileDescription { get; set; }
        public string UploadDate { get; set; }
        public string SentBy { get; set; }
        public string FileCount { get; set; }
        /// <summary>
        /// IsRead is an int rather than a bool, so any nonzero value is possible. ReadDate is free
        /// text with no format enforced.
        /// </summary>
        public int IsRead { get; set; }
        public string ReadDate { get; set; }
        public int StaffId { get; set; }
    }

    public class FileSentStaffList
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string Status { get; set; }
        public string StaffName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string ImagePath { get; set; }
        public int IsRead { get; set; }
        public string ReadDate { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// responseCode is a string, so callers compare it as text. RecordCount is a separate int and
    /// is not derived from responseObject.Count.
    /// </summary>
    public class ResponseStaffSharingBO
    {
        public List<StaffSharingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
