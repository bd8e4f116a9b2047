/*
 * ManageNewMenuBO carries one menu's fields plus a NewMenulist of WorkNewMenu items, and
 * ResponseNewMenuBO returns a list of ManageNewMenuBO with a code, a message and a count.
 * WorkNewMenu repeats every menu field here apart from Action and the list, and it adds CreatedBy.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class ManageNewMenuBO
    {
        public string Action { get; set; }
        public string MenuName { get; set; }
        public string URL { get; set; }
        /// <summary>
        /// CategoryId is a string here but an int in WorkNewMenu, so copying a value between the
        /// two needs a conversion, and that conversion fails on non-numeric text.
        /// </summary>
        public string CategoryId { get; set; }
        public string MenuIcon { get; set; }
        public int Priority { get; set; }
        public string AppURL { get; set; }
        public string MenuAppIcon { get; set; }
        public string MenuAppIconNew { get; set; }
        public int MenuID { get; set; }
        public List<WorkNewMenu> NewMenulist { get; set; }
    }
    public class WorkNewMenu
    {
        public string MenuName { get; set; }
        public string URL { get; set; }
        public int CreatedBy { get; set; }
        public int MenuID { get; set; }
        public string MenuIcon { get; set; }
        public string AppURL { get; set; }
        public string MenuAppIcon { get; set; }
        public string MenuAppIconNew { get; set; }
        public int Priority { get; set; }
        public int CategoryId { get; set; }
    }
    public class ResponseNewMenuBO
    {
        public List<ManageNewMenuBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
