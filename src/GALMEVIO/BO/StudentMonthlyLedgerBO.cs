/*
 * Carries a branch, class and section filter with a dtasstring value, and wraps lists of these in
 * a response with a code, message and record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class StudentMonthlyLedgerBO
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string dtasstring { get; set; }
    }

    public class ResponseStudentMonthlyLedgerBO
    {
        public List<StudentMonthlyLedgerBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
