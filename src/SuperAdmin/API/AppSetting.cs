/*
 * Wraps five SQL Server stored procedures for app settings. They save, update, list and toggle
 * per-school, per-branch settings, read version data for an app or for one branch, and push user
 * names, school codes and branch version changes in bulk. A caller takes the shared instance from
 * _getInstance, fills an AppsettingBO and calls one method. Each method reads the connection
 * string from application state, builds SpParameters, runs one procedure and copies its @Rcode and
 * @Rmessage outputs into a ResponseAppsettingBO. Every method catches all exceptions and reports
 * them as code "0" with the exception message.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Security.Cryptography;


namespace BusinessLayer.SuperAdmin.API
{
    public class AppSetting
    {
        private static AppSetting appSetting;

        /// <summary>
        /// Builds the instance on the first read and returns that same object afterwards. The
        /// methods keep their working data in locals, so concurrent callers do not share rows
        /// through it.
        /// </summary>
        public static AppSetting _getInstance
        {
            get
            {
                if (appSetting == null)
                {
                    appSetting = new AppSetting();
                }
                return appSetting;
            }
        }

        /// <summary>
        /// Not filled by the methods below, which build their own list on each call, so concurrent
        /// calls keep their own rows.
        /// </summary>
        public List<AppSettingList> objAppSettingList { get; set; }
        public ResponseAppsettingBO SaveUpdateGetAppSetting(AppsettingBO objAppsettingBO)
        {
            ResponseAppsettingBO objResponseCombo = new ResponseAppsettingBO();
            try
            {
                DataSet objDataSet = new DataSet();
                Hashtable objHashtable = new Hashtable();
                // Requires a current HTTP request. HttpContext.Current is null outside one, and
                // the resulting exception ends in the catch.
                string connectionstring = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor commandExecuter = new CommandExecutor(connectionstring, true);

                DataSet ds = new DataSet();
                string[] objStrings =
                   {
                 "Student Master"
                };
                // @Action is added first for every call, before the branch below chooses the
                // remaining inputs.
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objAppsettingBO.Action, ParameterDirection.Input);
                string AppName = "";
                string AppSenderId = "";
                string AppSenderAuthKey = "";
                string AppVersion = "";
                string IsActiveStr = "";
                int branchId = 0;
                int Id = 0;
                int schoolId = 0;
                if (objAppsettingBO.Action.ToLower() == "save")
                {
                    // Only the last entry's values survive the loop. An empty list leaves every
                    // string "" and every id 0, and these are sent as real values rather than
                    // null.
                    foreach (var list in objAppsettingBO.appSettingList)
                    {
                        AppName = list.AppName;
                        AppSenderId = list.AppSenderId;
                        AppSenderAuthKey = list.AppSenderAuthKey;
                        AppVersion = list.AppVersion;
                        branchId = list.BranchId;
                        IsActiveStr = list.IsActive;
                        schoolId = list.schoolId;
                    }
                    
                    // Save sends a null @Id. @createdBy comes from the request object itself, not
                    // from the list entry.
                    parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppSenderId", DbType.String, AppSenderId, ParameterDirection.Input);
                    parameters.Add("@AppName", DbType.String, AppName, ParameterDirection.Input);
                    parameters.Add("@AppVersion", DbType.String, AppVersion, ParameterDirection.Input);
                    parameters.Add("@AppSenderAuthKey", DbType.String, AppSenderAuthKey, ParameterDirection.Input);
                    parameters.Add("@schoolId", DbType.Int32, schoolId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    parameters.Add("@createdBy", DbType.Int32, objAppsettingBO.CreateBy, ParameterDirection.Input);
                    // Becomes 1 only for "active" in any letter case, such as "Active". Any other
                    // text, including "" from an empty list, becomes 0, and a null IsActive throws
                    // into the catch.
                    if (IsActiveStr.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objAppsettingBO.Action.ToLower() == "update")
                {
                    foreach (var list in objAppsettingBO.appSettingList)
                    {
                        AppName = list.AppName;
                        AppSenderId = list.AppSenderId;
                        AppSenderAuthKey = list.AppSenderAuthKey;
                        AppVersion = list.AppVersion;
                        branchId = list.BranchId;
                        IsActiveStr = list.IsActive;
                        schoolId = list.schoolId;
                        Id = list.Id;
                    }
                    // Update sends the same fields as save plus the entry's Id; with an empty list
                    // that Id is 0.
                    parameters.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    parameters.Add("@AppSenderId", DbType.String, AppSenderId, ParameterDirection.Input);
                    parameters.Add("@AppName", DbType.String, AppName, ParameterDirection.Input);
                    parameters.Add("@AppVersion", DbType.String, AppVersion, ParameterDirection.Input);
                    parameters.Add("@AppSenderAuthKey", DbType.String, AppSenderAuthKey, ParameterDirection.Input);
                    parameters.Add("@schoolId", DbType.Int32, schoolId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    parameters.Add("@createdBy", DbType.Int32, objAppsettingBO.CreateBy, ParameterDirection.Input);
                    if (IsActiveStr.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                else if (objAppsettingBO.Action.ToLower() == "get")
                {
                    // Get uses only the last entry's school and branch and sends null for
                    // everything else. With an empty list both are sent as 0, not null.
                    foreach (var list in objAppsettingBO.appSettingList)
                    {
                        branchId = list.BranchId;
                        schoolId = list.schoolId;
                    }
                    parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppSenderId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppVersion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppSenderAuthKey", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@schoolId", DbType.Int32, schoolId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    parameters.Add("@createdBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAppsettingBO.Action.ToLower() == "changestatus")
                {
                    // Changestatus sends the record id, school, branch and the mapped active flag,
                    // and null for the app details and the creator.
                    foreach (var list in objAppsettingBO.appSettingList)
                    {
                        branchId = list.BranchId;
                        schoolId = list.schoolId;
                        IsActiveStr = list.IsActive;
                        Id = list.Id;
                    }
                    parameters.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    parameters.Add("@AppSenderId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppVersion", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppSenderAuthKey", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@schoolId", DbType.Int32, schoolId, ParameterDirection.Input);
                    parameters.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    parameters.Add("@createdBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    if (IsActiveStr.ToLower() == "active")
                    {
                        parameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        parameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                // These must be registered before execution; their values are read from the same
                // object after the call.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveGetAppSetting", ds, objStrings, parameters);
                // The outputs are read on every call, but they reach the response only when the
                // first table has rows.
                var code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<AppSettingList> objAppSettingList = new List<AppSettingList>();

                if (ds != null)
                {
                    // Tables[0] throws when the data set has no table, which ends in the catch.
                    // When the table has zero rows, the procedure's code and message are replaced
                    // by code "0" and the fixed text, even after a save or status change.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row must carry all ten columns read here, or the indexer
                            // throws. A DBNull in BranchId, Id or schoolId makes Convert.ToInt32
                            // throw and loses the whole result, while DBNull text columns become
                            // "".
                            objAppSettingList.Add(new AppSettingList
                            {
                                AppName = Convert.ToString(dr["AppName"]),
                                AppSenderAuthKey = Convert.ToString(dr["AppSenderAuthKey"]),
                                AppSenderId = Convert.ToString(dr["AppSenderId"]),
                                AppVersion = Convert.ToString(dr["AppVersion"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                schoolId = Convert.ToInt32(dr["schoolId"]),
                                SchoolName = Convert.ToString(dr["SchoolName"])
                            });
                        }
                        // All rows go into one wrapper object, so responseObject holds a single
                        // element and RecordCount matches the number of rows in its list.
                        List<AppsettingBO> objList = new List<AppsettingBO>();
                        objList.Add(new AppsettingBO
                        {
                            appSettingList = objAppSettingList
                        });
                        objResponseCombo.responseCode = code;
                        objResponseCombo.responseMessage = message;
                        objResponseCombo.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseCombo.responseObject = objList;
                    }
                    else
                    {
                        // RecordCount is set to 0 here, and responseObject is not assigned on this
                        // path.
                        objResponseCombo.responseMessage = "Recorc not exist in database";
                        objResponseCombo.RecordCount = 0;
                        objResponseCombo.responseCode = "0";
                    }
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseCombo.responseCode = "0";
                objResponseCombo.responseMessage = ex.Message;
            }
            return objResponseCombo;
        }
        /// <summary>
        /// Sends every entry of UserNameandSchoolCodeList at once as one table-valued parameter, so
        /// the procedure receives the whole batch in a single call. No rows are read back, only the
        /// output code and message. An empty list sends an empty table, and a null list throws into
        /// the catch.
        /// </summary>
        public ResponseAppsettingBO UpdateUserNameandSchoolCode(AppsettingBO objAppsettingBO)
        {
            ResponseAppsettingBO objResponseCombo = new ResponseAppsettingBO();
            try
            {
                DataSet objDataSet = new DataSet();

                Hashtable objHashtable = new Hashtable();
                string connectionstring = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor commandExecuter = new CommandExecutor(connectionstring, true);
                DataTable dt = new DataTable();
                // SQL Server matches a structured parameter's columns to its table type by
                // position, so this order of AppAccessId, CompanyCode, UserName must follow the
                // type. Columns added by name alone are string columns.
                dt.Columns.Add("AppAccessId");
                dt.Columns.Add("CompanyCode");
                dt.Columns.Add("UserName");
                foreach (var list in objAppsettingBO.UserNameandSchoolCodeList)
                {
                    // Each entry's SchoolCode goes into the CompanyCode column.
                    dt.Rows.Add(list.AppAccessId, list.SchoolCode, list.UserName);
                }
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.AddSQL("@tpAppAccessUserNameandSchoolCode", SqlDbType.Structured, dt, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // No result set is read here, so RecordCount and responseObject are left unset.
                commandExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "SP_UpdateAppAccessUserNameandSchoolCode", parameters);
                var code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                objResponseCombo.responseCode = code;
                objResponseCombo.responseMessage = message;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseCombo.responseCode = "0";
                objResponseCombo.responseMessage = ex.Message;
            }
            return objResponseCombo;
        }

        /// <summary>
        /// Looks up version data for one app by name, using the AppName of the last appSettingList
        /// entry, or "" when the list is empty. The rows fill the app fields plus NormalUpdate and
        /// NormalUpdateCode, and branch and school fields stay unset.
        /// </summary>
        public ResponseAppsettingBO GetAdminAppVersion(AppsettingBO objAppsettingBO)
        {
            ResponseAppsettingBO objResponseCombo = new ResponseAppsettingBO();
            try
            {
                DataSet objDataSet = new DataSet();
                Hashtable objHashtable = new Hashtable();
                string connectionstring = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor commandExecuter = new CommandExecutor(connectionstring, true);

                DataSet ds = new DataSet();
                string[] objStrings =
                   {
                 "AppMaster"
                };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                string AppName = "";
                // Each pass overwrites AppName, so with entries "A" then "B" only "B" is sent.
                foreach (var list in objAppsettingBO.appSettingList)
                {
                    AppName = list.AppName;
                }
                parameters.Add("@AppName", DbType.String, AppName, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetAdminAppVersion", ds, objStrings, parameters);
                var code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<AppSettingList> objAppSettingList = new List<AppSettingList>();

                if (ds != null)
                {
                    // An empty first table gives code "0" and the fixed text, dropping the
                    // procedure's own output values.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // All eight columns must be present in the first table. A DBNull Id
                            // fails Convert.ToInt32 and ends in the catch.
                            objAppSettingList.Add(new AppSettingList
                            {
                                AppName = Convert.ToString(dr["AppName"]),
                                AppSenderAuthKey = Convert.ToString(dr["AppSenderAuthKey"]),
                                AppSenderId = Convert.ToString(dr["AppSenderId"]),
                                AppVersion = Convert.ToString(dr["AppVersion"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                NormalUpdate = Convert.ToString(dr["NormalUpdate"]),
                                NormalUpdateCode = Convert.ToString(dr["NormalUpdateCode"])
                            });
                        }
                        List<AppsettingBO> objList = new List<AppsettingBO>();
                        objList.Add(new AppsettingBO
                        {
                            appSettingList = objAppSettingList
                        });
                        objResponseCombo.responseCode = code;
                        objResponseCombo.responseMessage = message;
                        objResponseCombo.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseCombo.responseObject = objList;
                    }
                    else
                    {
                        objResponseCombo.responseMessage = "Record not exist in database";
                        objResponseCombo.RecordCount = 0;
                        objResponseCombo.responseCode = "0";
                    }
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseCombo.responseCode = "0";
                objResponseCombo.responseMessage = ex.Message;
            }
            return objResponseCombo;
        }        

        /// <summary>
        /// Performs the same lookup as GetAdminAppVersion, narrowed to one branch. The last list
        /// entry supplies both AppName and BranchId, and the rows also carry DashboardUpdate. An
        /// empty list sends "" and 0.
        /// </summary>
        public ResponseAppsettingBO GetAdminAppVersionBranchwise(AppsettingBO objAppsettingBO)
        {
            ResponseAppsettingBO objResponseCombo = new ResponseAppsettingBO();
            try
            {
                DataSet objDataSet = new DataSet();
                Hashtable objHashtable = new Hashtable();
                string connectionstring = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor commandExecuter = new CommandExecutor(connectionstring, true);

                DataSet ds = new DataSet();
                string[] objStrings =
                   {
                 "AppMaster"
                };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                string AppName = "";
                int branchId = 0;
                foreach (var list in objAppsettingBO.appSettingList)
                {
                    AppName = list.AppName;
                    branchId = list.BranchId;
                }
                parameters.Add("@AppName", DbType.String, AppName, ParameterDirection.Input);
                parameters.Add("@branchId", DbType.String, branchId, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Reads the same @Rcode and @Rmessage outputs as the other methods, and they reach
                // the response only if rows come back.
                commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetAdminAppVersionBranchWise", ds, objStrings, parameters);
                var code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<AppSettingList> objAppSettingList = new List<AppSettingList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Nine columns are read. DashboardUpdate is the one column this method
                            // reads that GetAdminAppVersion does not, and a missing column throws
                            // into the catch.
                            objAppSettingList.Add(new AppSettingList
                            {
                                AppName = Convert.ToString(dr["AppName"]),
                                AppSenderAuthKey = Convert.ToString(dr["AppSenderAuthKey"]),
                                AppSenderId = Convert.ToString(dr["AppSenderId"]),
                                AppVersion = Convert.ToString(dr["AppVersion"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                NormalUpdate = Convert.ToString(dr["NormalUpdate"]),
                                NormalUpdateCode = Convert.ToString(dr["NormalUpdateCode"]),
                                DashboardUpdate = Convert.ToString(dr["DashboardUpdate"])
                            });
                        }
                        List<AppsettingBO> objList = new List<AppsettingBO>();
                        objList.Add(new AppsettingBO
                        {
                            appSettingList = objAppSettingList
                        });
                        objResponseCombo.responseCode = code;
                        objResponseCombo.responseMessage = message;
                        objResponseCombo.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseCombo.responseObject = objList;
                    }
                    else
                    {
                        objResponseCombo.responseMessage = "Record not exist in database";
                        objResponseCombo.RecordCount = 0;
                        objResponseCombo.responseCode = "0";
                    }
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseCombo.responseCode = "0";
                objResponseCombo.responseMessage = ex.Message;
            }
            return objResponseCombo;
        }

        public ResponseAppsettingBO UpdateAppSettingBranchwise(AppsettingBO objAppsettingBO)
        {
            ResponseAppsettingBO objResponseCombo = new ResponseAppsettingBO();
            try
            {
                DataSet objDataSet = new DataSet();
                DataTable dt = new DataTable();
                // A single string column whose position must match the table type behind
                // @BranchList.
                dt.Columns.Add("BranchId");
                Hashtable objHashtable = new Hashtable();
                string connectionstring = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor commandExecuter = new CommandExecutor(connectionstring, true);
                // Each BranchIdList entry adds one row, so duplicates are sent as duplicate rows,
                // and an empty list sends an empty table.
                foreach (var list in objAppsettingBO.BranchIdList)
                {
                    dt.Rows.Add(list.BranchId);
                }
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objAppsettingBO.Action, ParameterDirection.Input);
                parameters.AddSQL("@BranchList", SqlDbType.Structured, dt, ParameterDirection.Input);
                // Only index 0 is read here, while the other methods take the last entry; further
                // entries are ignored.
                parameters.Add("@AppId", DbType.Int16, objAppsettingBO.appSettingList[0].Id, ParameterDirection.Input);
                // Action is compared in lower case, so "Update" and "DELETE" both take this
                // branch. A null Action throws here, after the branch table is already built.
                if (objAppsettingBO.Action.ToLower() == "update" || objAppsettingBO.Action.ToLower() == "delete")
                {
                    parameters.Add("@Version", DbType.String, objAppsettingBO.appSettingList[0].AppVersion, ParameterDirection.Input);
                    parameters.Add("@NormalUpdate", DbType.String, objAppsettingBO.appSettingList[0].NormalUpdate, ParameterDirection.Input);
                    parameters.Add("@DashboardUpdate", DbType.String, objAppsettingBO.appSettingList[0].DashboardUpdate, ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@Version", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@NormalUpdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@DashboardUpdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only the output code and message come back, so RecordCount and responseObject
                // are left unset.
                commandExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "Superadmin.UpdateAppSettingBranchwise", parameters);
                var code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                objResponseCombo.responseCode = code;
                objResponseCombo.responseMessage = message;
            }
            catch (Exception ex)
            {
                // A bad index, a missing request context or a database error all end here as code
                // "0" with the exception text.
                StackTrace st = new StackTrace();
                objResponseCombo.responseCode = "0";
                objResponseCombo.responseMessage = ex.Message;
            }
            return objResponseCombo;
        }
    }
}
