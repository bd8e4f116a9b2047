/*
 * Builds fee collection reports by running SQL Server stored procedures and packing the first
 * result set into a ResponseCashSummaryBO. Each report method reads the connection string from the
 * web application's "Setting" table. It then adds branch and, in most methods, school inputs, plus
 * dd-MM-yyyy dates resent as yyyy-MM-dd text, receipt-number bounds or both, and finally the
 * @Rmessage and @Rcode outputs before running the procedure. Rows are then either mapped to
 * CashSummaryList entries or serialized to JSON text, wrapped in one CashSummaryBO, and returned
 * with the procedure's code, message and row count. Exceptions inside each try become code "0"
 * with the exception text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using dal;
using System.Configuration;
using System.Collections;
using BusinessLayer.GALMEVIO.BO;
using BusinessLayer.GALMEVIO.API;
using System.Globalization;
using System.Web;
using Newtonsoft.Json;

namespace BusinessLayer
{
    namespace GALMEVIO
    {
        namespace API
        {

            /// <summary>
            /// Report builders for fee collection. Each public method:
            /// </summary>
            public class CashSummary
            {
                /// <summary>
                /// Backing field for the shared instance. It is static, so the object it holds
                /// lives for the whole application domain and is handed to every caller of
                /// _getInstance. It stays null until the first read of that property.
                /// </summary>
                private static CashSummary objectCashSummary = null;
                /// <summary>
                /// The first read creates the instance and every later read returns that same
                /// object. The only state the instance carries between calls is objCashSummaryList.
                /// </summary>
                public static CashSummary _getInstance
                {
                    get
                    {
                        if (objectCashSummary == null)
                        {
                            objectCashSummary = new CashSummary();
                        }
                        // Returning the stored field, rather than a new object, is what lets
                        // objCashSummaryList carry the last report's rows from one call to the
                        // next. CashSummary has no explicit constructor, so code can also write
                        // new CashSummary(), and such an instance keeps its own separate list that
                        // this field never sees.
                        return objectCashSummary;
                    }
                }
                /// <summary>
                /// Every report method replaces this with a new list after its procedure has run,
                /// and the same list object is placed in the response. After a call it therefore
                /// refers to the rows of the most recent report built through this instance. The
                /// JSON-returning methods leave it empty.
                /// </summary>
                public List<CashSummaryList> objCashSummaryList { get; set; }

                #region Bind Section
                /// <summary>
                /// Receipt-level collection listing from Fee.CashSummary for one branch and school,
                /// with optional date bounds. It includes branch name, hostel number, gateway
                /// amount, cashier name and creation time for each receipt.
                /// </summary>
                public ResponseCashSummaryBO GetCashSummary(CashSummaryBO objCashSummaryBO)
                {
                    // The response is created before the try block so that both the success path
                    // and the catch write into the same object. That single object is what the
                    // method returns either way.
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        // ExecuteDataSet fills this DataSet in place. Later steps read only
                        // Tables[0] by position, so the order in which the procedure emits its
                        // result sets decides which one becomes the report.
                        DataSet ds = new DataSet();
                        // Application["Setting"] must hold a Hashtable with a "ConnectionString"
                        // string entry. Outside an HTTP request HttpContext.Current is null, so
                        // this line throws and the method returns code "0" with that message.
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        // The setting is looked up again on every call and nothing is cached on
                        // the instance, so a changed connection string is used by the next report.
                        // A missing key makes the Hashtable indexer return null, and that null is
                        // passed on to CommandExecutor unchanged.
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();
                      
                        // The executor is local to this call and is not stored on the instance, so
                        // each report builds its own. What the second constructor argument
                        // controls is left to CommandExecutor.
                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        // The name in this array goes to ExecuteDataSet along with the DataSet.
                        // The mapping below finds the rows by index 0, not by this name, so
                        // changing the name here does not change which rows are read.
                        string[] table = new string[] { "CashSummary" };
                        // Parameters are collected for the SQL Server dialect. Each Add below
                        // gives a name, a DbType, a value and a direction. The same SpParameters
                        // object is queried again after the procedure has run, which is how the
                        // output values come back.
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // BranchId and SchoolId are passed exactly as the request holds them, with
                        // no zero or range check here. How a zero or unknown id is treated is
                        // decided entirely by the procedure.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);
                        // A null or empty FromDate is sent as DBNull, leaving the lower bound to
                        // the procedure. A non-empty value must match "dd-MM-yyyy" exactly, with
                        // two-digit day and month separated by hyphens, or ParseExact throws
                        // FormatException.
                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            // ParseExact also rejects a day that does not exist in the given
                            // month, such as day 31 with month 04. Because no DateTimeStyles are
                            // passed, it also rejects leading or trailing spaces. A successful
                            // parse yields midnight of that day, and the time is dropped again
                            // when the value is formatted.
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            // The parameter is declared as a string, so the procedure receives
                            // year-month-day text rather than a date value. Parsing with the
                            // invariant culture keeps the accepted input independent of the
                            // server's regional settings.
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            // DBNull.Value, not a C# null, is what ADO.NET sends as SQL NULL. So
                            // the procedure sees @FromDate as NULL when the request has no start
                            // date.
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        // ToDate follows the same rule as FromDate: empty becomes DBNull, and
                        // anything else must be exact "dd-MM-yyyy" text.
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            // Reordering to year-month-day keeps the zero padding, so the
                            // resulting strings compare character by character in the same order
                            // as the dates they stand for. Only day-level bounds reach the
                            // procedure; nothing here checks that FromDate is not after ToDate.
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        // Both outputs must be added before ExecuteDataSet, because their values
                        // are read back from this same SpParameters object only after the call
                        // returns.
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        // @Rcode is declared Int16, so the code set by the procedure must fit in
                        // -32768 to 32767. The initial 0 and "" only seed the output declarations.
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // This is the method's only database round trip. If ExecuteDataSet throws,
                        // for example because the procedure raised an error, the catch returns
                        // that exception's message, and @Rmessage is never read.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummary", ds, table, oparam);

                        // The chained assignment makes the local variable and the
                        // objCashSummaryList property refer to one list, so every row added below
                        // is also visible through the property. If an exception comes earlier,
                        // such as a bad date, the property keeps the previous report's list. If
                        // one comes while rows are being mapped, the property holds only the rows
                        // mapped before the failure.
                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        // These values are read only after ExecuteDataSet has run, since they come
                        // from the procedure. Convert.ToString turns a null or DBNull output into
                        // an empty string, so responseCode can be "" as well as a procedure code.
                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        // Both outputs are read even when the result set turns out empty. A
                        // procedure that reports a condition only through @Rcode and @Rmessage
                        // still gets that text to the caller.
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            // Tables[0] assumes the procedure returned at least one result set; if
                            // it returned none, the indexer throws and the catch reports code "0".
                            // With zero rows the list stays empty, and the response still carries
                            // the procedure's code and message with RecordCount 0.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // Rows are added in the order the result set returns them, so any
                                // sorting done by the procedure carries through to the list. Card
                                // and BankTransfer are taken as text although they sit among the
                                // amounts: a numeric 1500 becomes "1500", and a decimal value is
                                // written with the server's current-culture decimal separator.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Only BranchId, Receiptno, StudentId and Balance are checked
                                    // for DBNull, and they become null. Every other integer column
                                    // goes straight through Convert.ToInt32, which throws on
                                    // DBNull, so one null amount in any row sends the whole report
                                    // to the catch with code "0". Text columns holding DBNull come
                                    // out as empty strings.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null,
                                        Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null,
                                        StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null,
                                        BranchName = Convert.ToString(dr["BranchName"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MotherName = Convert.ToString(dr["MotherName"]),
                                        ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        PaidDate = Convert.ToString(dr["PaidDate"]),
                                        PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                        PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                        BankName = Convert.ToString(dr["BankName"]),
                                        ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                        Remarks = Convert.ToString(dr["Remarks"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                        AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                        HostelNo = Convert.ToString(dr["HostelNo"]),
                                        GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                        BothDiscount = Convert.ToInt32(dr["BothDiscount"]),
                                        NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Gateway = Convert.ToInt32(dr["Gateway"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid =  Convert.ToInt32(dr["Paid"]),
                                        Card =  Convert.ToString(dr["Card"]),
                                        BankTransfer =  Convert.ToString(dr["BankTransfer"]),
                                        Balance = dr["Balance"] != DBNull.Value && dr["Balance"] != null ? Convert.ToInt32(dr["Balance"]) : (int?)null,
                                        BranchCode =  Convert.ToString(dr["BranchCode"]),
                                        Months =  Convert.ToString(dr["Months"]),
                                        UserName =  Convert.ToString(dr["UserName"]),
                                        Createdon = Convert.ToString(dr["Createdon"])
                                       
                                    });
                                }
                            }

                            // The response always holds exactly one CashSummaryBO wrapping the row
                            // list, including when that list is empty.
                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            // The procedure's code and message are copied into the response
                            // unchanged. This method attaches no meaning to any particular value
                            // of either.
                            responseCashSummaryBO.responseCode = responsecode;
                            // Every row of the first table is mapped, so this count equals the
                            // length of the list.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            // responseObject receives the one-element list built just above, so
                            // callers reach the rows through that element's cashSummaryList.
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        // On failure responseObject is never assigned, so it keeps whatever the
                        // ResponseCashSummaryBO constructor gave it. The message is the exception
                        // text, and the code "0" is the same value a procedure could also return
                        // as @Rcode.
                        responseCashSummaryBO.responseCode = "0";
                        // RecordCount is forced to 0 here, so a failed call never reports a row
                        // count, even if the failure happened after rows had been read.
                        responseCashSummaryBO.RecordCount = 0;
                        // Ex.Message carries only the outermost exception's text, without inner
                        // exceptions or a stack trace. A malformed date, for instance, comes back
                        // as the framework's generic FormatException wording, which does not say
                        // which field was wrong.
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    // The same object is returned whether the try finished or the catch ran.
                    // Callers tell the two apart only through responseCode and responseMessage.
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Same filters and output shape as GetCashSummary, but it calls the
                /// cancelled-receipt procedure. It also maps CancelByName and does not read
                /// Createdon.
                /// </summary>
                public ResponseCashSummaryBO GetCashSummarywithCancelReceipt(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // The inputs are identical to GetCashSummary's, so a request that works
                        // for that report works here unchanged. Only the procedure that is called
                        // and the set of columns read differ.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);
                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // The first result set here must contain CancelByName plus the
                        // GetCashSummary columns other than Createdon. Any other missing column
                        // throws in the mapping below.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummarywithCancelReceipt6april2024", ds, table, oparam);

                        // As in GetCashSummary, the property and the local share one new list.
                        // Anything a caller kept from objCashSummaryList after an earlier report
                        // is still the old list object, and this call does not alter it.
                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            // When the result has no rows, the response still wraps an empty list
                            // in one CashSummaryBO with the procedure's code. Callers should
                            // therefore tell "nothing matched" from a failure by responseCode, not
                            // by looking for rows.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // CancelByName is read as text, so a DBNull there becomes an empty
                                // string and the row still maps. BranchName is also read here, so
                                // the result set has to provide it.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Amount columns go through Convert.ToInt32. If the procedure
                                    // returns them as decimal or money, each value is rounded to
                                    // the nearest whole number with ties going to the even one, so
                                    // 250.50 becomes 250 and 251.50 becomes 252. A value outside
                                    // the Int32 range throws OverflowException and ends the call
                                    // in the catch.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null,
                                        Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null,
                                        StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null,
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MotherName = Convert.ToString(dr["MotherName"]),
                                        ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        PaidDate = Convert.ToString(dr["PaidDate"]),
                                        PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                        PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                        BankName = Convert.ToString(dr["BankName"]),
                                        ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                        Remarks = Convert.ToString(dr["Remarks"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                        AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                        HostelNo = Convert.ToString(dr["HostelNo"]),
                                        GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                        BothDiscount = Convert.ToInt32(dr["BothDiscount"]),
                                        NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Gateway = Convert.ToInt32(dr["Gateway"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid = Convert.ToInt32(dr["Paid"]),
                                        Card = Convert.ToString(dr["Card"]),
                                        BankTransfer = Convert.ToString(dr["BankTransfer"]),
                                        Balance = dr["Balance"] != DBNull.Value && dr["Balance"] != null ? Convert.ToInt32(dr["Balance"]) : (int?)null,
                                        BranchCode = Convert.ToString(dr["BranchCode"]),
                                        Months = Convert.ToString(dr["Months"]),
                                        UserName = Convert.ToString(dr["UserName"]),
                                        CancelByName = Convert.ToString(dr["CancelByName"]),
                                        BranchName = Convert.ToString(dr["BranchName"]),
                                    });
                                }
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        // This catch also receives the ArgumentException that the DataRow indexer
                        // throws when a named column, such as CancelByName, is absent from the
                        // result set.
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Runs Fee.CashSummaryTwo with branch and a mandatory date range only. No school
                /// id is sent.
                /// </summary>
                public ResponseCashSummaryBO GetCashSummaryTwo(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // Only BranchId is sent as a key, so whatever SchoolId the request carries
                        // has no effect on this report from this side.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        // Unlike GetCashSummary, both dates are required here. A null string makes
                        // ParseExact throw ArgumentNullException, an empty one throws
                        // FormatException, and either ends in the catch with code "0".
                        DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        // ToDate is parsed only after FromDate has been parsed and added. When
                        // both are malformed, the returned message comes from the FromDate
                        // failure.
                        DateTime Todate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        oparam.Add("@ToDate", DbType.String, Todate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // The procedure receives exactly three inputs and the two outputs. SQL
                        // Server rejects a call that passes a parameter name the procedure does
                        // not declare, and that rejection would end here in the catch.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummaryTwo", ds, table, oparam);

                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // Columns that the mapping does not name may be present in the
                                // result set or absent from it; only the columns that are read
                                // must exist. Extra columns returned by the procedure are ignored.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // This mapping does not read BranchName, HostelNo, Gateway or
                                    // Createdon, so those fields stay at their defaults in the
                                    // result.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null,
                                        Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null,
                                        StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null,
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MotherName = Convert.ToString(dr["MotherName"]),
                                        ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        PaidDate = Convert.ToString(dr["PaidDate"]),
                                        PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                        PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                        BankName = Convert.ToString(dr["BankName"]),
                                        ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                        Remarks = Convert.ToString(dr["Remarks"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                        AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                        GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                        BothDiscount = Convert.ToInt32(dr["BothDiscount"]),
                                        NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid = Convert.ToInt32(dr["Paid"]),
                                        Card = Convert.ToString(dr["Card"]),
                                        BankTransfer = Convert.ToString(dr["BankTransfer"]),
                                        Balance = dr["Balance"] != DBNull.Value && dr["Balance"] != null ? Convert.ToInt32(dr["Balance"]) : (int?)null,
                                        BranchCode = Convert.ToString(dr["BranchCode"]),
                                        Months = Convert.ToString(dr["Months"]),
                                        UserName = Convert.ToString(dr["UserName"])
                                    });
                                }
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            // The response fields are filled only after every row has mapped, so a
                            // response with a non-"0" code from this path always carries the
                            // complete list.
                            responseCashSummaryBO.responseCode = responsecode;
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Cashier-wise listing from Fee.UserWiseCashSummary. It uses the same branch,
                /// school and optional date filters as GetCashSummary, plus CreatedBy taken from
                /// the request.
                /// </summary>
                public ResponseCashSummaryBO GetUserWiseCashSummary(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);
                        // CreatedBy is sent as Int32 straight from the request, without any check
                        // here.
                        oparam.Add("@CreatedBy", DbType.Int32, objCashSummaryBO.CreatedBy, ParameterDirection.Input);

                        // With both dates empty, the procedure is left with only branch, school
                        // and CreatedBy to filter on. How it treats the NULL bounds is up to the
                        // procedure.
                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // Months and BranchCode are read below alongside the student and amount
                        // columns, and none of them has a presence check. A result set lacking any
                        // of these names makes the call return code "0".
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.UserWiseCashSummary", ds, table, oparam);

                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // The DBNull guard covers BranchId, Receiptno, StudentId and
                                // Balance, as in the other receipt-level mappings, so only those
                                // four fields can come out as null here.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Card, BankTransfer, Gateway, HostelNo, BranchName, UserName
                                    // and Createdon are not read here. The procedure does not need
                                    // to return them, and they stay at their defaults.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null,
                                        Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null,
                                        StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null,
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MotherName = Convert.ToString(dr["MotherName"]),
                                        ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        PaidDate = Convert.ToString(dr["PaidDate"]),
                                        PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                        PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                        BankName = Convert.ToString(dr["BankName"]),
                                        ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                        Remarks = Convert.ToString(dr["Remarks"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                        AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                        GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                        BothDiscount = Convert.ToInt32(dr["BothDiscount"]),
                                        NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid = Convert.ToInt32(dr["Paid"]),
                                        Balance = dr["Balance"] != DBNull.Value && dr["Balance"] != null ? Convert.ToInt32(dr["Balance"]) : (int?)null,
                                        BranchCode = Convert.ToString(dr["BranchCode"]),
                                        Months = Convert.ToString(dr["Months"])
                                    });
                                }
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            // The count is taken from the table, not from the list. Because every
                            // row is mapped or the method fails, the two always agree when this
                            // line runs.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Day-wise totals from Fee.CashSummaryDayWaise for a branch and school, with
                /// optional dates. Each row becomes one entry holding PaidDate, the amount columns,
                /// Balance and a Receipts text.
                /// </summary>
                public ResponseCashSummaryBO GetDayWiseCashSummary(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // Branch and school are the only integer keys. No cashier or receipt
                        // filter is sent to the day-wise procedure.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);
                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // The name is sent as the stored-procedure command text, so it has to
                        // match the database object, schema prefix included.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummaryDayWaise", ds, table, oparam);

                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            // Receipts is read as text with Convert.ToString, so a numeric value
                            // arrives as its digits, for example 12 as "12", and a DBNull arrives
                            // as an empty string.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // Each row becomes one entry, and whatever grouping or totalling
                                // makes a row a "day" is done by the procedure. This code only
                                // copies the columns across.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Only the day-level columns are read, so student, receipt and
                                    // branch fields stay at their defaults. Amount columns still
                                    // throw on DBNull.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        PaidDate = Convert.ToString(dr["PaidDate"]),
                                        GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                        BothDiscount = Convert.ToInt32(dr["BothDiscount"]),
                                        NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid = Convert.ToInt32(dr["Paid"]),
                                        Card = Convert.ToString(dr["Card"]),
                                        BankTransfer = Convert.ToString(dr["BankTransfer"]),
                                        Balance = dr["Balance"] != DBNull.Value && dr["Balance"] != null ? Convert.ToInt32(dr["Balance"]) : (int?)null,
                                        Receipts = Convert.ToString(dr["Receipts"])
                                    });
                                }
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            // RecordCount here counts day rows returned by the procedure, not
                            // receipts. Any receipt figure for a day is carried only in the
                            // Receipts text.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Day-wise totals from Fee.CashSummaryDayWaiseTwo for one branch and a required
                /// date range. No school id is sent, and no Receipts column is read.
                /// </summary>
                public ResponseCashSummaryBO GetDayWiseCashSummaryTwo(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // SchoolId on the request is not sent, because BranchId is the only key
                        // added for this procedure.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        // As in GetCashSummaryTwo, FromDate and ToDate must be non-empty
                        // "dd-MM-yyyy" text, because there is no DBNull fallback.
                        DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        DateTime Todate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        oparam.Add("@ToDate", DbType.String, Todate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // Exactly three inputs and the two outputs are passed, the same shape as
                        // GetCashSummaryTwo but with the day-wise procedure.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummaryDayWaiseTwo", ds, table, oparam);

                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // PaidDate is turned into text with Convert.ToString. If the
                                // column is a DateTime, the text follows the server's current
                                // culture and includes a time part, so the same row can read
                                // differently on servers with different regional settings. If the
                                // column is already text, it passes through unchanged.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Same day-level columns as GetDayWiseCashSummary minus
                                    // Receipts. Balance is the only nullable numeric field.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        PaidDate = Convert.ToString(dr["PaidDate"]),
                                        GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                        BothDiscount = Convert.ToInt32(dr["BothDiscount"]),
                                        NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid = Convert.ToInt32(dr["Paid"]),
                                        Card = Convert.ToString(dr["Card"]),
                                        BankTransfer = Convert.ToString(dr["BankTransfer"]),
                                        Balance = dr["Balance"] != DBNull.Value && dr["Balance"] != null ? Convert.ToInt32(dr["Balance"]) : (int?)null,
                                    });
                                }
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            // When this line runs, RecordCount equals the number of day entries in
                            // the list, since each row was mapped without exception.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }




                /// <summary>
                /// Receipt-level listing built from Fee.CashSummary with branch, school and
                /// optional date filters. It keeps the receipt, student, class, months, cashier and
                /// per-mode amounts including UPI.
                /// </summary>
                public ResponseCashSummaryBO GetCashSummaryJalriTor(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // Branch and school are sent exactly as in GetCashSummary, and the date
                        // handling that follows is the same as well.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);

                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // This calls the same procedure as GetCashSummary but reads a different
                        // column set: ReceiptDate, Class, Section and UPI. So the first result set
                        // of Fee.CashSummary must carry these columns as well as the ones
                        // GetCashSummary reads. If a named column is missing, the DataRow indexer
                        // throws and the call returns code "0".
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummary", ds, table, oparam);

                        // The property is replaced here just as in the other typed reports, so
                        // after this call objCashSummaryList holds entries filled only with this
                        // mapping's fields.
                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            // Unlike the other receipt-level mappings, this one reads neither
                            // BranchId, StudentId nor Balance, so those fields stay at their
                            // defaults in every entry it produces.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // ReceiptDate, Class and Section land in their own properties
                                // rather than in PaidDate, ClassMasterName and SectionName.
                                // Consumers of this report therefore find those values under
                                // different property names than in GetCashSummary's output.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // UPI is read as a number while Card and BankTransfer stay
                                    // text. A DBNull in UPI, or in any other Convert.ToInt32
                                    // column, fails the whole call rather than a single row.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        ReceiptDate = Convert.ToString(dr["ReceiptDate"]),
                                        Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null,
                                        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        Class = Convert.ToString(dr["Class"]),
                                        Section = Convert.ToString(dr["Section"]),
                                        Months = Convert.ToString(dr["Months"]),
                                        UserName = Convert.ToString(dr["UserName"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Gateway = Convert.ToInt32(dr["Gateway"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid = Convert.ToInt32(dr["Paid"]),
                                        Card = Convert.ToString(dr["Card"]),
                                        BankTransfer = Convert.ToString(dr["BankTransfer"]),
                                        UPI = Convert.ToInt32(dr["UPI"])
                                    });
                                }
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            // The code and message are those of Fee.CashSummary, the same
                            // procedure GetCashSummary calls, so both reports see identical status
                            // for identical inputs.
                            responseCashSummaryBO.responseCode = responsecode;
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }
                #endregion


                /// <summary>
                /// Listing by receipt-number range. It sends FromReceipt and ToReceipt instead of
                /// dates, and its row mapping matches GetCashSummary, including Createdon.
                /// </summary>
                public ResponseCashSummaryBO GetCashSummaryWithReceiptNo(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // Branch and school are sent as in the date-based reports, but no date
                        // parameters are added here at all.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);

                        // Both bounds go to the procedure as Int32 exactly as the request holds
                        // them. A zero or reversed range is passed on unchanged.
                        oparam.Add("@FromReceipt", DbType.Int32, objCashSummaryBO.FromReceipt, ParameterDirection.Input);
                        oparam.Add("@ToReceipt", DbType.Int32, objCashSummaryBO.ToReceipt, ParameterDirection.Input);
                      
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // The receipt-range procedure must return the full GetCashSummary column
                        // set, Createdon included, because the mapping below reads each of those
                        // names.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummarywithReceiptNo", ds, table, oparam);

                        List<CashSummaryList> objCashSummaryList = this.objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Receiptno stays nullable even though the report is selected
                                    // by receipt number. A row whose Receiptno is DBNull maps to
                                    // null instead of failing.
                                    objCashSummaryList.Add(new CashSummaryList
                                    {
                                        BranchId = dr["BranchId"] != DBNull.Value && dr["BranchId"] != null ? Convert.ToInt32(dr["BranchId"]) : (int?)null,
                                        Receiptno = dr["Receiptno"] != DBNull.Value && dr["Receiptno"] != null ? Convert.ToInt32(dr["Receiptno"]) : (int?)null,
                                        StudentId = dr["StudentId"] != DBNull.Value && dr["StudentId"] != null ? Convert.ToInt32(dr["StudentId"]) : (int?)null,
                                        BranchName = Convert.ToString(dr["BranchName"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MotherName = Convert.ToString(dr["MotherName"]),
                                        ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        PaidDate = Convert.ToString(dr["PaidDate"]),
                                        PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                        PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                        BankName = Convert.ToString(dr["BankName"]),
                                        ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                        Remarks = Convert.ToString(dr["Remarks"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                        AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                        HostelNo = Convert.ToString(dr["HostelNo"]),
                                        GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                        BothDiscount = Convert.ToInt32(dr["BothDiscount"]),
                                        NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                        Cash = Convert.ToInt32(dr["Cash"]),
                                        Cheque = Convert.ToInt32(dr["Cheque"]),
                                        Swipe = Convert.ToInt32(dr["Swipe"]),
                                        Gateway = Convert.ToInt32(dr["Gateway"]),
                                        Online = Convert.ToInt32(dr["Online"]),
                                        Paid = Convert.ToInt32(dr["Paid"]),
                                        Card = Convert.ToString(dr["Card"]),
                                        BankTransfer = Convert.ToString(dr["BankTransfer"]),
                                        Balance = dr["Balance"] != DBNull.Value && dr["Balance"] != null ? Convert.ToInt32(dr["Balance"]) : (int?)null,
                                        BranchCode = Convert.ToString(dr["BranchCode"]),
                                        Months = Convert.ToString(dr["Months"]),
                                        UserName = Convert.ToString(dr["UserName"]),
                                        Createdon = Convert.ToString(dr["Createdon"])

                                    });
                                }
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                cashSummaryList = objCashSummaryList,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            // The count reflects only the rows the procedure returned for the
                            // given range. A range that matches nothing yields 0 with the
                            // procedure's own code and message.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Income and expense view that sends both the optional date range and the receipt
                /// range. It returns the first result table serialized to JSON in dtasstring
                /// instead of typed rows, so the caller must parse that text.
                /// </summary>
                public ResponseCashSummaryBO GetCashSummeryWithIncomeExpense(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        // jsondata starts as string.Empty, so dtasstring is never null in a
                        // completed response, even when the table has no rows.
                        string jsondata = string.Empty;
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        // This name differs from the one the other reports use, but the rows are
                        // still taken from Tables[0] by index.
                        string[] table = new string[] { "CashSummaryWithIncomeTransaction" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);
                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }

                        // The receipt bounds are sent together with the date bounds, so the
                        // procedure receives both filters on every call.
                        oparam.Add("@FromReceipt", DbType.Int32, objCashSummaryBO.FromReceipt, ParameterDirection.Input);
                        // FromReceipt and ToReceipt are sent as Int32 straight from the request,
                        // whether or not dates were also supplied, so a request that leaves them
                        // at their default values still passes those values on.
                        oparam.Add("@ToReceipt", DbType.Int32, objCashSummaryBO.ToReceipt, ParameterDirection.Input);

                       
                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // The procedure must accept all six inputs and both outputs under these
                        // exact names, or SQL Server rejects the call and the catch reports code
                        // "0".
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummeryWithIncomeExpense", ds, table, oparam);

                        // In the JSON-returning methods this list is reset but never filled, so
                        // objCashSummaryList is empty after they run.
                        objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            // If the table holds DateTime columns, Newtonsoft.Json writes them in
                            // ISO 8601 form by default, with a T between date and time. That
                            // differs from the culture-dependent text Convert.ToString produces in
                            // the typed reports.
                            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                // Newtonsoft.Json writes the DataTable as an array with one object
                                // per row, keyed by column name, and writes DBNull as null.
                                // Columns added by the procedure therefore appear in the output
                                // without changes here. With no rows, dtasstring stays
                                // string.Empty rather than "[]".
                                jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                            }

                            // Only dtasstring is set on the wrapper, so its cashSummaryList is
                            // left at whatever CashSummaryBO gives it by default.
                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                dtasstring = jsondata,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            // RecordCount comes from the table, not the JSON text, so callers get
                            // the row count without parsing dtasstring.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            // The response shape matches the typed reports, one CashSummaryBO in
                            // responseObject, so callers can handle both kinds through the same
                            // first element and choose between cashSummaryList and dtasstring.
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        // On failure no JSON text is returned, because responseObject is not
                        // assigned in the catch.
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Unpaid slips for one branch over an optional date range. No school id is sent,
                /// and the rows come back as JSON text in dtasstring.
                /// </summary>
                public ResponseCashSummaryBO UnPaidSlipReport(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        string jsondata = string.Empty;
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        // The table name passed here is specific to this report, yet the rows are
                        // read from Tables[0] by index like everywhere else.
                        string[] table = new string[] { "UnPaidSlipReport" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        // SchoolId, FromReceipt, ToReceipt and CreatedBy on the request are all
                        // left out of this call.
                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                     
                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }


                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // Only BranchId and the two dates are inputs, so every school under the
                        // branch is subject to the procedure's own filtering.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.UnPaidSlipReport", ds, table, oparam);

                        objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            // Every column and row of the first table is serialized as it stands,
                            // so the JSON keys are exactly the column names the procedure returns.
                            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                // With no rows, dtasstring stays string.Empty, and RecordCount
                                // below is 0.
                                jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                            }

                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                dtasstring = jsondata,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            // RecordCount is the row count of the first table, which matches the
                            // number of objects in the JSON array whenever dtasstring is not
                            // empty.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        // Code "0" with the exception text is returned here, for example when
                        // BranchId's procedure call fails or a date does not parse.
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    return responseCashSummaryBO;
                }


                /// <summary>
                /// Family-wise collection for branch, school and optional dates, returned as JSON
                /// text in dtasstring rather than as CashSummaryList rows.
                /// </summary>
                public ResponseCashSummaryBO GetCashSummaryFamilyWise(CashSummaryBO objCashSummaryBO)
                {
                    ResponseCashSummaryBO responseCashSummaryBO = new ResponseCashSummaryBO();

                    try
                    {
                        string jsondata = string.Empty;
                        DataSet ds = new DataSet();
                        Hashtable settings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                        string Connectionstring = (string)settings["ConnectionString"];
                        DataTable dt = new DataTable();

                        CommandExecutor cmd = new CommandExecutor(Connectionstring, true);
                        // The result is loaded under the same table name as the typed receipt
                        // reports, but it is read by index and serialized, not mapped.
                        string[] table = new string[] { "CashSummary" };
                        SpParameters oparam = new SpParameters(RdbmsType.SqlServer);

                        oparam.Add("@BranchId", DbType.Int32, objCashSummaryBO.BranchId, ParameterDirection.Input);
                        // Branch and school are both sent, unlike UnPaidSlipReport, and no
                        // receipt-number bounds are added.
                        oparam.Add("@SchoolId", DbType.Int32, objCashSummaryBO.SchoolId, ParameterDirection.Input);
                        if (!string.IsNullOrEmpty(objCashSummaryBO.FromDate))
                        {
                            DateTime FromDate1 = DateTime.ParseExact(objCashSummaryBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@FromDate", DbType.String, FromDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }
                        if (!string.IsNullOrEmpty(objCashSummaryBO.ToDate))
                        {
                            DateTime ToDate1 = DateTime.ParseExact(objCashSummaryBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                            oparam.Add("@ToDate", DbType.String, ToDate1.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        }
                        else
                        {
                            oparam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        }


                        oparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        oparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        // The family-wise procedure receives four inputs and the two outputs, with
                        // the same optional-date handling as GetCashSummary.
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CashSummaryFamilyWise", ds, table, oparam);

                        // With no local variable of this name in this method, the assignment
                        // targets the instance property directly. It leaves the property holding
                        // an empty list once this call has run past this line.
                        objCashSummaryList = new List<CashSummaryList>();

                        string responsecode = Convert.ToString(oparam.GetOutputParamValue("@Rcode"));
                        string repsonsemessage = Convert.ToString(oparam.GetOutputParamValue("@Rmessage"));

                        if (ds != null)
                        {

                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // Every column of the first result set is passed through unchanged
                                // as JSON, so no column names are required by this method. An
                                // empty result leaves dtasstring as string.Empty.
                                jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                            }

                            // As in the other JSON reports, the single wrapper carries only
                            // dtasstring, so the JSON text must be parsed by the caller to get at
                            // individual families.
                            List<CashSummaryBO> data = new List<CashSummaryBO>();
                            data.Add(new CashSummaryBO
                            {
                                dtasstring = jsondata,
                            });
                            responseCashSummaryBO.responseCode = responsecode;
                            // The count is of the first table only. Any further result sets from
                            // the procedure are neither counted nor serialized.
                            responseCashSummaryBO.RecordCount = ds.Tables[0].Rows.Count;
                            responseCashSummaryBO.responseObject = data;
                            responseCashSummaryBO.responseMessage = repsonsemessage;
                        };
                    }
                    catch (Exception Ex)
                    {
                        // A failure anywhere in the try, from the setting lookup to serialization,
                        // ends here with RecordCount 0 and the exception text.
                        responseCashSummaryBO.responseCode = "0";
                        responseCashSummaryBO.RecordCount = 0;
                        responseCashSummaryBO.responseMessage = Ex.Message;
                    }
                    // The returned object is the same one created at the top of the method,
                    // whether the call finished normally or went through the catch.
                    return responseCashSummaryBO;
                }
            }
        }
    }
}
