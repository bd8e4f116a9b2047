/*
 * FeePendingBO holds filter ids and a month-order range next to its result rows in feePendingList.
 * ResponseFeePendingBO wraps a list of these holders with a code, a message and a count. Nothing
 * here checks that MonthOrderFrom is no greater than MonthOrderTo.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class FeePendingBO
    {
        public int BranchId { get; set; }
        public int SchoolId { get; set; }
        public int ClassId { get; set; }
        public int SecId { get; set; }
        public int MonthOrderFrom { get; set; }
        public int MonthOrderTo { get; set; }
        public List<FeePendingList> feePendingList { get; set; }
    }

    public class ResponseFeePendingBO
    {
        public List<FeePendingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class FeePendingList
    {
        /// <summary>
        /// StudentId is nullable, so a row can carry no student id, and reading .Value without
        /// checking HasValue throws InvalidOperationException.
        /// </summary>
        public int? StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string ConcessionName { get; set; }
        public string AdmissionStatus { get; set; }
        public string BranchCode { get; set; }
        /// <summary>
        /// StartMonth and TillMonth are text, unlike the int month-order range on FeePendingBO, so
        /// comparing them with that range needs a conversion first.
        /// </summary>
        public string StartMonth { get; set; }
        public string TillMonth { get; set; }
    }
}
