/*
 * Describes an advertisement: an Action string, its id, an app access id, the image, a web link,
 * the creator, an int active flag, the updater, an IdList string for several ids, the IP address
 * and timestamps. ResponseAdvertisementMasterBO returns a list of these with a code, a message and
 * a record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class AdvertisementMasterBO
    {
        public string Action { get; set; }
        public int AdvId { get; set; }
        public string AppAccessId { get; set; }
        public string AdvImage { get; set; }
        public string AdvWebUrl { get; set; }
        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        public string UpdatedBy { get; set; }
        public string IdList { get; set; }
        public string IpAddress { get; set; }
        public string CreatedOn { get; set; }
        public string UpdatedOn { get; set; }
    }
    public class ResponseAdvertisementMasterBO
    {
        public List<AdvertisementMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
