/*
 * Plain data classes for library stock, with no behaviour beyond two derived display properties.
 * BookMaster is one wide record that carries core book fields together with separately prefixed
 * groups for CDs, projects, printed general items, magazines and newspapers. It also holds copy
 * counts, fine and payment fields, filter inputs and nested lists of the row classes defined
 * below. ResponseBookMaster wraps a list of BookMaster with a response code, message and record
 * count. The other classes are flat rows: an import row, two barcode rows, a row mixing counts
 * with book fields, and one list row per item type.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class BookMaster : Common
    {
        #region Public Properties
        /// <summary>
        /// Integer accession bounds, separate from the string AccessionNo and the int
        /// AccessionNumber further down; nothing in this class links these values to each other.
        /// </summary>
        public int FromAccession { get; set; }
        public int ToAccession { get; set; }
        public int NewsPaperId { get; set; }
        public String magazine { get; set; }
        public int magazineId { get; set; }
        /// <summary>
        /// Nested lists whose items are the row classes defined later in this file, not BookMaster
        /// copies, so each list carries only the fields of its own row type.
        /// </summary>
        public List<BookList2> BookList2 { get; set; }
        public String Source { get; set; }
        public String Date { get; set; }
        public String BillDate { get; set; }
        public List<PrintedGeneralList> PrintedGeneralList { get; set; }
        public List<CDList> CDList { get; set; }
        public List<ProjectList> ProjectList { get; set; }

        /// <summary>
        /// CD fields. Only the id and quantity are numeric; price, bill date, from and to dates,
        /// month and year are all strings, so parsing and range checks happen wherever these values
        /// are filled or read.
        /// </summary>
        public long CDId { get; set; }
        public String CDName { get; set; }
        public String CDPrice { get; set; }
        public String CDEditor { get; set; }
        public String CDPublisher { get; set; }
        public String CDEdition { get; set; }
        public long CDQuantity { get; set; }
        public string CDTimePeriod { get; set; }
        public string CDVolume { get; set; }
        public string CDBillNo { get; set; }
        public string CDBillDate { get; set; }
        public string CDSubscriptionNo { get; set; }
        public string CDSubject { get; set; }
        public string CDEmail { get; set; }
        public string CDPhoneNo { get; set; }
        public string CDFromDate { get; set; }
        public string CDToDate { get; set; }
        public string CDMonth { get; set; }
        public string CDYear { get; set; }
        public string CDAccessionNo { get; set; }

        /// <summary>
        /// Project fields, laid out like the CD group and named like the fields on ProjectList; the
        /// project's name is held separately in ProjectName further down.
        /// </summary>
        public long ProjectId { get; set; }
        public String ProjectPrice { get; set; }
        public String ProjectEditor { get; set; }
        public String ProjectPublisher { get; set; }
        public String ProjectEdition { get; set; }
        public long ProjectQuantity { get; set; }

        public string ProjectTimePeriod { get; set; }
        public string ProjectVolume { get; set; }
        public string ProjectBillNo { get; set; }
        public string ProjectBillDate { get; set; }
        public string ProjectSubscriptionNo { get; set; }
        public string ProjectSubject { get; set; }
        public string ProjectEmail { get; set; }
        public string ProjectPhoneNo { get; set; }
        public string ProjectFromDate { get; set; }
        public string ProjectToDate { get; set; }
        public string ProjectMonth { get; set; }
        public string ProjectYear { get; set; }
        public string ProjectAccessionNo { get; set; }

        /// <summary>
        /// Printed general item fields, named the same as the fields on PrintedGeneralList, with
        /// the id and quantity as long and the rest as strings.
        /// </summary>
        public long PrintedGeneralId { get; set; }
        public String PrintedGeneralName { get; set; }
        public String PrintedGeneralPrice { get; set; }
        public String PrintedGeneralEditor { get; set; }
        public String PrintedGeneralPublisher { get; set; }
        public String PrintedGeneralEdition { get; set; }
        public long PrintedGeneralQuantity { get; set; }

        public string PrintedGeneralTimePeriod { get; set; }
        public string PrintedGeneralVolume { get; set; }
        public string PrintedGeneralBillNo { get; set; }
        public string PrintedGeneralBillDate { get; set; }
        public string PrintedGeneralSubscriptionNo { get; set; }
        public string PrintedGeneralSubject { get; set; }
        public string PrintedGeneralEmail { get; set; }
        public string PrintedGeneralPhoneNo { get; set; }
        public string PrintedGeneralFromDate { get; set; }
        public string PrintedGeneralToDate { get; set; }
        public string PrintedGeneralMonth { get; set; }
        public string PrintedGeneralYear { get; set; }
        public string PrintedGeneralAccessionNo { get; set; }

        /// <summary>
        /// Magazine detail fields. TimePeriod has no Magazine prefix but sits with this group; the
        /// magazine id, name, price and quantity come later, after the newspaper fields.
        /// </summary>
        public string TimePeriod { get; set; }
        public string MagazineVolume { get; set; }
        public string MagazineBillNo { get; set; }
        public string MagazineBillDate { get; set; }
        public string MagazineSubscriptionNo { get; set; }
        public string MagazineSubject { get; set; }
        public string MagazineEmail { get; set; }
        public string MagazinePhoneNo { get; set; }
        public string MagazineFromDate { get; set; }
        public string MagazineToDate { get; set; }
        public string MagazineMonth { get; set; }
        public string MagazineYear { get; set; }
        public String BookStatusSession { get; set; }

        /// <summary>
        /// Newspaper fields. A newspaper id exists twice: the int NewsPaperId at the top and the
        /// long NewspaperId below differ in case and type, so C# treats them as two separate
        /// properties and each must be set on its own.
        /// </summary>
        public String NewspaperRemarks { get; set; }
        public String NewspaperBillDate { get; set; }
        public String BillNo { get; set; }
        public String NewsPaperLanguage { get; set; }

        public long NewspaperId { get; set; }
        public String NewsPaperName { get; set; }

        public String NewspaperPrice { get; set; }
        public String NewspaperDate { get; set; }

        /// <summary>
        /// MagazineId (long) and magazineId (int, near the top) differ only in case and type and
        /// are two separate properties.
        /// </summary>
        public long MagazineId { get; set; }
        public String MagazineName { get; set; }
        public String MagazinePrice { get; set; }
        public String MagazineEditor { get; set; }
        public String MagazinePublisher { get; set; }
        /// <summary>
        /// Lower-case pages is a separate property from the Pages string in the core book fields
        /// below.
        /// </summary>
        public String pages { get; set; }
        public String MagazineEdition { get; set; }
        public long MagazineQuantity { get; set; }

        public long VendorId { get; set; }
        public string VendorName { get; set; }

        /// <summary>
        /// Core book fields. ClassId is a required long, while Class is a nullable long; both exist
        /// side by side and are set independently.
        /// </summary>
        public long BookID { get; set; }
        public long SubjectID { get; set; }
        public long ClassId { get; set; }
        public string BranchName { get; set; }
        public long SchoolId { get; set; }
        public long BranchId { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public Nullable<long> Class { get; set; }
        public String Subject { get; set; }
        public string ISBNNo { get; set; }
        public string UniqueBarcodeNo { get; set; }
        public string Pages { get; set; }
        public string Volume { get; set; }
        public string Edition { get; set; }
        /// <summary>
        /// Price and Status are nullable. BookStatus reads Status and treats null as 0.
        /// </summary>
        public Nullable<decimal> Price { get; set; }
        public Nullable<int> Status { get; set; }
        public string StudentName { get; set; }
        public Nullable<long> StudentID { get; set; }
        public string StudentClass { get; set; }
        public string ISBNBarcode { get; set; }
        public string ISBNBarcodeStart { get; set; }
        public string ISBNBarcodeEnd { get; set; }
        /// <summary>
        /// IssueDate is a nullable DateTime, whereas DueDate and IssuedDate hold dates as strings.
        /// </summary>
        public Nullable<System.DateTime> IssueDate { get; set; }
        public String DueDate { get; set; }
        public String IssuedDate { get; set; }
        public String AdmissionNo { get; set; }
        public String Publisher { get; set; }
        public String SubSubject { get; set; }
        public String BookType { get; set; }
        public String PurchaseDate { get; set; }
        public String BookStatus1 { get; set; }
        public Nullable<int> BookStatusId { get; set; }
        public Nullable<int> publisherId { get; set; }
        public String location { get; set; }
        public String AccessionDate { get; set; }
        /// <summary>
        /// AccessionNumber is numeric and AccessionNo is text; they are independent properties.
        /// </summary>
        public int AccessionNumber { get; set; }
        public String LibraryType { get; set; }
        public String AccessionNo { get; set; }
        public long Quantity { get; set; }
        public string CallNo { get; set; }
        public string FilterCategory { get; set; }
        public string FilterTxt { get; set; }

        /// <summary>
        /// Copy counts by state and the fine amounts are whole numbers (long), unlike TotalFine and
        /// AmountPaid further down, which are decimal.
        /// </summary>
        public long Available { get; set; }
        public long WriteOff { get; set; }
        public long Lost { get; set; }
        public long Damage { get; set; }
        public long LateFine { get; set; }
        public long LostFine { get; set; }
        public long DamageFine { get; set; }
        private string _bookStatus = "";
        /// <summary>
        /// The setter ignores its value: it takes Status, uses 0 when null, converts to Int16 and
        /// casts to LMSEnum.BookStatus for its description, so a null Status gives the description
        /// of value 0. Convert.ToInt16 throws OverflowException for a Status above 32767. The
        /// getter returns "" until this setter has run, so assign it after Status.
        /// </summary>
        public string BookStatus { get { return _bookStatus; } set { _bookStatus = LMSEnum.GetDescription((LMSEnum.BookStatus)Convert.ToInt16(Status ?? 0)); } }
        public String DamageDescription { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// Lower-case status is a non-nullable int distinct from Status; BookStatus reads only
        /// Status.
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// String forms of dates, kept alongside the DateTime? CreatedOn and LastModifiedOn audit
        /// fields.
        /// </summary>
        public String UpdatedOn { get; set; }
        public String CreatedOnDate { get; set; }
        public DateTime? CreatedOn { get; set; }
        public long? CreatedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public long? LastModifiedBy { get; set; }
        public long? ActionTypeID { get; set; }
        private string _status = "";
        /// <summary>
        /// Same pattern as BookStatus: the assigned value is ignored, and IsActive null or false
        /// gives 0 and true gives 1 before the cast to LMSEnum.LMSStatus.
        /// </summary>
        public string ActiveStatus { get { return _status; } set { _status = LMSEnum.GetDescription((LMSEnum.LMSStatus)Convert.ToInt16(IsActive)); } }

        public string ClassName { get; set; }
        public string SubjectName { get; set; }
        public long StaffID { get; set; }
        public string StaffName { get; set; }
        public string DesignationName { get; set; }
        public string ActionName { get; set; }
        public string ActionTypeName { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        /// <summary>
        /// Fine and payment fields. The amounts are decimal; the payment date is a string.
        /// </summary>
        public decimal TotalFine { get; set; }
        public decimal AmountPaid { get; set; }
        public string PaymentMode { get; set; }
        public string PaymentDate { get; set; }
        public string FineType { get; set; }
        /// <summary>
        /// Lower-case staffName is a separate property from StaffName above.
        /// </summary>
        public string staffName { get; set; }
        /// <summary>
        /// Rows for bulk import, typed as BookRackImport rather than BookMaster.
        /// </summary>
        public List<BookRackImport> lstExcel2 { get; set; }


        /// <summary>
        /// Barcode rows: BarcodeList carries ids and author, and PrintedBookBarcodeList adds title,
        /// barcode, accession number and date.
        /// </summary>
        public List<BarcodeList> Barcode { get; set; }
        public List<PrintedBookBarcodeList> PrintedBookBarcodeList { get; set; }
        public String ProjectName { get; set; }
        public int StatusID { get; set; }
        public string StatusName { get; set; }
        /// <summary>
        /// Date range bounds kept as strings.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// Branch and school ids of the issuing side, held separately from BranchId and SchoolId
        /// above.
        /// </summary>
        public long BookIssueBranchId { get; set; }
        public long BookIssueSchoolId { get; set; }
        #endregion Public Properties
    }

    /// <summary>
    /// Response wrapper with the same shape as the other response classes in this namespace: a list
    /// plus code, message and count.
    /// </summary>
    public class ResponseBookMaster
    {
        public List<BookMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Flat import row. ClassID and SubjectID are int here, whereas BookMaster uses long ids; Price
    /// is a non-nullable decimal, so a missing value reads as 0.
    /// </summary>
    public class BookRackImport
    {
        #region Public Properties
        public string Title { get; set; }
        public string Author { get; set; }
        public int ClassID { get; set; }
        public int SubjectID { get; set; }
        public string ISBNNo { get; set; }
        public string UniqueBarcodeNo { get; set; }
        public string Pages { get; set; }
        public string Volume { get; set; }
        public string Edition { get; set; }
        public decimal Price { get; set; }
        #endregion Public Properties
    }

    /// <summary>
    /// Barcode row with int ids, where BookMaster uses long; Author is its only text field.
    /// </summary>
    public class BarcodeList
    {
        #region Public Properties
        public int Branchid { get; set; }
        public int SchoolId { get; set; }
        public int BookId { get; set; }
        public String Author { get; set; }

        #endregion Public Properties
    }

    /// <summary>
    /// Printed barcode row; AccessionNumber is an int, and Date is text.
    /// </summary>
    public class PrintedBookBarcodeList
    {
        #region Public Properties
        public int BookId { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public string UniqueBarcodeNo { get; set; }
        public int AccessionNumber { get; set; }
        public int BranchId { get; set; }
        public string Date { get; set; }
        #endregion Public Properties
    }


    /// <summary>
    /// Row that combines aggregate counts (TitleCount, TOTALTTITLECOUNT, SUBJECTCOUNT) with
    /// single-book fields; its Status is a non-nullable int and no description text is derived from
    /// it.
    /// </summary>
    public class BookList2
    {
        #region Public Properties
        public string Subject2 { get; set; }
        public int TitleCount { get; set; }
        public string LIBRARYSUBJECT { get; set; }
        public int TOTALTTITLECOUNT { get; set; }
        public int SUBJECTCOUNT { get; set; }
      
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
        public string UniqueBarcodeNo { get; set; }
        public string Pages { get; set; }
        public string Volume { get; set; }
        public string Edition { get; set; }
        public Nullable<decimal> Price { get; set; }
        public string Publisher { get; set; }
        public string SubSubject { get; set; }
        public string BookType { get; set; }
        public string PurchaseDate { get; set; }
        public string BookStatus1 { get; set; }
        public string location { get; set; }
        public string AccessionDate { get; set; }
        public int AccessionNumber { get; set; }
        public string LibraryType { get; set; }
        public string AccessionNo { get; set; }
        public string DamageDescription { get; set; }
        public bool? IsActive { get; set; }
        public int Status { get; set; }
        public string BranchName { get; set; }
        public long BookID { get; set; }

        /// <summary>
        /// Source and bill details stored as text, including the bill date.
        /// </summary>
        public string Source { get; set; }
        public string BillDate { get; set; }
        public string BillNo { get; set; }

        #endregion Public Properties
    }

    /// <summary>
    /// Project row. Price and edition are strings, and only the id, quantity and vendor id are
    /// numeric.
    /// </summary>
    public class ProjectList
    {
        #region Public Properties
        public long ProjectId { get; set; }
        public String ProjectName { get; set; }
        public String ProjectPrice { get; set; }
        public String ProjectEditor { get; set; }
        public String ProjectPublisher { get; set; }
        public String ProjectEdition { get; set; }
        public long ProjectQuantity { get; set; }
        /// <summary>
        /// Dates as strings, unlike the DateTime? audit fields on BookMaster.
        /// </summary>
        public String UpdatedOn { get; set; }
        public String CreatedOnDate { get; set; }

        public long VendorId { get; set; }
        public string VendorName { get; set; }
        public String pages { get; set; }

        public string ProjectTimePeriod { get; set; }
        public string ProjectVolume { get; set; }
        public string ProjectBillNo { get; set; }
        public string ProjectBillDate { get; set; }
        public string ProjectSubscriptionNo { get; set; }
        public string ProjectSubject { get; set; }
        public string ProjectEmail { get; set; }
        public string ProjectPhoneNo { get; set; }
        public string ProjectFromDate { get; set; }
        public string ProjectToDate { get; set; }
        public string ProjectMonth { get; set; }
        public string ProjectYear { get; set; }
        public string ProjectAccessionNo { get; set; }
        #endregion Public Properties
    }
    /// <summary>
    /// A CD item record; its fields mirror the CD-prefixed fields on BookMaster.
    /// </summary>
    public class CDList
    {
        #region Public Properties
        public long CDId { get; set; }
        public String CDName { get; set; }
        public String CDPrice { get; set; }
        public String CDEditor { get; set; }
        public String CDPublisher { get; set; }
        public String CDEdition { get; set; }
        public long CDQuantity { get; set; }
        /// <summary>
        /// CreatedOnDate is a string; unlike ProjectList and PrintedGeneralList, this row has no
        /// UpdatedOn.
        /// </summary>
        public String CreatedOnDate { get; set; }
        public long VendorId { get; set; }
        public string VendorName { get; set; }
        public String pages { get; set; }
        public string CDTimePeriod { get; set; }
        public string CDVolume { get; set; }
        public string CDBillNo { get; set; }
        public string CDBillDate { get; set; }
        public string CDSubscriptionNo { get; set; }
        public string CDSubject { get; set; }
        public string CDEmail { get; set; }
        public string CDPhoneNo { get; set; }
        public string CDFromDate { get; set; }
        public string CDToDate { get; set; }
        public string CDMonth { get; set; }
        public string CDYear { get; set; }
        public string CDAccessionNo { get; set; }
        #endregion Public Properties
    }
    /// <summary>
    /// Printed general item row with the same field names as the PrintedGeneral group on
    /// BookMaster, plus vendor and string date fields.
    /// </summary>
    public class PrintedGeneralList
    {
        #region Public Properties
        public long PrintedGeneralId { get; set; }
        public String PrintedGeneralName { get; set; }
        public String PrintedGeneralPrice { get; set; }
        public String PrintedGeneralEditor { get; set; }
        public String PrintedGeneralPublisher { get; set; }
        public String PrintedGeneralEdition { get; set; }
        public long PrintedGeneralQuantity { get; set; }
        /// <summary>
        /// String forms of the update and creation dates.
        /// </summary>
        public String UpdatedOn { get; set; }
        public String CreatedOnDate { get; set; }

        public long VendorId { get; set; }
        public string VendorName { get; set; }
        public String pages { get; set; }


        public string PrintedGeneralTimePeriod { get; set; }
        public string PrintedGeneralVolume { get; set; }
        public string PrintedGeneralBillNo { get; set; }
        public string PrintedGeneralBillDate { get; set; }
        public string PrintedGeneralSubscriptionNo { get; set; }
        public string PrintedGeneralSubject { get; set; }
        public string PrintedGeneralEmail { get; set; }
        public string PrintedGeneralPhoneNo { get; set; }
        public string PrintedGeneralFromDate { get; set; }
        public string PrintedGeneralToDate { get; set; }
        public string PrintedGeneralMonth { get; set; }
        public string PrintedGeneralYear { get; set; }
        public string PrintedGeneralAccessionNo { get; set; }


        #endregion Public Properties
    }
}
