/*
 * Defines request and response shapes for a treatment report. The request is a branch with a
 * Fromdate/Todate range held as strings. The result is a list of TreatmentReportList rows, each
 * naming a student with an ailment and a medicine. The usual response envelope wraps the result.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
  public  class TreatmentReportListBO
    {
    public int BranchId { get; set; }
    public List<TreatmentReportList> TreatmentReportList { get; set; }
    /// <summary>
    /// Dates are kept as text; their format is not checked in these classes.
    /// </summary>
    public string Fromdate { get; set; }
    public string Todate { get; set; }
  }

  public class ResponseTreatmentReportBO
  {
    public List<TreatmentReportListBO> responseObject { get; set; }
    public string responseCode { get; set; }
    public string responseMessage { get; set; }
    public int RecordCount { get; set; }
  }

  public class TreatmentReportList
  {
        public int Id { get; set; }
        public string TodayDisease { get; set; }
        public string Medician { get; set; }
        /// <summary>
        /// UploadDate is a string, so it is not parsed or validated in these classes.
        /// </summary>
        public string UploadDate { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
        public string RollNo { get; set; }
        public string BloodGroup { get; set; }

    }
}
