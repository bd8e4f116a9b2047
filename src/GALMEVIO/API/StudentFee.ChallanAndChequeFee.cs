/*
 * Fee-module data access for challans and cheques: each public method takes a StudentFeeBO, builds
 * a SQL Server parameter set from its fields, runs one stored procedure in the Fee schema through
 * CommandExecutor, and copies that procedure's @Rcode and @Rmessage output values into a
 * ResponseStudentFeeBO. The read paths turn the returned DataSet rows into typed lists and wrap
 * them in a one-element list of StudentFeeBO set as responseObject. The connection string comes
 * from the Hashtable stored under Application["Setting"], so each method needs a live HttpContext.
 * Every call builds its own executor, DataSet and lists, and any exception becomes response code
 * "0" with the exception text instead of reaching the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using BusinessLayer.GALMEVIO.BO;
using System.Globalization;
using BusinessLayer.CommonClass;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class StudentFee
    {
        /// <summary>
        /// Runs Fee.ModifyChallanFee for one receipt, with the exact Action value choosing the
        /// parameter branch. "get" is the only action whose result rows are read. "unpaid" and
        /// "modifylatefee" send the caller and fine fields. Any other value takes the payment
        /// branch and needs PaidDate in dd-MM-yyyy form. Only "get" fills responseObject and
        /// RecordCount; the other actions return just the procedure's code and message.
        /// </summary>
        public ResponseStudentFeeBO ModifyChallanFee(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO _response = new ResponseStudentFeeBO();
            try
            {
                Hashtable htSPParams = new Hashtable();
                // HttpContext.Current is null outside a request, and a missing "Setting" entry
                // gives a null Hashtable that throws when indexed; both end in the catch block
                // with code "0" rather than an exception.
                CommandExecutor _ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The single name is handed to the executor with the DataSet; the code below still
                // reads the result by index 0, not by this name.
                string[] strTableNames = new string[] { "StudentMaster" };

                SpParameters _spParams = new SpParameters(RdbmsType.SqlServer);
                // Every branch below adds the same thirteen named parameters besides @Action,
                // sending DBNull.Value for fields that action leaves unused, so the procedure
                // receives the full list whichever branch runs.
                _spParams.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // These comparisons are exact and case-sensitive, unlike the ToLower checks in the
                // later methods, so "Get" or "GET" falls through to the payment branch and its
                // date parsing.
                if (objStudentFeeBO.Action == "get")
                {
                    // Receipt, branch and FeeId identify the record; the caller, address, payment
                    // and fine fields are all sent as null for this read.
                    _spParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    _spParams.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    _spParams.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@ClearDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@ChequeNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@FeeId", DbType.Int32, objStudentFeeBO.FeeId, ParameterDirection.Input);
                    _spParams.Add("@LateFine", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@RecvFeeRemarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@TransactionId", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudentFeeBO.Action == "unpaid")
                {
                    // The caller's id, the client address from GetIPAddress, the late fine and the
                    // remarks are sent; every payment field stays null.
                    _spParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    _spParams.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    _spParams.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@CreatedBy", DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                    _spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    _spParams.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@ClearDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@ChequeNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@FeeId", DbType.Int32, objStudentFeeBO.FeeId, ParameterDirection.Input);
                    _spParams.Add("@LateFine", DbType.Int32, objStudentFeeBO.LateFine, ParameterDirection.Input);
                    _spParams.Add("@RecvFeeRemarks", DbType.String, objStudentFeeBO.RecvFeeRemarks, ParameterDirection.Input);
                    _spParams.Add("@TransactionId", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudentFeeBO.Action == "modifylatefee")
                {
                    // Same parameter set as the "unpaid" branch; only the @Action value passed to
                    // the procedure tells the two apart.
                    _spParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    _spParams.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    _spParams.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@CreatedBy", DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                    _spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    _spParams.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@ClearDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@ChequeNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@FeeId", DbType.Int32, objStudentFeeBO.FeeId, ParameterDirection.Input);
                    _spParams.Add("@LateFine", DbType.Int32, objStudentFeeBO.LateFine, ParameterDirection.Input);
                    _spParams.Add("@RecvFeeRemarks", DbType.String, objStudentFeeBO.RecvFeeRemarks, ParameterDirection.Input);
                    _spParams.Add("@TransactionId", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any Action other than the three above is handled as a payment: mode, cheque,
                    // bank and transaction values are passed through exactly as the caller
                    // supplied them.
                    _spParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    _spParams.Add("@PaymentMode", DbType.String, objStudentFeeBO.PaymentMode, ParameterDirection.Input);
                    _spParams.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    _spParams.Add("@ChequeNo", DbType.String, objStudentFeeBO.ChequeNo, ParameterDirection.Input);
                    _spParams.Add("@BankName", DbType.String, objStudentFeeBO.BankName, ParameterDirection.Input);
                    // ParseExact accepts only two-digit day, two-digit month and four-digit year
                    // joined by dashes; a null, empty or differently shaped PaidDate throws, and
                    // the catch returns code "0" with the parse error. The value is re-sent as
                    // text in yyyy-MM-dd order, so input shaped 07-03-yyyy goes out as yyyy-03-07.
                    DateTime paiddt = DateTime.ParseExact(objStudentFeeBO.PaidDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    _spParams.Add("@PaidDate", DbType.String, paiddt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    // ClearDate is optional: null or empty sends DBNull, otherwise it gets the
                    // same strict dd-MM-yyyy parse and yyyy-MM-dd rewrite as PaidDate, and a bad
                    // value fails the whole call.
                    if (!String.IsNullOrEmpty(objStudentFeeBO.ClearDate))
                    {
                        DateTime cleardt = DateTime.ParseExact(objStudentFeeBO.ClearDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        _spParams.Add("@ClearDate", DbType.String, cleardt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        _spParams.Add("@ClearDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    _spParams.Add("@CreatedBy", DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                    _spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    _spParams.Add("@FeeId", DbType.Int32, objStudentFeeBO.FeeId, ParameterDirection.Input);
                    _spParams.Add("@LateFine", DbType.Int32, objStudentFeeBO.LateFine, ParameterDirection.Input);
                    _spParams.Add("@RecvFeeRemarks", DbType.String, objStudentFeeBO.RecvFeeRemarks, ParameterDirection.Input);
                    _spParams.Add("@TransactionId", DbType.String, objStudentFeeBO.TransactionId, ParameterDirection.Input);
                }

                // The procedure writes its status code and message into these two outputs, and
                // they are read back only after ExecuteDataSet returns.
                _spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                _ce.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ModifyChallanFee", ds, strTableNames, _spParams);

                // @Rcode is declared as a 16-bit integer and turned into its decimal text for
                // responseCode; a null output converts to an empty string rather than throwing.
                string pCODE = Convert.ToString(_spParams.GetOutputParamValue("@Rcode"));
                string pMESSAGE = Convert.ToString(_spParams.GetOutputParamValue("@Rmessage"));

                if (objStudentFeeBO.Action == "get")
                {
                    List<FeeCanceDetail> ObjFeeCancelReport = new List<FeeCanceDetail>();
                    if (ds != null)
                    {
                        // Tables[0] throws when the procedure returns no result set, which the
                        // catch reports; an empty table just leaves the list empty and RecordCount
                        // at 0.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Each row maps column by column: StudentId, Paid and LateFine go
                                // through Convert.ToInt32, which throws on a DBNull cell, while
                                // every Convert.ToString field turns DBNull into an empty string.
                                ObjFeeCancelReport.Add(new FeeCanceDetail
                                {
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    Paid = Convert.ToInt32(dr["Paid"]),
                                    PaidDate = Convert.ToString(dr["PaidDate"]),
                                    ClearDate = Convert.ToString(dr["ClearDate"]),
                                    PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                    BankName = Convert.ToString(dr["BankName"]),
                                    ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                    AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                    PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                    ChallanDate = Convert.ToString(dr["ChallanDate"]),
                                    LateFine = Convert.ToInt32(dr["LateFine"]),
                                    TransactionId = Convert.ToString(dr["TransactionId"]),
                                    RecvFeeRemarks = Convert.ToString(dr["RecvFeeRemarks"])
                                });
                            }
                        }
                        // The rows are wrapped in the FeeCancelReport of a single StudentFeeBO, so
                        // callers find them through the first and only element of responseObject.
                        List<StudentFeeBO> li = new List<StudentFeeBO>();
                        li.Add(new StudentFeeBO
                        {
                            FeeCancelReport = ObjFeeCancelReport
                        });

                        _response.responseCode = pCODE;
                        // RecordCount is the row count of the first table, so three returned rows
                        // give 3, whatever code the procedure reported.
                        _response.RecordCount = ds.Tables[0].Rows.Count;
                        _response.responseObject = li;
                        _response.responseMessage = pMESSAGE;
                    }
                }
                else
                {
                    // Write actions carry no rows back, so RecordCount and responseObject keep the
                    // values ResponseStudentFeeBO starts with.
                    _response.responseCode = pCODE;
                    _response.responseMessage = pMESSAGE;
                }
            }
            catch (Exception ex)
            {
                // Failures from the context lookup, date parsing, the database call or row
                // conversion all land here, reported as code "0" with the exception message rather
                // than rethrown.
                _response.responseCode = "0";
                _response.RecordCount = 0;
                _response.responseMessage = ex.Message;
            }
            return _response;
        }
        /// <summary>
        /// Runs Fee.ModifyChequeFee with one fixed parameter set and no Action: Id, branch and
        /// receipt pick the record, and the caller id and client address go with them. Any returned
        /// rows are ignored; only the procedure's code and message come back, and RecordCount is
        /// set only on failure.
        /// </summary>
        public ResponseStudentFeeBO ModifyChequeFee(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO _response = new ResponseStudentFeeBO();
            try
            {
                Hashtable htSPParams = new Hashtable();
                CommandExecutor _ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] strTableNames = new string[] { "StudentMaster" };

                SpParameters _spParams = new SpParameters(RdbmsType.SqlServer);
                _spParams.Add("@Id", DbType.Int32, objStudentFeeBO.Id, ParameterDirection.Input);
                _spParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                _spParams.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                _spParams.Add("@CreatedBy", DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                _spParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                _spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The DataSet and table name are supplied to the executor, but nothing in them is
                // read after the call.
                _ce.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ModifyChequeFee", ds, strTableNames, _spParams);

                string pCODE = Convert.ToString(_spParams.GetOutputParamValue("@Rcode"));
                string pMESSAGE = Convert.ToString(_spParams.GetOutputParamValue("@Rmessage"));

                _response.responseCode = pCODE;
                _response.responseMessage = pMESSAGE;

            }
            catch (Exception ex)
            {
                _response.responseCode = "0";
                _response.RecordCount = 0;
                _response.responseMessage = ex.Message;
            }
            return _response;
        }
        /// <summary>
        /// Loads a single student's data from Fee.AddUpdateGetStudentFeeChallan as five result
        /// sets: student details, ledger, fee months, fee rows and the payable summary, each mapped
        /// into its own list. The tables are read by position 0 to 4, so the procedure has to
        /// return all five in that order; with fewer, the indexing throws and the call reports code
        /// "0".
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentChallanRecord(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO _response = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSPParams = new Hashtable();
                CommandExecutor _ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // These five names line up with the tables read by index below, so their order
                // must follow the procedure's result-set order.
                string[] strTableNames = new string[] { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee" , "PayableList" };

                SpParameters _spParams = new SpParameters(RdbmsType.SqlServer);
                _spParams.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // Action is lower-cased first, so a null Action throws into the catch. Only "get
                // student record", in any letter case, adds these inputs; any other action sends
                // just @Action and the two outputs. MonthOrderTo is fixed at 0 and the caller and
                // address fields are null for this read.
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    _spParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    _spParams.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    _spParams.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    _spParams.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input);
                    _spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    _spParams.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                _spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                _ce.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeeChallan", ds, strTableNames, _spParams);

                // These lists are local to this call, so each request gets only its own student.
                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                string pCODE = Convert.ToString(_spParams.GetOutputParamValue("@Rcode"));
                string pMESSAGE = Convert.ToString(_spParams.GetOutputParamValue("@Rmessage"));

                // The first table decides the outcome: with no student row the response is "No
                // Record Found !" with code "0", even if the other four tables hold rows.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                RouteId = Convert.ToInt32(dr["RouteId"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                Cid = Convert.ToInt32(dr["Cid"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"])
                            });
                        }
                    }
                    // Ledger rows need every numeric column, including Receiptno and Balalnce, to
                    // be non-null, since Convert.ToInt32 throws on DBNull; the text columns become
                    // empty instead.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                ChallanDisplayNo = Convert.ToString(dr["ChallanDisplayNo"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                DirectDiscount = Convert.ToInt32(dr["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                Paid = Convert.ToInt32(dr["Paid"]),
                                Balalnce = Convert.ToInt32(dr["Balalnce"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                PaidStatus = Convert.ToString(dr["PaidStatus"])
                            });
                        }
                    }
                    // MonthValue is read as an integer while MonthOrder is kept as text.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList
                            {
                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]), 
                                MonthOrder = Convert.ToString(dr["MonthOrder"])
                            });
                        }
                    }
                    // Each fee row carries its month and FeeId together with Percentage,
                    // FixAmount, Concession and NetPayable, all read through Convert.ToInt32, so
                    // none of these cells may be DBNull.
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[3].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList
                            {
                                AssignFeeId = Convert.ToInt32(dr["AssignFeeId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(dr["FeeId"]),
                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]),
                                FeeName = Convert.ToString(dr["FeeName"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                Cid = Convert.ToInt32(dr["Cid"]),
                                Percentage = Convert.ToInt32(dr["Percentage"]),
                                FixAmount = Convert.ToInt32(dr["FixAmount"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"])
                            });
                        }
                    }
                    if (ds.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[4].Rows)
                        {
                            // Unlike the other four tables, every payable column is guarded:
                            // DBNull becomes "" for the month name and 0 for each number, so a
                            // summary row with empty cells still maps.
                            objPayableList.Add(new PayableList
                            {
                                FirstMonthName = Convert.ToString(dr["FirstMonthName"] is DBNull ? "" : dr["FirstMonthName"]),
                                FirstMonthOrder = Convert.ToInt32(dr["FirstMonthOrder"] is DBNull ? 0 : dr["FirstMonthOrder"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"] is DBNull ? 0 : dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"] is DBNull ? 0 : dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"] is DBNull ? 0 : dr["NetPayable"])
                            });
                        }
                    }
                    // All five lists go into one StudentFeeBO; a list whose table had no rows is
                    // passed as an empty list, not null.
                    List<StudentFeeBO> li = new List<StudentFeeBO>();
                    li.Add(new StudentFeeBO
                    {
                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList= objPayableList
                    });
                    _response.responseCode = pCODE;
                    // RecordCount totals the rows of all five tables: 1 student, 4 ledger, 12
                    // month, 30 fee and 1 payable row give 48.
                    _response.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count + ds.Tables[3].Rows.Count + ds.Tables[4].Rows.Count;
                    _response.responseObject = li;
                    _response.responseMessage = pMESSAGE;
                }
                else
                {
                    _response.responseCode = "0";
                    _response.RecordCount = 0;
                    _response.responseMessage = "No Record Found !";
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a missing table or a DBNull numeric cell, is reported
                // as code "0" with its message instead of being thrown.
                _response.responseCode = "0";
                _response.RecordCount = 0;
                _response.responseMessage = ex.Message;
            }
            return _response;
        }
        public List<AllChallanList> objAllChallanList { get; set; }
        public ResponseStudentFeeBO GetAllInvoiceAmerican(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO _response = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSPParams = new Hashtable();
                CommandExecutor _ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableNames = new string[] { "StudentFees" };

                SpParameters _spParams = new SpParameters(RdbmsType.SqlServer);
                _spParams.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                if (objStudentFeeBO.Action.ToLower() == "get")
                {
                    _spParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    _spParams.Add("@ClassId", DbType.Int32, objStudentFeeBO.ClassId, ParameterDirection.Input);
                    _spParams.Add("@SectionId", DbType.Int32, objStudentFeeBO.SectionId, ParameterDirection.Input);
                    _spParams.Add("@MonthId", DbType.Int32, objStudentFeeBO.MonthId, ParameterDirection.Input);
                }
                _spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                _ce.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetAllInvoiceAmerican", ds, strTableNames, _spParams);

                // The list is made before the rows are read, so a failed or empty call returns an
                // empty list, never a previous result.
                List<AllChallanList> objAllChallanList = new List<AllChallanList>();
               
                string pCODE = Convert.ToString(_spParams.GetOutputParamValue("@Rcode"));
                string pMESSAGE = Convert.ToString(_spParams.GetOutputParamValue("@Rmessage"));

                // An empty first table gives "No Record Found !" with code "0"; otherwise every
                // row is mapped and the procedure's own code and message are returned.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Receiptno, NetPayable, Paid and both ids are read through
                            // Convert.ToInt32 and must be non-null; ChallanDisplayNo and the other
                            // text columns become empty strings when null.
                            objAllChallanList.Add(new AllChallanList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                Paid = Convert.ToInt32(dr["Paid"]),
                                ChallanDisplayNo = Convert.ToString(dr["ChallanDisplayNo"])
                            });
                        }
                    }
                    List<StudentFeeBO> li = new List<StudentFeeBO>();
                    li.Add(new StudentFeeBO
                    {
                        allChallanList = objAllChallanList
                    });
                    _response.responseCode = pCODE;
                    // RecordCount equals the number of rows mapped, which is also the size of
                    // allChallanList.
                    _response.RecordCount = ds.Tables[0].Rows.Count;
                    _response.responseObject = li;
                    _response.responseMessage = pMESSAGE;
                }
                else
                {
                    _response.responseCode = "0";
                    _response.RecordCount = 0;
                    _response.responseMessage = "No Record Found !";
                }

            }
            catch (Exception ex)
            {
                // Errors from the context lookup, the procedure call or row conversion all end
                // here as code "0" with the exception message.
                _response.responseCode = "0";
                _response.RecordCount = 0;
                _response.responseMessage = ex.Message;
            }
            return _response;
        }
    }
}
