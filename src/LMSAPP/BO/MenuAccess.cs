/*
 * Describes library menus and their assignment. A MenuAccess row gives one menu's URL, priority,
 * app access type, school, category and staff, with flags for assigned, top menu and active. A
 * MenuAssignment carries the menu ids and top-menu ids to grant, as strings, for one access type,
 * school and category. Both inherit Common's action fields, and each has a response wrapper with a
 * list, code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class MenuAccess : Common
    {
        #region Public Properties
        public int MenuID { get; set; }
        public string MenuName { get; set; }
        public string URL { get; set; }
        public int Priority { get; set; }
        public int AppAccessTypeID { get; set; }
        public string AppAccess { get; set; }
        public int SchoolId { get; set; }
        public int CategoryId { get; set; }
        public long StaffID { get; set; }
        public bool IsAssigned { get; set; }
        public bool IsTopMenu { get; set; }
        public bool? IsActive { get; set; }
        public string ActiveStatus { get; set; }
        #endregion Public Properties
    }
    public class ResponseMenuAccess
    {
        public List<MenuAccess> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class MenuAssignment : Common
    {
        #region Public Properties
        public int MenuAccessID { get; set; }
        public int AppAccessTypeID { get; set; }
        public int SchoolId { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// MenuIDs and TopMenuIDs each hold several ids in one string, unlike the single int MenuID
        /// of MenuAccess.
        /// </summary>
        public string MenuIDs { get; set; }
        public string TopMenuIDs { get; set; }
        public int Priority { get; set; }
        public long? CreatedBy { get; set; }
        #endregion Public Properties
    }
    public class ResponseMenuAssignment
    {
        public List<MenuAssignment> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
