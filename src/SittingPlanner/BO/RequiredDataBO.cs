/*
 * Defines a request shape with an action, a date held as a string, a shift, and branch, building
 * and floor ids. It also has a list of class and section id pairs, plus three string properties
 * for JSON data. The response uses the same code, message and row-count envelope as the other
 * calls.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SittingPlanner.BO
{
    public class RequiredDataBO
    {
        public string Action { get; set; }
        public String Date { get; set; }
        public int Shift { get; set; }
        public int BranchId { get; set; }
        public int BuildingMasterId { get; set; }
        public int FloorMasterId { get; set; }
        public string RequiredJSONData { get; set; }

        public string StudentJSONData { get; set; }

        public string RollNoJSONData { get; set; }
        public List<ClassandSectionList> ClassandSectionList { get; set; }

    }

    /// <summary>
    /// Each entry pairs one class id with one section id.
    /// </summary>
    public class ClassandSectionList
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
    }


    public class ResponseRequiredDataBO
    {
        public List<RequiredDataBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
