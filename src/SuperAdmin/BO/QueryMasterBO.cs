/*
 * QueryMasterBO carries one query with its reply, its sender and receiver access ids, its class
 * and section, a date range and display names, plus a QueryList of query id and access id pairs.
 * ResponseQueryMasterBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class QueryMasterBO
    {
        public string Action { get; set; }
        public int QueryId { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public string FileType { get; set; }
        public string Query { get; set; }
        /// <summary>
        /// AppAccessIdFrom and AppAccessIdTo are separate ints, and nothing here requires them to
        /// differ.
        /// </summary>
        public int AppAccessIdFrom { get; set; }
        public int AppAccessIdTo { get; set; }
        public string CreatedBy { get; set; }
        public string Time { get; set; }
        public string SentMessageTime { get; set; }
        public int IsActive { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
        public string Reply { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        /// <summary>
        /// ToDate and FromDate are strings with no parsing and no check on their order.
        /// </summary>
        public string ToDate { get; set; }
        public string FromDate { get; set; }
        public string AppType { get; set; }
        public string BranchName { get; set; }
        public string StudentName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        /// <summary>
        /// This list is null until it is assigned, and nothing prevents duplicate QueryId entries.
        /// </summary>
        public List<QueryList> QueryList { get; set; }
        public string Module { get; set; }
    }
    public class QueryList
    {
        public int QueryId { get; set; }
        public int AppAccessId { get; set; }
    }
    public class ResponseQueryMasterBO
    {
        public List<QueryMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
