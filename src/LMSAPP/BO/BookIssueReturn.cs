/*
 * Describes one library issue or return of a book to a student or staff member, joined with book,
 * borrower, class, due date and fine details. It inherits Action, CallFor, MasterRecordID and
 * InsertedUserID from Common. studentbooklist carries per-student accession and status rows. The
 * response adds a FineAmount beside the usual list, code, message and record count. Ids mix long
 * and int, and dates are text except CreatedOn.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.LMSAPP.BO
{
    public class BookIssueReturn : Common
    {
        #region Public Properties
        public long BookIssueReturnID { get; set; }
        /// <summary>
        /// BookID holds one book, while BookIDs holds several in a single string whose separator is
        /// set by whoever builds it.
        /// </summary>
        public int BookID { get; set; }
        public string BookIDs { get; set; }
        public string BookName { get; set; }
        public string BookISBN { get; set; }
        public int StudentID { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNo { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string MobileNo1 { get; set; }
        /// <summary>
        /// StaffID and its name and designation sit beside the student fields, so the same row
        /// shape can carry either kind of borrower; nothing here checks that only one is filled.
        /// </summary>
        public long StaffID { get; set; }
        public string StaffName { get; set; }
        public string StaffDesignation { get; set; }
        public long ActionID { get; set; }
        public string ActionName { get; set; }
        public long ActionTypeID { get; set; }
        public string ActionTypeName { get; set; }
        public string ActionDate { get; set; }
        public string IssuedDays { get; set; }
        public string Status { get; set; }
        public string BookIssueType { get; set; }
        public string BookClass { get; set; }
        public string BookSubject { get; set; }
        /// <summary>
        /// Accession values appear both as the int AccessionNumber and as the string AccessionNo,
        /// and StudentBookList carries only the string form.
        /// </summary>
        public int AccessionNumber { get; set; }
        public string AccessionNo { get; set; }
        public long ClassId { get; set; }
        public string ClassName { get; set; }
        public long SectionId { get; set; }
        public string DueDate { get; set; }
        public string DueDateStatus { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// TotalFine is decimal, while ResponseBookIssueReturn.FineAmount is double. Moving an
        /// amount between them needs an explicit cast, and the conversion can change the exact
        /// decimal value.
        /// </summary>
        public int FineTypeID { get; set; }
        public bool IsFinePaid { get; set; }
        public decimal TotalFine { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// The book's branch and school ids are kept apart from the issuing branch and school ids,
        /// so the two pairs can hold different values on one row.
        /// </summary>
        public long BookBranchID { get; set; }
        public long BookSchoolID { get; set; }
        public long BookIssueBranchId { get; set; }
        public long BookIssueSchoolId { get; set; }
        public List<StudentBookList> studentbooklist { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// CreatedOn and CreatedBy are nullable and can be left unset; InsertedUserID from Common
        /// is a separate nullable user field.
        /// </summary>
        public DateTime? CreatedOn { get; set; }
        public long? CreatedBy { get; set; }
        #endregion Public Properties
    }
    public class ResponseBookIssueReturn
    {
        public List<BookIssueReturn> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
        public double FineAmount { get; set; }
    }

    public class StudentBookList
    {
        #region Public Properties
        public int RowNo { get; set; }
        public int StudentId { get; set; }
        public string AdmissionNo { get; set; }
        public string AccessionNo { get; set; }
        public string BookStatus { get; set; }
        #endregion Public Properties
    }
}
