/*
 * Fetches the final report for one branch, class and section from the dbo.FinalReport stored
 * procedure and returns the first result table as a JSON string. GetFinalReport sends the three
 * ids and reads the @Rcode and @Rmessage outputs after the call. It then wraps the serialized
 * table in a single FinalReportBO. Any exception is caught and returned as code "0" with its
 * message.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using dal;
using System.Web;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using BusinessLayer.CommonClass;

using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class FinalReport
    {
        private static FinalReport objectFinalReport = null;
        public static FinalReport _getInstance
        {
            get
            {
                if (objectFinalReport == null)
                {
                    objectFinalReport = new FinalReport();
                }
                return objectFinalReport;
            }
        }

        
        /// <summary>
        /// An empty result is not treated as an error here, unlike the row-mapping methods in this
        /// namespace. The procedure's own code and message are returned, RecordCount is 0 and
        /// dtasstring stays empty.
        /// </summary>
        public ResponseFinalReportBO GetFinalReport(FinalReportBO objFinalReportBO)
        {
            ResponseFinalReportBO obj = new ResponseFinalReportBO();
            string dataRowStrReq = string.Empty;

            try
            {

                DataSet dsInsertTrack = new DataSet();
                Hashtable hashtable = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state,
                // which requires a current HTTP request; without one the lookup throws into the
                // catch block.
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] aColumnName = { "FinalReport" };
                SpParameters paramGetFinalReport = new SpParameters(RdbmsType.SqlServer);
                paramGetFinalReport.Add("@BranchId", DbType.Int32, objFinalReportBO.BranchId, ParameterDirection.Input);
                paramGetFinalReport.Add("@ClassId", DbType.Int32, objFinalReportBO.ClassId, ParameterDirection.Input);
                paramGetFinalReport.Add("@SectionId", DbType.Int32, objFinalReportBO.SectionId, ParameterDirection.Input);
                paramGetFinalReport.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paramGetFinalReport.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.FinalReport", dsInsertTrack, aColumnName, paramGetFinalReport);
                                
                string status = Convert.ToString(paramGetFinalReport.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(paramGetFinalReport.GetOutputParamValue("@Rmessage"));
                if (dsInsertTrack != null)
                {
                    if (dsInsertTrack.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array with one object per row, keyed
                        // by column name. The caller therefore receives every column the procedure
                        // returns, with no mapping here.
                        dataRowStrReq = JsonConvert.SerializeObject(dsInsertTrack.Tables[0]);
                    }
                    var lstresp = new List<FinalReportBO> { new FinalReportBO { dtasstring = dataRowStrReq} };
                    obj.responseCode = status;
                    obj.RecordCount = dsInsertTrack.Tables[0].Rows.Count;
                    obj.responseObject = lstresp;
                    obj.responseMessage = message;
                }
				
            }
            catch(Exception ex)
			{
                // responseObject stays unset on failure, so only the code and message describe the
                // error.
                obj.responseCode = "0";
                obj.RecordCount = 0;
                obj.responseMessage = ex.Message;
            }
            return obj;            
        }

    }
}
