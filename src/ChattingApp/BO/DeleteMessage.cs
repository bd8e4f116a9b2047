/*
 * Carries an Action and a list of message ids for deletion, with a response wrapper holding a list
 * of such requests plus a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.ChattingApp.BO
{
    public  class DeleteMessageBo
    {
        public string Action { get; set; }
        public List<MessageList> MessageList { get; set; }

    }
    public class MessageList
    {
        /// <summary>
        /// Kept as a string, unlike the int MessageId on the chat message types.
        /// </summary>
        public string MessageId { get; set; }

    }
    public class ResponseDeleteMessageBo
    {
        public List<DeleteMessageBo> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
