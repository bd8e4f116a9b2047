/*
 * Lists app access types. AppAccessTypeBO holds an Action string and a list of AppAccessTypeList
 * entries, each with an access name, a type id, a dashboard URL, BrId and AppAccessId.
 * ResponseAppAccessTypeBO returns a list of these with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AppAccessTypeBO
    {
        public string Action { get; set; }
        public List<AppAccessTypeList> appAccessTypeList { get; set; }
    }
    public class AppAccessTypeList
    {
        public string AppAccess { get; set; }
        public int AppAccessTypeId { get; set; }
        public string DashboardURL { get; set; }
        public int BrId { get; set; }
        public int AppAccessId { get; set; }
    }
    public class ResponseAppAccessTypeBO
    {
        public List<AppAccessTypeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
