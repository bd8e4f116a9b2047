/*
 * Wraps the SuperAdmin.SaveUpdateGetAppAccessType stored procedure to save, update and list app
 * access types, each of which pairs an access name with a dashboard URL. A caller takes the shared
 * instance from _getInstance and passes a request whose Action picks which input values are sent.
 * It gets back a response holding the procedure's output code and message plus the rows of the
 * first result table. Every exception is caught and turned into code "0" with the exception text,
 * including a missing request context or a row that cannot be converted.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class AppAccessType
    {

        private static AppAccessType appAccessType;

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// The method below works only on locals, so callers share no per-call data through it.
        /// </summary>
        public static AppAccessType _getInstance
        {
            get
            {
                if (appAccessType == null)
                {
                    appAccessType = new AppAccessType();
                }
                return appAccessType;
            }
        }

        /// <summary>
        /// Not filled by SaveUpdateGetAppaccessType, which builds its own list on each call; read
        /// the returned response instead.
        /// </summary>
        public List<AppAccessTypeList> objAppAccessTypeList { get; set; }
        /// <summary>
        /// Sends the request's Action, compared in lower case, to the procedure and maps the first
        /// result table into the response. For "save" and "update" only the last entry of
        /// appAccessTypeList is used. An empty list sends "" for the text fields and, on update, id
        /// 0. A null list or a null Action throws and ends in the catch.
        /// </summary>
        public ResponseAppAccessTypeBO SaveUpdateGetAppaccessType(AppAccessTypeBO objAppAccessTypeBO)
        {
            ResponseAppAccessTypeBO objResponseCombo = new ResponseAppAccessTypeBO();
            try
            {
                DataSet objDataSet = new DataSet();
                Hashtable objHashtable = new Hashtable();
                // The connection string comes from the application-wide "Setting" hashtable, so
                // this needs a live HttpContext. Without one, HttpContext.Current is null and the
                // call falls into the catch.
                string connectionstring = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();
                CommandExecutor commandExecuter = new CommandExecutor(connectionstring, true);

                DataSet ds = new DataSet();
                string[] objStrings =
                   {
                 "Student Master"                     
                };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@Action", DbType.String, objAppAccessTypeBO.Action, ParameterDirection.Input);
                string AppAccess = "";
                string DashboardURL = "";
                int AppAccessTypeId = 0;
                // An Action other than save, update or get adds no id, access or URL parameters,
                // yet the procedure still runs with only @Action and the two outputs.
                if (objAppAccessTypeBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so a list of three entries sends only the
                    // third entry's values.
                    foreach (var list in objAppAccessTypeBO.appAccessTypeList)
                    {
                        AppAccess = list.AppAccess;
                        DashboardURL = list.DashboardURL;
                    }
                    // Save sends a null id; only update takes an id from the request.
                    parameters.Add("@AppAccessTypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppAccess", DbType.String, AppAccess, ParameterDirection.Input);
                    parameters.Add("@DashboardURL", DbType.String, DashboardURL, ParameterDirection.Input);
                }
                else if (objAppAccessTypeBO.Action.ToLower() == "update")
                {
                    foreach (var list in objAppAccessTypeBO.appAccessTypeList)
                    {
                        AppAccessTypeId = list.AppAccessTypeId;
                        AppAccess = list.AppAccess;
                        DashboardURL = list.DashboardURL;
                    }
                    parameters.Add("@AppAccessTypeId", DbType.Int32, AppAccessTypeId, ParameterDirection.Input);
                    parameters.Add("@AppAccess", DbType.String, AppAccess, ParameterDirection.Input);
                    parameters.Add("@DashboardURL", DbType.String, DashboardURL, ParameterDirection.Input);
                }
                else if (objAppAccessTypeBO.Action.ToLower() == "get")
                {
                    // Get reads nothing from the list and sends null for all three inputs.
                    parameters.Add("@AppAccessTypeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@AppAccess", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@DashboardURL", DbType.String, DBNull.Value, ParameterDirection.Input);
                }               
                // The output parameters must be registered before the call, and their values are
                // read back from this same SpParameters object once the call returns.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.SaveUpdateGetAppAccessType", ds, objStrings, parameters);
                var code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                var message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<AppAccessTypeList> objAppAccessTypeList = new List<AppAccessTypeList>();

                if (ds != null)
                {
                    // Tables[0] throws if the data set holds no table, which lands in the catch.
                    // With zero rows the procedure's own code and message are dropped. A save that
                    // returns no rows is therefore reported as code "0" with the fixed message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach(DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a DBNull column into "". Convert.ToInt32 on a
                            // DBNull AppAccessTypeId throws instead, which discards the whole
                            // result.
                            objAppAccessTypeList.Add(new AppAccessTypeList
                            {
                                AppAccess = Convert.ToString(dr["AppAccess"]),
                                AppAccessTypeId = Convert.ToInt32(dr["AppAccessTypeId"]),
                                DashboardURL = Convert.ToString(dr["DashboardURL"])
                            });
                        }
                        // The rows are wrapped in a single AppAccessTypeBO, so responseObject
                        // holds one element whose list carries every row, and RecordCount equals
                        // that list's length.
                        List<AppAccessTypeBO> objList = new List<AppAccessTypeBO>();
                        objList.Add(new AppAccessTypeBO
                        {
                            appAccessTypeList = objAppAccessTypeList
                        });
                        objResponseCombo.responseCode = code;
                        objResponseCombo.responseMessage = message;
                        objResponseCombo.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseCombo.responseObject = objList;
                    }
                    else
                    {
                        objResponseCombo.responseMessage = "Recorc not exist in database";
                        objResponseCombo.RecordCount = 0;
                        objResponseCombo.responseCode = "0";
                    }
                };
            }
            catch (Exception ex)
            {
                // Code "0" here is the same code used for an empty result, so only the message
                // tells a failure from "no rows".
                StackTrace st = new StackTrace();
                objResponseCombo.responseCode = "0";
                objResponseCombo.responseMessage = ex.Message;
            }
            return objResponseCombo;
        }
    }
}
