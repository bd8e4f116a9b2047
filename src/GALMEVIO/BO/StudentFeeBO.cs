/*
 * Carries student fee data. StudentFeeBO holds an Action with selectors and payment fields
 * (school, branch, student, class, section, month, receipt, paid date, mode, bank, cheque, late
 * fine, remarks). It also holds lists of assigned fees, payable totals, the student's record,
 * ledger rows, fee months, cancelled receipts, challans, pending remarks and slip modifications.
 * ResponseStudentFeeBO wraps a list of StudentFeeBO with a code, a message and a count, and Order
 * models a gateway order. Every member is an auto-property, so lists are null and numbers 0 until
 * a caller assigns them, and no total is derived here.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class StudentFeeBO
    {
        public string Action { get; set; }
        public int SchoolId { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// MonthOrderTo is an int while ParticularStudentFeeMonthsList.MonthOrder is a string, so
        /// comparing the two needs int.Parse; an unset MonthOrderTo reads as 0.
        /// </summary>
        public int MonthOrderTo { get; set; }
        public List<StudentFeeList> studentFeeList { get; set; }
        public List<PayableList> payableList { get; set; }
        /// <summary>
        /// dtasstring and dtasstring2 are separate strings: nothing here constrains their content
        /// or ties one to the other.
        /// </summary>
        public string dtasstring { get; set; }
        public List<ParticularStudentRecordList> particularStudentRecordList { get; set; }
        public List<ParticularStudentLedgerList> particularStudentLedgerList { get; set; }
        public List<ParticularStudentFeeMonthsList> particularStudentFeeMonthsList { get; set; }
        /// <summary>
        /// Holds FeeCanceDetail rows, a different type from the StaffFeeDetails list of the same
        /// name on StaffFeeBO.
        /// </summary>
        public List<FeeCanceDetail> FeeCancelReport { get; set; }
        public string ReceiptNo { get; set; }
        public string PaidDate { get; set; }
        public string PaymentMode { get; set; }
        public int CreatedBy { get; set; }
        public string Remarks { get; set; }
        public string PaidStatus { get; set; }
        public string BankName { get; set; }
        public string ChequeNo { get; set; }
        public int FeeId { get; set; }
        public int LateFine { get; set; }
        public string RecvFeeRemarks { get; set; }
        public string ClearDate { get; set; }
        public string TransactionId { get; set; }
        public int Id { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int MonthId { get; set; }
        public List<AllChallanList> allChallanList { get; set; }
        public string chequeNo { get; set; }
        public int FineAmount { get; set; }
        public string Admno { get; set; }
        public string CancelCount { get; set; }
        public int Schoolid { get; set; }
        public string AdmissionNo { get; set; }
        public List<PendingRemarks> PendingRemarks { get; set; }
        public List<ModifySlipMulti> ModifySlipMulti { get; set; }
        public string dtasstring2 { get; set; }
        public string Acid { get; set; }
        public int Check { get; set; }
    }

    public class ResponseStudentFeeBO
    {
        public List<StudentFeeBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Each row ties a fee and a month value to a gross amount, a concession (Percentage,
    /// FixAmount, Concession) and a NetPayable. All of them are independent ints, so a row with
    /// GrossPayable 1000 and Concession 100 does not get NetPayable 900 here unless it is set.
    /// </summary>
    public class StudentFeeList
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

    /// <summary>
    /// Holds gross, concession and net totals plus the first month's name and order; nothing here
    /// sums them from studentFeeList.
    /// </summary>
    public class PayableList
    {
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int NetPayable { get; set; }
        public string FirstMonthName { get; set; }
        public int FirstMonthOrder { get; set; }
    }

    public class ParticularStudentRecordList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string AdmissionStatus { get; set; }
        public string EnrollmentNo { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
        public string MobileNo1 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public int RouteId { get; set; }
        public string RouteName { get; set; }
        public int Cid { get; set; }
        public string ConcessionName { get; set; }
        public int FeeGroupId { get; set; }
        public string FeeGroup { get; set; }
        public string AdmissionNumber { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// BalancePopupFlag and BalancePopupFlagAdmno are ints, so they hold any integer, not just
        /// 0 or 1, and IsDND is a string rather than a bool.
        /// </summary>
        public int BalancePopupFlag { get; set; }
        public string IsDND { get; set; }
        public string Remarks { get; set; }
        public string SpecialRemarks { get; set; }
        public int BalancePopupFlagAdmno { get; set; }
        /// <summary>
        /// PendingRemarks here is a single string, while StudentFeeBO.PendingRemarks is a list of
        /// the PendingRemarks class; the two share a name but differ in type.
        /// </summary>
        public string PendingRemarks { get; set; }
        public int NetPayable { get; set; }
        public string Monthname { get; set; }
    }

    public class ParticularStudentLedgerList
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public int Receiptno { get; set; }
        public string PaidDate { get; set; }
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int DirectDiscount { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        /// <summary>
        /// Balalnce is an int set alongside NetPayable and Paid, and nothing here derives it: for
        /// NetPayable 1200 and Paid 1000 it reads 0 unless it is set to 200.
        /// </summary>
        public int Balalnce { get; set; }
        public string FeeGroup { get; set; }
        public string HouseName { get; set; }
        public string ChallanDisplayNo { get; set; }
        public string PaidStatus { get; set; }
    }

    public class ParticularStudentFeeMonthsList
    {
        public int MonthValue { get; set; }
        public string Months { get; set; }
        /// <summary>
        /// MonthOrder is a string while MonthValue is an int, so ordering months by MonthOrder
        /// compares text and puts "10" before "2".
        /// </summary>
        public string MonthOrder { get; set; }
    }

    public class FeeCanceDetail
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string Admno { get; set; }
        public string AdmissionDate { get; set; }
        public string AdmissionStatus { get; set; }
        public string MobileNo1 { get; set; }
        public string AddressLine1 { get; set; }
        /// <summary>
        /// Receiptno is an int here while StudentFeeBO.ReceiptNo is a string, so joining the two
        /// needs a conversion.
        /// </summary>
        public int Receiptno { get; set; }
        public string PaidDate { get; set; }
        public int GrossPayable { get; set; }
        public int Concession { get; set; }
        public int DirectDiscount { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        public int Balance { get; set; }
        public string CancelRemarks { get; set; }
        public string CancelDate { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string ChequeDDCardNo { get; set; }
        public string BranchName { get; set; }
        public int BranchId { get; set; }
        public string StaffName { get; set; }
        public string Remarks { get; set; }
        public string PaidStatus { get; set; }
        public string ClearDate { get; set; }
        public string AdmissionNumber { get; set; }
        public string ChallanDate { get; set; }
        public int LateFine { get; set; }
        public string TransactionId { get; set; }
        public string RecvFeeRemarks { get; set; }
        public string Staffname { get; set; }
        public string DeletedDate { get; set; }
    }

    public class AllChallanList
    {
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        public int Receiptno { get; set; }
        public string PaidDate { get; set; }
        public string StudentName { get; set; }
        public string PaidStatus { get; set; }
        public int NetPayable { get; set; }
        public int Paid { get; set; }
        /// <summary>
        /// ChallanDisplayNo is text stored alongside the int Receiptno; the two numbers are set
        /// independently.
        /// </summary>
        public string ChallanDisplayNo { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
    }

    public class PendingRemarks
    {
        public int Schoolid { get; set; }
        public string AdmissionNo { get; set; }
        public string StudentName { get; set; }
        public string Remarks { get; set; }
    }

    /// <summary>
    /// Each row pairs an int ReceiptNo and StudentId with text payment id, mode, bank name and
    /// ReffNo; StudentFeeBO carries a list of these.
    /// </summary>
    public class ModifySlipMulti
    {
        public string BankName { get; set; }
        public string PaymentId { get; set; }
        public string PaymentMode { get; set; }
        public int ReceiptNo { get; set; }
        public string ReffNo { get; set; }
        public int StudentId { get; set; }
    }

    /// <summary>
    /// An order as the payment gateway returns it in JSON; only the fields that the code reads.
    /// </summary>
    public class Order
    {
        /// <summary>
        /// status is plain text, so any check against it must match the exact string, including
        /// case, unless the caller compares case-insensitively.
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// notes stays null until assigned, so a reader must check it before iterating.
        /// </summary>
        public List<string> notes { get; set; }
        public string id { get; set; }
        public string receipt { get; set; }
    }
}
