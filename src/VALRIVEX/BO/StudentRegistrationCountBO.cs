/*
 * Holds a registration count row. BranchId, SchoolId and a FromDate–ToDate window serve as inputs,
 * and RegistrationDate with Total as output; all dates and the total are text. The response wraps
 * a list with a code, message and RecordCount.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class StudentRegistrationCountBO
    {
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string RegistrationDate { get; set; }
        /// <summary>
        /// Total is a string, so summing rows requires parsing each value first.
        /// </summary>
        public string Total { get; set; }
    }

    public class ResponseStudentRegistrationCountBO
    {
        public List<StudentRegistrationCountBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
