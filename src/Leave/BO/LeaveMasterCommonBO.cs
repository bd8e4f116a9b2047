/*
 * Request fields for the leave lookups, and the row shapes they return; the dates stay as
 * dd-MM-yyyy text until the API parses them.
 */
namespace BusinessLayer.Leave.BO
{
   public  class LeaveMasterCommonBO
    {
        public int BranchId { get; set; }
        public int StaffId { get; set; }
        public int LeaveTypeId { get; set; }
        public string FromDate { get; set; }
        public string FromDateStatus { get; set; }
        public string ToDate { get; set; }
        public string ToDateStatus { get; set; }
    }
    public class LeaveTypeList
    {
        public int Id { get; set; }
        public string LeaveTypeName { get; set; }
    }
    public class LeaveApplyCount
    {
        public decimal LeaveCount { get; set; }
    }
}
