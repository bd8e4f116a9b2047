/*
 * Carries a request to assign a bed to a student within a branch, plus a response envelope of
 * result list, code, message and record count like the API responses above.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Hostel.BO
{
    /// <summary>
    /// Class for the Business Objects(BO) for Hostel
    /// </summary>
    public class AssignBedToStudentBO
    {
        public int BedId { get; set; }
        public int StudentId { get; set; }
        public int GenderId { get; set; }
        public string Gender { get; set; }
        public int AssignedId { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// UploadDate is kept as a string, so no date format is enforced here.
        /// </summary>
        public string UploadDate { get; set; }
        public string Action { get; set; }
        public int BranchId { get; set; }
    }
    public class ResponseAssignBedToStudentBO
    {
        public List<AssignBedToStudentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
