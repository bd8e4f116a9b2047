/*
 * Bulk save request for vendors, with one creator and a list of VendorList rows, the row type
 * defined in VendorMasterBO, plus a matching response wrapper.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class SaveVendorMasterBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public List<VendorList> VendorsList { get; set; }
    }
    public class ResponseSaveVendorMasterBO
    {
        public List<SaveVendorMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
