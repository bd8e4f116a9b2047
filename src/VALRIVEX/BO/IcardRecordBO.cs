/*
 * Data for identity cards: IcardRecordBO carries the branch, class, section, staff and student
 * filters of a request and returns two lists, one of branch details and one of person rows.
 * ResponseIcardRecordBO wraps a list of these with a code, message and count. The classes only
 * carry values between layers.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class IcardRecordBO
    {
        public int SectionId { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public List<BranchRecord> BranchRecordList { get; set; }
        public List<StudentRecord> StudentRecordList { get; set; }
        public int StaffId { get; set; }
        /// <summary>
        /// Lower-case studentId sits next to Pascal-case StaffId, and the casing is part of each
        /// property name, so it must be matched as written.
        /// </summary>
        public int studentId { get; set; }
        public int StaffCategoryId { get; set; }
        /// <summary>
        /// Kept as plain strings under these names; nothing in this class reads or parses them.
        /// </summary>
        public string dtasstring { get; set; }
        public string dtasstring2 { get; set; }
    }

    public class BranchRecord
    {
        public string BranchName { get; set; }
        public string BranchCode { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string SocityName { get; set; }
        public string AffilatedBy { get; set; }
        public string EmailId { get; set; }
        /// <summary>
        /// WebsiteUrl and WebURL are separate properties, so setting one leaves the other null.
        /// </summary>
        public string WebsiteUrl { get; set; }
        public string RegistrationNumber { get; set; }
        public string WebURL { get; set; }
        public string BranchLogo { get; set; }
        public string LandlineNo { get; set; }
        public string TeacherSignaturePath { get; set; }
        public string AffiliationNo { get; set; }
        public string Session { get; set; }
    }

    /// <summary>
    /// Besides the student fields, the row carries staff fields (StaffId, StaffName,
    /// DesignationName, HusbandName, JoiningDate), so the same row type can hold either kind of
    /// person, and unfilled properties stay null or zero.
    /// </summary>
    public class StudentRecord
    {
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string MotherName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AdmissionNumber { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// RollNo is a string, so sorting rows by it puts "10" before "9".
        /// </summary>
        public string RollNo { get; set; }
        public string DOB { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string AadharNumber { get; set; }
        public string BloodGroup { get; set; }
        public int StudentId { get; set; }
        public string FatherImage { get; set; }
        public string MotherImage { get; set; }
        public string GuardianImage1 { get; set; }
        public string GuardianImage2 { get; set; }
        public string Guardian1Name { get; set; }
        public string Guardian1Mobile { get; set; }
        public string Guardian1Relation { get; set; }
        public string Guardian2Name { get; set; }
        public string Guardian2Mobile { get; set; }
        public string Guardian2Relation { get; set; }
        public string Gender { get; set; }
        public string Village { get; set; }
        public string Route { get; set; }
        /// <summary>
        /// TransportId is an int and reads as zero when unset.
        /// </summary>
        public int TransportId { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public string DesignationName { get; set; }
        public string HusbandName { get; set; }
        public string JoiningDate { get; set; }
    }

    public class ResponseIcardRecordBO
    {
        public List<IcardRecordBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
