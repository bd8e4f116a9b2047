/*
 * Data holders for the fee certificate built around FeeCertificateGDGBO, whose result lists use
 * the ZENRATIA-named row types. The request carries a branch, a student and a month range, and the
 * same class is the item type of ResponseFeeCertificateGDGBO.responseObject. Lists start null, and
 * no values are checked or computed here.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeCertificateGDGBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Set independently; nothing keeps FromMonthValue at or below ToMonthValue.
        /// </summary>
        public int FromMonthValue { get; set; }
        public int ToMonthValue { get; set; }
        public List<FeeCertificateZENRATIAList> feeCertificateZENRATIAList { get; set; }
        public List<FeeCertificateZENRATIADetailsList> feeDetailsZENRATIAList { get; set; }
    }

    /// <summary>
    /// Same members as FeeCertificateSouthList, but a distinct type, so the two cannot be assigned
    /// to each other without copying.
    /// </summary>
    public class FeeCertificateZENRATIAList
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
        public int StudentId { get; set; }
        public string BranchLogo { get; set; }
        public string AffiliationNo { get; set; }
        public string SchoolCode { get; set; }
        public string Gender { get; set; }
        public string Date { get; set; }
    }

    /// <summary>
    /// Nullable ids, non-nullable int amounts that fall back to 0 when unset.
    /// </summary>
    public class FeeCertificateZENRATIADetailsList
    {
        public int? BranchId { get; set; }
        public int? Receiptno { get; set; }
        public int? StudentId { get; set; }
        public int? MonthId { get; set; }
        public int? FeeId { get; set; }
        public string FeeName { get; set; }
        public int GrossPayable { get; set; }
        public int Paid { get; set; }
        /// <summary>
        /// Text kept beside the int Paid and not derived from it here.
        /// </summary>
        public string PaidInWords { get; set; }
        public int PerMonthIncome { get; set; }
    }

    /// <summary>
    /// Unlike the other files, the response type is declared after the row types; its list holds
    /// FeeCertificateGDGBO items.
    /// </summary>
    public class ResponseFeeCertificateGDGBO
    {
        public List<FeeCertificateGDGBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
