/*
 * Holds a student-menu request: StudentUnassignMenuBO names one student, class, section and menu,
 * and MenuIdslist carries further student and menu id pairs.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class StudentUnassignMenuBO
    {
        public string Action { get; set; }
        /// <summary>
        /// BranchId is a string in this record, while the other ids are ints.
        /// </summary>
        public string BranchId { get; set; }
        public int Id { get; set; }
        public int CreatedBy { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public int ClassId { get; set; }
        public string Class { get; set; }
        public int SectionId { get; set; }
        public string Section { get; set; }
        public int MenuId { get; set; }
        public string Menu { get; set; }
        public List<MenuIdsList> MenuIdslist { get; set; }
    }
    public class MenuIdsList
    {
        public int StudentId { get; set; }
        public int MenuId { get; set; }
    }
}
