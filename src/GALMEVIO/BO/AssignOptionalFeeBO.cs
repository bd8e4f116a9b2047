/*
 * Carries optional fee assignments scoped by branch, class, section and fee, with
 * AssignOptionalFeeList rows giving each student, fee, month and an active flag;
 * ResponseAssignOptionalFeeBO returns a list of these with a code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class AssignOptionalFeeBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CurrentClassId { get; set; }
        public int SectionId { get; set; }
        public int FeeId { get; set; }
        public string AdmissionNo { get; set; }
        public List<AssignOptionalFeeList> assignOptionalFeeList { get; set; }
        public int CreatedBy { get; set; }
        public string optionalAssignStatus { get; set; }
        /// <summary>
        /// MonthValue and ToMonth are separate ints with no check between them, so nothing here
        /// stops ToMonth being below MonthValue.
        /// </summary>
        public int MonthValue { get; set; }
        public int ToMonth { get; set; }
    }

    public class ResponseAssignOptionalFeeBO
    {
        public List<AssignOptionalFeeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class AssignOptionalFeeList
    {
        public int BranchId { get; set; }
        public int FeeId { get; set; }
        public int IsActive { get; set; }
        public int MonthValue { get; set; }
        public int StudentId { get; set; }
    }
}
