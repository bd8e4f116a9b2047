/*
 * Pairs an agenda and branch with FollowUpStaffList entries, each matching an AssignTo id with a
 * staff name, and ResponseGetFollowUpStaffListBO wraps a list of these with a code, message and
 * count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class GetFollowUpStaffListBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int AgendaId { get; set; }
        public List<FollowUpStaffList> FollowUpStaffList { get; set; }
    }

    public class ResponseGetFollowUpStaffListBO
    {
        public List<GetFollowUpStaffListBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FollowUpStaffList
    {
        public int AssignTo { get; set; }
        public string AssignToStaff { get; set; }
    }
}
