/*
 * Runs one of two staff attendance stored procedures for a branch and month and returns the first
 * result table as a JSON string inside the response. Both public methods follow the same steps.
 * They read the connection string from application state, send @BranchId and @Month along with the
 * @Rmessage and @Rcode outputs, and execute. They then copy the outputs and the row count into the
 * reply. They differ only in the procedure they name, and callers use the single instance that
 * _getInstance creates on first use.
 */
using BusinessLayer.SuperAdmin.BO;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class StaffAttendReport
    {
        /// <summary>
        /// Stays null until _getInstance is first read.
        /// </summary>
        private static StaffAttendReport objStaffAttendReport;

        /// <summary>
        /// Creates the instance on the first read and returns that same object afterwards.
        /// </summary>
        public static StaffAttendReport _getInstance
        {
            get
            {
                if (objStaffAttendReport == null)
                {
                    objStaffAttendReport = new StaffAttendReport();
                }
                return objStaffAttendReport;
            }
        }
        /// <summary>
        /// Calls valbefen.StaffAttendReport for one branch and month. The reply always holds
        /// exactly one StaffAttendBO, whose dtasstring holds the JSON.
        /// </summary>
        public ResponseStaffAttendReportBO GetStaffAttendReport(StaffAttendBO objStaffAttendReportBO)
        {
            ResponseStaffAttendReportBO objResponse = new ResponseStaffAttendReportBO();
            string jsonstring = string.Empty;
            try
            {

                DataSet ds = new DataSet();
                Hashtable His = new Hashtable();
                // Needs HttpContext.Current with a "Setting" hashtable in application state that
                // holds ConnectionString; without it the call throws and the catch answers.
                dal.CommandExecutor myCommandExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strparameter = { "StaffAttendReport" };
                dal.SpParameters sparameter = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sparameter.Add("@BranchId", DbType.Int32, objStaffAttendReportBO.BranchId, ParameterDirection.Input);
                // Month is sent as an Int32 exactly as given, and this method does not check its
                // range.
                sparameter.Add("@Month", DbType.Int32, objStaffAttendReportBO.Month, ParameterDirection.Input);
                sparameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sparameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                myCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.StaffAttendReport", ds, strparameter, sparameter);
                string ErrorCode = Convert.ToString(sparameter.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sparameter.GetOutputParamValue("@Rmessage"));
                // ds is the local DataSet passed by value, so it is never null here; a call that
                // returns no result set makes Tables[0] throw, which the catch turns into code
                // "0".
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes the table as an array with one object per row, keyed by
                        // column name. With zero rows this step is skipped and dtasstring stays
                        // the empty string rather than "[]".
                        jsonstring = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    var objrefund = new List<StaffAttendBO>();
                    objrefund.Add(new StaffAttendBO { dtasstring = jsonstring
                    });
                    objResponse.responseCode = ErrorCode;
                    // RecordCount is the row count of the first table, so a caller can check it
                    // for 0 before parsing dtasstring.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objrefund;
                    objResponse.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                // On failure no StaffAttendBO is returned and responseObject stays null, unlike
                // the success path.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

         /// <summary>
         /// Same inputs and reply shape as GetStaffAttendReport, but calls
         /// valbefen.StaffAttendReportWith_Time.
         /// </summary>
         public ResponseStaffAttendReportBO StaffAttendReportWith_Time(StaffAttendBO objStaffAttendReportBO)
        {
            ResponseStaffAttendReportBO objResponse = new ResponseStaffAttendReportBO();
            string jsonstring = string.Empty;
            try
            {

                DataSet ds = new DataSet();
                Hashtable His = new Hashtable();
                dal.CommandExecutor myCommandExecutor = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The same name list as in GetStaffAttendReport is passed here, although a
                // different procedure runs.
                string[] strparameter = { "StaffAttendReport" };
                dal.SpParameters sparameter = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sparameter.Add("@BranchId", DbType.Int32, objStaffAttendReportBO.BranchId, ParameterDirection.Input);
                sparameter.Add("@Month", DbType.Int32, objStaffAttendReportBO.Month, ParameterDirection.Input);
                sparameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sparameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // This procedure name is the only change from GetStaffAttendReport, and its rows
                // go through the same JSON step.
                myCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.StaffAttendReportWith_Time", ds, strparameter, sparameter);
                string ErrorCode = Convert.ToString(sparameter.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sparameter.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        jsonstring = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    var objrefund = new List<StaffAttendBO>();
                    objrefund.Add(new StaffAttendBO
                    {
                        dtasstring = jsonstring
                    });
                    objResponse.responseCode = ErrorCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objrefund;
                    objResponse.responseMessage = Rmessage;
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
    }
}
