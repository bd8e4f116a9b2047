/*
 * Fetches a branch's staff leave and attendance sheet for one month and returns it as a JSON
 * string inside a response envelope. Callers use the shared instance from _getInstance and pass a
 * StaffLeaveSheetBO carrying BranchId and Month. The method runs
 * RALVINEX.StaffLeaveAttendanceSheetReport into a DataSet, serializes the first table with
 * Json.NET, and wraps the string in a one-element list. @Rcode and @Rmessage become responseCode
 * and responseMessage. On an exception the code is "0" and the message is the exception text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BusinessLayer.Leave.BO;
using dal;
using System.Collections;

namespace BusinessLayer.Leave.API
{
    public class StaffLeaveSheet
    {
        private static StaffLeaveSheet objectStaffLeaveSheet = null;

        public static StaffLeaveSheet _getInstance
        {
            get
            {
                if (objectStaffLeaveSheet == null)
                {
                    objectStaffLeaveSheet = new StaffLeaveSheet();
                }
                return StaffLeaveSheet.objectStaffLeaveSheet;
            }
        }

        public ResponseStaffLeaveSheetBO GetAttendanceDayStaffLeaveReport(StaffLeaveSheetBO objStaffLeaveSheetBO)
        {
            // The response is created up front so the catch block can fill it, which means the
            // method never returns null.
            ResponseStaffLeaveSheetBO objResponse = new ResponseStaffLeaveSheetBO();
            // This stays empty when the report has no rows, so the caller gets "" rather than
            // "[]".
            string dtasstring = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshOutput = new Hashtable();
                CommandExecutor _objCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names the first result table, which ds.Tables[0] then refers to.
                string[] TableName = { "Leave Sheet" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaffLeaveSheetBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Month", DbType.Int32, objStaffLeaveSheetBO.Month, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                _objCmd.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.StaffLeaveAttendanceSheetReport", ds, TableName, objSpParameters);

                string responsecode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // Tables[0] assumes the procedure returned at least one result set; if it did
                    // not, the exception is reported through the catch block.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes the table as an array of objects keyed by column name;
                        // three rows give "[{...},{...},{...}]".
                        dtasstring = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<StaffLeaveSheetBO> container = new List<StaffLeaveSheetBO>();
                    // Only dtasstring is set; the other fields of this StaffLeaveSheetBO keep
                    // their defaults.
                    container.Add(new StaffLeaveSheetBO
                    {
                        dtasstring = dtasstring
                    });

                    objResponse.responseCode = responsecode;
                    // RecordCount counts table rows, not list items; a 12-row sheet gives
                    // RecordCount 12 while responseObject still holds one element.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = container;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject keeps its default, so callers must not assume it is
                // filled.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
