/*
 * Describes one student's transfer between branches as a flat record. Paired From and To fields
 * hold the branch ids, student master ids and admission numbers on each side, next to the
 * student's personal details and the migration status. ResponseStudentMigrationBO returns a list
 * of these with a code, message and RecordCount. Dates, the fee and ClassId are strings, so these
 * types do no parsing or validation.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudentMigrationBO
    {
        public int FromBranchID { get; set; }
        public int ToBranchID { get; set; }
        /// <summary>
        /// The From and To ids are independent ints. Nothing checks that they differ, and unset
        /// values are 0.
        /// </summary>
        public int FromStudentMasterId { get; set; }
        public int ToStudentMasterId { get; set; }
        public int FromOnlineWebId { get; set; }
        public string FromAdmissionNumber { get; set; }
        public string ToAdmissionNumber { get; set; }
        public string StudentName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string RollNo { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        /// <summary>
        /// MigrationFee is text, so an amount such as "500" stays a string until a caller parses
        /// it.
        /// </summary>
        public string MigrationFee { get; set; }
        public string ReasonShift { get; set; }
        public string Status { get; set; }
        public string BranchName { get; set; }
        public int MigrationID { get; set; }
        public string FromBranch { get; set; }
        public string ToBranch { get; set; }
        /// <summary>
        /// Both migration dates are plain strings, so their order and format are not checked here.
        /// </summary>
        public string MigtrationDate { get; set; }
        public string MigrationVerifiedDate { get; set; }
        public string DOB { get; set; }
        public string ClassId { get; set; }
        public string AdmissionQuata { get; set; }
        public string SRNNo { get; set; }
        public string Gender { get; set; }
        public string CategoryName { get; set; }
        public string MobileNo1 { get; set; }
    }

    /// <summary>
    /// RecordCount is set on its own, apart from responseObject, so it need not equal the list's
    /// Count.
    /// </summary>
    public class ResponseStudentMigrationBO
    {
        public List<StudentMigrationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
