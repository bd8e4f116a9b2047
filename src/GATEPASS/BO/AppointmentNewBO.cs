/*
 * Describes a student found for a gate pass by mobile number or id. It carries the student's image
 * and Aadhar number, both parents' names, images and Aadhar numbers, and up to two guardians with
 * mobile, name, relation and image. Every field is a string, including Id and BranchId. The
 * response wraps a list of these with a code, message and record count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GATEPASS.BO
{
    /// <summary>
    /// Gate-pass detail of a student found by mobile number or id, with parents and guardians.
    /// </summary>
    public class AppointmentNewBO
    {
        /// <summary>
        /// Action and Flag are free text passed along with the lookup, and no set of values is
        /// checked here.
        /// </summary>
        public string Action { get; set; }
        public string Id { get; set; }
        public string MobileNo { get; set; }
        public string BranchId { get; set; }
        public string UserName { get; set; }
        public string ImagePath { get; set; }
        public string AadharNo { get; set; }
        public string FatherName { get; set; }
        public string FatherImage { get; set; }
        public string FatherAadharNo { get; set; }
        public string MotherName { get; set; }
        public string MotherImage { get; set; }
        public string MotherAadharNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string Guardian1Mobile { get; set; }
        public string Guardian1Name { get; set; }
        public string Guardian1Relation { get; set; }
        public string Guardian2Mobile { get; set; }
        public string Guardian2Name { get; set; }
        public string Guardian2Relation { get; set; }
        public string GuardianImage1 { get; set; }
        public string GuardianImage2 { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string Flag { get; set; }
    }

    public class ResponseAppointmentNewBO
    {
        public List<AppointmentNewBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
