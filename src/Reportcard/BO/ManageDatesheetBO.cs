/*
 * Describes one date-sheet entry with exam, class, subject, centre, date, time and an Action
 * string. Date and ExamTime are strings, so their format depends on the caller. The response type
 * wraps a list of entries with a code, a message and a count.
 */
namespace BusinessLayer.Reportcard.BO
{
    using System;
    using System.Collections.Generic;
    public class ManageDatesheetBO
    {
        public int BranchId { get; set; }
        public int Id { get; set; }
        public string Class { get; set; }
        public int ExamId { get; set; }
        public string ExaminationName { get; set; }
        public string ExamTime { get; set; }
        public string ExaminationCenter { get; set; }
        public string Subject { get; set; }
        public string Date { get; set; }
        public string Action { get; set; }
    }
    public class ResponseManageDatesheetBO
    {
        public List<ManageDatesheetBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
