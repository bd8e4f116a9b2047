/*
 * Carries follow-up records for an agenda: GetUpdateDeleteFollowUpDetailsBO holds the fields for
 * one follow-up plus an AgendaFollowUpList of rows with the same fields, and
 * ResponseGetUpdateDeleteFollowUpMOM wraps a list of those.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GetUpdateDeleteFollowUpDetailsBO
    {
        public int Id { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// The follow-up date is text, so its format is not enforced here.
        /// </summary>
        public string FolowUpDate { get; set; }
        public string WorkingDone { get; set; }
        public string Status { get; set; }
        public List<AgendaFollowUpList> AgendaFollowUpList { get; set; }
    }

    public class ResponseGetUpdateDeleteFollowUpMOM
    {
        public List<GetUpdateDeleteFollowUpDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AgendaFollowUpList
    {
        public int Id { get; set; }
        public string FolowUpDate { get; set; }
        public string WorkingDone { get; set; }
        public string Status { get; set; }
    }
}
