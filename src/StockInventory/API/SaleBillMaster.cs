/*
 * Connects sale-bill requests to SQL Server stored procedures for a stock inventory module. Each
 * public method takes a SaleBillMasterBO, turns its fields into SpParameters (adding a
 * table-valued item list where a bill carries lines), runs one procedure through CommandExecutor
 * and wraps the outcome in a ResponseSaleBillMasterBO. Every method reads its connection string
 * from the "Setting" hashtable in HttpContext.Current.Application, so each call must run inside an
 * ASP.NET request where that entry exists. Dates arrive as text in the caller's format and are
 * parsed again into the text layout each procedure takes. Status comes back through the @Rcode and
 * @Rmessage output parameters, and exceptions raised in a method body are caught and returned as
 * code "0" with the exception message. Methods keep their working data in locals, so calls do not
 * depend on each other or on their order.
 */
using BusinessLayer.StockInventory.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.StockInventory.API
{
    /// <summary>
    /// Each method maps one request object onto one stored procedure call. The only static state is
    /// the shared instance handed out by _getInstance.
    /// </summary>
    public class SaleBillMaster
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until that property is first read and then
        /// holds the same instance for the life of the AppDomain.
        /// </summary>
        private static SaleBillMaster objectSaleBillMaster;
        /// <summary>
        /// The constructor is public, so callers may also create their own instances. No method
        /// reads instance fields, so a new instance behaves the same as the shared one.
        /// </summary>
        public SaleBillMaster() { }
        /// <summary>
        /// Lazily creates the shared instance on first access and returns that same object on every
        /// later read.
        /// </summary>
        public static SaleBillMaster _getInstance
        {
            get
            {
                if (objectSaleBillMaster == null)
                {
                    objectSaleBillMaster = new SaleBillMaster();
                }
                return objectSaleBillMaster;
            }
        }

        public List<BillMasterList> objBillMasterList { get; set; }
        public List<BillSaleItemList> objBillSaleItemList { get; set; }
        public ResponseSaleBillMasterBO SaveGetSaleBillMaster(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {

                // Builds the rows for @ItemList. A column added by name only is a string column. A
                // table-valued parameter is matched to its table type by column position, so
                // adding, removing or reordering a column here needs the same change in the
                // database type.
                var myDataTable = new DataTable();
                myDataTable.Columns.Add("GroupId");
                myDataTable.Columns.Add("ItemBrandId");
                myDataTable.Columns.Add("Quantity");
                myDataTable.Columns.Add("SalePrice");
                myDataTable.Columns.Add("TotalAmount");
                // Adds one row per sale line, in list order. An empty SaleItemList yields an empty
                // table, which is still sent. A null list throws here, before any database work
                // starts.
                foreach (var link in objSaleBillMasterBO.SaleItemList)
                {
                    myDataTable.Rows.Add(link.GroupId, link.ItemBrandId, link.Quantity, link.SalePrice, link.TotalAmount);
                }

                Hashtable htableSettings = new Hashtable();
                // The fresh Hashtable is replaced straight away by the application-level settings.
                // If "Setting" holds something other than a Hashtable, this cast throws. If it is
                // missing, the lookup on the next line fails. Either way the catch returns code
                // "0".
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor is built for each call from the configured connection string, and
                // nothing is cached between calls.
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Names for the result tables, in the order the procedure returns them. The
                // mapping below reaches the tables by position (0 and 1), not by these names.
                string[] TNames = new string[] { "SaleMaster", "SaleMasterItem" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                // These parameters and @ItemList are sent for every action. The branches below add
                // the rest, so each action sends its own values and passes DBNull for the ones it
                // does not use.
                objPara.Add("@Action", DbType.String, objSaleBillMasterBO.Action, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@CreatedBy", DbType.Int32, objSaleBillMasterBO.CreatedBy, ParameterDirection.Input);
                objPara.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured is used because a table-valued parameter has no
                // DbType counterpart, so the ordinary Add overload cannot express it.
                objPara.AddSQL("@ItemList", SqlDbType.Structured, myDataTable, ParameterDirection.Input);

                // ToLower makes the match ignore case, so "Save" or "SAVE" also take this branch.
                // A null Action throws here and ends in the catch. An Action that matches none of
                // the four branches sends only the common parameters and the two outputs.
                if (objSaleBillMasterBO.Action.ToLower() == "save")
                {
                    // Save is the only branch that sends the caller's header values: student and
                    // staff ids, bank and transaction details, remarks and the money totals. All
                    // of them are passed through as given; none are recomputed or checked here.
                    objPara.Add("@StudentId", DbType.Int32, objSaleBillMasterBO.StudentId, ParameterDirection.Input);
                    objPara.Add("@BankName", DbType.String, objSaleBillMasterBO.BankName, ParameterDirection.Input);
                    objPara.Add("@TransactionNo", DbType.String, objSaleBillMasterBO.TransactionNo, ParameterDirection.Input);
                    objPara.Add("@Remarks", DbType.String, objSaleBillMasterBO.Remarks, ParameterDirection.Input);
                    objPara.Add("@PreviousBalance", DbType.Int32, objSaleBillMasterBO.PreviousBalance, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, objSaleBillMasterBO.StaffId, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, objSaleBillMasterBO.TotalItem, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, objSaleBillMasterBO.TotalAmount, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, objSaleBillMasterBO.Discount, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, objSaleBillMasterBO.TotalPaidAmount, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, objSaleBillMasterBO.RecievedAmount, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, objSaleBillMasterBO.Balance, ParameterDirection.Input);
                    // The wallet id is sent only when PaymentMode is "wallet" in any letter case.
                    // For any other mode DBNull goes out, so whatever walletId the request holds
                    // is dropped. A null PaymentMode throws at this comparison.
                    if (objSaleBillMasterBO.PaymentMode.ToLower() == "wallet")
                    {
                        objPara.Add("@walletId", DbType.Int32, objSaleBillMasterBO.walletId, ParameterDirection.Input);
                    }
                    else
                    {
                        objPara.Add("@walletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }

                    objPara.Add("@PaymentMode", DbType.String, objSaleBillMasterBO.PaymentMode, ParameterDirection.Input);
                    // A save does not use the date range, so both bounds are sent as DBNull.
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // BillDate must be exactly dd-MM-yyyy (parsed with the invariant culture) and
                    // is sent as yyyy-MM-dd text. For example, day 07 and month 03 go out as
                    // yyyy-03-07. An empty, null or differently formatted value throws here, and
                    // the procedure is never run.
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.BillDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objPara.Add("@BillDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    // A new bill has no number yet, so @BillNo is DBNull on save.
                    objPara.Add("@BillNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSaleBillMasterBO.Action.ToLower() == "balance")
                {
                    // The balance action names whose balance to fetch only through StudentId and
                    // StaffId. Every amount, payment and date parameter in this branch is sent as
                    // DBNull.
                    objPara.Add("@BillNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StudentId", DbType.Int32, objSaleBillMasterBO.StudentId, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, objSaleBillMasterBO.StaffId, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSaleBillMasterBO.Action.ToLower() == "get")
                {
                    // The get action looks a bill up by BillNo, optionally narrowed by a date
                    // range. Every header and amount parameter goes out as DBNull.
                    objPara.Add("@BillNo", DbType.Int32, objSaleBillMasterBO.BillNo, ParameterDirection.Input);
                    objPara.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TransactionNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PreviousBalance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // An empty or null bound is sent as DBNull and not parsed. Any other value
                    // must be dd-MM-yyyy and is sent as yyyy-MM-dd.
                    if (objSaleBillMasterBO.ToDate == "" || objSaleBillMasterBO.ToDate == null)
                    {
                        objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objPara.Add("@ToDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // FromDate follows the same rule as ToDate: empty or null becomes DBNull, and
                    // anything else must parse as dd-MM-yyyy or the call ends in the catch.
                    if (objSaleBillMasterBO.FromDate == "" || objSaleBillMasterBO.FromDate == null)
                    {
                        objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objPara.Add("@FromDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                }
                else if (objSaleBillMasterBO.Action.ToLower() == "pageload")
                {
                    // Pageload sends no identifying or amount values. Every optional parameter is
                    // DBNull, so the procedure sees only Action, BranchId, CreatedBy, IpAddress
                    // and the item table.
                    objPara.Add("@BillNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TransactionNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PreviousBalance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Declared as outputs so the procedure can report a status code and message. Both
                // are read back only after ExecuteDataSet returns.
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills ds with the procedure's result sets using the names in TNames. A database
                // error raised here goes to the catch, not into Rcode.
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.SaveGetSaleBillMaster", ds, TNames, objPara);
                // Both outputs become strings, so an Int16 code of 1 becomes "1". A null or DBNull
                // value becomes an empty string through Convert.ToString.
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                // These locals collect the mapped rows. Empty result tables leave them as empty
                // lists rather than null.
                List<BillMasterList> objBillMasterList = new List<BillMasterList>();
                List<BillSaleItemList> objBillSaleItemList = new List<BillSaleItemList>();
                if (ds != null)
                {
                    // The first result set holds bill headers, one BillMasterList per row. Columns
                    // are read by name, so the procedure must return every name listed.
                    // Convert.ToString turns DBNull into an empty string, but Convert.ToInt32
                    // throws on a DBNull ItemSaleMasterId or BillNo, and the whole call then ends
                    // in the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objBillMasterList.Add(new BillMasterList
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMobileNo = Convert.ToString(dr["StudentMobileNo"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffMobileNo = Convert.ToString(dr["StaffMobileNo"]),
                                StaffId = Convert.ToString(dr["StaffId"]),
                                ItemSaleMasterId = Convert.ToInt32(dr["ItemSaleMasterId"]),
                                BillNo = Convert.ToInt32(dr["BillNo"]),
                                TotalItem = Convert.ToString(dr["TotalItem"]),
                                TotalAmount = Convert.ToString(dr["TotalAmount"]),
                                Discount = Convert.ToString(dr["Discount"]),
                                TotalPaidAmount = Convert.ToString(dr["TotalPaidAmount"]),
                                RecievedAmount = Convert.ToString(dr["RecievedAmount"]),
                                Balance = Convert.ToString(dr["Balance"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                BillDate = Convert.ToString(dr["BillDate"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Address = Convert.ToString(dr["Address"]),
                                Mobile = Convert.ToString(dr["Mobile"]),
                                BankName = Convert.ToString(dr["BankName"]),
                                TransactionNo = Convert.ToString(dr["TransactionNo"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                PreviousBalance = Convert.ToString(dr["PreviousBalance"])
                            });
                        }
                    }
                    // The second result set holds bill lines. Each line carries ItemSaleMasterId,
                    // the same column read on headers, so callers can pair lines with headers. Id,
                    // ItemSaleMasterId and GroupId must not be null. Indexing Tables[1] needs the
                    // procedure to return a second result set for every action.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objBillSaleItemList.Add(new BillSaleItemList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                ItemSaleMasterId = Convert.ToInt32(dr["ItemSaleMasterId"]),
                                GroupId = Convert.ToInt32(dr["GroupId"]),
                                SalePrice = Convert.ToString(dr["SalePrice"]),
                                GroupName = Convert.ToString(dr["GroupName"]),
                                Quantity = Convert.ToString(dr["Quantity"]),
                                TotalAmount = Convert.ToString(dr["TotalAmount"]),
                                ItemName = Convert.ToString(dr["ItemName"]),
                                BrandName = Convert.ToString(dr["BrandName"]),
                                ColorName = Convert.ToString(dr["ColorName"]),
                                SIzeName = Convert.ToString(dr["SIzeName"]),
                                WeightName = Convert.ToString(dr["WeightName"])
                            });
                        }
                    }
                    // Both lists go into one SaleBillMasterBO inside a one-element list;
                    // responseObject carries that shape for this method.
                    List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                    objList.Add(new SaleBillMasterBO
                    {
                        BillMasterList = objBillMasterList,
                        BillSaleItemList = objBillSaleItemList
                    });
                    // The procedure's code and message pass through unchanged. This method does
                    // not interpret Rcode, so a failure the procedure reports still returns
                    // normally, carrying the procedure's own code.
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    // Path taken when no DataSet is available: code "0", RecordCount 0 and no
                    // responseObject.
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                // Every exception in the body lands here: parse errors, missing columns, a missing
                // settings entry or a database error. Each produces code "0" with the exception's
                // message, and responseObject is cleared.
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }
        /// <summary>
        /// Lists bill headers for a branch between two dates through
        /// StockInventory.GetSaleBillMaster. Both FromDate and ToDate are required: each must be
        /// dd-MM-yyyy and is sent as yyyy-MM-dd, and an empty or null value throws before the
        /// database is contacted. Only the first result set is mapped, and the wrapper in the
        /// response holds only BillMasterList.
        /// </summary>
        public ResponseSaleBillMasterBO GetSaleBillMaster(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {

                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleMaster", "SaleMasterItem" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                // FromDate is parsed before ToDate, so when both are malformed the error message
                // names the FromDate failure. For example, day 01 and month 04 go out as
                // yyyy-04-01.
                DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                objPara.Add("@FromDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                DateTime dates2 = DateTime.ParseExact(objSaleBillMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                objPara.Add("@ToDate", DbType.String, dates2.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only @BranchId and the two date bounds are inputs, so the procedure receives no
                // action, user or item list.
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetSaleBillMaster", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<BillMasterList> objBillMasterList = new List<BillMasterList>();
                List<BillSaleItemList> objBillSaleItemList = new List<BillSaleItemList>();
                if (ds != null)
                {
                    // If any column named below is absent from the result, the row indexer throws
                    // and the call ends in the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Header rows here also read Cash, Online and ItemName columns.
                            // ItemSaleMasterId and BillNo are read as nullable: a DBNull or null
                            // cell becomes null instead of throwing, so rows without a bill number
                            // still map.
                            objBillMasterList.Add(new BillMasterList
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMobileNo = Convert.ToString(dr["StudentMobileNo"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffMobileNo = Convert.ToString(dr["StaffMobileNo"]),
                                StaffId = Convert.ToString(dr["StaffId"]),
                                ItemSaleMasterId = dr["ItemSaleMasterId"] != DBNull.Value && dr["ItemSaleMasterId"] != null ? Convert.ToInt32(dr["ItemSaleMasterId"]) : (int?)null,
                                BillNo = dr["BillNo"] != DBNull.Value && dr["BillNo"] != null ? Convert.ToInt32(dr["BillNo"]) : (int?)null,
                                TotalItem = Convert.ToString(dr["TotalItem"]),
                                TotalAmount = Convert.ToString(dr["TotalAmount"]),
                                Discount = Convert.ToString(dr["Discount"]),
                                TotalPaidAmount = Convert.ToString(dr["TotalPaidAmount"]),
                                RecievedAmount = Convert.ToString(dr["RecievedAmount"]),
                                Balance = Convert.ToString(dr["Balance"]),
                                Cash = Convert.ToString(dr["Cash"]),
                                 Online = Convert.ToString(dr["Online"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                BillDate = Convert.ToString(dr["BillDate"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Address = Convert.ToString(dr["Address"]),
                                Mobile = Convert.ToString(dr["Mobile"]),
                                BankName = Convert.ToString(dr["BankName"]),
                                TransactionNo = Convert.ToString(dr["TransactionNo"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                PreviousBalance = Convert.ToString(dr["PreviousBalance"]),
                                ItemName = Convert.ToString(dr["ItemName"]),
                            });
                        }
                    }
                    // Only BillMasterList is set on the wrapper. BillSaleItemList keeps whatever
                    // value SaleBillMasterBO gives it by default.
                    List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                    objList.Add(new SaleBillMasterBO
                    {
                        BillMasterList = objBillMasterList
                    });
                    // As in the other lookups, Rcode and Rmessage pass through unchanged beside
                    // the mapped rows.
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }

        }

        /// <summary>
        /// Fetches per-student balances for one class and section of a branch by running
        /// InventoryStudentBalance. It is the only procedure name in this class without a schema
        /// prefix, so SQL Server resolves it by its usual rules for unqualified names. One table
        /// name is given, and each row maps to a BillMasterList holding student, class, section,
        /// staff and Balance fields. Bill, amount and payment fields stay unset.
        /// </summary>
        public ResponseSaleBillMasterBO GetClasswiseBalance(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                // BranchId, ClassId and SectionId are the only inputs. The method passes them as
                // given and applies no check of its own.
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@ClassId", DbType.Int32, objSaleBillMasterBO.ClassId, ParameterDirection.Input);
                objPara.Add("@SectionId", DbType.Int32, objSaleBillMasterBO.SectionId, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                comm.ExecuteDataSet(CommandType.StoredProcedure, "InventoryStudentBalance", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<BillMasterList> objBillMasterList = new List<BillMasterList>();
                List<BillSaleItemList> objBillSaleItemList = new List<BillSaleItemList>();
                if (ds != null)
                {
                    // The mapping reads ten columns and leaves RollNo and every bill field unset,
                    // so the procedure only needs to return these names.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objBillMasterList.Add(new BillMasterList
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMobileNo = Convert.ToString(dr["StudentMobileNo"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffMobileNo = Convert.ToString(dr["StaffMobileNo"]),
                                StaffId = Convert.ToString(dr["StaffId"]),
                                Balance = Convert.ToString(dr["Balance"])
                            });

                        }
                    }
                    // The wrapper holds only BillMasterList, in the same one-element list shape
                    // the other lookups use.
                    List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                    objList.Add(new SaleBillMasterBO
                    {
                        BillMasterList = objBillMasterList

                    });
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }

        }

        /// <summary>
        /// Action-based save and lookup like SaveGetSaleBillMaster, but it targets
        /// StockInventory.SaveGetSaleBillMasterMultiWithDate, and each line carries its own
        /// ItemName and BillDate. It accepts the same four actions with the same parameter sets,
        /// except that on save the header BillDate is expected as yyyy-MM-dd and may be empty. A
        /// save maps full header rows; any other action maps a short header. Line rows here also
        /// carry StudentId.
        /// </summary>
        public ResponseSaleBillMasterBO SaveGetSaleBillMasterMultiWithDate(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                int num = 1;
                var myDataTable = new DataTable();
                // Columns are Rowno, GroupId, ItemName, Quantity, BillDate, SalePrice,
                // TotalAmount, in that order, and must match the table type by position. Each
                // line's BillDate is copied as the request gives it, without parsing or
                // reformatting.
                myDataTable.Columns.Add("Rowno");
                myDataTable.Columns.Add("GroupId");
                myDataTable.Columns.Add("ItemName");
                myDataTable.Columns.Add("Quantity");
                myDataTable.Columns.Add("BillDate");
                myDataTable.Columns.Add("SalePrice");
                myDataTable.Columns.Add("TotalAmount");
                foreach (var link in objSaleBillMasterBO.SaleItemList)
                {
                    myDataTable.Rows.Add(num++, link.GroupId, link.ItemName, link.Quantity, link.BillDate, link.SalePrice, link.TotalAmount);
                }

                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleMaster", "SaleMasterItem" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                // The common parameters match SaveGetSaleBillMaster, so the same procedure-side
                // names must exist in this procedure as well.
                objPara.Add("@Action", DbType.String, objSaleBillMasterBO.Action, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@CreatedBy", DbType.Int32, objSaleBillMasterBO.CreatedBy, ParameterDirection.Input);
                objPara.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objPara.AddSQL("@ItemList", SqlDbType.Structured, myDataTable, ParameterDirection.Input);

                if (objSaleBillMasterBO.Action.ToLower() == "save")
                {
                    objPara.Add("@StudentId", DbType.Int32, objSaleBillMasterBO.StudentId, ParameterDirection.Input);
                    objPara.Add("@BankName", DbType.String, objSaleBillMasterBO.BankName, ParameterDirection.Input);
                    objPara.Add("@TransactionNo", DbType.String, objSaleBillMasterBO.TransactionNo, ParameterDirection.Input);
                    objPara.Add("@Remarks", DbType.String, objSaleBillMasterBO.Remarks, ParameterDirection.Input);
                    objPara.Add("@PreviousBalance", DbType.Int32, objSaleBillMasterBO.PreviousBalance, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, objSaleBillMasterBO.StaffId, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, objSaleBillMasterBO.TotalItem, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, objSaleBillMasterBO.TotalAmount, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, objSaleBillMasterBO.Discount, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, objSaleBillMasterBO.TotalPaidAmount, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, objSaleBillMasterBO.RecievedAmount, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, objSaleBillMasterBO.Balance, ParameterDirection.Input);
                    if (objSaleBillMasterBO.PaymentMode.ToLower() == "wallet")
                    {
                        objPara.Add("@walletId", DbType.Int32, objSaleBillMasterBO.walletId, ParameterDirection.Input);
                    }
                    else
                    {
                        objPara.Add("@walletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }

                    objPara.Add("@PaymentMode", DbType.String, objSaleBillMasterBO.PaymentMode, ParameterDirection.Input);
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Here an empty BillDate is allowed and goes out as DBNull. A non-empty one
                    // must already be yyyy-MM-dd; parsing and re-formatting with the same pattern
                    // only validates it, so a value with month 13 throws. A null BillDate is not
                    // equal to "" and also reaches ParseExact and throws.
                    if (objSaleBillMasterBO.BillDate != "")
                    {
                        DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.BillDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                        objPara.Add("@BillDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }

                    objPara.Add("@BillNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSaleBillMasterBO.Action.ToLower() == "balance")
                {
                    // Balance, get and pageload send the same parameter sets as in
                    // SaveGetSaleBillMaster, including the dd-MM-yyyy range parsing for get.
                    objPara.Add("@BillNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StudentId", DbType.Int32, objSaleBillMasterBO.StudentId, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, objSaleBillMasterBO.StaffId, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSaleBillMasterBO.Action.ToLower() == "get")
                {
                    objPara.Add("@BillNo", DbType.Int32, objSaleBillMasterBO.BillNo, ParameterDirection.Input);
                    objPara.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TransactionNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PreviousBalance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // An empty or null ToDate is sent as DBNull; any other value must be
                    // dd-MM-yyyy, unlike the yyyy-MM-dd the save branch accepts for BillDate.
                    if (objSaleBillMasterBO.ToDate == "" || objSaleBillMasterBO.ToDate == null)
                    {
                        objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objPara.Add("@ToDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    if (objSaleBillMasterBO.FromDate == "" || objSaleBillMasterBO.FromDate == null)
                    {
                        objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objPara.Add("@FromDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                }
                else if (objSaleBillMasterBO.Action.ToLower() == "pageload")
                {
                    objPara.Add("@BillNo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalItem", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TransactionNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PreviousBalance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Discount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@TotalPaidAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@RecievedAmount", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@Balance", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@WalletId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The output codes are read only after this call, exactly as in the other methods.
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.SaveGetSaleBillMasterMultiWithDate", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<BillMasterList> objBillMasterList = new List<BillMasterList>();
                List<BillSaleItemList> objBillSaleItemList = new List<BillSaleItemList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The action decides the header shape. A save, in any letter case, maps
                        // every header column, including a Convert.ToInt32 of ItemSaleMasterId
                        // that throws on DBNull. Other actions read only seven columns (StudentId,
                        // StudentName, BillNo, TotalItem, AdmissionNumber, TotalAmount, BillDate),
                        // so their result sets need not include the rest.
                        if (objSaleBillMasterBO.Action.ToLower() == "save") {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objBillMasterList.Add(new BillMasterList
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                BillNo = Convert.ToInt32(dr["BillNo"]),
                                TotalItem = Convert.ToString(dr["TotalItem"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                TotalAmount = Convert.ToString(dr["TotalAmount"]),
                                BillDate = Convert.ToString(dr["BillDate"])
                                ,
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMobileNo = Convert.ToString(dr["StudentMobileNo"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffMobileNo = Convert.ToString(dr["StaffMobileNo"]),
                                StaffId = Convert.ToString(dr["StaffId"]),
                                ItemSaleMasterId = Convert.ToInt32(dr["ItemSaleMasterId"]),
                                Discount = Convert.ToString(dr["Discount"]),
                                TotalPaidAmount = Convert.ToString(dr["TotalPaidAmount"]),
                                RecievedAmount = Convert.ToString(dr["RecievedAmount"]),
                                Balance = Convert.ToString(dr["Balance"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Address = Convert.ToString(dr["Address"]),
                                Mobile = Convert.ToString(dr["Mobile"]),
                                BankName = Convert.ToString(dr["BankName"]),
                                TransactionNo = Convert.ToString(dr["TransactionNo"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                PreviousBalance = Convert.ToString(dr["PreviousBalance"])
                            });
                        }
                        }
                        else
                        {
                          // Short header used by balance, get and pageload. BillNo is still
                          // converted with Convert.ToInt32, so a DBNull bill number in these rows
                          // throws.
                          foreach (DataRow dr in ds.Tables[0].Rows)
                          {
                              objBillMasterList.Add(new BillMasterList
                              {
                                  StudentId = Convert.ToString(dr["StudentId"]),
                                  StudentName = Convert.ToString(dr["StudentName"]),
                                  BillNo = Convert.ToInt32(dr["BillNo"]),
                                  TotalItem = Convert.ToString(dr["TotalItem"]),
                                  AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                  TotalAmount = Convert.ToString(dr["TotalAmount"]),
                                  BillDate = Convert.ToString(dr["BillDate"]),
                              });
                          }
                        }
                    }

                    // Line rows in this variant also read StudentId with Convert.ToInt32, so a
                    // DBNull StudentId on any line throws and the call ends in the catch.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objBillSaleItemList.Add(new BillSaleItemList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                ItemSaleMasterId = Convert.ToInt32(dr["ItemSaleMasterId"]),
                                GroupId = Convert.ToInt32(dr["GroupId"]),
                                SalePrice = Convert.ToString(dr["SalePrice"]),
                                GroupName = Convert.ToString(dr["GroupName"]),
                                Quantity = Convert.ToString(dr["Quantity"]),
                                TotalAmount = Convert.ToString(dr["TotalAmount"]),
                                ItemName = Convert.ToString(dr["ItemName"]),
                                BrandName = Convert.ToString(dr["BrandName"]),
                                ColorName = Convert.ToString(dr["ColorName"]),
                                SIzeName = Convert.ToString(dr["SIzeName"]),
                                WeightName = Convert.ToString(dr["WeightName"])
                            });
                        }
                    }
                    // The response shape matches SaveGetSaleBillMaster: one SaleBillMasterBO
                    // holding both lists.
                    List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                    objList.Add(new SaleBillMasterBO
                    {
                        BillMasterList = objBillMasterList,
                        BillSaleItemList = objBillSaleItemList
                    });
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

        /// <summary>
        /// Records one item sale for the classes and sections named in ClassSectionIds, in a single
        /// call to StockInventory.SaveGetSaleBillMasterMultiClass. The item, price, quantity and
        /// totals go as plain scalars and the targets as the ClassSectionIds string, with no
        /// table-valued parameter. The procedure's result sets are not mapped: only its code and
        /// message come back, and responseObject is null.
        /// </summary>
        public ResponseSaleBillMasterBO SaveGetSaleBillMasterMultiClass(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleMaster", "SaleMasterItem" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Action", DbType.String, objSaleBillMasterBO.Action, ParameterDirection.Input);
                objPara.Add("@TotalItem", DbType.Int32, objSaleBillMasterBO.TotalItem, ParameterDirection.Input);
                objPara.Add("@PreviousBalance", DbType.Int32, objSaleBillMasterBO.PreviousBalance, ParameterDirection.Input);
                objPara.Add("@TotalAmount", DbType.Decimal, objSaleBillMasterBO.TotalAmount, ParameterDirection.Input);
                objPara.Add("@Discount", DbType.Decimal, objSaleBillMasterBO.Discount, ParameterDirection.Input);
                objPara.Add("@TotalPaidAmount", DbType.Decimal, objSaleBillMasterBO.TotalPaidAmount, ParameterDirection.Input);
                objPara.Add("@RecievedAmount", DbType.Decimal, objSaleBillMasterBO.RecievedAmount, ParameterDirection.Input);
                objPara.Add("@Balance", DbType.Decimal, objSaleBillMasterBO.Balance, ParameterDirection.Input);
                // BillDate is required here: it must be dd-MM-yyyy and goes out as yyyy-MM-dd, so
                // an empty value throws before the call is made.
                DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.BillDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                objPara.Add("@BillDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objPara.Add("@CreatedBy", DbType.Int32, objSaleBillMasterBO.CreatedBy, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);

                objPara.Add("@ItemName", DbType.String, objSaleBillMasterBO.ItemName, ParameterDirection.Input);
                objPara.Add("@GroupId", DbType.Int32, objSaleBillMasterBO.GroupId, ParameterDirection.Input);
                objPara.Add("@SalePrice", DbType.Int32, objSaleBillMasterBO.SalePrice, ParameterDirection.Input);
                // ClassSectionIds is passed as the raw string from the request; its layout is
                // whatever the procedure parses, and this method does not inspect it.
                objPara.Add("@ClassSectionIds", DbType.String, objSaleBillMasterBO.ClassSectionIds, ParameterDirection.Input);
                objPara.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objPara.Add("@FeeGroupId", DbType.Int32, objSaleBillMasterBO.FeeGroupId, ParameterDirection.Input);
                objPara.Add("@Quantity", DbType.Int32, objSaleBillMasterBO.Quantity, ParameterDirection.Input);
                objPara.Add("@NCode", DbType.Int32, objSaleBillMasterBO.NCode, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The filled DataSet is not read after this call; only the two output values shape
                // the response.
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.SaveGetSaleBillMasterMultiClass", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                obj.responseCode = Rcode;
                obj.responseObject = null;
                obj.responseMessage = Rmessage;
                return obj;

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

        /// <summary>
        /// Deletes one sale by SaleId within a branch through StockInventory.DeleteSaleBillMaster.
        /// It returns only the procedure's code and message and reads nothing from the result
        /// tables.
        /// </summary>
        public ResponseSaleBillMasterBO DeleteSaleBillMaster(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleMaster", "SaleMasterItem" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                // SaleId and BranchId are the only inputs, so the procedure decides which rows go
                // with that sale.
                objPara.Add("@SaleId", DbType.Int32, objSaleBillMasterBO.SaleId, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.DeleteSaleBillMaster", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                obj.responseCode = Rcode;
                obj.responseObject = null;
                obj.responseMessage = Rmessage;
                return obj;

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

        /// <summary>
        /// Lists one student's sales in a branch, optionally within a date range, and returns the
        /// first result table as a JSON string instead of typed objects. The JSON is placed in the
        /// ClassSectionIds field of a single SaleBillMasterBO, and callers must read it from there.
        /// </summary>
        public ResponseSaleBillMasterBO GetStudentWiseSaleList(SaleBillMasterBO objSaleBillMasterBO)
        {
            string title = string.Empty;
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleList" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@StudentId", DbType.Int32, objSaleBillMasterBO.StudentId, ParameterDirection.Input);
                // An empty string sends DBNull for that bound. Any other value, null included,
                // goes to ParseExact, which throws for null or for a value not in dd-MM-yyyy form.
                if (objSaleBillMasterBO.FromDate != "") {
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objPara.Add("@FromDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                } else
                {
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objSaleBillMasterBO.ToDate != "")
                { 
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objPara.Add("@ToDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // One table name is given, and only Tables[0] is read below.
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetStudentWiseSaleList", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft serialises a DataTable as a JSON array with one object per
                        // row, keyed by column name, so the result's columns define the JSON
                        // shape. With no rows the list stays empty, and responseObject is an empty
                        // list, not null.
                        title = JsonConvert.SerializeObject(ds.Tables[0]);
                        objList.Add(new SaleBillMasterBO
                        {
                            ClassSectionIds = title
                        });
                    }
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }
        public ResponseSaleBillMasterBO DeleteSaleBillMasterStudentwise(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleMaster", "SaleMasterItem" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Id", DbType.Int32, objSaleBillMasterBO.SaleId, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@Action", DbType.String, objSaleBillMasterBO.Action, ParameterDirection.Input);
                objPara.Add("@ItemName", DbType.String, objSaleBillMasterBO.ItemName, ParameterDirection.Input);
                objPara.Add("@TotalItem", DbType.Int32, objSaleBillMasterBO.TotalItem, ParameterDirection.Input);
                objPara.Add("@TotalAmt", DbType.Decimal, objSaleBillMasterBO.TotalAmount, ParameterDirection.Input);
                // An empty BillDate goes as DBNull, and a non-empty one must be dd-MM-yyyy and is
                // sent as yyyy-MM-dd. A null BillDate is not equal to "", so it reaches ParseExact
                // and throws.
                if (objSaleBillMasterBO.BillDate != "")
                {
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.BillDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objPara.Add("@BillDate", DbType.String, dates.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else {
                    objPara.Add("@BillDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
            
                objPara.Add("@CreatedBy", DbType.Int32, objSaleBillMasterBO.CreatedBy, ParameterDirection.Input);
                objPara.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // No result table is read afterwards; the response carries only Rcode and
                // Rmessage.
                comm.ExecuteDataSet(CommandType.StoredProcedure, "examptc.DeleteSaleBillMasterStudentwise", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                obj.responseCode = Rcode;
                obj.responseObject = null;
                obj.responseMessage = Rmessage;
                return obj;

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }
        
        /// <summary>
        /// Builds a sales report for a branch through StockInventory.GetStudentSaleListReport. It
        /// filters by an optional date range, an admission number range, fee group, hostel and
        /// house, and returns both result tables as JSON strings in JsonData and JsonData2.
        /// </summary>
        public ResponseSaleBillMasterBO GetStudentSaleListReport(SaleBillMasterBO objSaleBillMasterBO)
        {
            string title = string.Empty;
            string title2 = string.Empty;
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleList", "StudentList" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                if (objSaleBillMasterBO.FromDate != "")
                {
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // This report sends dates as MM-dd-yyyy rather than the yyyy-MM-dd used
                    // elsewhere in this class, so day 07 and month 03 go out as 03-07-yyyy. The
                    // procedure receives text, so this pattern and the way the procedure reads it
                    // have to change together.
                    objPara.Add("@FromDate", DbType.String, dates.ToString("MM-dd-yyyy"), ParameterDirection.Input);
                }
                else
                {
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objSaleBillMasterBO.ToDate != "")
                {
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objPara.Add("@ToDate", DbType.String, dates.ToString("MM-dd-yyyy"), ParameterDirection.Input);
                }
                else
                {
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The admission bounds and HouseName are sent as the request's strings with no
                // parsing here. The request's GroupId field goes out as @FeeGroupId, and both it
                // and @HostelId are declared Int16.
                objPara.Add("@FromAdm", DbType.String, objSaleBillMasterBO.FromAdm, ParameterDirection.Input);
                objPara.Add("@ToAdm", DbType.String, objSaleBillMasterBO.ToAdm, ParameterDirection.Input);
                objPara.Add("@FeeGroupId", DbType.Int16, objSaleBillMasterBO.GroupId, ParameterDirection.Input);
                objPara.Add("@HostelId", DbType.Int16, objSaleBillMasterBO.HostelId, ParameterDirection.Input);
                objPara.Add("@HouseName", DbType.String, objSaleBillMasterBO.HouseName, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetStudentSaleListReport", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                if (ds != null)
                {
                    // Both tables are serialised only when the first has rows, and then Tables[1]
                    // must exist. When the first table is empty, responseObject is an empty list
                    // even if the second table has rows.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        title = JsonConvert.SerializeObject(ds.Tables[0]);
                        title2 = JsonConvert.SerializeObject(ds.Tables[1]);
                        objList.Add(new SaleBillMasterBO
                        {
                             JsonData = title,
                             JsonData2 = title2
                        });
                    }
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }
        /// <summary>
        /// Calls the same report procedure with the same filters and the same MM-dd-yyyy date
        /// layout as GetStudentSaleListReport. The difference is that it maps the first table into
        /// typed BillMasterList rows and sets RecordCount to that table's row count. The second
        /// result table is not read.
        /// </summary>
        public ResponseSaleBillMasterBO GetStudentSaleListReportForApp(SaleBillMasterBO objSaleBillMasterBO)
        {
            _ = string.Empty;
            _ = string.Empty;
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleList", "StudentList" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                if (objSaleBillMasterBO.FromDate != "")
                {
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objPara.Add("@FromDate", DbType.String, dates.ToString("MM-dd-yyyy"), ParameterDirection.Input);
                }
                else
                {
                    objPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (objSaleBillMasterBO.ToDate != "")
                {
                    DateTime dates = DateTime.ParseExact(objSaleBillMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objPara.Add("@ToDate", DbType.String, dates.ToString("MM-dd-yyyy"), ParameterDirection.Input);
                }
                else
                {
                    objPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objPara.Add("@FromAdm", DbType.String, objSaleBillMasterBO.FromAdm, ParameterDirection.Input);
                objPara.Add("@ToAdm", DbType.String, objSaleBillMasterBO.ToAdm, ParameterDirection.Input);
                objPara.Add("@FeeGroupId", DbType.Int16, objSaleBillMasterBO.GroupId, ParameterDirection.Input);
                objPara.Add("@HostelId", DbType.Int16, objSaleBillMasterBO.HostelId, ParameterDirection.Input);
                objPara.Add("@HouseName", DbType.String, objSaleBillMasterBO.HouseName, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure and parameter set are identical to GetStudentSaleListReport, so a
                // change to that procedure's inputs affects both methods.
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetStudentSaleListReport", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<BillMasterList> billMasterList = new List<BillMasterList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The column-to-field mapping differs from the bill methods:
                            // BranchName comes from DisplayBranchName and TotalItem from
                            // RollNoTotalItem. RowNo, BranchId and BillNo go through
                            // Convert.ToInt32, so a DBNull in any of them throws and the call ends
                            // in the catch.
                            billMasterList.Add(new BillMasterList
                            {
                                RowNo = Convert.ToInt32(dr["RowNo"]),
                                ItemName = Convert.ToString(dr["ItemName"]),
                                StudentId = Convert.ToString(dr["StudentId"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                BranchName = Convert.ToString(dr["DisplayBranchName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BillNo = Convert.ToInt32(dr["BillNo"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMobileNo = Convert.ToString(dr["StudentMobileNo"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                TotalItem = Convert.ToString(dr["RollNoTotalItem"]),
                                TotalAmount = Convert.ToString(dr["TotalAmount"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                BillDate = Convert.ToString(dr["BillDate"]),
                                Quantity = Convert.ToString(dr["Quantity"]),
                                SalePrice = Convert.ToString(dr["SalePrice"])
                            });
                        }
                    }
                    else
                    {
                        // The "0" set here is replaced by Rcode a few lines below, while this
                        // message stays. Outside the catch, it is the only message this method
                        // sets.
                        obj.responseCode = "0";
                        obj.responseMessage = "Record not exist in database";
                    }
                    List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                    objList.Add(new SaleBillMasterBO
                    {
                        BillMasterList = billMasterList
                    });
                    obj.responseCode = Rcode;
                    // RecordCount equals the number of rows in the first table: 25 report rows
                    // give 25, and an empty table gives 0.
                    obj.RecordCount = ds.Tables[0].Rows.Count;

                    obj.responseObject = objList;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                }
                // One return serves both branches, so the object built on either path is what the
                // caller receives.
                return obj;
            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

        /// <summary>
        /// Fetches a branch-wide multi-item transaction report from
        /// StockInventory.GetMultiItemTransReport, with BranchId as the only filter. Both result
        /// tables come back as JSON in JsonData and JsonData2, and nothing is serialised unless the
        /// first table has rows.
        /// </summary>
        public ResponseSaleBillMasterBO GetMultiItemTransReport(SaleBillMasterBO objSaleBillMasterBO)
        {
            string title = string.Empty;
            string title2 = string.Empty;
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleList", "StudentList" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetMultiItemTransReport", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // When the first table has rows, the second must exist too, or indexing
                        // Tables[1] throws and the catch returns code "0".
                        title = JsonConvert.SerializeObject(ds.Tables[0]);
                        title2 = JsonConvert.SerializeObject(ds.Tables[1]);
                        objList.Add(new SaleBillMasterBO
                        {
                            JsonData = title,
                            JsonData2 = title2
                        });
                    }
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }
        /// <summary>
        /// Returns one student's item details in a branch from
        /// StockInventory.GetParticularStudentItemsDetails, as JSON in JsonData. Two table names
        /// are given, but only the first result table is serialised. When it has no rows, the
        /// response list is empty.
        /// </summary>
        public ResponseSaleBillMasterBO GetParticularStudentItemsDetails(SaleBillMasterBO objSaleBillMasterBO) {
            string title = string.Empty;
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleList", "StudentList" };   
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                 objPara.Add("@StudentId", DbType.Int32, objSaleBillMasterBO.StudentId, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.GetParticularStudentItemsDetails", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft writes the table as an array of row objects keyed by column
                        // name, so renaming a column in the procedure changes the JSON keys
                        // callers see.
                        title = JsonConvert.SerializeObject(ds.Tables[0]);                     
                        objList.Add(new SaleBillMasterBO
                        {
                            JsonData = title                          
                        });
                    }
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

        public ResponseSaleBillMasterBO SaveUploadExcelEntry(SaleBillMasterBO objSaleBillMasterBO)
        {
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleMaster", "SaleMasterItem" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                int rowno = 0;
                DataTable myDataTable = new DataTable();
                // Columns AdmNo, ItemName, rownum, unitprice, Qty, TotalAmount, BillDate must
                // match the table type by position. The request's SalePrice goes into unitprice
                // and Quantity into Qty.
                myDataTable.Columns.Add("AdmNo");
                myDataTable.Columns.Add("ItemName");
                myDataTable.Columns.Add("rownum");
                myDataTable.Columns.Add("unitprice");
                myDataTable.Columns.Add("Qty");
                myDataTable.Columns.Add("TotalAmount");
                myDataTable.Columns.Add("BillDate");
                foreach (var link in objSaleBillMasterBO.SaleItemList)
                {
                    // Line dates use slashes (dd/MM/yyyy), unlike the dash formats elsewhere, so
                    // day 05 and month 11 go into the table as yyyy-11-05. A dash-separated or
                    // null date throws here and aborts the whole batch before any row is sent.
                    DateTime dates = DateTime.ParseExact(link.BillDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    myDataTable.Rows.Add(link.AdmNo, link.ItemName, ++rowno, link.SalePrice, link.Quantity, link.TotalAmount, dates.ToString("yyyy-MM-dd"));
                }
                // The table is added only after every row has passed date parsing, so the
                // procedure never sees a partly built batch.
                objPara.AddSQL("@UploadExcelEntry", SqlDbType.Structured, myDataTable, ParameterDirection.Input);
                objPara.Add("@BranchId", DbType.Int32, objSaleBillMasterBO.BranchId, ParameterDirection.Input);
                objPara.Add("@CreatedBy", DbType.Int32, objSaleBillMasterBO.CreatedBy, ParameterDirection.Input);
                objPara.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.SaveUploadExcelEntry", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                obj.responseCode = Rcode;
                obj.responseObject = null;
                obj.responseMessage = Rmessage;
                return obj;

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

        /// <summary>
        /// Runs StockInventory.deleteMultipleItems with an ItemBrandId and an Action. It returns
        /// the procedure's code and message with an empty list as responseObject, and no result
        /// table is read.
        /// </summary>
        public ResponseSaleBillMasterBO deleteMultipleItems(SaleBillMasterBO objSaleBillMasterBO)
        {
            string title = string.Empty;
            ResponseSaleBillMasterBO obj = new ResponseSaleBillMasterBO();
            try
            {
                DataTable dtUser = new DataTable();
                Hashtable htableSettings = new Hashtable();
                htableSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor comm = new CommandExecutor((string)htableSettings["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] TNames = new string[] { "SaleList", "StudentList" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@ItemBrandId", DbType.Int32, objSaleBillMasterBO.ItemBrandId, ParameterDirection.Input);
                objPara.Add("@Action", DbType.String, objSaleBillMasterBO.Action, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                comm.ExecuteDataSet(CommandType.StoredProcedure, "StockInventory.deleteMultipleItems", ds, TNames, objPara);
                string Rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                List<SaleBillMasterBO> objList = new List<SaleBillMasterBO>();
                // Only the output code and message shape the response; the contents of the DataSet
                // are not inspected.
                if (ds != null)
                {
                    obj.responseCode = Rcode;
                    obj.responseObject = objList;
                    obj.responseMessage = Rmessage;
                    return obj;
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Record not found";
                    obj.RecordCount = 0;
                    return obj;
                }

            }
            catch (Exception ex)
            {
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

    }
}
