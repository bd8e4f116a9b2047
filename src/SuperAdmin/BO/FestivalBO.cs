/*
 * Data shapes for a festival with its date and images, with a response wrapper.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class FestivalBO
    {
        public string Action { get; set; }
        public int FestivalId { get; set; }
        public string FestivalName { get; set; }
        /// <summary>
        /// FestivalDate and MonthName are separate strings, and nothing here derives the month from
        /// the date.
        /// </summary>
        public string FestivalDate { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string MonthName { get; set; }
        /// <summary>
        /// AppAccessId is a string here, while PrizeBO and OTP use int.
        /// </summary>
        public string AppAccessId { get; set; }
        public List<FestivalImageBO> FestivalImagesList { get; set; }
    }
    public class ResponseFestivalBO
    {
        public List<FestivalBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
