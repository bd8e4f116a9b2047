/*
 * Both methods run a SQL Server stored procedure and return its first result table as one JSON
 * string inside a ResponseSlcBO. The connection string is read from the "Setting" hashtable in the
 * current HTTP application state, so these methods only work inside a live request where that
 * entry is set. Dates arrive as dd-MM-yyyy text and are sent as yyyy-MM-dd strings; empty dates
 * fall back to the server's current date. Every exception is caught and turned into responseCode
 * "0" with the exception message, so callers check the response rather than catch.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {
        /// <summary>
        /// Sends the student's cheque fields only when Action equals "save" in any letter case. For
        /// any other action it sends Action and StudentId and sets each cheque field to DBNull. It
        /// returns the procedure's output code and message with the serialized first table.
        /// </summary>
        public ResponseSlcBO SaveUpdateSecurityCheckDetails(SlcBO objSlcBO)
        {
            ResponseSlcBO objResponseSlcBO = new ResponseSlcBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                // If HttpContext.Current or the "Setting" entry is null, the indexer call below
                // throws, and the catch block reports it as code "0".
                Hashtable settingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)settingTable["ConnectionString"];
                string dtasstring = string.Empty;


                CommandExecutor exec = new CommandExecutor(connectionString, true);
                DataSet ds1 = new DataSet();
                // This name goes with the result set, but the code below reads the table by index
                // 0, so the name does not affect the lookup.
                string[] strTableName = { "Student Master" };

                SpParameters spmt = new SpParameters(RdbmsType.SqlServer);
                spmt.Add("@Action", DbType.String, objSlcBO.Action, ParameterDirection.Input);
                var SecurityChequeIssueDate = objSlcBO.SecurityChequeIssueDate;
                var SecurityChequeReceiveDate = objSlcBO.SecurityChequeReceiveDate;
                // Any casing of "save" matches, such as "Save" or "SAVE". A null Action throws
                // here, and the catch block reports it.
                if (objSlcBO.Action.ToLower() == "save")
                {

                    spmt.Add("@StudentId", DbType.Int32, objSlcBO.StudentId, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeNo", DbType.String, objSlcBO.SecurityChequeNo, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeIssuedTo", DbType.String, objSlcBO.SecurityChequeIssuedTo, ParameterDirection.Input);
                    // The amount is passed as a string, so the stored procedure does any numeric
                    // conversion.
                    spmt.Add("@SecurityChequeAmount", DbType.String, objSlcBO.SecurityChequeAmount, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeReceiverName", DbType.String, objSlcBO.SecurityChequeReceiverName, ParameterDirection.Input);

                    if (!String.IsNullOrEmpty(SecurityChequeIssueDate))
                    {
                        // ParseExact needs two-digit day and month values with dashes. Input such
                        // as "5-3-2024" or an ISO-style string throws FormatException, which ends
                        // the whole call with code "0".
                        DateTime date = DateTime.ParseExact(SecurityChequeIssueDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spmt.Add("@SecurityChequeIssueDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // An empty or null date is replaced by the server's local date, not
                        // rejected.
                        spmt.Add("@SecurityChequeIssueDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    if (!String.IsNullOrEmpty(SecurityChequeReceiveDate))
                    {
                        DateTime date = DateTime.ParseExact(SecurityChequeReceiveDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spmt.Add("@SecurityChequeReceiveDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        spmt.Add("@SecurityChequeReceiveDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }


                }
                else
                {
                    // For non-save actions StudentId is still sent, because it is the only value
                    // the procedure gets besides Action.
                    spmt.Add("@StudentId", DbType.Int32, objSlcBO.StudentId, ParameterDirection.Input);

                    // DBNull makes each cheque parameter arrive as SQL NULL, so the procedure
                    // receives the same parameter set on both branches.
                    spmt.Add("@SecurityChequeNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeIssuedTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeReceiverName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeIssueDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spmt.Add("@SecurityChequeReceiveDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                // These output parameters are read back only after ExecuteDataSet returns.
                spmt.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spmt.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                exec.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SaveUpdateSecurityCheckDetails]", ds1, strTableName, spmt);
                // Convert.ToString gives an empty string for null or DBNull, so a missing output
                // becomes "" rather than an exception.
                string responseCode = Convert.ToString(spmt.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spmt.GetOutputParamValue("@Rmessage"));
                if (ds1 != null)
                {
                    // If the procedure returns no result set, Tables[0] throws, and the catch
                    // block reports the error instead of "Record not exist".
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            // Newtonsoft serializes the DataTable as a JSON array with one object
                            // per row, keyed by column name.
                            dtasstring = JsonConvert.SerializeObject(ds1.Tables[0]);
                        }
                        List<SlcBO> _objslc = new List<SlcBO>();
                        // The response always holds one SlcBO that wraps the JSON, while
                        // RecordCount holds the row count. For example, three rows give
                        // RecordCount 3 and a one-item list.
                        _objslc.Add(new SlcBO() { dtasstring = dtasstring });
                        objResponseSlcBO.responseCode = responseCode;
                        objResponseSlcBO.responseMessage = responseMessage;
                        objResponseSlcBO.RecordCount = ds1.Tables[0].Rows.Count;
                        objResponseSlcBO.responseObject = _objslc;

                    }
                    else
                    {
                        // With zero rows, the procedure's own code and message are dropped and
                        // replaced by "0" and this fixed text.
                        objResponseSlcBO.responseMessage = "Record not exist in database";
                        objResponseSlcBO.RecordCount = 0;
                        objResponseSlcBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Code "0" is used both for errors and for empty results, so only responseMessage
                // tells them apart.
                objResponseSlcBO.responseCode = "0";
                objResponseSlcBO.responseMessage = ex.Message;
            }
            return objResponseSlcBO;
        }
        /// <summary>
        /// Runs a report query filtered by branch, class and date range. It shapes the result the
        /// same way as the save method: JSON of the first table, row count, and the output code and
        /// message.
        /// </summary>
        public ResponseSlcBO GetSecuritySlcReportModel(SlcBO objSlcBO)
        {
            ResponseSlcBO objResponseSlcBO = new ResponseSlcBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable settingTable = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionString = (string)settingTable["ConnectionString"];
                string dtasstring = string.Empty;


                CommandExecutor exec = new CommandExecutor(connectionString, true);
                DataSet ds1 = new DataSet();
                string[] strTableName = { "Slc" };

                SpParameters spmt = new SpParameters(RdbmsType.SqlServer);

                spmt.Add("@BranchId", DbType.Int32, objSlcBO.BranchId, ParameterDirection.Input);
                // ClassId is passed as a string, not Int32 like BranchId.
                spmt.Add("@ClassId", DbType.String, objSlcBO.ClassId, ParameterDirection.Input);
                // If both dates are empty, FromDate and ToDate both become the current date, which
                // gives a single-day range.
                if (!String.IsNullOrEmpty(objSlcBO.ToDate))
                {
                    DateTime date = DateTime.ParseExact(objSlcBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spmt.Add("@ToDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spmt.Add("@ToDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                if (!String.IsNullOrEmpty(objSlcBO.FromDate))
                {
                    DateTime date = DateTime.ParseExact(objSlcBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spmt.Add("@FromDate", DbType.String, date.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spmt.Add("@FromDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                spmt.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spmt.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The same ParseExact rules apply as in the save method: a date not in exact
                // dd-MM-yyyy form throws before this call runs.
                exec.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetSecuritySlcReportModel", ds1, strTableName, spmt);
                string responseCode = Convert.ToString(spmt.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spmt.GetOutputParamValue("@Rmessage"));
                if (ds1 != null)
                {
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        // Only the first table is serialized, so any further result sets from the
                        // procedure are ignored.
                        dtasstring = JsonConvert.SerializeObject(ds1.Tables[0]);

                        List<SlcBO> _objslc = new List<SlcBO>();
                        _objslc.Add(new SlcBO() { dtasstring = dtasstring });
                        objResponseSlcBO.responseCode = responseCode;
                        objResponseSlcBO.responseMessage = responseMessage;
                        objResponseSlcBO.RecordCount = ds1.Tables[0].Rows.Count;
                        objResponseSlcBO.responseObject = _objslc;

                    }
                    else
                    {
                        // An empty report returns code "0" here, which is the same code the catch
                        // block uses for failures.
                        objResponseSlcBO.responseMessage = "Record not exist in database";
                        objResponseSlcBO.RecordCount = 0;
                        objResponseSlcBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // responseObject and RecordCount keep their defaults here, so only code and
                // message carry the failure.
                objResponseSlcBO.responseCode = "0";
                objResponseSlcBO.responseMessage = ex.Message;
            }
            return objResponseSlcBO;
        }
    }
}
