/*
 * Turns a FeeStructureBO request into stored-procedure calls for fee structures and other-staff
 * challans, and turns the first result table back into a ResponseFeeStructureBO. Every public
 * method takes the same path: it reads the connection string from the application-level "Setting"
 * hashtable, adds an @Action value and whatever inputs its branch needs, adds the @Rcode and
 * @Rmessage outputs, and runs the procedure. It then maps the rows of table 0 into
 * FeeStructureList items, wrapped in a one-element list of FeeStructureBO. The methods keep their
 * working data in locals and share only the lazily created instance. Exceptions thrown inside them
 * come back as code "0" with the exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using BusinessLayer.CommonClass;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Data-access facade reached through _getInstance. Each method builds its own executor and
    /// parameter set per call, so calls do not depend on one another's order.
    /// </summary>
    public class FeeStructure
    {
        /// <summary>
        /// Holds the single shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static FeeStructure feeStructure;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static FeeStructure _getInstance
        {
            get
            {
                if (feeStructure == null)
                {
                    feeStructure = new FeeStructure();
                }
                return feeStructure;
            }
        }
        public List<FeeStructureList> objFeeStructureList { get; set; }
        /// <summary>
        /// Save, update, get or delete fee structure details.
        /// </summary>
        /// <param name="objFeeStructureBO"></param>
        /// <returns></returns>
        public ResponseFeeStructureBO SaveUpdateGetFeeStructure(FeeStructureBO objFeeStructureBO)
        {
            // Created before the try block so the catch handler can still fill in a code and
            // message and return it.
            ResponseFeeStructureBO response = new ResponseFeeStructureBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htDBSetting;

                // Needs an active HTTP request. Without one, HttpContext.Current or the "Setting"
                // entry is null, the dereference throws, and the caller gets code "0" with that
                // exception's message.
                htDBSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                // The executor is bound to the "ConnectionString" value of the settings hashtable;
                // a missing key makes ToString throw, which the catch turns into a code "0"
                // response.
                CommandExecutor objCE = new CommandExecutor(htDBSetting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                // Names the result tables the executor fills; only table index 0 is read below.
                string[] tableNames = new string[] { "Fee Structure" };
                SpParameters sp = new SpParameters();
                // The raw Action text is sent to the procedure as typed, while the branches below
                // compare it after lowercasing (except two exact-case branches), so the procedure
                // sees the caller's casing.
                sp.Add("@Action", DbType.String, objFeeStructureBO.Action, ParameterDirection.Input);
                //Save Function
                int branchId = 0;
                // Defaults used when the request list is empty: ids stay 0 and text fields stay
                // "". An empty isActive then maps to 0 further down.
                string feeName = "";
                string optional = "";
                string isActive = "";
                int createdBy = 0;
                int feeId = 0;
                // A null Action throws here on ToLower and ends in the catch. The action strings
                // are all different, so at most one of the following blocks adds parameters; an
                // unknown action sends only @Action plus the two outputs.
                if (objFeeStructureBO.Action.ToLower()== "save")
                {
                    // Each pass overwrites the locals, so only the last entry's values reach the
                    // procedure. A null list throws and is reported through the catch.
                    foreach (FeeStructureList item in objFeeStructureBO.feeStructureList)
                    {
                        branchId= item.BranchId;
                        feeId = item.FeeId;
                        feeName = item.FeeName;
                        optional = item.Optional;
                        isActive = item.IsActive;
                        createdBy = item.CreatedBy;
                    }
                    // Save sends no fee id (DBNull), unlike update and delete, which pass the id
                    // taken from the list.
                    sp.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sp.Add("@FeeName", DbType.String, feeName, ParameterDirection.Input);
                    sp.Add("@Optional", DbType.String, optional, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, createdBy, ParameterDirection.Input);
                    // Status text is compared case-insensitively: "Active" or "ACTIVE" gives 1,
                    // while "Inactive", "" or any other text gives 0. A null IsActive throws on
                    // ToLower and lands in the catch.
                    if (isActive.ToLower() == "active")
                    {
                        sp.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    // The caller's IP address from the shared helper is sent with every save,
                    // update, get and delete call of this method.
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                //update
                if (objFeeStructureBO.Action.ToLower()== "update")
                {
                    // Same last-entry-wins rule as the save branch; FeeId is also read here
                    // because update targets an existing fee.
                    foreach (FeeStructureList item in objFeeStructureBO.feeStructureList)
                    {
                        feeName = item.FeeName;
                        optional = item.Optional;
                        branchId = item.BranchId;
                        isActive = item.IsActive;
                        createdBy = item.CreatedBy;
                        feeId = item.FeeId;
                    }
                    // Unlike save, the fee id from the list is sent so the procedure knows which
                    // row to change.
                    sp.Add("@FeeId", DbType.Int32, feeId, ParameterDirection.Input);
                    sp.Add("@FeeName", DbType.String, feeName, ParameterDirection.Input);
                    sp.Add("@Optional", DbType.String, optional, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.String, branchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, createdBy, ParameterDirection.Input);
                    // Same status mapping as save: case-insensitive "active" gives 1, anything
                    // else 0.
                    if (isActive.ToLower() == "active")
                    {
                        sp.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                //Get Function
                if (objFeeStructureBO.Action.ToLower()== "get")
                {
                    // A get needs only the branch; the remaining inputs are sent as DBNull so the
                    // procedure still receives a value for each parameter it declares.
                    foreach (FeeStructureList item in objFeeStructureBO.feeStructureList)
                    {
                        branchId = item.BranchId;
                    }
                    // FeeId, FeeName, Optional, CreatedBy and IsActive go as DBNull, leaving
                    // @BranchId as the only filter value passed.
                    sp.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@FeeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Optional", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                //Get MealOnly service
                if(objFeeStructureBO.Action == "GetMealOnly")
                {
                    // This branch runs only when Action is exactly "GetMealOnly" with that casing,
                    // because this test does not lowercase. Its parameter set is the same as the
                    // "get" branch and differs only by the @Action text.
                    foreach (FeeStructureList item in objFeeStructureBO.feeStructureList)
                    {
                        branchId = item.BranchId;
                    }
                    sp.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@FeeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Optional", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                //Get Other Chalaan Service
                if(objFeeStructureBO.Action.ToLower()== "getother")
                {
                    // "getother" matches in any casing; it sends the same branch-only parameter
                    // set as "get", so the procedure tells the two apart by @Action alone.
                    foreach (FeeStructureList item in objFeeStructureBO.feeStructureList)
                    {
                        branchId = item.BranchId;
                    }
                    sp.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@FeeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Optional", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                //Delete Function
                if (objFeeStructureBO.Action.ToLower()== "delete")
                {
                    // Delete needs the fee id and the branch from the last list entry; the other
                    // inputs go as DBNull.
                    foreach (FeeStructureList item in objFeeStructureBO.feeStructureList)
                    {
                        branchId =item.BranchId;
                        feeId = item.FeeId;
                    }
                    // A list without entries leaves feeId at 0, and that 0 is what the procedure
                    // receives as the fee to delete.
                    sp.Add("@FeeId", DbType.Int32, feeId, ParameterDirection.Input);
                    sp.Add("@FeeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Optional", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // Get optional fees only
                if (objFeeStructureBO.Action == "Getoptionalfeesonly")
                {
                    // Like "GetMealOnly", this test is exact and case-sensitive, so
                    // "getoptionalfeesonly" in lower case adds no inputs here and falls through to
                    // the outputs-only call.
                    foreach (FeeStructureList item in objFeeStructureBO.feeStructureList)
                    {
                        branchId = item.BranchId;
                    }
                    sp.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@FeeName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Optional", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }


                // Output parameters are added after the branch inputs; their starting values 0 and
                // "" are replaced by whatever the procedure sets.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills ds. Any database error thrown here skips the rest
                // of the try block.
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetFeeStructure", ds, tableNames, sp);
                // The outputs can only be read after execution. Convert.ToString turns a null or
                // DBNull output into "", so an unset code becomes an empty string rather than "0".
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
               
                // This local list shadows the objFeeStructureList property; rows are collected
                // here and handed out only through the response.
                List<FeeStructureList> objFeeStructureList = new List<FeeStructureList>();
                if (ds != null)
                {
                    // Only the first table is inspected. With zero rows, the procedure's own Rcode
                    // and Rmessage are dropped in favour of the fixed "not exist" reply below.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one FeeStructureList item in row order. A DBNull in
                        // BranchId, FeeId or CreatedBy makes Convert.ToInt32 throw, while a DBNull
                        // in a text column becomes "".
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            objFeeStructureList.Add(new FeeStructureList()
                            {
                                BranchId=Convert.ToInt32(item["BranchId"]),
                                FeeId = Convert.ToInt32(item["FeeId"]),
                                FeeName = Convert.ToString(item["FeeName"]),
                                Optional = Convert.ToString(item["Optional"]),
                                CreatedBy = Convert.ToInt32(item["CreatedBy"]),
                                IsActive = Convert.ToString(item["IsActive"]),
                                CreatedOn=Convert.ToString(item["CreatedOn"])
                            });
                        }

                        #region "Get list of FeeStructure"
                        // The rows are wrapped in a single FeeStructureBO, so responseObject
                        // always holds one element whose feeStructureList carries every row; three
                        // rows give a one-element list holding three items.
                        List<FeeStructureBO> FeeStructureList = new List<FeeStructureBO>();
                        FeeStructureList.Add(new FeeStructureBO()
                        {
                            feeStructureList = objFeeStructureList
                        });
                        #endregion "Get list of FeeStructure"

                        // Only on this path does the caller get the procedure's own code and
                        // message, together with the row count of table 0.
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = FeeStructureList;
                    }
                    else
                    {
                        // An empty first table is reported with code "0" and a fixed message,
                        // whichever action was requested; save, update and delete calls that
                        // return no rows land here too.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Any exception in the try block ends here: the code becomes "0", the message is
                // the exception text, and RecordCount and responseObject keep their defaults.
                response.responseCode ="0";
                response.responseMessage=ex.Message;
            }

            // The same object is returned on success, on empty results and on failure, so callers
            // tell the cases apart by responseCode and responseMessage.
            return response;
        }
        /// <summary>
        /// Save get other staff challan details.
        /// </summary>
        /// <param name="objFeeStructureBO"></param>
        /// <returns></returns>
        public ResponseFeeStructureBO SaveGetotherstaffchalaan(FeeStructureBO objFeeStructureBO)
        {
            // Created before the try block so the catch can report into it.
            ResponseFeeStructureBO response = new ResponseFeeStructureBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htDBSetting;

                // Reads the same application-level settings hashtable as the other methods;
                // without a request context the failure is caught and returned as code "0".
                htDBSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objCE = new CommandExecutor(htDBSetting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                // Same single named result table as the fee-structure call; only index 0 is read.
                string[] tableNames = new string[] { "Fee Structure" };
                SpParameters sp = new SpParameters();
                // Sent unchanged; the branches below compare the lowercased text, so "Save" and
                // "SAVE" both take the save path.
                sp.Add("@Action", DbType.String, objFeeStructureBO.Action, ParameterDirection.Input);

                // A null Action throws here and is caught. Actions other than save or get send
                // only @Action and the two outputs.
                if (objFeeStructureBO.Action.ToLower() == "save")
                {

                    // Unlike SaveUpdateGetFeeStructure, the values come straight from the request
                    // object rather than from its feeStructureList.
                    sp.Add("@BranchId", DbType.Int32, objFeeStructureBO.BranchId, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, objFeeStructureBO.Name, ParameterDirection.Input);
                    sp.Add("@Category", DbType.String, objFeeStructureBO.Category, ParameterDirection.Input);
                    sp.Add("@Narration", DbType.String, objFeeStructureBO.Narration, ParameterDirection.Input);
                    sp.Add("@Contact", DbType.String, objFeeStructureBO.Contact, ParameterDirection.Input);
                    sp.Add("@Amount", DbType.String, objFeeStructureBO.Amount, ParameterDirection.Input);
                    sp.Add("@Address", DbType.String, objFeeStructureBO.Address, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, objFeeStructureBO.CreatedBy, ParameterDirection.Input);
                    // Text dates must be in day-month-year form with two-digit day and month and a
                    // four-digit year; they are reordered to year-month-day text before being
                    // sent.
                    if (!string.IsNullOrEmpty(objFeeStructureBO.ChallanDate))
                    {
                        // ParseExact with the invariant culture rejects other layouts, such as
                        // single-digit parts or year-first text. The FormatException ends in the
                        // catch with code "0".
                        DateTime parsedDate = DateTime.ParseExact(objFeeStructureBO.ChallanDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@ChallanDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        // A null or empty challan date is sent as DBNull rather than an empty
                        // string.
                        sp.Add("@ChallanDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // The paid date follows the same rule: empty goes as DBNull, otherwise it must
                    // parse as day-month-year and is sent as year-month-day text.
                    if (!string.IsNullOrEmpty(objFeeStructureBO.PaidDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objFeeStructureBO.PaidDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@PaidDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // Only the save branch sends the caller's IP; the get branch sends DBNull for
                    // it.
                    sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                // A get filters by branch only; every other input, the IP address included, goes
                // as DBNull.
                if (objFeeStructureBO.Action.ToLower() == "get")
                {
                    sp.Add("@BranchId", DbType.Int32, objFeeStructureBO.BranchId, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Category", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Contact", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Amount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ChallanDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // Outputs are added last, after whichever input set the action produced.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The per-call parameters are passed to this procedure; its result rows feed the
                // mapping below.
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGETChallandetails", ds, tableNames, sp);
                // Read only after execution; a null output converts to "".
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<FeeStructureList> objFeeStructureList = new List<FeeStructureList>();
                if (ds != null)
                {
                    // As in the fee-structure call, an empty first table replaces the procedure's
                    // code and message with the fixed "not exist" reply.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Every column named here must exist in the result, or the row indexer
                            // throws and the catch reports it. Stored dates come back as
                            // day-month-year text, matching the input format, and DBNull dates
                            // become "". Id and BranchId must be non-null, because Convert.ToInt32
                            // throws on DBNull.
                            objFeeStructureList.Add(new FeeStructureList()
                            {
                                BranchLogo = Convert.ToString(item["BranchLogo"]),
                                BranchName = Convert.ToString(item["BranchName"]),
                                addressline = Convert.ToString(item["addressline"]),
                                DisplayChallan = Convert.ToString(item["DisplayChallan"]),
                                AddressLine4 = Convert.ToString(item["AddressLine4"]),
                                Name = Convert.ToString(item["Name"]),
                                Id = Convert.ToInt32(item["Id"]),
                                Category = Convert.ToString(item["Category"]),
                                Narration = Convert.ToString(item["Narration"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                ChallanDate = item["ChallanDate"] == DBNull.Value ? "" : Convert.ToDateTime(item["ChallanDate"]).ToString("dd-MM-yyyy"),
                                PaidDate = item["PaidDate"] == DBNull.Value ? "" : Convert.ToDateTime(item["PaidDate"]).ToString("dd-MM-yyyy"),
                                ValidUpto = (item["ValidUpto"]) == DBNull.Value || item["ValidUpto"] == "" ? "" : item["ValidUpto"].ToString(),
                                Contact = Convert.ToString(item["Contact"]),
                                Amount = Convert.ToString(item["Amount"]),
                                Address = Convert.ToString(item["Address"]),
                                Bank = Convert.ToString(item["Bank"]),
                                PaymentMode = Convert.ToString(item["PaymentMode"]),
                                ChequeDDNo = Convert.ToString(item["ChequeDDNo"]),
                                TransactionId = Convert.ToString(item["TransactionId"]),
                                LateFine = Convert.ToString(item["LateFine"]),
                                Remarks = Convert.ToString(item["Remarks"]),
                                PaidStatus = Convert.ToString(item["PaidStatus"]),
                                
                            });
                        }

                        #region "Get list of FeeStructure"
                        // The result is again wrapped as a one-element FeeStructureBO list
                        // carrying all rows.
                        List<FeeStructureBO> FeeStructureList = new List<FeeStructureBO>();
                        FeeStructureList.Add(new FeeStructureBO()
                        {
                            feeStructureList = objFeeStructureList
                        });
                        #endregion "Get list of FeeStructure"

                        // The procedure's code and message are passed through only when rows came
                        // back.
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = FeeStructureList;
                    }
                    else
                    {
                        // Fixed reply for an empty first table, with code "0".
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Failures report code "0" and the exception message, with no rows attached.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }

            return response;
        }

        #region For cancel otherstaffchallan

        /// <summary>
        /// Sends the cancel request and returns only the procedure's code and message; any rows it
        /// returns are not read.
        /// </summary>
        public ResponseFeeStructureBO CancelOtherStaffChallan(FeeStructureBO objFeeStructureBO)
        {
            // Created before the try block so failures still return a filled response.
            ResponseFeeStructureBO response = new ResponseFeeStructureBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htDBSetting;

                htDBSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objCE = new CommandExecutor(htDBSetting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                // The table name given to the executor differs from the other methods, but ds is
                // never read after execution here.
                string[] tableNames = new string[] { "tbl_OtherChallan" };
                SpParameters sp = new SpParameters();
                sp.Add("@Action", DbType.String, objFeeStructureBO.Action, ParameterDirection.Input);

                // Only the "cancelchallan" action, in any casing, adds the branch, challan id,
                // user and IP; any other action sends only @Action and the outputs. A null Action
                // throws and is caught.
                if (objFeeStructureBO.Action.ToLower() == "cancelchallan")
                {
                    // All three values are taken from the top-level request fields, not from
                    // feeStructureList.
                    sp.Add("@BranchId", DbType.Int32, objFeeStructureBO.BranchId, ParameterDirection.Input);
                    sp.Add("@Id", DbType.Int32, objFeeStructureBO.Id, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, objFeeStructureBO.CreatedBy, ParameterDirection.Input);
                    sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }

                // The outputs are what this method returns, so they must stay after the inputs and
                // be read after execution.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Unlike the other methods, no result table is checked, so a cancel with no
                // returned rows is not turned into a "not exist" reply.
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "CancelOtherStaffChallan", ds, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // The caller sees the procedure's own code and message; RecordCount and
                // responseObject stay at their defaults.
                response.responseCode = Rcode;
                response.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // An exception anywhere above yields code "0" and the exception text.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }

            return response;
        }
        #endregion For cancel otherstaffchallan
        /// <summary>
        /// Save get other staff challan details.
        /// </summary>
        /// <param name="objFeeStructureBO"></param>
        /// <returns></returns>
        public ResponseFeeStructureBO SaveGetotherstaffchalaanAmerican(FeeStructureBO objFeeStructureBO)
        {
            // Mirrors SaveGetotherstaffchalaan step for step: same actions, same parameters, same
            // date rules and same row mapping. Only the procedure it calls differs.
            ResponseFeeStructureBO response = new ResponseFeeStructureBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htDBSetting;

                // Same settings lookup as the other methods; it needs an HTTP request context.
                htDBSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objCE = new CommandExecutor(htDBSetting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                string[] tableNames = new string[] { "Fee Structure" };
                SpParameters sp = new SpParameters();
                sp.Add("@Action", DbType.String, objFeeStructureBO.Action, ParameterDirection.Input);

                // Save and get match in any casing. A null Action throws and is caught, and other
                // actions send only @Action plus outputs.
                if (objFeeStructureBO.Action.ToLower() == "save")
                {

                    // Values come from the top-level request fields, as in the non-American
                    // variant.
                    sp.Add("@BranchId", DbType.Int32, objFeeStructureBO.BranchId, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, objFeeStructureBO.Name, ParameterDirection.Input);
                    sp.Add("@Category", DbType.String, objFeeStructureBO.Category, ParameterDirection.Input);
                    sp.Add("@Narration", DbType.String, objFeeStructureBO.Narration, ParameterDirection.Input);
                    sp.Add("@Contact", DbType.String, objFeeStructureBO.Contact, ParameterDirection.Input);
                    sp.Add("@Amount", DbType.String, objFeeStructureBO.Amount, ParameterDirection.Input);
                    sp.Add("@Address", DbType.String, objFeeStructureBO.Address, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, objFeeStructureBO.CreatedBy, ParameterDirection.Input);
                    // Dates follow the same rule: two-digit day-month-year in, year-month-day text
                    // out, and DBNull when empty.
                    if (!string.IsNullOrEmpty(objFeeStructureBO.ChallanDate))
                    {
                        // A text layout that does not match raises FormatException, which the
                        // catch returns as code "0".
                        DateTime parsedDate = DateTime.ParseExact(objFeeStructureBO.ChallanDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@ChallanDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@ChallanDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // Same conversion for the paid date; an empty value goes as DBNull.
                    if (!string.IsNullOrEmpty(objFeeStructureBO.PaidDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objFeeStructureBO.PaidDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        sp.Add("@PaidDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                // A get passes only the branch and sends every other input, the IP included, as
                // DBNull.
                if (objFeeStructureBO.Action.ToLower() == "get")
                {
                    sp.Add("@BranchId", DbType.Int32, objFeeStructureBO.BranchId, ParameterDirection.Input);
                    sp.Add("@Name", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Category", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Narration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Contact", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Amount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ChallanDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // Outputs are added after the action-specific inputs and read after execution.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is the only point where this method differs from SaveGetotherstaffchalaan.
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGETChallandetailsAmerican", ds, tableNames, sp);
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<FeeStructureList> objFeeStructureList = new List<FeeStructureList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Expects the same result columns as the non-American variant. Dates
                            // are formatted back to day-month-year, DBNull text and dates become
                            // "", and a null Id or BranchId throws.
                            objFeeStructureList.Add(new FeeStructureList()
                            {
                                BranchLogo = Convert.ToString(item["BranchLogo"]),
                                BranchName = Convert.ToString(item["BranchName"]),
                                addressline = Convert.ToString(item["addressline"]),
                                DisplayChallan = Convert.ToString(item["DisplayChallan"]),
                                AddressLine4 = Convert.ToString(item["AddressLine4"]),
                                Name = Convert.ToString(item["Name"]),
                                Id = Convert.ToInt32(item["Id"]),
                                Category = Convert.ToString(item["Category"]),
                                Narration = Convert.ToString(item["Narration"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                ChallanDate = item["ChallanDate"] == DBNull.Value ? "" : Convert.ToDateTime(item["ChallanDate"]).ToString("dd-MM-yyyy"),
                                PaidDate = item["PaidDate"] == DBNull.Value ? "" : Convert.ToDateTime(item["PaidDate"]).ToString("dd-MM-yyyy"),
                                ValidUpto = (item["ValidUpto"]) == DBNull.Value || item["ValidUpto"] == "" ? "" : item["ValidUpto"].ToString(),
                                Contact = Convert.ToString(item["Contact"]),
                                Amount = Convert.ToString(item["Amount"]),
                                Address = Convert.ToString(item["Address"]),
                                Bank = Convert.ToString(item["Bank"]),
                                PaymentMode = Convert.ToString(item["PaymentMode"]),
                                ChequeDDNo = Convert.ToString(item["ChequeDDNo"]),
                                TransactionId = Convert.ToString(item["TransactionId"]),
                                LateFine = Convert.ToString(item["LateFine"]),
                                Remarks = Convert.ToString(item["Remarks"]),
                                PaidStatus = Convert.ToString(item["PaidStatus"]),
                            });
                        }

                        #region "Get list of FeeStructure"
                        // One FeeStructureBO wraps all mapped rows, matching the shape returned by
                        // the other methods.
                        List<FeeStructureBO> FeeStructureList = new List<FeeStructureBO>();
                        FeeStructureList.Add(new FeeStructureBO()
                        {
                            feeStructureList = objFeeStructureList
                        });
                        #endregion "Get list of FeeStructure"

                        // Procedure code and message are forwarded only when at least one row came
                        // back.
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = FeeStructureList;
                    }
                    else
                    {
                        // Same fixed empty-result reply as the other methods.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }

            return response;
        }

        public ResponseFeeStructureBO GetFeeStructureBySchoolId(FeeStructureBO objFeeStructureBO)
        {
            // Created before the try block so the catch can report into it.
            ResponseFeeStructureBO response = new ResponseFeeStructureBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htDBSetting;

                // Same settings lookup and request-context requirement as the other methods.
                htDBSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor objCE = new CommandExecutor(htDBSetting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                string[] tableNames = new string[] { "Fee Structure" };
                SpParameters sp = new SpParameters();
                // No @Action is sent here; the school id is the only input besides the two
                // outputs.
                sp.Add("@SchoolId", DbType.Int32, objFeeStructureBO.SchoolId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The name is passed in bracketed schema-qualified form, which SQL Server accepts.
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[GetFeeStructureBySchoolId]", ds, tableNames, sp);
                // Read after execution; a null output converts to "".
                string Rcode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                List<FeeStructureList> objFeeStructureList = new List<FeeStructureList>();
                if (ds != null)
                {
                    // Zero rows gives the fixed "not exist" reply instead of the procedure's own
                    // code and message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Only FeeId and FeeName are filled; every other FeeStructureList
                            // field keeps its default. A DBNull FeeId throws in Convert.ToInt32.
                            objFeeStructureList.Add(new FeeStructureList()
                            {
                                FeeId = Convert.ToInt32(item["FeeId"]),
                                FeeName = Convert.ToString(item["FeeName"])                                
                            });
                        }

                        #region "Get list of FeeStructure"
                        // Same one-element wrapper shape as the other methods, so callers can read
                        // the result the same way.
                        List<FeeStructureBO> FeeStructureList = new List<FeeStructureBO>();
                        FeeStructureList.Add(new FeeStructureBO()
                        {
                            feeStructureList = objFeeStructureList
                        });
                        #endregion "Get list of FeeStructure"

                        // Procedure code and message are forwarded together with the row count.
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = FeeStructureList;
                    }
                    else
                    {
                        // Fixed empty-result reply with code "0".
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                // Exceptions come back as code "0" with their message and no rows.
                response.responseMessage = ex.Message;
            }
            return response;
        }


    }
}
