/*
 * Generic response envelope with a result list, a code, a message and a record count. The
 * parameterless constructor leaves every member null or zero, and the other constructor sets all
 * four, with the list defaulting to null.
 */
using System.Collections.Generic;

namespace BusinessLayer.CommonClass
{
    public class ResponseClass<T>
    {
        public List<T> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int recordCount { get; set; }

        public ResponseClass() { }
        public ResponseClass(string rMessage, string rCode,int rCount, List<T> list = null) 
        {
            responseMessage = rMessage;
            responseCode = rCode;
            recordCount = rCount;
            responseObject = list;
        }
    }
}
