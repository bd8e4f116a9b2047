/*
 * Builds a student-wise mess attendance report for a date range by calling
 * [Mess].[GetStudentWiseAttendanceCount] and returning its first result set as a JSON string. The
 * action get covers a branch and mess, while getbystudent also passes one student id. Dates arrive
 * as day-month-year text and are reformatted before being sent. Any parse or database failure is
 * reported through the response as code "0" with the exception message.
 */
using BusinessLayer.Mess.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.Mess.API
{
    public class MessAttendanceReport
    {
        private static MessAttendanceReport objMessAttendanceReport;
        public static MessAttendanceReport _getInstance
        {
            get
            {
                if (objMessAttendanceReport == null)
                {
                    objMessAttendanceReport = new MessAttendanceReport();
                }
                return objMessAttendanceReport;
            }
        }
        public ResponseMessAttendanceReportBO GetStudentWiseMessAttendanceReport(MessAttendanceReportBO objMessAttendanceReportBO)
        {
            ResponseMessAttendanceReportBO responseMessAttendanceReportBO = new ResponseMessAttendanceReportBO();
            string JsonString = string.Empty;
            try
            {                    
                DataSet ds = new DataSet();
                Hashtable htspGetValuesStrings = new Hashtable();

                CommandExecutor objSQLControl1 = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] StrTableName = { "StudentWise Attendance" };
                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@Action", DbType.String, objMessAttendanceReportBO.Action, ParameterDirection.Input);

                if (objMessAttendanceReportBO.Action.ToLower() == "get")
                {
                    objSpPara.Add("@BranchId", DbType.String, objMessAttendanceReportBO.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@MessId", DbType.String, objMessAttendanceReportBO.MessId, ParameterDirection.Input);
                    // The student id is sent as null, which is the only difference from the
                    // getbystudent branch.
                    objSpPara.Add("@StudentId", DbType.String, DBNull.Value, ParameterDirection.Input);                  
                }
                else if (objMessAttendanceReportBO.Action.ToLower() == "getbystudent")
                {
                    objSpPara.Add("@BranchId", DbType.String, objMessAttendanceReportBO.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@MessId", DbType.String, objMessAttendanceReportBO.MessId, ParameterDirection.Input);
                    objSpPara.Add("@StudentId", DbType.String, objMessAttendanceReportBO.StudentId, ParameterDirection.Input);
                }

                // ParseExact accepts only a two-digit day, a two-digit month and a four-digit year
                // separated by dashes; anything else, or null, throws before the procedure is
                // called. The dates are then resent as year-month-day text, so the year moves to
                // the front.
                DateTime dtFromDate = DateTime.ParseExact(objMessAttendanceReportBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime dtToDate = DateTime.ParseExact(objMessAttendanceReportBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                objSpPara.Add("@FromDate", DbType.String, dtFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objSpPara.Add("@ToDate", DbType.String, dtToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);


                objSQLControl1.ExecuteDataSet(CommandType.StoredProcedure, "[Mess].[GetStudentWiseAttendanceCount]", ds, StrTableName, objSpPara);
                string responsecodeee = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string responsemessageee = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET serialises the whole table as one JSON object per row, keyed by
                        // column name; with no rows the string stays empty.
                        JsonString = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<MessAttendanceReportBO> listReportId = new List<MessAttendanceReportBO>();
                    listReportId.Add(new MessAttendanceReportBO() { dtasstring = JsonString });
                    responseMessAttendanceReportBO.responseCode = responsecodeee;
                    // This is the row count of the report table itself, not the length of the JSON
                    // text.
                    responseMessAttendanceReportBO.RecordCount = ds.Tables[0].Rows.Count;
                    responseMessAttendanceReportBO.responseObject = listReportId;
                    responseMessAttendanceReportBO.responseMessage = responsemessageee;
                }

            }
            catch (Exception ex)
            {
                // Failure leaves responseObject unset and reports code "0" with the exception
                // text.
                responseMessAttendanceReportBO.responseCode = "0";
                responseMessAttendanceReportBO.RecordCount = 0;
                responseMessAttendanceReportBO.responseMessage = ex.Message;
            }

            return responseMessAttendanceReportBO;
        }       
    }
}
