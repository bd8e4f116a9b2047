/*
 * Calls the Mess.AddUpdateGetRole stored procedure for role records, choosing parameter values
 * from the RoleMasterBO's Action string: "save", "get", "update" or "changestatus". Roles are
 * keyed by branch only; no mess id is sent. The BO's IsActive text is sent as 1 or 0 for the
 * writing actions. Rows from the first result table become RoleMasterBO items in the response. A
 * call with no rows, or one that throws, is reported as responseCode "0".
 */
using BusinessLayer.Mess.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using BusinessLayer.CommonClass;
using static BusinessLayer.CommonClass.CommonMethods;

namespace BusinessLayer.Mess.API
{
    public class RoleMaster
    {
        /// <summary>
        /// Backing field for _getInstance; one instance is created on first access and reused
        /// afterwards.
        /// </summary>
        private static RoleMaster roleMaster;

        public static RoleMaster _getInstance
        {
            get
            {
                if (roleMaster == null)
                {
                    roleMaster = new RoleMaster();
                }
                return roleMaster;
            }
        }

        public List<RoleMasterBO> objRoleMasterBOList { get; set; }

        /// <summary>
        /// All outcomes, including exceptions, are returned inside a ResponseRoleMasterBO. Callers
        /// read responseCode rather than catching.
        /// </summary>
        public ResponseRoleMasterBO AddUpdateGetRoleMaster(RoleMasterBO objRoleMasterBO)
        {
            ResponseRoleMasterBO objResponseRoleMasterBO = new ResponseRoleMasterBO();
            try
            {
                Hashtable ht = new Hashtable();
                // Needs the application-state "Setting" Hashtable and a current HttpContext to
                // obtain the connection string.
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Role Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objRoleMasterBO.Action, ParameterDirection.Input);
                // ToLower makes action matching case-insensitive. A null Action throws and is
                // reported by the catch.
                if (objRoleMasterBO.Action.ToLower() == "save")
                {
                    // @RoleId is DBNull because the role does not exist yet.
                    spParameters.Add("@RoleId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@RoleName", DbType.String, objRoleMasterBO.RoleName, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objRoleMasterBO.BranchId, ParameterDirection.Input);
                    // Only "active", in any letter case, is sent as 1; any other text is sent as
                    // 0.
                    if (objRoleMasterBO.IsActive.ToLower()=="active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    spParameters.Add("@CreatedBy", DbType.Int16, objRoleMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objRoleMasterBO.Action.ToLower() == "get")
                {
                    // Listing filters by branch alone; every other input is DBNull.
                    spParameters.Add("@RoleId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@RoleName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objRoleMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objRoleMasterBO.Action.ToLower() == "update")
                {
                    // Sends the existing RoleId along with the editable fields and the caller's
                    // CreatedBy and IP.
                    spParameters.Add("@RoleId", DbType.String, objRoleMasterBO.RoleId, ParameterDirection.Input);
                    spParameters.Add("@RoleName", DbType.String, objRoleMasterBO.RoleName, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objRoleMasterBO.BranchId, ParameterDirection.Input);
                    if (objRoleMasterBO.IsActive.ToLower() == "active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    spParameters.Add("@CreatedBy", DbType.Int16, objRoleMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objRoleMasterBO.Action.ToLower() == "changestatus")
                {
                    // @RoleId is sent as Int32 here but as a string in save and update.
                    spParameters.Add("@RoleId", DbType.Int32, objRoleMasterBO.RoleId, ParameterDirection.Input);
                    spParameters.Add("@RoleName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objRoleMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // This comparison is case-sensitive, unlike save and update. "active" in lower
                    // case is sent as 0.
                    if (objRoleMasterBO.IsActive == "Active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                // The procedure writes its result code and message into these outputs; they are
                // read after execution.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetRole", ds, tableNames, spParameters);
                String responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<RoleMasterBO> objRoleMasterBOList = new List<RoleMasterBO>();
                if (ds != null)
                {
                    // The procedure's code and message reach the caller only if the first table
                    // has rows. Otherwise fixed text and code "0" are returned.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // RoleId and BranchId use Convert.ToInt32, which throws on DBNull and
                            // sends the call to the catch. The text fields accept DBNull as an
                            // empty string.
                            objRoleMasterBOList.Add(new RoleMasterBO
                            {
                                RoleId = Convert.ToInt32(dr["RoleId"]),
                                RoleName = Convert.ToString(dr["RoleName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });
                        }
                        objResponseRoleMasterBO.responseObject = objRoleMasterBOList;
                        objResponseRoleMasterBO.responseCode = responseCode;
                        // RecordCount equals the number of mapped rows.
                        objResponseRoleMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseRoleMasterBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResponseRoleMasterBO.responseMessage = "Record not exist in database";
                        objResponseRoleMasterBO.RecordCount = 0;
                        objResponseRoleMasterBO.responseCode = "0";
                    }
                }
                else
                {
                    objResponseRoleMasterBO.responseMessage = responseMessage;
                    objResponseRoleMasterBO.RecordCount = 0;
                    objResponseRoleMasterBO.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Exception text becomes the response message; responseObject stays unset.
                objResponseRoleMasterBO.responseCode = "0";
                objResponseRoleMasterBO.responseMessage = ex.Message;
                objResponseRoleMasterBO.RecordCount = 0;
            }
            return objResponseRoleMasterBO;
        }


    }
}
