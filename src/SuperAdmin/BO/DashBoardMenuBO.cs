/*
 * A dashboard menu entry, made up of an id, name, URL, order and active flag, with a response
 * wrapper.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class DashBoardMenuBO
    {
        public string Action { get; set; }
        public int MenuId { get; set; }
        public string MenuName { get; set; }
        public string MenuUrl { get; set; }
        /// <summary>
        /// OrderNo is an int that this type does not bound or make unique.
        /// </summary>
        public int OrderNo { get; set; }
        public int IsActive { get; set; }
    }
    public class ResponseDashBoardMenuBO
    {
        public List<DashBoardMenuBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
