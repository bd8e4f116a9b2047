/*
 * Links staff to a mess. MessStaffsBO holds one branch, mess, active flag and creator for the
 * request, together with StaffsList rows. Each row describes one staff member's mess link and
 * personal details. ResponseMessStaffsBO returns a list of the outer records with a code, a
 * message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MessStaffsBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int MessId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// Each row also has its own BranchId, MessId and IsActive, so these can differ from the
        /// outer values; which one counts is left to the code that reads them.
        /// </summary>
        public List<StaffsList> StaffsList { get; set; }
    }
    public class StaffsList
    {
        public int StaffMessId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        /// <summary>
        /// DOB and JoiningDate are text with no enforced format.
        /// </summary>
        public string DOB { get; set; }
        public int GenderId { get; set; }
        public string GenderName { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public string MobileNo1 { get; set; }
        public string IsActive { get; set; }
        public string JoiningDate { get; set; }
    }
    public class ResponseMessStaffsBO
    {
        public List<MessStaffsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
