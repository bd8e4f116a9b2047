/*
 * Reads and writes the bank master list through two SQL Server stored procedures, both reached
 * through one lazily created shared instance. Each call reads the connection string from the
 * application-level "Setting" hashtable and sends @Action, plus any row fields, as input
 * parameters, with @Rmessage and @Rcode as outputs. It runs the procedure, then maps the first
 * result table into BankMasterList items wrapped in a single BankMasterBO. The procedure's output
 * code and message go into the response with the row count. Any exception is caught and returned
 * as responseCode "0" with the exception text, so callers check the response and never see the
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using System.Web;


namespace BusinessLayer.GALMEVIO.API
{
    public class BankMaster
    {
        #region Singleton pattern
        private static BankMaster objectBankMaster;
        /// <summary>
        /// The first access creates the instance and every later access returns that same object,
        /// so objBankMasterList is shared by all callers of it.
        /// </summary>
        public static BankMaster _getInstance
        {
            get
            {
                if (objectBankMaster == null)
                {
                    objectBankMaster = new BankMaster();
                }
                return objectBankMaster;
            }
        }
        #endregion
        /// <summary>
        /// Both methods replace this with the list they are building, so after any call it holds
        /// the rows of the most recent call on the shared instance.
        /// </summary>
        public List<BankMasterList> objBankMasterList { get; set; }
        public ResponseBankMasterBO GetBankMaster(BankMasterBO objBankMasterBO)
        {
            ResponseBankMasterBO objResponseBankMasterBO = new ResponseBankMasterBO();
            #region Try Catch
            try
            {

                DataSet ds = new DataSet();
                Hashtable htParameter = new Hashtable();
                // Needs HttpContext.Current, so this works only inside an ASP.NET request; with no
                // context, or no "Setting" entry, the lookup throws and the catch reports code
                // "0".
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable distinctBranch = new DataTable();
                CommandExecutor cls = new CommandExecutor(connectionString, true);
                // Names the first result table "BankMaster"; the code below still reads it by
                // index 0.
                string[] tableNames = { "BankMaster" };             
                SpParameters sqpara = new SpParameters(RdbmsType.SqlServer);
                sqpara.Add("@Action", DbType.String, objBankMasterBO.Action,ParameterDirection.Input);
                sqpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Only @Action is sent as input, so which banks come back depends on the action
                // alone; the output parameters are read only after this call returns.
                cls.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetBank", ds, tableNames, sqpara);
                List<BankMasterList> objBankMasterList = new List<BankMasterList>();
                this.objBankMasterList = objBankMasterList;
                // Convert.ToString turns a null or DBNull output into an empty string, so a
                // missing @Rcode shows up as "" and not as "0".
                string code = Convert.ToString(sqpara.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sqpara.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // With zero rows the list stays empty but is still wrapped and returned, and
                    // RecordCount is 0; if the procedure returns no table at all, Tables[0] throws
                    // and the catch reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Id is not mapped here, unlike in SaveBankMaster, so items from this
                            // method keep the default Id.
                            objBankMasterList.Add(new BankMasterList
                            {
                                DisplayBankName = Convert.ToString(dr["DisplayBankName"]),
                                BankName = Convert.ToString(dr["BankName"])                               
                            });
                        }
                    }
                    // The rows are returned as a one-element list of BankMasterBO whose
                    // BankMasterList holds them, so callers unwrap responseObject[0].
                    List<BankMasterBO> lstBankMaster = new List<BankMasterBO>();
                    lstBankMaster.Add(new BankMasterBO
                    {
                        BankMasterList = objBankMasterList,
                    });
                    objResponseBankMasterBO.responseCode = code;
                    objResponseBankMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseBankMasterBO.responseObject = lstBankMaster;
                    objResponseBankMasterBO.responseMessage = message;
                }
            }
            catch (Exception ex)
            {
                // responseObject is left unset here, so a failed call carries no list.
                objResponseBankMasterBO.responseCode = "0";
                objResponseBankMasterBO.RecordCount = 0;
                objResponseBankMasterBO.responseMessage = ex.Message;
            }
            #endregion
            return objResponseBankMasterBO;
        }
        public ResponseBankMasterBO SaveBankMaster(BankMasterBO objBankMasterBO)
        {
            ResponseBankMasterBO objResponseBankMasterBO = new ResponseBankMasterBO();
            #region Try Catch
            try
            {

                DataSet ds = new DataSet();
                Hashtable htParameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable distinctBranch = new DataTable();
                CommandExecutor cls = new CommandExecutor(connectionString, true);
                string[] tableNames = { "BankMaster" };
                SpParameters sqpara = new SpParameters(RdbmsType.SqlServer);
                sqpara.Add("@Action", DbType.String, objBankMasterBO.Action, ParameterDirection.Input);
                // Action is compared case-insensitively, and a null Action throws here and ends in
                // the catch. Every branch adds the same three parameters, so the procedure always
                // receives @BankName, @DisplayBankName and @ID.
                if (objBankMasterBO.Action.ToLower() == "save")
                {
                    sqpara.Add("@BankName", DbType.String, objBankMasterBO.BankName, ParameterDirection.Input);
                    sqpara.Add("@DisplayBankName", DbType.String, objBankMasterBO.DisplayBankName,ParameterDirection.Input);
                     // A new row has no ID yet, so DBNull is sent.
                     sqpara.Add("@ID", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objBankMasterBO.Action.ToLower() == "update")
                {
                   
                    sqpara.Add("@BankName", DbType.String, objBankMasterBO.BankName, ParameterDirection.Input);
                    sqpara.Add("@DisplayBankName", DbType.String, objBankMasterBO.DisplayBankName, ParameterDirection.Input);
                    // Update sends the caller's ID with the new names; for example, Action
                    // "Update" with ID 5 targets row 5.
                    sqpara.Add("@ID", DbType.Int32, objBankMasterBO.ID, ParameterDirection.Input);
                }
                else
                {                  
                    // Any other action needs only the ID, so both names go as DBNull.
                    sqpara.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqpara.Add("@DisplayBankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqpara.Add("@ID", DbType.Int32, objBankMasterBO.ID, ParameterDirection.Input);
                }
                sqpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cls.ExecuteDataSet(CommandType.StoredProcedure, "Fee.SaveBankMaster", ds, tableNames, sqpara);
                List<BankMasterList> objBankMasterList = new List<BankMasterList>();
                this.objBankMasterList = objBankMasterList;
                string code = Convert.ToString(sqpara.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sqpara.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objBankMasterList.Add(new BankMasterList
                            {
                                Id =Convert.ToInt32(dr["Id"]),
                                DisplayBankName = Convert.ToString(dr["DisplayBankName"]),
                                BankName = Convert.ToString(dr["BankName"])                               
                            });
                        }
                    }
                    List<BankMasterBO> lstBankMaster = new List<BankMasterBO>();
                    lstBankMaster.Add(new BankMasterBO
                    {
                        BankMasterList = objBankMasterList,
                    });
                    objResponseBankMasterBO.responseCode = code;
                    // RecordCount is the number of rows the procedure returned after the save, not
                    // the number of rows changed.
                    objResponseBankMasterBO.RecordCount =ds.Tables[0].Rows.Count;
                    objResponseBankMasterBO.responseObject = lstBankMaster;
                    objResponseBankMasterBO.responseMessage = message;
                }
            }
            catch (Exception ex)
            {
                objResponseBankMasterBO.responseCode = "0";
                objResponseBankMasterBO.RecordCount = 0;
                objResponseBankMasterBO.responseMessage = ex.Message;
            }
            #endregion
            return objResponseBankMasterBO;
        }
    }
}
