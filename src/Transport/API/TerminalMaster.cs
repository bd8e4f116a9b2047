/*
 * Reads and writes terminal records through one stored procedure chosen by an Action string, and
 * fetches terminal names for a transport relation as raw JSON. SaveUpdateGetTerminalMaster
 * lowercases Action and copies fields out of terminalMasterList. It then binds a parameter set
 * specific to get, update, save or changestatus and runs Transport.SaveUpdateGetTerminalBackup.
 * Any returned rows are mapped back into BO.TerminalMasterList. GetTerminalNameTRSrelationWise
 * runs its own procedure and serializes the first table with Json.NET instead of mapping columns.
 * Both methods read the connection string from application state and turn empty results and
 * exceptions into code "0" responses.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class TerminalMaster
    {
        #region Object Declaration
        /// <summary>
        /// Backing field for the shared instance; each method works only on locals and its
        /// argument.
        /// </summary>
        private static TerminalMaster objectTerminalMaster;
        /// <summary>
        /// Creates the instance on the first read and returns that same object afterwards.
        /// </summary>
        public static TerminalMaster _getInstance
        {
            get
            {
                if (objectTerminalMaster == null)
                {
                    objectTerminalMaster = new TerminalMaster();
                }
                return objectTerminalMaster;
            }
        }
        #endregion

        #region Get Save Update Terminal Master
        public List<BO.TerminalMasterList> objTerminalMasterList { get; set; }
        public BO.ResponseTerminalMasterBO SaveUpdateGetTerminalMaster(BO.TerminalMasterBO objTerminalMasterBO)
        {
            BO.ResponseTerminalMasterBO objResTerminalMasterBO = new BO.ResponseTerminalMasterBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htOut = new Hashtable();
                dal.CommandExecutor objCommandExecutor = new dal.CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tname = new string[] { "Transport Master" };
                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // Defaults that apply when terminalMasterList is empty: BranchId 0, TerminalId 0
                // and IsActive "", which the status checks below turn into 0.
                string TerminalName = "";
                string IsActive = "";
                int TerminalId = 0;
                int BranchId = 0;
                Double FeeAmount = 0;
                string PickTime = "";
                string DropTime = "";
                string Latitude = "";
                string LongLatitude = "";
                // Bound before the branch choice, so every call sends @Action, including one with
                // an unrecognised action.
                objSpParameters.Add("@Action", System.Data.DbType.String, objTerminalMasterBO.Action, System.Data.ParameterDirection.Input);

                if ((objTerminalMasterBO.Action.ToLower() == "get") || (objTerminalMasterBO.Action.ToLower() == "getactiveterminal"))
                {
                    // Only Branchid is taken from the items; with several items the last one wins,
                    // and with none BranchId stays 0.
                    foreach (var item in objTerminalMasterBO.terminalMasterList)
                    {
                        BranchId = item.Branchid;
                    }

                    // Get and getactiveterminal send DBNull for every input except @BranchId and
                    // bind no @PickTime, @DropTime, @Latitude or @LongLatitude.
                    objSpParameters.Add("@Id", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@TerminalName", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@FeeAmount", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else if (objTerminalMasterBO.Action.ToLower() == "update")
                {
                    // Each iteration overwrites the same locals, so only the last item in
                    // terminalMasterList is written and earlier items have no effect.
                    foreach (var item in objTerminalMasterBO.terminalMasterList)
                    {
                        TerminalId = item.Id;
                        BranchId = item.Branchid;
                        TerminalName = item.TerminalName;
                        FeeAmount = item.FeeAmount;
                        IsActive = item.IsActive;
                        PickTime = item.PickTime;
                        DropTime = item.DropTime;
                        LongLatitude = item.LongLatitude;
                        Latitude = item.Latitude;
                    }
                    // Update passes the item's Id as @Id, while save sends DBNull for it.
                    objSpParameters.Add("@Id", System.Data.DbType.Int32, TerminalId, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@TerminalName", System.Data.DbType.String, TerminalName, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@LongLatitude", System.Data.DbType.String, LongLatitude, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@Latitude", System.Data.DbType.String, Latitude, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.String, objTerminalMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@FeeAmount", System.Data.DbType.String, FeeAmount, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@PickTime", System.Data.DbType.String, PickTime, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@DropTime", System.Data.DbType.String, DropTime, System.Data.ParameterDirection.Input);
                    // The IP address is taken at call time from
                    // CommonClass.CommonMethods.GetIPAddress rather than from the business object.
                    objSpParameters.Add("@IpAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                    // Status text becomes a number: "Active" or "ACTIVE" lowers to "active" and
                    // sends 1, while "Inactive", "" or any other text sends 0; a null IsActive on
                    // the item makes ToLower throw.
                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 1, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input);
                    }
                }
                else if (objTerminalMasterBO.Action.ToLower() == "save")
                {
                    // Reads the same fields as update, again keeping only the last item; item.Id
                    // is copied but not sent, because @Id is bound as DBNull below.
                    foreach (var item in objTerminalMasterBO.terminalMasterList)
                    {
                        TerminalId = item.Id;
                        BranchId = item.Branchid;
                        TerminalName = item.TerminalName;
                        FeeAmount = item.FeeAmount;
                        IsActive = item.IsActive;
                        PickTime = item.PickTime;
                        DropTime = item.DropTime;
                        LongLatitude = item.LongLatitude;
                        Latitude = item.Latitude;

                    }
                    objSpParameters.Add("@Id", System.Data.DbType.Int32, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@PickTime", System.Data.DbType.String, PickTime, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@DropTime", System.Data.DbType.String, DropTime, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@LongLatitude", System.Data.DbType.String, LongLatitude, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@Latitude", System.Data.DbType.String, Latitude, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@TerminalName", System.Data.DbType.String, TerminalName, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.String, objTerminalMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@FeeAmount", System.Data.DbType.String, FeeAmount, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 1, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input);
                    }
                }
                else if (objTerminalMasterBO.Action.ToLower() == "changestatus")
                {
                    // changestatus uses only Id, Branchid and IsActive; name and fee go in as
                    // DBNull, and no pick, drop or coordinate parameters are bound.
                    foreach (var item in objTerminalMasterBO.terminalMasterList)
                    {
                        TerminalId = item.Id;
                        BranchId = item.Branchid;
                        IsActive = item.IsActive;

                    }
                    objSpParameters.Add("@Id", System.Data.DbType.Int32, TerminalId, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, BranchId, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@TerminalName", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.String, objTerminalMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@FeeAmount", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", System.Data.DbType.String, CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                    if (IsActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 1, System.Data.ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", System.Data.DbType.Int32, 0, System.Data.ParameterDirection.Input);
                    }
                }

                // Added after the branch-specific inputs, so every action, including an unmatched
                // one, gets @Rmessage and @Rcode.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // All actions run the same procedure, and any rows it returns are mapped below
                // whether the action was a read or a write.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.SaveUpdateGetTerminalBackup", ds, tname, objSpParameters);

                List<BO.TerminalMasterList> objTerminalMasterList = new List<BO.TerminalMasterList>();
                // The procedure's code and message reach the response only on the row path below.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // If a save, update or changestatus call returns no rows, the response still
                    // reads "No Record exist" with code "0", because @Rcode and @Rmessage are
                    // copied only when rows exist.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Id, Branchid and FeeAmount are converted to numbers, so a NULL in
                            // any of them throws and the call returns the error response; the
                            // other columns become empty strings when NULL, and IsActive is read
                            // back as text whatever its column type.
                            objTerminalMasterList.Add(new BO.TerminalMasterList
                            {

                                Id = Convert.ToInt32(item["Id"]),
                                Branchid = Convert.ToInt32(item["Branchid"]),
                                TerminalName = Convert.ToString(item["TerminalName"]),
                                IsActive = Convert.ToString(item["IsActive"]),
                                BranchName = Convert.ToString(item["BranchName"]),
                                FeeAmount = Convert.ToDouble(item["FeeAmount"]),
                                PickTime = Convert.ToString(item["PickTime"]),
                                DropTime = Convert.ToString(item["DropTime"]),
                                Latitude = Convert.ToString(item["Latitude"]),
                                LongLatitude = Convert.ToString(item["LongLatitude"]),
                            });
                        }
                        // All terminals sit in one TerminalMasterBO inside a one-element list, and
                        // RecordCount equals the row count, e.g. 4 rows give RecordCount 4.
                        List<BO.TerminalMasterBO> objterminalMasterbo = new List<BO.TerminalMasterBO>();
                        objterminalMasterbo.Add(new BO.TerminalMasterBO { terminalMasterList = objTerminalMasterList });
                        objResTerminalMasterBO.responseCode = responseCode;
                        objResTerminalMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResTerminalMasterBO.responseObject = objterminalMasterbo;
                        objResTerminalMasterBO.responseMessage = responseMessage;
                    }

                    else
                    {
                        objResTerminalMasterBO.responseMessage = "No Record exist";
                        objResTerminalMasterBO.RecordCount = 0;
                        objResTerminalMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from parameter building, the database or row conversion,
                // ends as code "0" with its message rather than being rethrown.
                objResTerminalMasterBO.responseCode = "0";
                objResTerminalMasterBO.RecordCount = 0;
                objResTerminalMasterBO.responseMessage = ex.Message;
            }
            return objResTerminalMasterBO;
        }
        #endregion

        #region Get TerminalName with Round And Shift wise
        /// <summary>
        /// Returns the terminals for one branch and transport relation as a JSON string rather than
        /// typed objects. The procedure's columns pass through unchanged, so adding a column needs
        /// no mapping change here.
        /// </summary>
        public BO.ResponseTerminalMasterBO GetTerminalNameTRSrelationWise(BO.TerminalMasterBO objTerminalMasterBO)
        {
            // Stays empty unless rows come back; it is filled and returned only on that path.
            string dtaString = string.Empty;
            BO.ResponseTerminalMasterBO objResTerminalMasterBO = new BO.ResponseTerminalMasterBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htOut = new Hashtable();
                dal.CommandExecutor objCommandExecutor = new dal.CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tname = new string[] { "Transport Master" };
                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // BranchId and TrasportRelationId are both bound as Int32, and no other inputs are
                // sent.
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objTerminalMasterBO.BranchId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@TrasportRelationId", System.Data.DbType.Int32, objTerminalMasterBO.TrasportRelationId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTerminalNameTRSrelationWise", ds, tname, objSpParameters);

                List<BO.TerminalMasterList> objTerminalMasterList = new List<BO.TerminalMasterList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of objects keyed by column name,
                        // e.g. two rows give [{"TerminalName":"A"},{"TerminalName":"B"}], and NULL
                        // cells come out as null.
                        dtaString = JsonConvert.SerializeObject(ds.Tables[0]);
                        List<BO.TerminalMasterBO> objterminalMasterbo = new List<BO.TerminalMasterBO>();
                        // The JSON sits in the dtaString of a single TerminalMasterBO, and
                        // RecordCount still reports the number of rows.
                        objterminalMasterbo.Add(new BO.TerminalMasterBO { dtaString = dtaString });
                        objResTerminalMasterBO.responseCode = responseCode;
                        objResTerminalMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResTerminalMasterBO.responseObject = objterminalMasterbo;
                        objResTerminalMasterBO.responseMessage = responseMessage;
                    }

                    else
                    {
                        // As in SaveUpdateGetTerminalMaster, an empty result overrides the
                        // procedure's own code and message.
                        objResTerminalMasterBO.responseMessage = "No Record exist";
                        objResTerminalMasterBO.RecordCount = 0;
                        objResTerminalMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including a missing result table or missing application settings, come
                // back as code "0" with the exception message.
                objResTerminalMasterBO.responseCode = "0";
                objResTerminalMasterBO.RecordCount = 0;
                objResTerminalMasterBO.responseMessage = ex.Message;
            }
            return objResTerminalMasterBO;
        }
        #endregion
    }
}
