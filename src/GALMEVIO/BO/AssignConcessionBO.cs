/*
 * Carries concession assignments for students, scoped by branch, class and section, with
 * AssignConcessionList rows naming each student and the concession linked to them;
 * ResponseAssignConcessionBO returns a list of these objects with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class AssignConcessionBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CurrentClassId { get; set; }
        public int SectionId { get; set; }
        public int Cid { get; set; }
        public List<AssignConcessionList> assignConcessionList { get; set; }
        public int CreatedBy { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// An int with no range check, so a month outside 1 to 12 passes through unchanged.
        /// </summary>
        public int Month { get; set; }
        /// <summary>
        /// Plain text carried next to the typed list; this class neither fills nor checks it.
        /// </summary>
        public string dtasstring { get; set; }
    }

    public class ResponseAssignConcessionBO
    {
        public List<AssignConcessionBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AssignConcessionList
    {
        public int BranchId { get; set; }
        public int Cid { get; set; }
        public int IsActive { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string AdmissionNumber { get; set; }
        public int Caid { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string ConcessionName { get; set; }
    }
}
