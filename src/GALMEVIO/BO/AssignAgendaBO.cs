/*
 * Links agenda items to the staff they are assigned to within a branch.
 * SaveGetAssignAgendaDetailsBO carries one assignment's ids plus two lists: AssignedAgendaToStaff
 * entries with numeric assigner and assignee, and StaffAssignList rows that add staff names and
 * give AssignBy and AssignTo as text. ResponseAssignAgendaMOMBO returns a list of these request
 * objects with a status code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class SaveGetAssignAgendaDetailsBO
    {
        public string Action { get; set; }
        public List<AssignedAgendaToStaff> AssignedAgendaToStaff { get; set; }
        public int BranchId { get; set; }
        public int AgendaId { get; set; }
        public int AssignBy { get; set; }
        public int InchargeId { get; set; }
        public int Id { get; set; }
        public List<StaffAssignList> StaffAssignList { get; set; }
    }

    public class AssignedAgendaToStaff
    {
        public string Agenda { get; set; }
        public string AgendaTimeFrame { get; set; }
        public int AssignBy { get; set; }
        public int AssignTo { get; set; }
        public string DesignationName { get; set; }
        public string MobileNo { get; set; }
    }

    public class ResponseAssignAgendaMOMBO
    {
        public List<SaveGetAssignAgendaDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StaffAssignList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public int AgendaId { get; set; }
        public string Agenda { get; set; }
        /// <summary>
        /// AssignBy here and AssignTo below are text, while AssignedAgendaToStaff and the parent
        /// object hold them as int, so moving a value between them needs a conversion.
        /// </summary>
        public string AssignBy { get; set; }
        public int InchargeId { get; set; }
        public string AssignByStaff { get; set; }
        public string AssignToStaff { get; set; }
        public string AssignTo { get; set; }
        public string AgendaTimeFrame { get; set; }
        public string DesignationName { get; set; }
        public string MobileNo { get; set; }
    }
}
