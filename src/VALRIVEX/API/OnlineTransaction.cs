/*
 * Fetches a branch's online transaction report from GetOnlinetransactionReport, optionally bounded
 * by from and to dates, and returns the rows as TransactionList objects. Dates arrive as
 * day-month-year strings and are resent as year-month-day; an empty date leaves its parameter out.
 * The list is wrapped in one OnlineTransactionBO. Each outcome builds its own
 * ResponseOnlineTransaction, and every failure or empty outcome reports code "0".
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// The method works only on locals, so calls made through the shared _getInstance don't share
    /// data.
    /// </summary>
    public class OnlineTransaction
    {
        private static OnlineTransaction onlineTransaction;
        public static OnlineTransaction _getInstance
        {
            get
            {
                if (onlineTransaction == null)
                {
                    onlineTransaction = new OnlineTransaction();
                }
                return onlineTransaction;
            }
        }




        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private System.Collections.Generic.List<TransactionList> objTransactionList { get; set; }

        /// <summary>
        /// objResponse starts null, but each branch, the catch included, assigns a new response
        /// before returning, so callers never receive null.
        /// </summary>
        public ResponseOnlineTransaction GetOnlineTransactionList(OnlineTransactionBO objOT)
        {
            ResponseOnlineTransaction objResponse = null;
            try
            {
                System.Collections.Hashtable objParams = new System.Collections.Hashtable();
                CommandExecutor executor = new dal.CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet _Ds = new DataSet();
                string[] tableNames = new string[1] { "TransactionMaster" };
                SpParameters spParams;
                spParams = new SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@BranchId", System.Data.DbType.Int32, objOT.BranchId, System.Data.ParameterDirection.Input);
                // A null or empty FromDate sends no @FromDate at all rather than a null value. A
                // non-empty one must match dd-MM-yyyy exactly, or ParseExact throws and the catch
                // returns code "0".
                if (!string.IsNullOrEmpty(objOT.FromDate))
                {
                    DateTime dtFromDate = DateTime.ParseExact(objOT.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParams.Add("@FromDate", System.Data.DbType.String, dtFromDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }

                // Checked separately from FromDate, so either bound can be given without the
                // other.
                if (!string.IsNullOrEmpty(objOT.ToDate))
                {
                    DateTime dtToDate = DateTime.ParseExact(objOT.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParams.Add("@ToDate", System.Data.DbType.String, dtToDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }

                spParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                spParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                executor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetOnlinetransactionReport", _Ds, tableNames, spParams);

                string sRcode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sRmsg = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                // A fresh local list on each call; the private property of the same name is never
                // assigned.
                System.Collections.Generic.List<TransactionList> objTransactionList = new System.Collections.Generic.List<TransactionList>();
                if (_Ds != null)
                {
                    // Rows are mapped only when exactly one table came back and it has rows. Zero
                    // rows, or any other table count, gives code "0" and "Record not exist",
                    // whatever @Rcode held.
                    if (_Ds.Tables.Count == 1 && _Ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drow in _Ds.Tables[0].Rows)
                        {
                            // Every column is read with Convert.ToString, so a DBNull becomes ""
                            // and nulls never fail the mapping. A column name missing from the
                            // result set still throws and ends in the catch.
                            objTransactionList.Add(new TransactionList
                            {
                                StudentId = Convert.ToString(drow["StudentId"]),
                                StudentName = Convert.ToString(drow["StudentName"]),
                                FatherName = Convert.ToString(drow["FatherName"]),
                                RecieptNo = Convert.ToString(drow["RecieptNo"]),
                                ChalanNo = Convert.ToString(drow["ChalanNo"]),
                                order_status = Convert.ToString(drow["order_status"]),
                                response_code = Convert.ToString(drow["response_code"]),
                                BranchId = Convert.ToString(drow["BranchId"]),
                                billing_name = Convert.ToString(drow["billing_name"]),
                                RequestSentdate = Convert.ToString(drow["RequestSentdate"]),
                                tracking_id = Convert.ToString(drow["tracking_id"]),
                                mer_amount = Convert.ToString(drow["mer_amount"]),
                                Amount = Convert.ToString(drow["Amount"]),
                                bank_ref_no = Convert.ToString(drow["bank_ref_no"]),
                                Trans_date = Convert.ToString(drow["Trans_date"]),
                                MobileNo1 = Convert.ToString(drow["MobileNo1"]),
                                payment_mode = Convert.ToString(drow["payment_mode"]),
                                card_name = Convert.ToString(drow["card_name"]),
                                status_message = Convert.ToString(drow["status_message"]),
                                AdmissionNumber = Convert.ToString(drow["AdmissionNumber"]),
                                ClassMasterName = Convert.ToString(drow["ClassMasterName"]),
                                SectionName = Convert.ToString(drow["SectionName"]),
                            });
                        }

                        // A one-element list holding a single OnlineTransactionBO that carries all
                        // the transaction rows.
                        System.Collections.Generic.List<OnlineTransactionBO> RonlineTransaction = new System.Collections.Generic.List<OnlineTransactionBO>();
                        RonlineTransaction.Add(new OnlineTransactionBO
                        {
                            transactionList = objTransactionList
                        });

                        objResponse = new ResponseOnlineTransaction();
                        objResponse.responseCode = sRcode;
                        // Equal to the number of TransactionList entries just built.
                        objResponse.RecordCount = _Ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = sRmsg;
                        objResponse.responseObject = RonlineTransaction;
                    }
                    else
                    {
                        objResponse = new ResponseOnlineTransaction();
                        objResponse.responseCode = "0";
                        objResponse.RecordCount = 0;
                        objResponse.responseMessage = "Record not exist";
                        objResponse.responseObject = null;
                    }

                }
                else
                {
                    objResponse = new ResponseOnlineTransaction();
                    objResponse.responseCode = "0";
                    objResponse.RecordCount = 0;
                    objResponse.responseMessage = "Something bed happend while fatching record please try again.";
                    objResponse.responseObject = null;
                }

                return objResponse;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Unlike the other failure branches, this one does not set RecordCount.
                objResponse = new ResponseOnlineTransaction();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
        }
    }
}
