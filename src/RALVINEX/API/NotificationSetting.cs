/*
 * Registers, removes and looks up a user's device notification keys by calling SQL Server stored
 * procedures in the RALVINEX schema, and reports each outcome as a ResponseNotificationBO. Every
 * public method follows one path: it builds a CommandExecutor from the connection string kept in
 * application state, adds input parameters taken from the NotificationBO along with the @Rcode and
 * @Rmessage output parameters, runs the procedure, then copies those outputs into the response.
 * Methods that return rows map the first result table into NotificationList or NotificationBO
 * items. Each call works only on its own locals. Exceptions raised inside each try block come back
 * as response code "0" with the exception text.
 */
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using BusinessLayer.CommonClass;

namespace BusinessLayer.RALVINEX.API
{
    public class NotificationSetting
    {
        private static NotificationSetting notificationsetting;
        /// <summary>
        /// Lazily creates one shared instance the first time it is read, and every later read
        /// returns that same object.
        /// </summary>
        public static NotificationSetting _getInstance
        {
            get
            {
                if (notificationsetting == null)
                {
                    notificationsetting = new NotificationSetting();
                }
                return notificationsetting;
            }
        }

        public List<NotificationList> objNotificationList { get; set; }
        /// <summary>
        /// Sends the user's notification key, device type, device key and the caller's IP address
        /// to proc_AddNotificationDeviceKey, then returns the stored procedure's code and message
        /// together with the rows from its first result table.
        /// </summary>
        public ResponseNotificationBO SaveNotificationSetting(NotificationBO objNotificationBo)
        {
            ResponseNotificationBO obj = new ResponseNotificationBO();
            try
            {
                // Reads the connection string from the "Setting" Hashtable in HttpContext
                // application state, so this only works during a web request where that entry
                // exists. Outside a request, HttpContext.Current is null, and the resulting
                // exception is reported through the catch block as code "0".
                CommandExecutor cmdExecutorObj = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"],
                                                       true);
                DataSet resultDatasetObj = new DataSet();
                string[] tableNameArrObj = new string[] { "Student Master" };
                SpParameters spParamsObj = new SpParameters(RdbmsType.SqlServer);
                spParamsObj.Add("@userId ", DbType.Int32,objNotificationBo.userId, ParameterDirection.Input);
                spParamsObj.Add("@NotificationKey", DbType.String, objNotificationBo.NotificationKey, ParameterDirection.Input);
                spParamsObj.Add("@DeviceType", DbType.String, objNotificationBo.DeviceType, ParameterDirection.Input);
                spParamsObj.Add("@DeviceKey", DbType.String, objNotificationBo.DeviceKey, ParameterDirection.Input);
                // The IP address is taken from the current request rather than from the incoming
                // object, so callers cannot supply it.
                spParamsObj.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);               
                // @Rcode and @Rmessage are output parameters whose values are set by the
                // procedure. They are only read after ExecuteDataSet returns.
                spParamsObj.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamsObj.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutorObj.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_AddNotificationDeviceKey", resultDatasetObj, tableNameArrObj, spParamsObj);
                // Both outputs are turned into strings, so the response code is a string such as
                // "1", not a number.
                string resultCode = Convert.ToString(spParamsObj.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParamsObj.GetOutputParamValue("@Rmessage"));
                List<NotificationList> objNotificationList = new List<NotificationList>();
                if (resultDatasetObj != null)
                {
                    if (resultDatasetObj.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one NotificationList entry. Every listed column must
                        // exist and userId, UserNo and Id must convert to Int32, or the conversion
                        // throws and the call reports code "0".
                        foreach (DataRow row in resultDatasetObj.Tables[0].Rows)
                        {
                            objNotificationList.Add(new NotificationList
                            {
                                userId = Convert.ToInt32(row["userId"]),
                                UserNo = Convert.ToInt32(row["UserNo"]),
                                NotificationKey = Convert.ToString(row["NotificationKey"]),
                                DeviceKey = Convert.ToString(row["DeviceKey"]),
                                DeviceType = Convert.ToString(row["DeviceType"]),
                                Id = Convert.ToInt32(row["Id"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                            });
                        }
                    }
                    else
                    {
                        obj.responseMessage = "Sometihing bed happend while add notification details";
                    }
                }
                // The row list is wrapped inside a single NotificationBO, so responseObject always
                // holds exactly one element, even when the list is empty. For example, two
                // matching rows give one NotificationBO whose notificationlist has two entries.
                var data = new List<NotificationBO>();
                data.Add(new NotificationBO { notificationlist = objNotificationList });
                obj.responseMessage = resultMessage;
                // The save response always reports RecordCount 0, whatever the number of rows;
                // callers must count notificationlist instead.
                obj.RecordCount = 0;
                obj.responseCode = resultCode;
                obj.responseObject = data;
            }
            catch (Exception ex)
            {
                // Any failure, whether database, conversion or missing application setting, is
                // reduced to code "0" plus the exception message. No partial row data is returned.
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;

            }
            return obj;
        }
        /// <summary>
        /// Removes the device key identified by userId, DeviceKey and UserNo through
        /// proc_deleteNotificationDeviceKey. The outcome is known only from the procedure's output
        /// code and message, and responseObject is left unset.
        /// </summary>
        public ResponseNotificationBO DeleteNotificationDetails(NotificationBO objNotificationBo)
        {
            ResponseNotificationBO obj = new ResponseNotificationBO();
            try
            {
                CommandExecutor cmdExecutorObj = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"],
                                                       true);
                DataSet resultDatasetObj = new DataSet();
                string[] tableNameArrObj = new string[] { "Student Master" };
                SpParameters spParamsObj = new SpParameters(RdbmsType.SqlServer);
                spParamsObj.Add("@userId ", DbType.Int32, objNotificationBo.userId, ParameterDirection.Input);
                spParamsObj.Add("@DeviceKey", DbType.String, objNotificationBo.DeviceKey, ParameterDirection.Input);
                spParamsObj.Add("@userNo", DbType.Int32, objNotificationBo.UserNo, ParameterDirection.Input);
                spParamsObj.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamsObj.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // A DataSet is filled here, but only the output parameters are read afterwards.
                cmdExecutorObj.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.proc_deleteNotificationDeviceKey", resultDatasetObj, tableNameArrObj, spParamsObj);
                string resultCode = Convert.ToString(spParamsObj.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParamsObj.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = resultMessage;
                obj.RecordCount = 0;
                obj.responseCode = resultCode;
            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;

            }
            return obj;
        }

        public List<NotificationBO> objNotificationBO { get; set; }
        /// <summary>
        /// Asks GetLoginuserOldorNewStatus about this user, device key and notification key, and
        /// converts the first result table into NotificationBO items that carry a UserStatus value.
        /// </summary>
        public ResponseNotificationBO GetLoginuserOldorNewStatus(NotificationBO objNotificationBo)
        {
            ResponseNotificationBO obj = new ResponseNotificationBO();
            try
            {
                CommandExecutor cmdExecutorObj = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"],
                                                       true);
                DataSet resultDatasetObj = new DataSet();
                string[] tableNameArrObj = new string[] { "Student Master" };
                SpParameters spParamsObj = new SpParameters(RdbmsType.SqlServer);
                spParamsObj.Add("@userId ", DbType.Int32, objNotificationBo.userId, ParameterDirection.Input);
                spParamsObj.Add("@DeviceKey", DbType.String, objNotificationBo.DeviceKey, ParameterDirection.Input);
                spParamsObj.Add("@NotificationKey", DbType.String, objNotificationBo.NotificationKey, ParameterDirection.Input);
                spParamsObj.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamsObj.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutorObj.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.GetLoginuserOldorNewStatus", resultDatasetObj, tableNameArrObj, spParamsObj);
                string resultCode = Convert.ToString(spParamsObj.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParamsObj.GetOutputParamValue("@Rmessage"));
                List<NotificationBO> objNotificationBO = new List<NotificationBO>();

                if (resultDatasetObj != null)
                {
                    if (resultDatasetObj.Tables[0].Rows.Count > 0)
                    {
                        // The first column of the first row decides the shape of the result. If it
                        // is DBNull or an empty string (DBNull.ToString() yields ""), only that
                        // first row is used and UserStatus is set to "N". Otherwise every row is
                        // mapped and each row's own User_Status column is used.
                        if (resultDatasetObj.Tables[0].Rows[0][0].ToString() == "")
                        {
                            // On this branch the row does not need a User_Status column. It still
                            // needs userId, UserNo, DeviceKey, DeviceType and NotificationKey
                            // columns.
                            objNotificationBO.Add(new NotificationBO { UserStatus = "N", userId = Convert.ToInt32(resultDatasetObj.Tables[0].Rows[0]["userId"]), UserNo = Convert.ToInt32(resultDatasetObj.Tables[0].Rows[0]["UserNo"]), DeviceKey = Convert.ToString(resultDatasetObj.Tables[0].Rows[0]["DeviceKey"]), DeviceType = Convert.ToString(resultDatasetObj.Tables[0].Rows[0]["DeviceType"]), NotificationKey = Convert.ToString(resultDatasetObj.Tables[0].Rows[0]["NotificationKey"]) });
                        }
                        else
                        {
                            foreach (DataRow row in resultDatasetObj.Tables[0].Rows)
                            {
                                objNotificationBO.Add(new NotificationBO { UserStatus = Convert.ToString(row["User_Status"]), userId = Convert.ToInt32(row["userId"]), UserNo = Convert.ToInt32(row["UserNo"]), DeviceKey = Convert.ToString(row["DeviceKey"]), DeviceType = Convert.ToString(row["DeviceType"]), NotificationKey = Convert.ToString(row["NotificationKey"]) });
                            }
                        }
                    }
                    else
                    {
                        // When the procedure returns an empty first table, the response code is
                        // forced to "0" regardless of what @Rcode held.
                        resultCode = "0";
                        obj.responseMessage = "Sometihing bed happend while fatching user status details";
                    }
                }
                else
                {
                    obj.responseMessage = "Sometihing bed happend while fatching user status details";
                    resultCode = "0";
                }
                // The message in the response is always the procedure's @Rmessage, because it is
                // assigned after the branches above.
                obj.responseMessage = resultMessage;
                // RecordCount is the number of rows in the first table, not the number of items
                // built. For example, three rows with an empty first column give RecordCount 3 but
                // only one "N" item.
                obj.RecordCount = resultDatasetObj.Tables[0].Rows.Count;
                obj.responseCode = resultCode;
                obj.responseObject = objNotificationBO;
            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;

            }
            return obj;
        }
        /// <summary>
        /// Follows the same steps and result mapping as GetLoginuserOldorNewStatus but calls
        /// GetLoginuserOldorNewStatusForGreetingApp. Any change to the mapping or the "N" rule has
        /// to be made in both methods to keep them consistent.
        /// </summary>
        public ResponseNotificationBO GetLoginuserOldorNewStatusForGreetingApp(NotificationBO objNotificationBo)
        {
            ResponseNotificationBO obj = new ResponseNotificationBO();
            try
            {
                CommandExecutor cmdExecutorObj = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"],
                                                       true);
                DataSet resultDatasetObj = new DataSet();
                string[] tableNameArrObj = new string[] { "Student Master" };
                SpParameters spParamsObj = new SpParameters(RdbmsType.SqlServer);
                spParamsObj.Add("@userId ", DbType.Int32, objNotificationBo.userId, ParameterDirection.Input);
                spParamsObj.Add("@DeviceKey", DbType.String, objNotificationBo.DeviceKey, ParameterDirection.Input);
                spParamsObj.Add("@NotificationKey", DbType.String, objNotificationBo.NotificationKey, ParameterDirection.Input);
                spParamsObj.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamsObj.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutorObj.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.GetLoginuserOldorNewStatusForGreetingApp", resultDatasetObj, tableNameArrObj, spParamsObj);
                string resultCode = Convert.ToString(spParamsObj.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParamsObj.GetOutputParamValue("@Rmessage"));
                List<NotificationBO> objNotificationBO = new List<NotificationBO>();

                if (resultDatasetObj != null)
                {
                    if (resultDatasetObj.Tables[0].Rows.Count > 0)
                    {
                        // Uses the same rule as the other status lookup. An empty or null first
                        // column yields a single item with status "N" built from the first row,
                        // and otherwise each row is mapped with its own User_Status.
                        if (resultDatasetObj.Tables[0].Rows[0][0].ToString() == "")
                        {
                            objNotificationBO.Add(new NotificationBO { UserStatus = "N", userId = Convert.ToInt32(resultDatasetObj.Tables[0].Rows[0]["userId"]), UserNo = Convert.ToInt32(resultDatasetObj.Tables[0].Rows[0]["UserNo"]), DeviceKey = Convert.ToString(resultDatasetObj.Tables[0].Rows[0]["DeviceKey"]), DeviceType = Convert.ToString(resultDatasetObj.Tables[0].Rows[0]["DeviceType"]), NotificationKey = Convert.ToString(resultDatasetObj.Tables[0].Rows[0]["NotificationKey"]) });
                        }
                        else
                        {
                            foreach (DataRow row in resultDatasetObj.Tables[0].Rows)
                            {
                                objNotificationBO.Add(new NotificationBO { UserStatus = Convert.ToString(row["User_Status"]), userId = Convert.ToInt32(row["userId"]), UserNo = Convert.ToInt32(row["UserNo"]), DeviceKey = Convert.ToString(row["DeviceKey"]), DeviceType = Convert.ToString(row["DeviceType"]), NotificationKey = Convert.ToString(row["NotificationKey"]) });
                            }
                        }
                    }
                    else
                    {
                        // An empty first table forces code "0" here too. The message is still
                        // replaced by @Rmessage further down.
                        resultCode = "0";
                        obj.responseMessage = "Sometihing bed happend while fatching user status details";
                    }
                }
                else
                {
                    obj.responseMessage = "Sometihing bed happend while fatching user status details";
                    resultCode = "0";
                }
                obj.responseMessage = resultMessage;
                // This reports the raw row count of the first table, which can be more than the
                // number of items returned on the "N" branch.
                obj.RecordCount = resultDatasetObj.Tables[0].Rows.Count;
                obj.responseCode = resultCode;
                obj.responseObject = objNotificationBO;
            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;

            }
            return obj;
        }
        /// <summary>
        /// Calls UpdateLoginuserOldorNewStatus for a user and device key with ExecuteDBQuery, which
        /// returns no rows, so the response carries only the procedure's code and message with
        /// RecordCount 0.
        /// </summary>
        public ResponseNotificationBO UpdateLoginuserOldorNewStatus(NotificationBO objNotificationBo)
        {
            ResponseNotificationBO obj = new ResponseNotificationBO();
            try
            {
                CommandExecutor cmdExecutorObj = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"],
                                                       true);
                SpParameters spParamsObj = new SpParameters(RdbmsType.SqlServer);
                spParamsObj.Add("@userId ", DbType.Int32, objNotificationBo.userId, ParameterDirection.Input);
                spParamsObj.Add("@DeviceKey", DbType.String, objNotificationBo.DeviceKey, ParameterDirection.Input);
                spParamsObj.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamsObj.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Unlike the other methods, no DataSet is filled here. The output parameters are
                // the only result.
                cmdExecutorObj.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.UpdateLoginuserOldorNewStatus", spParamsObj);
                string resultCode = Convert.ToString(spParamsObj.GetOutputParamValue("@Rcode"));
                string resultMessage = Convert.ToString(spParamsObj.GetOutputParamValue("@Rmessage"));
                obj.responseMessage = resultMessage;
                obj.RecordCount = 0;
                obj.responseCode = resultCode;
            }
            catch (Exception ex)
            {
                // Failures are reported the same way as in the other methods, as code "0" with the
                // exception message.
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;

            }
            return obj;
        }

       
    }
}
