/*
 * Lists, edits, or activates and deactivates mess records for a branch through the stored
 * procedure Mess.GetUpdateMess, choosing parameters by the request's Action. get sends only the
 * branch id. update sends every field plus the acting user and caller IP. changestatus sends the
 * mess id, branch id and new status. For every action, the procedure's first result set is read as
 * mess rows and returned with its output code and message; an empty result or an exception yields
 * code "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Mess.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;

namespace BusinessLayer.Mess.API
{
    public class MessMaster
    {
        private static MessMaster messMaster;
        public static MessMaster _getInstance
        {
            get
            {
                if (messMaster == null)
                {
                    messMaster = new MessMaster();
                }
                return messMaster;
            }
        }

        public List<MessMasterBO> objMessMasterBOList { get; set; }
        public ResponseMessMasterBO AddUpdateGetMessMaster(MessMasterBO objMessMasterBO)
        {
            ResponseMessMasterBO responseMessMasterBO = new ResponseMessMasterBO();
            try
            {
                Hashtable htspGetValuesStrings = new Hashtable();
                CommandExecutor objSQLControl1 = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] StrTableName = { "Mess Master" };

                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@Action", DbType.String, objMessMasterBO.Action, ParameterDirection.Input);
                if (objMessMasterBO.Action.ToLower() == "get")
                {
                    // For a listing, only the branch id is supplied and every other input goes as
                    // a database null.
                    objSpPara.Add("@MessId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@MessName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@MessLocation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMessMasterBO.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);            
                    objSpPara.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@IPAddress",DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMessMasterBO.Action.ToLower() == "update")
                {
                    // MessId is passed as text here but as an integer in changestatus.
                    objSpPara.Add("@MessId", DbType.String, objMessMasterBO.MessId, ParameterDirection.Input);
                    objSpPara.Add("@MessName", DbType.String, objMessMasterBO.MessName, ParameterDirection.Input);
                    objSpPara.Add("@MessLocation", DbType.String, objMessMasterBO.MessLocation, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMessMasterBO.BranchId, ParameterDirection.Input);
                    // The comparison is case-insensitive: any casing of active gives 1, and
                    // everything else gives 0; a null IsActive throws here.
                    if (objMessMasterBO.IsActive.ToLower() == "active")
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else 
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }            
                    // Only update supplies the acting user and the value of
                    // CommonMethods.GetIPAddress; the other actions send both as null.
                    objSpPara.Add("@CreatedBy", DbType.Int16, objMessMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpPara.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);                    
                }
                else if (objMessMasterBO.Action.ToLower() == "changestatus")
                {
                    objSpPara.Add("@MessId", DbType.Int32, objMessMasterBO.MessId, ParameterDirection.Input);
                    objSpPara.Add("@MessName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@MessLocation", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@BranchId", DbType.Int32, objMessMasterBO.BranchId, ParameterDirection.Input);
                    objSpPara.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    objSpPara.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // This comparison is exact, so only Active with a capital A gives 1, while
                    // active or ACTIVE are sent as 0.
                    if (objMessMasterBO.IsActive == "Active")
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpPara.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure runs for every action, so even after update or changestatus the
                // response carries whatever rows it returns.
                objSQLControl1.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetUpdateMess", ds, StrTableName, objSpPara);
                    string responsecode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                    string responsemessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));
                    

                List<MessMasterBO> objMessMasterBOList = new List<MessMasterBO>();
                if (ds != null)
                {                    
                    // No rows means code "0" and a fixed message, even when the procedure itself
                    // reported a different code.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // IsActive and UploadDate are copied as text, in whatever form the
                            // database returns them.
                            objMessMasterBOList.Add(new MessMasterBO()
                            {
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessLocation = Convert.ToString(dr["MessLocation"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),                                
                                IsActive = Convert.ToString(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"])
                            });
                        }

                        responseMessMasterBO.responseObject = objMessMasterBOList;
                        responseMessMasterBO.responseCode = responsecode;
                        // RecordCount equals the number of mapped rows in the list just attached.
                        responseMessMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseMessMasterBO.responseMessage = responsemessage;
                    }
                    else
                    {
                        responseMessMasterBO.responseMessage = "Record not exist in database";
                        responseMessMasterBO.RecordCount = 0;
                        responseMessMasterBO.responseCode = "0";
                    }
                }
                else
                {
                    // Here the response uses the procedure's own message but still sets code "0".
                    responseMessMasterBO.responseMessage = responsemessage ;
                    responseMessMasterBO.RecordCount = 0;
                    responseMessMasterBO.responseCode = "0";
                }


            }
            catch (Exception ex)
            {
                // Exceptions end here with code "0" and the exception text, including a null
                // IsActive on update or a failed integer conversion.
                responseMessMasterBO.responseCode = "0";
                responseMessMasterBO.responseMessage = ex.Message;
                responseMessMasterBO.RecordCount = 0;
            }
            return responseMessMasterBO;
        }
    }
}
