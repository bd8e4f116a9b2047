/*
 * Carries student counts per class and section for a branch; ResponseStudentStrengthBO returns
 * such records with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class StudentStrengthBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public string ClassId { get; set; }
        public List<StudentStrengthList> studentStrengthList { get; set; }
    }
    public class StudentStrengthList
    {
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string AppUsedStrength { get; set; }
        public string SMSReceivingStrength { get; set; }
        public string PTCSMSReceivingStrength { get; set; }
        public string FeeSMSReceivingStrength { get; set; }
        public string TransportSMSReceivingStrength { get; set; }
        /// <summary>
        /// Every count, TotalStudent included, is a string, so totals need parsing before any sum:
        /// "30" and "12" add to 42 only after conversion.
        /// </summary>
        public string TotalStudent { get; set; }
    }
    public class ResponseStudentStrengthBO
    {
        public List<StudentStrengthBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
