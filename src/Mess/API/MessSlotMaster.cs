/*
 * Reads or changes mess slot rows through the single stored procedure Mess.GetUpdateMessSlot,
 * choosing which parameters carry values from the request's Action. "get", "update" and
 * "changestatus" each send all seven inputs, with unused ones as DBNull, while any other action
 * sends only @Action and the outputs. After execution, a first result table that has rows is
 * mapped into MessSlotMasterBO objects and returned with the procedure's code and message. An
 * empty table or any exception yields code "0". Callers use one shared instance handed out through
 * _getInstance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using BusinessLayer.Mess.BO;
using dal;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Mess.API
{
    public class MessSlotMaster
    {
        #region "Propery of MessMaster"
        private static MessSlotMaster messSlotMaster;
        /// <summary>
        /// Built on first read and reused afterwards, so every caller shares the same object and
        /// its list property.
        /// </summary>
        public static MessSlotMaster _getInstance
        {
            get
            {
                if (messSlotMaster == null)
                {
                    messSlotMaster = new MessSlotMaster();
                }
                return messSlotMaster;
            }
        }

        #endregion

        public List<MessSlotMasterBO> objMessSlotMasterBOList { get; set; }
        public ResponseMessSlotMasterBO GetUpdateMessSlotMaster(MessSlotMasterBO objMessSlotMasterBO)
        {

            ResponseMessSlotMasterBO objResponseMasterMaster = new ResponseMessSlotMasterBO();
            try
            {

                Hashtable objSetting = new Hashtable();
                // Depends on HttpContext.Current and an application entry "Setting" holding a
                // Hashtable. If that entry is absent, indexing the null result throws and the
                // catch reports the message.
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objceExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] objTable = { "Mess Slots" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                //Add Parameter
                objParam.Add("@Action", DbType.String, objMessSlotMasterBO.Action, ParameterDirection.Input);
                // Action is lowered before each comparison, so "Get" or "GET" also match; a null
                // Action throws at the first ToLower and is reported through the catch.
                if (objMessSlotMasterBO.Action.ToLower() == "get")
                {
                    objParam.Add("@MessId", DbType.Int32, objMessSlotMasterBO.MessId, ParameterDirection.Input);
                    objParam.Add("@MessSlotId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@MessSlotName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objMessSlotMasterBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if(objMessSlotMasterBO.Action.ToLower() == "update")
                {
                    // Update supplies the slot id, mess, new name, branch, creator and the client
                    // IP from CommonMethods.GetIPAddress, leaving @IsActive as DBNull.
                    objParam.Add("@MessSlotId", DbType.Int32, objMessSlotMasterBO.MessSlotId, ParameterDirection.Input);
                    objParam.Add("@MessId", DbType.String, objMessSlotMasterBO.MessId, ParameterDirection.Input);
                    objParam.Add("@MessSlotName", DbType.String, objMessSlotMasterBO.MessSlotName, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objMessSlotMasterBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int16, objMessSlotMasterBO.CreatedBy, ParameterDirection.Input);
                    objParam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if(objMessSlotMasterBO.Action.ToLower() == "changestatus")
                {
                    objParam.Add("@MessId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@MessSlotId", DbType.Int32, objMessSlotMasterBO.MessSlotId, ParameterDirection.Input);
                    objParam.Add("@MessSlotName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objMessSlotMasterBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Unlike the lowered Action checks, this comparison is exact: only "Active"
                    // gives 1, so "active" or null gives 0.
                    if (objMessSlotMasterBO.IsActive == "Active")
                        objParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    else
                        objParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                }

                //For Both Action
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objceExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetUpdateMessSlot", ds, objTable, objParam);
                string rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                // This local list, not the instance property of the same name, is what ends up in
                // responseObject.
                List<MessSlotMasterBO> objMessSlotMasterBOList = new List<MessSlotMasterBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drRow in ds.Tables[0].Rows)
                        {
                            // Each row must contain every listed column. A DBNull in MessId,
                            // MessSlotId or BranchId makes Convert.ToInt32 throw, which discards
                            // the whole result through the catch.
                            objMessSlotMasterBOList.Add(new MessSlotMasterBO
                            {
                                MessId = Convert.ToInt32(drRow["MessId"]),
                                MessName = Convert.ToString(drRow["MessName"]),
                                MessSlotId = Convert.ToInt32(drRow["MessSlotId"]),
                                MessSlotName = Convert.ToString(drRow["MessSlotName"]),
                                BranchId = Convert.ToInt32(drRow["BranchId"]),
                                BranchName = Convert.ToString(drRow["BranchName"]),
                                IsActive = Convert.ToString(drRow["IsActive"]),
                                UploadDate = Convert.ToString(drRow["UploadDate"])
                            });
                        }
                        objResponseMasterMaster.responseObject = objMessSlotMasterBOList;
                        objResponseMasterMaster.responseCode = rcode;
                        // RecordCount equals the number of rows in the first table, so 4 slots
                        // give 4.
                        objResponseMasterMaster.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseMasterMaster.responseMessage = rmessage;
                    }
                    else
                    {
                        // A result table with no rows replaces the procedure's message with this
                        // fixed text and code "0", whatever @Rcode held.
                        objResponseMasterMaster.responseMessage = "Record not exist in database";
                        objResponseMasterMaster.RecordCount = 0;
                        objResponseMasterMaster.responseCode = "0";
                    }
                }
                else
                {
                    objResponseMasterMaster.responseMessage = rmessage;
                    objResponseMasterMaster.RecordCount = 0;
                    objResponseMasterMaster.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing column or a conversion error while mapping,
                // returns code "0" with the exception text and no list.
                objResponseMasterMaster.responseCode = "0";
                objResponseMasterMaster.responseMessage = ex.Message;
                objResponseMasterMaster.RecordCount = 0;
            }
            return objResponseMasterMaster;
        }
    }
}
