/*
 * Bulk save request for slots. One branch, active flag and creator apply to the request, and each
 * Slot_List entry names a slot within a mess.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class SaveMessSlotMasterBO
    {
        public string Action { get; set; }
        /// <summary>
        /// The property is Slot_List, with an underscore, while its type is SlotList.
        /// </summary>
        public List<SlotList> Slot_List { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
    public class SlotList
    {
        public int MessId { get; set; }
        public string SlotName { get; set; }
    }
    public class ResponseSaveMessSlotMasterBO
    {
        public List<SaveMessSlotMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
