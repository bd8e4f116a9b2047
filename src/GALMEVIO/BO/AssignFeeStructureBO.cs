/*
 * Carries fee structure rows, each tying a fee and fee group to a class and month for a branch,
 * inside an Action-tagged request; ResponseAssignFeeStructureBO returns a list of those requests
 * with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class AssignFeeStructureBO
    {
        public string Action { get; set; }
        public List<AssignFeeStructureList> assignFeeStructureList { get; set; }
    }

    public class ResponseAssignFeeStructureBO
    {
        public List<AssignFeeStructureBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AssignFeeStructureList
    {
        public int AssignFeeId { get; set; }
        public int BranchId { get; set; }
        public string AdmissionStatus { get; set; }
        public int FeeId { get; set; }
        public int ClassId { get; set; }
        public string Months { get; set; }
        public int MonthValue { get; set; }
        public int MonthOrder { get; set; }
        public string FeeName { get; set; }
        public string Optional { get; set; }
        public string FeeGroup { get; set; }
        public int FeeGroupId { get; set; }
        /// <summary>
        /// Whole numbers only, so a fee with a fractional part cannot be held here.
        /// </summary>
        public int FeeAmount { get; set; }
        public string Class { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// IsActive is a string here, unlike the int IsActive on the other carriers, so comparisons
        /// against it are text comparisons.
        /// </summary>
        public string IsActive { get; set; }
        public string CreatedOn { get; set; }
    }
}
