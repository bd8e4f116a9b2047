/*
 * SliderImagesClickBO carries a slider and image id pair with a TotalClicks string and a CreatedOn
 * value, and ResponseSliderImagesClickBO returns a list of them with a code, a message and a
 * count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SliderImagesClickBO
    {
        public string Action { get; set; }
        public int SliderId { get; set; }
        public int ImageId { get; set; }
        public string CreatedBy { get; set; }
        public int Id { get; set; }
        public string TotalClicks { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseSliderImagesClickBO
    {
        public List<SliderImagesClickBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
