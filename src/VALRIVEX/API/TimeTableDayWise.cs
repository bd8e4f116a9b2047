/*
 * Runs the day-wise timetable query for one branch and day code and returns the first result table
 * as a JSON string inside a response object. The class is a lazily created shared instance, and
 * its single method keeps all working data in locals. It reads the connection string from
 * application state and calls the stored procedure with two inputs and two outputs. When a result
 * table comes back, it copies the procedure's code and message into the response; when none does,
 * it uses code "0" and a fixed message. Any exception, including a missing HTTP context or
 * setting, gives code "0" and the exception text.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class TimeTableDayWise
    {
        #region
        private static TimeTableDayWise objectTimeTableDayWise = null;

        public static TimeTableDayWise _getInstance
        {
            get
            {
                if (objectTimeTableDayWise == null)
                {
                    objectTimeTableDayWise = new TimeTableDayWise();
                }
                return objectTimeTableDayWise;
            }
        }
        #endregion

        #region GetTimeTableDayWise
        public ResponseTimeTableDayWiseBO GetTimeTableDayWise(TimeTableDayWiseBO objTimeTableDayWiseBO)
        {
            ResponseTimeTableDayWiseBO objResponse = new ResponseTimeTableDayWiseBO();
            string json = string.Empty;

            try
            {
                DataSet dataset = new DataSet();
                Hashtable ht_Parameter = new Hashtable();
                // HttpContext.Current must be set, so this works only while a web request is being
                // served, and the Setting entry must be a Hashtable holding a string under
                // ConnectionString.
                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tablename = { "TimeTableDayWise" };
                SpParameters sParam = new SpParameters(RdbmsType.SqlServer);
                sParam.Add("@BranchId", DbType.Int32, objTimeTableDayWiseBO.BranchId, ParameterDirection.Input);
                sParam.Add("@DayCode", DbType.Int32, objTimeTableDayWiseBO.DayCode, ParameterDirection.Input);

                sParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "dbo.TimeTableDayWise", dataset, tablename, sParam);

                // Output values are read only after execution, and Convert.ToString turns a null
                // result into an empty string rather than throwing.
                string RspCode = Convert.ToString(sParam.GetOutputParamValue("@Rcode"));
                string RspMsg = Convert.ToString(sParam.GetOutputParamValue("@Rmessage"));
                if (dataset != null)
                {
                    if (dataset.Tables.Count > 0)
                    {
                        if (dataset.Tables[0].Rows.Count > 0)
                        {
                            // Newtonsoft writes a DataTable as a JSON array with one object per
                            // row, keyed by column name. With zero rows, json stays empty, and the
                            // response still carries the procedure's code, RecordCount 0 and one
                            // item holding that empty string.
                            json = JsonConvert.SerializeObject(dataset.Tables[0]);
                        }

                        List<TimeTableDayWiseBO> objTimeTableDayWiseBO1 = new List<TimeTableDayWiseBO>();
                        objTimeTableDayWiseBO1.Add(new TimeTableDayWiseBO()
                        {
                            dtasstring = json,
                        });

                        objResponse.responseCode = RspCode;
                        objResponse.RecordCount = dataset.Tables[0].Rows.Count;
                        objResponse.responseObject = objTimeTableDayWiseBO1;
                        objResponse.responseMessage = RspMsg;
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = null;
                        objResponse.responseMessage = "Time table not created till !";

                    }

                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion GetTimeTableDayWise
    }
}
