/*
 * Saves fee receipts, challans and extra per-student amounts by turning a FeeSaveMasterBO into
 * stored-procedure parameters and table-valued rows, then running one SQL Server procedure per
 * call. Each method reads the connection string from the application-wide Setting table and builds
 * DataTables whose column order must match the database table types. It adds scalar inputs (for
 * the Action-driven methods only when Action is "save"), declares @Rmessage and @Rcode as outputs,
 * runs the procedure and copies those two outputs into a ResponseFeeSaveMasterBO. Date strings are
 * converted from dd-MM-yyyy to yyyy-MM-dd before sending. Exceptions are caught and come back as
 * code "0" with the exception text. Callers reach the methods through the shared instance from
 * _getInstance, and each call keeps its working data in locals.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Each method creates its own executor, parameter set and tables and drops them on return, so
    /// one call on the shared instance does not see another call's data; the two list properties
    /// are the only instance state.
    /// </summary>
    public  class FeeSaveMaster
    {
        
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is read for the first time.
        /// </summary>
        private static FeeSaveMaster objectFeeSaveMaster;
        /// <summary>
        /// The first read creates the instance and every later read returns that same object. The
        /// class has no explicit constructor, so the implicit public one still lets callers create
        /// separate instances with new.
        /// </summary>
        public static FeeSaveMaster _getInstance
        {
            get
            {
                if (objectFeeSaveMaster == null)
                {
                    objectFeeSaveMaster = new FeeSaveMaster();
                }
                return objectFeeSaveMaster;
            }
        }
        public ResponseFeeSaveMasterBO FeeSave(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            // Created before the try so the catch block can fill the same object; this way the
            // method returns a response on every path instead of throwing.
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                // Looks up the Hashtable stored under Application["Setting"] and reads its
                // ConnectionString entry. Outside an HTTP request HttpContext.Current is null, so
                // the NullReferenceException ends up in the catch block as a failed save.
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Columns added without a type are string columns, so each numeric value below is
                // stored as its text form and the server converts it when it reads the table. SQL
                // Server matches table-valued parameter columns by position, not by name, so these
                // ten columns must keep the same order as the database table type.
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");

                // A new executor is built on every call from the connection string just read; no
                // connection is kept between calls.
                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                // This is the name the executor gives the result table it puts into ds.
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent for every action value. The other inputs are added only for
                // "save", so any other action reaches the procedure with just @Action and the two
                // outputs.
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                // ToLower makes the check case-insensitive, so "Save" and "SAVE" both take this
                // branch. A null Action throws here and is reported through the catch as code "0".
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    // Adds one row per detail item, in list order. A null list throws and fails
                    // the whole call; an empty list sends an empty table.
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        // The arguments must follow the column order declared above, from BranchId
                        // to Balance; swapping two of them would put values in the wrong server
                        // columns without any error.
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    // Branch and student are declared Int32 and are sent only on the save path.
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    // A non-empty PaidDate must match dd-MM-yyyy exactly, with two-digit day and
                    // month separated by dashes. It is rewritten as yyyy-MM-dd, so day 07, month
                    // 11 comes out with the year first, then 11, then 07. Slashes, one-digit parts
                    // or an impossible day such as 31-02 throw FormatException, and the save is
                    // reported as failed.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        // An empty or null PaidDate becomes the server's local current date in
                        // yyyy-MM-dd form, not the caller's date.
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // Uses the same exact dd-MM-yyyy parsing as PaidDate, with the same
                    // FormatException on text in any other shape.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        // A missing cheque date is sent as database NULL rather than today's date,
                        // unlike PaidDate.
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // The amount parameters are declared Int32, and the procedure receives them in
                    // that type.
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    // CancelDate is declared DbType.DateTime and passed straight from the request,
                    // without the dd-MM-yyyy conversion applied to PaidDate and CheqDate.
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    // AddSQL with SqlDbType.Structured sends dy as a table-valued parameter. The
                    // rows were filled before this point, so the procedure gets the complete
                    // breakdown.
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    // The address comes from CommonMethods.GetIPAddress() at call time, not from
                    // any field of the request object.
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // The output parameters are declared on every path, including actions other than
                // save, because the response is built only from them after the call.
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // Runs the procedure and fills ds under the FeeSaveMaster name. The response
                // carries only the two output values; nothing from ds is copied into it.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSave", ds, tableNames, _objSpParameters);

                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode holds the number as text, such as "1", or is empty, but is never
                // null.
                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // The failure result is code "0", RecordCount 0 and the exception text, for
                // example the FormatException message from a badly formed date or the
                // null-reference message from a missing list.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        /// <summary>
        /// Sends the same parameter names and the same detail table as FeeSave, but to
        /// Fee.FeeSaveAmerican. The two methods do not share code, so a parameter added to one is
        /// not added to the other.
        /// </summary>
        public ResponseFeeSaveMasterBO FeeSaveAmerican(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                // The setting is read again on every call, so a change to Application["Setting"]
                // takes effect on the next save.
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // These ten untyped columns must keep the same order as the table type that
                // Fee.FeeSaveAmerican expects for @FeeSaveDetails.
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                // Only "save" in any letter case fills the inputs; for any other action the
                // procedure is called with @Action and the outputs alone.
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    // Each detail row is copied field by field; the table does not keep any link
                    // to the list after this loop.
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    // The dd-MM-yyyy rule applies here as in FeeSave: exact format, rewritten with
                    // the year first, and the server's current date when empty.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        // With no cheque date, DBNull.Value is sent so the column receives NULL.
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    // The detail table goes last among the structured inputs; since parameters are
                    // matched by name, its position in the list does not matter.
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // The only difference from FeeSave is the procedure name here.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSaveAmerican", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // A thrown exception gives code "0" with RecordCount 0; the message field is where
                // the cause can be seen.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        public ResponseFeeSaveMasterBO FeeSaveWithoutHead(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Same ten-column layout as in FeeSave; the column order must match the table type
                // used by Fee.FeeSaveWithoutHead.
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                // With an action other than "save", OtherFee and OtherFeeRemarks are not sent
                // either, along with all the other inputs.
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    // Converts an exact dd-MM-yyyy PaidDate to yyyy-MM-dd, or uses the server's
                    // current date when it is empty.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // CheqDate follows the same parsing, but is sent as NULL when empty.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // This amount is declared Int32 like the other totals; these two parameters
                    // exist only in this method's parameter set.
                    _objSpParameters.Add("@OtherFee", DbType.Int32, objFeeSaveMasterBO.OtherFee, ParameterDirection.Input);
                    _objSpParameters.Add("@OtherFeeRemarks", DbType.String, objFeeSaveMasterBO.OtherFeeRemarks, ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // The named procedure decides how the extra amount is stored; this method only
                // forwards it.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSaveWithoutHead", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // Exceptions, including a bad date or a null detail list, give code "0" and the
                // exception message.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        public ResponseFeeSaveMasterBO ChallanSave(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Ten string columns in a fixed order; the server reads them by position into its
                // table type.
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                // Issue date, concession id and every other input are added only on the save path.
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    // PaidDate is converted from dd-MM-yyyy to yyyy-MM-dd, or defaults to the
                    // server's current date when empty.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // IssueDate follows the PaidDate rule: exact dd-MM-yyyy text becomes
                    // yyyy-MM-dd, and empty text becomes the server's current date. Unlike
                    // CheqDate, it is never sent as NULL.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.IssueDate))
                    {
                        string date = objFeeSaveMasterBO.IssueDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@IssueDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@IssueDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // CheqDate is checked after IssueDate; a FormatException from either one stops
                    // the method before the procedure runs.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    // CreatedBy is declared Int32 and taken from the request object.
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy , ParameterDirection.Input);
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // @ConcessionId is declared Int32 and added only when saving.
                    _objSpParameters.Add("@ConcessionId", DbType.Int32, objFeeSaveMasterBO.ConcessionId, ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // Runs Fee.ChallanSave; the response is built only from @Rcode and @Rmessage, as
                // in the other methods.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ChallanSave", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // A failure returns code "0", RecordCount 0 and the exception text.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        public ResponseFeeSaveMasterBO ChallanSaveAmerican(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // The ten breakdown columns keep the order used everywhere in this class for
                // @FeeSaveDetails.
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                // Every input below depends on the action being "save" in any letter case.
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // An empty IssueDate is replaced by the server's current date, so an issued
                    // challan always carries a date.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.IssueDate))
                    {
                        string date = objFeeSaveMasterBO.IssueDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@IssueDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@IssueDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // An empty cheque date is sent as DBNull, and a non-empty one must be in exact
                    // dd-MM-yyyy form.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // The concession id is the last input before the outputs; the procedure
                    // matches parameters by name, so their order in this list does not matter.
                    _objSpParameters.Add("@ConcessionId", DbType.Int32, objFeeSaveMasterBO.ConcessionId, ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // Only the procedure name differs from ChallanSave.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ChallanSaveAmerican", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // Exceptions give code "0" with the exception message.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        /// <summary>
        /// A settable list on the shared instance. The methods below read the list of this name
        /// from the FeeSaveMasterBO argument, not from this property.
        /// </summary>
        public List<MultifeeSaveDetailsList> MultifeeSaveDetailsList { get; set; }

        public ResponseFeeSaveMasterBO FeeSaveHOly(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");
                // Second table for the payment lines. Its eight columns must keep this order,
                // because the server reads table-valued columns by position.
                DataTable dm = new DataTable();
                dm.Columns.Add("BranchId");
                dm.Columns.Add("StudentId");
                dm.Columns.Add("PaymentMode");
                dm.Columns.Add("BankName");
                dm.Columns.Add("ReffNo");
                dm.Columns.Add("Amount");
                dm.Columns.Add("MonthId");
                dm.Columns.Add("Chequedate");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    // Payment rows are built only for save. A null MultifeeSaveDetailsList throws
                    // here and the whole call fails, even when the fee details were fine.
                    foreach (var x in objFeeSaveMasterBO.MultifeeSaveDetailsList)
                    {
                        string Chequedate = x.Chequedate;
                        // Each payment line's cheque date is converted on its own. An empty or
                        // null value goes into the row unchanged, and a badly formed one throws
                        // and stops the whole save.
                        if (!string.IsNullOrEmpty(Chequedate))
                        {
                            // For example, a line dated day 15, month 04 is stored with the year
                            // first, then 04, then 15.
                            Chequedate = DateTime.ParseExact(Chequedate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        }
                        // The arguments must follow the eight-column order above, with the
                        // converted Chequedate last.
                        dm.Rows.Add(x.BranchId, x.StudentId, x.PaymentMode, x.BankName, x.ReffNo, x.Amount, x.MonthId, Chequedate);

                    }
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    // The header PaidDate is converted or defaults to the server's current date,
                    // separately from the per-line cheque dates.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        // The header cheque date is sent as NULL when empty; each payment line
                        // carries its own date in the table.
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    // The breakdown table and the payment-line table are attached as separate
                    // structured parameters.
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    // Both tables reach the procedure in the same call, together with the header
                    // totals.
                    _objSpParameters.AddSQL("@MultiFeePay", SqlDbType.Structured, dm, ParameterDirection.Input);
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // Runs Fee.FeeSaveHoly; the response uses only the two output parameters.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSaveHoly", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // A failure in either loop or in date parsing gives code "0" and the exception
                // message.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        public ResponseFeeSaveMasterBO FeeSaveHOlyWithoutdate(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");
                // Seven columns, with no Chequedate. Their positions must match the table type
                // that Fee.FeeSaveHOlyWithoutdate expects for @MultiFeePay.
                DataTable dm = new DataTable();
                dm.Columns.Add("BranchId");
                dm.Columns.Add("StudentId");
                dm.Columns.Add("PaymentMode");
                dm.Columns.Add("BankName");
                dm.Columns.Add("ReffNo");
                dm.Columns.Add("Amount");
                dm.Columns.Add("MonthId");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    // A null payment list throws and fails the call, as in FeeSaveHOly.
                    foreach (var x in objFeeSaveMasterBO.MultifeeSaveDetailsList)
                    {
                        // Seven arguments in column order. Any Chequedate on the line is not
                        // copied, so this path does no per-line date parsing.
                        dm.Rows.Add(x.BranchId, x.StudentId, x.PaymentMode, x.BankName, x.ReffNo, x.Amount, x.MonthId);

                    }
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    // The header PaidDate is converted from dd-MM-yyyy, or replaced by the
                    // server's current date when empty.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // The header cheque date is converted when given and sent as NULL otherwise.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    // The payment table is attached even when it has no rows.
                    _objSpParameters.AddSQL("@MultiFeePay", SqlDbType.Structured, dm, ParameterDirection.Input);
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // The procedure name matches the method name, including its letter case.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSaveHOlyWithoutdate", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // Exceptions give code "0", RecordCount 0 and the exception message.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        public ResponseFeeSaveMasterBO FeeSaveDps(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // The same ten breakdown columns as FeeSave, in the same order.
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("MonthId");
                dy.Columns.Add("FeeId");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("Balance");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
                // The type resolves through the using dal directive, so it is the same type the
                // other methods name as dal.SpParameters.
                SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                // Manual receipt number and all other inputs are added only when the action is
                // "save".
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dy.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);
                    _objSpParameters.Add("@StudentId", DbType.Int32, objFeeSaveMasterBO.StudentId, ParameterDirection.Input);

                    // The PaidDate rule: exact dd-MM-yyyy converted to yyyy-MM-dd, or the server's
                    // current date.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.PaidDate))
                    {
                        string date = objFeeSaveMasterBO.PaidDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@PaidDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@PaidDate", DbType.String, DateTime.Now.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // The CheqDate rule: exact dd-MM-yyyy converted, or NULL when empty.
                    if (!string.IsNullOrEmpty(objFeeSaveMasterBO.CheqDate))
                    {
                        string date = objFeeSaveMasterBO.CheqDate;
                        DateTime dt = DateTime.ParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        date = dt.ToString("yyyy-MM-dd");
                        _objSpParameters.Add("@CheqDate", DbType.String, date, ParameterDirection.Input);
                    }
                    else
                    {
                        _objSpParameters.Add("@CheqDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _objSpParameters.Add("@PreviousBalance", DbType.Int32, objFeeSaveMasterBO.PreviousBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@GrossPayable", DbType.Int32, objFeeSaveMasterBO.GrossPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Concession", DbType.Int32, objFeeSaveMasterBO.Concession, ParameterDirection.Input);
                    _objSpParameters.Add("@DirectDiscount", DbType.Int32, objFeeSaveMasterBO.DirectDiscount, ParameterDirection.Input);
                    _objSpParameters.Add("@NetPayable", DbType.Int32, objFeeSaveMasterBO.NetPayable, ParameterDirection.Input);
                    _objSpParameters.Add("@Paid", DbType.Int32, objFeeSaveMasterBO.Paid, ParameterDirection.Input);
                    _objSpParameters.Add("@CurrentBalance", DbType.Int32, objFeeSaveMasterBO.CurrentBalance, ParameterDirection.Input);
                    _objSpParameters.Add("@PaidStatus", DbType.String, objFeeSaveMasterBO.PaidStatus, ParameterDirection.Input);
                    _objSpParameters.Add("@Remarks", DbType.String, objFeeSaveMasterBO.Remarks, ParameterDirection.Input);
                    // The manual receipt number is passed as the caller gave it, with no format
                    // check.
                    _objSpParameters.Add("@ManualReceiptNo", DbType.String, objFeeSaveMasterBO.ManualReceiptNo, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelRemarks", DbType.String, objFeeSaveMasterBO.CancelRemarks, ParameterDirection.Input);
                    _objSpParameters.Add("@CancelDate", DbType.DateTime, objFeeSaveMasterBO.CancelDate, ParameterDirection.Input);
                    _objSpParameters.Add("@PaymentMode", DbType.String, objFeeSaveMasterBO.PaymentMode, ParameterDirection.Input);
                    _objSpParameters.Add("@BankName", DbType.String, objFeeSaveMasterBO.BankName, ParameterDirection.Input);
                    _objSpParameters.Add("@ChequeDDCardNo", DbType.String, objFeeSaveMasterBO.ChequeDDCardNo, ParameterDirection.Input);
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dy, ParameterDirection.Input);
                    _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    _objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // Runs Fee.FeeSave with the extra @ManualReceiptNo input in its parameter set.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSave", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // Failures give code "0" with the exception message, as in every method here.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        public ResponseFeeSaveMasterBO FeeSaveFamilyWise(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Twenty string columns whose positions must match the header table type. The
                // Rows.Add argument list below follows the same order.
                DataTable dy = new DataTable();
                dy.Columns.Add("BranchId");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("PaidDate");
                dy.Columns.Add("CheqDate");
                dy.Columns.Add("PreviousBalance");
                dy.Columns.Add("GrossPayable");
                dy.Columns.Add("Concession");
                dy.Columns.Add("DirectDiscount");
                dy.Columns.Add("NetPayable");
                dy.Columns.Add("Paid");
                dy.Columns.Add("CurrentBalance");
                dy.Columns.Add("PaidStatus");
                dy.Columns.Add("Remarks");
                dy.Columns.Add("CancelRemarks");
                dy.Columns.Add("CancelDate");
                dy.Columns.Add("PaymentMode");
                dy.Columns.Add("BankName");
                dy.Columns.Add("ChequeDDCardNo");
                dy.Columns.Add("CreatedBy");
                dy.Columns.Add("IpAddress");
                // Here dm holds the fee breakdown, the ten-column layout that dy holds in the
                // other methods.
                DataTable dm = new DataTable();
                dm.Columns.Add("BranchId");
                dm.Columns.Add("StudentId");
                dm.Columns.Add("MonthId");
                dm.Columns.Add("FeeId");
                dm.Columns.Add("GrossPayable");
                dm.Columns.Add("Concession");
                dm.Columns.Add("DirectDiscount");
                dm.Columns.Add("NetPayable");
                dm.Columns.Add("Paid");
                dm.Columns.Add("Balance");

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                string[] tableNames = new string[] { "FeeSaveMaster" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);
                _objSpParameters.Add("@Action", DbType.String, objFeeSaveMasterBO.Action, ParameterDirection.Input);
                if (objFeeSaveMasterBO.Action.ToLower() == "save")
                {
                    // A null StudentFeeSaveList throws here and the catch reports the failure; an
                    // empty list sends an empty header table.
                    foreach (var x in objFeeSaveMasterBO.StudentFeeSaveList)
                    {
                        // Dates start as empty strings, so a missing date reaches the table as ""
                        // rather than database NULL, and there is no fallback to the current date.
                        string paiddate = "", checqdate = "", canceldate = "";
                        if (!string.IsNullOrEmpty(x.PaidDate))
                        {
                            // An exact dd-MM-yyyy value becomes yyyy-MM-dd, so day 09, month 12
                            // comes out with the year first, then 12, then 09. Any other shape
                            // throws and fails the whole family save.
                            paiddate = DateTime.ParseExact(x.PaidDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        }
                        if (!string.IsNullOrEmpty(x.CheqDate))
                        {
                            checqdate = DateTime.ParseExact(x.CheqDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        }
                        // In this method CancelDate is text converted like the other dates, while
                        // the other methods send the request-level CancelDate as a DateTime
                        // without conversion.
                        if (!string.IsNullOrEmpty(x.CancelDate))
                        {
                            canceldate = DateTime.ParseExact(x.CancelDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                        }

                        // CreatedBy and IpAddress come from each item, not from the request object
                        // or CommonMethods.GetIPAddress() as in the other methods.
                        dy.Rows.Add(x.BranchId, x.StudentId, paiddate, checqdate, x.PreviousBalance, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.CurrentBalance, x.PaidStatus, x.Remarks, x.CancelRemarks, canceldate, x.PaymentMode, x.BankName, x.ChequeDDCardNo, x.CreatedBy, x.IpAddress);

                    }
                    // Breakdown rows for every student go into one table, and each row carries its
                    // own BranchId and StudentId.
                    foreach (var x in objFeeSaveMasterBO.feeSaveDetailsList)
                    {
                        dm.Rows.Add(x.BranchId, x.StudentId, x.MonthId, x.FeeId, x.GrossPayable, x.Concession, x.DirectDiscount, x.NetPayable, x.Paid, x.Balance);

                    }
                    // The header table goes as @StudentFeeList, and the breakdown as
                    // @FeeSaveDetails.
                    _objSpParameters.AddSQL("@StudentFeeList", SqlDbType.Structured, dy, ParameterDirection.Input);
                    _objSpParameters.AddSQL("@FeeSaveDetails", SqlDbType.Structured, dm, ParameterDirection.Input);
                }
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // The procedure name is written with bracketed schema and name, which SQL Server
                // treats the same as the unbracketed form.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[FeeSaveFamilyWise]", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // Exceptions give code "0", RecordCount 0 and the exception message.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }

        /// <summary>
        /// A settable list on the shared instance. SaveStudentOtherAmount reads the SaveFee list
        /// from its FeeSaveMasterBO argument, not from this property.
        /// </summary>
        public List<SaveFee> SaveFee { get; set; }
        public ResponseFeeSaveMasterBO SaveStudentOtherAmount(FeeSaveMasterBO objFeeSaveMasterBO)
        {
            ResponseFeeSaveMasterBO responseFeeSaveMasterBO = new ResponseFeeSaveMasterBO();

            try
            {
                // Sequence number for the Row column, starting at 1. With three entries the rows
                // get 1, 2 and 3 in list order.
                int i = 1;
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                // Seven columns in this order. Row comes last and is filled from the counter, not
                // from the item.
                DataTable dy = new DataTable();
                dy.Columns.Add("Amount");
                dy.Columns.Add("StudentId");
                dy.Columns.Add("Feeid");
                dy.Columns.Add("Monthid");
                dy.Columns.Add("Status");
                dy.Columns.Add("Remarks");
                dy.Columns.Add("Row");
                

                CommandExecutor _objExecutor = new CommandExecutor(connectionString, true);
                // The result table is named OtherFeeSave here instead of FeeSaveMaster.
                string[] tableNames = new string[] { "OtherFeeSave" };
               dal.SpParameters _objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // A null SaveFee list throws before any parameter is added, and the catch reports
                // it. An empty list sends an empty table with no numbered rows.
                foreach (var x in objFeeSaveMasterBO.SaveFee)
                {
                    // The arguments follow the column order; i is written before the increment, so
                    // the first row gets 1.
                    dy.Rows.Add(x.Amount, x.StudentId, x.Feeid, x.Monthid, x.Status, x.Remarks, i);
                    i++;
                }
                // The branch is declared Int32 and sent once for the whole batch, not per row.
                _objSpParameters.Add("@BranchId", DbType.Int32, objFeeSaveMasterBO.BranchId, ParameterDirection.Input);

                _objSpParameters.AddSQL("@SaveFee", SqlDbType.Structured, dy, ParameterDirection.Input);
               
                // The creator is declared Int32 and also sent once for the whole batch.
                _objSpParameters.Add("@CreatedBy", DbType.Int32, objFeeSaveMasterBO.CreatedBy, ParameterDirection.Input);
                _objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objSpParameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);

                // Runs the procedure; the response again holds only the two output values.
                _objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.SaveStudentOtherAmount", ds, tableNames, _objSpParameters);

                string ioStatus = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rcode"));
                string ioRemarks = Convert.ToString(_objSpParameters.GetOutputParamValue("@Rmessage"));

                responseFeeSaveMasterBO.responseCode = ioStatus;
                responseFeeSaveMasterBO.responseMessage = ioRemarks;
            }
            catch (Exception ex)
            {
                // Failures give code "0", RecordCount 0 and the exception message.
                responseFeeSaveMasterBO.responseCode = "0";
                responseFeeSaveMasterBO.RecordCount = 0;
                responseFeeSaveMasterBO.responseMessage = ex.Message;
            }
            return responseFeeSaveMasterBO;
        }
    }
}
