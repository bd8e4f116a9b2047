/*
 * Defines request and response shapes for saving verified challans. A request names one student,
 * quarter, fee and paid amount, or several students through StudentIdList.
 * ResponseVerifiedChallanSaveMasterBO wraps the results in the usual envelope.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class VerifiedChallanSaveMasterBO
    {
        public string Action { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int StudentId { get; set; }
        public int QuarterId { get; set; }
        public int FeeId { get; set; }
        public int Paid { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// Each list entry wraps a single StudentId, which allows several students to be sent in
        /// one request.
        /// </summary>
        public List<StudentIdList> StudentIdList { get; set; }

    }

    public class ResponseVerifiedChallanSaveMasterBO
    {
        public List<VerifiedChallanSaveMasterBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StudentIdList
    {
        public int StudentId { get; set; }
    }
}
