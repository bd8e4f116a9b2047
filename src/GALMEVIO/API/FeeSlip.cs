/*
 * Loads fee slip, challan and receipt data for printing by running one stored procedure per method
 * and copying its result sets into business objects. Each method follows the same path. It reads
 * the connection string from the application-wide "Setting" Hashtable and builds @Action, key
 * inputs and the @Rmessage/@Rcode outputs. It then fills a DataSet and maps result tables by
 * position into FeeSlipList, FeeDetailsList, FeeTotalList, FeeMultiMode or StudentFeeList2
 * objects. These lists are wrapped in one FeeSlipBO inside a ResponseFeeSlipBO that also carries
 * the procedure's outputs and a RecordCount summed over the tables read. Any exception inside the
 * try is caught and returned as responseCode "0" with the exception message. The methods write no
 * instance fields, so calls through the shared instance from _getInstance do not affect one
 * another.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Data;
using dal;
using System.Collections.Generic;
using System.Collections;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Each method differs from the others only in the procedure it calls, the key parameters it
    /// sends and the columns it reads from each result table. Everything a call needs, from the
    /// DataSet to the result lists, is created inside that call and handed back in the response.
    /// </summary>
    public class FeeSlip
    {
        /// <summary>
        /// One shared FeeSlip is created lazily on the first read of _getInstance and reused from
        /// then on. Each call fills lists of its own, not the list properties below.
        /// </summary>
        private static FeeSlip objectFeeSlip = null;
        /// <summary>
        /// This getter is the only code here that assigns objectFeeSlip, and nothing resets the
        /// field. Once an instance has been stored, every later read returns that same object for
        /// as long as the static field lives.
        /// </summary>
        public static FeeSlip _getInstance
        {
            get
            {
                // A null field means no instance has been stored yet. After the assignment below,
                // later reads skip creation and go straight to the return.
                if (objectFeeSlip == null)
                {
                    objectFeeSlip = new FeeSlip();
                }
                return objectFeeSlip;
            }
        }

        /// <summary>
        /// The methods do not fill these lists; each call builds its own lists for the response.
        /// </summary>
        public List<FeeDetailsList> objFeeDetailsList { get; set; }
        public List<FeeSlipList> objFeeSlipList { get; set; }
        public List<FeeTotalList> objFeeTotalList { get; set; }

        /// <summary>
        /// ViewFeeSlipTotal declares a local list with this same name, which hides this property
        /// inside that method. The StudentFeeList2 rows it builds reach callers only through the
        /// response's FeeSlipBO.
        /// </summary>
        public List<StudentFeeList2> objStudentFeeList2 { get; set; }

        /// <summary>
        /// Runs Fee.FeeSlip1 and returns one response whose responseObject holds a single FeeSlipBO
        /// with three lists: slip header rows, per-fee detail rows and fee total rows. The work
        /// runs in three stages: build parameters, execute the procedure, map rows. A failure at
        /// any stage skips the rest and the catch reports code "0".
        /// </summary>
        public ResponseFeeSlipBO GetFeeSlip(FeeSlipBO objFeeSlipBO)
        {
            // Created before the try so the catch block can fill this same object. On failure it
            // is returned with only responseCode, RecordCount and responseMessage assigned by this
            // method.
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                // A fresh DataSet per call. ExecuteDataSet fills it in place, so it has to exist
                // before that call is made.
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The settings come from application state, not from the request.
                // HttpContext.Current is null outside an HTTP request, so a call from a background
                // thread throws here. If no "Setting" entry exists, the cast yields null and the
                // lookup on the next line throws instead. Either way the exception lands in the
                // catch and the caller sees code "0".
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                // A missing "ConnectionString" key gives null from the Hashtable and is passed on
                // as is. A value of another type makes the string cast throw InvalidCastException.
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                // A new executor is created for every call, so no executor object is shared
                // between calls or kept on the shared FeeSlip instance.
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // The rows are read below by index (Tables[0], [1], [2]), not through these names.
                // The first result set the procedure returns therefore always fills the slip
                // header list, the second the detail list and the third the totals, whatever name
                // each table is given here.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal"};
                // The output values are read back from this same object after execution, so it has
                // to be the instance handed to ExecuteDataSet.
                SpParameters parameters = new SpParameters();
                // @Action is added whatever its value. The three key parameters below depend on
                // it.
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // ToLower makes the check case-insensitive, so "GetFeeSlip" and "GETFEESLIP" both
                // add BranchId, Receiptno and StudentId. Any other action sends only @Action and
                // the two outputs. A null Action throws NullReferenceException here, before the
                // database is touched, and ends in the catch.
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                    parameters.Add("@StudentId", DbType.Int32, objFeeSlipBO.StudentId);
                }
                // Both outputs are registered before execution with placeholder values ("" and 0).
                // Their real values are read only after ExecuteDataSet returns.
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // Runs the procedure and fills ds with its result sets. If fewer than three come
                // back, the Tables[2] access below throws IndexOutOfRangeException. The call then
                // reports code "0" and drops any rows already mapped.
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlip1", ds, tableNames, parameters);
                // These locals share names with the public list properties and hide them within
                // this method. The lists built here reach the caller only through the response
                // object.
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // Convert.ToString turns the returned code into text, for example 1 becomes "1". A
                // null or DBNull value becomes an empty string instead of throwing.
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                // ds was created above, so this branch runs whenever ExecuteDataSet returns
                // without throwing. The response fields are then filled even if every table is
                // empty.
                if (ds != null)
                {
                    // An empty first table leaves the slip list empty. The method still goes on to
                    // the other tables and still returns a FeeSlipBO.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Every row is copied in the order returned. The code neither merges nor
                        // drops duplicate rows, so two identical rows become two FeeSlipList
                        // objects.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // Text columns go through Convert.ToString, so a NULL becomes "".
                            // BranchId, Receiptno and StudentId use Convert.ToInt32, which throws
                            // InvalidCastException on DBNull and fails the whole call. A column
                            // missing from the result set makes the row indexer throw
                            // ArgumentException. TransectionId is filled from the column named
                            // TransactionId, so renaming either side alone breaks this line.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                                RollNo = Convert.ToString(_variable["RollNo"]),
                                StaffName = Convert.ToString(_variable["StaffName"])
                            });
                        }
                    }
                    // The second result set is mapped in the same way: each of its rows becomes
                    // one FeeDetailsList.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // The five id columns are guarded, so a database NULL yields a null
                            // int? instead of an exception. The five amount columns have no guard,
                            // so a NULL in any of them ends the call with code "0". If an amount
                            // column is decimal, Convert.ToInt32 rounds to the nearest whole
                            // number with halves going to the even neighbour: 1250.5 becomes 1250
                            // and 1251.5 becomes 1252.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // The third result set feeds the totals list. As with the other tables, an
                    // empty set just leaves the list empty.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Total rows carry only a fee name and the five amounts, with no ids,
                            // so they cannot be matched to a receipt or student the way detail
                            // rows can. Amounts are copied as returned and are not recomputed from
                            // the detail rows.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // All three lists go into a single FeeSlipBO. On the success path
                    // responseObject therefore always holds exactly one element, even when every
                    // table was empty.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    // responseCode is whatever @Rcode the procedure produced. The code here does
                    // not inspect it, so the mapped rows are returned alongside any code the
                    // procedure chose.
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // The total counts rows across all three tables, not slips. For example, 1
                    // header row, 4 detail rows and 4 total rows give 9.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // The catch takes every exception type. responseObject is not assigned here, so
                // its value is whatever the ResponseFeeSlipBO constructor left.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                // Only the exception's Message is passed back. The stack trace and inner
                // exceptions are not kept in the response.
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            // Both the success and the failure path end here, returning the same object created at
            // the start.
            return objResponseFeeSlipBO;
        }

        /// <summary>
        /// Same three-stage flow as GetFeeSlip, but against Fee.FeeSlip1AmericanChallan. Its slip
        /// rows do not read RollNo or StaffName, so those FeeSlipList properties keep their default
        /// values. Detail and total rows are mapped exactly as in GetFeeSlip.
        /// </summary>
        public ResponseFeeSlipBO GetFeeSlipAmericanChallan(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // As in GetFeeSlip, the connection string comes from the application's "Setting"
                // Hashtable. A missing entry or a call outside an HTTP request ends in the catch
                // with code "0".
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // The tables are again read by index below, so the procedure's first result set
                // must be the slip header, the second the fee details and the third the totals.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // Only the "getfeeslip" action, in any letter case, sends the three keys. A null
                // Action throws here and is reported as code "0".
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                    parameters.Add("@StudentId", DbType.Int32, objFeeSlipBO.StudentId);
                }
                // The outputs are declared before the call so the procedure can set them. They are
                // read back only after ExecuteDataSet has returned.
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // Fewer than three result sets make the later Tables[1] or Tables[2] access throw.
                // The whole call then fails with code "0" and no partial lists are returned.
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlip1AmericanChallan", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // Output values are turned into strings, with null becoming "". A returned code of
                // 1 becomes "1".
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one FeeSlipList in the order returned, with duplicates
                        // kept as separate objects.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // This column list drops RollNo and StaffName compared with
                            // GetFeeSlip; every other column named here must exist in the result
                            // set or the indexer throws. BranchId, Receiptno and StudentId must be
                            // non-NULL for Convert.ToInt32, while text columns turn NULL into "".
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                            });
                        }
                    }
                    // Detail rows follow the same rules as in GetFeeSlip: id columns may be NULL,
                    // amount columns may not.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // A NULL MonthId or FeeId becomes a null int? on the detail object. A
                            // NULL in GrossPayable, Concession, NetPayable, Paid or Balance throws
                            // InvalidCastException and fails the call.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // The totals table is read last. Any failure before this point means no totals
                    // are returned.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Only the fee name and five amounts are taken. None of the five
                            // amount columns may be NULL, and decimals are rounded to whole
                            // numbers with halves going to even.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // One FeeSlipBO wraps all three lists, so the response list holds a single
                    // element.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    // The procedure's own code is passed through unchanged, with no check on its
                    // value here.
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // A row total across the three tables. For example, 1 slip row, 2 detail rows
                    // and 2 total rows give 5.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from settings, parameters, execution or mapping, ends
                // here with code "0" and RecordCount 0.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }

        /// <summary>
        /// Runs Fee.FeeSlip1AmericanReceipt with the same parameters and table handling as
        /// GetFeeSlip. The slip mapping adds ChallanDisplayNoAmerican and, like the American
        /// challan, leaves out RollNo and StaffName.
        /// </summary>
        public ResponseFeeSlipBO GetFeeSlipAmericanReceipt(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The settings lookup has the same failure cases as in the other methods and ends
                // in the catch with code "0".
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // Names are given to the executor, but the mapping below goes purely by table
                // index.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // The key parameters depend on the action text. Any action other than "getfeeslip"
                // sends only @Action and the outputs.
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                    parameters.Add("@StudentId", DbType.Int32, objFeeSlipBO.StudentId);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // Three result sets are expected. A shorter result makes the Tables[] accesses
                // below throw IndexOutOfRangeException.
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlip1AmericanReceipt", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // Read after execution so the procedure's values are present. Convert.ToString
                // turns null into "".
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Every returned row is mapped, one FeeSlipList per row.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // ChallanDisplayNoAmerican is read in addition to ChallanDisplayNo, so
                            // this procedure's slip table must supply both columns or the row
                            // indexer throws ArgumentException. The integer columns BranchId,
                            // Receiptno and StudentId must not be NULL.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                ChallanDisplayNoAmerican = Convert.ToString(_variable["ChallanDisplayNoAmerican"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                            });
                        }
                    }
                    // Detail rows are mapped exactly as in GetFeeSlip.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // Ids are NULL-guarded and become null int? values. The amounts are
                            // not guarded and are converted with Convert.ToInt32, which rounds
                            // decimals with halves going to even.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // The totals table follows. An empty set gives an empty list rather than an
                    // error.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Totals carry no ids, only the fee name and amounts as returned by
                            // the procedure.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // A single FeeSlipBO holds the three lists for the response.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // RecordCount adds the row counts of all three tables. For example, 1 + 3 + 3
                    // = 7.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // The failure path reports code "0", a zero count and the exception message.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }


        /// <summary>
        /// Runs Fee.FeeSlipWithoutHead with the usual parameters. Its slip rows also carry summary
        /// amounts (gross, concession, direct discount, net, paid, current and previous balance,
        /// other fee) plus OtherFeeRemarks. Detail and total rows are mapped as in GetFeeSlip.
        /// </summary>
        public ResponseFeeSlipBO GetFeeSlipWithoutHead(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The connection string lookup has the same failure modes as elsewhere in this
                // class.
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // The three tables are read by index, with the slip header first.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // The keys are sent only for "getfeeslip", compared case-insensitively after
                // ToLower.
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                    parameters.Add("@StudentId", DbType.Int32, objFeeSlipBO.StudentId);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // After this call both output parameters and the result tables are available, and
                // all three tables are read below.
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlipWithoutHead", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // An empty slip table leaves the list empty and RecordCount counts only the
                    // other tables.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // The eight amount columns at the top are read with Convert.ToInt32
                            // and have no NULL guard, so any NULL among them fails the whole call.
                            // They are copied as given: NetPayable is not checked here against
                            // GrossPayable minus Concession and DirectDiscount. OtherFeeRemarks,
                            // like the other text columns, turns NULL into "".
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                DirectDiscount = Convert.ToInt32(_variable["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                CurrentBalance = Convert.ToInt32(_variable["CurrentBalance"]),
                                PreviousBalance = Convert.ToInt32(_variable["PreviousBalance"]),
                                OtherFee = Convert.ToInt32(_variable["OtherFee"]),
                                OtherFeeRemarks = Convert.ToString(_variable["OtherFeeRemarks"]),
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                            });
                        }
                    }
                    // Per-fee detail rows come from the second result set.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // As elsewhere, the id columns tolerate NULL and the amount columns do
                            // not.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // Totals come from the third result set.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // The totals repeat the five amount fields without ids. Their values
                            // come from the procedure and are not summed here.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // One FeeSlipBO wraps the lists.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // For example, a slip table of 1 row, 6 detail rows and 6 total rows yields a
                    // RecordCount of 13.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the call is reported as code "0" with its message.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }

        public ResponseFeeSlipBO GetFeeSlipScholar(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The settings come from application state, and a missing entry ends in the catch.
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // Tables are read by index below, so the table names do not affect the mapping.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // There is no ToLower check in this method: these three keys are added whatever
                // Action holds, so Action is not inspected here.
                parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                parameters.Add("@StudentId", DbType.Int32, objFeeSlipBO.StudentId);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Declared as Int16, so this output can only carry values from -32768 to 32767.
                // The value is turned into a string after execution just as in the Int32 methods.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // A result with fewer than three tables makes the later index accesses throw, and
                // the call returns code "0".
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlipScholar1", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // Read after execution, and null becomes "".
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row of the first table yields one FeeSlipList, in order.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                           
                            // Only the columns listed here are required in the scholar procedure's
                            // slip table. FeeSlipList properties not set here, such as
                            // ChallanDate, ValidTillDate, BranchLogo and PaidStatus, keep their
                            // defaults. BranchId, Receiptno and StudentId must be non-NULL.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                Session = Convert.ToString(_variable["Session"]),
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"])
                            });
                        }
                    }
                    // Detail rows follow the shared mapping.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // A NULL id becomes a null int?, while a NULL amount throws and fails
                            // the call.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // Totals follow the shared mapping.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Five amounts and a name are copied per row, with no ids.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // The three lists are placed in one FeeSlipBO.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // Rows from all three tables are summed, for example 1 + 5 + 5 = 11.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any stage give code "0" and a zero count.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }

        /// <summary>
        /// Fetches several challans in one call. It builds a DataTable of (BranchId, Receiptno,
        /// StudentId) keys from objFeeSlipBO.bulkPrintChallan and passes it to
        /// Fee.sp_BulkPrintChallan as a structured parameter. It then maps the same three result
        /// tables as GetFeeSlip, except that total rows also read StudentId so they can be grouped
        /// per student.
        /// </summary>
        public ResponseFeeSlipBO BulkPrintChallan(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {

                // All three columns are typed as String, so the keys are stored as text in the
                // table. Their order must match the table type behind @BulkChallan, because SQL
                // Server maps table-valued parameter columns by position.
                DataTable dt = new DataTable();
                dt.Columns.Add("BranchId", typeof(String));
                dt.Columns.Add("Receiptno", typeof(String));
                dt.Columns.Add("StudentId", typeof(String));


                // Each item becomes one row and duplicate items are sent as duplicate rows. An
                // empty list sends an empty table. A null bulkPrintChallan throws here before any
                // database work and ends in the catch with code "0".
                foreach (var item in objFeeSlipBO.bulkPrintChallan)
                {
                    // Rows.Add fills columns in argument order, so the values must stay in the
                    // order BranchId, Receiptno, StudentId to line up with the columns defined
                    // above.
                    dt.Rows.Add(item.BranchId, item.Receiptno, item.StudentId);
                }
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The key table is built before the settings are read, so an invalid key list
                // fails the call without any lookup of the connection string.
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // Tables are read by index below, as in the other methods.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // The key table is attached only for "getfeeslip" in any letter case. For other
                // actions @BulkChallan is not sent and the table built above is not passed on.
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    // SqlDbType.Structured sends the DataTable as a table-valued parameter, so the
                    // whole key set reaches the procedure in one call instead of one call per
                    // challan.
                    parameters.AddSQL("@BulkChallan", SqlDbType.Structured, dt, ParameterDirection.Input);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // All requested challans come back together, with at least three result sets
                // needed for the mapping below.
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.sp_BulkPrintChallan", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // The outputs are read after execution; null becomes "".
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // The slip table holds rows for all requested challans together, and the code
                    // here does not group them. A caller has to match slip, detail and total rows
                    // on BranchId, Receiptno and StudentId.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // Uses the same column list as GetFeeSlip minus RollNo and StaffName.
                            // BranchId, Receiptno and StudentId must be non-NULL in every row,
                            // since one bad row fails the whole batch.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"])
                            });
                        }
                    }
                    // Detail rows for every challan arrive in one table and are copied in order.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // Each detail row keeps its own ids, so it can be matched back to its
                            // challan. NULL ids become null int?.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // Totals for all challans arrive in one table.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Unlike the single-slip methods, total rows here also read StudentId,
                            // NULL-guarded like the detail ids. For example, if two students each
                            // have three fee heads and the procedure returns one total per head,
                            // six rows arrive, three for each StudentId.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // Even for many challans, the response holds one FeeSlipBO whose lists contain
                    // the rows of all challans together.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // RecordCount covers all rows of all challans. Two challans with 1 slip row, 3
                    // detail rows and 3 total rows each give 14.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the batch, including one unreadable row, returns code "0"
                // and no rows at all.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }



        /// <summary>
        /// Not filled by GetFeeSlipMultiMode, which builds its own list of payment-mode rows.
        /// </summary>
        public List<FeeMultiMode> objFeeMultiMode { get; set; }
        /// <summary>
        /// Runs [Fee].[FeeSlipMultiMode] and maps four result sets instead of three. The fourth
        /// lists payment-mode entries with amount, bank, reference and date, and is attached to the
        /// FeeSlipBO as FeeMultiMode. The first three tables are mapped as in GetFeeSlip.
        /// </summary>
        public ResponseFeeSlipBO GetFeeSlipMultiMode(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The settings lookup fails the same way as in the other methods when the entry is
                // missing or no HTTP context exists.
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // A fourth name is added, and the code below reads Tables[3], so the procedure
                // must return at least four result sets or the call ends with code "0".
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal", "MultiModeFee" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // The three keys are added only for "getfeeslip", matched case-insensitively.
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                    parameters.Add("@StudentId", DbType.Int32, objFeeSlipBO.StudentId);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // The bracketed form [Fee].[FeeSlipMultiMode] names the same object as
                // Fee.FeeSlipMultiMode in SQL Server.
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[FeeSlipMultiMode]", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // This local hides the objFeeMultiMode property declared just above, so the
                // property stays unchanged by this method.
                List<FeeMultiMode> objFeeMultiMode = new List<FeeMultiMode>();
                // The output values are read after the procedure has run, with null turned into
                // "".
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Slip header rows are mapped one per returned row.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // The column set matches the American challan mapping. The three
                            // integer ids must be non-NULL, and TransectionId reads the
                            // TransactionId column.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                            });
                        }
                    }
                    // Detail rows come from the second table.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // Ids tolerate NULL; amounts do not.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // Totals come from the third table.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Five amounts and a fee name are read per total row.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // The fourth result set holds the payment-mode entries. An empty set leaves
                    // FeeMultiMode as an empty list rather than null.
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[3].Rows)
                        {
                            // No column here is NULL-guarded: a NULL Amount, BranchId, ReceiptNo
                            // or StudentId throws and fails the whole call, while NULL text
                            // becomes "". Amount is converted to int, so a decimal 999.5 would
                            // become 1000 and 1000.5 would also become 1000, since halves go to
                            // even.
                            objFeeMultiMode.Add(new FeeMultiMode
                            {
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ReffNo = Convert.ToString(_variable["ReffNo"]),
                                Amount = Convert.ToInt32(_variable["Amount"]),
                                Date = Convert.ToString(_variable["Date"]),
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                ReceiptNo = Convert.ToInt32(_variable["ReceiptNo"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                            });
                        }
                    }
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    // FeeMultiMode is set alongside the three usual lists in the one FeeSlipBO
                    // returned.
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList,
                        FeeMultiMode = objFeeMultiMode
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // All four tables count here, for example 1 slip row, 3 details, 3 totals and
                    // 2 payment modes give 9.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count + ds.Tables[3].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // On any exception no payment-mode rows are returned, only code "0" and the
                // message.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }

        /// <summary>
        /// Runs Fee.FeeSlip1ReceiptWise and, for "getfeeslip", sends only BranchId and Receiptno,
        /// with no StudentId. The slip rows read RollNo but not StaffName. Detail and total rows
        /// are mapped as in GetFeeSlip.
        /// </summary>
        public ResponseFeeSlipBO GetFeeSlipReceiptWise(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The connection string comes from application state, as in every method here.
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // The three tables are read by index.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // For the "getfeeslip" action only the branch and receipt number are sent. Any
                // other action sends just @Action and the outputs.
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // Needs three result sets for the mapping below.
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlip1ReceiptWise", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // Output codes become strings after execution.
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each slip row becomes one FeeSlipList. Since no StudentId is sent, each
                        // row's StudentId comes only from the result set.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // Reads RollNo in addition to the American challan column set. Every
                            // listed column must exist, and the three integer ids must be
                            // non-NULL.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                                RollNo = Convert.ToString(_variable["RollNo"]),
                            });
                        }
                    }
                    // Detail rows follow the shared mapping.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // NULL ids become null int?; NULL amounts fail the call.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // Totals follow the shared mapping.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Name and five amounts only.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // A single FeeSlipBO carries the three lists.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // Rows of all three tables are summed.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // Failures return code "0" with the exception message.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }


        public ResponseFeeSlipBO FeeSlipFamilywise(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The same settings lookup and failure cases apply as elsewhere.
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // Three result sets are expected and read by index.
                string[] tableNames = { "FeeDetails", "FeeSlip", "FeeTotal" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    parameters.Add("@Receiptno", DbType.Int32, objFeeSlipBO.Receiptno);
                    // @Acid takes the place of the @StudentId parameter that GetFeeSlip sends. Its
                    // value comes from objFeeSlipBO.Acid.
                    parameters.Add("@Acid", DbType.Int32, objFeeSlipBO.Acid);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // Fewer than three result sets cause an index error below and code "0".
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeSlipFamilywise", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                List<FeeDetailsList> objFeeDetailsList = new List<FeeDetailsList>();
                List<FeeTotalList> objFeeTotalList = new List<FeeTotalList>();
                // Read after execution; null becomes "".
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Every row is mapped in order, and the slip table may hold more than one
                        // row.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // Acid is read first with Convert.ToInt32, so every slip row must
                            // carry a non-NULL Acid along with BranchId, Receiptno and StudentId.
                            // The remaining columns match GetFeeSlip, including RollNo and
                            // StaffName.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                Acid = Convert.ToInt32(_variable["Acid"]),
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                                RollNo = Convert.ToString(_variable["RollNo"]),
                                StaffName = Convert.ToString(_variable["StaffName"])
                            });
                        }
                    }
                    // Detail rows keep their own StudentId, so they can be matched to the slip row
                    // they belong to.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // NULL ids become null int?, and amounts must be non-NULL.
                            objFeeDetailsList.Add(new FeeDetailsList
                            {
                                BranchId = _variable["BranchId"] != DBNull.Value && _variable["BranchId"] != null ? Convert.ToInt32(_variable["BranchId"]) : (int?)null,
                                Receiptno = _variable["Receiptno"] != DBNull.Value && _variable["Receiptno"] != null ? Convert.ToInt32(_variable["Receiptno"]) : (int?)null,
                                StudentId = _variable["StudentId"] != DBNull.Value && _variable["StudentId"] != null ? Convert.ToInt32(_variable["StudentId"]) : (int?)null,
                                MonthId = _variable["MonthId"] != DBNull.Value && _variable["MonthId"] != null ? Convert.ToInt32(_variable["MonthId"]) : (int?)null,
                                FeeId = _variable["FeeId"] != DBNull.Value && _variable["FeeId"] != null ? Convert.ToInt32(_variable["FeeId"]) : (int?)null,
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // Total rows carry no student id, so they cannot be split per student in this
                    // mapping.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[2].Rows)
                        {
                            // Five amounts and a name per total row.
                            objFeeTotalList.Add(new FeeTotalList
                            {
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                Paid = Convert.ToInt32(_variable["Paid"]),
                                Balance = Convert.ToInt32(_variable["Balance"])
                            });
                        }
                    }
                    // One FeeSlipBO wraps all lists.
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        feeDetailsList = objFeeDetailsList,
                        feeTotalList = objFeeTotalList
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // For example, 2 slip rows, 8 details and 4 totals give 14.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions end with code "0" and a zero count.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }

        /// <summary>
        /// Runs Fee.ViewFeeSlipTotal and, for "getfeeslip", sends BranchId, FirstMonthOrder and
        /// Acid. Only two result sets are mapped: slip header rows into FeeSlipList and fee
        /// assignment rows into StudentFeeList2. The returned FeeSlipBO has no detail or total
        /// lists set by this method.
        /// </summary>
        public ResponseFeeSlipBO ViewFeeSlipTotal(FeeSlipBO objFeeSlipBO)
        {
            ResponseFeeSlipBO objResponseFeeSlipBO = new ResponseFeeSlipBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable _hasTableSetting = new Hashtable();
                // The settings lookup is shared with the other methods, including its failure
                // cases.
                _hasTableSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string _connectionString = (string)_hasTableSetting["ConnectionString"];
                DataTable dtDetail = new DataTable();
                CommandExecutor _commandExecuter = new CommandExecutor(_connectionString, true);
                // Only Tables[0] and Tables[1] are read below, so any further result set is not
                // mapped.
                string[] tableNames = { "FeeDetails", "FeeSlip" };
                SpParameters parameters = new SpParameters();
                parameters.Add("@Action", DbType.String, objFeeSlipBO.Action);
                // The three parameters are added only for "getfeeslip", matched
                // case-insensitively.
                if (objFeeSlipBO.Action.ToLower() == "getfeeslip")
                {
                    parameters.Add("@BranchId", DbType.Int32, objFeeSlipBO.BranchId);
                    // FirstMonthOrder is sent as an Int32 taken straight from the request object.
                    parameters.Add("@FirstMonthOrder", DbType.Int32, objFeeSlipBO.FirstMonthOrder);
                    parameters.Add("@Acid", DbType.Int32, objFeeSlipBO.Acid);
                }
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // At least two result sets are needed. With fewer, the Tables[1] access throws and
                // the call returns code "0".
                _commandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ViewFeeSlipTotal", ds, tableNames, parameters);
                List<FeeSlipList> objFeeSlipList = new List<FeeSlipList>();
                // This local hides the objStudentFeeList2 property, which this method leaves
                // unchanged.
                List<StudentFeeList2> objStudentFeeList2 = new List<StudentFeeList2>();
                // The output code becomes text after execution, with null turned into "".
                string _rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string _rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each slip row becomes one FeeSlipList.
                        foreach (DataRow _variable in ds.Tables[0].Rows)
                        {
                            // Same column set as FeeSlipFamilywise, starting with Acid. Acid,
                            // BranchId, Receiptno and StudentId must all be non-NULL, and every
                            // listed column must exist.
                            objFeeSlipList.Add(new FeeSlipList
                            {
                                Acid = Convert.ToInt32(_variable["Acid"]),
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                BranchName = Convert.ToString(_variable["BranchName"]),
                                BranchAddressLine1 = Convert.ToString(_variable["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(_variable["BranchAddressLine2"]),
                                BranchMobile1 = Convert.ToString(_variable["BranchMobile1"]),
                                BranchMobile2 = Convert.ToString(_variable["BranchMobile2"]),
                                BranchAddressLine3 = Convert.ToString(_variable["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(_variable["BranchAddressLine4"]),
                                AffilationIdBy = Convert.ToString(_variable["AffilationIdBy"]),
                                BranchRegistrationNo = Convert.ToString(_variable["BranchRegistrationNo"]),
                                ClassMasterName = Convert.ToString(_variable["ClassMasterName"]),
                                SectionName = Convert.ToString(_variable["SectionName"]),
                                StudentName = Convert.ToString(_variable["StudentName"]),
                                FatherName = Convert.ToString(_variable["FatherName"]),
                                MotherName = Convert.ToString(_variable["MotherName"]),
                                AdmissionNumber = Convert.ToString(_variable["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(_variable["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(_variable["MobileNo1"]),
                                AddressLine1 = Convert.ToString(_variable["AddressLine1"]),
                                AddressLine2 = Convert.ToString(_variable["AddressLine2"]),
                                Receiptno = Convert.ToInt32(_variable["Receiptno"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"]),
                                PaidDate = Convert.ToString(_variable["PaidDate"]),
                                ChallanDate = Convert.ToString(_variable["ChallanDate"]),
                                ValidTillDate = Convert.ToString(_variable["ValidTillDate"]),
                                Remarks = Convert.ToString(_variable["Remarks"]),
                                PaymentMode = Convert.ToString(_variable["PaymentMode"]),
                                BankName = Convert.ToString(_variable["BankName"]),
                                ChequeDDCardNo = Convert.ToString(_variable["ChequeDDCardNo"]),
                                Months = Convert.ToString(_variable["Months"]),
                                BranchLogo = Convert.ToString(_variable["BranchLogo"]),
                                AffiliationNo = Convert.ToString(_variable["AffiliationNo"]),
                                ChallanDisplayNo = Convert.ToString(_variable["ChallanDisplayNo"]),
                                TransectionId = Convert.ToString(_variable["TransactionId"]),
                                PaidStatus = Convert.ToString(_variable["PaidStatus"]),
                                ConcessionName = Convert.ToString(_variable["ConcessionName"]),
                                ChequeDate = Convert.ToString(_variable["ChequeDate"]),
                                DOB = Convert.ToString(_variable["DOB"]),
                                RouteName = Convert.ToString(_variable["RouteName"]),
                                FeeGroup = Convert.ToString(_variable["FeeGroup"]),
                                HostelNo = Convert.ToString(_variable["HostelNo"]),
                                Time = Convert.ToString(_variable["Time"]),
                                Session = Convert.ToString(_variable["Session"]),
                                RollNo = Convert.ToString(_variable["RollNo"]),
                                StaffName = Convert.ToString(_variable["StaffName"])
                            });
                        }
                    }

                    // The second result set becomes StudentFeeList2 rows rather than
                    // FeeDetailsList rows.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow _variable in ds.Tables[1].Rows)
                        {
                            // None of these fifteen columns is NULL-guarded: a NULL in any of the
                            // eleven integer columns fails the call. Percentage, FixAmount,
                            // Concession and NetPayable are copied side by side and not combined
                            // here. If Percentage is decimal, Convert.ToInt32 rounds it with
                            // halves going to even, so 12.5 becomes 12 and 13.5 becomes 14.
                            objStudentFeeList2.Add(new StudentFeeList2
                            {
                                AssignFeeId = Convert.ToInt32(_variable["AssignFeeId"]),
                                BranchId = Convert.ToInt32(_variable["BranchId"]),
                                AdmissionStatus = Convert.ToString(_variable["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(_variable["FeeId"]),
                                MonthValue = Convert.ToInt32(_variable["MonthValue"]),
                                Months = Convert.ToString(_variable["Months"]),
                                FeeName = Convert.ToString(_variable["FeeName"]),
                                GrossPayable = Convert.ToInt32(_variable["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(_variable["FeeGroupId"]),
                                Cid = Convert.ToInt32(_variable["Cid"]),
                                Percentage = Convert.ToInt32(_variable["Percentage"]),
                                FixAmount = Convert.ToInt32(_variable["FixAmount"]),
                                Concession = Convert.ToInt32(_variable["Concession"]),
                                NetPayable = Convert.ToInt32(_variable["NetPayable"]),
                                StudentId = Convert.ToInt32(_variable["StudentId"])
                            });
                        }
                    }
                    List<FeeSlipBO> data = new List<FeeSlipBO>();
                    // Only feeSlipList and StudentFeeList2 are assigned. The FeeSlipBO's detail
                    // and total lists are left at whatever its constructor sets.
                    data.Add(new FeeSlipBO
                    {
                        feeSlipList = objFeeSlipList,
                        StudentFeeList2 = objStudentFeeList2
                    });
                    objResponseFeeSlipBO.responseCode = _rcode;
                    // Only two tables count here, for example 1 slip row plus 12 fee rows gives
                    // 13.
                    objResponseFeeSlipBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseFeeSlipBO.responseObject = data;
                    objResponseFeeSlipBO.responseMessage = _rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the call with code "0", a zero count and the message.
                objResponseFeeSlipBO.responseCode = "0";
                objResponseFeeSlipBO.RecordCount = 0;
                objResponseFeeSlipBO.responseMessage = ex.Message;
            }
            return objResponseFeeSlipBO;
        }
    }
}
