/*
 * Carries device, access, company and login fields, all as text. ResponseGetAutoLoginListBO
 * returns a list of these records with a response code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class AutoLoginBO
    {
        public string DeviceId { get; set; }
        public string AccessId { get; set; }
        public string CompanyCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class ResponseGetAutoLoginListBO
    {
        public List<AutoLoginBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
