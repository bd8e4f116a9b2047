/*
 * Runs school report stored procedures on SQL Server and turns their result rows into typed lists
 * for API responses. Each public method follows the same path: read the connection string from the
 * application-wide Setting hashtable, build input parameters plus @Rcode and @Rmessage outputs,
 * fill a DataSet, then pick a row mapping by the lower-cased Action. The mapped lists go into one
 * FeeCounterReportBO, held in a one-element list on a ResponseFeeCounterReportBO whose code and
 * message come from the procedure's outputs. Exceptions are caught and returned as code "0" with
 * the exception message, so failures arrive as data rather than as thrown errors.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Diagnostics;
using System.Globalization;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Holds no instance fields, so one shared object can serve every caller; each method builds
    /// its own DataSet, executor and parameter set per call and keeps nothing between requests.
    /// </summary>
    public class FeeCounterReport
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static FeeCounterReport feeCounterReport;
        /// <summary>
        /// Returns the shared instance, creating it on the first read. Because the class carries no
        /// per-call state, every caller gets the same object and each report method works only from
        /// its argument and the application settings.
        /// </summary>
        public static FeeCounterReport _getInstance
        {
            get
            {
                // Lazy creation: the constructor runs only while no instance exists yet; later
                // reads skip this branch and return the stored object.
                if (feeCounterReport == null)
                {
                    feeCounterReport = new FeeCounterReport();
                }
                return feeCounterReport;
            }
        }

        /// <summary>
        /// Builds the report chosen by Action from Fee.[GetFeeCounterReport]. Date bounds are
        /// reformatted before sending, the result tables are mapped into whichever list matches the
        /// action, and all eleven lists are returned together, so the lists an action does not fill
        /// come back empty rather than null.
        /// </summary>
        public ResponseFeeCounterReportBO GetFeeCounterReport(FeeCounterReportBO objFeeCounterReportBO)
        {


            // Created before the try so the catch block can fill in and return this same object
            // when any step fails.
            ResponseFeeCounterReportBO responseGetFeeCounter = new ResponseFeeCounterReportBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                // Settings live in application state under the key Setting. Outside a web request
                // HttpContext.Current is null and this line throws; if the key is missing or not a
                // Hashtable, Setting is null and the next line throws. Either way the catch turns
                // it into code "0".
                Hashtable Setting = HttpContext.Current.Application["Setting"] as Hashtable;
                // The connection string is read again on every call, so each request uses whatever
                // value the Setting hashtable holds at that moment.
                CommandExecutor objcommandExec = new CommandExecutor(Setting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                // Names handed to ExecuteDataSet along with the dataset; the code here reads the
                // result tables only by index, Tables[0] and Tables[1], never by these names.
                string[] strArray_StoreProc = new string[] { "Fee Counter Report", "Extra Total" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // Action is sent unchanged, so the procedure sees the caller's casing, while the
                // branch choice below compares a lower-cased copy; "Fee" and "fee" pick the same
                // mapping here.
                spParam.Add("@Action", DbType.String, objFeeCounterReportBO.Action, ParameterDirection.Input);
                spParam.Add("@PaymentMode", DbType.String, objFeeCounterReportBO.PaymentMode, ParameterDirection.Input);
                spParam.Add("@Status", DbType.String, objFeeCounterReportBO.Status, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objFeeCounterReportBO.BranchId, ParameterDirection.Input);
                // A null or empty FromDate sends DBNull instead of a date. Otherwise the text must
                // match dd-MM-yyyy exactly, with two-digit day and month and dashes; any other
                // shape makes ParseExact throw a FormatException, which the catch returns as code
                // "0" with the parse message.
                if (!string.IsNullOrEmpty(objFeeCounterReportBO.FromDate))
                {
                    // The invariant culture makes the parse read the same way whatever the
                    // server's regional settings are.
                    DateTime fromDate = DateTime.ParseExact(objFeeCounterReportBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The parsed date is written back as yyyy-MM-dd text, so the day and year
                    // trade places while the month stays in the middle; the procedure receives the
                    // date as a string, not as a date type.
                    spParam.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Same rule as FromDate: null or empty sends DBNull, otherwise dd-MM-yyyy goes in
                // and yyyy-MM-dd comes out. The two bounds are checked separately, so a request
                // may send one bound and leave the other as DBNull.
                if (!string.IsNullOrEmpty(objFeeCounterReportBO.ToDate))
                {
                    DateTime toDate = DateTime.ParseExact(objFeeCounterReportBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParam.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    spParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Output parameters through which the procedure reports its status; they are read
                // back once ExecuteDataSet returns.
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the procedure and fills ds in place; no rows are mapped until this call
                // returns.
                objcommandExec.ExecuteDataSet(CommandType.StoredProcedure, "Fee.[GetFeeCounterReport]", ds, strArray_StoreProc, spParam);

                // Convert.ToString gives an empty string for null or DBNull, so an unset output
                // arrives as "" rather than null; a numeric code is passed on as text, so 1
                // becomes "1".
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // Every list is created up front, not only the one the action needs, so on this
                // path the response object carries empty lists for the other report kinds.
                List<FeeCounterReportList> feeCounterReportList = new List<FeeCounterReportList>();
                List<TotalFeeCounterReportList> totalfeeCounterReportList = new List<TotalFeeCounterReportList>();
                List<FeeDetailReportList> feeDetailReportList = new List<FeeDetailReportList>();
                List<IncomeExpenseDetailReportList> incomeExpenseDetailReportList = new List<IncomeExpenseDetailReportList>();
                List<StudentAttendanceReportList> studentAttendanceReportList = new List<StudentAttendanceReportList>();
                List<StaffAttendanceReportList> staffAttendanceReportList = new List<StaffAttendanceReportList>();
                List<AttendanceMarkStatusReportList> attendanceMarkStatusReportList = new List<AttendanceMarkStatusReportList>();
                List<AttendanceMarkStatusDetailReportList> attendanceMarkStatusDetailReportList = new List<AttendanceMarkStatusDetailReportList>();
                List<HomeworkSendStatusReportList> homeworkSendStatusReportList = new List<HomeworkSendStatusReportList>();
                List<HomeworkSendStatusDetailReportList> homeworkSendStatusDetailReportList = new List<HomeworkSendStatusDetailReportList>();
                List<ReceiptReportList> receiptReportList = new List<ReceiptReportList>();
                if (ds != null)
                {

                    // Four summary actions share one mapping: Tables[0] gives rows with PaidDate
                    // and cash, cheque and online amounts plus a row total, and Tables[1] gives
                    // the total rows. ToLower makes the match case-insensitive, but a null Action
                    // throws here and reaches the catch.
                    if (ds != null && (objFeeCounterReportBO.Action.ToLower() == "fee" || objFeeCounterReportBO.Action.ToLower() == "expense" || objFeeCounterReportBO.Action.ToLower() == "income" || objFeeCounterReportBO.Action.ToLower() == "netcash"))
                    {
                        // Each numeric column goes through Convert.ToInt32: a DBNull value throws
                        // InvalidCastException and a value beyond int range throws
                        // OverflowException, and either one abandons the whole report through the
                        // catch. If the column holds a decimal it is rounded to the nearest
                        // integer with ties to even, so 12.5 becomes 12 and 13.5 becomes 14.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            feeCounterReportList.Add(new FeeCounterReportList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                Cash = Convert.ToInt32(dr["Cash"]),
                                Cheque = Convert.ToInt32(dr["Cheque"]),
                                Online = Convert.ToInt32(dr["Online"]),
                                Total = Convert.ToInt32(dr["Total"])
                            });
                        }
                        // These actions need a second table: if the procedure returns only one,
                        // Tables[1] throws IndexOutOfRangeException and the caller gets code "0"
                        // instead of the rows already mapped from the first table.
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // Only the Total column is read from each total row; any other columns
                            // in that table are ignored.
                            totalfeeCounterReportList.Add(new TotalFeeCounterReportList
                            {

                                Total = Convert.ToInt32(dr["Total"])

                            });
                        }



                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "feedetails")
                    {
                        // Per-receipt detail rows with student, class, section, receipt number,
                        // amount and payment mode. ReceiptNo goes through Convert.ToInt32, so a
                        // receipt number held as text that is not a plain integer throws
                        // FormatException and ends the call in the catch.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            feeDetailReportList.Add(new FeeDetailReportList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                ReceiptNo = Convert.ToInt32(dr["ReceiptNo"]),
                                Amount = Convert.ToInt32(dr["Amount"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"])
                                
                                });
                        }
                        // Like the summary actions, feedetails reads the second table into the
                        // same total list, so both kinds of request return their grand total in
                        // TotalFeeCounterReportList.
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            totalfeeCounterReportList.Add(new TotalFeeCounterReportList
                            {

                                Total = Convert.ToInt32(dr["Total"])

                            });
                        }


                    }
                    else if (ds != null && (objFeeCounterReportBO.Action.ToLower() == "incomedetails" || objFeeCounterReportBO.Action.ToLower() == "expensedetails"))
                    {
                        // Income and expense details share one shape and read only Tables[0];
                        // TotalFeeCounterReportList stays empty for these actions, so no total
                        // comes back with them.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            incomeExpenseDetailReportList.Add(new IncomeExpenseDetailReportList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                HeadName = Convert.ToString(dr["HeadName"]),
                                Narration = Convert.ToString(dr["Narration"]),
                                TransactionDate = Convert.ToString(dr["TransactionDate"]),
                                TransactionId = Convert.ToInt32(dr["TransactionId"]),
                                Amount = Convert.ToInt32(dr["Amount"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                ModeName = Convert.ToString(dr["ModeName"])

                            });
                        }
                        
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "studentattendance")
                    {
                        // Student attendance maps the procedure's UploadDate column onto Date; the
                        // six counts are copied as given, and nothing here checks that Present,
                        // Absent, Leave, Holiday and NotMark add up to Total.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            studentAttendanceReportList.Add(new StudentAttendanceReportList
                            {
                                Date = Convert.ToString(dr["UploadDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Total = Convert.ToInt32(dr["Total"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                NotMark = Convert.ToInt32(dr["NotMark"])

                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "staffattendance")
                    {
                        // Staff attendance uses the same columns and field names as student
                        // attendance but fills its own list, so the two are told apart by which
                        // list has items.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            staffAttendanceReportList.Add(new StaffAttendanceReportList
                            {
                                Date = Convert.ToString(dr["UploadDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Total = Convert.ToInt32(dr["Total"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                NotMark = Convert.ToInt32(dr["NotMark"])

                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "attendancemarkstatus")
                    {
                        // Marking summary per Date: Total, Mark and NotMark counts are copied
                        // straight from Tables[0].
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            attendanceMarkStatusReportList.Add(new AttendanceMarkStatusReportList
                            {

                                Date = Convert.ToString(dr["Date"]),
                                Total = Convert.ToInt32(dr["Total"]),
                                Mark = Convert.ToInt32(dr["Mark"]),
                                NotMark = Convert.ToInt32(dr["NotMark"])

                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "attendancemarkstatusdetails")
                    {
                        // Detail rows keep Status as the text the procedure returns; no value is
                        // interpreted or translated here.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            attendanceMarkStatusDetailReportList.Add(new AttendanceMarkStatusDetailReportList
                            {
                                Date = Convert.ToString(dr["Date"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                Status = Convert.ToString(dr["Status"])

                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "homeworksendstatus")
                    {
                        // Homework summary per Date with Total, Send and NotSend counts, mapped
                        // from Tables[0] only.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            homeworkSendStatusReportList.Add(new HomeworkSendStatusReportList
                            {
                                Date = Convert.ToString(dr["Date"]),
                                Total = Convert.ToInt32(dr["Total"]),
                                Send = Convert.ToInt32(dr["Send"]),
                                NotSend = Convert.ToInt32(dr["NotSend"])

                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "homeworksendstatusdetails")
                    {
                        // Besides the fields of the attendance detail, homework detail also maps
                        // ClassId and SectionId; both must be integers that are not null, or
                        // Convert.ToInt32 throws and the whole report fails.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            homeworkSendStatusDetailReportList.Add(new HomeworkSendStatusDetailReportList
                            {
                                Date = Convert.ToString(dr["Date"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                Status = Convert.ToString(dr["Status"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"])
                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "receipt")
                    {
                        // Receipt counts are renamed on the way: ReceiptDate becomes Date,
                        // TotalCount becomes Total, and the same-date, back-date, advance-date,
                        // updated and cancelled receipt columns become CurrentDate, BackDate,
                        // AdvanceDate, Updated and Cancelled.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            receiptReportList.Add(new ReceiptReportList
                            {
                                Date = Convert.ToString(dr["ReceiptDate"]),
                                Total = Convert.ToInt32(dr["TotalCount"]),
                                CurrentDate = Convert.ToInt32(dr["SameDateReceipt"]),
                                BackDate = Convert.ToInt32(dr["BackDateReceipt"]),
                                AdvanceDate = Convert.ToInt32(dr["AdvanceDateReceipt"]),
                                Updated = Convert.ToInt32(dr["UpdatedReceipt"]),
                                Cancelled = Convert.ToInt32(dr["CancelledReceipt"])
                            });
                        }
                    }
                    // On this path the response holds exactly one FeeCounterReportBO, used here as
                    // a container for the lists; the request object passed in is not changed.
                    List<FeeCounterReportBO> lstFeeCounterReportBO = new List<FeeCounterReportBO>();
                    lstFeeCounterReportBO.Add(new FeeCounterReportBO
                    {
                        feeCounterReportList = feeCounterReportList,
                        TotalFeeCounterReportList = totalfeeCounterReportList,
                        feeDetailReportList = feeDetailReportList,
                        incomeExpenseDetailReportList = incomeExpenseDetailReportList,
                        studentAttendanceReportList = studentAttendanceReportList,
                        staffAttendanceReportList = staffAttendanceReportList,
                        attendanceMarkStatusReportList = attendanceMarkStatusReportList,
                        attendanceMarkStatusDetailReportList = attendanceMarkStatusDetailReportList,
                        homeworkSendStatusReportList = homeworkSendStatusReportList,
                        homeworkSendStatusDetailReportList = homeworkSendStatusDetailReportList,
                        receiptReportList = receiptReportList
                    });
                    // Code and message come from the procedure's outputs rather than from this
                    // method, so an empty result still reports whatever status the procedure set.
                    responseGetFeeCounter.responseCode = responseCode;
                    responseGetFeeCounter.responseMessage = responseMessage;
                    // RecordCount is the row count of the first table only. For the summary
                    // actions that is the number of dated rows, not counting total rows; for an
                    // Action no branch matches, it still counts rows that were not mapped into any
                    // list.
                    responseGetFeeCounter.RecordCount = ds.Tables[0].Rows.Count;
                    responseGetFeeCounter.responseObject = lstFeeCounterReportBO;

                    return responseGetFeeCounter;
                }
                else
                {
                    // Reply used when ds is null: code "0", zero records and no responseObject
                    // set.
                    responseGetFeeCounter.responseMessage = "Record not exist in database";
                    responseGetFeeCounter.RecordCount = 0;
                    responseGetFeeCounter.responseCode = "0";
                    return responseGetFeeCounter;
                }



            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failures from settings, date parsing, the database or row conversion all end
                // here with code "0"; responseObject and RecordCount keep their initial values and
                // the message is the raw exception text, so this reply and the empty-data reply
                // share a code and differ only in message.
                responseGetFeeCounter.responseCode = "0";
                responseGetFeeCounter.responseMessage = ex.Message;
                return responseGetFeeCounter;
            }
        }

        /// <summary>
        /// Lists students from fee.CounterDetails for one branch, with the columns chosen by
        /// Action: transport adds RouteName, meal has the base student fields only, and concession
        /// adds the concession name and amount. All three actions fill one list, returned as
        /// CounterDetails in the response.
        /// </summary>
        public ResponseFeeCounterReportBO CounterDetails(FeeCounterReportBO objFeeCounterReportBO)
        {


            // Built before the try so both the success path and the catch return this same object.
            ResponseFeeCounterReportBO responseGetFeeCounter = new ResponseFeeCounterReportBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                // Same settings lookup as GetFeeCounterReport; a missing request context, Setting
                // entry or connection string ends in the catch with code "0".
                Hashtable Setting = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objcommandExec = new CommandExecutor(Setting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                // Only one result table is read here; every branch maps Tables[0].
                string[] strArray_StoreProc = new string[] { "Fee Counter Report" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // Only Action and BranchId go in; no date range or class filter is sent from this
                // method.
                spParam.Add("@Action", DbType.String, objFeeCounterReportBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objFeeCounterReportBO.BranchId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objcommandExec.ExecuteDataSet(CommandType.StoredProcedure, "fee.CounterDetails", ds, strArray_StoreProc, spParam);

                // Status outputs are read back as text; a null value becomes an empty string.
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // Shared by all three actions; only the branch matching Action adds items to it,
                // and an unknown Action leaves it empty.
                List<CounterDetails> transportCounterList = new List<CounterDetails>();
                if (ds != null)
                {
                    // transport: base student fields plus RouteName. RollNo goes through
                    // Convert.ToInt32, so a blank or non-numeric roll number in any row makes the
                    // whole call fail with code "0".
                    if (ds != null && objFeeCounterReportBO.Action.ToLower() == "transport")
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            transportCounterList.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "meal")
                    {
                        // meal: the same base fields without RouteName, which stays at its default
                        // in each item.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            transportCounterList.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"])
                            });
                        }
                    }


                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "concession")
                    {
                        // concession: ConcessionAmount is read with Convert.ToInt64, so amounts
                        // beyond int range still fit; a decimal amount is rounded to the nearest
                        // whole number with ties to even.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            transportCounterList.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                ConcessionAmount = Convert.ToInt64(dr["ConcessionAmount"])
                            });
                        }
                    }
                    // Only CounterDetails is set on the container; its other list properties stay
                    // at their defaults.
                    List<FeeCounterReportBO> lstFeeCounterReportBO = new List<FeeCounterReportBO>();
                    lstFeeCounterReportBO.Add(new FeeCounterReportBO
                    {
                        CounterDetails = transportCounterList,

                    });
                    responseGetFeeCounter.responseCode = responseCode;
                    responseGetFeeCounter.responseMessage = responseMessage;
                    // RecordCount counts Tables[0] rows even for an Action that matched no branch,
                    // where the list stays empty.
                    responseGetFeeCounter.RecordCount = ds.Tables[0].Rows.Count;
                    responseGetFeeCounter.responseObject = lstFeeCounterReportBO;

                    return responseGetFeeCounter;
                }
                else
                {
                    // Same reply as the other methods when ds is null: code "0" and zero records.
                    responseGetFeeCounter.responseMessage = "Record not exist in database";
                    responseGetFeeCounter.RecordCount = 0;
                    responseGetFeeCounter.responseCode = "0";
                    return responseGetFeeCounter;
                }



            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Same failure reply as the other methods: code "0" with the exception message,
                // RecordCount and responseObject left at their initial values.
                responseGetFeeCounter.responseCode = "0";
                responseGetFeeCounter.responseMessage = ex.Message;
                return responseGetFeeCounter;
            }
        }

        /// <summary>
        /// Reads three views from Fee.CounterReport for a branch, class and section: a student
        /// list, a class-wise list and a section-wise list, each from its own result table. Unlike
        /// the other methods the mapping does not depend on Action; all three tables are read on
        /// every call, and each must exist even when it is empty.
        /// </summary>
        public ResponseFeeCounterReportBO CounterReport(FeeCounterReportBO objFeeCounterReportBO)
        {


            ResponseFeeCounterReportBO responseGetFeeCounter = new ResponseFeeCounterReportBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable Setting = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objcommandExec = new CommandExecutor(Setting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                // Three names for three result tables; the mapping reads them as Tables[0],
                // Tables[1] and Tables[2] in that order.
                string[] strArray_StoreProc = new string[] { "Total Student", "ClassWise", "SectionWise" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objFeeCounterReportBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objFeeCounterReportBO.BranchId, ParameterDirection.Input);
                // ClassId and SectionId are sent as given, including 0; what a 0 means is decided
                // inside the procedure.
                spParam.Add("@ClassId", DbType.Int32, objFeeCounterReportBO.ClassId, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objFeeCounterReportBO.SectionId, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objcommandExec.ExecuteDataSet(CommandType.StoredProcedure, "Fee.CounterReport", ds, strArray_StoreProc, spParam);

                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // All three lists use the CounterDetails shape; fields a table does not supply
                // stay at their defaults, such as Count in the student list and RouteName in the
                // grouped lists.
                List<CounterDetails> totalstudentlist = new List<CounterDetails>();
                List<CounterDetails> classwiselist = new List<CounterDetails>();
                List<CounterDetails> sectionwiselist = new List<CounterDetails>();
                if (ds != null)
                {
                    // The Rows.Count check skips an empty table, but the table itself must be
                    // present: a missing Tables[1] or Tables[2] throws IndexOutOfRangeException
                    // and the response becomes code "0", dropping the rows already mapped.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // ConcessionAmt is read here with Convert.ToInt32, so a value above
                            // 2,147,483,647 throws OverflowException; ConcessionReport and the
                            // concession branch of CounterDetails read it with Convert.ToInt64.
                            totalstudentlist.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                ConcessionAmount = Convert.ToInt32(dr["ConcessionAmt"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"])
                            }); ;
                        }
                    }
                    // The class-wise table carries a Count column in addition to the student
                    // fields; each row is mapped field by field, with no grouping done in code.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            classwiselist.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                Count = Convert.ToInt32(dr["Count"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                ConcessionAmount = Convert.ToInt32(dr["ConcessionAmt"])
                            });
                        }
                    }
                    // The section-wise table has the same columns as the class-wise one and is
                    // mapped the same way into its own list.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            sectionwiselist.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                Count = Convert.ToInt32(dr["Count"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                ConcessionAmount = Convert.ToInt32(dr["ConcessionAmt"])
                            });
                        }
                    }

                    // The three lists go into TotalStudentList, ClassWiseList and SectionWiseList
                    // on one container.
                    List<FeeCounterReportBO> lstFeeCounterReportBO = new List<FeeCounterReportBO>();
                    lstFeeCounterReportBO.Add(new FeeCounterReportBO
                    {
                        TotalStudentList = totalstudentlist,
                        ClassWiseList = classwiselist,
                        SectionWiseList = sectionwiselist
                    });
                    responseGetFeeCounter.responseCode = responseCode;
                    responseGetFeeCounter.responseMessage = responseMessage;
                    // RecordCount reflects the student table only; the class-wise and section-wise
                    // row counts are not reported.
                    responseGetFeeCounter.RecordCount = ds.Tables[0].Rows.Count;
                    responseGetFeeCounter.responseObject = lstFeeCounterReportBO;

                    return responseGetFeeCounter;
                }
                else
                {
                    responseGetFeeCounter.responseMessage = "Record not exist in database";
                    responseGetFeeCounter.RecordCount = 0;
                    responseGetFeeCounter.responseCode = "0";
                    return responseGetFeeCounter;
                }



            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure, including a missing result table, returns code "0" with the
                // exception text and no responseObject.
                responseGetFeeCounter.responseCode = "0";
                responseGetFeeCounter.responseMessage = ex.Message;
                return responseGetFeeCounter;
            }
        }

        /// <summary>
        /// Reads fee balances from [Fee].[GetFeeBalanceForApp] for a school, branch, class, section
        /// and month-order range. studentwise returns per-student BalanceAmt and BalanceMonths;
        /// classwise and sectionwise return rows with a Total instead. Every action fills one list,
        /// returned as feeBalanceList.
        /// </summary>
        public ResponseFeeCounterReportBO GetFeeBalanceForApp(FeeCounterReportBO objFeeCounterReportBO)
        {


            ResponseFeeCounterReportBO responseGetFeeCounter = new ResponseFeeCounterReportBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable Setting = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objcommandExec = new CommandExecutor(Setting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                string[] strArray_StoreProc = new string[] { "Fee Counter Report" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objFeeCounterReportBO.Action, ParameterDirection.Input);
                // SchoolId is sent only by this method in this class; the other methods identify
                // data by BranchId alone.
                spParam.Add("@SchoolId", DbType.Int32, objFeeCounterReportBO.SchoolId, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objFeeCounterReportBO.BranchId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objFeeCounterReportBO.ClassId, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objFeeCounterReportBO.SectionId, ParameterDirection.Input);
                // MonthOrderFrom and MonthOrderTo are passed as the integers given; the order of
                // the two bounds is not checked here.
                spParam.Add("@MonthOrderFrom", DbType.Int32, objFeeCounterReportBO.MonthOrderFrom, ParameterDirection.Input);
                spParam.Add("@MonthOrderTo", DbType.Int32, objFeeCounterReportBO.MonthOrderTo, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objcommandExec.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[GetFeeBalanceForApp]", ds, strArray_StoreProc, spParam);

                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // One list for all three actions; the branch chosen by Action decides which
                // balance fields each item carries.
                List<CounterDetails> staffwiselist = new List<CounterDetails>();
               
                if (ds != null)
                {
                    // studentwise: BalanceAmt goes through Convert.ToInt32, so a decimal balance
                    // is rounded with ties to even, 100.5 becoming 100; BalanceMonths stays as the
                    // procedure's text.
                    if (ds != null && objFeeCounterReportBO.Action.ToLower() == "studentwise")
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            staffwiselist.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                BalanceAmt = Convert.ToInt32(dr["BalanceAmt"]),

                                BalanceMonths = Convert.ToString(dr["BalanceMonths"])
                            });
                        }
                    }
                    
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "classwise")
                        {
                            // classwise: Total is read with Convert.ToInt64, leaving BalanceAmt
                            // and BalanceMonths at their defaults; the rows still need every
                            // student column, including StudentId and RollNo, as integers that are
                            // not null.
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                            staffwiselist.Add(new CounterDetails
                            {
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    ClassId = Convert.ToInt32(dr["ClassId"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    SectionId = Convert.ToInt32(dr["SectionId"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                    RollNo = Convert.ToInt32(dr["RollNo"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    MotherName = Convert.ToString(dr["MotherName"]),
                                    Total = Convert.ToInt64(dr["Total"])
                                });
                            }
                        }
                        else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "sectionwise")
                        {
                            // sectionwise maps exactly the same columns as classwise; only the
                            // Action value sent to the procedure differs.
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                            staffwiselist.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                Total = Convert.ToInt64(dr["Total"])
                                });
                            }
                        }
                   
                    // Only feeBalanceList is set on the container; other list properties keep
                    // their defaults.
                    List<FeeCounterReportBO> lstFeeCounterReportBO = new List<FeeCounterReportBO>();
                    lstFeeCounterReportBO.Add(new FeeCounterReportBO
                    {
                        feeBalanceList = staffwiselist
                        
                    });
                    responseGetFeeCounter.responseCode = responseCode;
                    responseGetFeeCounter.responseMessage = responseMessage;
                    // RecordCount is the Tables[0] row count; for an Action other than the three
                    // above, the list stays empty while this count may be above zero.
                    responseGetFeeCounter.RecordCount = ds.Tables[0].Rows.Count;
                    responseGetFeeCounter.responseObject = lstFeeCounterReportBO;

                    return responseGetFeeCounter;
                }
                else
                {
                    responseGetFeeCounter.responseMessage = "Record not exist in database";
                    responseGetFeeCounter.RecordCount = 0;
                    responseGetFeeCounter.responseCode = "0";
                    return responseGetFeeCounter;
                }



            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failure reply: code "0" with the exception message; nothing mapped before the
                // failure is returned.
                responseGetFeeCounter.responseCode = "0";
                responseGetFeeCounter.responseMessage = ex.Message;
                return responseGetFeeCounter;
            }
        }

        /// <summary>
        /// Lists birthdays from fee.Sp_BirthdayAPI for a branch, as student rows for studentwise or
        /// staff rows for staffwise, both in the BirthdayList shape. Unlike GetFeeCounterReport,
        /// the date bounds are passed as the caller's text without parsing or reformatting.
        /// </summary>
        public ResponseFeeCounterReportBO BirthdayAPI(FeeCounterReportBO objFeeCounterReportBO)
        {
            

            ResponseFeeCounterReportBO responseGetFeeCounter = new ResponseFeeCounterReportBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable Setting = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objcommandExec = new CommandExecutor(Setting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                string[] strArray_StoreProc = new string[] { "Fee Counter Report" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objFeeCounterReportBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objFeeCounterReportBO.BranchId, ParameterDirection.Input);
                // If either bound is the empty string, both are sent as empty strings, so a
                // half-filled range is dropped entirely. The comparison is with "" only: a null
                // FromDate or ToDate does not match and is handed to spParam.Add as null in the
                // else branch.
                if (objFeeCounterReportBO.FromDate == "" || objFeeCounterReportBO.ToDate == "")
                {
                    spParam.Add("@FromDate", DbType.String, "", ParameterDirection.Input);
                    spParam.Add("@ToDate", DbType.String, "", ParameterDirection.Input);
                }
                else
                {
                    // Dates go to the procedure exactly as received, so the caller's format is
                    // what the procedure gets.
                    spParam.Add("@FromDate", DbType.String, objFeeCounterReportBO.FromDate, ParameterDirection.Input);
                    spParam.Add("@ToDate", DbType.String, objFeeCounterReportBO.ToDate, ParameterDirection.Input);
                }
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objcommandExec.ExecuteDataSet(CommandType.StoredProcedure, "fee.Sp_BirthdayAPI", ds, strArray_StoreProc, spParam);

                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                List<BirthdayList> birthdayList = new List<BirthdayList>();
                if (ds != null)
                {
                    // studentwise: maps student identity, class, section, parent names, the image
                    // and frame image paths and both mobile numbers; staff fields stay at their
                    // defaults.
                    if (ds != null && objFeeCounterReportBO.Action.ToLower() == "studentwise")
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            birthdayList.Add(new BirthdayList
                            {
                                DOB = Convert.ToString(dr["DOB"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                Frameimage = Convert.ToString(dr["Frameimage"])

                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "staffwise")
                    {
                        // staffwise: maps staff identity, designation and category instead;
                        // student fields such as RollNo and ClassId stay at their defaults.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            birthdayList.Add(new BirthdayList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                DesignationId = Convert.ToInt32(dr["DesignationId"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                Frameimage = Convert.ToString(dr["Frameimage"])
                            });
                        }
                    }
                    // Only BirthdayList is set on the container.
                    List<FeeCounterReportBO> lstFeeCounterReportBO = new List<FeeCounterReportBO>();
                    lstFeeCounterReportBO.Add(new FeeCounterReportBO
                    {
                        BirthdayList = birthdayList,


                    });
                    responseGetFeeCounter.responseCode = responseCode;
                    responseGetFeeCounter.responseMessage = responseMessage;
                    responseGetFeeCounter.RecordCount = ds.Tables[0].Rows.Count;
                    responseGetFeeCounter.responseObject = lstFeeCounterReportBO;

                    return responseGetFeeCounter;
                }
                else
                {
                    responseGetFeeCounter.responseMessage = "Record not exist in database";
                    responseGetFeeCounter.RecordCount = 0;
                    responseGetFeeCounter.responseCode = "0";
                    return responseGetFeeCounter;
                }



            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failure reply: code "0" with the exception message.
                responseGetFeeCounter.responseCode = "0";
                responseGetFeeCounter.responseMessage = ex.Message;
                return responseGetFeeCounter;
            }
        }

        /// <summary>
        /// Lists concessions from [Fee].[ConcessionReport]. pageload sends class and section with
        /// no student and maps per-student concession rows; monthwise sends one student with no
        /// class or section and also maps the month name from the Months column.
        /// </summary>
        public ResponseFeeCounterReportBO ConcessionReport(FeeCounterReportBO objFeeCounterReportBO)
        {


            ResponseFeeCounterReportBO responseGetFeeCounter = new ResponseFeeCounterReportBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable Setting = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objcommandExec = new CommandExecutor(Setting["ConnectionString"].ToString(), true);
                ds = new DataSet();
                string[] strArray_StoreProc = new string[] { "Fee Counter Report" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@Action", DbType.String, objFeeCounterReportBO.Action, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objFeeCounterReportBO.BranchId, ParameterDirection.Input);
                // The filter parameters depend on Action: pageload sends ClassId and SectionId
                // with StudentId as DBNull, and monthwise sends StudentId with class and section
                // as DBNull. Any other action sends none of the three, and its rows are not mapped
                // below.
                if (objFeeCounterReportBO.Action.ToLower() == "pageload")
                {
                    spParam.Add("@ClassId", DbType.Int32, objFeeCounterReportBO.ClassId, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, objFeeCounterReportBO.SectionId, ParameterDirection.Input);
                    spParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objFeeCounterReportBO.Action.ToLower() == "monthwise")
                {
                    spParam.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParam.Add("@StudentId", DbType.Int32, objFeeCounterReportBO.StudentId, ParameterDirection.Input);
                }
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objcommandExec.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[ConcessionReport]", ds, strArray_StoreProc, spParam);

                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                List<CounterDetails> concessionreport = new List<CounterDetails>();
                if (ds != null)
                {
                    // pageload: ConcessionAmt is read with Convert.ToInt64 into ConcessionAmount,
                    // so amounts beyond int range still fit.
                    if (ds != null && objFeeCounterReportBO.Action.ToLower() == "pageload")
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            concessionreport.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                ConcessionAmount = Convert.ToInt64(dr["ConcessionAmt"])
                            });
                        }
                    }
                    else if (ds != null && objFeeCounterReportBO.Action.ToLower() == "monthwise")
                    {
                        // monthwise: same fields as pageload plus MonthName taken from the Months
                        // column and kept as text.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            concessionreport.Add(new CounterDetails
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                MonthName = Convert.ToString(dr["Months"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                ConcessionAmount = Convert.ToInt64(dr["ConcessionAmt"])
                            });
                        }
                    }
                    // Only ConcessionReport is set on the container.
                    List<FeeCounterReportBO> lstFeeCounterReportBO = new List<FeeCounterReportBO>();
                    lstFeeCounterReportBO.Add(new FeeCounterReportBO
                    {
                        ConcessionReport = concessionreport,

                    });
                    responseGetFeeCounter.responseCode = responseCode;
                    responseGetFeeCounter.responseMessage = responseMessage;
                    // RecordCount is the Tables[0] row count whether or not Action matched a
                    // branch.
                    responseGetFeeCounter.RecordCount = ds.Tables[0].Rows.Count;
                    responseGetFeeCounter.responseObject = lstFeeCounterReportBO;

                    return responseGetFeeCounter;
                }
                else
                {
                    responseGetFeeCounter.responseMessage = "Record not exist in database";
                    responseGetFeeCounter.RecordCount = 0;
                    responseGetFeeCounter.responseCode = "0";
                    return responseGetFeeCounter;
                }



            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failure reply: code "0" with the exception message, as in the other methods.
                responseGetFeeCounter.responseCode = "0";
                responseGetFeeCounter.responseMessage = ex.Message;
                return responseGetFeeCounter;
            }
        }
    }
}
