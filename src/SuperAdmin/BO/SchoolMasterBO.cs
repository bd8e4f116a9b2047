/*
 * SchoolMasterBO only pairs an Action string with a list of SchoolMasterList rows, and
 * ResponseSchoolMasterBO returns these bundles with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SchoolMasterBO
    {
        public string Action { get; set; }
        public List<SchoolMasterList> schoolMasterList { get; set; }
    }
    public class ResponseSchoolMasterBO
    {
        public List<SchoolMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
