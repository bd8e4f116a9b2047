/*
 * A greeting dashboard payload that bundles several image and category lists in one object for a
 * user, with a response wrapper.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class GreetingDashboardBO
    {
        public string Action { get; set; }
        public int CreatedBy { get; set; }
        public string AppAccessId { get; set; }
        /// <summary>
        /// Each list is null until it is filled, so a consumer must handle null lists.
        /// </summary>
        public List<ThoughtImageBO> ThoughtImageList { get; set; }
        public List<ThoughtCategoryBO> ThoughtCategoryList { get; set; }
        public List<FestivalBO> FestivalList { get; set; }
        public List<SubCategoryMasterBO> SubCategoryImageList { get; set; }
        /// <summary>
        /// SubCategoryImageList, RamRamJiCategoryImageList and TrendingThoughtCategoryList all use
        /// SubCategoryMasterBO, so only the property tells them apart.
        /// </summary>
        public List<SubCategoryMasterBO> RamRamJiCategoryImageList { get; set; }
        public List<SubCategoryMasterBO> TrendingThoughtCategoryList { get; set; }
    }
    public class ResponseGreetingDashboardBO
    {
        public List<GreetingDashboardBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
