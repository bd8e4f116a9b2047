/*
 * A WhatsApp request about student enquiries: an Action string plus WhatsappStudent rows. Each row
 * describes one enquiry (its id, the student and parent names, the class enquired for, a mobile
 * number, and registration and admission status), along with date-range strings and an admission
 * type.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class WhatsappMessageStudentBO
    {
        public string Action { get; set; }
        public List<WhatsappStudent> ObjectWhatsappStudentList { get; set; }
    }

    public class WhatsappStudent
    {
        public string AdmissionType { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// The enquiry's id, and the only id on the row besides the branch and the class enquired
        /// for.
        /// </summary>
        public int StudentEnquiryMasterId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public int ClassIdEnquiryFor { get; set; }
        public string ClassEnquiryFor { get; set; }
        public string MobileNo1 { get; set; }
        public string CreatedOn { get; set; }
        public string RegistrationStatus { get; set; }
        public string AdmissionStatus { get; set; }
    }

    public class ResponseWhatsappMessageStudentBO
    {
        /// <summary>
        /// The response wraps whole requests, each with its row list, together with a code, message
        /// and record count.
        /// </summary>
        public List<WhatsappMessageStudentBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
