/*
 * SliderMasterBO holds one slider's branch, name, active flag and audit values, and
 * ResponseSliderMasterBO returns a list of them with a code, a message and a count. Neither class
 * has any logic.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SliderMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string SliderName { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int SliderId { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseSliderMasterBO
    {
        public List<SliderMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
