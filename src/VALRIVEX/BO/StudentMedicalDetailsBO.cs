/*
 * Holds student and staff medical records as plain properties. StudentMedicalDetailsBO is one
 * container: its scalar fields describe a single record, and its lists hold returned detail and
 * history rows of several shapes. ResponseStudentMedicalDetailsBO wraps a list of these containers
 * with a response code and message. No member runs logic: every list starts null and every int
 * starts at 0. Measurements such as Height and Weight are strings, so nothing here parses or
 * range-checks them.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudentMedicalDetails
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string BloodGroup { get; set; }
        public string RemarksTerm1 { get; set; }
    }

    /// <summary>
    /// Mixes input and result roles in one object. Action is a free string, and which value selects
    /// which operation is not set by this type.
    /// </summary>
    public class StudentMedicalDetailsBO
    {
        /// <summary>
        /// Action has no fixed set of allowed values in this type.
        /// </summary>
        public string Action { get; set; }
        public int StudentId { get; set; }
        public int Id { get; set; }
        public int BranchId { get; set; }
        public string CreatedBy { get; set; }
        public string BloodGroup { get; set; }
        public string Weight { get; set; }
        public string SufferingAnyDisease { get; set; }
        public string eyedisease { get; set; }
        public string AnyTypeAllergy { get; set; }
        public string Height { get; set; }
        public string AnyDisability { get; set; }
        public string AnyRemarks { get; set; }
        /// <summary>
        /// Each list property is null on a new instance, so a reader must check it before
        /// iterating.
        /// </summary>
        public List<StudentMedicalDetailList> studentMedicalDetailList { get; set; }
        public string TodayDisease { get; set; }
        public string Medician { get; set; }
        public List<StudentMedicalHistoryList> studentMedicalHistoryList { get; set; }
        public List<StudentMedicalHistoryNew> StudentMedicalHistoryNew { get; set; }
        public List<StudentMedicalHistoryListNew2> StudentMedicalHistoryListNew2 { get; set; }
        /// <summary>
        /// StaffId sits beside StudentId, so one container type serves staff records too. Both are
        /// 0 when unset, and nothing stops both from being set at once.
        /// </summary>
        public int StaffId { get; set; }
        public List<StaffMedicalDetailList> staffMedicalDetailList { get; set; }
        public List<StaffMedicalHistoryList> staffMedicalHistoryList { get; set; }
    }

    /// <summary>
    /// Repeats the container's record fields, adds Id and UploadDate, and is keyed by StudentId.
    /// UploadDate is text, not a DateTime.
    /// </summary>
    public class StudentMedicalDetailList
    {
        public int Id { get; set; }
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public string BloodGroup { get; set; }
        public string Weight { get; set; }
        public string SufferingAnyDisease { get; set; }
        public string eyedisease { get; set; }
        public string AnyTypeAllergy { get; set; }
        public string Height { get; set; }
        public string AnyDisability { get; set; }
        public string AnyRemarks { get; set; }
        public string UploadDate { get; set; }
    }

    public class StudentMedicalHistoryList
    {
        public int Id { get; set; }
        public string TodayDisease { get; set; }
        public string Medician { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// Qty is a string here, while StudentMedicalHistoryListNew2.Qty2 is a double. Moving a value
    /// between the two needs an explicit parse or format; for example, "2.5" must be parsed to
    /// become 2.5.
    /// </summary>
    public class StudentMedicalHistoryNew
    {
        public int ItemId { get; set; }
        public string Qty { get; set; }
        public int Studentid { get; set; }
    }

    /// <summary>
    /// Carries a history entry and an item line side by side in one flat object. The item-side ids
    /// carry a 2 suffix and sit next to MedHisId, so both Studentid and Studentid2 exist and
    /// nothing forces them to match.
    /// </summary>
    public class StudentMedicalHistoryListNew2
    {
        public int Id { get; set; }
        public int Studentid { get; set; }
        public string TodayDisease { get; set; }
        public string StudentName { get; set; }
        public string BranchName { get; set; }
        public string CreateOn { get; set; }
        public string Medician { get; set; }
        public int Id2 { get; set; }
        public int MedHisId { get; set; }
        public int Studentid2 { get; set; }
        public int ItemId2 { get; set; }
        /// <summary>
        /// The only floating-point field among these types; the other quantity and measurement
        /// fields are strings.
        /// </summary>
        public double Qty2 { get; set; }
        public string AssetName { get; set; }
    }

    /// <summary>
    /// Has the same field set as StudentMedicalDetailList but is keyed by StaffId instead of
    /// StudentId. The two are separate types, so changing one does not change the other.
    /// </summary>
    public class StaffMedicalDetailList
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public int BranchId { get; set; }
        public string BloodGroup { get; set; }
        public string Weight { get; set; }
        public string SufferingAnyDisease { get; set; }
        public string eyedisease { get; set; }
        public string AnyTypeAllergy { get; set; }
        public string Height { get; set; }
        public string AnyDisability { get; set; }
        public string AnyRemarks { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// Same shape as StudentMedicalHistoryList, but a separate type.
    /// </summary>
    public class StaffMedicalHistoryList
    {
        public int Id { get; set; }
        public string TodayDisease { get; set; }
        public string Medician { get; set; }
        public string UploadDate { get; set; }
    }

    /// <summary>
    /// Returns results as a list, even for a single record; responseObject stays null unless it is
    /// set.
    /// </summary>
    public class ResponseStudentMedicalDetailsBO
    {
        public List<StudentMedicalDetailsBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
