/*
 * One follow-up entry on a meeting agenda item, linked by AgendaId, with staff, date, work-done
 * and status fields plus an Action string; ResponseMeetingMasterFollowBO wraps a list of them with
 * a code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class MeetingMasterFollowBO
    {
        public int BranchId { get; set; }
        public string Action { get; set; }
        public int AgendaId { get; set; }
        public int StaffId { get; set; }
        public string FolowUpDate { get; set; }
        public string WorkingDone { get; set; }
        public string Status { get; set; }
        public int Id { get; set; }
        public string StaffName { get; set; }
    }

    public class ResponseMeetingMasterFollowBO
    {
        public List<MeetingMasterFollowBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
