/*
 * Shapes for homework listed per section: SectionHomework pairs a branch and class with a list of
 * homework entries, and ResponseSectionHomework wraps a list of them with a code, a message and a
 * count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class SectionHomework
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public List<HomeworkList> objHomeworkList { get; set; }
    }
    public class ResponseSectionHomework
    {
        public List<SectionHomework> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
    /// <summary>
    /// HomeworkList has the same property names and types as HomeworkSection1, including UploadDate
    /// as a string.
    /// </summary>
    public class HomeworkList
    {
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public int HomeworkId { get; set; }
        public string Message { get; set; }
        public string SentMessageTemplate { get; set; }
        public string HomeworkImage { get; set; }
        public string Title { get; set; }
        public string audioPath { get; set; }
        public string videoPath { get; set; }
        public string UploadDate { get; set; }
    }
}
