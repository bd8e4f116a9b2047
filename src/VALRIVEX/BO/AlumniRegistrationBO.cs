/*
 * Data holders for alumni records. AlumniRegistrationBO combines a former student's registration
 * details, login fields, an Action string and event fields in one object, and
 * ResponseAlumniRegistrationBO wraps a list of them with a code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// Only BranchId and EventId are integers. Every other member, including GenderID, DOB, Date
    /// and Fee, is a string, so an unset value is null rather than zero.
    /// </summary>
    public class AlumniRegistrationBO
    {
        public int BranchId { get; set; }
        public string Alumni_Reg_ID {  get; set; }
        public string BranchName {  get; set; }
        public string AdmNo {  get; set; }
        public string PassoutYear {  get; set; }
        public string PassoutClass {  get; set; }
        public string PassoutSection {  get; set; }
        public string Name {  get; set; }
        public string FName {  get; set; }
        public string MName {  get; set; }
        public string GenderID {  get; set; }
        public string GenderName {  get; set; }
        public string DOB {  get; set; }
        public string Email {  get; set; }
        public string MobileNo {  get; set; }
        public string TelResidence {  get; set; }
        public string TelOffice {  get; set; }
        public string PresentOccupation {  get;set; }
        public string Designation {  get; set; }
        public string ResidentialAddress {  get; set; }
        public string OfficialAddress {  get; set; }
        public string AcademicAchievements {  get; set; }
        public string OtherAchievements {  get; set; }
        public string ProfileImage {  get; set; }
        public string Username {  get; set; }
        public string Password {  get;set; }
        public string Status {  get; set; }
        public string Action {  get; set; }
        public string EventYear { get; set; }
        public string EventName { get; set; }
        public string Des { get; set; }
        public string Fee { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Attachment { get; set; }
        public int EventId { get; set; }
        
    }

    /// <summary>
    /// Same shape as ResponseACRReportBO: a list, a string code, a string message and an int count.
    /// </summary>
    public class ResponseAlumniRegistrationBO
    {
        public List<AlumniRegistrationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
