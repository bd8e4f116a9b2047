/*
 * Defines the data shapes for firm records. FirmMasterBO carries an Action string, the creating
 * user's id and a list of FirmList rows. ResponseFirmMasterBO wraps a list of those FirmMasterBO
 * objects with a response code, a message and a record count. The types hold no logic: every
 * member is an auto-property with a public getter and setter.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.StockInventory.BO
{
    public class FirmMasterBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public List<FirmList> FirmList { get; set; }
    }

    public class FirmList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string FirmName { get; set; }
        public string OwnerName { get; set; }
        public string MobileNo { get; set; }
        public string OtherContactNo { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string GSTNo { get; set; }
        public string PanNo { get; set; }
        public string RegistrationNo { get; set; }
        public string WebSite { get; set; }
        public string MailId { get; set; }
        public string OtherDetails { get; set; }
        /// <summary>
        /// IsActive is held as a string rather than a bool, so this type does not fix which values
        /// it accepts.
        /// </summary>
        public string IsActive { get; set; }
    }

    public class ResponseFirmMasterBO
    {
        public List<FirmMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
