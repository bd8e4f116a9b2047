/*
 * Describes a library class setting with normal and book-bank issue limits and a security amount,
 * plus Common's action fields. The response wraps a list with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class ClassMaster : Common
    {
        #region Public Properties
        public long ClassId { get; set; }
        public string ClassName { get; set; }
        public int NormalIssueLimit { get; set; }
        public int BookBankIssueLimit { get; set; }
        public decimal SecurityAmount { get; set; }
        /// <summary>
        /// ActiveStatus is a separate text field beside the nullable IsActive flag, so the two are
        /// set separately.
        /// </summary>
        public bool? IsActive { get; set; }
        public string ActiveStatus { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public long? LastModifiedBy { get; set; }
        #endregion Public Properties
    }
    public class ResponseClassMaster
    {
        public List<ClassMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
