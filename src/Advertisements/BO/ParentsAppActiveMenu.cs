/*
 * Property bag for one menu entry, holding MenuURL and MenuIcon next to separate MenuAppURL and
 * MenuAppIcon values, along with the school, category and AppAccessTypeId.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class ParentsAppActiveMenu
    {
        public int AppAccessTypeId { get; set; }
        public int SchoolId { get; set; }
        public int MenuId { get; set; }
        public string MenuName { get; set; }
        public int CategoryId { get; set; }
        public string MenuURL { get; set; }
        public string MenuIcon { get; set; }
        public string MenuAppURL { get; set; }
        public string MenuAppIcon { get; set; }
    }
}
