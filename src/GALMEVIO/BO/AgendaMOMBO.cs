/*
 * Carries agenda items: GetUpdateDeleteAgendaDetailsBO holds one item's id, title and description
 * with an Action string, plus AgendaMOMList rows of the same three fields, and
 * ResponseGetUpdateDeleteAgendaMOM wraps a list of these with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GetUpdateDeleteAgendaDetailsBO
    {
        public int Id { get; set; }
        public string Action { get; set; }
        public string Agenda { get; set; }
        public string AgendaDescription { get; set; }
        public List<AgendaMOMList> AgendaMOMList { get; set; }
    }

    public class ResponseGetUpdateDeleteAgendaMOM
    {
        public List<GetUpdateDeleteAgendaDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AgendaMOMList
    {
        public int Id { get; set; }
        public string Agenda { get; set; }
        public string AgendaDescription { get; set; }
    }
}
