/*
 * Carries gallery uploads as plain data. GalleryBO holds one upload's title, message, image and
 * video paths with their thumbnails, and send options. It nests one GalleryList row per recipient
 * student. ResponseGalleryBO wraps a list of GalleryBO with a code, message and record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    /// <summary>
    /// One recipient's row: student details, the gallery media and thumbnail paths, and the SMS and
    /// notification results.
    /// </summary>
    public class GalleryList
    {
        public int ImageId { get; set; }
        public int StudentId { get; set; }
        public int RollNo { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string EnrollmentNo { get; set; }
        /// <summary>
        /// ImagePath is the student's picture, while GalleryImagePath and ImageThumbPath below are
        /// the gallery media. They are separate fields and are filled independently.
        /// </summary>
        public string ImagePath { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string GalleryImagePath { get; set; }
        public string ImageThumbPath { get; set; }
        public string Title { get; set; }
        public string SentSMS { get; set; }
        public string SMSResponse { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
        public string VideoPath { get; set; }
        public string VideoThumbPath { get; set; }
        public string UsedApp { get; set; }
        public string UsedSMS { get; set; }
        /// <summary>
        /// RALVINEX is a string field like UsedApp and UsedSMS; its values are set by the code that
        /// fills the row.
        /// </summary>
        public string RALVINEX { get; set; }
    }

    public class GalleryBO
    {
        public string ActionResult { get; set; }
        public int BranchId { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
        public List<GalleryList> galleryStudentList { get; set; }
        public string composeSMSOption { get; set; }
        public string pageName { get; set; }
        public string SentType { get; set; }
        /// <summary>
        /// The media paths here describe the upload as a whole; each GalleryList row keeps its own
        /// copies.
        /// </summary>
        public string ImagePath { get; set; }
        public string ImageThumbPath { get; set; }
        public int CreatedBy { get; set; }
        public string VideoPath { get; set; }
        public string VideoThumbPath { get; set; }
    }

    public class ResponseGalleryBO
    {
        public List<GalleryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
