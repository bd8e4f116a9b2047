/*
 * Wraps three SQL Server stored procedures that report students' outstanding fee balances and sent
 * notifications, and turns each result into a ResponseFeeBalanceSMSBO. Every method follows the
 * same path. It reads the connection string from the application-wide "Setting" hashtable, builds
 * an SpParameters list from the request object, and runs the procedure through CommandExecutor
 * into a DataSet. It then reads the @Rcode and @Rmessage outputs and maps the first table. The two
 * fee-balance methods copy each row into a FeeBalanceSMSBO, while the report method returns the
 * whole table as one JSON string, and every method returns any exception inside the response
 * instead of throwing it.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class FeeBalanceSMS
    {
        /// <summary>
        /// Backing field for _getInstance; it is null until the first read of that property creates
        /// the instance that all later reads share.
        /// </summary>
        static FeeBalanceSMS feeBalanceSMS;

        /// <summary>
        /// Creates the instance on first use and returns the same object afterwards, so the
        /// objFeeBalanceSMSBOList property below is shared by every caller that goes through this
        /// accessor.
        /// </summary>
        public static FeeBalanceSMS _getInstance
        {
            get
            {
                if (feeBalanceSMS == null)
                {
                    feeBalanceSMS = new FeeBalanceSMS();
                }
                return feeBalanceSMS;
            }
        }

        /// <summary>
        /// In this class only GetNotificationReport assigns this property; the two fee-balance
        /// methods declare local lists of the same name that hide it.
        /// </summary>
        public List<FeeBalanceSMSBO> objFeeBalanceSMSBOList { get; set; }

        /// <summary>
        /// Runs the fee-balance procedure for one branch, school, class and section over a range of
        /// month order numbers. It returns one FeeBalanceSMSBO per result row, with responseCode
        /// and responseMessage taken from the procedure's output parameters.
        /// </summary>
        public ResponseFeeBalanceSMSBO GetFeeBalanceSMS(FeeBalanceSMSBO objFeeBalanceSMSBO)
        {
            ResponseFeeBalanceSMSBO response = new ResponseFeeBalanceSMSBO();
            try
            {
                // The cast and lookup need a current HTTP request and an application "Setting"
                // entry; without them an exception is thrown here, and the catch block turns it
                // into the error response.
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = Convert.ToString(appSetting["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                // Name given to the first table the procedure returns; the rest of the method
                // reads that table only by index 0.
                String[] tname = { "Appraisal Form" };

                SpParameters pList = new SpParameters(RdbmsType.SqlServer);
                pList.Add("@BranchId", DbType.Int32, objFeeBalanceSMSBO.BranchId, ParameterDirection.Input);
                pList.Add("@SchoolId", DbType.Int32, objFeeBalanceSMSBO.SchoolId, ParameterDirection.Input);
                pList.Add("@ClassId", DbType.Int32, objFeeBalanceSMSBO.ClassId, ParameterDirection.Input);
                pList.Add("@SecId", DbType.Int32, objFeeBalanceSMSBO.SecId, ParameterDirection.Input);
                pList.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceSMSBO.MonthOrderFrom, ParameterDirection.Input);
                pList.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceSMSBO.MonthOrderTo, ParameterDirection.Input);
                pList.Add("@Action", DbType.String, objFeeBalanceSMSBO.Action, ParameterDirection.Input);
                // @Rcode and @Rmessage are written by the procedure and read back after the call;
                // @Rcode is a short integer that ends up as text in responseCode.
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Fee].[FeeBalance_30nov]", ds, tname, pList);
                string Rcode = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                // A new list is built for every call, so it holds only the rows from this call.
                List<FeeBalanceSMSBO> objFeeBalanceSMSBOList = new List<FeeBalanceSMSBO>();
                // The list is attached only when the first table has rows. With zero rows,
                // responseObject is not set and responseCode is not assigned here, while
                // responseMessage still carries the procedure's message.
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToString turns a DBNull column into an empty string, but
                        // Convert.ToInt32 throws on DBNull in StudentId or BranchId, and an absent
                        // column name throws too. Either case sends the whole call to the catch
                        // block, so no partial list is ever returned.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objFeeBalanceSMSBOList.Add
                              (
                                 new FeeBalanceSMSBO
                                 {
                                     StudentId = Convert.ToInt32(dr["StudentId"]),
                                     BranchId = Convert.ToInt32(dr["BranchId"]),
                                     StudentName = Convert.ToString(dr["StudentName"]),
                                     FatherName = Convert.ToString(dr["FatherName"]),
                                     MotherName = Convert.ToString(dr["MotherName"]),
                                     Class = Convert.ToString(dr["Class"]),
                                     Section = Convert.ToString(dr["Section"]),
                                     AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                     Adm = Convert.ToString(dr["Adm"]),
                                     BalanceMonths = Convert.ToString(dr["BalanceMonths"]),
                                     BalanceAmts = Convert.ToString(dr["BalanceAmts"]),
                                     MobileNo = Convert.ToString(dr["MobileNo"]),
                                     TotalPaid = Convert.ToString(dr["TotalPaid"]),
                                     LastPaidDate = Convert.ToString(dr["LastPaidDate"])
                                 }
                              );
                        }
                        response.responseObject = objFeeBalanceSMSBOList;
                        response.responseCode = Rcode;
                        // RecordCount is the table's row count, which here equals the length of
                        // the list just built.
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseMessage = Rmessage;
                    }
                    else
                    {
                        response.responseMessage = Rmessage;
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // "0" marks a failure; the exception message replaces the procedure's message, and
                // responseObject is left unset.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// Same flow as GetFeeBalanceSMS but against a different procedure. It sends two extra
        /// inputs, FeeGroupId and Amount (both as 32-bit integers), and reads two extra columns,
        /// Address and HostelName, from each row.
        /// </summary>
        public ResponseFeeBalanceSMSBO GetFeeBalanceNotification(FeeBalanceSMSBO objFeeBalanceSMSBO)
        {
            ResponseFeeBalanceSMSBO response = new ResponseFeeBalanceSMSBO();
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = Convert.ToString(appSetting["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                String[] tname = { "Appraisal Form" };

                SpParameters pList = new SpParameters(RdbmsType.SqlServer);
                pList.Add("@BranchId", DbType.Int32, objFeeBalanceSMSBO.BranchId, ParameterDirection.Input);
                pList.Add("@SchoolId", DbType.Int32, objFeeBalanceSMSBO.SchoolId, ParameterDirection.Input);
                pList.Add("@ClassId", DbType.Int32, objFeeBalanceSMSBO.ClassId, ParameterDirection.Input);
                pList.Add("@SecId", DbType.Int32, objFeeBalanceSMSBO.SecId, ParameterDirection.Input);
                pList.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceSMSBO.MonthOrderFrom, ParameterDirection.Input);
                pList.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceSMSBO.MonthOrderTo, ParameterDirection.Input);
                pList.Add("@Action", DbType.String, objFeeBalanceSMSBO.Action, ParameterDirection.Input);
                pList.Add("@FeeGroupId", DbType.Int32, objFeeBalanceSMSBO.FeeGroupId, ParameterDirection.Input);
                pList.Add("@Amount", DbType.Int32, objFeeBalanceSMSBO.Amount, ParameterDirection.Input);
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Fee].[FeeBalanceNotification]", ds, tname, pList);
                string Rcode = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                List<FeeBalanceSMSBO> objFeeBalanceSMSBOList = new List<FeeBalanceSMSBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Address and HostelName must also be present in the result set, or
                            // the column lookup throws and the call returns the error response
                            // with no rows.
                            objFeeBalanceSMSBOList.Add
                              (
                                 new FeeBalanceSMSBO
                                 {
                                     StudentId = Convert.ToInt32(dr["StudentId"]),
                                     BranchId = Convert.ToInt32(dr["BranchId"]),
                                     StudentName = Convert.ToString(dr["StudentName"]),
                                     FatherName = Convert.ToString(dr["FatherName"]),
                                     MotherName = Convert.ToString(dr["MotherName"]),
                                     Class = Convert.ToString(dr["Class"]),
                                     Section = Convert.ToString(dr["Section"]),
                                     AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                     Adm = Convert.ToString(dr["Adm"]),
                                     BalanceMonths = Convert.ToString(dr["BalanceMonths"]),
                                     BalanceAmts = Convert.ToString(dr["BalanceAmts"]),
                                     MobileNo = Convert.ToString(dr["MobileNo"]),
                                     TotalPaid = Convert.ToString(dr["TotalPaid"]),
                                     LastPaidDate = Convert.ToString(dr["LastPaidDate"]),
                                     Address = Convert.ToString(dr["Address"]),
                                     HostelName = Convert.ToString(dr["HostelName"]),
                                 }
                              );
                        }
                        response.responseObject = objFeeBalanceSMSBOList;
                        response.responseCode = Rcode;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseMessage = Rmessage;
                    }
                    else
                    {
                        response.responseMessage = Rmessage;
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }


        /// <summary>
        /// Runs the notification report for a branch, class and section over an optional date
        /// range. It returns the whole first result table as one JSON string instead of one object
        /// per row.
        /// </summary>
        public ResponseFeeBalanceSMSBO GetNotificationReport(FeeBalanceSMSBO objFeeBalanceSMSBO)
        {
            // Stays empty unless the first table has rows, and is read only inside that branch.
            string ReceiptSerializedDataList = string.Empty;
            ResponseFeeBalanceSMSBO response = new ResponseFeeBalanceSMSBO();
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = Convert.ToString(appSetting["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                String[] tname = { "Appraisal Form" };

                SpParameters pList = new SpParameters(RdbmsType.SqlServer);
                pList.Add("@BranchId", DbType.Int32, objFeeBalanceSMSBO.BranchId, ParameterDirection.Input);
                pList.Add("@ClassId", DbType.Int32, objFeeBalanceSMSBO.ClassId, ParameterDirection.Input);
                pList.Add("@SecId", DbType.Int32, objFeeBalanceSMSBO.SecId, ParameterDirection.Input);
                // A date arrives as day-month-year text with dashes and is rewritten as
                // year-month-day text before it is sent, while a null date is sent as DBNull. Any
                // other form, including an empty string, makes ParseExact throw FormatException,
                // which the catch block returns as responseCode "0".
                if (objFeeBalanceSMSBO.FromDate != null)
                {
                    DateTime FromDate = DateTime.ParseExact(objFeeBalanceSMSBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    pList.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    pList.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The upper bound follows the same rules as FromDate; the two are handled
                // separately, so either one can be null on its own.
                if (objFeeBalanceSMSBO.ToDate != null)
                {
                    DateTime ToDate = DateTime.ParseExact(objFeeBalanceSMSBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    pList.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    pList.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                pList.Add("@Action", DbType.String, objFeeBalanceSMSBO.Action, ParameterDirection.Input);
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Unlike the fee-balance methods, this call sends no SchoolId, month range or fee
                // inputs, only the location filters, the dates and Action.
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[GetNotificationReport]", ds, tname, pList);
                string Rcode = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                // This assigns the class property rather than a local variable; on the instance
                // from _getInstance that property is shared with every other caller.
                objFeeBalanceSMSBOList = new List<FeeBalanceSMSBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft serializes a DataTable as a JSON array with one object per
                        // row, keyed by column name, so callers receive the report columns without
                        // a fixed result type.
                        ReceiptSerializedDataList = JsonConvert.SerializeObject(ds.Tables[0]);
                        List<FeeBalanceSMSBO> ListObjBO = new List<FeeBalanceSMSBO>();
                        // The JSON is wrapped in a single FeeBalanceSMSBO, so on success
                        // responseObject has one element while RecordCount holds the row count.
                        // For example, a 12-row table gives a one-element list and RecordCount 12.
                        ListObjBO.Add(new FeeBalanceSMSBO
                        {
                            dtasstring = ReceiptSerializedDataList
                        });
                        response.responseObject = ListObjBO;
                        response.responseCode = Rcode;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseMessage = Rmessage;
                    }
                    else
                    {
                        response.responseMessage = Rmessage;
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }


    }
}
