/*
 * Fetches an agenda-wise report for a branch and agenda from dbo.AgendaWiseReport and returns the
 * first result table as a JSON string instead of typed objects, so columns pass through without
 * mapping. The procedure's output code and message are copied to the response, and any exception
 * yields code "0" with its message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class AgendaWiseReport
    {
        static AgendaWiseReport objectAgendaWiseReport;
        /// <summary>
        /// Lazily created shared instance; the class keeps no other state.
        /// </summary>
        public static AgendaWiseReport _getInstance
        {
            get
            {
                if (objectAgendaWiseReport == null)
                {
                    objectAgendaWiseReport = new AgendaWiseReport();
                }
                return objectAgendaWiseReport;
            }
        }

        public ResponseAgendaWiseReportBO GetAgendaWiseReport(AgendaWiseReportBO objAgendaWiseReportBO)
        {
            ResponseAgendaWiseReportBO resRets = new ResponseAgendaWiseReportBO();
            string resString = string.Empty;

            try
            {
                DataSet dataSet = new DataSet();
                Hashtable parameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var dt = new DataTable();

                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "AgendaWiseReport" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objAgendaWiseReportBO.BranchId, ParameterDirection.Input);
                spParams.Add("@AgendaId", DbType.Int32, objAgendaWiseReportBO.AgendaId, ParameterDirection.Input);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.AgendaWiseReport", ds, tableNames, spParams);

                var responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of objects, one per row keyed by
                        // column name, e.g. [{"A":1},{"A":2}] for two rows.
                        resString = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    // With zero rows resString stays the empty string rather than "[]", and the
                    // one-item response list is still returned.
                    var response = new System.Collections.Generic.List<BO.AgendaWiseReportBO>();
                    response.Add(new BO.AgendaWiseReportBO
                    {
                        dtasstring = resString
                    });
                    resRets.responseCode = responseCode;
                    // RecordCount is the row count of the table that was serialized.
                    resRets.RecordCount = ds.Tables[0].Rows.Count;
                    resRets.responseObject = response;
                    resRets.responseMessage = responseMessage;
                }
            }

            catch (Exception ex)
            {
                // On failure responseObject is not assigned and RecordCount is 0.
                resRets.responseCode = "0";
                resRets.RecordCount = 0;
                resRets.responseMessage = ex.Message;
            }
            return resRets;
        }
    }
}
