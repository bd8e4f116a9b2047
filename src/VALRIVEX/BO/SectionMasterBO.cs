/*
 * A class section with ids, code, name, IsActive and an Action string, plus SectionIdList, StaffId
 * and dtasstring values; ResponseSectionMaster returns two lists of the same type alongside a code
 * and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class SectionMaster
    {
        public int ClassId { get; set; }
        public int BranchId { get; set; }
        public int SectionMasterId { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public int IsActive { get; set; }
        public string Action { get; set; }
        public string SectionIdList { get; set; }
        public int InsertedUserID { get; set; }
        public int StaffId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseSectionMaster
    {
        public List<SectionMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        /// <summary>
        /// A second list of SectionMaster, set independently of responseObject.
        /// </summary>
        public List<SectionMaster> responseObject2 { get; set; }
    }
}
