/*
 * Reads the notification settings of a staff member from SQL Server and returns them in a response
 * object. A lazily created shared instance exposes GetNotificationSettingByStaffId. It takes the
 * connection string from the application-level "Setting" hashtable and calls the
 * GetNotificationSetting stored procedure with school, branch, staff and category ids. Each row of
 * the first result table becomes a NotificationSettingBO. When rows come back, the procedure's
 * output code and message pass through; an empty result gives a fixed "Record not exists" with
 * code "0", and any exception gives code "0" with the exception text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using dal;
using BusinessLayer.CommonClass;
using System.Collections;
using BusinessLayer.School.BO;
using BusinessLayer.School.API;

namespace BusinessLayer.School.API
{
    public class NotificationSetting
    {
        /// <summary>
        /// Creates the single instance on first access and returns that same object on every later
        /// access, so all callers in the application domain share it.
        /// </summary>
        public static NotificationSetting _getInstance
        {
            get
            {
                if (objNotificationSetting == null)
                {
                    objNotificationSetting = new NotificationSetting();
                }
                return objNotificationSetting;
            }
        }
        private static NotificationSetting objNotificationSetting;
        /// <summary>
        /// Instance field on a shared singleton, not filled: each request builds its own list,
        /// and the response keeps its reference once assigned.
        /// </summary>
        private List<NotificationSettingBO> objNotificationSettingBOList
        { get; set; }

        /// <summary>
        /// Builds the response in one of three shapes (rows found, no rows, exception), and always
        /// returns rather than throws, so callers must inspect responseCode and responseObject.
        /// </summary>
        public ResponseNotificationSettingBO GetNotificationSettingByStaffId(NotificationSettingBO objNotificationSettingBO)
        {
            ResponseNotificationSettingBO objResponseNotificationSettingBO = new ResponseNotificationSettingBO();
            try
            {
                Hashtable objHashTablereq = new Hashtable();

                // Relies on HttpContext.Current and on a "ConnectionString" entry in the
                // application's "Setting" hashtable; if either is absent, the resulting exception
                // lands in the catch block.
                CommandExecutor cmdExc = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Names the single table that ExecuteDataSet fills into ds, and only that first
                // table is read below.
                String[] tableName = { "Notification Setting" };
                SpParameters parameter = new SpParameters(RdbmsType.SqlServer);
                parameter.Add("@SchoolId", DbType.Int32, objNotificationSettingBO.SchoolId, ParameterDirection.Input);
                parameter.Add("@BranchId", DbType.Int32, objNotificationSettingBO.BranchId, ParameterDirection.Input);
                parameter.Add("@StaffId", DbType.Int32, objNotificationSettingBO.StaffId, ParameterDirection.Input);
                parameter.Add("@CategoryId", DbType.Int32, objNotificationSettingBO.CategoryId, ParameterDirection.Input);
                // Both output parameters are read back only after the procedure has run; their
                // values are converted to strings whatever type the database returns.
                parameter.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                parameter.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExc.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetNotificationSetting]", ds, tableName, parameter);
                String message = Convert.ToString(parameter.GetOutputParamValue("@rmessage"));
                String code = Convert.ToString(parameter.GetOutputParamValue("@rcode"));
                List<NotificationSettingBO> objNotificationSettingBOList = new List<NotificationSettingBO>();
                if (ds != null)
                {
                    // Only the first table of the dataset is inspected; any further result sets
                    // are ignored.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drow in ds.Tables[0].Rows)
                        {
                            // Each column that is DBNull maps to 0 for numbers or "" for text, so
                            // a row with a NULL MenuName yields an empty string, never null.
                            objNotificationSettingBOList.Add(new NotificationSettingBO
                            {
                                MenuId = drow["MenuID"] == DBNull.Value ? 0 : Convert.ToInt32(drow["MenuID"]),
                                MenuName = drow["MenuName"] == DBNull.Value ? "" : Convert.ToString(drow["MenuName"]),
                                StaffId = drow["StaffId"] == DBNull.Value ? 0 : Convert.ToInt32(drow["StaffId"]),
                                StaffName = drow["StaffName"] == DBNull.Value ? "" : Convert.ToString(drow["StaffName"]),
                                NotificationStatus = drow["NotificationStatus"] == DBNull.Value ? 0 : Convert.ToInt32(drow["NotificationStatus"])
                            });
                        }

                        // RecordCount equals the number of rows mapped; for example, three rows
                        // give three list items and RecordCount 3.
                        objResponseNotificationSettingBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseNotificationSettingBO.responseMessage = message;
                        objResponseNotificationSettingBO.responseCode = code;
                        objResponseNotificationSettingBO.responseObject = objNotificationSettingBOList;
                    }
                    else
                    {
                        // In the empty case the procedure's own message and code are discarded and
                        // replaced by fixed values.
                        objResponseNotificationSettingBO.RecordCount = 0;
                        objResponseNotificationSettingBO.responseMessage = "Record not exists";
                        objResponseNotificationSettingBO.responseCode = "0";
                        objResponseNotificationSettingBO.responseObject = null;
                    }
                }
                else
                {
                    objResponseNotificationSettingBO.RecordCount = 0;
                    objResponseNotificationSettingBO.responseMessage = "Record not exists";
                    objResponseNotificationSettingBO.responseCode = "0";
                    objResponseNotificationSettingBO.responseObject = null;
                }
                return objResponseNotificationSettingBO;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure, from the configuration lookup to a column conversion, returns the
                // same shape with code "0" and the exception message as text.
                objResponseNotificationSettingBO.RecordCount = 0;
                objResponseNotificationSettingBO.responseMessage = ex.Message;
                objResponseNotificationSettingBO.responseCode = "0";
                objResponseNotificationSettingBO.responseObject = null;
                return objResponseNotificationSettingBO;
            }
        }
    }
}
