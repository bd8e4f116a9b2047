/*
 * Saves, updates, reads or deletes fine rules through the single Fee.AddUpdateGetFineMaster stored
 * procedure. Each rule holds a month, a start and end day and an amount per branch.
 * SaveUpdateGetFineMaster picks the parameters from the request's Action, runs the procedure and
 * reads the @Rcode and @Rmessage outputs. It then maps each returned row into a FineMasterList
 * entry wrapped in one FineMasterBO. Whatever the action, the response holds what the procedure's
 * first table contains after the call. Exceptions are caught and turned into code "0" with the
 * exception message.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using dal;
using System.Web;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using System.Diagnostics;
using BusinessLayer.CommonClass;

using BusinessLayer.GALMEVIO.BO;

namespace BusinessLayer.GALMEVIO.API
{
    public class FineMaster
    {
        private static FineMaster fineMaster = null;
        /// <summary>
        /// Shared instance; SaveUpdateGetFineMaster builds its result rows in a local list, so
        /// concurrent requests each keep their own.
        /// </summary>
        public static FineMaster _getInstance
        {
            get
            {
                if (fineMaster == null)
                {
                    fineMaster = new FineMaster();
                }
                return fineMaster;
            }
        }
        public List<FineMasterList> objFineMasterList { get; set; }
        public ResponseFineMasterBO SaveUpdateGetFineMaster(FineMasterBO objFineMasterBO)
        {
            ResponseFineMasterBO obj = new ResponseFineMasterBO();
            try
            {
                DataSet dsInsertTrack = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hashtable = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet datasetResults = new DataSet();
                string[] aColumnName = { "Fine Master" };
                SpParameters paramGetFineMaster = new SpParameters(RdbmsType.SqlServer);
                paramGetFineMaster.Add("@Action", DbType.String, objFineMasterBO.Action, ParameterDirection.Input);
                // These locals start at zero, so with an empty fineMasterList every id, day and
                // amount sent is 0.
                int BranchId = 0;
                int FineMasterId = 0;
                int MonthValue= 0;
                int FineStartDay = 0;
                int FineEndDay = 0;
                int FineAmt = 0;
                int CreatedBy = 0;
               
                // Action is lowercased before each comparison, so "Save" and "SAVE" both match. A
                // null Action or a null fineMasterList throws and the catch block answers.
                if (objFineMasterBO.Action.ToLower() == "save")
                {
                    // Only the last item in fineMasterList reaches the procedure, because each
                    // pass overwrites the locals. For example, items with BranchId 4 and then 7
                    // send BranchId 7, and the earlier item is dropped.
                    foreach (var item in objFineMasterBO.fineMasterList)
                    {
                        BranchId =  item.BranchId;
                        FineMasterId = item.FineMasterId;
                        MonthValue = item.MonthValue;
                        FineStartDay = item.FineStartDay;
                        FineEndDay = item.FineEndDay;
                        FineAmt = item.FineAmt;
                        CreatedBy = item.CreatedBy;
                    }
                    // A new rule is sent with a null FineMasterId, so any id on the request item
                    // is ignored on save.
                    paramGetFineMaster.Add("@FineMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    paramGetFineMaster.Add("@MonthValue", DbType.Int32, MonthValue, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineStartDay", DbType.Int32, FineStartDay, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineEndDay", DbType.Int32, FineEndDay, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineAmt", DbType.Int32, FineAmt, ParameterDirection.Input);
                    paramGetFineMaster.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // The caller's IP address from CommonMethods is passed along with each of the
                    // four actions.
                    paramGetFineMaster.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objFineMasterBO.Action.ToLower() == "update")
                {
                    foreach (var item in objFineMasterBO.fineMasterList)
                    {
                        BranchId = item.BranchId;
                        FineMasterId = item.FineMasterId;
                        MonthValue = item.MonthValue;
                        FineStartDay = item.FineStartDay;
                        FineEndDay = item.FineEndDay;
                        FineAmt = item.FineAmt;
                        CreatedBy = item.CreatedBy;
                    }
                    // Update differs from save only in sending the last item's FineMasterId
                    // instead of null.
                    paramGetFineMaster.Add("@FineMasterId", DbType.Int32, FineMasterId, ParameterDirection.Input);
                    paramGetFineMaster.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    paramGetFineMaster.Add("@MonthValue", DbType.Int32, MonthValue, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineStartDay", DbType.Int32, FineStartDay, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineEndDay", DbType.Int32, FineEndDay, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineAmt", DbType.Int32, FineAmt, ParameterDirection.Input);
                    paramGetFineMaster.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    paramGetFineMaster.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objFineMasterBO.Action.ToLower() == "get")
                {
                    // Get reads only BranchId from the last item; the id and all rule fields go as
                    // DBNull.
                    foreach (var item in objFineMasterBO.fineMasterList)
                    {
                        BranchId = item.BranchId;
                    }
                    paramGetFineMaster.Add("@FineMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    paramGetFineMaster.Add("@MonthValue", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineStartDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineEndDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineAmt", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);                 
                }
                else if (objFineMasterBO.Action.ToLower() == "delete")
                {
                    // Delete sends the last item's FineMasterId and BranchId, with nulls for the
                    // month, days, amount and creator.
                    foreach (var item in objFineMasterBO.fineMasterList)
                    {
                        BranchId = item.BranchId;
                        FineMasterId = item.FineMasterId;
                    }
                    paramGetFineMaster.Add("@FineMasterId", DbType.Int32, FineMasterId, ParameterDirection.Input);
                    paramGetFineMaster.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    paramGetFineMaster.Add("@MonthValue", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineStartDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineEndDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@FineAmt", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramGetFineMaster.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    
                }               
                paramGetFineMaster.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                paramGetFineMaster.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure fills dsInsertTrack, and its first table is what the response
                // reports for every action, including save, update and delete.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetFineMaster", dsInsertTrack, aColumnName, paramGetFineMaster);
                string status = Convert.ToString(paramGetFineMaster.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(paramGetFineMaster.GetOutputParamValue("@Rmessage"));
                List<FineMasterList> fineMasterRows = new List<FineMasterList>();
                if (dsInsertTrack != null)
                {
                    // An empty first table replaces the procedure's code and message with code "0"
                    // and a fixed not-found text, even when the action was not a lookup. A save or
                    // delete that returns no rows is reported this way.
                    if (dsInsertTrack.Tables[0].Rows.Count > 0)
                    {
                        
                        foreach (DataRow dtrw in dsInsertTrack.Tables[0].Rows)
                        {
                            // Each column is read by name. A missing column, or a DBNull in any
                            // integer column, throws, which discards all mapped rows and returns
                            // the catch response. DBNull in Months or CreatedOn becomes an empty
                            // string.
                            fineMasterRows.Add(new FineMasterList()
                            {
                                BranchId = Convert.ToInt32(dtrw["BranchId"]),
                                FineMasterId = Convert.ToInt32(dtrw["FineMasterId"]),
                                MonthValue = Convert.ToInt32(dtrw["MonthValue"]),
                                Months =  Convert.ToString(dtrw["Months"]),
                                FineStartDay = Convert.ToInt32(dtrw["FineStartDay"]),
                                FineEndDay = Convert.ToInt32(dtrw["FineEndDay"]),
                                FineAmt = Convert.ToInt32(dtrw["FineAmt"]),
                                CreatedBy = Convert.ToInt32(dtrw["CreatedBy"]),
                                CreatedOn = Convert.ToString(dtrw["CreatedOn"])
                            });
                        }
                        // One FineMasterBO carries all rows. For example, a get returning five
                        // rules gives RecordCount 5 and a single wrapper with a five-entry list.
                        var lstresp = new List<FineMasterBO> { new FineMasterBO { fineMasterList = fineMasterRows } };
                        obj.responseCode = status;
                        obj.responseMessage = message;
                        obj.RecordCount = dsInsertTrack.Tables[0].Rows.Count;
                        obj.responseObject = lstresp;
                    }
                    else
                    {
                        obj.responseMessage = "Record not exist in database";
                        obj.RecordCount = 0;
                        obj.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // RecordCount is not set here. It keeps the fresh response object's starting
                // value, since the success path assigns it only after every row has mapped.
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
    }
}
