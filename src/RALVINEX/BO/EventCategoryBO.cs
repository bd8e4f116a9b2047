/*
 * Carries event categories and event results. EventCategoryBO holds a category's id and name, a
 * list of category rows and a list of staff ids, plus an EventId with result strings.
 * ResponseEventCategoryBO wraps a list of these with a code, message and record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.RALVINEX.BO
{
    public class EventCategoryBO
    {
        public int BranchId { get; set; }
        public int Id { get; set; }
        public int CreatedBy { get; set; }
        public string CategoryName { get; set; }
        public List<EventCategoryList> EventCategoryList { get; set; }
        /// <summary>
        /// StaffIdListEvent wraps one StaffId per item, so several staff can be passed in one list.
        /// </summary>
        public List<StaffIdListEvent> StaffIdListEvent { get; set; }
        public int EventId { get; set; }
        /// <summary>
        /// Results and OverAllResult are plain strings with no enforced format.
        /// </summary>
        public string Results { get; set; }
        public string OverAllResult { get; set; }
    }

    public class ResponseEventCategoryBO
    {
        public List<EventCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class EventCategoryList
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// UploadDate is a string rather than a date type.
        /// </summary>
        public string UploadDate { get; set; }
    }

    public class StaffIdListEvent
    {
        public int StaffId { get; set; }
    }
}
