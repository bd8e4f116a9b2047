using System;
using System.Collections.Generic;

namespace BusinessLayer.Advertisements.BO
{
    public class StudentProfileDTO
    {
        public string Action { get; set; }
        /// <summary>
        /// StudentId is a string here, while the other types in this file use int ids.
        /// </summary>
        public string StudentId { get; set; }
        public int SchoolId { get; set; }
        public string StudentName { get; set; }
        public string StudentImage { get; set; }
        /// <summary>
        /// This defaults to false when left out of the JSON.
        /// </summary>
        public bool IsChangeImage { get; set; }
        public List<StudentProfileFieldsList> studentProfileFieldsList { get; set; }
    }
    public class StudentProfileFieldsList
    {
        public string Id { get; set; }
        public string Attribute { get; set; }
        /// <summary>
        /// The lower-case name becomes the "value" key on output.
        /// </summary>
        public string value { get; set; }
    }
    public class StudentAssignProfileFieldsList
    {
        public string Action { get; set; }
        public int SchoolId { get; set; }
        public int Id { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// IsAssign is a short, not an int or a bool.
        /// </summary>
        public short IsAssign { get; set; }
    }
    public class AssignProfileFieldsListDTO
    {
        public int SchoolId { get; set; }
        public long AppAccessId { get; set; }
        public List<AssignProfileFieldsList> assignProfileFieldsList { get; set; }
    }
    public class AssignProfileFieldsList
    {
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// Priority has no range or uniqueness check here.
        /// </summary>
        public int Priority { get; set; }
    }
    public class StudentDocListMaster
    {
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public int DocTypeId { get; set; }
        public string DocumentName { get; set; }
        public string DocumentPath { get; set; }
    }
}
