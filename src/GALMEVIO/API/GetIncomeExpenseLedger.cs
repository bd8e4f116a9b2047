/*
 * Runs an income-expense ledger stored procedure for one branch and date range and wraps the
 * result in a ResponseIncomeExpenseLedgerBO. Both public methods build the same parameters: the
 * branch id, the from and to dates turned from day-month-year text into year-month-day text, and
 * two output parameters for a status code and message. They read the connection string from
 * ASP.NET application state and fill a DataSet from the procedure. The first method maps two
 * result sets into typed ledger and category lists, while the second runs a different procedure
 * and returns its first result set as a JSON string. Any exception is caught and returned as
 * response code "0" with the exception message instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.GALMEVIO.BO;
using BusinessLayer.GALMEVIO.API;
using System.Data.SqlClient;
using dal;
using System.Web;
using System.Net.Http;
using Newtonsoft.Json;

namespace BusinessLayer.GALMEVIO.API
{
    public class GetIncomeExpenseLedger
    {
        /// <summary>
        /// Holds the shared instance, created on the first read of _getInstance.
        /// </summary>
        private static GetIncomeExpenseLedger objectIncomeExpenseLedger;
        public GetIncomeExpenseLedger() { }
        /// <summary>
        /// Returns the same object on every read after the first. The constructor is public, so
        /// callers can still create separate instances.
        /// </summary>
        public static GetIncomeExpenseLedger _getInstance
        {
            get
            {
                if (objectIncomeExpenseLedger == null)
                {

                    objectIncomeExpenseLedger = new GetIncomeExpenseLedger();
                }
                return GetIncomeExpenseLedger.objectIncomeExpenseLedger;
            }
        }

        /// <summary>
        /// GetIncomeExpenseLedgerAPI sets this and objCategoryList to the lists it just mapped, and
        /// GetIncomeExpenseLedgerAPINewOne replaces both with empty lists. On the shared instance
        /// they hold whatever the most recent call left there.
        /// </summary>
        public List<BSStationaryList> objBSStationaryList { get; set; }
        public List<CategoryList> objCategoryList { get; set; }

        public ResponseIncomeExpenseLedgerBO GetIncomeExpenseLedgerAPI(BSStationaryListBO objIncomeExpenseLedgerBO)
        {
            ResponseIncomeExpenseLedgerBO obj = new ResponseIncomeExpenseLedgerBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hs = new Hashtable();
                // This works only inside an ASP.NET request whose application state holds a
                // "Setting" Hashtable. Otherwise the resulting exception ends in the catch block.
                string connection = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor cmdExecutor = new CommandExecutor(connection, true);
                string[] tableName = { "BSStationaryList", "CategoryList" };
                SpParameters inputOutParams = new SpParameters(dal.RdbmsType.SqlServer);

                // BranchId is passed through unchecked; the procedure decides what a zero or
                // unknown id returns.
                inputOutParams.Add("@BranchId", DbType.Int32, objIncomeExpenseLedgerBO.BranchId, ParameterDirection.Input);

                // Input must match "dd-MM-yyyy" exactly, so text like 31-01 followed by a
                // four-digit year is re-emitted year first as yyyy-MM-dd. Other formats make
                // ParseExact throw a FormatException, which ends in the catch block.
                if (!string.IsNullOrEmpty(objIncomeExpenseLedgerBO.Todate))
                {
                    DateTime dtTodate = DateTime.ParseExact(objIncomeExpenseLedgerBO.Todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    inputOutParams.Add("@Todate", DbType.String, dtTodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // A missing date falls back to the server's local current day. If both dates
                    // are empty, the range covers only today.
                    inputOutParams.Add("@Todate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                if (!string.IsNullOrEmpty(objIncomeExpenseLedgerBO.Fromdate))
                {
                    DateTime dtFromdate = DateTime.ParseExact(objIncomeExpenseLedgerBO.Fromdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    inputOutParams.Add("@Fromdate", DbType.String, dtFromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    inputOutParams.Add("@Fromdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                // These output values are only meaningful after ExecuteDataSet runs, which is why
                // they are read afterwards.
                inputOutParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputOutParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure must return at least two result sets. The code reads them by
                // position, Tables[0] and Tables[1], not by the names in tableName. A missing
                // second set throws when Tables[1] is read, and that is caught.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.IncomeExpenseLedgerReport", ds, tableName, inputOutParams);

                // These lists are local to the call, so concurrent requests through the shared
                // _getInstance object each fill their own lists.
                List<BSStationaryList> stationaryList = new List<BSStationaryList>();
                List<CategoryList> categoryList = new List<CategoryList>();
                // The Int16 code is converted to text, so a procedure code of 1 reaches the caller
                // as "1".
                string status = Convert.ToString(inputOutParams.GetOutputParamValue("@Rcode"));
                string msg = Convert.ToString(inputOutParams.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a DBNull column into an empty string, but
                            // Convert.ToInt32 throws on DBNull. A null CategoryId, TransactionId
                            // or Amount therefore fails the whole call. A decimal Amount is
                            // rounded to the nearest whole number.
                            stationaryList.Add(new BSStationaryList
                            {
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                HeadName = Convert.ToString(dr["HeadName"]),
                                TransactionDate = Convert.ToString(dr["TransactionDate"]),
                                Narration = Convert.ToString(dr["Narration"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                TransactionId = Convert.ToInt32(dr["TransactionId"]),
                                Amount = Convert.ToInt32(dr["Amount"]),
                                BranchName = Convert.ToString(dr["BranchName"])
                            });
                        }
                    }

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr1 in ds.Tables[1].Rows)
                        {
                            categoryList.Add(new CategoryList
                            {
                                BranchId = Convert.ToInt32(dr1["BranchId"]),
                                CategoryName = Convert.ToString(dr1["CategoryName"]),
                                CategoryId = Convert.ToInt32(dr1["CategoryId"]),
                            });
                        }
                    }

                    // The response always carries a one-element list whose single item holds both
                    // mapped lists.
                    List<BSStationaryListBO> objRes = new List<BSStationaryListBO>();
                    objRes.Add(new BSStationaryListBO
                    {
                        BSStationaryList = stationaryList,
                        CategoryList = categoryList
                    });
                    objBSStationaryList = stationaryList;
                    objCategoryList = categoryList;

                    obj.responseCode = status;
                    obj.responseObject = objRes;
                    // Counts rows from both result sets. For example, 3 ledger rows and 2
                    // categories give 5.
                    obj.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    obj.responseMessage = msg;
                }
            }
            catch (Exception ex)
            {
                // responseObject is not assigned here, so callers should check responseCode before
                // reading it.
                obj.responseCode = "0";
                obj.RecordCount = 0;
                obj.responseMessage = ex.Message;
            }
            return obj;
        }



      

        /// <summary>
        /// Uses the same parameters and error handling as GetIncomeExpenseLedgerAPI but calls
        /// IncomeExpenseLedgerReportNewOne. It returns only the first result set, serialized to
        /// JSON, rather than mapped lists.
        /// </summary>
        public ResponseIncomeExpenseLedgerBO GetIncomeExpenseLedgerAPINewOne(BSStationaryListBO objIncomeExpenseLedgerBO)
        {
            ResponseIncomeExpenseLedgerBO obj = new ResponseIncomeExpenseLedgerBO();
            string dtasstring = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable hs = new Hashtable();
                string connection = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor cmdExecutor = new CommandExecutor(connection, true);
                string[] tableName = { "BSStationaryList", "CategoryList" };
                SpParameters inputOutParams = new SpParameters(dal.RdbmsType.SqlServer);

                inputOutParams.Add("@BranchId", DbType.Int32, objIncomeExpenseLedgerBO.BranchId, ParameterDirection.Input);

                if (!string.IsNullOrEmpty(objIncomeExpenseLedgerBO.Todate))
                {
                    DateTime dtTodate = DateTime.ParseExact(objIncomeExpenseLedgerBO.Todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    inputOutParams.Add("@Todate", DbType.String, dtTodate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    inputOutParams.Add("@Todate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                if (!string.IsNullOrEmpty(objIncomeExpenseLedgerBO.Fromdate))
                {
                    DateTime dtFromdate = DateTime.ParseExact(objIncomeExpenseLedgerBO.Fromdate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    inputOutParams.Add("@Fromdate", DbType.String, dtFromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    inputOutParams.Add("@Fromdate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                inputOutParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputOutParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "IncomeExpenseLedgerReportNewOne", ds, tableName, inputOutParams);

                // Both properties are reset to empty lists, and this method never fills them.
                objBSStationaryList = new List<BSStationaryList>();
                objCategoryList = new List<CategoryList>();
                string status = Convert.ToString(inputOutParams.GetOutputParamValue("@Rcode"));
                string msg = Convert.ToString(inputOutParams.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array of objects, one per row, keyed
                        // by column name. With no rows, dtasstring stays string.Empty.
                        dtasstring = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    List<BSStationaryListBO> objRes = new List<BSStationaryListBO>();
                    objRes.Add(new BSStationaryListBO
                    {
                        dtasstring = dtasstring
                    }); ;

                    obj.responseCode = status;
                    obj.responseObject = objRes;
                    // Only the first result set is counted, even if the procedure returns more.
                    obj.RecordCount = ds.Tables[0].Rows.Count;
                    obj.responseMessage = msg;
                }
            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.RecordCount = 0;
                obj.responseMessage = ex.Message;
            }
            return obj;
        }
    }
}
