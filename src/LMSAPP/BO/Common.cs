/*
 * Provides the base fields Action, CallFor, MasterRecordID and InsertedUserID, which
 * BookIssueReturn, RackMaster and the other library masters derive from. It also provides a Value
 * and Name pair for listing enum members. Each type has a response wrapper holding a list, code,
 * message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class Common
    {
        #region Public Properties
        public string Action { get; set; }
        public string CallFor { get; set; }
        public long MasterRecordID { get; set; }
        public long? InsertedUserID { get; set; }
        #endregion Public Properties
    }
    public class ResponseCommon
    {
        public List<Common> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Pairs an int value with a name, the shape that an LMSEnum member and its GetDescription text
    /// fit into.
    /// </summary>
    public class EnumModel
    {
        #region Public Properties
        public int Value { get; set; }
        public string Name { get; set; }
        #endregion Public Properties
    }
    public class ResponseEnumModel
    {
        public List<EnumModel> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
