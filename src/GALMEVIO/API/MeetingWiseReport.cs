/*
 * Runs the dbo.MeetingWiseReport stored procedure for one branch and assignee, then returns its
 * first result table as JSON inside a ResponseMeetingWiseReportBO. Callers reach the single shared
 * instance through _getInstance and call GetMeetingWiseReport. The connection string is read from
 * the application-level "Setting" hashtable, so the call needs a live HttpContext.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class MeetingWiseReport
    {
        /// <summary>
        /// Holds the shared instance. It stays null until _getInstance is first read, and that same
        /// object is then returned on every later read.
        /// </summary>
        private static MeetingWiseReport objectMeetingWiseReport = null;
        public static MeetingWiseReport _getInstance
        {
            get
            {
                if (objectMeetingWiseReport == null)
                {
                    objectMeetingWiseReport = new MeetingWiseReport();
                }
                return objectMeetingWiseReport;
            }
        }
        public ResponseMeetingWiseReportBO GetMeetingWiseReport(MeetingWiseReportBO objMeetingWiseReportBO)
        {
            ResponseMeetingWiseReportBO objResponseBO = new ResponseMeetingWiseReportBO();
            string jsonStr = string.Empty;

            try
            {

                DataSet objDataSet = new DataSet();
                // This line needs HttpContext.Current and a Hashtable stored under
                // Application["Setting"]. If either is missing, the exception is handled by the
                // catch below.
                CommandExecutor objDbCommand = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] entity = { "MeetingWiseReport" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                parms.Add("@BranchId", DbType.Int32, objMeetingWiseReportBO.BranchId, ParameterDirection.Input);
                parms.Add("@AssignToId", DbType.Int32, objMeetingWiseReportBO.AssignToId, ParameterDirection.Input);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objDbCommand.ExecuteDataSet(CommandType.StoredProcedure, "dbo.MeetingWiseReport", objDataSet, entity, parms);

                // Output parameters can only be read after the procedure has run. Convert.ToString
                // turns a null or DBNull value into an empty string.
                String statusCode1 = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                String statusMsg1 = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));


                if(objDataSet != null) 
                {
                    // With zero rows, jsonStr stays empty, so the one list item carries an empty
                    // string and RecordCount is 0. With 3 rows, it carries a JSON array of 3
                    // objects keyed by column name, and RecordCount is 3.
                    if(objDataSet.Tables[0].Rows.Count > 0)
                    {
                        jsonStr = JsonConvert.SerializeObject(objDataSet.Tables[0]);
                    }

                    var listObj = new System.Collections.Generic.List<MeetingWiseReportBO>();
                    listObj.Add(new MeetingWiseReportBO { dtasstring = jsonStr });
                    objResponseBO.responseCode = statusCode1;
                    objResponseBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                    objResponseBO.responseObject = listObj;
                    objResponseBO.responseMessage = statusMsg1;
                }
            
            }
            catch(Exception e)
            {
                // Any failure, including a DataSet with no table at index 0, gives code "0", a
                // count of 0 and the exception text. responseObject keeps whatever value the
                // constructor gave it.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = e.Message;
            }
            return objResponseBO;
        }
    }
}
