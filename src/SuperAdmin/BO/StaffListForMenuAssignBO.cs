/*
 * Describes staff for menu assignment: StaffListForMenuAssignBO serves both as the request
 * (Action, BranchId, StaffId, CreatedBy) and as a flat staff row, and
 * ResponseStaffListForMenuAssignBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class StaffListForMenuAssignBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public string StaffCode { get; set; }
        public string StaffName { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// JoiningDate is text, not a DateTime, so its format is whatever the producer wrote.
        /// </summary>
        public string JoiningDate { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public int CreatedBy { get; set; }
    }
    public class ResponseStaffListForMenuAssignBO
    {
        public List<StaffListForMenuAssignBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
