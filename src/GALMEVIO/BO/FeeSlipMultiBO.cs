/*
 * Extends the fee slip shape to many students at once. FeeSlipMultiBO adds class, fee group,
 * section and quarter filters plus a StudentIdList string, and carries header, detail and total
 * lists. ResponseFeeSlipMultiBO wraps a list of these holders with a code, a message and a count.
 * The types only store values.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeSlipMultiBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int Receiptno { get; set; }
        public int StudentId { get; set; }
        public List<FeeSlipListMulti> feeSlipList { get; set; }
        public List<FeeDetailsListMulti> feeDetailsList { get; set; }
        public List<FeeTotalListMulti> feeTotalList { get; set; }
        public int ClassId { get; set; }
        public int FeeGroupId { get; set; }
        public int SectionId { get; set; }
        public int Quarter { get; set; }
        /// <summary>
        /// Student ids arrive as one string rather than a list, and nothing here parses or checks
        /// it, so the separator is set by whatever code builds and splits it.
        /// </summary>
        public string StudentIdList { get; set; }
    }

    public class ResponseFeeSlipMultiBO
    {
        public List<FeeSlipMultiBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Header row with a smaller field set than FeeSlipList: it has no amounts, and its only ids
    /// are branch, receipt and student.
    /// </summary>
    public class FeeSlipListMulti
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string BranchMobile1 { get; set; }
        public string BranchMobile2 { get; set; }
        public string AffilationIdBy { get; set; }
        public string BranchRegistrationNo { get; set; }
        public string ClassMasterName { get; set; }
        public string SectionName { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string EnrollmentNo { get; set; }
        public string MobileNo1 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public int Receiptno { get; set; }
        public int StudentId { get; set; }
        public string PaidDate { get; set; }
        public string Remarks { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ChequeDDCardNo { get; set; }
        public string Months { get; set; }
        public string Session { get; set; }
    }

    /// <summary>
    /// Same shape as FeeDetailsList plus srno, with nullable keys that need null-aware comparison
    /// against the int keys of the header rows.
    /// </summary>
    public class FeeDetailsListMulti
    {
        public int? BranchId { get; set; }
        public int? Receiptno { get; set; }
        public int? StudentId { get; set; }
        public int? MonthId { get; set; }
        public int? FeeId { get; set; }
        public string FeeName { get; set; }
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int Balance { get; set; }
        public int srno { get; set; }
    }

    /// <summary>
    /// InWord is text stored next to the int amounts, and nothing keeps it in step with them.
    /// StudentId is a plain int here, so an unset student reads as 0.
    /// </summary>
    public class FeeTotalListMulti
    {
        public int? BranchId { get; set; }
        public int? Receiptno { get; set; }
        public string FeeName { get; set; }
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int Balance { get; set; }
        public string InWord { get; set; }
        public int StudentId { get; set; }
    }
}
