/*
 * Declares two plain data types; ResponseTransport carries a response code, a message and a record
 * count.
 */
namespace BusinessLayer.RALVINEX.BO
{
    public class TransportStudentList
    {
    }

    public class ResponseTransport
    {
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
