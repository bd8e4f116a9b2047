/*
 * SliderImageOffersBO holds one offer image on a slider with its link, date window and order, and
 * ResponseSliderImageOffersBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class SliderImageOffersBO
    {
        public string Action { get; set; }
        public int SliderId { get; set; }
        public int ImageAssignmentId { get; set; }
        public string ImagePath { get; set; }
        public string Link { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// OrderImage is an int with no uniqueness or range check here.
        /// </summary>
        public int OrderImage { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public int OfferImageId { get; set; }
        public string SliderName { get; set; }
    }
    public class ResponseSliderImageOffersBO
    {
        public List<SliderImageOffersBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
