/*
 * Flat record for fee-balance SMS data, used both as the input filter and as each row of
 * ResponseFeeBalanceSMSBO.responseObject. Amounts, dates and phone numbers are plain strings, so
 * any parsing or formatting happens wherever these objects are filled or read.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeeBalanceSMSBO
    {
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int ClassId { get; set; }
        public int SecId { get; set; }
        public int MonthOrderFrom { get; set; }
        public int MonthOrderTo { get; set; }
        public string Action { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string AdmissionNumber { get; set; }
        /// <summary>
        /// A separate string beside AdmissionNumber; the two are not kept in step here.
        /// </summary>
        public string Adm { get; set; }
        public string BalanceMonths { get; set; }
        /// <summary>
        /// Text, unlike the int Amount below, so sums need parsing first, and a null or non-numeric
        /// value would make that parse fail.
        /// </summary>
        public string BalanceAmts { get; set; }
        public string MobileNo { get; set; }
        public string TotalPaid { get; set; }
        public string LastPaidDate { get; set; }
        public int FeeGroupId { get; set; }
        public int Amount { get; set; }
        public string Address { get; set; }
        public string HostelName { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseFeeBalanceSMSBO
    {
        public List<FeeBalanceSMSBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
