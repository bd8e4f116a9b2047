/*
 * Saves a batch of mess items by passing them as a table-valued parameter to the Mess.AddItem
 * stored procedure and translating its return code into a response. For the "save" action,
 * AddMessItemMaster fills an in-memory table with each item's branch, category, name, minimum
 * value and unit. It also adds the branch, the active flag, the creator and the caller's IP
 * address. It then runs the procedure and reads the @Rcode and @Rmessage outputs. Code "1" passes
 * the procedure's message through. "2627" and every other code become failure messages with code
 * "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Mess.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Mess.API
{
    public class SaveItemMaster
    {
        private static SaveItemMaster saveItemMaster;
        /// <summary>
        /// Creates the instance on the first read and returns the same object after that.
        /// </summary>
        public static SaveItemMaster _getInstance
        {
            get
            {
                if (saveItemMaster == null)
                {
                    saveItemMaster = new SaveItemMaster();
                }
                return saveItemMaster;
            }
        }
        public List<SaveItemMasterBO> objSaveItemMasterBOList { get; set; }
        public ResponseSaveItemMasterBO AddMessItemMaster(SaveItemMasterBO objSaveItemMasterBO)
        {
           

            DataSet dsItemList = new DataSet();
            #region Data Table
            // Columns added by name only are string-typed, so every value is stored as text. Their
            // order must match the structured type behind @List, because table-valued parameters
            // map columns by position.
            DataTable NodeList = new DataTable();
            NodeList.Columns.Add("BranchId");
            NodeList.Columns.Add("CategoryId");
            NodeList.Columns.Add("ItemName");
            NodeList.Columns.Add("MinValue");
            NodeList.Columns.Add("UnitId");
            #endregion
            ResponseSaveItemMasterBO response = new ResponseSaveItemMasterBO();
            try
            {
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                var conStr = (String)htSetting["ConnectionString"];
                CommandExecutor objCmdExecutor = new CommandExecutor(conStr, true);
                string[] tableNames = { "Item List" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@Action", DbType.String, objSaveItemMasterBO.Action, ParameterDirection.Input);
                // Only "save", in any letter case, sends the item table and the audit values.
                // Other actions send just @Action and the outputs. A null Action or ItemList
                // throws and is reported by the catch.
                if (objSaveItemMasterBO.Action.ToLower() == "save")
                {
                    foreach (var item in objSaveItemMasterBO.ItemList)
                    {
                        NodeList.Rows.Add(item.BranchId, item.CategoryId,item.ItemName,item.MinValue,item.UnitId);
                    }

                    // An empty ItemList still sends the table, with no rows.
                    spParams.AddSQL("@List", SqlDbType.Structured, NodeList, ParameterDirection.Input);
                   spParams.Add("@BranchId", DbType.Int32, objSaveItemMasterBO.BranchId, ParameterDirection.Input);
                    // Any IsActive text other than "active", ignoring case, stores 0. A null value
                    // throws into the catch.
                    if (objSaveItemMasterBO.IsActive.ToLower() == "active")
                        spParams.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    else
                        spParams.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);

                    spParams.Add("@CreatedBy", DbType.Int32, objSaveItemMasterBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@IPAddress", DbType.String,CommonMethods.GetIPAddress(), ParameterDirection.Input); 
                }

                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddItem", dsItemList, tableNames, spParams);
                var errorCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));//Error Code
                var errorMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));//Error Message

                
                // Only code "1" counts as success, and the response then carries the procedure's
                // own message.
                if (errorCode == "1")
                {
                    response.responseCode = errorCode;
                    response.responseMessage = errorMessage;
                }
                else if (errorCode == "2627")
                {
                    // The code treats 2627 as a duplicate record and returns failure code "0",
                    // leaving RecordCount at its default.
                    response.responseMessage = "Record already exist in the database";
                    response.responseCode = "0";
                }
                else
                {
                    response.responseMessage = "Record not save in database";
                    response.RecordCount = 0;
                    response.responseCode = "0";
                }
                
            }
            catch (Exception ex)
            {
                // Exceptions, including a missing HTTP context or missing settings, come back as
                // code "0" with the exception text.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }
            return response;
        }
    }
}
