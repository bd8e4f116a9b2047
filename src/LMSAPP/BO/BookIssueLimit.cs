/*
 * Data shapes for how many books of one issue type a class may hold. BookIssueLimit is one such
 * rule with audit fields, and ResponseBookIssueLimit wraps a list of them with a response code,
 * message and record count.
 */
using System;
using System.Collections.Generic;




namespace BusinessLayer.LMSAPP.BO
{
    public class BookIssueLimit : Common
    {
        #region Public Properties
        public long BookIssueLimitID { get; set; }
        public long Class { get; set; }
        public string ClassName { get; set; }
        public long BookIssueTypeID { get; set; }
        public string BookIssueType { get; set; }
        public long BooksCount { get; set; }
        public bool? IsActive { get; set; }
        public DateTime? CreatedOn { get; set; }
        public long? CreatedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public long? LastModifiedBy { get; set; }
        private string _status = "";
        /// <summary>
        /// The setter ignores its value and computes the text from IsActive, with null and false
        /// giving 0 and true giving 1, cast to LMSEnum.LMSStatus. The text stays "" until the
        /// setter is called after IsActive is set.
        /// </summary>
        public string ActiveStatus { get { return _status; } set { _status = LMSEnum.GetDescription((LMSEnum.LMSStatus)Convert.ToInt16(IsActive)); } }
        #endregion Public Properties

    }
    public class ResponseBookIssueLimit
    {
        public List<BookIssueLimit> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
