/*
 * A transport entry (id and name) and a response that returns a list of them with a code and
 * message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class Transport
    {
        public int TransportId { get; set; }
        public string TransportName { get; set; }
    }

    public class ResponseTransport
    {
        public List<Transport> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
