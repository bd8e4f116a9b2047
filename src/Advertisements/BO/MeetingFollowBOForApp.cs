/*
 * Three property bags for meeting agendas: MeetingAgendaListForAppBO carries the Action, BranchId
 * and StaffId inputs, MeetingAgendaListForApp is one agenda row under a MeetingMasterId, and
 * MeetingFollowBOForApp records work done and a status against an AgendaId. None holds behavior or
 * validation.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class MeetingAgendaListForAppBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StaffId { get; set; }
    }
    public class MeetingAgendaListForApp
    {
        public int Id { get; set; }
        public int MeetingMasterId { get; set; }
        public string MeetingPurpose { get; set; }
        public string Agenda { get; set; }
        public string AgendaDescription { get; set; }
        public string Status { get; set; }
        public string WorkingDone { get; set; }
        /// <summary>
        /// FollowUpDate is a string here and in MeetingFollowBOForApp, so no date format is
        /// checked.
        /// </summary>
        public string FollowUpDate { get; set; }
    }
    public class MeetingFollowBOForApp
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int AgendaId { get; set; }
        public string Agenda { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int BranchId { get; set; }
        public string WorkingDone { get; set; }
        public string Status { get; set; }
        public string FollowUpDate { get; set; }
    }
}
