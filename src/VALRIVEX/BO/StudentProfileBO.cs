/*
 * Gathers what a student profile shows into one StudentProfileBO: lookup keys for the student,
 * branch, school and class; a list of profile rows; and separate lists for documents, siblings,
 * fee receipts, transport, events and named student entries. ResponseStudentProfileBO returns a
 * list of profile objects with a code, message and count. Every member is an auto-property with no
 * logic, so lists start null and ints start at 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// StudentId, BranchId, SchoolId and ClassId act as keys, while the list properties hold
    /// results. On a new instance every list is null, so a reader must check before iterating.
    /// </summary>
    public class StudentProfileBO
    {
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// ScholesticMarks, AttendanceList and CoScholesticMarks are single strings, not
        /// collections, so this type does not enforce any structure inside them.
        /// </summary>
        public string ScholesticMarks { get; set; }
        public List<StudentProfileList> StudentProfileList { get; set; }
        public List<StudentDocuments> StudentDocuments { get; set; }
        public List<SiblingList> SiblingList { get; set; }
        public List<StudentFeeList> StudentFeeList { get; set; }
        public List<StudentTransport> StudentTransport { get; set; }
        public List<EventList> EventList { get; set; }
        public string AttendanceList { get; set; }
        public string CoScholesticMarks { get; set; }
        public string StudentName { get; set; }
        public int SchoolId { get; set; }
        public int ClassId { get; set; }
        public List<StudentNameandId> StudentNameandId { get; set; }
    }

    public class EventList
    {
        public string GameName { get; set; }
        public string AssignDate { get; set; }
        public string Result { get; set; }
        public string OverAllResult { get; set; }
    }

    /// <summary>
    /// One wide row that combines student, parent, medical, branch and transport fields. Every
    /// date, such as DOB, AdmissionDate and AnniversaryDate, is text, and SubjectList is one string
    /// rather than a list.
    /// </summary>
    public class StudentProfileList
    {
        /// <summary>
        /// Keyed by StudentMasterId, while the container uses StudentId; the two are separate
        /// properties and nothing here links them.
        /// </summary>
        public int StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public string EnrollmentNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string CategoryName { get; set; }
        public string Gender { get; set; }
        public string FatherName { get; set; }
        public string EmailID { get; set; }
        public string MotherName { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string LandlineNo { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string BankAccountNo { get; set; }
        public string AadharNumber { get; set; }
        public string FatherJobName { get; set; }
        public string FatherMaxQualificationName { get; set; }
        public string MotherJobName { get; set; }
        public string MotherMaxQualificationName { get; set; }
        public string AnniversaryDate { get; set; }
        public string AdmissionDate { get; set; }
        public string SubjectList { get; set; }
        public string ClassName { get; set; }
        public string Session { get; set; }
        public string DOB { get; set; }
        public string BranchName { get; set; }
        public string RollNo { get; set; }
        public string Section { get; set; }
        public string AdmissionStatus { get; set; }
        public string FeeGroupName { get; set; }
        public string FatherAadharNo { get; set; }
        public string MotherAadharNo { get; set; }
        public string FamilyIdNo { get; set; }
        public string ImagePath { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string BloodGroup { get; set; }
        public string EyeDisease { get; set; }
        public string SufferingAnyDisease { get; set; }
        public string AnyTypeAllergy { get; set; }
        public string AnyDisability { get; set; }
        public string BranchLogo { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string AffiliationNo { get; set; }
        public string BranchMobileNo { get; set; }
        public string BranchEmailId { get; set; }
        public string SRN { get; set; }
        public string House { get; set; }
        public string PEN { get; set; }
        /// <summary>
        /// BusName, BusNo and RouteName overlap with the fields of StudentTransport. The types are
        /// independent, so a value set in one is not copied to the other.
        /// </summary>
        public string BusName { get; set; }
        public string BusNo { get; set; }
        public string RouteName { get; set; }
    }

    public class StudentDocuments
    {
        public string DocumentName { get; set; }
        public string DocumentPath { get; set; }
    }

    /// <summary>
    /// A sibling entry keyed by StudentMasterId, with ImagePath held as a plain string.
    /// </summary>
    public class SiblingList
    {
        public int StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string ImagePath { get; set; }
    }

    /// <summary>
    /// Receiptno is the only int among the fee fields. The amounts from GrossPayable through
    /// Balalnce are strings, so any arithmetic between them needs parsing first; for example,
    /// NetPayable "900" minus Paid "400" only becomes 500 after both are parsed.
    /// </summary>
    public class StudentFeeList
    {
        public int Studentid { get; set; }
        public string PaidDate { get; set; }
        public string FeeGroup { get; set; }
        public int Receiptno { get; set; }
        public string GrossPayable { get; set; }
        public string Concession { get; set; }
        public string DirectDiscount { get; set; }
        public string NetPayable { get; set; }
        public string Paid { get; set; }
        public string Balalnce { get; set; }
    }

    /// <summary>
    /// Every field is text, including fees and contact numbers, and the type has no key field of
    /// its own.
    /// </summary>
    public class StudentTransport
    {
        public string RouteName { get; set; }
        public string TerminalName { get; set; }
        public string TransportName { get; set; }
        public string RouteFee { get; set; }
        public string TerminalFee { get; set; }
        public string ShiftName { get; set; }
        public string RoundNo { get; set; }
        public string DriverName { get; set; }
        public string DriverContactNo { get; set; }
        public string HelperName { get; set; }
        public string HelperContactNo { get; set; }
    }

    /// <summary>
    /// A compact lookup row: StudentId plus class, section and family text to tell students apart.
    /// Flag is a free string with no fixed set of values here.
    /// </summary>
    public class StudentNameandId
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNo { get; set; }
        public string FatherName { get; set; }
        public string AddressLine1 { get; set; }
        public string SectionName { get; set; }
        public string ClassMasterName { get; set; }
        public string Flag { get; set; }
        public int ACID { get; set; }
    }

    /// <summary>
    /// RecordCount is set independently of responseObject, so it need not equal the list's Count.
    /// </summary>
    public class ResponseStudentProfileBO
    {
        public List<StudentProfileBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
