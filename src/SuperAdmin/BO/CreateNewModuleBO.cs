/*
 * Data shapes for creating a menu category for a branch, with a name, icon and priority. They can
 * also carry a list of such categories in NewModulelist.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class CreateNewModuleBO
    {
        public string Action { get; set; }
        public string MenuCategoryName { get; set; }
        public int BranchId { get; set; }
        public string Icon { get; set; }
        public int Priority { get; set; }
        public int MenuCategoryMasterId { get; set; }
        /// <summary>
        /// WorkNewModule repeats the five data fields of the outer type, so a single entry can
        /// travel either at the top level or in this list.
        /// </summary>
        public List<WorkNewModule> NewModulelist { get; set; }
    }
    public class WorkNewModule
    {
        public int MenuCategoryMasterId { get; set; }
        public int BranchId { get; set; }
        public string MenuCategoryName { get; set; }
        public int Priority { get; set; }
        public string Icon { get; set; }
    }
    public class ResponseNewModuleBO
    {
        public List<CreateNewModuleBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
