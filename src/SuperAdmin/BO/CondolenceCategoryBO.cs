/*
 * Data shapes for a condolence card: the person's details, ceremony and prayer timings, place,
 * members and family names, and the card design and image. A response wrapper returns a list of
 * them. Every value is held as a string or int with no checks.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class CondolenceCategoryBO
    {
        public string Action { get; set; }
        public int CondolenceId { get; set; }
        public int CustomCardId { get; set; }
        public int DesignId { get; set; }
        public string PersonName { get; set; }
        public string PersonImage { get; set; }
        /// <summary>
        /// DateOfBirth, DateOfDeath and DateOfCeremony are strings, so this type enforces no date
        /// format or ordering.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string DateOfDeath { get; set; }
        public string CondolenceMessage { get; set; }
        public string FormIndex { get; set; }
        public string DateOfCeremony { get; set; }
        public string PrashadTime { get; set; }
        /// <summary>
        /// PrayerTimeFrom and PrayerTimeTo are separate strings, and nothing checks that From comes
        /// before To.
        /// </summary>
        public string PrayerTimeFrom { get; set; }
        public string PrayerTimeTo { get; set; }
        public string Place { get; set; }
        /// <summary>
        /// There are four fixed Member slots and four fixed Family slots. A fifth name has no
        /// field, and empty slots stay null.
        /// </summary>
        public string Member1 { get; set; }
        public string Member2 { get; set; }
        public string Member3 { get; set; }
        public string Member4 { get; set; }
        public string Family1 { get; set; }
        public string Family2 { get; set; }
        public string Family3 { get; set; }
        public string Family4 { get; set; }
        public string Message { get; set; }
        public string Relation { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        public string BackgroundDesignImage { get; set; }
        /// <summary>
        /// The property name CardDesignLanguge is spelled as it is in CustomCardImageBO too.
        /// Renaming it in one class would break any code that maps them by name.
        /// </summary>
        public string CardDesignLanguge { get; set; }
        public string DesignImage { get; set; }
        public int IsActive { get; set; }
        public string CreatedOn { get; set; }
        public string IpAddress { get; set; }
        public string UpdatedOn { get; set; }
    }
    public class ResponseCondolenceCategoryBO
    {
        public List<CondolenceCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
