/*
 * Request and response shapes for changing menus. MenuUpdateBO holds recipes as RecipeList rows
 * and menu rows as MenuItemLists, the same row type that MenuMasterBO uses. SaveRecipeMasterBO
 * also reuses RecipeList.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Mess.BO
{
    public class MenuUpdateBO
    {
        public string Action { get; set; }
        public List<RecipeList> RecipeList { get; set; }
        /// <summary>
        /// The property is named MenuLists while its element type is MenuItemLists.
        /// </summary>
        public List<MenuItemLists> MenuLists { get; set; }
    }
    public class RecipeList
    {
        public int MessId { get; set; }
        public string MessName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int RecipeId { get; set; }
        public string RecipeName { get; set; }
        public string IsActive { get; set; }
    }
    public class ResponseMenuUpdateBO
    {
        public List<MenuUpdateBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
