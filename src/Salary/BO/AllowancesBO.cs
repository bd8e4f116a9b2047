/*
 * Data types for staff salary and tax declarations. AllowancesBO combines selection fields for
 * branch, staff, year, month, session and dates, flat fields for one entry of each declaration
 * kind (rent, course loan, property loan, savings interest, LTA, Section 10 items and other
 * income), and lists of the matching row types plus salary, Form 16 and month-wise report rows.
 * ResponseAllowancesBO wraps a list of AllowancesBO with a code, a message and a count. Amounts
 * are mostly strings, so sums and comparisons need parsing first; every list starts as null and
 * every int at 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.Salary.BO
{
    public class AllowancesBO
    {
        /// <summary>
        /// Action is a free string; the classes here put no limit on its values.
        /// </summary>
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int CreatedBy { get; set; }
        public string AllowancesName { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// IsActive is an int here but a string in AllowancesList, so copying between them needs a
        /// conversion.
        /// </summary>
        public int IsActive { get; set; }
        public List<AllowancesList> AllowancesList { get; set; }
        public List<EarningAllowancesList1> EarningAllowancesList1 { get; set; }
        public List<DeductionAllowancesList1> DeductionAllowancesList1 { get; set; }
        public int EmployeeStatus { get; set; }
        public string EmployeeType { get; set; }
        /// <summary>
        /// Year is a string and Year1 an int; both exist side by side and nothing keeps them in
        /// step.
        /// </summary>
        public string Year { get; set; }
        public int MonthId { get; set; }
        public List<StaffSalaryDetails> StaffSalaryDetail { get; set; }
        public List<AllDetails> AllDetails { get; set; }
        public string SessionId { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, so neither the date format nor their order is checked.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<StaffIdList> StaffIdList { get; set; }
        public List<StaffForm16Report> StaffForm16Report { get; set; }
        public int Year1 { get; set; }
        public List<MonthWiseList> MonthWiseList { get; set; }
        public List<StaffDetailList> StaffDetailList { get; set; }
        public int StaffId { get; set; }
        /// <summary>
        /// The flat fields from LivingArea to HRACopy carry the same columns as one HRAList row,
        /// with matching names.
        /// </summary>
        public string LivingArea { get; set; }
        public string MonthlyRent { get; set; }
        public string Address { get; set; }
        public string OwnerName { get; set; }
        public string OwnerAddress { get; set; }
        public string OwnerPan { get; set; }
        public string OwnerPanCard { get; set; }
        public string RentReciept { get; set; }
        public string HRACopy { get; set; }
        public List<HRAList> HRAList { get; set; }
        /// <summary>
        /// The course-loan fields line up with Section80E, except that InstitutionName corresponds
        /// to InstituteName and UploadProof to UploadProofFile80E, so a copy must map those two by
        /// hand.
        /// </summary>
        public string CourseType { get; set; }
        public string InstitutionName { get; set; }
        public string CourseName { get; set; }
        public string LoanAmount { get; set; }
        public string InterestPaid { get; set; }
        public string LoanDate { get; set; }
        public string UploadProof { get; set; }
        public List<Section80E> Section80E { get; set; }
        /// <summary>
        /// The property-loan fields line up with Section80EE and Section24 under different names:
        /// LanderName to LenderName, LoanCategory to LoanProviderCategory, LoanSanctionDate to
        /// LoanSanctionedDate, InterestHBLoan to HBLoanInterest and PossesionTaken to
        /// PossessionTaken.
        /// </summary>
        public string PropertyValue { get; set; }
        public string LoanCategory { get; set; }
        public string LanderName { get; set; }
        public string LenderAddress { get; set; }
        public string LenderPan { get; set; }
        public string OtherProperty { get; set; }
        public string InterestAmount { get; set; }
        public string LoanSanctionDate { get; set; }
        public List<Section80EE> Section80EE { get; set; }
        public string PossesionTaken { get; set; }
        public string PropertyAddress { get; set; }
        public string LoanAvailedDate { get; set; }
        public string PossessionDate { get; set; }
        public string LoanPurpose { get; set; }
        public string InterestHBLoan { get; set; }
        public string PropertyStatus { get; set; }
        public List<Section24> Section24 { get; set; }
        /// <summary>
        /// TDSDeductOnOtherInc and SavingACInterest line up with Section80TTA; SavingACInterest
        /// also appears in OtherIncome, so the flat field alone does not say which row it belongs
        /// to.
        /// </summary>
        public string TDSDeductOnOtherInc { get; set; }
        public string SavingACInterest { get; set; }
        public List<Section80TTA> Section80TTA { get; set; }
        /// <summary>
        /// NoOfSchool is an int here and in ChildrenLTA; the other LTA fields are strings.
        /// </summary>
        public int NoOfSchool { get; set; }
        public string LTADeclaration { get; set; }
        public string LTAProof { get; set; }
        public string ProofFile { get; set; }
        public List<ChildrenLTA> ChildrenLTA { get; set; }
        /// <summary>
        /// EarnedLeave, Gratuity, LessAllowance and Other line up with Section10; Other also
        /// appears in OtherIncome, so the flat field alone does not say which row it belongs to.
        /// </summary>
        public string EarnedLeave { get; set; }
        public string Gratuity { get; set; }
        public string LessAllowance { get; set; }
        public string Other { get; set; }
        public List<Section10> Section10 { get; set; }
        /// <summary>
        /// IncomeFromCBSE and FDRInterest line up with OtherIncome.
        /// </summary>
        public string IncomeFromCBSE { get; set; }
        public string FDRInterest { get; set; }
        public List<OtherIncome> OtherIncome { get; set; }
        /// <summary>
        /// Section80C rows carry 29 numbered proof, declaration and upload columns;
        /// DeclarationList, UploadList and ProofList hold the same columns split out by group.
        /// </summary>
        public List<Section80C> Section80C { get; set; }
        public List<DeclarationList> DeclarationList { get; set; }
        public List<UploadList> UploadList { get; set; }
        public List<ProofList> ProofList { get; set; }
        public string StaffType { get; set; }
        /// <summary>
        /// dtasstring and dtasstring2 are plain strings; nothing here fixes their format.
        /// </summary>
        public string dtasstring { get; set; }
        public string dtasstring2 { get; set; }
        /// <summary>
        /// ClassId, SectionId and FeeId sit beside the salary fields, and each defaults to 0 when
        /// unassigned.
        /// </summary>
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int FeeId { get; set; }
    }

    public class ResponseAllowancesBO
    {
        /// <summary>
        /// responseObject holds AllowancesBO objects; RecordCount is set on its own and need not
        /// equal the list length.
        /// </summary>
        public List<AllowancesBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One allowance master row, with IsActive and UploadDate kept as text.
    /// </summary>
    public class AllowancesList
    {
        public int Id { get; set; }
        public string AllowancesName { get; set; }
        public int BranchId { get; set; }
        public string IsActive { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// EarningAllowancesList1 and DeductionAllowancesList1 are id and name pairs for the two kinds
    /// of allowance.
    /// </summary>
    public class EarningAllowancesList1
    {
        public int EarningAllowanceId { get; set; }
        public string EarningAllowanceName { get; set; }
    }

    public class DeductionAllowancesList1
    {
        public int DeductionAllowanceId { get; set; }
        public string DeductionAllowanceName { get; set; }
    }

    /// <summary>
    /// One staff salary row. GrossSalary, TDeduction, NetSalary and the pay components are strings,
    /// while BasicSalary, HMAll and the advance and security fields are ints, so combining the two
    /// groups needs parsing, for example "25000" to 25000 before using it with an int
    /// AdvancePerMonth.
    /// </summary>
    public class StaffSalaryDetails
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string GrossSalary { get; set; }
        public string TDeduction { get; set; }
        public string NetSalary { get; set; }
        public string Adv { get; set; }
        public string Rate { get; set; }
        public string Period { get; set; }
        public string BasicConsolePay { get; set; }
        public string GradePay { get; set; }
        public string DA { get; set; }
        public string HRA { get; set; }
        public string MedicalAll { get; set; }
        public string ProvidentFund { get; set; }
        public string ESI { get; set; }
        public string IncomeTax { get; set; }
        public string DesignationName { get; set; }
        public string MobileNo { get; set; }
        public string Months { get; set; }
        public string PAN { get; set; }
        public string UAN { get; set; }
        /// <summary>
        /// Id, EmpId1 and StaffId are three separate int ids; nothing here relates them.
        /// </summary>
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string NameofEmployee { get; set; }
        public string Designation { get; set; }
        public int EmpId1 { get; set; }
        public string OLDDA { get; set; }
        public string StaffType { get; set; }
        public string ContToCoronaFund { get; set; }
        /// <summary>
        /// The int amounts hold whole numbers only, so a figure such as 1250.50 cannot be stored in
        /// them without rounding or truncation.
        /// </summary>
        public int OldPF { get; set; }
        public int BasicSalary { get; set; }
        public int HMAll { get; set; }
        public int BoardingAll { get; set; }
        public int TDSPerMonth { get; set; }
        public int TotalAdvance { get; set; }
        public int AdvancePerMonth { get; set; }
        public int TotalSecurity { get; set; }
        public int SecurityPerMonth { get; set; }
        /// <summary>
        /// Two other-allowance and two other-deduction amounts, held as ints.
        /// </summary>
        public int txtOtherAllowance1 { get; set; }
        public int txtOtherAllowance2 { get; set; }
        public int txtOtherdeduction1 { get; set; }
        public int txtOtherdeduction2 { get; set; }
    }

    /// <summary>
    /// One staff member's identity numbers together with the branch header fields.
    /// </summary>
    public class AllDetails
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string BranchLogo { get; set; }
        public string EmailId { get; set; }
        public string AddressLine1 { get; set; }
        public string MobileNo1 { get; set; }
        public string BranchName { get; set; }
        public string AffiliationNo { get; set; }
        public string Designation { get; set; }
        public string PFNo { get; set; }
        public string UAN { get; set; }
        public string PAN { get; set; }
    }

    /// <summary>
    /// One month of salary, fund and tax figures for a staff member, every column a string.
    /// </summary>
    public class MonthWiseList
    {
        public string StaffId { get; set; }
        public string NetSalary { get; set; }
        public string Months { get; set; }
        public string ProvidentFund { get; set; }
        public string EpfDifference { get; set; }
        public string PensionFund { get; set; }
        public string StaffName { get; set; }
        public string PFNo { get; set; }
        public string FatherName { get; set; }
        public string AddingNetSandPf { get; set; }
        public string PanNo { get; set; }
        public string DesignationName { get; set; }
        public string JoiningDate { get; set; }
        public string BasicConsolePay { get; set; }
        public string DA { get; set; }
        public string GradePay { get; set; }
        public string HRA { get; set; }
        public string MedicalAll { get; set; }
        public string GrossSalary { get; set; }
        public string TaxableSalary { get; set; }
        public string PF { get; set; }
        public string TotalInvestment { get; set; }
        public string InvestmentActualBenifit { get; set; }
        public string TotalSalary { get; set; }
        public string IncomeTaxLiability { get; set; }
        public string Educationcess { get; set; }
        public string TotalTaxPayable { get; set; }
        public string TaxDeductedLastMonth { get; set; }
        public string TaxToBeDeducted { get; set; }
        /// <summary>
        /// RoundTotalSalary and RoundNetTax are stored values; nothing in this class rounds
        /// TotalSalary or the tax itself.
        /// </summary>
        public string RoundTotalSalary { get; set; }
        public string RoundNetTax { get; set; }
    }

    /// <summary>
    /// Per-staff totals as strings; nothing here sums MonthWiseList rows into them.
    /// </summary>
    public class StaffDetailList
    {
        public string StaffId { get; set; }
        public string TotalNetSalary { get; set; }
        public string TotalProvidentFund { get; set; }
        public string TotalPensionFund { get; set; }
        public string TotalEpfDifference { get; set; }
    }

    /// <summary>
    /// One rent declaration row for a staff member and year; Id identifies the row and StaffId the
    /// staff member.
    /// </summary>
    public class HRAList
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public string LivingArea { get; set; }
        public string MonthlyRent { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Address { get; set; }
        public string OwnerName { get; set; }
        public string OwnerAddress { get; set; }
        /// <summary>
        /// OwnerPanCard and OwnerPan are separate strings and can hold different values.
        /// </summary>
        public string OwnerPanCard { get; set; }
        public string OwnerPan { get; set; }
        public string RentReciept { get; set; }
        public string HRACopy { get; set; }
    }

    /// <summary>
    /// One course-loan declaration row; LoanAmount and InterestPaid are strings.
    /// </summary>
    public class Section80E
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public string CourseType { get; set; }
        public string InstituteName { get; set; }
        public string LoanDate { get; set; }
        public string CourseName { get; set; }
        public string LoanAmount { get; set; }
        public string InterestPaid { get; set; }
        public string UploadProofFile80E { get; set; }
    }

    /// <summary>
    /// One property-loan declaration row; LoanAmount, PropertyValue and InterestAmount are strings.
    /// </summary>
    public class Section80EE
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public string LoanSanctionedDate { get; set; }
        public string LoanAmount { get; set; }
        public string PropertyValue { get; set; }
        public string PropertyAddress { get; set; }
        public string LoanProviderCategory { get; set; }
        public string LenderName { get; set; }
        public string LenderAddress { get; set; }
        public string LenderPan { get; set; }
        public string InterestAmount { get; set; }
        public string UploadProofFile80EE { get; set; }
        public string OtherProperty { get; set; }
    }

    /// <summary>
    /// Section24 names its year property Year, while the other declaration rows use year.
    /// </summary>
    public class Section24
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string Year { get; set; }
        public string PossessionTaken { get; set; }
        public string PossessionDate { get; set; }
        public string PropertyAddress { get; set; }
        public string LoanAvailedDate { get; set; }
        public string LoanAmount { get; set; }
        public string LoanProviderCategory { get; set; }
        public string LenderName { get; set; }
        public string LenderAddress { get; set; }
        public string LenderPan { get; set; }
        public string LoanPurpose { get; set; }
        public string PropertyStatus { get; set; }
        public string UploadProofFile24b { get; set; }
        public string HBLoanInterest { get; set; }
    }

    /// <summary>
    /// One savings-interest declaration row with both amounts as strings.
    /// </summary>
    public class Section80TTA
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public string SavingACInterest { get; set; }
        public string TDSDeductOnOtherInc { get; set; }
    }

    /// <summary>
    /// One LTA declaration row; NoOfSchool is the only int beside the ids.
    /// </summary>
    public class ChildrenLTA
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public int NoOfSchool { get; set; }
        public string LTADeclaration { get; set; }
        public string LTAProof { get; set; }
        public string ProofFile { get; set; }
    }

    /// <summary>
    /// One Section 10 declaration row, with each amount as a string.
    /// </summary>
    public class Section10
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public string EarnedLeave { get; set; }
        public string Gratuity { get; set; }
        public string LessAllowance { get; set; }
        public string Other { get; set; }
    }

    /// <summary>
    /// One other-income declaration row, with each amount as a string.
    /// </summary>
    public class OtherIncome
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public string IncomeFromCBSE { get; set; }
        public string SavingACInterest { get; set; }
        public string FDRInterest { get; set; }
        public string Other { get; set; }
    }

    /// <summary>
    /// One row with 29 numbered Proof, Declaration and UploadFile80C columns plus ProofId, UploadId
    /// and DeclarationId, which match the id properties of ProofList, UploadList and
    /// DeclarationList.
    /// </summary>
    public class Section80C
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string year { get; set; }
        public int ProofId { get; set; }
        public int UploadId { get; set; }
        public int DeclarationId { get; set; }
        public string Proof1 { get; set; }
        public string Proof2 { get; set; }
        public string Proof3 { get; set; }
        public string Proof4 { get; set; }
        public string Proof5 { get; set; }
        public string Proof6 { get; set; }
        public string Proof7 { get; set; }
        public string Proof8 { get; set; }
        public string Proof9 { get; set; }
        public string Proof10 { get; set; }
        public string Proof11 { get; set; }
        public string Proof12 { get; set; }
        public string Proof13 { get; set; }
        public string Proof14 { get; set; }
        public string Proof15 { get; set; }
        public string Proof16 { get; set; }
        public string Proof17 { get; set; }
        public string Proof18 { get; set; }
        public string Proof19 { get; set; }
        public string Proof20 { get; set; }
        public string Proof21 { get; set; }
        public string Proof22 { get; set; }
        public string Proof23 { get; set; }
        public string Proof24 { get; set; }
        public string Proof25 { get; set; }
        public string Proof26 { get; set; }
        public string Proof27 { get; set; }
        public string Proof28 { get; set; }
        public string Proof29 { get; set; }
        /// <summary>
        /// Column N of each group shares its number with the same-numbered column in the other two
        /// groups; adding a 30th item means adding it here and in the matching list type.
        /// </summary>
        public string Declaration1 { get; set; }
        public string Declaration2 { get; set; }
        public string Declaration3 { get; set; }
        public string Declaration4 { get; set; }
        public string Declaration5 { get; set; }
        public string Declaration6 { get; set; }
        public string Declaration7 { get; set; }
        public string Declaration8 { get; set; }
        public string Declaration9 { get; set; }
        public string Declaration10 { get; set; }
        public string Declaration11 { get; set; }
        public string Declaration12 { get; set; }
        public string Declaration13 { get; set; }
        public string Declaration14 { get; set; }
        public string Declaration15 { get; set; }
        public string Declaration16 { get; set; }
        public string Declaration17 { get; set; }
        public string Declaration18 { get; set; }
        public string Declaration19 { get; set; }
        public string Declaration20 { get; set; }
        public string Declaration21 { get; set; }
        public string Declaration22 { get; set; }
        public string Declaration23 { get; set; }
        public string Declaration24 { get; set; }
        public string Declaration25 { get; set; }
        public string Declaration26 { get; set; }
        public string Declaration27 { get; set; }
        public string Declaration28 { get; set; }
        public string Declaration29 { get; set; }
        public string UploadFile80C1 { get; set; }
        public string UploadFile80C2 { get; set; }
        public string UploadFile80C3 { get; set; }
        public string UploadFile80C4 { get; set; }
        public string UploadFile80C5 { get; set; }
        public string UploadFile80C6 { get; set; }
        public string UploadFile80C7 { get; set; }
        public string UploadFile80C8 { get; set; }
        public string UploadFile80C9 { get; set; }
        public string UploadFile80C10 { get; set; }
        public string UploadFile80C11 { get; set; }
        public string UploadFile80C12 { get; set; }
        public string UploadFile80C13 { get; set; }
        public string UploadFile80C14 { get; set; }
        public string UploadFile80C15 { get; set; }
        public string UploadFile80C16 { get; set; }
        public string UploadFile80C17 { get; set; }
        public string UploadFile80C18 { get; set; }
        public string UploadFile80C19 { get; set; }
        public string UploadFile80C20 { get; set; }
        public string UploadFile80C21 { get; set; }
        public string UploadFile80C22 { get; set; }
        public string UploadFile80C23 { get; set; }
        public string UploadFile80C24 { get; set; }
        public string UploadFile80C25 { get; set; }
        public string UploadFile80C26 { get; set; }
        public string UploadFile80C27 { get; set; }
        public string UploadFile80C28 { get; set; }
        public string UploadFile80C29 { get; set; }
    }

    /// <summary>
    /// One staff member's report fields, all as strings, including the tax split into FivePerTax,
    /// TwentyPerTax and ThirtyPerTax columns.
    /// </summary>
    public class StaffForm16Report
    {
        public string StaffId { get; set; }
        public string StaffName { get; set; }
        public string DisplayBranchName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public string DesignationName { get; set; }
        /// <summary>
        /// PanNo and PAN are separate properties and can differ.
        /// </summary>
        public string PanNo { get; set; }
        public string BasicConsolePay { get; set; }
        public string GradePay { get; set; }
        public string MedicalAll { get; set; }
        public string DA { get; set; }
        public string HRA { get; set; }
        public string Allowance { get; set; }
        public string Spl_Allowanance { get; set; }
        public string Gross_Salary { get; set; }
        public string Standard_Deduction { get; set; }
        public string Balance { get; set; }
        public string Total_Payable_Tax { get; set; }
        public string FivePerTax { get; set; }
        public string TwentyPerTax { get; set; }
        public string ThirtyPerTax { get; set; }
        public string DOB { get; set; }
        public string FatherName { get; set; }
        public string HusbandName { get; set; }
        public string Gender { get; set; }
        public string MobileNo1 { get; set; }
        public string EmailId { get; set; }
        public string UAN { get; set; }
        public string PAN { get; set; }
        public string Qualification { get; set; }
    }

    /// <summary>
    /// Wraps a single int per row, so a list of them is a list of staff ids.
    /// </summary>
    public class StaffIdList
    {
        public int StaffId { get; set; }
    }

    /// <summary>
    /// DeclarationId plus 29 numbered declaration strings, the same columns as in Section80C.
    /// </summary>
    public class DeclarationList
    {
        public int DeclarationId { get; set; }
        public string Declaration1 { get; set; }
        public string Declaration2 { get; set; }
        public string Declaration3 { get; set; }
        public string Declaration4 { get; set; }
        public string Declaration5 { get; set; }
        public string Declaration6 { get; set; }
        public string Declaration7 { get; set; }
        public string Declaration8 { get; set; }
        public string Declaration9 { get; set; }
        public string Declaration10 { get; set; }
        public string Declaration11 { get; set; }
        public string Declaration12 { get; set; }
        public string Declaration13 { get; set; }
        public string Declaration14 { get; set; }
        public string Declaration15 { get; set; }
        public string Declaration16 { get; set; }
        public string Declaration17 { get; set; }
        public string Declaration18 { get; set; }
        public string Declaration19 { get; set; }
        public string Declaration20 { get; set; }
        public string Declaration21 { get; set; }
        public string Declaration22 { get; set; }
        public string Declaration23 { get; set; }
        public string Declaration24 { get; set; }
        public string Declaration25 { get; set; }
        public string Declaration26 { get; set; }
        public string Declaration27 { get; set; }
        public string Declaration28 { get; set; }
        public string Declaration29 { get; set; }
    }

    /// <summary>
    /// UploadId plus 29 numbered upload strings, the same columns as in Section80C.
    /// </summary>
    public class UploadList
    {
        public int UploadId { get; set; }
        public string UploadFile80C1 { get; set; }
        public string UploadFile80C2 { get; set; }
        public string UploadFile80C3 { get; set; }
        public string UploadFile80C4 { get; set; }
        public string UploadFile80C5 { get; set; }
        public string UploadFile80C6 { get; set; }
        public string UploadFile80C7 { get; set; }
        public string UploadFile80C8 { get; set; }
        public string UploadFile80C9 { get; set; }
        public string UploadFile80C10 { get; set; }
        public string UploadFile80C11 { get; set; }
        public string UploadFile80C12 { get; set; }
        public string UploadFile80C13 { get; set; }
        public string UploadFile80C14 { get; set; }
        public string UploadFile80C15 { get; set; }
        public string UploadFile80C16 { get; set; }
        public string UploadFile80C17 { get; set; }
        public string UploadFile80C18 { get; set; }
        public string UploadFile80C19 { get; set; }
        public string UploadFile80C20 { get; set; }
        public string UploadFile80C21 { get; set; }
        public string UploadFile80C22 { get; set; }
        public string UploadFile80C23 { get; set; }
        public string UploadFile80C24 { get; set; }
        public string UploadFile80C25 { get; set; }
        public string UploadFile80C26 { get; set; }
        public string UploadFile80C27 { get; set; }
        public string UploadFile80C28 { get; set; }
        public string UploadFile80C29 { get; set; }
    }

    /// <summary>
    /// ProofId plus 29 numbered proof strings, the same columns as in Section80C.
    /// </summary>
    public class ProofList
    {
        public int ProofId { get; set; }
        public string Proof1 { get; set; }
        public string Proof2 { get; set; }
        public string Proof3 { get; set; }
        public string Proof4 { get; set; }
        public string Proof5 { get; set; }
        public string Proof6 { get; set; }
        public string Proof7 { get; set; }
        public string Proof8 { get; set; }
        public string Proof9 { get; set; }
        public string Proof10 { get; set; }
        public string Proof11 { get; set; }
        public string Proof12 { get; set; }
        public string Proof13 { get; set; }
        public string Proof14 { get; set; }
        public string Proof15 { get; set; }
        public string Proof16 { get; set; }
        public string Proof17 { get; set; }
        public string Proof18 { get; set; }
        public string Proof19 { get; set; }
        public string Proof20 { get; set; }
        public string Proof21 { get; set; }
        public string Proof22 { get; set; }
        public string Proof23 { get; set; }
        public string Proof24 { get; set; }
        public string Proof25 { get; set; }
        public string Proof26 { get; set; }
        public string Proof27 { get; set; }
        public string Proof28 { get; set; }
        public string Proof29 { get; set; }
    }
}
