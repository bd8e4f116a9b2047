/*
 * Data holders for admission enquiries and for moving students between branch, class and section.
 * StudentAdmission carries the enquiry and parent details and an Action string. It also holds the
 * From/To target fields, id lists and imported registration rows. StudentDetailPromote describes
 * one student row in a list that StudentAdmission holds. ResponseStudentAdmission wraps a list of
 * StudentAdmission with a string code and message. All members are public auto-properties without
 * initializers: strings and lists start null and ints start 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudentAdmission
    {
        public int StudentEnquiryMasterId { get; set; }
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public string EnquiryMasterCode { get; set; }
        public string StudentName { get; set; }
        /// <summary>
        /// Lookup values come as a text and int-id pair, such as Gender and GenderId, CurrentClass
        /// and CurrentClassId, or Country and CountryId. The two members are independent, so
        /// setting one never fills or checks the other.
        /// </summary>
        public string Gender { get; set; }
        public string CurrentClass { get; set; }
        public string CurrentSchoolName { get; set; }
        public int CurrentClassId { get; set; }
        public string ClassEnquiryFor { get; set; }
        public int ClassIdEnquiryFor { get; set; }
        public int GenderId { get; set; }
        public string Country { get; set; }
        public int CountryId { get; set; }
        public string State { get; set; }
        public int StateId { get; set; }
        public string City { get; set; }
        public int CityId { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string LandlineNo { get; set; }
        public string Pincode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public int ShiftPreferenceId { get; set; }
        public string ShiftPreference { get; set; }
        /// <summary>
        /// IsEWS and IsAdmissionActive are ints used as flags. Nothing limits them to 0 or 1.
        /// </summary>
        public int IsEWS { get; set; }
        public int CategoryId { get; set; }
        public string Category { get; set; }
        public string FatherName { get; set; }
        public string FatherMaxQualification { get; set; }
        public int FatherMaxQualificationId { get; set; }
        public string FatherJob { get; set; }
        public int FatherJobId { get; set; }
        public string MotherName { get; set; }
        public string MotherJob { get; set; }
        public int MotherJobId { get; set; }
        public string MotherMaxQualification { get; set; }
        public int MotherMaxQualificationId { get; set; }
        public string SpecialTalent { get; set; }
        public int SpecialTalentId { get; set; }
        public string SpecialProblem { get; set; }
        public int SpecialProblemId { get; set; }
        public string EnquiryDescription { get; set; }
        /// <summary>
        /// CurrentClassPercentage is text, so a value like "82.5" must be parsed before any numeric
        /// comparison.
        /// </summary>
        public string CurrentClassPercentage { get; set; }
        public int ReferalId { get; set; }
        public string ReferalName { get; set; }
        public string BranchName { get; set; }
        public int IsAdmissionActive { get; set; }
        public string AdmissionDate { get; set; }
        public string AdmissionNo { get; set; }
        public string Session { get; set; }
        /// <summary>
        /// lstRegExcel starts null like every list here, so callers must assign or check it before
        /// adding rows.
        /// </summary>
        public List<ExcelStudentRegistration> lstRegExcel { get; set; }
        /// <summary>
        /// InsertedUserID is a string here but an int on Student and StudentBulkUpdation, so moving
        /// a value between these types needs parsing.
        /// </summary>
        public string InsertedUserID { get; set; }
        /// <summary>
        /// Each StudentList entry wraps a single int StudentId. Student declares its own
        /// StudentIdList as a plain string instead of this list type.
        /// </summary>
        public List<StudentList> StudentIdList { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// BranchFrom, ClassFrom, SectionFrom, BranchTo and ClassTo are ints, but SectionTo is a
        /// string. A target section arrives as text, for example "4", and must be parsed before it
        /// can be compared with SectionFrom or SectionId.
        /// </summary>
        public int BranchFrom { get; set; }
        public int ClassFrom { get; set; }
        public int SectionFrom { get; set; }
        public int BranchTo { get; set; }
        public int ClassTo { get; set; }
        public string SectionTo { get; set; }
        public int SectionId { get; set; }
        public List<StudentDetailPromote> StudentDetailPromoteList { get; set; }
    }

    /// <summary>
    /// One student row with ids and display names side by side. DOB, AdmissionDate and RollNo are
    /// strings, so sorting them sorts text: "10" comes before "9".
    /// </summary>
    public class StudentDetailPromote
    {
        public int StudentMasterId { get; set; }
        public string StudentName { get; set; }
        public string EnrollmentNo { get; set; }
        public string Gender { get; set; }
        public int GenderId { get; set; }
        public string CurrentClassName { get; set; }
        public int CurrentClassId { get; set; }
        public string SectionName { get; set; }
        public int SectionId { get; set; }
        public string CityName { get; set; }
        public int CityId { get; set; }
        public string MobileNo1 { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string DOB { get; set; }
        public string RollNo { get; set; }
        public string AdmissionDate { get; set; }
        public string AdmissionNo { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
    }

    /// <summary>
    /// Unlike ResponseStaffSharingBO, ResponseStudent and the other wrappers, this one has no
    /// RecordCount. A count must come from responseObject itself.
    /// </summary>
    public class ResponseStudentAdmission
    {
        public List<StudentAdmission> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
