/*
 * Data shapes for staff meetings: MeetingMasterBO carries a request's branch, creator, date range
 * and Action, together with lists of meetings, agenda items and attendees. Each agenda and
 * attendee item carries a MeetingMasterId that points back to its meeting. ResponseMeetingMasterBO
 * wraps the results with a code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class MeetingMasterBO
    {
        /// <summary>
        /// A single string beside the MeetingStaffList list, and nothing here keeps the two in
        /// step.
        /// </summary>
        public string MeetingStaffIdList { get; set; }
        public List<MeetingAgendaList> MeetingAgendaList { get; set; }
        public List<MeetingMasterList> MeetingMasterList { get; set; }
        public int CreatedBy { get; set; }
        public int BranchId { get; set; }
        public List<MeetingStaffList> MeetingStaffList { get; set; }
        public string Action { get; set; }
        public string MeetingStartDate { get; set; }
        public string MeetingEndDate { get; set; }
    }

    public class MeetingStaffList
    {
        /// <summary>
        /// Links a staff row to a MeetingMasterList entry by id; nothing here checks that the id
        /// exists in the same response.
        /// </summary>
        public int MeetingMasterId { get; set; }
        public int Id { get; set; }
        public string StaffName { get; set; }
    }

    public class MeetingAgendaList
    {
        public int MeetingMasterId { get; set; }
        public int Id { get; set; }
        public string Agenda { get; set; }
        public string AgendaDescription { get; set; }
        public string Status { get; set; }
        public string TimeFrame { get; set; }
        public string FolowUp { get; set; }
    }

    public class MeetingMasterList
    {
        public int MeetingMasterId { get; set; }
        public string MeetingPurpose { get; set; }
        public string MeetingDate { get; set; }
        public string MeetingStartTime { get; set; }
        public string MeetingEndTime { get; set; }
        public string MeetingCalledBy { get; set; }
        public string MeetingMembers { get; set; }
        /// <summary>
        /// MeetingIncharge is an int, while MeetingCalledBy is a string.
        /// </summary>
        public int MeetingIncharge { get; set; }
    }

    public class ResponseMeetingMasterBO
    {
        public List<MeetingMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
