/*
 * Wraps a set of SQL Server stored procedures for income and expense transactions behind methods
 * that each take an IncomeExpenseTransactionBO and return a ResponseIncomeExpenseTransactionBO.
 * Each method reads the connection string from the application-level Setting hashtable and builds
 * an SpParameters list from the request. For the list-driven actions, those values come from the
 * last entry of incomeExpenseTransactionList. It then runs the procedure through
 * CommandExecutor.ExecuteDataSet and reads back the @Rcode and @Rmessage output values; all but
 * the update method also map rows of the first result table into IncomeExpenseTransactionList
 * objects. No state is shared between calls: each builds its own executor, DataSet and lists.
 * Exceptions raised inside a method body come back as responseCode "0" with the exception message
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using dal;
using BusinessLayer.CommonClass;
using System.Data;
using System.Collections;
using System.Web;
using BusinessLayer.GALMEVIO.BO;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Groups the income and expense calls; the methods keep nothing between calls, so the shared
    /// instance from _getInstance and a freshly constructed one behave the same.
    /// </summary>
    public class IncomeExpenseTransaction
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until that property is first read, then
        /// holds the single created instance for as long as the static field lives in the
        /// AppDomain.
        /// </summary>
        static IncomeExpenseTransaction incomeExpenseTransaction;
        public static IncomeExpenseTransaction _getInstance
        {
            get
            {
                // The first read finds null and constructs the instance; every later read returns
                // that same object.
                if (incomeExpenseTransaction == null)
                {
                    incomeExpenseTransaction = new IncomeExpenseTransaction();
                }
                return incomeExpenseTransaction;
            }
        }
        /// <summary>
        /// Not written by the methods here; each call builds its own list.
        /// </summary>
        public List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList { get; set; }
        /// <summary>
        /// Serves four actions against Fee.AddUpdateGetIncomeExpenseTransaction, chosen by the
        /// lower-cased Action: save, getparticular, get and cancel. Each branch sends the full set
        /// of input parameters, using DBNull for the ones that action does not use. Every action
        /// then shares the same output reading and row mapping. Whatever the action, the response
        /// carries the rows the procedure returns in its first result table.
        /// </summary>
        public ResponseIncomeExpenseTransactionBO SaveUpdateGetIncomeExpenseTransaction(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                // The connection string comes from HttpContext.Current.Application["Setting"],
                // cast to a Hashtable, under the key "ConnectionString". Outside a web request
                // HttpContext.Current is null, so this line throws and the catch turns the failure
                // into code "0".
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                // Handed unchanged to ExecuteDataSet together with ds; the code here never reads
                // it again.
                string[] reslimits = {"Income Expense"};
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // The Action text goes to the procedure with its original casing, while the branch
                // below compares a lower-cased copy. For example, "Save" enters the save branch
                // and is sent as "Save". A null Action makes ToLower throw, which ends in the
                // catch.
                param.Add("@Action", DbType.String, objIncomeExpenseTransactionBO.Action, ParameterDirection.Input);
                bool isActive = true;
                // These defaults are what get sent when the request list is empty. In that case
                // the strings stay empty, the integers stay 0 and isActive stays true.
                string transactiondate = string.Empty, BillNo = string.Empty, BillDocument = string.Empty, PaymentMode = string.Empty, BankName = string.Empty,
                    ChequeTransNo = string.Empty, Narration = string.Empty;
                int TransactionId = 0, BranchId = 0, HeadId = 0, Amount = 0, FirmId = 0, ModeId = 0, CategoryId = 0, CreatedBy = 0;
                // An Action matching none of the four branches adds no input parameters beyond
                // @Action. Only the two output parameters follow it.
                if (objIncomeExpenseTransactionBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so only the last element's values reach the
                    // procedure. With three items, the third item's BranchId, Amount and the rest
                    // are sent. A null list makes foreach throw, which lands in the catch.
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        TransactionId = item.TransactionId;
                        BranchId = item.BranchId;
                        ModeId = item.ModeId;
                        CategoryId = item.CategoryId;
                        HeadId = item.HeadId;
                        Amount = item.Amount;
                        transactiondate = item.TransactionDate;
                        Narration = item.Narration;
                        FirmId = item.FirmId;
                        BillNo = item.BillNo;
                        BillDocument = item.BillDocument;
                        PaymentMode = item.PaymentMode;
                        BankName = item.BankName;
                        ChequeTransNo = item.ChequeTransNo;
                        isActive = item.IsActive;
                        CreatedBy = item.CreatedBy;
                    }
                    // On save the TransactionId is always DBNull. The item's TransactionId is
                    // copied above but not sent in this branch.
                    param.Add("@TransactionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, ModeId, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, HeadId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    // Amount is a whole number sent as Int32, so any fractional part must be
                    // handled before it reaches the item.
                    param.Add("@Amount", DbType.Int32, Amount, ParameterDirection.Input);
                    // A null or empty date skips parsing and uses the server's current local date
                    // instead of failing.
                    if (!string.IsNullOrEmpty(transactiondate))
                    {
                        // The text must be exactly two-digit day, two-digit month and four-digit
                        // year, joined by hyphens. For example, day 09, month 03 and year yyyy is
                        // sent as yyyy-03-09. Any other shape makes ParseExact throw a
                        // FormatException, which the catch reports as code "0".
                        DateTime TransactionDate = DateTime.ParseExact(transactiondate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        param.Add("@TransactionDate", DbType.String, TransactionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // Uses the web server's clock and time zone, not the database's, to stamp
                        // the transaction.
                        param.Add("@TransactionDate", DbType.String, (DateTime.Now).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    param.Add("@Narration", DbType.String, Narration, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, FirmId, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, BillNo, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, BillDocument, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, PaymentMode, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, BankName, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, ChequeTransNo, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    
                    // The parameter ends up 1 when the last item's IsActive is true and 0
                    // otherwise, and it is sent as an Int32. An empty list leaves isActive at its
                    // initial true, so 1 is sent.
                    if (isActive)
                    {
                        param.Add("@IsActive", DbType.Int32, true==true ? 1 : 0 ,ParameterDirection.Input);
                    }
                    else
                    {                        
                        param.Add("@IsActive", DbType.Int32, false == true ? 1 : 0, ParameterDirection.Input);                        
                    }
                    // Every branch records the value returned by CommonMethods.GetIPAddress, so
                    // each call to the procedure carries it.
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseTransactionBO.Action.ToLower() == "getparticular")
                {
                    // Only BranchId and TransactionId are taken from the last list item. If the
                    // list is empty, both go out as 0 rather than DBNull.
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        BranchId = item.BranchId;
                        TransactionId= item.TransactionId;
                    }
                    // Here the TransactionId is a real value, unlike on save, and it selects the
                    // single record together with BranchId.
                    param.Add("@TransactionId", DbType.Int32, TransactionId, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);                    
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                else if (objIncomeExpenseTransactionBO.Action.ToLower() == "get")
                {
                    // Only BranchId is read from the list. TransactionId is sent as DBNull, so the
                    // procedure's own filtering decides which rows of that branch come back.
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        BranchId = item.BranchId;
                    }
                    param.Add("@TransactionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);                    
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseTransactionBO.Action.ToLower() == "cancel")
                {
                    // Takes BranchId and TransactionId from the last list item, as getparticular
                    // does, to identify the record to cancel.
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        BranchId = item.BranchId;
                        TransactionId = item.TransactionId;
                    }
                    param.Add("@TransactionId", DbType.Int32, TransactionId, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Unlike the other branches, this value comes from the top-level request
                    // object, not from a list item. The item's CreatedBy is ignored for cancel.
                    param.Add("@CreatedBy", DbType.Int32, objIncomeExpenseTransactionBO.CreatedBy, ParameterDirection.Input);
                    // In this branch @IsActive is declared as Boolean, whereas the other branches
                    // declare it as Int32; its value is DBNull either way.
                    param.Add("@IsActive", DbType.Boolean, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // These two output parameters are added after the branch-specific inputs for every
                // action, including unknown ones. The procedure writes them and they are read back
                // right after execution.
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The rows read below come from ds after this call, through its first table.
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetIncomeExpenseTransaction", ds, reslimits, param);
                // The Int16 output is converted to text, so a returned 1 becomes "1". The code
                // returned by the procedure only reaches the response when rows come back.
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList = new List<IncomeExpenseTransactionList>();
                if (ds != null)
                {
                    // Indexing Tables[0] assumes the procedure returned at least one result set.
                    // If it returned none, the indexer throws and the catch reports that message
                    // with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {                        
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a database NULL into an empty string, but
                            // Convert.ToInt32 and Convert.ToBoolean throw on DBNull. A NULL in any
                            // integer or IsActive column therefore aborts the whole mapping, and
                            // the caller then receives only code "0" and the exception text, with
                            // no partial list. A missing column throws as well.
                            objIncomeExpenseTransactionList.Add(new IncomeExpenseTransactionList
                            {
                                BranchId = Convert.ToInt32(dr2["BranchId"]),
                                CategoryId = Convert.ToInt32(dr2["CategoryId"]),
                                ModeId = Convert.ToInt32(dr2["ModeId"]),
                                HeadId = Convert.ToInt32(dr2["HeadId"]),
                                HeadName = Convert.ToString(dr2["HeadName"]),
                                CategoryName = Convert.ToString(dr2["CategoryName"]),
                                TransactionId = Convert.ToInt32(dr2["TransactionId"]),
                                BranchTransactionId = Convert.ToInt32(dr2["BranchTransactionId"]),
                                Amount = Convert.ToInt32(dr2["Amount"]),
                                TransactionDate = Convert.ToString(dr2["TransactionDate"]),
                                Narration = Convert.ToString(dr2["Narration"]),
                                FirmId = Convert.ToInt32(dr2["FirmId"]),
                                FirmName = Convert.ToString(dr2["FirmName"]),
                                BillNo = Convert.ToString(dr2["BillNo"]),
                                BillDocument = Convert.ToString(dr2["BillDocument"]),
                                PaymentMode = Convert.ToString(dr2["PaymentMode"]),
                                BankName = Convert.ToString(dr2["BankName"]),
                                ChequeTransNo = Convert.ToString(dr2["ChequeTransNo"]),
                                CreatedBy = Convert.ToInt32(dr2["CreatedBy"]),
                                IsActive = Convert.ToBoolean(dr2["IsActive"]),
                                CreatedOn = Convert.ToString(dr2["CreatedOn"]),
                                BranchName = Convert.ToString(dr2["BranchName"]),                                
                                AddressLine1 = Convert.ToString(dr2["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr2["AddressLine2"]),
                                DisplayBranchName = Convert.ToString(dr2["DisplayBranchName"]),
                                Session = Convert.ToString(dr2["Session"])
                            });

                        }
                        // The response always wraps the rows in a list holding exactly one
                        // IncomeExpenseTransactionBO, whose incomeExpenseTransactionList carries
                        // every mapped row. Callers reach the rows through responseObject[0].
                        List<IncomeExpenseTransactionBO> objIncomeExpenseTransactionList2 = new List<IncomeExpenseTransactionBO>();
                        objIncomeExpenseTransactionList2.Add(new IncomeExpenseTransactionBO
                        {
                            incomeExpenseTransactionList = objIncomeExpenseTransactionList,                            
                        });
                        objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                        objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                        // RecordCount equals the number of rows in the first table. For example,
                        // five returned rows give RecordCount 5 and a single wrapper holding five
                        // entries.
                        objResponseIncomeExpenseTransactionBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseIncomeExpenseTransactionBO.responseObject = objIncomeExpenseTransactionList2;
                    }
                    else
                    {
                        // With an empty first table, the procedure's @Rcode and @Rmessage are
                        // discarded. The response always says code "0" with this fixed message,
                        // and responseObject is not assigned.
                        objResponseIncomeExpenseTransactionBO.responseMessage = "Record not exist in database";
                        objResponseIncomeExpenseTransactionBO.RecordCount = 0;
                        objResponseIncomeExpenseTransactionBO.responseCode="0";
                    }
                }
            }
            catch (Exception msg)
            {
                // Any exception inside the try ends here. Whatever fields were set before the
                // throw stay on the response, and only code and message are overwritten.
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }
        /// <summary>
        /// Runs Fee.GetIncomeExpenseReport for a filter given directly on the request object:
        /// ModeId, BranchId, HeadId, Date and EndDate. The incomeExpenseTransactionList is not
        /// read. Matching rows are returned in the same single-wrapper shape as the other readers,
        /// with ModeName also filled.
        /// </summary>
        public ResponseIncomeExpenseTransactionBO GetDailyIncomeExpenseReport(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] reslimits = { "Income Expense" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // Only the action "get", in any casing, adds the filter inputs. For any other
                // action, the procedure receives just the two output parameters.
                if (objIncomeExpenseTransactionBO.Action.ToLower() == "get")
                {
                    param.Add("@Action", DbType.String, objIncomeExpenseTransactionBO.Action, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, objIncomeExpenseTransactionBO.ModeId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objIncomeExpenseTransactionBO.BranchId, ParameterDirection.Input);
                    // HeadId is declared as Int64 here, while the other procedures in this class
                    // receive it as Int32.
                    param.Add("@HeadId", DbType.Int64, objIncomeExpenseTransactionBO.HeadId, ParameterDirection.Input);
                    // Unlike the other report methods, Date and EndDate are passed exactly as the
                    // caller supplied them, without parsing or reformatting. Their text format
                    // must already be one the procedure accepts.
                    param.Add("@Date", DbType.String, objIncomeExpenseTransactionBO.Date, ParameterDirection.Input);
                    param.Add("@EndDate", DbType.String, objIncomeExpenseTransactionBO.EndDate, ParameterDirection.Input);
                }                
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Results come from ds.Tables[0], so this procedure must return its rows as its
                // first result set.
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetIncomeExpenseReport", ds, reslimits, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList = new List<IncomeExpenseTransactionList>();
                if (ds != null)
                {
                    // The row count check and the empty case behave as in
                    // SaveUpdateGetIncomeExpenseTransaction. This path returns code "0" and the
                    // fixed message when no row matches.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            // This mapping adds ModeName and leaves out BranchTransactionId,
                            // DisplayBranchName and Session. A result that lacks ModeName throws
                            // on the column lookup and ends in the catch.
                            objIncomeExpenseTransactionList.Add(new IncomeExpenseTransactionList
                            {
                                BranchId = Convert.ToInt32(dr2["BranchId"]),
                                CategoryId = Convert.ToInt32(dr2["CategoryId"]),
                                ModeId = Convert.ToInt32(dr2["ModeId"]),
                                ModeName = Convert.ToString(dr2["ModeName"]),
                                HeadId = Convert.ToInt32(dr2["HeadId"]),
                                HeadName = Convert.ToString(dr2["HeadName"]),
                                CategoryName = Convert.ToString(dr2["CategoryName"]),
                                TransactionId = Convert.ToInt32(dr2["TransactionId"]),
                                Amount = Convert.ToInt32(dr2["Amount"]),
                                TransactionDate = Convert.ToString(dr2["TransactionDate"]),
                                Narration = Convert.ToString(dr2["Narration"]),
                                FirmId = Convert.ToInt32(dr2["FirmId"]),
                                FirmName = Convert.ToString(dr2["FirmName"]),
                                BillNo = Convert.ToString(dr2["BillNo"]),
                                BillDocument = Convert.ToString(dr2["BillDocument"]),
                                PaymentMode = Convert.ToString(dr2["PaymentMode"]),
                                BankName = Convert.ToString(dr2["BankName"]),
                                ChequeTransNo = Convert.ToString(dr2["ChequeTransNo"]),
                                CreatedBy = Convert.ToInt32(dr2["CreatedBy"]),
                                IsActive = Convert.ToBoolean(dr2["IsActive"]),
                                CreatedOn = Convert.ToString(dr2["CreatedOn"]),
                                BranchName = Convert.ToString(dr2["BranchName"]),
                                AddressLine1 = Convert.ToString(dr2["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr2["AddressLine2"]),
                            });
                        }
                        // The single wrapper holds every report row, so RecordCount and the inner
                        // list's length always agree.
                        List<IncomeExpenseTransactionBO> objIncomeExpenseTransactionList2 = new List<IncomeExpenseTransactionBO>();
                        objIncomeExpenseTransactionList2.Add(new IncomeExpenseTransactionBO
                        {
                            incomeExpenseTransactionList = objIncomeExpenseTransactionList
                        });
                        objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                        objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                        objResponseIncomeExpenseTransactionBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseIncomeExpenseTransactionBO.responseObject = objIncomeExpenseTransactionList2;
                    }
                    else
                    {
                        objResponseIncomeExpenseTransactionBO.responseMessage = "Record not exist in database";
                        objResponseIncomeExpenseTransactionBO.RecordCount = 0;
                        objResponseIncomeExpenseTransactionBO.responseCode = "0";
                    }
                }
            }
            catch (Exception msg)
            {
                // Parse and mapping failures share this path. The caller can only tell them apart
                // by the message text.
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }
        /// <summary>
        /// Runs Fee.GetIncomeExpenseReportTwo for a branch and a date range. Dates are given as
        /// dd-MM-yyyy text and sent as yyyy-MM-dd. The rows are mapped like the first report, plus
        /// Cash and Online values kept as text.
        /// </summary>
        public ResponseIncomeExpenseTransactionBO GetDailyIncomeExpenseReportTwo(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] reslimits = { "Income Expense" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);                
                // As in the first report, only "get" sends BranchId and the dates. Any other
                // action calls the procedure with outputs alone.
                if (objIncomeExpenseTransactionBO.Action.ToLower() == "get")
                {
                    param.Add("@Action", DbType.String, objIncomeExpenseTransactionBO.Action, ParameterDirection.Input);                    
                    param.Add("@BranchId", DbType.Int32, objIncomeExpenseTransactionBO.BranchId, ParameterDirection.Input);
                    // Both dates are required in this path. A null FromDate or ToDate makes
                    // ParseExact throw ArgumentNullException, and a malformed one throws
                    // FormatException; either way the call returns code "0" without querying the
                    // database.
                    DateTime FromDate = DateTime.ParseExact(objIncomeExpenseTransactionBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objIncomeExpenseTransactionBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // For example, a FromDate of day 01, month 04 and year yyyy goes out as
                    // yyyy-04-01. No check is made that FromDate precedes ToDate.
                    param.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    param.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetIncomeExpenseReportTwo", ds, reslimits, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList = new List<IncomeExpenseTransactionList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            // Cash and Online are read with Convert.ToString, so NULL in those
                            // columns gives empty strings. Numeric values arrive as their text
                            // forms instead of as numbers.
                            objIncomeExpenseTransactionList.Add(new IncomeExpenseTransactionList
                            {
                                BranchId = Convert.ToInt32(dr2["BranchId"]),
                                CategoryId = Convert.ToInt32(dr2["CategoryId"]),
                                ModeId = Convert.ToInt32(dr2["ModeId"]),
                                ModeName = Convert.ToString(dr2["ModeName"]),
                                HeadId = Convert.ToInt32(dr2["HeadId"]),
                                HeadName = Convert.ToString(dr2["HeadName"]),
                                CategoryName = Convert.ToString(dr2["CategoryName"]),
                                TransactionId = Convert.ToInt32(dr2["TransactionId"]),
                                Amount = Convert.ToInt32(dr2["Amount"]),
                                TransactionDate = Convert.ToString(dr2["TransactionDate"]),
                                Narration = Convert.ToString(dr2["Narration"]),
                                FirmId = Convert.ToInt32(dr2["FirmId"]),
                                FirmName = Convert.ToString(dr2["FirmName"]),
                                BillNo = Convert.ToString(dr2["BillNo"]),
                                BillDocument = Convert.ToString(dr2["BillDocument"]),
                                PaymentMode = Convert.ToString(dr2["PaymentMode"]),

                                Cash = Convert.ToString(dr2["Cash"]),
                                Online = Convert.ToString(dr2["Online"]),

                                BankName = Convert.ToString(dr2["BankName"]),
                                ChequeTransNo = Convert.ToString(dr2["ChequeTransNo"]),
                                CreatedBy = Convert.ToInt32(dr2["CreatedBy"]),
                                IsActive = Convert.ToBoolean(dr2["IsActive"]),
                                CreatedOn = Convert.ToString(dr2["CreatedOn"]),
                                BranchName = Convert.ToString(dr2["BranchName"]),
                                AddressLine1 = Convert.ToString(dr2["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr2["AddressLine2"]),
                            });
                        }
                        List<IncomeExpenseTransactionBO> objIncomeExpenseTransactionList2 = new List<IncomeExpenseTransactionBO>();
                        objIncomeExpenseTransactionList2.Add(new IncomeExpenseTransactionBO
                        {
                            incomeExpenseTransactionList = objIncomeExpenseTransactionList
                        });
                        objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                        objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                        // RecordCount is the row count of the first table only. Any further result
                        // sets the procedure returns are not read.
                        objResponseIncomeExpenseTransactionBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseIncomeExpenseTransactionBO.responseObject = objIncomeExpenseTransactionList2;
                    }
                    else
                    {
                        objResponseIncomeExpenseTransactionBO.responseMessage = "Record not exist in database";
                        objResponseIncomeExpenseTransactionBO.RecordCount = 0;
                        objResponseIncomeExpenseTransactionBO.responseCode = "0";
                    }
                }
            }
            catch (Exception msg)
            {
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }
        /// <summary>
        /// Calls Fee.GetDailyCashTotalReport for a branch and a dd-MM-yyyy date range, using the
        /// same date handling as the second report. It maps each returned row into twelve integer
        /// totals, split by cash, online and combined. Every total is read with Convert.ToInt32.
        /// </summary>
        public ResponseIncomeExpenseTransactionBO GetDailyCashTotalReport(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] reslimits = { "Income Expense" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                if (objIncomeExpenseTransactionBO.Action.ToLower() == "get")
                {
                    param.Add("@Action", DbType.String, objIncomeExpenseTransactionBO.Action, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, objIncomeExpenseTransactionBO.BranchId, ParameterDirection.Input);
                    // These two ParseExact calls run before any parameter reaches the database. A
                    // bad date therefore stops the call with code "0" and the parser's message.
                    DateTime FromDate = DateTime.ParseExact(objIncomeExpenseTransactionBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime ToDate = DateTime.ParseExact(objIncomeExpenseTransactionBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    param.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    param.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetDailyCashTotalReport", ds, reslimits, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList = new List<IncomeExpenseTransactionList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            // Each total passes through Convert.ToInt32, so a NULL total throws
                            // and the whole report fails. If a column holds a non-integer number,
                            // Convert rounds to the nearest whole value with halves going to even:
                            // 10.5 becomes 10 and 11.5 becomes 12. Values beyond the Int32 range
                            // throw an OverflowException.
                            objIncomeExpenseTransactionList.Add(new IncomeExpenseTransactionList
                            {
                                FeeCollectionCash = Convert.ToInt32(dr2["FeeCollectionCash"]),
                                OtherIncomeCash = Convert.ToInt32(dr2["OtherIncomeCash"]),
                                ExpenseCash = Convert.ToInt32(dr2["ExpenseCash"]),
                                CashinHand = Convert.ToInt32(dr2["CashinHand"]),

                                FeeCollectionOnline = Convert.ToInt32(dr2["FeeCollectionOnline"]),
                                OtherIncomeOnline = Convert.ToInt32(dr2["OtherIncomeOnline"]),
                                ExpenseOnline = Convert.ToInt32(dr2["ExpenseOnline"]),
                                OnlineinHand = Convert.ToInt32(dr2["OnlineinHand"]),

                                FeeCollection = Convert.ToInt32(dr2["FeeCollection"]),
                                OtherIncome = Convert.ToInt32(dr2["OtherIncome"]),
                                Expense = Convert.ToInt32(dr2["Expense"]),
                                Total = Convert.ToInt32(dr2["Total"]),
                            });
                        }
                        List<IncomeExpenseTransactionBO> objIncomeExpenseTransactionList2 = new List<IncomeExpenseTransactionBO>();
                        objIncomeExpenseTransactionList2.Add(new IncomeExpenseTransactionBO
                        {
                            incomeExpenseTransactionList = objIncomeExpenseTransactionList
                        });
                        objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                        objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                        // The count reflects however many total rows the procedure returns;
                        // nothing here assumes exactly one.
                        objResponseIncomeExpenseTransactionBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseIncomeExpenseTransactionBO.responseObject = objIncomeExpenseTransactionList2;
                    }
                    else
                    {
                        objResponseIncomeExpenseTransactionBO.responseMessage = "Record not exist in database";
                        objResponseIncomeExpenseTransactionBO.RecordCount = 0;
                        objResponseIncomeExpenseTransactionBO.responseCode = "0";
                    }
                }
            }
            catch (Exception msg)
            {
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }
        public ResponseIncomeExpenseTransactionBO UpdateIncomeExpenseTransaction(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] reslimits = { "Income Expense" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // As elsewhere, Action is sent in its original casing, and it selects the branch
                // below only after lower-casing.
                param.Add("@Action", DbType.String, objIncomeExpenseTransactionBO.Action, ParameterDirection.Input);
                bool isActive = true;
                string transactiondate = string.Empty, Narration = string.Empty, BillNo = string.Empty, BillDocument = string.Empty, PaymentMode = string.Empty,
                    BankName = string.Empty, ChequeTransNo = string.Empty,HeadName = string.Empty;
                // HeadName is carried here in addition to HeadId. The ModeId, CategoryId and
                // FirmId used by the save path are not sent to this procedure.
                int TransactionId = 0, BranchId = 0, Amount = 0, CreatedBy = 0,HeadId=0;
                // Any action other than "update" calls the procedure with @Action and the two
                // outputs only.
                if (objIncomeExpenseTransactionBO.Action.ToLower() == "update")
                {
                    // The last item in the list wins, as in the save path. An empty list sends
                    // TransactionId 0, Amount 0, empty text and IsActive 1.
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        TransactionId = item.TransactionId;
                        BranchId = item.BranchId;
                        Amount = item.Amount;
                        transactiondate = item.TransactionDate;
                        Narration = item.Narration;
                        BillNo = item.BillNo;
                        BillDocument = item.BillDocument;
                        PaymentMode = item.PaymentMode;
                        BankName = item.BankName;
                        ChequeTransNo = item.ChequeTransNo;
                        isActive = item.IsActive;
                        CreatedBy = item.CreatedBy;
                        HeadId = item.HeadId;
                        HeadName = item.HeadName;
                    }
                    param.Add("@TransactionId", DbType.Int32, TransactionId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, Amount, ParameterDirection.Input);
                    // Same date rule as on save: an empty date falls back to the server's current
                    // local date. Editing a record without a date therefore re-stamps it with
                    // today.
                    if (!string.IsNullOrEmpty(transactiondate))
                    {
                        DateTime TransactionDate = DateTime.ParseExact(transactiondate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        param.Add("@TransactionDate", DbType.String, TransactionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        param.Add("@TransactionDate", DbType.String, (DateTime.Now).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    param.Add("@Narration", DbType.String, Narration, ParameterDirection.Input);
                    param.Add("@HeadName", DbType.String, HeadName, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, HeadId, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, BillNo, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, BillDocument, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, PaymentMode, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, BankName, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, ChequeTransNo, ParameterDirection.Input);                    
                    param.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Sends 1 for an active item and 0 otherwise. The value goes as an Int32,
                    // matching the save path.
                    if (isActive)
                    {
                        param.Add("@IsActive", DbType.Int32, true == true ? 1 : 0, ParameterDirection.Input);
                    }
                    else
                    {
                        param.Add("@IsActive", DbType.Int32, false == true ? 1 : 0, ParameterDirection.Input);
                    }
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's result set, if any, stays in ds and is not turned into list
                // entries.
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "Fee.UpdateIncomeExpenseTransaction", ds, reslimits, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                // A fresh response object replaces the one created at the top, so RecordCount and
                // the other fields keep their defaults. Code and message come straight from the
                // output parameters.
                objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
                objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                objResponseIncomeExpenseTransactionBO.responseObject = null;
                // The success path returns from inside the try. The return after the catch is
                // reached only when an exception was caught.
                return objResponseIncomeExpenseTransactionBO;
            }
            catch (Exception msg)
            {
                // Failures before or during execution, such as a bad date or a missing Setting
                // entry, give code "0" with the exception message.
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }
        /// <summary>
        /// Follows the same four-action pattern as SaveUpdateGetIncomeExpenseTransaction but
        /// targets Fee.AddUpdateGetIncomeExpenseTransactionDalhouise. It adds a second date,
        /// CheckTransactionDate, and a ReceiptNoRemarks text to the inputs. It also reads
        /// CheckTransactionDate back into each mapped row.
        /// </summary>
        public ResponseIncomeExpenseTransactionBO AddUpdateGetIncomeExpenseTransactionDalhouise(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] reslimits = { "Income Expense" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@Action", DbType.String, objIncomeExpenseTransactionBO.Action, ParameterDirection.Input);
                bool isActive = true;
                string transactiondate = string.Empty, BillNo = string.Empty, BillDocument = string.Empty, PaymentMode = string.Empty, BankName = string.Empty,
                    ChequeTransNo = string.Empty, Narration = string.Empty;
                int TransactionId = 0, BranchId = 0, HeadId = 0, Amount = 0, FirmId = 0, ModeId = 0, CategoryId = 0, CreatedBy = 0;
                // These two extra inputs default to empty strings. If the list is empty, the check
                // date falls back to today and the remarks are sent as an empty string.
                string CheckTransactionDate= string.Empty, ReceiptNoRemarks = string.Empty;
                if (objIncomeExpenseTransactionBO.Action.ToLower() == "save")
                {
                    // Copies every field, including the two extra ones, from the last list item,
                    // overwriting on each pass.
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        TransactionId = item.TransactionId;
                        BranchId = item.BranchId;
                        ModeId = item.ModeId;
                        CategoryId = item.CategoryId;
                        HeadId = item.HeadId;
                        Amount = item.Amount;
                        transactiondate = item.TransactionDate;
                        CheckTransactionDate = item.CheckTransactionDate;
                        Narration = item.Narration;
                        FirmId = item.FirmId;
                        BillNo = item.BillNo;
                        BillDocument = item.BillDocument;
                        PaymentMode = item.PaymentMode;
                        BankName = item.BankName;
                        ChequeTransNo = item.ChequeTransNo;
                        isActive = item.IsActive;
                        CreatedBy = item.CreatedBy;
                        ReceiptNoRemarks = item.ReceiptNoRemarks;
                    }
                    param.Add("@TransactionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, ModeId, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, HeadId, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, Amount, ParameterDirection.Input);
                    if (!string.IsNullOrEmpty(transactiondate))
                    {
                        DateTime TransactionDate = DateTime.ParseExact(transactiondate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        param.Add("@TransactionDate", DbType.String, TransactionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        param.Add("@TransactionDate", DbType.String, (DateTime.Now).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // CheckTransactionDate follows the same rule as TransactionDate: dd-MM-yyyy is
                    // reformatted to yyyy-MM-dd, and empty input becomes the server's current
                    // date. If either text is malformed, the whole save stops with code "0".
                    if (!string.IsNullOrEmpty(CheckTransactionDate))
                    {
                        DateTime CheckDate = DateTime.ParseExact(CheckTransactionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        param.Add("@CheckTransactionDate", DbType.String, CheckDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        param.Add("@CheckTransactionDate", DbType.String, (DateTime.Now).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // ReceiptNoRemarks is sent as given, so a null value on the item becomes a
                    // null parameter value.
                    param.Add("@ReceiptNoRemarks", DbType.String, ReceiptNoRemarks, ParameterDirection.Input);
                    param.Add("@Narration", DbType.String, Narration, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, FirmId, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, BillNo, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, BillDocument, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, PaymentMode, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, BankName, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, ChequeTransNo, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);

                    if (isActive)
                    {
                        param.Add("@IsActive", DbType.Int32, true == true ? 1 : 0, ParameterDirection.Input);
                    }
                    else
                    {
                        param.Add("@IsActive", DbType.Int32, false == true ? 1 : 0, ParameterDirection.Input);
                    }
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseTransactionBO.Action.ToLower() == "getparticular")
                {
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        BranchId = item.BranchId;
                        TransactionId = item.TransactionId;
                    }
                    // The non-save branches list @ReceiptNoRemarks first and send it, with
                    // @CheckTransactionDate, as DBNull. The remaining inputs mirror the matching
                    // branch of SaveUpdateGetIncomeExpenseTransaction.
                    param.Add("@ReceiptNoRemarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionId", DbType.Int32, TransactionId, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CheckTransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                else if (objIncomeExpenseTransactionBO.Action.ToLower() == "get")
                {
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        BranchId = item.BranchId;
                    }
                    // As in the other get path, only BranchId is taken from the list. It is sent
                    // with every other filter left as DBNull.
                    param.Add("@ReceiptNoRemarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CheckTransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseTransactionBO.Action.ToLower() == "cancel")
                {
                    foreach (var item in objIncomeExpenseTransactionBO.incomeExpenseTransactionList)
                    {
                        BranchId = item.BranchId;
                        TransactionId = item.TransactionId;
                    }
                    param.Add("@ReceiptNoRemarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionId", DbType.Int32, TransactionId, ParameterDirection.Input);
                    param.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    param.Add("@Amount", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@TransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@CheckTransactionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@FirmId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BillDocument", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ChequeTransNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Unlike the cancel branch of SaveUpdateGetIncomeExpenseTransaction,
                    // @CreatedBy goes as DBNull here, and the request's top-level CreatedBy is not
                    // sent.
                    param.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    param.Add("@IsActive", DbType.Boolean, DBNull.Value, ParameterDirection.Input);
                    param.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from the first method's call; the output
                // handling that follows is the same.
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetIncomeExpenseTransactionDalhouise", ds, reslimits, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList = new List<IncomeExpenseTransactionList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            // This mapping also reads CheckTransactionDate as text.
                            // ReceiptNoRemarks is sent on save but is not read back here. NULL
                            // integers or IsActive values abort the mapping as described for the
                            // first method.
                            objIncomeExpenseTransactionList.Add(new IncomeExpenseTransactionList
                            {
                                BranchId = Convert.ToInt32(dr2["BranchId"]),
                                CategoryId = Convert.ToInt32(dr2["CategoryId"]),
                                ModeId = Convert.ToInt32(dr2["ModeId"]),
                                HeadId = Convert.ToInt32(dr2["HeadId"]),
                                HeadName = Convert.ToString(dr2["HeadName"]),
                                CategoryName = Convert.ToString(dr2["CategoryName"]),
                                TransactionId = Convert.ToInt32(dr2["TransactionId"]),
                                BranchTransactionId = Convert.ToInt32(dr2["BranchTransactionId"]),
                                Amount = Convert.ToInt32(dr2["Amount"]),
                                TransactionDate = Convert.ToString(dr2["TransactionDate"]),
                                Narration = Convert.ToString(dr2["Narration"]),
                                FirmId = Convert.ToInt32(dr2["FirmId"]),
                                FirmName = Convert.ToString(dr2["FirmName"]),
                                BillNo = Convert.ToString(dr2["BillNo"]),
                                BillDocument = Convert.ToString(dr2["BillDocument"]),
                                PaymentMode = Convert.ToString(dr2["PaymentMode"]),
                                BankName = Convert.ToString(dr2["BankName"]),
                                ChequeTransNo = Convert.ToString(dr2["ChequeTransNo"]),
                                CheckTransactionDate = Convert.ToString(dr2["CheckTransactionDate"]),
                                CreatedBy = Convert.ToInt32(dr2["CreatedBy"]),
                                IsActive = Convert.ToBoolean(dr2["IsActive"]),
                                CreatedOn = Convert.ToString(dr2["CreatedOn"]),                                
                                BranchName = Convert.ToString(dr2["BranchName"]),
                                AddressLine1 = Convert.ToString(dr2["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr2["AddressLine2"]),
                                DisplayBranchName = Convert.ToString(dr2["DisplayBranchName"]),
                                Session = Convert.ToString(dr2["Session"])
                            });

                        }
                        List<IncomeExpenseTransactionBO> objIncomeExpenseTransactionList2 = new List<IncomeExpenseTransactionBO>();
                        objIncomeExpenseTransactionList2.Add(new IncomeExpenseTransactionBO
                        {
                            incomeExpenseTransactionList = objIncomeExpenseTransactionList,
                        });
                        // The procedure's code and message reach the response only on this path,
                        // where rows were returned.
                        objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                        objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                        objResponseIncomeExpenseTransactionBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseIncomeExpenseTransactionBO.responseObject = objIncomeExpenseTransactionList2;
                    }
                    else
                    {
                        objResponseIncomeExpenseTransactionBO.responseMessage = "Record not exist in database";
                        objResponseIncomeExpenseTransactionBO.RecordCount = 0;
                        objResponseIncomeExpenseTransactionBO.responseCode = "0";
                    }
                }
            }
            catch (Exception msg)
            {
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }

        /// <summary>
        /// Calls dbo.GetIncomeTransactionReciptNo with the request's top-level BranchId. It returns
        /// each row's BranchTransactionId in a single-wrapper list, and every other field of each
        /// entry keeps its default.
        /// </summary>
        public ResponseIncomeExpenseTransactionBO GetIncomeTransactionReciptNo(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] reslimits = { "Income Expense" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // Only BranchId is sent, and Action is not consulted. Every call runs the
                // procedure whatever the request's Action holds.
                param.Add("@BranchId", DbType.Int32, objIncomeExpenseTransactionBO.BranchId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetIncomeTransactionReciptNo", ds, reslimits, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList = new List<IncomeExpenseTransactionList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            // Only BranchTransactionId is read from each row. A NULL value there
                            // throws and ends in the catch, because Convert.ToInt32 does not
                            // accept DBNull.
                            objIncomeExpenseTransactionList.Add(new IncomeExpenseTransactionList
                            {
                                BranchTransactionId = Convert.ToInt32(dr2["BranchTransactionId"])                                
                            });
                        }
                        List<IncomeExpenseTransactionBO> objIncomeExpenseTransactionList2 = new List<IncomeExpenseTransactionBO>();
                        objIncomeExpenseTransactionList2.Add(new IncomeExpenseTransactionBO
                        {
                            incomeExpenseTransactionList = objIncomeExpenseTransactionList,
                        });
                        objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                        objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                        // When several rows come back, all of them are returned; choosing one is
                        // left to the caller. For example, two rows give RecordCount 2.
                        objResponseIncomeExpenseTransactionBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseIncomeExpenseTransactionBO.responseObject = objIncomeExpenseTransactionList2;
                    }
                    else
                    {
                        objResponseIncomeExpenseTransactionBO.responseMessage = "Record not exist in database";
                        objResponseIncomeExpenseTransactionBO.RecordCount = 0;
                        objResponseIncomeExpenseTransactionBO.responseCode = "0";
                    }
                }
            }
            catch (Exception msg)
            {
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }


        /// <summary>
        /// Calls Fee.GetDeleteIncomeExpenseTransaction with the request's Schoolid and BranchId,
        /// ignoring Action and the list. It maps the returned rows with the fullest field set in
        /// this class, including the staff name and update time.
        /// </summary>
        public ResponseIncomeExpenseTransactionBO GetDeleteIncomeExpenseTransaction(IncomeExpenseTransactionBO objIncomeExpenseTransactionBO)
        {
            ResponseIncomeExpenseTransactionBO objResponseIncomeExpenseTransactionBO = new ResponseIncomeExpenseTransactionBO();
            try
            {
                CommandExecutor objContext = new CommandExecutor((string)(((Hashtable)(((System.Web.HttpContext.Current.Application["Setting"]))))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] reslimits = { "Income Expense" };
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // Both filters come from top-level request properties. Their values are sent as
                // supplied, without checks for zero.
                param.Add("@Schoolid", DbType.Int32, objIncomeExpenseTransactionBO.Schoolid, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objIncomeExpenseTransactionBO.BranchId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objContext.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetDeleteIncomeExpenseTransaction", ds, reslimits, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<IncomeExpenseTransactionList> objIncomeExpenseTransactionList = new List<IncomeExpenseTransactionList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in ds.Tables[0].Rows)
                        {
                            // This mapping adds Staffname and UpdatedOn to the fields read by the
                            // save-and-get method. Both are read as text, so NULLs there become
                            // empty strings rather than errors.
                            objIncomeExpenseTransactionList.Add(new IncomeExpenseTransactionList
                            {
                                BranchId = Convert.ToInt32(dr2["BranchId"]),
                                CategoryId = Convert.ToInt32(dr2["CategoryId"]),
                                ModeId = Convert.ToInt32(dr2["ModeId"]),
                                HeadId = Convert.ToInt32(dr2["HeadId"]),
                                HeadName = Convert.ToString(dr2["HeadName"]),
                                CategoryName = Convert.ToString(dr2["CategoryName"]),
                                TransactionId = Convert.ToInt32(dr2["TransactionId"]),
                                BranchTransactionId = Convert.ToInt32(dr2["BranchTransactionId"]),
                                Amount = Convert.ToInt32(dr2["Amount"]),
                                TransactionDate = Convert.ToString(dr2["TransactionDate"]),                                
                                Narration = Convert.ToString(dr2["Narration"]),
                                FirmId = Convert.ToInt32(dr2["FirmId"]),
                                FirmName = Convert.ToString(dr2["FirmName"]),
                                BillNo = Convert.ToString(dr2["BillNo"]),
                                BillDocument = Convert.ToString(dr2["BillDocument"]),
                                PaymentMode = Convert.ToString(dr2["PaymentMode"]),
                                BankName = Convert.ToString(dr2["BankName"]),
                                ChequeTransNo = Convert.ToString(dr2["ChequeTransNo"]),                                
                                CreatedBy = Convert.ToInt32(dr2["CreatedBy"]),
                                IsActive = Convert.ToBoolean(dr2["IsActive"]),
                                CreatedOn = Convert.ToString(dr2["CreatedOn"]),                                
                                BranchName = Convert.ToString(dr2["BranchName"]),
                                AddressLine1 = Convert.ToString(dr2["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr2["AddressLine2"]),
                                DisplayBranchName = Convert.ToString(dr2["DisplayBranchName"]),
                                Session = Convert.ToString(dr2["Session"]),
                                Staffname = Convert.ToString(dr2["Staffname"]),
                                UpdatedOn = Convert.ToString(dr2["UpdatedOn"]),
                            });
                        }
                        List<IncomeExpenseTransactionBO> objIncomeExpenseTransactionList2 = new List<IncomeExpenseTransactionBO>();
                        objIncomeExpenseTransactionList2.Add(new IncomeExpenseTransactionBO
                        {
                            incomeExpenseTransactionList = objIncomeExpenseTransactionList
                        });
                        // As in the other readers, the procedure's outputs are copied only when at
                        // least one row came back. Otherwise the fixed "Record not exist in
                        // database" message and code "0" are returned.
                        objResponseIncomeExpenseTransactionBO.responseCode = Rcode;
                        objResponseIncomeExpenseTransactionBO.responseMessage = Rmessage;
                        objResponseIncomeExpenseTransactionBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseIncomeExpenseTransactionBO.responseObject = objIncomeExpenseTransactionList2;
                    }
                    else
                    {
                        objResponseIncomeExpenseTransactionBO.responseMessage = "Record not exist in database";
                        objResponseIncomeExpenseTransactionBO.RecordCount = 0;
                        objResponseIncomeExpenseTransactionBO.responseCode = "0";
                    }
                }
            }
            catch (Exception msg)
            {
                objResponseIncomeExpenseTransactionBO.responseCode = "0";
                objResponseIncomeExpenseTransactionBO.responseMessage = msg.Message;
            }
            return objResponseIncomeExpenseTransactionBO;
        }
    }
}
