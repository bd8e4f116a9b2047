/*
 * SliderOfferImagesClickBO mirrors SliderImagesClickBO with OfferImageId in place of ImageId, and
 * ResponseSliderOfferImagesClickBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SliderOfferImagesClickBO
    {
        public string Action { get; set; }
        public int SliderId { get; set; }
        public int OfferImageId { get; set; }
        public string CreatedBy { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// TotalClicks is text, not a number.
        /// </summary>
        public string TotalClicks { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseSliderOfferImagesClickBO
    {
        public List<SliderOfferImagesClickBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
