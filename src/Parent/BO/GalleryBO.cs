using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Parent.BO
{
    /// <summary>
    /// Request record for the gallery images and videos sent to a student. Action "date" filters by
    /// FromDate and ToDate.
    /// </summary>
    public class GalleryBO
    {
        public string Action { get; set; }
        public int StudentId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<GalleryList> gallerylist { get; set; }
    }

    public class ResponseGalleryBO
    {
        public List<GalleryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One gallery message (image or video) sent to the student, with its delivery state.
    /// </summary>
    public class GalleryList
    {
        public int MessageId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ImagePath { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string MobileNo { get; set; }
        public string Message { get; set; }
        public string SMSResponse { get; set; }
        public int RollNo { get; set; }
        public string EnrollmentNo { get; set; }
        public string SentSMS { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
        public string UploadDate { get; set; }
        public string IsRead { get; set; }
        public string GalleryImagePath { get; set; }
        public string ImageThumbPath { get; set; }
        public string VideoPath { get; set; }
        public string VideoThumbPath { get; set; }
    }
}
