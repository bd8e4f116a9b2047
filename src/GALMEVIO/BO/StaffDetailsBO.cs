/*
 * Carries staff entries for a school. SaveGetStaffDetailsBO holds an Action, a company code, a
 * school id, the fields of one entry (designation, message, name, two photo paths, id) and a list
 * of StaffDetailsList rows with the same fields. ResponseSaveGetStaffDetailsBO wraps a list of
 * them with a code, a message and a count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class SaveGetStaffDetailsBO
    {
        public string Action { get; set; }
        public string CompanyCode { get; set; }
        public int SchoolId { get; set; }
        public string Designation { get; set; }
        public string Message { get; set; }
        public string Name { get; set; }
        public string DesignationPhoto { get; set; }
        public string MessagePhoto { get; set; }
        /// <summary>
        /// Id is a string here but an int on StaffDetailsList, so copying between them needs a
        /// conversion.
        /// </summary>
        public string Id { get; set; }
        public List<StaffDetailsList> StaffDetailsList { get; set; }
    }

    public class ResponseSaveGetStaffDetailsBO
    {
        public List<SaveGetStaffDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StaffDetailsList
    {
        public int Id { get; set; }
        public int SchoolId { get; set; }
        public string Designation { get; set; }
        public string Message { get; set; }
        public string Name { get; set; }
        public string DesignationPhoto { get; set; }
        public string MessagePhoto { get; set; }
    }
}
