/*
 * Carries a weekly menu. MenuMasterBO pairs a list of menu heads, one per mess, slot and branch,
 * with a list of recipe rows. ResponseMenuMasterBO wraps a list of these with a code, a message
 * and a count. The two lists are linked only through MenuId, which both MenuHeadList and
 * MenuItemLists carry.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MenuMasterBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public List<MenuHeadList> MenuHeadList { get; set; }
        public List<MenuItemLists> MenuItemLists { get; set; }
    }
    public class MenuHeadList
    {
        public int MenuId { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public int SlotId { get; set; }
        public string SlotName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// IsActive is text, not a bool, so its accepted values are whatever the filling code uses.
        /// </summary>
        public string IsActive { get; set; }
        public string UploadDate { get; set; }
    }
    public class MenuItemLists
    {
        public int MenuId { get; set; }
        public int RecipeId { get; set; }
        public string RecipeName { get; set; }
        /// <summary>
        /// There is one int per weekday for the recipe, and this type does not fix what the numbers
        /// mean.
        /// </summary>
        public int Sunday { get; set; }
        public int Monday { get; set; }
        public int Tuesday { get; set; }
        public int Wednesday { get; set; }
        public int Thursday { get; set; }
        public int Friday { get; set; }
        public int Saturday { get; set; }
    }
    public class ResponseMenuMasterBO
    {
        public List<MenuMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
