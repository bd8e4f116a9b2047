/*
 * Builds fee collection summaries for a branch and school, over an optional date range.
 * GetTotalSummary and GetTotalSummaryScholar follow the same path. Each converts the request's
 * day-first date text to year-first text and calls its stored procedure, Fee.TotalSummary or
 * Fee.TotalSummaryScholar. Each then maps the first result table into per-receipt rows and the
 * second into per-particular payment-mode totals, returning both lists inside one TotalSummaryBO.
 * The Scholar variant also reads DisplayBranchName, UPI, BankTransfer, and a total taken from
 * Paid. Exceptions are caught and returned as code "0" with the exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Net.Http;
using System.Runtime.Remoting;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace BusinessLayer.GALMEVIO.API
{
    public class TotalSummary
    {
        static TotalSummary objectTotalSummary;
        /// <summary>
        /// Created on the first read and then returned for every later read, so all callers share
        /// one object.
        /// </summary>
        public static TotalSummary _getInstance
        {
            get
            {
                if (objectTotalSummary == null)
                {
                    objectTotalSummary = new TotalSummary();
                }
                return objectTotalSummary;
            }
        }
        public List<BO.TotalSummaryList> objTotalSummaryList { get; set; }
        public List<BO.TotalSummaryCounterList> objTotalSummaryCounterList { get; set; }

        public BO.ResponseTotalSummaryBO GetTotalSummary(BO.TotalSummaryBO objTotalSummaryBO)
        {
            BO.ResponseTotalSummaryBO objResponseTotalSummaryBO = new BO.ResponseTotalSummaryBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htParamList = new Hashtable();

                // The connection string comes from the application-wide Setting hashtable, so the
                // call depends on HttpContext.Current being set; without it the dereference throws
                // into the catch.
                string connectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable objDataTable = new DataTable();
                dal.CommandExecutor _cmdExe = new dal.CommandExecutor(connectionString, true);
                // Two result sets are expected from the procedure, and both are read below by
                // index 0 and 1.
                string[] tablename = { "TotalSummary", "TotalSummaryCounter" };
                dal.SpParameters _param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                _param.Add("@BranchId", System.Data.DbType.Int32, objTotalSummaryBO.BranchId, System.Data.ParameterDirection.Input);
                _param.Add("@SchoolId", System.Data.DbType.Int32, objTotalSummaryBO.SchoolId, System.Data.ParameterDirection.Input);
                // A null or empty FromDate sends NULL, leaving that end of the range open.
                // Otherwise the text must be a two-digit day, a two-digit month and a four-digit
                // year joined by dashes, or ParseExact throws FormatException and the call returns
                // code "0".
                if (!string.IsNullOrEmpty(objTotalSummaryBO.FromDate))
                {
                    var answerFromDate = DateTime.ParseExact(objTotalSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The parsed value is re-sent as yyyy-MM-dd text, so day and month trade
                    // places with the year. InvariantCulture keeps parsing the same whatever the
                    // server's culture.
                    _param.Add("@FromDate", System.Data.DbType.String, answerFromDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    _param.Add("@FromDate", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // ToDate follows the same rule independently, and nothing here checks that
                // FromDate comes before ToDate.
                if (!string.IsNullOrEmpty(objTotalSummaryBO.ToDate))
                {
                    var answerToDate = DateTime.ParseExact(objTotalSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    _param.Add("@ToDate", System.Data.DbType.String, answerToDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    _param.Add("@ToDate", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                _param.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                _param.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                _cmdExe.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.TotalSummary", ds, tablename, _param);
                List<BO.TotalSummaryList> summaryList = new List<BO.TotalSummaryList>();
                List<BO.TotalSummaryCounterList> summaryCounterList = new List<BO.TotalSummaryCounterList>();
                // The outputs are read after execution; the Int16 code is turned into a string, so
                // 1 becomes "1".
                string resCode = System.Convert.ToString(_param.GetOutputParamValue("@Rcode"));
                string resMessage = System.Convert.ToString(_param.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Counter rows from the second table are read only when the first table has
                    // rows. An empty first table still yields a response with two empty lists,
                    // RecordCount 0, and the procedure's code and message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow rdr in ds.Tables[0].Rows)
                        {
                            // Only BranchId, Receiptno, StudentId and Balance accept DBNull,
                            // mapping it to null. GrossPayable through Paid must be non-null,
                            // because Convert.ToInt32 on DBNull throws and sends the whole call to
                            // the catch. If these columns arrive as decimals, Convert.ToInt32
                            // rounds half to even, so 10.5 becomes 10 and 11.5 becomes 12.
                            summaryList.Add(new BO.TotalSummaryList
                            {
                                BranchId = rdr["BranchId"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["BranchId"]),
                                Receiptno = rdr["Receiptno"] == DBNull.Value ? (int?)null :  Convert.ToInt32(rdr["Receiptno"]),
                                StudentId = rdr["StudentId"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["StudentId"]),
                                StudentName = Convert.ToString(rdr["StudentName"]),
                                FatherName = Convert.ToString(rdr["FatherName"]),
                                MotherName = Convert.ToString(rdr["MotherName"]),
                                ClassMasterName = Convert.ToString(rdr["ClassMasterName"]),
                                SectionName = Convert.ToString(rdr["SectionName"]),
                                PaidDate = Convert.ToString(rdr["PaidDate"]),
                                PaidStatus = Convert.ToString(rdr["PaidStatus"]),
                                PaymentMode = Convert.ToString(rdr["PaymentMode"]),
                                BankName = Convert.ToString(rdr["BankName"]),
                                ChequeDDCardNo = Convert.ToString(rdr["ChequeDDCardNo"]),
                                Remarks = Convert.ToString(rdr["Remarks"]),
                                EnrollmentNo = Convert.ToString(rdr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(rdr["AdmissionNumber"]),
                                AdmissionStatus = Convert.ToString(rdr["AdmissionStatus"]),
                                GrossPayable = Convert.ToInt32(rdr["GrossPayable"]),
                                BothDiscount = Convert.ToInt32(rdr["BothDiscount"]),
                                NetPayable = Convert.ToInt32(rdr["NetPayable"]),
                                Cash = Convert.ToInt32(rdr["Cash"]),
                                Cheque = Convert.ToInt32(rdr["Cheque"]),
                                Swipe = Convert.ToInt32(rdr["Swipe"]),
                                Online = Convert.ToInt32(rdr["Online"]),
                                Paid = Convert.ToInt32(rdr["Paid"]),
                                Balance = rdr["Balance"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Balance"]),
                                BranchCode = Convert.ToString(rdr["BranchCode"]),
                                Months = Convert.ToString(rdr["Months"])
                            });
                        }
                        // Every counter column except Particulars is nullable, so a missing
                        // payment-mode total stays null rather than becoming 0.
                        foreach (DataRow rdr in ds.Tables[1].Rows)
                        {
                            summaryCounterList.Add(new BO.TotalSummaryCounterList
                            {
                                Particulars = Convert.ToString(rdr["Particulars"]),
                                Cash = rdr["Cash"]==DBNull.Value?(int?)null: Convert.ToInt32(rdr["Cash"]),
                                Cheque = rdr["Cheque"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Cheque"]),
                                Swipe = rdr["Swipe"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Swipe"]),
                                Online = rdr["Online"]==DBNull.Value?(int?)null:Convert.ToInt32(rdr["Online"])
                            });
                        }
                    }
                    // Both lists travel together in a single TotalSummaryBO inside a one-element
                    // list, which becomes responseObject.
                    List<BO.TotalSummaryBO> totalSummaryBO = new List<BO.TotalSummaryBO>();
                    totalSummaryBO.Add(new BO.TotalSummaryBO
                    {
                        totalSummaryList = summaryList,
                        totalSummaryCounterList = summaryCounterList

                    });
                    objResponseTotalSummaryBO.responseCode = resCode;
                    // RecordCount counts only the receipt rows of the first table, not the counter
                    // rows.
                    objResponseTotalSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseTotalSummaryBO.responseObject = totalSummaryBO;
                    objResponseTotalSummaryBO.responseMessage = resMessage;
                }
            }
            catch (Exception ex)
            {
                // On any exception, RecordCount is reset to 0 and responseObject is left unset, so
                // callers see code "0" with the exception message and no data.
                objResponseTotalSummaryBO.responseCode = "0";
                objResponseTotalSummaryBO.RecordCount = 0;
                objResponseTotalSummaryBO.responseMessage = ex.Message;
            }

            return objResponseTotalSummaryBO;
        }



        /// <summary>
        /// Same flow as GetTotalSummary, against Fee.TotalSummaryScholar. Each receipt row also
        /// takes DisplayBranchName, and each counter row also takes UPI, BankTransfer and a Total,
        /// so the procedure's result tables must contain those columns.
        /// </summary>
        public BO.ResponseTotalSummaryBO GetTotalSummaryScholar(BO.TotalSummaryBO objTotalSummaryBO)
        {
            BO.ResponseTotalSummaryBO objResponseTotalSummaryBO = new BO.ResponseTotalSummaryBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htParamList = new Hashtable();

                string connectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable objDataTable = new DataTable();
                dal.CommandExecutor _cmdExe = new dal.CommandExecutor(connectionString, true);
                string[] tablename = { "TotalSummary", "TotalSummaryCounter" };
                dal.SpParameters _param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                _param.Add("@BranchId", System.Data.DbType.Int32, objTotalSummaryBO.BranchId, System.Data.ParameterDirection.Input);
                _param.Add("@SchoolId", System.Data.DbType.Int32, objTotalSummaryBO.SchoolId, System.Data.ParameterDirection.Input);
                // The same date rule applies: null or empty sends NULL, and other text must parse
                // as dd-MM-yyyy or the call ends in the catch.
                if (!string.IsNullOrEmpty(objTotalSummaryBO.FromDate))
                {
                    var answerFromDate = DateTime.ParseExact(objTotalSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    _param.Add("@FromDate", System.Data.DbType.String, answerFromDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    _param.Add("@FromDate", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objTotalSummaryBO.ToDate))
                {
                    var answerToDate = DateTime.ParseExact(objTotalSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The date goes to the procedure as yyyy-MM-dd text rather than as a date
                    // value.
                    _param.Add("@ToDate", System.Data.DbType.String, answerToDate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    _param.Add("@ToDate", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                _param.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                _param.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                // The procedure fills ds; its output code and message are read only after it
                // returns.
                _cmdExe.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.TotalSummaryScholar", ds, tablename, _param);
                List<BO.TotalSummaryList> objTotalSummaryList = new List<BO.TotalSummaryList>();
                List<BO.TotalSummaryCounterList> objTotalSummaryCounterList = new List<BO.TotalSummaryCounterList>();
                string resCode = System.Convert.ToString(_param.GetOutputParamValue("@Rcode"));
                string resMessage = System.Convert.ToString(_param.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // As in GetTotalSummary, the second table is read only when the first has
                    // rows.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow rdr in ds.Tables[0].Rows)
                        {
                            // DisplayBranchName goes through Convert.ToString, so a DBNull becomes
                            // an empty string. The other columns follow the same null rules as in
                            // GetTotalSummary: only BranchId, Receiptno, StudentId and Balance may
                            // be DBNull.
                            objTotalSummaryList.Add(new BO.TotalSummaryList
                            {
                                BranchId = rdr["BranchId"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["BranchId"]),
                                Receiptno = rdr["Receiptno"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Receiptno"]),
                                StudentId = rdr["StudentId"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["StudentId"]),
                                StudentName = Convert.ToString(rdr["StudentName"]),
                                FatherName = Convert.ToString(rdr["FatherName"]),
                                MotherName = Convert.ToString(rdr["MotherName"]),
                                ClassMasterName = Convert.ToString(rdr["ClassMasterName"]),
                                SectionName = Convert.ToString(rdr["SectionName"]),
                                PaidDate = Convert.ToString(rdr["PaidDate"]),
                                PaidStatus = Convert.ToString(rdr["PaidStatus"]),
                                PaymentMode = Convert.ToString(rdr["PaymentMode"]),
                                BankName = Convert.ToString(rdr["BankName"]),
                                ChequeDDCardNo = Convert.ToString(rdr["ChequeDDCardNo"]),
                                Remarks = Convert.ToString(rdr["Remarks"]),
                                EnrollmentNo = Convert.ToString(rdr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(rdr["AdmissionNumber"]),
                                AdmissionStatus = Convert.ToString(rdr["AdmissionStatus"]),
                                DisplayBranchName = Convert.ToString(rdr["DisplayBranchName"]),
                                GrossPayable = Convert.ToInt32(rdr["GrossPayable"]),
                                BothDiscount = Convert.ToInt32(rdr["BothDiscount"]),
                                NetPayable = Convert.ToInt32(rdr["NetPayable"]),
                                Cash = Convert.ToInt32(rdr["Cash"]),
                                Cheque = Convert.ToInt32(rdr["Cheque"]),
                                Swipe = Convert.ToInt32(rdr["Swipe"]),
                                Online = Convert.ToInt32(rdr["Online"]),
                                Paid = Convert.ToInt32(rdr["Paid"]),
                                Balance = rdr["Balance"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Balance"]),
                                BranchCode = Convert.ToString(rdr["BranchCode"]),
                                Months = Convert.ToString(rdr["Months"])
                            });
                        }
                        foreach (DataRow rdr in ds.Tables[1].Rows)
                        {
                            // Total is filled from the Paid column, not from a column named Total.
                            // Each named column must exist in the second table, since the DataRow
                            // indexer throws ArgumentException for a missing name and the whole
                            // call then returns code "0".
                            objTotalSummaryCounterList.Add(new BO.TotalSummaryCounterList
                            {
                                Particulars = Convert.ToString(rdr["Particulars"]),
                                Cash = rdr["Cash"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Cash"]),
                                Cheque = rdr["Cheque"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Cheque"]),
                                Swipe = rdr["Swipe"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Swipe"]),
                                Online = rdr["Online"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Online"]),
                                UPI = rdr["UPI"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["UPI"]),
                                BankTransfer = rdr["BankTransfer"] == DBNull.Value ? (int?)null : Convert.ToInt32(rdr["BankTransfer"]),
                                Total =rdr["Paid"]== DBNull.Value ? (int?)null : Convert.ToInt32(rdr["Paid"]),
                            });
                        }
                    }
                    List<BO.TotalSummaryBO> totalSummaryBO = new List<BO.TotalSummaryBO>();
                    totalSummaryBO.Add(new BO.TotalSummaryBO
                    {
                        totalSummaryList = objTotalSummaryList,
                        totalSummaryCounterList = objTotalSummaryCounterList

                    });
                    objResponseTotalSummaryBO.responseCode = resCode;
                    // RecordCount reflects only the first table's row count.
                    objResponseTotalSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseTotalSummaryBO.responseObject = totalSummaryBO;
                    objResponseTotalSummaryBO.responseMessage = resMessage;
                }
            }
            catch (Exception ex)
            {
                // Errors reset RecordCount to 0 and carry the exception message under code "0"; no
                // partial lists are returned.
                objResponseTotalSummaryBO.responseCode = "0";
                objResponseTotalSummaryBO.RecordCount = 0;
                objResponseTotalSummaryBO.responseMessage = ex.Message;
            }

            return objResponseTotalSummaryBO;
        }



    }
}
