/*
 * Describes a book as listed for a student, with title, action date, class, subject, estimation
 * date, rack, row and status. FilterIn, FilterFor and FilterText carry the search terms. The
 * response names its list studentBookRecords rather than responseObject, so it serializes under
 * that name.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class StudentBookRecord : Common
    {
        #region Public Properties
        public string Title { get; set; }
        public DateTime ActionDate { get; set; }
        public string ClassName { get; set; }
        public string SubjectName { get; set; }
        public string EstimationDate { get; set; }
        public string RackNo { get; set; }
        public int RowNo { get; set; }
        public string Status { get; set; }
        public int FilterIn { get; set; }
        public int FilterFor { get; set; }
        public string FilterText { get; set; }
        #endregion Public Properties
    }
    public class ResponseStudent
    {
        public List<StudentBookRecord> studentBookRecords { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
