/*
 * Data shapes for a student's book bank security deposit. BookBankSecurity holds one deposit's
 * amount, issue and return dates and audit fields, and ResponseBookBankSecurity wraps a list of
 * them with a response code, message and record count.
 */
using System;
using System.Collections.Generic;



namespace BusinessLayer.LMSAPP.BO
{
    public class BookBankSecurity : Common
    {
        #region Public Properties
        public long BookBankSecurityID { get; set; }
        public long StudentID { get; set; }
        public string StudentName { get; set; }
        public decimal SecurityAmount { get; set; }
        public bool IsReturned { get; set; }
        public DateTime ReturnDate { get; set; }
        public DateTime IssueDate { get; set; }
        public bool? IsActive { get; set; }
        public DateTime? CreatedOn { get; set; }
        public long? CreatedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public long? LastModifiedBy { get; set; }
        private string _status = "";
        /// <summary>
        /// The setter ignores the assigned value and derives the text from IsActive: null and false
        /// convert to 0 and true to 1, which is cast to LMSEnum.LMSStatus and described. The getter
        /// returns "" until the setter has run, so assign it after IsActive.
        /// </summary>
        public string ActiveStatus { get { return _status; } set { _status = LMSEnum.GetDescription((LMSEnum.LMSStatus)Convert.ToInt16(IsActive)); } }
        #endregion Public Properties
    }
    public class ResponseBookBankSecurity
    {
        public List<BookBankSecurity> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
