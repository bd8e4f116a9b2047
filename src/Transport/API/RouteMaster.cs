/*
 * Reads and writes transport route records through one stored procedure, and reads routes across
 * several branches through a second. Each public method builds a parameter set and runs the
 * procedure on the connection string held in the application-level Setting table. It then reads
 * the @Rcode and @Rmessage outputs and packs any rows into a ResponseRouteMasterBO. Callers reach
 * the methods through the lazily created shared instance. Exceptions inside either method come
 * back as responseCode "0" with the exception text, so callers must inspect the response rather
 * than catch.
 */
using BusinessLayer.Transport.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Transport.API
{
    public class RouteMaster
    {
        #region Store Procedure Declarations
        /// <summary>
        /// Sole entry of the table-name array that both methods pass to ExecuteDataSet.
        /// </summary>
        private const string _content = "Transport Master";
        #endregion

        #region Declarations

        private static RouteMaster objectRouteMaster;
        /// <summary>
        /// Creates the instance on first read and returns that same object afterwards; the methods
        /// keep their working data in locals, each call building its own data set and parameters.
        /// </summary>
        public static RouteMaster _getInstance
        {
            get
            {
                if (objectRouteMaster == null)
                {
                    objectRouteMaster = new RouteMaster();
                }
                return objectRouteMaster;
            }
        }

        public List<RouteMasterList> objRouteMasterList
        {
            get;
            set;
        }
        #endregion

        #region Methods
        public ResponseRouteMasterBO SaveUpdateGetRouteMaster(RouteMasterBO objRouteMasterBO)
        {
            ResponseRouteMasterBO objResponseBO = new ResponseRouteMasterBO();
            try
            {
                CommandExecutor objCommandExecutor;
                DataSet dataSet = new DataSet();
                Hashtable responseHashtable = new Hashtable();

                string RouteName = "";
                string spName = "Transport.SaveUpdateGetRouteMaster";
                // Defaults sent when routeMasterList has no entries: IsActive "0", Id and BranchId
                // 0, RouteName empty, FeeAmount 0.
                string IsActive = "0";

                int Id = 0, BranchId = 0;
                double FeeAmount = 0;


                // Needs an ASP.NET request whose Application["Setting"] holds a Hashtable; without
                // one the lookup or cast throws and the catch turns it into a code "0" response.
                objCommandExecutor = new CommandExecutor(System.Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] Tables = { _content };
                SpParameters objSpParam = new SpParameters(dal.RdbmsType.SqlServer);

                objSpParam.Add("@Action", DbType.String, objRouteMasterBO.Action, ParameterDirection.Input);

                // A null Action throws here on ToLower and ends in the catch block.
                if (objRouteMasterBO.Action.ToLower() == "get" || objRouteMasterBO.Action.ToLower() == "getactiveroute")
                {
                    // Each entry overwrites the locals, so with several entries the last one
                    // decides: entries with Branchid 3 then 5 send @BranchId 5. A null
                    // routeMasterList throws and is reported through the catch.
                    foreach (RouteMasterList objList in objRouteMasterBO.routeMasterList)
                    {
                        BranchId = objList.Branchid;

                        if (objRouteMasterBO.Action.ToLower() == "getactiveroute")
                        {
                            IsActive = objList.IsActive;
                        }
                    }
                    // Reads send null for every filter except BranchId and, for getactiveroute
                    // only, IsActive.
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    if (objRouteMasterBO.Action.ToLower() == "getactiveroute")
                    {
                        objSpParam.Add("@IsActive", DbType.String, IsActive, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    objSpParam.Add("@RouteName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@FeeAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objRouteMasterBO.Action.ToLower() == "update")
                {
                    // Update takes Id from the entry so the procedure knows which row to change;
                    // save, below, sends @Id as null instead.
                    foreach (RouteMasterList objList in objRouteMasterBO.routeMasterList)
                    {
                        Id = objList.Id;
                        BranchId = objList.Branchid;
                        RouteName = objList.RouteName;
                        IsActive = objList.IsActive;
                        FeeAmount = objList.FeeAmount;
                    }
                    objSpParam.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParam.Add("@RouteName", DbType.String, RouteName, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.String, objRouteMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParam.Add("@FeeAmount", DbType.String, FeeAmount, ParameterDirection.Input);
                    objSpParam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, IsActive, ParameterDirection.Input);
                }
                else if (objRouteMasterBO.Action.ToLower() == "save")
                {
                    foreach (RouteMasterList objList in objRouteMasterBO.routeMasterList)
                    {
                        BranchId = objList.Branchid;
                        RouteName = objList.RouteName;
                        IsActive = objList.IsActive;
                        FeeAmount = objList.FeeAmount;
                    }
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParam.Add("@RouteName", DbType.String, RouteName, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.String, objRouteMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParam.Add("@FeeAmount", DbType.String, FeeAmount, ParameterDirection.Input);
                    objSpParam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, IsActive, ParameterDirection.Input);
                }
                else if (objRouteMasterBO.Action.ToLower() == "changestatus")
                {
                    // A status change needs only Id, BranchId and the new IsActive; RouteName and
                    // FeeAmount go as null.
                    foreach (RouteMasterList objList in objRouteMasterBO.routeMasterList)
                    {
                        Id = objList.Id;
                        BranchId = objList.Branchid;
                        IsActive = objList.IsActive;
                    }
                    objSpParam.Add("@Id", DbType.Int32, Id, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParam.Add("@RouteName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.String, objRouteMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParam.Add("@FeeAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.Int32, IsActive, ParameterDirection.Input);
                }
                // Added after every branch so that each action, an unrecognised one included, gets
                // a code and message back.
                objSpParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dataSet, Tables, objSpParam);
                List<RouteMasterList> objRouteMasterList = new List<RouteMasterList>();

                // Output values are only populated once ExecuteDataSet has returned, so these
                // reads must follow the call.
                string code = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                if (objRouteMasterBO.Action.ToLower() == "get" || objRouteMasterBO.Action.ToLower() == "getactiveroute")
                {
                    if (dataSet != null)
                    {
                        // Reading Tables[0] assumes at least one result set came back; if none
                        // did, the index throws and the catch reports it.
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                            {
                                // Maps each row by column name; a missing column, or DBNull in Id,
                                // SessionId, Branchid or FeeAmount, makes the conversion throw and
                                // abandons the whole read. DBNull in a string column becomes an
                                // empty string.
                                objRouteMasterList.Add(new RouteMasterList()
                                {
                                    Id = Convert.ToInt32(dataRow["Id"]),
                                    SessionId = Convert.ToInt32(dataRow["SessionId"]),
                                    Branchid = Convert.ToInt32(dataRow["Branchid"]),
                                    RouteName = Convert.ToString(dataRow["RouteName"]),
                                    BatchNo = Convert.ToString(dataRow["BatchNo"]),
                                    IsActive = Convert.ToString(dataRow["IsActive"]),
                                    BranchName = Convert.ToString(dataRow["BranchName"]),
                                    FeeAmount = Convert.ToDouble(dataRow["FeeAmount"])
                                });
                            }
                            // Wraps the rows in a single RouteMasterBO inside a one-element list,
                            // the shape responseObject holds; RecordCount is the row count of the
                            // first table.
                            List<RouteMasterBO> objResponse = new List<RouteMasterBO>();
                            objResponse.Add(new RouteMasterBO
                            {
                                routeMasterList = objRouteMasterList
                            });
                            objResponseBO.responseCode = code;
                            objResponseBO.RecordCount = dataSet.Tables[0].Rows.Count;
                            objResponseBO.responseObject = objResponse;
                            objResponseBO.responseMessage = message;
                        }
                        else
                        {
                            // An empty result replaces the procedure's code and message with code
                            // "0" and a fixed text, the same code the catch block uses.
                            objResponseBO.responseMessage = "No Record exist";
                            objResponseBO.RecordCount = 0;
                            objResponseBO.responseCode = "0";
                        }
                    }
                }
                else
                {
                    // Write actions return no rows, only the procedure's code and message.
                    objResponseBO.responseCode = code;
                    objResponseBO.responseMessage = message;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try, whether from settings lookup, execution or row
                // mapping, becomes code "0", RecordCount 0 and the exception text.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }
            return objResponseBO;
        }

        /// <summary>
        /// Reads routes for the branches in MultiBranchId, which goes to the procedure as one
        /// string value. The rows come back as a JSON string in JsonData rather than as typed
        /// RouteMasterList entries.
        /// </summary>
        public ResponseRouteMasterBO GetRouteByMultipleBranch(RouteMasterBO objRouteMasterBO)
        {
            ResponseRouteMasterBO objResponseBO = new ResponseRouteMasterBO();
            try
            {
                CommandExecutor objCommandExecutor;
                DataSet dataSet = new DataSet();
                Hashtable responseHashtable = new Hashtable();

                string spName = "Transport.GetRouteByMultipleBranch";
                objCommandExecutor = new CommandExecutor(System.Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] Tables = { _content };
                SpParameters objSpParam = new SpParameters(dal.RdbmsType.SqlServer);

                objSpParam.Add("@BranchId", DbType.String, objRouteMasterBO.MultiBranchId, ParameterDirection.Input);

                objSpParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dataSet, Tables, objSpParam);
                List<RouteMasterList> objRouteMasterList = new List<RouteMasterList>();

                string code = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes the table as a JSON array with one object per row keyed
                        // by column name, so the shape follows whatever columns the procedure
                        // returns.
                        var jsonData = JsonConvert.SerializeObject(dataSet.Tables[0]);

                        List<RouteMasterBO> objResponse = new List<RouteMasterBO>();
                        objResponse.Add(new RouteMasterBO
                        {
                            JsonData = jsonData
                        });
                        objResponseBO.responseCode = code;
                        objResponseBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseBO.responseObject = objResponse;
                       objResponseBO.responseMessage = message;     }
                    else
                    {
                        // Same empty-result rule as SaveUpdateGetRouteMaster: code "0",
                        // RecordCount 0 and a fixed message.
                        objResponseBO.responseMessage = "No Record exist";
                        objResponseBO.RecordCount = 0;
                        objResponseBO.responseCode = "0";
                    }
                }
                else
                {
                    objResponseBO.responseCode = code;
                    objResponseBO.responseMessage = message;
                }

            }
            catch (Exception ex)
            {
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }
            return objResponseBO;
        }
        #endregion
    }
}
