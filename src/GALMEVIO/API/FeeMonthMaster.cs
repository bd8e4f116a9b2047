/*
 * Builds and runs a stored-procedure call that saves, reads or deletes fee-month entries for a
 * branch, then turns the first result table into a response object. The Action string decides
 * which inputs carry values and which are sent as database nulls. After the call, the procedure's
 * output code and message are copied into the response together with the mapped rows. Any
 * exception is caught and returned as a response with code "0" and the exception text instead of
 * being thrown to the caller.
 */
using BusinessLayer.GALMEVIO.BO;
using Razorpay.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class FeeMonthMaster
    {
        public List<FeeMonthMasterList> objFeeMonthMasterList { get; set; }
        private static FeeMonthMaster feeMonthMaster;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read,
        /// so all callers share one FeeMonthMaster.
        /// </summary>
        public static FeeMonthMaster _getInstance
        {
            get
            {
                if (feeMonthMaster == null)
                {
                    feeMonthMaster = new FeeMonthMaster();
                }
                return feeMonthMaster;
            }
        }

        public ResponseFeeMonthMasterBO SaveUpdateGetFeeMonthMaster(FeeMonthMasterBO objFeeMonthMasterBO)
        {
            ResponseFeeMonthMasterBO responseFeeMonthMasterBO = new ResponseFeeMonthMasterBO();

            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                dal.CommandExecutor cmde = null;
                Hashtable setting = new Hashtable();
                // If application state has no "Setting" entry, the cast yields null and indexing
                // it throws, which the catch turns into an error response.
                cmde = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                ds = new DataSet();
                string[] TableNames = { "Fee MonthMaster" };
                dal.SpParameters sps = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sps.Add("@Action", DbType.String, objFeeMonthMasterBO.Action, ParameterDirection.Input);

                string months = ""; 
                int branchId = 0,monthOrder = 0, monthValue = 0;
                // Each pass overwrites the four locals, so with several entries only the last one
                // reaches the parameters. For example, entries for branch 3 and then branch 5 send
                // @BranchId 5. An empty list leaves 0, 0, "" and 0, and a null list throws into
                // the catch.
                if (objFeeMonthMasterBO.Action.ToLower() == "save")
                {
                    foreach (FeeMonthMasterList objFeeMonthMasterList in objFeeMonthMasterBO.feeMonthMasterList)
                    {
                        branchId = objFeeMonthMasterList.BranchId;
                        monthOrder = objFeeMonthMasterList.MonthOrder;
                        months = objFeeMonthMasterList.Months;
                        monthValue =  objFeeMonthMasterList.MonthValue;

                    }
                    sps.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sps.Add("@MonthOrder", DbType.Int32, monthOrder, ParameterDirection.Input);
                    sps.Add("@Months", DbType.String , months, ParameterDirection.Input);
                    sps.Add("@MonthValue", DbType.String, monthValue, ParameterDirection.Input);
                }

                else if (objFeeMonthMasterBO.Action.ToLower() == "get")
                {
                    // Only BranchId is taken from the list here; order, name and value go to the
                    // procedure as DBNull.
                    foreach (FeeMonthMasterList objFeeMonthMasterList in objFeeMonthMasterBO.feeMonthMasterList)
                    {
                        branchId = objFeeMonthMasterList.BranchId;
                       
                    }
                    sps.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sps.Add("@MonthOrder", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sps.Add("@Months", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sps.Add("@MonthValue", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                else if (objFeeMonthMasterBO.Action.ToLower() == "delete")
                {
                    // Delete identifies the entry by branch and month value, again taken from the
                    // last list entry; order and name are sent as nulls.
                    foreach (FeeMonthMasterList objFeeMonthMasterList in objFeeMonthMasterBO.feeMonthMasterList)
                    {
                        branchId = objFeeMonthMasterList.BranchId;
                        monthValue = objFeeMonthMasterList.MonthValue;

                    }
                    sps.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sps.Add("@MonthOrder", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sps.Add("@Months", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sps.Add("@MonthValue", DbType.String , monthValue, ParameterDirection.Input);
                }

                //  //==================================For Output Parameter====================================================//  
                sps.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sps.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The result is loaded into ds, and the rows are then read by position as
                // Tables[0], not by the "Fee MonthMaster" name.
                cmde.ExecuteDataSet
                    (CommandType.StoredProcedure, "Fee.AddUpdateGetFeeMonthMaster", ds, TableNames, sps);
                var responseCode = Convert.ToString(sps.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sps.GetOutputParamValue("@Rmessage"));

                // This list is local to the call, so concurrent requests keep their own rows.
                List<FeeMonthMasterList> feeMonthMasterRows = new List<FeeMonthMasterList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToInt32 throws on a DBNull cell. That sends the whole call to
                        // the catch and discards any rows already mapped.
                        foreach (DataRow dataRowFeeMonthMaster in ds.Tables[0].Rows)
                        {
                            feeMonthMasterRows.Add(new FeeMonthMasterList()
                            {                             
                                BranchId = Convert.ToInt32(dataRowFeeMonthMaster["BranchId"]),
                                MonthOrder = Convert.ToInt32(dataRowFeeMonthMaster["MonthOrder"]),
                                Months = Convert.ToString(dataRowFeeMonthMaster["Months"]),
                                MonthValue = Convert.ToInt32(dataRowFeeMonthMaster["MonthValue"])
                            });
                        }
                        // Rows are wrapped in a one-element list of FeeMonthMasterBO, and
                        // RecordCount is the row count, so 12 rows give RecordCount 12.
                        var responseobject = new List<FeeMonthMasterBO>()
                        {
                            new FeeMonthMasterBO() { feeMonthMasterList = feeMonthMasterRows }
                        };
                        responseFeeMonthMasterBO.responseCode = responseCode;
                        responseFeeMonthMasterBO.responseMessage = responseMessage;
                        responseFeeMonthMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseFeeMonthMasterBO.responseObject = responseobject;
                    }
                    else
                    {
                        // For any action, an empty first table replaces the procedure's own code
                        // and message with "0" and this fixed text. responseObject stays unset in
                        // that case.
                        responseFeeMonthMasterBO.responseMessage = "Record not exist in database";
                        responseFeeMonthMasterBO.RecordCount = 0;
                        responseFeeMonthMasterBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace str1 = new StackTrace();
                // Only code and message are set here; RecordCount and responseObject keep the
                // defaults of a new ResponseFeeMonthMasterBO.
                responseFeeMonthMasterBO.responseCode = "0";
                responseFeeMonthMasterBO.responseMessage = ex.Message;
            }
            return responseFeeMonthMasterBO;
        }

    }
}
