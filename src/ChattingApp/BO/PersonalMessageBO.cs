/*
 * One flat shape for personal messages, used both as the request and as the rows of
 * ResponsePersonalMessageBO. It holds the sender and receiver, the text, a file path and dates,
 * together with class, section and student details.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.ChattingApp.BO
{
    public class PersonalMessageBO
    {
        public string Action { get; set; }
        public int SenderId { get; set; }
        public int ReciverId { get; set; }
        public string FilePath { get; set; }
        public string Message { get; set; }
        public string ReciverType { get; set; }
        public string SenderType { get; set; }
        public bool IsActive { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// SentDate and DeleteDate are strings, so no date parsing or validation happens on this
        /// type.
        /// </summary>
        public string SentDate { get; set; }
        public string DeleteDate { get; set; }
        public string SectionName { get; set; }
        public string ClassName { get; set; }

        public int MessageId { get; set; }
       public int ClassId { get; set; }
       public int SectionId { get; set; }
        /// <summary>
        /// StudentMasterId is a string, while the other ids on this type are ints.
        /// </summary>
        public string StudentMasterId { get; set; }
        public string StudentName { get; set; }

        public string RecivedMessages { get; set; }
        public string lastMessage { get; set; }
    }
    public class ResponsePersonalMessageBO
    {
        public List<PersonalMessageBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
