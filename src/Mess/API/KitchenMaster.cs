/*
 * Records and reads kitchen stock movements for a mess through two stored procedures.
 * SaveMessKitchenStock copies the caller's KitchenStockList into a DataTable and sends it as one
 * structured parameter to [Mess].[AddKitchenStock], with the action, an optional issue date, the
 * user and the client IP. It judges success only from the output code. GetMessKitchenStock calls
 * Mess.GetKitchenStock with branch, mess and either a date range or a category list, then maps the
 * first result table into KitchenMasterGetBO rows. Both methods read the connection string from
 * the application's Setting hashtable and report failures as code "0" with the exception text.
 */
using BusinessLayer.Mess.BO;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using dal;
using System.Data;
using Newtonsoft.Json;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Mess.API
{
    public class KitchenMaster
    {
        private static KitchenMaster objectKitchenMaster;
        public List<KitchenMasterGetBO> objKitchenMasterGetBOList { get; set; }
        public List<KitchenStockList> objKitchenStockList { get; set; }
        /// <summary>
        /// Creates one KitchenMaster on the first read and returns it thereafter.
        /// </summary>
        public static KitchenMaster _getInstance
        {
            get
            {
                if (objectKitchenMaster == null)
                {
                    objectKitchenMaster = new KitchenMaster();
                }
                return objectKitchenMaster;
            }
        }
        /// <summary>
        /// Both methods read the same application Setting hashtable and use the same response
        /// convention, but they share no other state.
        /// </summary>
        public ResponseKitchenMasterBO SaveMessKitchenStock(KitchenMasterBO objKitchenMasterBO)
        {
            string ResCode = "";
            string ResMessage = "";
            // Column order here is the order the values are added below, and it is the order the
            // structured parameter delivers them; the first five columns hold untyped values, and
            // only the two stock columns are typed.
            DataTable Table = new DataTable();
            Table.Columns.Add("BranchId");
            Table.Columns.Add("MessId");
            Table.Columns.Add("CategoryId");
            Table.Columns.Add("ItemId");
            Table.Columns.Add("UnitId");
            // StockIn and StockOut are typed as double, so each row carries numeric quantities; a
            // value the table cannot convert to double makes Rows.Add throw.
            Table.Columns.Add("StockIn", typeof(double));
            Table.Columns.Add("StockOut", typeof(double));
            ResponseKitchenMasterBO responseResult = new ResponseKitchenMasterBO();
            try
            {
                var conString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var connecuritydb = new CommandExecutor(conString, true);
                DataSet dsGetRecords = new DataSet();
                string[] tableNames = new string[1] { "KitchenStockList" };
                var p = new SpParameters(RdbmsType.SqlServer);
                // save, consume and return fill the table identically; any other action leaves it
                // empty but still calls the procedure. A null Action or a null KitchenStockList
                // throws here and ends in the catch.
                if (objKitchenMasterBO.Action.ToLower() == "save" || objKitchenMasterBO.Action.ToLower()== "consume")
                {
                    foreach (KitchenStockList item in objKitchenMasterBO.KitchenStockList)
                    {
                        // One row per stock entry, values in the same order as the columns
                        // declared above.
                        Table.Rows.Add(item.BranchId, item.MessId, item.CategoryId, item.ItemId, item.UnitId, item.StockIn, item.StockOut);
                    }
                }
                else if(objKitchenMasterBO.Action.ToLower() == "return")
                {
                    foreach (KitchenStockList item in objKitchenMasterBO.KitchenStockList)
                    {
                        Table.Rows.Add(item.BranchId, item.MessId, item.CategoryId, item.ItemId, item.UnitId, item.StockIn, item.StockOut);
                    }
                }
                // An empty or null OnDate sends NULL.
                if(string.IsNullOrEmpty(objKitchenMasterBO.OnDate))
                {
                    p.Add("@OnDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // OnDate must be exactly day-month-year with dashes and two-digit day and
                    // month; any other form throws FormatException and the method returns code
                    // "0". The value is resent as year-month-day text.
                    DateTime IssueOnDate = DateTime.ParseExact(objKitchenMasterBO.OnDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    p.Add("@OnDate", DbType.String, IssueOnDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                // The DataTable goes to the procedure as one table-valued parameter, so all stock
                // lines are sent in a single call.
                p.AddSQL("@List", SqlDbType.Structured, Table, ParameterDirection.Input);
                p.Add("@Action", DbType.String, objKitchenMasterBO.Action, ParameterDirection.Input);
                p.Add("@CreatedBy", DbType.Int32, objKitchenMasterBO.CreatedBy, ParameterDirection.Input);
                p.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);               
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The result table is filled but never read; the outcome comes only from the
                // output code and message.
                connecuritydb.ExecuteDataSet(CommandType.StoredProcedure, "[Mess].[AddKitchenStock]", dsGetRecords, tableNames, p);
                ResCode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                ResMessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                // Any code other than "0" counts as success and passes the procedure's code and
                // message through; RecordCount keeps its default there. An empty output code also
                // takes this branch.
                if (ResCode != "0")
                {
                    responseResult.responseCode = ResCode;
                    responseResult.responseMessage = ResMessage;
                }
                else
                {
                    // Code "0" from the procedure replaces its message with this fixed text.
                    responseResult.responseMessage = "Record not save in database";
                    responseResult.RecordCount = 0;
                    responseResult.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                responseResult.responseCode = "0";
                responseResult.responseMessage = ex.Message;
                responseResult.RecordCount = 0;
            }
            return responseResult;
        }
        /// <summary>
        /// Date-range actions need FromDate and ToDate, each exactly day-month-year; a missing or
        /// badly formed date throws and the method returns code "0".
        /// </summary>
        public ResponseKitchenMasterGetBO GetMessKitchenStock(KitchenMasterGetBO objKitchenMasterGetBO)
        {
            DataSet dsGetRecords = new DataSet();
            string ResCode = "";
            string ResMessage = "";
            ResponseKitchenMasterGetBO responseResult = new ResponseKitchenMasterGetBO();
            try
            {
                var conString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var connecuritydb = new CommandExecutor(conString, true);                
                string[] tableNames = new string[1] { "KitchenStockMaster" };
                var p = new SpParameters(RdbmsType.SqlServer);               
                // get and getreport send branch, mess and the converted date range, with no
                // category list.
                if (objKitchenMasterGetBO.Action.ToLower() == "get" || objKitchenMasterGetBO.Action.ToLower() == "getreport")
                {
                    p.Add("@BranchId", DbType.Int32, objKitchenMasterGetBO.BranchId, ParameterDirection.Input);
                    p.Add("@MessId", DbType.Int32, objKitchenMasterGetBO.MessId, ParameterDirection.Input);
                    p.Add("@CategoryIdList", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@Action", DbType.String, objKitchenMasterGetBO.Action, ParameterDirection.Input);
                    DateTime dtFromDate = DateTime.ParseExact(objKitchenMasterGetBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dtToDate = DateTime.ParseExact(objKitchenMasterGetBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    p.Add("@FromDate", DbType.String, dtFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    p.Add("@ToDate", DbType.String, dtToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if(objKitchenMasterGetBO.Action.ToLower() == "getitems")
                {
                    // getitems filters by a category list passed as one string and sends no dates.
                    p.Add("@BranchId", DbType.Int32, objKitchenMasterGetBO.BranchId, ParameterDirection.Input);
                    p.Add("@MessId", DbType.Int32, objKitchenMasterGetBO.MessId, ParameterDirection.Input);
                    p.Add("@CategoryIdList", DbType.String, objKitchenMasterGetBO.CategoryIdList, ParameterDirection.Input);
                    p.Add("@Action", DbType.String, objKitchenMasterGetBO.Action, ParameterDirection.Input);
                    p.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any other action sends only the two date NULLs and the outputs; the
                    // procedure gets no @Action, branch or mess.
                    p.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);                
                // Output values are read only after this call returns; Convert.ToString turns a
                // null output into an empty string.
                connecuritydb.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetKitchenStock", dsGetRecords, tableNames, p);
                List<KitchenMasterGetBO> objKitchenMasterGetBOList = new List<KitchenMasterGetBO>();
                ResCode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                ResMessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                if (dsGetRecords != null)
                {
                    // Tables[0] is read without a count check, so a call that fills no table
                    // throws and is reported through the catch.
                    if (dsGetRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in dsGetRecords.Tables[0].Rows)
                        {
                            // Every row needs all thirteen columns; a NULL in any id column,
                            // StockIn or StockOut makes the conversion throw, and IssueDate stays
                            // text as returned.
                            objKitchenMasterGetBOList.Add(new KitchenMasterGetBO
                            {
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                BranchName = Convert.ToString(item["BranchName"]),
                                MessId = Convert.ToInt32(item["MessId"]),
                                MessName = Convert.ToString(item["MessName"]),
                                IssueDate = Convert.ToString(item["IssueDate"]),
                                ItemId = Convert.ToInt32(item["ItemId"]),
                                ItemName = Convert.ToString(item["ItemName"]),
                                UnitId = Convert.ToInt32(item["UnitId"]),
                                UnitName = Convert.ToString(item["UnitName"]),
                                CategoryId = Convert.ToInt32(item["CategoryId"]),
                                CategoryName = Convert.ToString(item["CategoryName"]),
                                StockIn = Convert.ToDouble(item["StockIn"]),
                                StockOut = Convert.ToDouble(item["StockOut"])
                            });
                        }
                        // Rows present: the procedure's code and message pass through, with
                        // RecordCount set to the first table's row count.
                        responseResult.responseCode = ResCode;
                        responseResult.RecordCount = dsGetRecords.Tables[0].Rows.Count;
                        responseResult.responseObject = objKitchenMasterGetBOList;
                        responseResult.responseMessage = ResMessage;
                    }
                    else
                    {
                        // No rows gives a fixed message and code "0", whatever the procedure
                        // reported.
                        responseResult.responseMessage = "Record not exist in database";
                        responseResult.RecordCount = 0;
                        responseResult.responseCode = "0";
                    }
                }
                else
                {
                    responseResult.responseMessage = ResMessage;
                    responseResult.RecordCount = 0;
                    responseResult.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the caller sees only code "0" and the exception
                // text, with responseObject left unset.
                responseResult.responseCode = "0";
                responseResult.responseMessage = ex.Message;
                responseResult.RecordCount = 0;
            }
            return responseResult;
        }
    }
}
