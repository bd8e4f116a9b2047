/*
 * A user of the greeting app, made up of a mobile number, staff id and name, company code and app
 * access id, with a response wrapper.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class GreetingAppUserBO
    {
        public string Action { get; set; }
        public string MobileNo { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string CompanyCode { get; set; }
        /// <summary>
        /// AppAccessId is a string here.
        /// </summary>
        public string AppAccessId { get; set; }
    }
    public class ResponseGreetingAppUserBO
    {
        public List<GreetingAppUserBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
