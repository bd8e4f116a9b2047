/*
 * Passes app-setting and app-update-description requests from an AppSettingBO to two SQL Server
 * stored procedures and turns the first returned table into a ResponseAppSettingBO. Both methods
 * follow the same path. They read the connection string from the Hashtable kept in the web
 * application's "Setting" entry and fill SpParameters according to the lower-cased Action. They
 * then run the procedure through CommandExecutor.ExecuteDataSet, read the @Rcode and @Rmessage
 * output values, and map each row to an AppSettingBO. A single lazily created instance is handed
 * out by _getInstance, and each call keeps its executor, parameters and data set in locals. Any
 * exception is turned into a response with code "0" and the exception message instead of being
 * thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    public class AppSetting
    {

        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static AppSetting objAppSetting;

        public static AppSetting _getInstance
        {
            get
            {
                // The instance is created on the first read, and the same object is returned on
                // every later read for as long as the static field holds it.
                if (objAppSetting == null)
                {
                    objAppSetting = new AppSetting();
                }

                return objAppSetting;
            }
        }

        public List<AppSettingBO> objAppSettingList { get; set; }

        /// <summary>
        /// Saves or reads app settings through the SaveGetAppSetting procedure and returns the rows
        /// it sends back. Only the "save" action, in any letter case, sends the BO's five setting
        /// fields; every other action sends nulls for them but still passes Action, CreatedBy and
        /// the client IP.
        /// </summary>
        public ResponseAppSettingBO SaveGetAppSetting(AppSettingBO objAppSettingBO)
        {
            ResponseAppSettingBO Response = null;
            try
            {
                // The configuration Hashtable is read on every call from application state. If
                // there is no current HTTP request or the "ConnectionString" key is missing, the
                // resulting exception lands in the catch below and the caller gets code "0".
                Hashtable htConfig = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string connnectionString = htConfig["ConnectionString"].ToString();
                CommandExecutor objcoex = new CommandExecutor(connnectionString, true);
                DataSet ds = new DataSet();
                string[] tableName = { "AppSettingList" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // ToLower makes the check case-insensitive, so "Save" or "SAVE" also take this
                // branch; a null Action throws and is reported through the catch.
                if (objAppSettingBO.Action.ToLower() == "save")
                {
                    spParam.Add("@AppName", DbType.String, objAppSettingBO.AppName, ParameterDirection.Input);
                    spParam.Add("@AppSenderId", DbType.String, objAppSettingBO.AppSenderId, ParameterDirection.Input);
                    spParam.Add("@AppSenderAuthKey", DbType.String, objAppSettingBO.AppSenderAuthKey, ParameterDirection.Input);
                    spParam.Add("@AppVersion", DbType.String, objAppSettingBO.AppVersion, ParameterDirection.Input);
                    spParam.Add("@PlayStoreURL", DbType.String, objAppSettingBO.PlayStoreURL, ParameterDirection.Input);
                }
                else
                {
                    // For any other action the five fields go as DBNull, so the procedure receives
                    // database nulls rather than whatever the BO holds.
                    spParam.Add("@AppName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@AppSenderId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@AppSenderAuthKey", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@AppVersion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@PlayStoreURL", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParam.Add("@Action", DbType.String, objAppSettingBO.Action, ParameterDirection.Input);
                spParam.Add("@CreatedBy", DbType.Int32, objAppSettingBO.CreatedBy, ParameterDirection.Input);
                // CreatedBy and the caller's IP address, as returned by
                // CommonMethods.GetIPAddress, are sent for every action, not only for save.
                spParam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The output parameters start at 0 and an empty string; the procedure's values are
                // read back only after ExecuteDataSet returns.
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objcoex.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetAppSetting", ds, tableName, spParam);
                // The Int16 code is turned into text, so a returned 1 becomes "1" in the response.
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                List<AppSettingBO> objAppSettingList = new List<AppSettingBO>();
                if (ds != null)
                {
                    // Only the first table is read. If the procedure returns a table with no rows,
                    // the response still carries the procedure's code and message, a RecordCount
                    // of 0 and an empty list. Only when no table comes back at all is a fixed "No
                    // record exist" reply built, with code "0" and a null list.
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a database null into an empty string, while
                            // Convert.ToInt32 on a null Id throws. That abandons the whole list
                            // and returns the catch response instead.
                            objAppSettingList.Add(new AppSettingBO()
                            {
                                Id =  Convert.ToInt32(dr["Id"]),
                                AppName = Convert.ToString(dr["AppName"]),
                                AppSenderId = Convert.ToString(dr["AppSenderId"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                AppSenderAuthKey = Convert.ToString(dr["AppSenderAuthKey"]),
                                AppVersion = Convert.ToString(dr["AppVersion"]),
                                PlayStoreURL = Convert.ToString(dr["PlayStoreURL"]),
                                NormalUpdate = Convert.ToString(dr["NormalUpdate"]),
                                NormalUpdateCode = Convert.ToString(dr["NormalUpdateCode"]),
                                WebLink = Convert.ToString(dr["WebLink"]),
                            });
                        }
                        Response = new ResponseAppSettingBO();
                        Response.RecordCount = ds.Tables[0].Rows.Count;
                        Response.responseCode = responseCode;
                        Response.responseMessage = responseMessage;
                        Response.responseObject = objAppSettingList;
                    }
                    else
                    {
                        Response = new ResponseAppSettingBO();
                        Response.responseCode = "0";
                        Response.responseMessage = "No record exist";
                        Response.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Every failure ends here, whether it comes from configuration, the database call
                // or row mapping. The response gets code "0", the exception message and a null
                // responseObject; RecordCount is not set on this path.
                Response = new ResponseAppSettingBO();
                Response.responseCode = "0";
                Response.responseMessage = ex.Message;
                Response.responseObject = null;
            }
            return Response;
        }

        public ResponseAppSettingBO SaveGetNewAppUpdateDescription(AppSettingBO objAppSettingBO)
        {
            ResponseAppSettingBO Response = null;
            try
            {
                Hashtable htConfig = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string connnectionString = htConfig["ConnectionString"].ToString();
                CommandExecutor objcoex = new CommandExecutor(connnectionString, true);
                DataSet ds = new DataSet();
                string[] tableName = { "AppSettingList" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                if (objAppSettingBO.Action.ToLower() == "save")
                {
                    spParam.Add("@AppUpdateDescription", DbType.String, objAppSettingBO.AppUpdateDescription, ParameterDirection.Input);
                    spParam.Add("@AppSettingId", DbType.Int32, objAppSettingBO.AppSettingId, ParameterDirection.Input);
                    spParam.Add("@AppVersion", DbType.String, objAppSettingBO.AppVersion, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ReleaseDate", DbType.String, objAppSettingBO.ReleaseDate, ParameterDirection.Input);
                }
                else if (objAppSettingBO.Action.ToLower() == "update")
                {
                    spParam.Add("@AppUpdateDescription", DbType.String, objAppSettingBO.AppUpdateDescription, ParameterDirection.Input);
                    spParam.Add("@AppSettingId", DbType.Int32, objAppSettingBO.AppSettingId, ParameterDirection.Input);
                    spParam.Add("@AppVersion", DbType.String, objAppSettingBO.AppVersion, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, objAppSettingBO.Id, ParameterDirection.Input);
                    spParam.Add("@ReleaseDate", DbType.String, objAppSettingBO.ReleaseDate, ParameterDirection.Input);
                }
                else
                {
                    spParam.Add("@AppUpdateDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // On this path @AppSettingId takes the BO's Id rather than its AppSettingId,
                    // the same value that goes to @Id.
                    spParam.Add("@AppSettingId", DbType.Int32, objAppSettingBO.Id, ParameterDirection.Input);
                    spParam.Add("@AppVersion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@ReleaseDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@Id", DbType.Int32, objAppSettingBO.Id, ParameterDirection.Input);
                }
                // Unlike SaveGetAppSetting, no @CreatedBy or @IPAddress is sent to this procedure.
                spParam.Add("@Action", DbType.String, objAppSettingBO.Action, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objcoex.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetAppUpdateDescription", ds, tableName, spParam);
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                List<AppSettingBO> objAppSettingList = new List<AppSettingBO>();
                if (ds != null)
                {
                    // Table handling matches SaveGetAppSetting: the first table is mapped even
                    // when empty, and code "0" with "No record exist" is used only when no table
                    // is returned. Each row must carry the seven columns read below; a missing
                    // column throws an ArgumentException that the catch reports.
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objAppSettingList.Add(new AppSettingBO()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                AppSettingId = Convert.ToInt32(dr["AppSettingId"]),
                                AppName = Convert.ToString(dr["AppName"]),
                                AppUpdateDescription = Convert.ToString(dr["AppUpdateDescription"]),
                                AppVersion = Convert.ToString(dr["AppVersion"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ReleaseDate = Convert.ToString(dr["ReleaseDate"])
                            });
                        }
                        Response = new ResponseAppSettingBO();
                        Response.RecordCount = ds.Tables[0].Rows.Count;
                        Response.responseCode = responseCode;
                        Response.responseMessage = responseMessage;
                        Response.responseObject = objAppSettingList;
                    }
                    else
                    {
                        Response = new ResponseAppSettingBO();
                        Response.responseCode = "0";
                        Response.responseMessage = "No record exist";
                        Response.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failures return code "0", the exception message and a null responseObject, with
                // RecordCount left unset.
                Response = new ResponseAppSettingBO();
                Response.responseCode = "0";
                Response.responseMessage = ex.Message;
                Response.responseObject = null;
            }
            return Response;
        }
    }
}
