/*
 * Saves, updates, changes the status of, and lists WhatsApp message records by calling two stored
 * procedures, and maps their result rows into one response shape. SaveUpdateGetWhatsappMessage
 * chooses its parameter values from the lower-cased Action. It always sends the same eight inputs,
 * so the procedure sees every parameter, with DBNull for those the action does not use.
 * GetAdminWhatsappMessage sends only the action and the branch. Both methods read their inputs
 * from the first element of ObjectWhatsappList, map rows only when exactly one result table
 * returns, and turn any exception into code "0" with the exception text.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class WhatsappMessage
    {
        #region
        private static WhatsappMessage objectWhatsappMessage = null;

        /// <summary>
        /// The instance is built on first access and then shared, while every working value lives
        /// in method locals, so nothing carries over between calls through this instance.
        /// </summary>
        public static WhatsappMessage _getInstance
        {
            get
            {
                if (objectWhatsappMessage == null)
                {
                    objectWhatsappMessage = new WhatsappMessage();
                }
                return objectWhatsappMessage;
            }
        }
        #endregion

        #region SaveUpdateGetWhatsappMessage
        /// <summary>
        /// Public field, not filled by the two methods below, which build and return their own list
        /// on each call.
        /// </summary>
        public List<VALRIVEX.BO.Whatsapp> objWhatsappList = new List<VALRIVEX.BO.Whatsapp>();
        public ResponseWhatsappMessageBO SaveUpdateGetWhatsappMessage(WhatsappMessageBO objWhatsappMessageBO)
        {
            // Stays null until one of the branches below or the catch block builds the response.
            ResponseWhatsappMessageBO objResponse = null;
            try
            {
                Hashtable ht_Parameter = new Hashtable();
                // The connection string comes from the Setting hashtable in application state, so
                // the call must run within a web request.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] array = new string[] { "WhatsappMessage" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                // Action is sent as given, while the branch choice below compares it lower-cased,
                // so "Save" and "save" pick the same branch. A null Action throws at ToLower and
                // ends in the catch block.
                spParameters.Add("@Action", DbType.String, objWhatsappMessageBO.Action, ParameterDirection.Input);

                if (objWhatsappMessageBO.Action.ToLower() == "save")
                {
                    // The save branch sends DBNull for WhatsappId and takes branch, page, mobile,
                    // message and status from the first list item, with both dates DBNull. An
                    // empty list throws ArgumentOutOfRangeException into the catch block.
                    spParameters.Add("@WhatsappId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageBO.ObjectWhatsappList[0].BranchId, ParameterDirection.Input);
                    spParameters.Add("@MessageFromPage", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].MessageFromPage, ParameterDirection.Input);
                    spParameters.Add("@FromMobile", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].FromMobile, ParameterDirection.Input);
                    spParameters.Add("@Message", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].Message, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].Status, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objWhatsappMessageBO.Action.ToLower() == "update")
                {
                    // The update branch sends the same fields as save, except that WhatsappId is
                    // taken from the first list item instead of DBNull.
                    spParameters.Add("@WhatsappId", DbType.Int32, objWhatsappMessageBO.ObjectWhatsappList[0].WhatsappId, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageBO.ObjectWhatsappList[0].BranchId, ParameterDirection.Input);
                    spParameters.Add("@MessageFromPage", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].MessageFromPage, ParameterDirection.Input);
                    spParameters.Add("@FromMobile", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].FromMobile, ParameterDirection.Input);
                    spParameters.Add("@Message", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].Message, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].Status, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objWhatsappMessageBO.Action.ToLower() == "statusupdate")
                {
                    // In the statusupdate branch, only WhatsappId and Status carry values; every
                    // other input, including BranchId, is DBNull.
                    spParameters.Add("@WhatsappId", DbType.Int32, objWhatsappMessageBO.ObjectWhatsappList[0].WhatsappId, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@MessageFromPage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromMobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, objWhatsappMessageBO.ObjectWhatsappList[0].Status, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other action lands here and sends BranchId and a date range, with the
                    // message fields set to DBNull.
                    spParameters.Add("@WhatsappId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageBO.ObjectWhatsappList[0].BranchId, ParameterDirection.Input);
                    spParameters.Add("@MessageFromPage", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromMobile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Message", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // FromDate and ToDate must read exactly as a two-digit day, a two-digit month
                    // and a four-digit year separated by dashes. Any other shape, or a missing
                    // value, throws and ends in the catch block.
                    DateTime fDate = DateTime.ParseExact(Convert.ToString(objWhatsappMessageBO.ObjectWhatsappList[0].FromDate), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime tDate = DateTime.ParseExact(Convert.ToString(objWhatsappMessageBO.ObjectWhatsappList[0].ToDate), "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    // The dates go to the procedure as year-month-day strings, the reverse order
                    // of the input, with no time part.
                    spParameters.Add("@FromDate", DbType.String, fDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, tDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                // The output parameters are added once after the branch, so each action receives
                // @Rcode and @Rmessage the same way.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetWhatsappMessage", dataSet, array, spParameters);
                string RspCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RspMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Whatsapp> objWhatsappList = new List<VALRIVEX.BO.Whatsapp>();
                if (dataSet != null)
                {
                    // Rows are mapped only when exactly one table comes back. Zero tables, or more
                    // than one, skip the mapping and return the procedure's code and message with
                    // RecordCount 0 and a null responseObject.
                    if (dataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // Every row needs all eight columns, and WhatsappId and BranchId must
                            // be non-null because Convert.ToInt32 throws on DBNull. CreatedOn is
                            // kept as whatever text Convert.ToString gives for the stored value.
                            objWhatsappList.Add(new VALRIVEX.BO.Whatsapp()
                            {
                                WhatsappId = Convert.ToInt32(dr["WhatsappId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                MessageFromPage = Convert.ToString(dr["MessageFromPage"]),
                                FromMobile = Convert.ToString(dr["FromMobile"]),
                                Message = Convert.ToString(dr["Message"]),
                                Status = Convert.ToString(dr["Status"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"])
                            });
                        }

                        objResponse = new ResponseWhatsappMessageBO();
                        List<WhatsappMessageBO> objlstWhatsapp = new List<WhatsappMessageBO>();
                        // As in the request, the rows travel inside ObjectWhatsappList of a single
                        // WhatsappMessageBO, so callers read responseObject[0].ObjectWhatsappList.
                        objlstWhatsapp.Add(new WhatsappMessageBO()
                        {
                            ObjectWhatsappList = objWhatsappList
                        });
                        objResponse.responseCode = RspCode;
                        objResponse.responseMessage = RspMsg;
                        // RecordCount is the table's row count, so a one-table result with no rows
                        // still returns an empty list and count 0 rather than a null object.
                        objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponse.responseObject = objlstWhatsapp;
                    }
                    else
                    {
                        objResponse = new ResponseWhatsappMessageBO();
                        objResponse.responseCode = RspCode;
                        objResponse.responseMessage = RspMsg;
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = null;
                    }
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                // A new response replaces whatever was built, so RecordCount keeps its default and
                // responseObject is null.
                objResponse = new ResponseWhatsappMessageBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
        }
        #endregion

        #region GetWhatsappMessage
        /// <summary>
        /// Lists messages for one branch through GetAdminWhatsappMessage, sending only the action
        /// and the BranchId of the first list item, so the request list must hold at least one
        /// entry.
        /// </summary>
        public ResponseWhatsappMessageBO GetAdminWhatsappMessage(WhatsappMessageBO objWhatsappMessageBO)
        {
            ResponseWhatsappMessageBO objResponse = null;
            try
            {
                Hashtable ht_Parameter = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] array = new string[] { "WhatsappMessage" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objWhatsappMessageBO.Action, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objWhatsappMessageBO.ObjectWhatsappList[0].BranchId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetAdminWhatsappMessage", dataSet, array, spParameters);
                string RspCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RspMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Whatsapp> objWhatsappList = new List<VALRIVEX.BO.Whatsapp>();
                if (dataSet != null)
                {
                    // Same one-table rule as SaveUpdateGetWhatsappMessage: any other table count
                    // returns the procedure's code and message with no rows.
                    if (dataSet.Tables.Count == 1)
                    {
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            // This maps the same eight columns as SaveUpdateGetWhatsappMessage, so
                            // a column change must be made in both mappings to keep the two
                            // responses alike.
                            objWhatsappList.Add(new VALRIVEX.BO.Whatsapp()
                            {
                                WhatsappId = Convert.ToInt32(dr["WhatsappId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                MessageFromPage = Convert.ToString(dr["MessageFromPage"]),
                                FromMobile = Convert.ToString(dr["FromMobile"]),
                                Message = Convert.ToString(dr["Message"]),
                                Status = Convert.ToString(dr["Status"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"])
                            });
                        }

                        objResponse = new ResponseWhatsappMessageBO();
                        List<WhatsappMessageBO> objlstWhatsapp = new List<WhatsappMessageBO>();
                        objlstWhatsapp.Add(new WhatsappMessageBO()
                        {
                            ObjectWhatsappList = objWhatsappList
                        });
                        objResponse.responseCode = RspCode;
                        objResponse.responseMessage = RspMsg;
                        objResponse.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponse.responseObject = objlstWhatsapp;
                    }
                    else
                    {
                        objResponse = new ResponseWhatsappMessageBO();
                        objResponse.responseCode = RspCode;
                        objResponse.responseMessage = RspMsg;
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = null;
                    }
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                // Exceptions, including an empty request list or a missing HttpContext, end here
                // with code "0" and the exception message.
                objResponse = new ResponseWhatsappMessageBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
        }
        #endregion
    }
}
