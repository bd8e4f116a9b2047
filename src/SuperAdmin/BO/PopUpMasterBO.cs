/*
 * PopUpMasterBO holds one pop-up's content, target, date window, reminder count and audit values,
 * and ResponsePopUpMasterBO returns a list of them with a code, a message and a count. No member
 * has any logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class PopUpMasterBO
    {
        public string Action { get; set; }
        public int PopUpId { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string Popuptype { get; set; }
        public string PopUpTypeUrl { get; set; }
        public string Message { get; set; }
        public string PopUpTitle { get; set; }
        /// <summary>
        /// DateFrom and DateTo are strings, so nothing here checks that they parse or that DateFrom
        /// is not after DateTo.
        /// </summary>
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string PopUpClose { get; set; }
        /// <summary>
        /// This is an int with no bounds check, so zero or negative values pass through unchanged.
        /// </summary>
        public int PopUpRemindCount { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int AppAccessId { get; set; }
        public string CompanyName { get; set; }
        public string BranchName { get; set; }
        public string IpAddress { get; set; }
        public string CreatedOn { get; set; }
        public string PopUpImage { get; set; }
        public int AppId { get; set; }
        public string UrlTarget { get; set; }
        public string PopUpScreen { get; set; }
    }
    public class ResponsePopUpMasterBO
    {
        public List<PopUpMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
