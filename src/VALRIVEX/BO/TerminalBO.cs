/*
 * Pairs a terminal id and name with its TransportId, and wraps a list of these rows with a
 * response code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Terminal
    {
        public int TransportId { get; set; }
        public int TerminalId { get; set; }
        public string TerminalName { get; set; }
    }

    public class ResponseTerminal
    {
        public List<Terminal> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
