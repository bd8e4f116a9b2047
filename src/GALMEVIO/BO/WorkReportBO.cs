/*
 * Holds a branch filter and a report carried as a single string in dtasstring, and wraps them in
 * the usual response envelope.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
  public class WorkReportBO
  {
    public int BranchId { get; set; }
    /// <summary>
    /// The report content travels as one string rather than typed rows.
    /// </summary>
    public string dtasstring { get; set; }
  }

  public class ResponseWorkReportBO
  {
    public List<WorkReportBO> responseObject { get; set; }
    public string responseCode { get; set; }
    public string responseMessage { get; set; }
    public int RecordCount { get; set; }
  }
}
