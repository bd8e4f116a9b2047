/*
 * Homework request and result shapes. HomeworkEntities carries the branch, class, audit fields and
 * sending options, with lists of sections, homework messages and per-student delivery rows.
 * ResponseHomework wraps a list of HomeworkEntities with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class HomeworkEntities
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int CreatedBy { get; set; }
        public DateTime UploadDate { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string UpdatedIpAddress { get; set; }
        public string SectionIdList { get; set; }
        public string SentType { get; set; }
        public string ComposeSMSOption { get; set; }
        public string PageName { get; set; }
        /// <summary>
        /// ActionResult is a free string; nothing in these types limits its values.
        /// </summary>
        public string ActionResult { get; set; }
        public List<HomeworkSection> HomeworkSectionList { get; set; }
        public List<Homework> HomeworkMessageList { get; set; }
        public List<HomeworkMessageStudentList> HomeworkMessageStudentList { get; set; }
    }
    public class ResponseHomework
    {
        public List<HomeworkEntities> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }

        public int RecordCount { get; set; }
    }
    public class HomeworkSection
    {
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public string HomeworkContent { get; set; }
        public int HomeworkId { get; set; }
    }

    /// <summary>
    /// Homework ties its content to a section only by SectionId and, unlike HomeworkSection, has no
    /// HomeworkId.
    /// </summary>
    public class Homework
    {
        public int SectionId { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string HomeworkImage { get; set; }
        public string Title { get; set; }
        public string audioPath { get; set; }
        public string videoPath { get; set; }
    }
    /// <summary>
    /// Each entry holds one student's contact details, the SMS and notification outcomes as
    /// strings, and the homework content sent to that student. The SMS outcome property is spelled
    /// SMSResponse here but SMSResponce in MessageStudentList, so copying between the two types by
    /// property name misses it.
    /// </summary>
    public class HomeworkMessageStudentList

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
        public string SMSResponse { get; set; }
        public string SentNotification { get; set; }
        public string NotificationResponse { get; set; }
        public string message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string HomeworkImage { get; set; }
        public string audioPath { get; set; }
        public string videoPath { get; set; }
        public string Title { get; set; }
        public int messageId { get; set; }
        public string uploadDate { get; set; }
    }

}
