/*
 * Records a delegate's entry and exit at an event, keyed by Id and UniqueId. It also carries the
 * registration's district, GalriRioName, posts, club, contact, address and travel details. Apart
 * from Id and CreatedBy every field is text, including the entry and exit times, so any parsing or
 * ordering of times is left to the caller. The response wraps a list of these with a code, message
 * and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GATEPASS.BO
{
    /// <summary>
    /// A delegate's entry and exit at an event, joined with the registration and travel details.
    /// </summary>
    public class EventAttendanceBO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public string UniqueId { get; set; }
        public string EventId { get; set; }
        /// <summary>
        /// Entry and exit are separate text fields, so a row can hold an entry time with no exit
        /// time yet.
        /// </summary>
        public string EnterDateTime { get; set; }
        public string OutDateTime { get; set; }
        public string IsActive { get; set; }
        public int CreatedBy { get; set; }
        public string TimeStamp { get; set; }
        /// <summary>
        /// The fields from DistrictNumber to Status repeat those of EventRegistrationBO with the
        /// same names and types, so values can be copied across by name.
        /// </summary>
        public string DistrictNumber { get; set; }
        public string GalriRioName { get; set; }
        public string PostHeldPast { get; set; }
        public string PostHeldPresent { get; set; }
        public string GalriRioClubName { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string WhtsappNumber { get; set; }
        public string MobileNo { get; set; }
        public string ModeofTravel { get; set; }
        public string DateOfArrival { get; set; }
        public string ArrivalTime { get; set; }
        public string DateOfDeparture { get; set; }
        public string DepartureTime { get; set; }
        public string InCaseOfMedicalEmergency { get; set; }
        public string MedicalInsurance { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
    }

    public class ResponseEventAttendanceBO
    {
        public List<EventAttendanceBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
