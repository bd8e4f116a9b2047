/*
 * Saves mess records for a branch. It packs the submitted mess names and locations into a
 * table-valued parameter, calls the Mess.AddMess stored procedure, and turns the procedure's
 * @Rcode and @Rmessage outputs into a response object. Callers reach the class through one shared
 * instance that is created on first use. The connection string comes from the application-wide
 * "Setting" hashtable, so a live HttpContext is required. Errors raised inside the call are caught
 * and returned as code "0" with the exception text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Mess.BO;
using dal;
using System.Collections;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Mess.API
{
    public class MessMasterSave
    {
        #region "Propery of MessMasterSave"
        private static MessMasterSave messMaster;
        /// <summary>
        /// Creates the instance on the first read and returns that same object afterwards, so its
        /// public list properties are shared by all callers.
        /// </summary>
        public static MessMasterSave _getInstance
        {
            get
            {
                if (messMaster == null)
                {
                    messMaster = new MessMasterSave();
                }
                return messMaster;
            }
        }

        #endregion

        public List<MessList> objMessList { get; set; }
        public List<MessMasterSaveBO> objMessMasterSaveBOList { get; set; }
        public ResponseMessMasterSaveBO AddMessMaster(MessMasterSaveBO objMessMasterSaveBO)
        {

            DataSet ds = new DataSet();
            // SQL Server matches table-valued parameter columns by position, so MessName then
            // MessLocation must stay in the order the procedure's table type declares.
            DataTable dt = new DataTable();
            dt.Columns.Add("MessName");
            dt.Columns.Add("MessLocation");
            ResponseMessMasterSaveBO objResponseMasterMaster = new ResponseMessMasterSaveBO();
            try
            {

                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objceExecutor = new CommandExecutor((string)objSetting["ConnectionString"], true);

                string[] objTable = { "Mess Master" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);

                //Add Parameter
                objParam.Add("@Action", DbType.String, objMessMasterSaveBO.Action, ParameterDirection.Input);
                // The comparison ignores case, so "Save" and "SAVE" both fill the list. Any other
                // action sends only @Action and the two outputs, and a null Action throws into the
                // catch.
                if (objMessMasterSaveBO.Action.ToLower() == "save")
                {
                    // Each submitted item becomes one row; an empty MessList still sends a table,
                    // just with no rows.
                    foreach(var item in objMessMasterSaveBO.MessList)
                    {
                        dt.Rows.Add(new object[] { item.MessName, item.MessLocation});
                    }
                    objParam.Add("@MessId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.AddSQL("@List", SqlDbType.Structured, dt, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objMessMasterSaveBO.BranchId, ParameterDirection.Input);
                    // Any casing of "active" maps to 1 and every other text maps to 0; a null
                    // IsActive throws.
                    if (objMessMasterSaveBO.IsActive.ToLower() == "active")
                        objParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    else
                        objParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int32, objMessMasterSaveBO.CreatedBy, ParameterDirection.Input);
                    objParam.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                
                //For Both Action
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objceExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddMess", ds, objTable, objParam);
                // Convert.ToString turns the Int16 output into text, so 3 becomes "3". The check
                // below compares text, so only exactly "0" counts as not saved.
                string rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                if (rcode != "0")
                {
                    objResponseMasterMaster.responseCode = rcode;
                    objResponseMasterMaster.responseMessage = rmessage;
                }
                else
                {
                    objResponseMasterMaster.responseMessage = "Record not save in database";
                    objResponseMasterMaster.RecordCount = 0;
                    objResponseMasterMaster.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                objResponseMasterMaster.responseCode = "0";
                objResponseMasterMaster.responseMessage = ex.Message;
                objResponseMasterMaster.RecordCount = 0;
            }
            return objResponseMasterMaster;
        }
    }
}
