/*
 * Runs fee-report stored procedures on SQL Server and wraps their results for an API caller. Every
 * public method takes the same path. It reads the connection string from the application-wide
 * "Setting" hashtable and builds a fresh dal.CommandExecutor and SpParameters list. It adds the
 * request fields as inputs plus the @Rmessage and @Rcode outputs, fills a DataSet, then serializes
 * chosen result tables to JSON strings inside a one-item list of HeadWiseSummaryBO. The
 * procedure's @Rcode and @Rmessage become the response code and message, and RecordCount is the
 * row count of the first table. Any exception, including a badly formatted date, yields code "0"
 * with the exception text as the message.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Has no instance fields, so the one object handed out by _getInstance only groups the report
    /// methods; every call builds its own executor and parameter list and shares nothing with other
    /// calls.
    /// </summary>
    public class HeadWiseSummary
    {
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static HeadWiseSummary objectHeadWiseSummary;

        /// <summary>
        /// Creates the instance lazily on the first get and returns that same object on every later
        /// get, so callers never construct HeadWiseSummary themselves.
        /// </summary>
        public static HeadWiseSummary _getInstance
        {
            get
            {
                if (objectHeadWiseSummary == null)
                {
                    objectHeadWiseSummary = new HeadWiseSummary();
                }
                return objectHeadWiseSummary;
            }
        }

        public BO.ResponseHeadWiseSummaryBO GetHeadWiseSummary(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            // Starts empty and is replaced only when the first result table has rows, so an empty
            // string in the response means no rows, not a failure.
            string responseresult = string.Empty;
            try
            {
                // Filled by ExecuteDataSet below; the result sets are read from it by position,
                // with index 0 as the main report.
                DataSet dt = new DataSet();
                // The connection-string lookup sits inside the try, so no current HttpContext or
                // no "Setting" entry raises an exception that the catch turns into code "0" with
                // that message.
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = new string[] { "HeadWiseSummary" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // Integer filters are sent as Int32 and the text filters that follow as String.
                // Each takes the request object's value exactly as held, with no range or
                // emptiness checks in this method.
                sp.Add("@BranchId", DbType.Int32, objHeadWiseSummaryBO.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objHeadWiseSummaryBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objHeadWiseSummaryBO.SectionId, ParameterDirection.Input);
                sp.Add("@QuarterId", DbType.Int32, objHeadWiseSummaryBO.QuarterId, ParameterDirection.Input);
                sp.Add("@SessionId", DbType.Int32, objHeadWiseSummaryBO.SessionId, ParameterDirection.Input);
                // PaymentMode is sent here but not by GetHeadWiseSummaryModel or
                // StudentMonthlyReport, which otherwise share most of this filter list.
                sp.Add("@PaymentMode", DbType.String, objHeadWiseSummaryBO.PaymentMode, ParameterDirection.Input);
                sp.Add("@PaymentType", DbType.String, objHeadWiseSummaryBO.PaymentType, ParameterDirection.Input);
                sp.Add("@PaidStatus", DbType.String, objHeadWiseSummaryBO.PaidStatus, ParameterDirection.Input);
                sp.Add("@SearchBy", DbType.String, objHeadWiseSummaryBO.SearchBy, ParameterDirection.Input);
                // A null or empty FromDate sends DBNull.Value, so the procedure receives SQL NULL
                // for the start of the range instead of a date.
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.FromDate))
                {
                    // ParseExact with the invariant culture accepts only the dd-MM-yyyy pattern
                    // and a real calendar day. Text such as 31-02-Y or a slash-separated date
                    // throws FormatException, which ends in the catch with code "0".
                    DateTime parsedStartDate = DateTime.ParseExact(objHeadWiseSummaryBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // Reorders the parsed date to year-month-day text, e.g. 31-01-Y becomes
                    // Y-01-31; the value still travels as DbType.String, not as a date type.
                    string startDate = parsedStartDate.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, startDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // ToDate follows the same null, empty and parsing rules as FromDate. The two are
                // never compared here, so a start later than the end is passed on as given.
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.ToDate))
                {
                    DateTime parsedToDate = DateTime.ParseExact(objHeadWiseSummaryBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string toDate = parsedToDate.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, toDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The output parameters come after all inputs. Their values are read back only
                // after the command runs, to fill responseCode and responseMessage.
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs the named procedure and fills dt with its result sets. A connection or SQL
                // error thrown here skips all response filling and goes straight to the catch.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.HeadwiseReceiptSummary", dt, tableNames, sp);
                // Read only after ExecuteDataSet, once the command has set its outputs;
                // Convert.ToString turns the Int16 code into text, e.g. 1 becomes "1".
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    // Indexing Tables[0] requires at least one result set; if the procedure
                    // returned none, the indexer throws and the catch returns code "0".
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft writes a DataTable as a JSON array with one object per row,
                        // keyed by column name. With zero rows responseresult stays "" rather than
                        // "[]".
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    // The response carries a single-element list whose dtasstring holds the JSON
                    // text, so callers parse that string themselves rather than receiving typed
                    // rows.
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult
                    });
                    // On success the code is whatever the procedure put in @Rcode; this method
                    // does not inspect it, so a non-success code still comes back with data and a
                    // count.
                    response.responseCode = Rcode;
                    // Counts rows of the first table only, e.g. 12 rows in table 0 gives
                    // RecordCount 12.
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any exception forces code "0" and count 0. responseObject is not assigned here,
                // so it keeps whatever the response constructor gave it.
                response.responseCode = "0";
                response.RecordCount = 0;
                // The exception's own message text is passed back to the caller as the response
                // message.
                response.responseMessage = ex.Message;
            }
            return response;
        }
        public BO.ResponseHeadWiseSummaryBO DailyCollection(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = new string[] { "HeadWiseSummary" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // BranchId is the only filter besides the dates; class, section, session and
                // payment fields of the request are not read here.
                sp.Add("@BranchId", DbType.Int32, objHeadWiseSummaryBO.BranchId, ParameterDirection.Input);
                // Same date conversion as GetHeadWiseSummary: empty or null becomes DBNull,
                // otherwise dd-MM-yyyy is rewritten as yyyy-MM-dd text.
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.FromDate))
                {
                    DateTime parsedStartDate = DateTime.ParseExact(objHeadWiseSummaryBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string startDate = parsedStartDate.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, startDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.ToDate))
                {
                    DateTime parsedToDate = DateTime.ParseExact(objHeadWiseSummaryBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string toDate = parsedToDate.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, toDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Results come back under the single table name "HeadWiseSummary" and are read by
                // index 0 below.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.HeadwiseReceiptSummary", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult
                    });
                    response.responseCode = Rcode;
                    // Rows in the first table only; with no rows the count is 0 and dtasstring is
                    // "".
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere above, including date parsing, produces the same code "0"
                // result as the other methods.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }
        public BO.ResponseHeadWiseSummaryBO GetHeadWiseSummaryModel(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = new string[] { "HeadWiseSummary" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objHeadWiseSummaryBO.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objHeadWiseSummaryBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objHeadWiseSummaryBO.SectionId, ParameterDirection.Input);
                sp.Add("@QuarterId", DbType.Int32, objHeadWiseSummaryBO.QuarterId, ParameterDirection.Input);
                sp.Add("@SessionId", DbType.Int32, objHeadWiseSummaryBO.SessionId, ParameterDirection.Input);
                sp.Add("@PaymentType", DbType.String, objHeadWiseSummaryBO.PaymentType, ParameterDirection.Input);
                sp.Add("@PaidStatus", DbType.String, objHeadWiseSummaryBO.PaidStatus, ParameterDirection.Input);
                sp.Add("@SearchBy", DbType.String, objHeadWiseSummaryBO.SearchBy, ParameterDirection.Input);
                // BankName is passed as held, with no trimming and no empty-to-DBNull conversion;
                // only the two dates get that treatment.
                sp.Add("@BankName", DbType.String, objHeadWiseSummaryBO.BankName, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.FromDate))
                {
                    DateTime parsedStartDate = DateTime.ParseExact(objHeadWiseSummaryBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string startDate = parsedStartDate.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, startDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.ToDate))
                {
                    DateTime parsedToDate = DateTime.ParseExact(objHeadWiseSummaryBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string toDate = parsedToDate.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, toDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Only the procedure name and the parameter list differ from GetHeadWiseSummary;
                // reading the outputs and building the response are identical.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.HeadwiseReceiptSummaryModel", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    // As in the other single-table methods, zero rows leaves dtasstring empty
                    // while RecordCount becomes 0.
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult
                    });
                    response.responseCode = Rcode;
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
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
        /// Multi-selection report. The branch, receipt-mode, fee-structure and fee-user selections
        /// each arrive as one string and are sent as String parameters without splitting or
        /// validation. JSON for the first three result tables goes into dtasstring, dtasstring1 and
        /// dtasstring2.
        /// </summary>
        public BO.ResponseHeadWiseSummaryBO GetHeadWiseSummaryHoly(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            // Each of the three result strings starts empty and is set only if its own table has
            // rows, so each table can be empty on its own.
            string responseresult1 = string.Empty;
            string responseresult2 = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                // url holds the connection string from Application["Setting"] and is handed to
                // CommandExecutor below; reading it inside the try keeps a missing setting within
                // the catch path.
                string url = (string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string[] tableNames = new string[] { "HeadWiseSummary", "StudentList", "Fee", "Total", "Recepit", "Dates" };
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor(url, true);
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // The selection strings are forwarded exactly as the request holds them; their
                // format is whatever the caller and the procedure agree on.
                sp.Add("@BranchselectedValues", DbType.String, objHeadWiseSummaryBO.BranchselectedValues, ParameterDirection.Input);
                sp.Add("@ReceiptModeselectedValues", DbType.String, objHeadWiseSummaryBO.ReceiptModeselectedValues, ParameterDirection.Input);
                sp.Add("@FeeStructureselectedValues", DbType.String, objHeadWiseSummaryBO.FeeStructureselectedValues, ParameterDirection.Input);
                sp.Add("@FeeUserselectedValues", DbType.String, objHeadWiseSummaryBO.FeeUserselectedValues, ParameterDirection.Input);
                // Date handling matches the single-branch methods: empty or null becomes DBNull,
                // otherwise dd-MM-yyyy is rewritten as yyyy-MM-dd text.
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.FromDate))
                {
                    DateTime parsedStartDate = DateTime.ParseExact(objHeadWiseSummaryBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string startDate = parsedStartDate.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, startDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.ToDate))
                {
                    DateTime parsedToDate = DateTime.ParseExact(objHeadWiseSummaryBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string toDate = parsedToDate.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, toDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The procedure name is used verbatim as the command text, so it must match the
                // database object's name character for character.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.HeadwiseReceiptSummaryHoly29-March-2024bakas30mar", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    // Tables 0, 1 and 2 are each indexed directly, so the procedure must return at
                    // least three result sets; fewer makes an indexer throw and the catch returns
                    // code "0" with no data.
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    if (dt.Tables[1].Rows.Count > 0)
                    {
                        responseresult1 = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[1]);
                    }
                    if (dt.Tables[2].Rows.Count > 0)
                    {
                        responseresult2 = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[2]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    // All three JSON strings go into the one list item; an empty string marks a
                    // table that came back with no rows.
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult,
                        dtasstring1 = responseresult1,
                        dtasstring2 = responseresult2
                    });
                    response.responseCode = Rcode;
                    // RecordCount still reflects only the first table, even though up to three
                    // tables are serialized.
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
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
        /// Takes the same multi-selection inputs and the same date conversion as
        /// GetHeadWiseSummaryHoly, but runs Fee.FeeSummaryHoly and serializes the first two result
        /// tables instead of three.
        /// </summary>
        public BO.ResponseHeadWiseSummaryBO GetFeeSummaryHoly(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            string responseresult2 = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                string url = (string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Results are read by position below, indexes 0 and 1 only.
                string[] tableNames = new string[] { "HeadWiseSummary", "StudentList", "Fee", "Total", "Recepit" };
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor(url, true);
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@BranchselectedValues", DbType.String, objHeadWiseSummaryBO.BranchselectedValues, ParameterDirection.Input);
                sp.Add("@ReceiptModeselectedValues", DbType.String, objHeadWiseSummaryBO.ReceiptModeselectedValues, ParameterDirection.Input);
                sp.Add("@FeeStructureselectedValues", DbType.String, objHeadWiseSummaryBO.FeeStructureselectedValues, ParameterDirection.Input);
                sp.Add("@FeeUserselectedValues", DbType.String, objHeadWiseSummaryBO.FeeUserselectedValues, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.FromDate))
                {
                    DateTime parsedStartDate = DateTime.ParseExact(objHeadWiseSummaryBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string startDate = parsedStartDate.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, startDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.ToDate))
                {
                    DateTime parsedToDate = DateTime.ParseExact(objHeadWiseSummaryBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string toDate = parsedToDate.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, toDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.FeeSummaryHoly", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    // Tables[0] and Tables[1] must both exist; a single result set makes the
                    // second index throw, and the catch returns code "0".
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    // The second table's JSON is stored in dtasstring2, and dtasstring1 is not
                    // assigned by this method, so callers read table 1 from dtasstring2.
                    if (dt.Tables[1].Rows.Count > 0)
                    {
                        responseresult2 = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[1]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    // A one-item list again; an empty string in either field means that table had
                    // no rows.
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult,
                        dtasstring2 = responseresult2
                    });
                    response.responseCode = Rcode;
                    // Count of the first table only; rows in the second table do not change it.
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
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
        /// Concession report filtered only by the branch selection string; Fee.FeeConcessionReport
        /// gets no dates or other filters.
        /// </summary>
        public BO.ResponseHeadWiseSummaryBO GetFeeConcessionReport(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                string url = (string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string[] tableNames = new string[] { "Concession" };
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor(url, true);
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // The branch selection is sent as given; an empty or null value is not replaced
                // with DBNull here.
                sp.Add("@BranchselectedValues", DbType.String, objHeadWiseSummaryBO.BranchselectedValues, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs the procedure and fills dt; a single result table is read below at index 0.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.FeeConcessionReport", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        // One row-per-object JSON array from the first table, or "" when it has no
                        // rows.
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult
                    });
                    response.responseCode = Rcode;
                    // RecordCount is the number of concession rows in the first table.
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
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
        /// Code-wise report for one branch and one NCodeId via Fee.GetCodeWiseReport. It returns
        /// JSON of the first table in dtasstring and its row count.
        /// </summary>
        public BO.ResponseHeadWiseSummaryBO GetCodeWiseReport(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                string url = (string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string[] tableNames = new string[] { "Concession" };
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor(url, true);
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // BranchId goes in with DbType.String here, while the other single-branch methods
                // send it as Int32; NCodeId is likewise typed as String.
                sp.Add("@BranchId", DbType.String, objHeadWiseSummaryBO.BranchId, ParameterDirection.Input);
                sp.Add("@NCodeId", DbType.String, objHeadWiseSummaryBO.NCodeId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Reuses the "Concession" table name for its one result set; the code reads it by
                // index 0, so the name does not affect what is returned.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.GetCodeWiseReport", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult
                    });
                    response.responseCode = Rcode;
                    // Zero rows gives RecordCount 0 and an empty dtasstring, with the procedure's
                    // own code and message still returned.
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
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
        /// Student monthly report with the same filters as GetHeadWiseSummaryModel minus BankName,
        /// and without PaymentMode. Dates get the usual dd-MM-yyyy to yyyy-MM-dd conversion before
        /// Fee.StudentMonthlyReport runs.
        /// </summary>
        public BO.ResponseHeadWiseSummaryBO StudentMonthlyReport(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = new string[] { "HeadWiseSummary" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objHeadWiseSummaryBO.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objHeadWiseSummaryBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objHeadWiseSummaryBO.SectionId, ParameterDirection.Input);
                sp.Add("@QuarterId", DbType.Int32, objHeadWiseSummaryBO.QuarterId, ParameterDirection.Input);
                sp.Add("@SessionId", DbType.Int32, objHeadWiseSummaryBO.SessionId, ParameterDirection.Input);
                sp.Add("@PaymentType", DbType.String, objHeadWiseSummaryBO.PaymentType, ParameterDirection.Input);
                sp.Add("@PaidStatus", DbType.String, objHeadWiseSummaryBO.PaidStatus, ParameterDirection.Input);
                sp.Add("@SearchBy", DbType.String, objHeadWiseSummaryBO.SearchBy, ParameterDirection.Input);
                // An empty or null FromDate is sent as DBNull, the same as in the other dated
                // reports.
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.FromDate))
                {
                    DateTime parsedStartDate = DateTime.ParseExact(objHeadWiseSummaryBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string startDate = parsedStartDate.ToString("yyyy-MM-dd");
                    sp.Add("@FromDate", DbType.String, startDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objHeadWiseSummaryBO.ToDate))
                {
                    DateTime parsedToDate = DateTime.ParseExact(objHeadWiseSummaryBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string toDate = parsedToDate.ToString("yyyy-MM-dd");
                    sp.Add("@ToDate", DbType.String, toDate, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Only the procedure name sets this report apart from the similar filter sets
                // above; the response is built from table 0 in the same way.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.StudentMonthlyReport", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult
                    });
                    response.responseCode = Rcode;
                    // The count is taken from the first result table only.
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // Failures, bad date text included, give code "0", count 0 and the exception
                // message.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Detail report by branch, class, section and a month range. There is no date parsing
        /// here: FromMonth and ToMonth go straight in as Int32, and IsActive as text.
        /// </summary>
        public BO.ResponseHeadWiseSummaryBO GetHeadWiseDetailReport(BO.HeadWiseSummaryBO objHeadWiseSummaryBO)
        {
            BO.ResponseHeadWiseSummaryBO response = new BO.ResponseHeadWiseSummaryBO();
            string responseresult = string.Empty;
            try
            {
                DataSet dt = new DataSet();
                dal.CommandExecutor commandExecutor = new dal.CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = new string[] { "HeadWiseSummary" };
                dal.SpParameters sp = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objHeadWiseSummaryBO.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objHeadWiseSummaryBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objHeadWiseSummaryBO.SectionId, ParameterDirection.Input);
                // The month bounds are sent unchecked; the code does not verify that FromMonth is
                // not after ToMonth or that either lies in a month range.
                sp.Add("@FromMonth", DbType.Int32, objHeadWiseSummaryBO.FromMonth, ParameterDirection.Input);
                sp.Add("@ToMonth", DbType.Int32, objHeadWiseSummaryBO.ToMonth, ParameterDirection.Input);
                // IsActive is sent as a String parameter, so whatever text the request holds
                // reaches the procedure unchanged.
                sp.Add("@IsActive", DbType.String, objHeadWiseSummaryBO.IsActive, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs Fee.GetHeadwiseDetailReport; its first result set becomes the JSON in
                // dtasstring.
                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.GetHeadwiseDetailReport", dt, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dt != null)
                {
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        responseresult = Newtonsoft.Json.JsonConvert.SerializeObject(dt.Tables[0]);
                    }
                    List<BO.HeadWiseSummaryBO> objListHeadWiseSummaryBO = new List<BO.HeadWiseSummaryBO>();
                    objListHeadWiseSummaryBO.Add(new BO.HeadWiseSummaryBO
                    {
                        dtasstring = responseresult
                    });
                    response.responseCode = Rcode;
                    // RecordCount equals the first table's row count, e.g. 0 when the procedure
                    // returns an empty table.
                    response.RecordCount = dt.Tables[0].Rows.Count;
                    response.responseObject = objListHeadWiseSummaryBO;
                    response.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // As in every method here, an exception yields code "0", count 0 and the exception
                // message, with responseObject left unassigned.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }

    }
}
