/*
 * Fetches one branch's work report from dbo.WorkReportMOM and returns its first result table as a
 * JSON string. GetWorkReport, reached through the shared _getInstance object, sends the branch id
 * and reads back @Rcode and @Rmessage. It then wraps the JSON in a single WorkReportBO. An
 * exception yields code "0" with the exception text.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections.Generic;
using System.Data;

namespace BusinessLayer.GALMEVIO.API
{
    public class WorkReport
    {
        /// <summary>
        /// Property for the singleton object.
        /// </summary>
        private static WorkReport objectWorkReport;

        /// <summary>
        /// Property that returns the singleton object.
        /// </summary>
        public static WorkReport _getInstance
        {
            // Creates the instance on first access, with no locking; every later access shares
            // that same object.
            get
            {
                //Check if the singleton object is not created
                if (objectWorkReport == null)
                {
                    objectWorkReport = new WorkReport();
                }
                return objectWorkReport;
            }

        }

        /// <summary>
        /// Method to get the work report from database
        /// </summary>
        /// <param name="objWorkReportBO"></param>
        /// <returns></returns>
        public ResponseWorkReportBO GetWorkReport(WorkReportBO objWorkReportBO)
        {
            ResponseWorkReportBO objResponse = new ResponseWorkReportBO();
            // Starts empty, so a result with no rows yields an empty string rather than null in
            // dtasstring.
            string rows = string.Empty;
            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                String rcode, rmessage;
                string constr = (String)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor cmd = new dal.CommandExecutor(constr, true);

                string[] mySpNames = { "WorkReport" };
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@BranchId", System.Data.DbType.Int32, objWorkReportBO.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);

                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.WorkReportMOM", dataSet, mySpNames, parameters);

                rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array with one object per row, keyed
                        // by column name, so the procedure's column names become the JSON property
                        // names.
                        rows = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet.Tables[0]);
                    }
                    List<WorkReportBO> objtWorkReportBOlist = new List<WorkReportBO>();
                    // The response holds exactly one WorkReportBO, whose dtasstring is empty when
                    // there were no rows.
                    objtWorkReportBOlist.Add(new WorkReportBO() { dtasstring = rows });
                    objResponse.responseCode = rcode;
                    // RecordCount counts the rows of the first table even though those rows travel
                    // as one JSON string.
                    objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                    objResponse.responseObject = objtWorkReportBOlist;
                    objResponse.responseMessage = rmessage;
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject stays unset and the message carries the exception
                // text.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
