/*
 * Property bag for a hashtag tied to a school, a branch and an app name, with an Action string and
 * an int IsActive flag rather than a bool.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class HashTagDTO
    {
        public string Action { get; set; }
        public int Id { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string AppName { get; set; }
        public string Tag { get; set; }
        public int IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
}
