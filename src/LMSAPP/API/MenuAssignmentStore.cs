/*
 * Reads and updates menu access data for app access types through SQL Server stored procedures and
 * wraps the results in response objects. Each method takes the connection string from the
 * Hashtable stored under Application["Setting"] of the current HTTP application. It then builds a
 * CommandExecutor and an SpParameters list, runs one stored procedure into a DataSet, and reads
 * the @rcode and @rmessage output parameters. All but one method map the rows of the first result
 * table into MenuAccess or MenuAssignment objects; GetAppAccessTypeTest returns that table as JSON
 * text instead. The methods keep their working data in locals and create their own executor per
 * call, so they need no particular call order. Exceptions are caught inside each method and
 * reported through the return value rather than thrown.
 */
namespace BusinessLayer.LMSAPP.API
{
    using BusinessLayer.LMSAPP.BO;
    using dal;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Web;

    /// <summary>
    /// Exposes the stored-procedure calls through one shared instance obtained from _getInstance.
    /// The public methods hold nothing between calls, so the same instance serves successive
    /// callers.
    /// </summary>
    public class MenuAssignmentStore
    {
        /// <summary>
        /// Holds the lazily created instance returned by _getInstance. Because the field is static,
        /// it lives for the whole application domain and is shared across requests.
        /// </summary>
        private static MenuAssignmentStore menuassignmentstore;

        /// <summary>
        /// The instance is created on first access and then reused.
        /// </summary>
        public static MenuAssignmentStore _getInstance
        {
            get
            {
                // The first call that finds the field still null creates the instance; later calls
                // return that same object.
                if (menuassignmentstore == null)
                {
                    menuassignmentstore = new MenuAssignmentStore();
                }
                return menuassignmentstore;
            }
        }

        private List<MenuAccess> objMenuList { get; set; }

        private List<MenuAssignment> objAssignmenList { get; set; }

        /// <summary>
        /// Loads app access types through usp_BindAppAccessType, passing the caller's Action and
        /// AppAccessTypeID. Each row becomes a MenuAccess with only AppAccessTypeID and AppAccess
        /// filled, and the procedure's output code and message are passed through unchanged.
        /// </summary>
        public ResponseMenuAccess GetAppAccessType(MenuAccess menuAccess)
        {
            string responseCode;
            string responseMessage;
            ResponseMenuAccess responseMenuAccess = new ResponseMenuAccess();
            CommandExecutor commandExecutor;
            try
            {
                // A Hashtable with a ConnectionString entry must be stored under
                // Application["Setting"]. If HttpContext.Current is null, as outside a request, or
                // either cast fails, the exception reaches the catch block and the method returns
                // code "0" with that exception's message.
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                var connectionString = (string)Config["ConnectionString"];
                commandExecutor = new CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[]
                {
                "AppAccess"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, menuAccess.Action, ParameterDirection.Input);
                // The access type id goes out with DbType.String here, while the other procedures
                // in this class receive it as DbType.Int32 under @appAccessTypeID.
                spParameters.Add("@AppAccessTypeId", DbType.String, menuAccess.AppAccessTypeID, ParameterDirection.Input);
                // The output parameters are seeded with 0 and an empty string and are read back
                // only after ExecuteDataSet returns.
                spParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                // The code below reads the result by index 0, so the label given in tableNames
                // does not decide which table gets mapped.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindAppAccessType", dataSet, tableNames, spParameters);
                // Both output values are read as strings, so a numeric @rcode of 1 reaches the
                // caller as "1".
                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@rmessage"));
                List<MenuAccess> objMenuList = new List<MenuAccess>();
                // Rows are mapped only when the procedure produced exactly one result table. With
                // none or with several, the response still carries the procedure's code and
                // message, but with an empty list rather than null.
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    foreach (DataRow list in dataSet.Tables[0].Rows)
                    {
                        // No DBNull guard is applied here. A NULL AppAccessTypeID makes
                        // Convert.ToInt32 throw and sends the whole call to the catch block, while
                        // a NULL AppAccess becomes an empty string through Convert.ToString.
                        objMenuList.Add(new MenuAccess()
                        {
                            AppAccessTypeID = Convert.ToInt32(list["AppAccessTypeID"]),
                            AppAccess = Convert.ToString(list["AppAccess"])
                        });
                    }
                }
                return new ResponseMenuAccess
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objMenuList
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                // Any failure, whether in reading settings, running the procedure or converting a
                // column, is reported as code "0" with the exception's message and a null
                // responseObject. Callers therefore have to allow for null here, whereas the
                // success path always supplies a list, possibly empty.
                return new ResponseMenuAccess
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Returns the menus for one access type, school and category from usp_GetAssignMenu, each
        /// carrying the IsAssigned flag the procedure reports. Unlike GetAppAccessMenu, every
        /// column is guarded against DBNull, so a row with missing values still maps instead of
        /// aborting the call.
        /// </summary>
        public ResponseMenuAccess GetMenuAccess(MenuAccess menuAccess)
        {
            string responseCode;
            string responseMessage;
            ResponseMenuAccess responseMenuAccess = new ResponseMenuAccess();
            CommandExecutor commandExecutor;
            try
            {
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                var connectionString = (string)Config["ConnectionString"];
                commandExecutor = new CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[]
                {
                "AppAccess"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // These three Int32 filters match the ones GetMenuAccessV2 sends, and
                // GetAssignedMenus sends the same three plus @StaffId.
                spParameters.Add("@appAccessTypeID", DbType.Int32, menuAccess.AppAccessTypeID, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, menuAccess.SchoolId, ParameterDirection.Input);
                spParameters.Add("@CategoryId", DbType.Int32, menuAccess.CategoryId, ParameterDirection.Input);
                spParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_GetAssignMenu", dataSet, tableNames, spParameters);
                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@rmessage"));
                List<MenuAccess> objMenuList = new List<MenuAccess>();
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    foreach (DataRow list in dataSet.Tables[0].Rows)
                    {
                        // A NULL column falls back to 0 for numbers, an empty string for text and
                        // false for IsAssigned. For example, a row with MenuID 12 and IsAssigned
                        // NULL yields MenuID 12 and IsAssigned false. The && short-circuits, so
                        // Convert.ToBoolean is only called on non-null values.
                        objMenuList.Add(new MenuAccess()
                        {
                            MenuID = ((list["MenuID"] == DBNull.Value) ? 0 : Convert.ToInt32(list["MenuID"])),
                            AppAccessTypeID = ((list["AppAccessTypeID"] == DBNull.Value) ? 0 : Convert.ToInt32(list["AppAccessTypeID"])),
                            URL = ((list["URL"] == DBNull.Value) ? "" : Convert.ToString(list["URL"])),
                            Priority = ((list["Priority"] == DBNull.Value) ? 0 : Convert.ToInt32(list["Priority"])),
                            AppAccess = ((list["AppAccess"] == DBNull.Value) ? "" : Convert.ToString(list["AppAccess"])),
                            MenuName = ((list["MenuName"] == DBNull.Value) ? "" : Convert.ToString(list["MenuName"])),
                            IsAssigned = (list["IsAssigned"] != DBNull.Value && Convert.ToBoolean(list["IsAssigned"])),
                        });
                    }
                }
                return new ResponseMenuAccess
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objMenuList
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                return new ResponseMenuAccess
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Fetches the assigned menus for a staff member through GetAssignedMenuForNotification
        /// and, unlike the other readers, also sets RecordCount. An empty table, a null DataSet and
        /// an exception all produce the same response: count 0, code "0", message "Record not
        /// exists" and a null list.
        /// </summary>
        public ResponseMenuAccess GetAssignedMenus(MenuAccess objmenu)
        {
            ResponseMenuAccess responseMenuBottomMenu = new ResponseMenuAccess();
            try
            {
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                String connectionString = (String)Config["ConnectionString"];
                CommandExecutor oCommand = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "AppAccess" };
                SpParameters prmList = new SpParameters(RdbmsType.SqlServer);
                prmList.Add("@appAccessTypeID", DbType.Int32, objmenu.AppAccessTypeID, ParameterDirection.Input);
                prmList.Add("@SchoolId", DbType.Int32, objmenu.SchoolId, ParameterDirection.Input);
                prmList.Add("@CategoryId", DbType.Int32, objmenu.CategoryId, ParameterDirection.Input);
                // StaffID is sent as DbType.String, unlike the three Int32 filters above it.
                prmList.Add("@StaffId", DbType.String, objmenu.StaffID, ParameterDirection.Input);
                prmList.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                prmList.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                oCommand.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAssignedMenuForNotification]", ds, tableNames, prmList);
                var responseCode = Convert.ToString(prmList.GetOutputParamValue("@rcode"));
                var responseMessage = Convert.ToString(prmList.GetOutputParamValue("@rmessage"));
                List<MenuAccess> objMenuList = new List<MenuAccess>();
                // Tables[0] is read without checking Tables.Count. If the procedure returns no
                // result set, the index throws and the catch block answers with the "Record not
                // exists" response, so no exception text reaches the caller.
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Priority is filled from the NotificationStatus column rather than a
                            // Priority column, so for this method the Priority property holds the
                            // notification status, and a NULL status gives 0. The other columns
                            // follow the same DBNull fallbacks as GetMenuAccess.
                            objMenuList.Add(new MenuAccess()
                            {
                                MenuID = ((item["MenuID"] == DBNull.Value) ? 0 : Convert.ToInt32(item["MenuID"])),
                                AppAccessTypeID = ((item["AppAccessTypeID"] == DBNull.Value) ? 0 : Convert.ToInt32(item["AppAccessTypeID"])),
                                URL = ((item["URL"] == DBNull.Value) ? "" : Convert.ToString(item["URL"])),
                                Priority = ((item["NotificationStatus"] == DBNull.Value) ? 0 : Convert.ToInt32(item["NotificationStatus"])),
                                AppAccess = ((item["AppAccess"] == DBNull.Value) ? "" : Convert.ToString(item["AppAccess"])),
                                MenuName = ((item["MenuName"] == DBNull.Value) ? "" : Convert.ToString(item["MenuName"])),
                                IsAssigned = (item["IsAssigned"] != DBNull.Value && Convert.ToBoolean(item["IsAssigned"])),
                            });
                        }
                        // RecordCount equals the number of rows mapped: a table of three rows
                        // gives RecordCount 3 and a three-item list, alongside the procedure's own
                        // code and message.
                        responseMenuBottomMenu.RecordCount = ds.Tables[0].Rows.Count;
                        responseMenuBottomMenu.responseMessage = responseMessage;
                        responseMenuBottomMenu.responseCode = responseCode;
                        responseMenuBottomMenu.responseObject = objMenuList;
                    }
                    else
                    {
                        // An empty result table counts as no data even when the procedure reported
                        // success. The procedure's code and message are replaced here by "0" and
                        // "Record not exists".
                        responseMenuBottomMenu.RecordCount = 0;
                        responseMenuBottomMenu.responseMessage = "Record not exists";
                        responseMenuBottomMenu.responseCode = "0";
                        responseMenuBottomMenu.responseObject = null;
                    }
                }
                else
                {
                    responseMenuBottomMenu.RecordCount = 0;
                    responseMenuBottomMenu.responseMessage = "Record not exists";
                    responseMenuBottomMenu.responseCode = "0";
                    responseMenuBottomMenu.responseObject = null;
                }
                return responseMenuBottomMenu;
            }
            catch (Exception)
            {
                StackTrace oST = new StackTrace();
                // The exception itself is not kept. A bad connection string or a missing column
                // therefore looks the same to the caller as an empty result.
                responseMenuBottomMenu.RecordCount = 0;
                responseMenuBottomMenu.responseMessage = "Record not exists";
                responseMenuBottomMenu.responseCode = "0";
                responseMenuBottomMenu.responseObject = null;
                return responseMenuBottomMenu;
            }
        }

        /// <summary>
        /// Saves the menu selection for an access type, school and category through usp_AssignMenu.
        /// Whatever rows the procedure sends back are returned as MenuAssignment objects, together
        /// with its output code and message.
        /// </summary>
        public ResponseMenuAssignment AssignMenu(MenuAssignment menuAssignment)
        {
            string responseCode;
            string responseMessage;
            ResponseMenuAssignment responseMenuAssignment = new ResponseMenuAssignment();
            CommandExecutor commandExecutor;
            try
            {
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                var connectionString = (string)Config["ConnectionString"];
                commandExecutor = new CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[]
                {
                "AppAccess"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@appAccessTypeID", DbType.Int32, menuAssignment.AppAccessTypeID, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, menuAssignment.SchoolId, ParameterDirection.Input);
                spParameters.Add("@CategoryId", DbType.Int32, menuAssignment.CategoryId, ParameterDirection.Input);
                // All selected menu ids travel in the single string MenuIDs, so its format is
                // whatever usp_AssignMenu parses; this code neither splits nor checks it.
                spParameters.Add("@menuid", DbType.String, menuAssignment.MenuIDs, ParameterDirection.Input);
                // CreatedBy is passed as DbType.Int64 under the parameter name @loggedinuser.
                spParameters.Add("@loggedinuser", DbType.Int64, menuAssignment.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_AssignMenu", dataSet, tableNames, spParameters);
                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@rmessage"));
                List<MenuAssignment> objAssignmenList = new List<MenuAssignment>();
                // As in the readers, rows are mapped only for exactly one result table. If the
                // procedure returns no table, the caller still gets its code and message with an
                // empty list.
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    foreach (DataRow list in dataSet.Tables[0].Rows)
                    {
                        // These conversions have no DBNull guard. A NULL MenuAccessID,
                        // AppAccessTypeID or Priority throws and the catch returns code "0", even
                        // though ExecuteDataSet has already completed by that point.
                        objAssignmenList.Add(new MenuAssignment()
                        {
                            MenuAccessID = Convert.ToInt32(list["MenuAccessID"]),
                            AppAccessTypeID = Convert.ToInt32(list["AppAccessTypeID"]),
                            MenuIDs = Convert.ToString(list["MenuIDs"]),
                            Priority = Convert.ToInt32(list["Priority"])
                        });
                    }
                }
                return new ResponseMenuAssignment
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objAssignmenList
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                return new ResponseMenuAssignment
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Works like AssignMenu but calls usp_AssignTopMenus and also sends TopMenuIDs, so the
        /// menu ids and top-menu ids go to the procedure in one call. Rows come back as
        /// MenuAssignment objects under the same mapping rules.
        /// </summary>
        public ResponseMenuAssignment AssignMenuAndTopMenuList(MenuAssignment menuAssignment)
        {
            string responseCode;
            string responseMessage;
            ResponseMenuAssignment responseMenuAssignment = new ResponseMenuAssignment();
            CommandExecutor commandExecutor;
            try
            {
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                var connectionString = (string)Config["ConnectionString"];
                commandExecutor = new CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[]
                {
                "AppAccess"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@appAccessTypeID", DbType.Int32, menuAssignment.AppAccessTypeID, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, menuAssignment.SchoolId, ParameterDirection.Input);
                spParameters.Add("@CategoryId", DbType.Int32, menuAssignment.CategoryId, ParameterDirection.Input);
                spParameters.Add("@menuid", DbType.String, menuAssignment.MenuIDs, ParameterDirection.Input);
                // TopMenuIDs travels as one string, like MenuIDs, so its format is left to the
                // procedure.
                spParameters.Add("@topmenuid", DbType.String, menuAssignment.TopMenuIDs, ParameterDirection.Input);
                spParameters.Add("@loggedinuser", DbType.Int64, menuAssignment.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_AssignTopMenus", dataSet, tableNames, spParameters);
                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@rmessage"));
                List<MenuAssignment> objAssignmenList = new List<MenuAssignment>();
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    foreach (DataRow list in dataSet.Tables[0].Rows)
                    {
                        // The mapping matches AssignMenu, so a NULL in any converted numeric
                        // column sends the call to the catch block.
                        objAssignmenList.Add(new MenuAssignment()
                        {
                            MenuAccessID = Convert.ToInt32(list["MenuAccessID"]),
                            AppAccessTypeID = Convert.ToInt32(list["AppAccessTypeID"]),
                            MenuIDs = Convert.ToString(list["MenuIDs"]),
                            Priority = Convert.ToInt32(list["Priority"])
                        });
                    }
                }
                return new ResponseMenuAssignment
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objAssignmenList
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                return new ResponseMenuAssignment
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Returns the same filtered menu list as GetMenuAccess, but from usp_GetAssignMenu2, and
        /// adds IsTopMenu to each item so callers can tell top menus from the rest.
        /// </summary>
        public ResponseMenuAccess GetMenuAccessV2(MenuAccess menuAccess)
        {
            string responseCode;
            string responseMessage;
            ResponseMenuAccess responseMenuAccess = new ResponseMenuAccess();
            CommandExecutor commandExecutor;
            try
            {
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                var connectionString = (string)Config["ConnectionString"];
                commandExecutor = new CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[]
                {
                "AppAccess"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@appAccessTypeID", DbType.Int32, menuAccess.AppAccessTypeID, ParameterDirection.Input);
                spParameters.Add("@SchoolId", DbType.Int32, menuAccess.SchoolId, ParameterDirection.Input);
                spParameters.Add("@CategoryId", DbType.Int32, menuAccess.CategoryId, ParameterDirection.Input);
                spParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[usp_GetAssignMenu2]", dataSet, tableNames, spParameters);
                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@rmessage"));
                List<MenuAccess> objMenuList = new List<MenuAccess>();
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    foreach (DataRow list in dataSet.Tables[0].Rows)
                    {
                        // IsTopMenu follows the IsAssigned rule: a NULL or false value gives
                        // false, and Convert.ToBoolean runs only on non-null values.
                        objMenuList.Add(new MenuAccess()
                        {
                            MenuID = ((list["MenuID"] == DBNull.Value) ? 0 : Convert.ToInt32(list["MenuID"])),
                            AppAccessTypeID = ((list["AppAccessTypeID"] == DBNull.Value) ? 0 : Convert.ToInt32(list["AppAccessTypeID"])),
                            URL = ((list["URL"] == DBNull.Value) ? "" : Convert.ToString(list["URL"])),
                            Priority = ((list["Priority"] == DBNull.Value) ? 0 : Convert.ToInt32(list["Priority"])),
                            AppAccess = ((list["AppAccess"] == DBNull.Value) ? "" : Convert.ToString(list["AppAccess"])),
                            MenuName = ((list["MenuName"] == DBNull.Value) ? "" : Convert.ToString(list["MenuName"])),
                            IsAssigned = (list["IsAssigned"] != DBNull.Value && Convert.ToBoolean(list["IsAssigned"])),
                            IsTopMenu = (list["IsTopMenu"] != DBNull.Value && Convert.ToBoolean(list["IsTopMenu"]))
                    });
                    }
                }
                return new ResponseMenuAccess
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objMenuList
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                return new ResponseMenuAccess
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// For Assign access
        /// </summary>
        public ResponseMenuAccess GetAppAccessMenu(MenuAccess menuAccess)
        {
            // Lists the menus for one access type through usp_GetAppAccessMenu, including IsActive
            // and IsAssigned. It sends only the access type id, with no school or category filter.
            string responseCode;
            string responseMessage;
            ResponseMenuAccess responseMenuAccess = new ResponseMenuAccess();
            CommandExecutor commandExecutor;
            try
            {
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                var connectionString = (string)Config["ConnectionString"];
                commandExecutor = new CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[]
                {
                "AppAccess"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@appAccessTypeID", DbType.Int32, menuAccess.AppAccessTypeID, ParameterDirection.Input);
                spParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_GetAppAccessMenu", dataSet, tableNames, spParameters);
                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@rmessage"));
                List<MenuAccess> objMenuList = new List<MenuAccess>();
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    foreach (DataRow list in dataSet.Tables[0].Rows)
                    {
                        // No column here is guarded against DBNull. Convert.ToInt32 and
                        // Convert.ToBoolean throw on NULL and send the call to the catch block
                        // with code "0", while Convert.ToString turns a NULL URL, AppAccess or
                        // MenuName into an empty string. IsActive is read twice: once as a bool
                        // and once as text, so a boolean true gives ActiveStatus "True".
                        objMenuList.Add(new MenuAccess()
                        {
                            MenuID = Convert.ToInt32(list["MenuID"]),
                            AppAccessTypeID = Convert.ToInt32(list["AppAccessTypeID"]),
                            URL = Convert.ToString(list["URL"]),
                            Priority = Convert.ToInt32(list["Priority"]),
                            AppAccess = Convert.ToString(list["AppAccess"]),
                            MenuName = Convert.ToString(list["MenuName"]),
                            IsActive = Convert.ToBoolean(list["IsActive"]),
                            ActiveStatus= Convert.ToString(list["IsActive"]),
                            IsAssigned = Convert.ToBoolean(list["IsAssigned"])
                        });
                    }
                }
                return new ResponseMenuAccess
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objMenuList
                };
            }
            catch (Exception ex)
            {
                new StackTrace();
                return new ResponseMenuAccess
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// For Assign Access
        /// </summary>
        public String GetAppAccessTypeTest(MenuAccess menuAccess)
        {
            // Runs the same procedure with the same inputs as GetAppAccessType but returns the
            // result table serialized by Newtonsoft.Json instead of a response object. The caller
            // receives only that JSON text, with no code or message.
            string responseCode;
            string responseMessage;
            // json starts empty, so an empty string is returned both when the procedure yields
            // anything other than one table and when any step throws.
            string json = "";
            ResponseMenuAccess responseMenuAccess = new ResponseMenuAccess();
            CommandExecutor commandExecutor;
            try
            {
                Hashtable Config = (Hashtable)HttpContext.Current.Application["Setting"];
                var connectionString = (string)Config["ConnectionString"];
                commandExecutor = new CommandExecutor(connectionString, true);
                DataSet dataSet = new DataSet();
                string[] tableNames = new string[]
                {
                "AppAccess"
                };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, menuAccess.Action, ParameterDirection.Input);
                spParameters.Add("@AppAccessTypeId", DbType.String, menuAccess.AppAccessTypeID, ParameterDirection.Input);
                spParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindAppAccessType", dataSet, tableNames, spParameters);
                responseCode = Convert.ToString(spParameters.GetOutputParamValue("@rcode"));
                responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@rmessage"));
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    // JsonConvert writes a DataTable as a JSON array with one object per row and
                    // one property per column.
                    json = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet.Tables[0]);
                    }
                return json;
            }
            catch (Exception)
            {
                new StackTrace();
                // No exception detail is returned; the caller sees the same empty string as for a
                // missing table.
                return json;
            }
        }
    }
}
