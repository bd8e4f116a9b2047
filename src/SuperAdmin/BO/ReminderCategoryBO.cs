/*
 * ReminderCategoryBO carries one reminder's values plus a list of ReminderDetailCategoryWiseBO
 * rows, which repeat those values and add CreatedOn. ResponseReminderCategoryBO returns a list of
 * ReminderCategoryBO with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ReminderCategoryBO
    {
        public string Action { get; set; }
        public int CategoryId { get; set; }
        public int AppAccessId { get; set; }
        public int PhotoId { get; set; }
        public string Date { get; set; }
        public string TimeChoosen { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// BeforeDaysNotification is an unbounded int, so a value of 0 or below is not rejected
        /// here.
        /// </summary>
        public int BeforeDaysNotification { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// This list is null until it is assigned, so readers must check it before iterating.
        /// </summary>
        public List<ReminderDetailCategoryWiseBO> ReminderDetailCategoryWiseBO { get; set; }
    }
    public class ReminderDetailCategoryWiseBO
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        public int AppAccessId { get; set; }
        public string Date { get; set; }
        public string TimeChoosen { get; set; }
        public string Title { get; set; }
        public int BeforeDaysNotification { get; set; }
        public int PhotoId { get; set; }
        public string CreatedOn { get; set; }
    }
    public class ResponseReminderCategoryBO
    {
        public List<ReminderCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
