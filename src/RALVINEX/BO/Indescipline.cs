/*
 * Shapes for indiscipline messages. IndesciplineBO combines the filters (branch, class, section
 * and a date range), lists of students, message rows and inbuilt templates, plus the fields of a
 * single template with an Action. ResponseIndescipline wraps a list of them with a code, a message
 * and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class IndesciplineBO
    {
        public int CreatedBy { get; set; }
        public string IpAddress { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string PageName { get; set; }
        public string ComposeSMSOption { get; set; }
        public string SentType { get; set; }
        /// <summary>
        /// fromDate and toDate are plain strings, so no date format is enforced by this type.
        /// </summary>
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public List<StudentList> studentListView { get; set; }
        public List<MessageStudentList> MessageStudentList { get; set; }
        public List<IndisciplineInbuiltTemplate> IndisciplineInbuiltTemplate { get; set; }

        public string Action { get; set; }
        public string EnglishTemplate { get; set; }
        public string HindiTemplate { get; set; }
        /// <summary>
        /// IsActive is a bool here but a string in IndisciplineInbuiltTemplate, so moving a
        /// template between the two needs a conversion.
        /// </summary>
        public bool IsActive { get; set; }
        public int Id { get; set; }

    }

    public class ResponseIndescipline
    {
        public List<IndesciplineBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    public class IndisciplineInbuiltTemplate
    {
        public int Id { get; set; }
        public string EnglishTemplate { get; set; }
        public string HindiTemplate { get; set; }
        public string IsActive { get; set; }
        public string UploadDate { get; set; }
    }
}
