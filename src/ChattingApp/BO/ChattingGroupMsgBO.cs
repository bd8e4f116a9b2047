/*
 * Data shapes for group chat messages. ChattingGroupMsgBO holds one message's fields plus a list
 * of ChattingGroupMsgList rows, and ResponseChattingGroupMsgBO returns a list of those headers
 * with a code, a message and a count. The row type repeats the header fields and adds SenderName
 * and FileId.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.ChattingApp.BO
{
    public class ChattingGroupMsgBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int MessageId { get; set; }
        public int GroupId { get; set; }
        public int SenderId { get; set; }
        public string FilePath { get; set; }
        public string SenderType { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Timestamps are plain strings, so their format is whatever the producer writes; nothing
        /// here parses or checks them.
        /// </summary>
        public string CreatedOn { get; set; }
        public string IPAddress { get; set; }
        public int IsActive { get; set; }
        public List<ChattingGroupMsgList> ChattingGroupMsgList { get; set; }
    }
    public class ChattingGroupMsgList
    {
        public string SenderName { get; set; }
        public int BranchId { get; set; }
        public int MessageId { get; set; }
        public int GroupId { get; set; }
        public int SenderId { get; set; }
        public string FilePath { get; set; }
        public string SenderType { get; set; }
        public string Message { get; set; }
        public string CreatedOn { get; set; }
        public string IPAddress { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// FileId exists only on rows; the header can point to an attachment only through FilePath.
        /// </summary>
        public int FileId { get; set; }

    }
    public class ResponseChattingGroupMsgBO
    {
        public List<ChattingGroupMsgBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
