/*
 * Lists, updates and changes the active status of unit records for a branch through the
 * Mess.AddUpdateGetUnit stored procedure. One method switches on the request's Action and sends
 * the same seven input parameters for each recognised action, using DBNull for the ones that
 * action leaves out. It adds status code and message outputs and maps the first result table into
 * UnitMasterBO rows. Callers use the shared _getInstance object; each call works only on its own
 * locals and reports errors inside the response.
 */
using BusinessLayer.Mess.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;


namespace BusinessLayer.Mess.API
{
    public class UnitMaster
    {
        #region Singleton object
        /// <summary>
        /// Backing field for _getInstance, created on first read without locking.
        /// </summary>
        private static UnitMaster unitMaster;

        public static UnitMaster _getInstance
        {
            get
            {
                if (unitMaster == null)
                {
                    unitMaster = new UnitMaster();
                }
                return unitMaster;
            }
        }
        #endregion

        public List<UnitMasterBO> objUnitMasterBOList
        {
            get;
            set;
        }



        public ResponseUnitMasterBO AddUpdateGetMessUnitMaster(UnitMasterBO objUnitMasterBO)
        {
            ResponseUnitMasterBO responseObject = new ResponseUnitMasterBO();

            try
            {
                Hashtable htGlobals = new Hashtable();

                CommandExecutor CmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                DataSet ds = new DataSet();
                String[] sTableNames = new String[] { "Unit Master" };
                SpParameters lstparam = new SpParameters(RdbmsType.SqlServer);
                lstparam.Add("@Action", DbType.String, objUnitMasterBO.Action, ParameterDirection.Input);
                if (objUnitMasterBO.Action.ToLower() == "get")
                {
                    // Listing filters by branch alone; all other inputs are DBNull.
                    lstparam.Add("@UnitId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@UnitName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@UnitDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@BranchId", DbType.Int32, objUnitMasterBO.BranchId, ParameterDirection.Input);
                    lstparam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objUnitMasterBO.Action.ToLower() == "update")
                {
                    lstparam.Add("@UnitId", DbType.String, objUnitMasterBO.UnitId, ParameterDirection.Input);
                    lstparam.Add("@UnitName", DbType.String, objUnitMasterBO.UnitName, ParameterDirection.Input);
                    lstparam.Add("@UnitDescription", DbType.String, objUnitMasterBO.UnitDescription, ParameterDirection.Input);
                    lstparam.Add("@BranchId", DbType.Int32, objUnitMasterBO.BranchId, ParameterDirection.Input);
                    // Case-insensitive match: "active" in any casing sends 1 and any other text
                    // sends 0. A null IsActive throws here and ends in the catch.
                    if (objUnitMasterBO.IsActive.ToLower() == "active")
                    {
                        lstparam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        lstparam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }

                    // CreatedBy and the caller's IP address from CommonMethods.GetIPAddress are
                    // recorded only on update.
                    lstparam.Add("@CreatedBy", DbType.Int16, objUnitMasterBO.CreatedBy, ParameterDirection.Input);
                    lstparam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objUnitMasterBO.Action.ToLower() == "changestatus")
                {
                    lstparam.Add("@UnitId", DbType.Int32, objUnitMasterBO.UnitId, ParameterDirection.Input);
                    lstparam.Add("@UnitName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@UnitDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@BranchId", DbType.Int32, objUnitMasterBO.BranchId, ParameterDirection.Input);
                    lstparam.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    lstparam.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // This match is case-sensitive: only the exact text "Active" sends 1, so
                    // "active" sends 0. A null IsActive also sends 0 rather than throwing.
                    if (objUnitMasterBO.IsActive == "Active")
                    {
                        lstparam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        lstparam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }

                lstparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                lstparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The same call applies changes and returns rows, and the mapping below runs for
                // every action.
                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetUnit", ds, sTableNames, lstparam);


                string respCode = Convert.ToString(lstparam.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(lstparam.GetOutputParamValue("@Rmessage"));

                List<UnitMasterBO> objUnitMasterBOList = new List<UnitMasterBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow drow in ds.Tables[0].Rows)
                        {
                            // UnitId and BranchId must be non-null in every row because
                            // Convert.ToInt32 throws on DBNull. Text columns become empty strings
                            // when null.
                            objUnitMasterBOList.Add(new UnitMasterBO()
                            {
                                UnitId = Convert.ToInt32(drow["UnitId"]),
                                UnitName = Convert.ToString(drow["UnitName"]),
                                UnitDescription = Convert.ToString(drow["UnitDescription"]),
                                BranchId = Convert.ToInt32(drow["BranchId"]),
                                BranchName = Convert.ToString(drow["BranchName"]),
                                IsActive = Convert.ToString(drow["IsActive"]),
                                UploadDate = Convert.ToString(drow["UploadDate"]),
                            });
                        }
                        responseObject.responseObject = objUnitMasterBOList;
                        responseObject.responseCode = respCode;
                        // RecordCount equals the number of mapped rows.
                        responseObject.RecordCount = ds.Tables[0].Rows.Count;
                        responseObject.responseMessage = respMessage;
                    }
                    else
                    {
                        // An empty result overrides the procedure's code with "0" and discards its
                        // message.
                        responseObject.responseMessage = "Record not exist in database";
                        responseObject.RecordCount = 0;
                        responseObject.responseCode = "0";
                    }
                }
                else
                {
                    responseObject.responseMessage = respMessage;
                    responseObject.RecordCount = 0;
                    responseObject.responseCode = "0";
                }

            }

            catch (Exception ex)
            {
                // Any failure returns code "0" with the exception text and no rows.
                responseObject.responseCode = "0";
                responseObject.responseMessage = ex.Message;
                responseObject.RecordCount = 0;
            }

            return responseObject;
        }
    }
}
