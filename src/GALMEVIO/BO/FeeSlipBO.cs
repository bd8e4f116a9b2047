/*
 * Holds the data behind a fee slip. FeeSlipBO keeps lookup keys (branch, Receiptno, student, Acid
 * and FirstMonthOrder) next to six lists: header rows, per-fee detail rows, totals, bulk print
 * keys, payment modes and StudentFeeList2 rows. ResponseFeeSlipBO wraps a list of these holders
 * with a code, a message and a count. Every type only stores values, so any link between a header
 * and its detail rows rests on the BranchId, Receiptno and StudentId values that the filler sets.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeSlipBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int Receiptno { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// None of the lists is initialised, so each one is null until set, and a reader must
        /// null-check it before enumerating.
        /// </summary>
        public List<FeeSlipList> feeSlipList { get; set; }
        public List<FeeDetailsList> feeDetailsList { get; set; }
        public List<FeeTotalList> feeTotalList { get; set; }
        public List<BulkPrintChallan> bulkPrintChallan { get; set; }
        public List<FeeMultiMode> FeeMultiMode { get; set; }
        public int Acid { get; set; }
        public int FirstMonthOrder { get; set; }
        public List<StudentFeeList2> StudentFeeList2 { get; set; }
    }

    public class ResponseFeeSlipBO
    {
        public List<FeeSlipBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Header row holding branch and student text, payment text and int totals. Dates, Time and
    /// Session are strings, so their format comes from whatever fills them.
    /// </summary>
    public class FeeSlipList
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string BranchMobile1 { get; set; }
        public string BranchMobile2 { get; set; }
        public string BranchAddressLine3 { get; set; }
        public string BranchAddressLine4 { get; set; }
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
        public string ChallanDate { get; set; }
        public string ValidTillDate { get; set; }
        public string Remarks { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ChequeDDCardNo { get; set; }
        public string Months { get; set; }
        public string BranchLogo { get; set; }
        public string AffiliationNo { get; set; }
        public string ChallanDisplayNo { get; set; }
        public string TransectionId { get; set; }
        public string PaidStatus { get; set; }
        public string ConcessionName { get; set; }
        public string ChequeDate { get; set; }
        public string DOB { get; set; }
        public string RouteName { get; set; }
        public string FeeGroup { get; set; }
        public string HostelNo { get; set; }
        public string Time { get; set; }
        public string Session { get; set; }
        public string RollNo { get; set; }
        public string StaffName { get; set; }
        public string ChallanDisplayNoAmerican { get; set; }
        /// <summary>
        /// Totals are whole ints, and nothing here computes them from FeeDetailsList rows.
        /// </summary>
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int DirectDiscount { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int CurrentBalance { get; set; }
        public int PreviousBalance { get; set; }
        public int OtherFee { get; set; }
        public string OtherFeeRemarks { get; set; }
        public int Acid { get; set; }
    }

    /// <summary>
    /// The keys are nullable here, while the same keys on FeeSlipList are plain ints. Under ==, a
    /// null key on a detail row never equals a header's int key, so such a row matches no header.
    /// </summary>
    public class FeeDetailsList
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
    }

    /// <summary>
    /// A total row is keyed only by its nullable StudentId and its FeeName, and carries no receipt
    /// number or branch.
    /// </summary>
    public class FeeTotalList
    {
        public string FeeName { get; set; }
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int Balance { get; set; }
        public int? StudentId { get; set; }
    }

    /// <summary>
    /// Holds only the key triple of branch, receipt number and student, with no amounts or text.
    /// </summary>
    public class BulkPrintChallan
    {
        public int BranchId { get; set; }
        public int Receiptno { get; set; }
        public int StudentId { get; set; }
    }

    /// <summary>
    /// ReceiptNo is cased differently from Receiptno elsewhere in this file, so name-based mapping
    /// must use each spelling as written. Date is a string with no enforced format.
    /// </summary>
    public class FeeMultiMode
    {
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ReffNo { get; set; }
        public int Amount { get; set; }
        public string Date { get; set; }
        public int BranchId { get; set; }
        public int ReceiptNo { get; set; }
        public int StudentId { get; set; }
    }

    /// <summary>
    /// Percentage and FixAmount are both plain ints, and nothing here chooses between them.
    /// Concession and NetPayable are stored values, not computed from them.
    /// </summary>
    public class StudentFeeList2
    {
        public int AssignFeeId { get; set; }
        public int BranchId { get; set; }
        public string AdmissionStatus { get; set; }
        public int FeeId { get; set; }
        public int MonthValue { get; set; }
        public string Months { get; set; }
        public string FeeName { get; set; }
        public int GrossPayable { get; set; }
        public int FeeGroupId { get; set; }
        public int Cid { get; set; }
        public int Percentage { get; set; }
        public int FixAmount { get; set; }
        public int Concession { get; set; }
        public int NetPayable { get; set; }
        public int StudentId { get; set; }
    }
}
