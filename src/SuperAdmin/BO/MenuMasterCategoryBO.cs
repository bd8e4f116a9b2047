/*
 * MenuMasterCategoryBO bundles two nested lists, category rows and menu descriptions, behind an
 * Action and a MenuName. ResponseMenuMasterCategoryBO returns a list of these bundles with a code,
 * a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class MenuMasterCategoryBO
    {
        public string Action { get; set; }
        public List<MenuMasterCategoryList> menuMasterCategoryList { get; set; }
        public string MenuName { get; set; }
        public List<MenuDescription> menuDescription { get; set; }
    }
    public class MenuDescription
    {
        public int Id { get; set; }
        public string MenuName { get; set; }
        public string Description { get; set; }
    }
    public class MenuMasterCategoryList
    {
        public string MenuCategoryName { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// IsActive is text rather than a bool or an int, so its values are whatever the code that
        /// fills it writes.
        /// </summary>
        public string IsActive { get; set; }
        public int MenuCategoryMasterId { get; set; }
    }
    public class ResponseMenuMasterCategoryBO
    {
        public List<MenuMasterCategoryBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
