/*
 * Runs student-fee stored procedures on SQL Server and turns their result sets into a
 * ResponseStudentFeeBO holding one StudentFeeBO. Each public method builds a CommandExecutor from
 * the connection string in the application's "Setting" table and adds its input parameters. It
 * then runs a procedure that fills a DataSet, which is read by table position, and maps each
 * table's rows into typed lists. The output parameters @Rcode and @Rmessage are copied into the
 * response, and RecordCount is the sum of the rows in the tables that were mapped. An exception
 * inside a method's try block, including a missing column or an unguarded DBNull in an integer
 * field, becomes responseCode "0" with the exception message. A shared, lazily created instance is
 * exposed, and AddUpdateGetStudentFee stores its latest lists in that instance's properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using Newtonsoft.Json;
using BusinessLayer.GALMEVIO.BO;
namespace BusinessLayer.GALMEVIO.API
{
    public partial class StudentFee
    {
        /// <summary>
        /// Backing field for _getInstance. It is null until the getter is first read, then holds
        /// the one instance that every later read returns.
        /// </summary>
        private static StudentFee objectStudentFee = null;
        /// <summary>
        /// Creates the object on the first read only. Every caller that goes through this property
        /// shares the same object, and so sees the lists that AddUpdateGetStudentFee last stored on
        /// it.
        /// </summary>
        public static StudentFee _getInstance
        {
            get
            {
                if (objectStudentFee == null)
                {
                    objectStudentFee = new StudentFee();
                }
                return objectStudentFee;
            }
        }

        /// <summary>
        /// Replaced with a fresh list on each AddUpdateGetStudentFee call, then filled from that
        /// call's first result set. The other methods leave it alone.
        /// </summary>
        public List<StudentFeeList> objStudentFeeList { get; set; }
        /// <summary>
        /// Set together with objStudentFeeList from the second result set, so it holds the payable
        /// totals of the latest AddUpdateGetStudentFee call.
        /// </summary>
        public List<PayableList> objPayableList { get; set; }

        /// <summary>
        /// Runs Fee.AddUpdateGetStudentFee and returns fee lines, payable totals and a JSON copy of
        /// the third result set, all inside a single StudentFeeBO in responseObject. The caller's
        /// Action decides which inputs are sent, and the two lists are also stored on this
        /// instance.
        /// </summary>
        public ResponseStudentFeeBO AddUpdateGetStudentFee(StudentFeeBO objStudentFeeBO)
        {
            // Stays empty when the third result set has no rows, so callers get an empty string
            // rather than an empty JSON array.
            string dtasstring = string.Empty;
            ResponseStudentFeeBO objresft = new ResponseStudentFeeBO();
            try {
                DataSet ds = new DataSet();
                Hashtable settings = new Hashtable();
                // Reads the connection string from the Hashtable stored under "Setting" in
                // application state, so this needs HttpContext.Current. Outside a request, the
                // null reference is caught and reported with code "0".
                CommandExecutor objExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names given to the result sets in the order the procedure returns them; the code
                // below still reads the tables by index 0, 1 and 2.
                string[] dataTables = { "StudentFee", "PayableFee", "MOnthWiseConcession" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // Only the action "get student fee", compared in lower case, sends the school,
                // branch, student and month-limit inputs. Any other action sends just @Action and
                // the two outputs. A null Action throws here and ends in the catch block.
                if (objStudentFeeBO.Action.ToLower() == "get student fee")
                {
                    objParam.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    objParam.Add("@MonthOrderTo", DbType.Int32, objStudentFeeBO.MonthOrderTo, ParameterDirection.Input);
                    // CreatedBy and IpAddress are sent as database NULL for this read action.
                    objParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Output parameters have to be registered before execution so their values can be
                // read back after ExecuteDataSet returns.
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Fills ds with the procedure's result sets. If this call throws, all mapping is
                // skipped and control goes straight to the catch block.
                objExec.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFee", ds, dataTables, objParam);

                // Creates new lists and points both the locals and this instance's properties at
                // them, so rows added below also appear in the properties.
                List<StudentFeeList> objStudentFeeList = this.objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = this.objPayableList = new List<PayableList>();

                // @Rcode is declared Int16 but passed on as text, so a returned 1 becomes "1". A
                // database NULL becomes an empty string through Convert.ToString.
                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                  
                    // Each row becomes one StudentFeeList. Convert.ToInt32 throws on DBNull, so a
                    // NULL in any integer column fails the whole call. If an amount arrives as a
                    // decimal, it is rounded to the nearest even integer, for example 12.5 becomes
                    // 12.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList()
                            {
                                AssignFeeId = Convert.ToInt32(row["AssignFeeId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                AdmissionStatus = Convert.ToString(row["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(row["FeeId"]),
                                MonthValue = Convert.ToInt32(row["MonthValue"]),
                                Months = Convert.ToString(row["Months"]),
                                FeeName = Convert.ToString(row["FeeName"]),
                                GrossPayable = Convert.ToInt32(row["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(row["FeeGroupId"]),
                                Cid = Convert.ToInt32(row["Cid"]),
                                Percentage = Convert.ToInt32(row["Percentage"]),
                                FixAmount = Convert.ToInt32(row["FixAmount"]),
                                Concession = Convert.ToInt32(row["Concession"]),
                                NetPayable = Convert.ToInt32(row["NetPayable"]),
                            });
                            
                        }
                    }
                    // The second result set gives the payable totals. If the procedure returned
                    // fewer than two tables, Tables[1] throws IndexOutOfRangeException and the
                    // catch block reports it.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objPayableList.Add(new PayableList()
                            {
                                GrossPayable = Convert.ToInt32(row["GrossPayable"]),
                                Concession = Convert.ToInt32(row["Concession"]),
                                NetPayable = Convert.ToInt32(row["NetPayable"]),
                                
                            });
                        }
                    }
                    // The third result set is not mapped to a type. Newtonsoft serializes the
                    // whole table to a JSON array with one object per row, keyed by column name,
                    // for the client to read.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                       dtasstring= JsonConvert.SerializeObject(ds.Tables[2]);
                    }
                    // On this path responseObject is a list of exactly one StudentFeeBO that
                    // bundles both lists and the JSON text.
                    List<StudentFeeBO> v = new List<StudentFeeBO>();
                    v.Add(new StudentFeeBO()
                    {
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList,
                        dtasstring = dtasstring
                    });
                    objresft.responseCode = responseCode;
                    // Counts mapped rows only: for example, 12 fee lines and 1 payable row give
                    // 13. The JSON table is not counted.
                    objresft.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objresft.responseObject = v;
                    objresft.responseMessage = responseMessage;
                }
                
            } catch(Exception ex) {
                // On failure the code is "0" and responseObject is not assigned here, so callers
                // must read responseMessage for the exception text.
                objresft.responseCode = "0";
                objresft.RecordCount = 0;
                objresft.responseMessage = ex.Message;
            }
            return objresft;
        }

        /// <summary>
        /// Follows the same flow as AddUpdateGetStudentFee but calls
        /// Fee.AddUpdateGetStudentFeeWithoutHead. It reads only two result sets and produces no
        /// JSON text.
        /// </summary>
        public ResponseStudentFeeBO AddUpdateGetStudentFeeWithoutHead(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objresft = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable settings = new Hashtable();
                CommandExecutor objExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Only two names are given; a third result set, if one comes back, is never read.
                string[] dataTables = { "StudentFee", "PayableFee" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // Same rule as the first method: only "get student fee", compared in lower case,
                // sends the identifying inputs, and a null Action is reported through the catch
                // block.
                if (objStudentFeeBO.Action.ToLower() == "get student fee")
                {
                    objParam.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    objParam.Add("@MonthOrderTo", DbType.Int32, objStudentFeeBO.MonthOrderTo, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objExec.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeeWithoutHead", ds, dataTables, objParam);

                // Plain locals: unlike AddUpdateGetStudentFee, this method does not update the
                // instance's list properties.
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {

                    // Uses the same column mapping as the first method's fee lines, with the same
                    // failure on DBNull and the same rounding of decimal values.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList()
                            {
                                AssignFeeId = Convert.ToInt32(row["AssignFeeId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                AdmissionStatus = Convert.ToString(row["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(row["FeeId"]),
                                MonthValue = Convert.ToInt32(row["MonthValue"]),
                                Months = Convert.ToString(row["Months"]),
                                FeeName = Convert.ToString(row["FeeName"]),
                                GrossPayable = Convert.ToInt32(row["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(row["FeeGroupId"]),
                                Cid = Convert.ToInt32(row["Cid"]),
                                Percentage = Convert.ToInt32(row["Percentage"]),
                                FixAmount = Convert.ToInt32(row["FixAmount"]),
                                Concession = Convert.ToInt32(row["Concession"]),
                                NetPayable = Convert.ToInt32(row["NetPayable"]),
                            });

                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objPayableList.Add(new PayableList()
                            {
                                GrossPayable = Convert.ToInt32(row["GrossPayable"]),
                                Concession = Convert.ToInt32(row["Concession"]),
                                NetPayable = Convert.ToInt32(row["NetPayable"]),

                            });
                        }
                    }
                    // dtasstring is not assigned here, so it keeps whatever default StudentFeeBO
                    // gives it.
                    List<StudentFeeBO> v = new List<StudentFeeBO>();
                    v.Add(new StudentFeeBO()
                    {
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList,
                        
                    });
                    objresft.responseCode = responseCode;
                    // For example, 8 fee lines and 1 total row give a RecordCount of 9.
                    objresft.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objresft.responseObject = v;
                    objresft.responseMessage = responseMessage;
                }

            }
            catch (Exception ex)
            {
                objresft.responseCode = "0";
                objresft.RecordCount = 0;
                objresft.responseMessage = ex.Message;
            }
            return objresft;
        }
        /// <summary>
        /// The methods here do not write these three properties; GetParticularStudentRecord fills
        /// locals of the same names instead.
        /// </summary>
        public List<ParticularStudentRecordList> objParticularStudentRecordList { get; set; }
        public List<ParticularStudentLedgerList> objParticularStudentLedgerList { get; set; }
        public List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList { get; set; }
        /// <summary>
        /// Calls Fee.AddUpdateGetStudentFee with action "get student record" and maps five result
        /// sets: student profile, payment ledger, fee months, fee lines and payable totals. All
        /// five lists are returned in one StudentFeeBO.
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentRecord(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objresft = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable settings = new Hashtable();
                CommandExecutor objExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] dataTables = { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList"};
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // Matched in lower case; with any other action only @Action and the outputs are
                // sent.
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    objParam.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    objParam.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    // For this lookup the month limit is fixed at 0 rather than taken from the
                    // request.
                    objParam.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Uses the same procedure name as AddUpdateGetStudentFee. This call differs only
                // in the @Action value, the fixed month limit and the five table names passed.
                objExec.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFee", ds, dataTables, objParam);

                // These locals hide the instance properties of the same names, so the results
                // never reach those properties.
                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                // An empty first result set is treated as no student. The other tables are then
                // ignored and the caller gets code "0" with "No Record Found !".
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Integer fields such as RouteId and SectionId go through
                            // Convert.ToInt32. A student with a NULL route or section therefore
                            // makes the call fail with the conversion message rather than return
                            // partial data.
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList()
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                AdmissionStatus = Convert.ToString(row["AdmissionStatus"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                RouteId = Convert.ToInt32(row["RouteId"]),
                                RouteName = Convert.ToString(row["RouteName"]),
                                Cid = Convert.ToInt32(row["Cid"]),
                                ConcessionName = Convert.ToString(row["ConcessionName"]),
                                FeeGroupId = Convert.ToInt32(row["FeeGroupId"]),
                                FeeGroup = Convert.ToString(row["FeeGroup"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                            });

                        }
                    }
                    // Ledger rows carry the receipt number, paid date and amounts. PaidDate is
                    // kept as text via Convert.ToString, so its format comes from the column
                    // value's ToString. The column Balalnce is looked up exactly as spelled.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList()
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                Receiptno= Convert.ToInt32(row["Receiptno"]),
                                PaidDate = Convert.ToString(row["PaidDate"]),
                                GrossPayable = Convert.ToInt32(row["GrossPayable"]),
                                Concession = Convert.ToInt32(row["Concession"]),
                                DirectDiscount = Convert.ToInt32(row["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(row["NetPayable"]),
                                Paid = Convert.ToInt32(row["Paid"]),
                                Balalnce = Convert.ToInt32(row["Balalnce"]),
                                FeeGroup = Convert.ToString(row["FeeGroup"]),
                            });
                        }
                    }
                    // For fee months, MonthOrder is kept as a string while MonthValue is converted
                    // to an integer.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[2].Rows)
                        {
                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList()
                            {
                                MonthValue = Convert.ToInt32(row["MonthValue"]),
                                Months = Convert.ToString(row["Months"]),
                                MonthOrder = Convert.ToString(row["MonthOrder"]),                                
                            });
                        }
                    }
                    // Maps the fourth result set exactly like the fee lines in
                    // AddUpdateGetStudentFee, so a NULL in any integer column fails the call.
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[3].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList()
                            {
                                AssignFeeId = Convert.ToInt32(row["AssignFeeId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                AdmissionStatus = Convert.ToString(row["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(row["FeeId"]),
                                MonthValue = Convert.ToInt32(row["MonthValue"]),
                                Months = Convert.ToString(row["Months"]),
                                FeeName = Convert.ToString(row["FeeName"]),
                                GrossPayable = Convert.ToInt32(row["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(row["FeeGroupId"]),
                                Cid = Convert.ToInt32(row["Cid"]),
                                Percentage = Convert.ToInt32(row["Percentage"]),
                                FixAmount = Convert.ToInt32(row["FixAmount"]),
                                Concession = Convert.ToInt32(row["Concession"]),
                                NetPayable = Convert.ToInt32(row["NetPayable"]),
                            });

                        }
                    }
                    // Unlike the other tables, every column here is checked for DBNull and
                    // replaced by "" or 0, so a totals row with missing values still maps. For
                    // example, a NULL Concession becomes 0.
                    if (ds.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[4].Rows)
                        {
                            objPayableList.Add(new PayableList()
                            {
                                FirstMonthName = Convert.ToString((row["FirstMonthName"] is DBNull ? "" : row["FirstMonthName"])),
                                FirstMonthOrder = Convert.ToInt32((row["FirstMonthOrder"] is DBNull ? 0 : row["FirstMonthOrder"])),
                                GrossPayable = Convert.ToInt32((row["GrossPayable"] is DBNull ? 0 : row["GrossPayable"])),
                                Concession = Convert.ToInt32((row["Concession"] is DBNull ? 0 : row["Concession"])),
                                NetPayable = Convert.ToInt32((row["NetPayable"] is DBNull ? 0 : row["NetPayable"])),                               
                            });
                        }
                    }

                    List<StudentFeeBO> v = new List<StudentFeeBO>();
                    v.Add(new StudentFeeBO()
                    {
                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList

                    });
                    objresft.responseCode = responseCode;
                    // Sums the rows of all five tables. For example, 1 record, 3 ledger rows, 12
                    // months, 12 fee lines and 1 total give 29.
                    objresft.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count + ds.Tables[3].Rows.Count + ds.Tables[4].Rows.Count;
                    objresft.responseObject = v;
                    objresft.responseMessage = responseMessage;
                }
                else {
                    objresft.responseCode = "0";
                    objresft.RecordCount = 0;
                    objresft.responseMessage = "No Record Found !";
                }

            }
            catch (Exception ex)
            {
                // Exceptions end here with their text, including the index error raised when fewer
                // than five tables come back.
                objresft.responseCode = "0";
                objresft.RecordCount = 0;
                objresft.responseMessage = ex.Message;
            }
            return objresft;
        }


        public ResponseStudentFeeBO GetParticularStudentDetail(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objresft = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable settings = new Hashtable();
                CommandExecutor objExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Five names are passed, but only the first result set is read below.
                string[] dataTables = { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
               
                    objParam.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
               
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objExec.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetParticularStudentDetail", ds, dataTables, objParam);

               
                // The ledger type is used only as a carrier here; every field other than HouseName
                // and DirectDiscount stays at its default.
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                

                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));

                // An empty first table gives code "0" and "No Record Found !" instead of an empty
                // list.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                // DirectDiscount goes through Convert.ToInt32, so a NULL discount
                                // fails the call, while a NULL HouseName becomes an empty string.
                                objParticularStudentLedgerList.Add(new ParticularStudentLedgerList()
                                {
                                    HouseName = Convert.ToString(row["HouseName"]),
                                    DirectDiscount = Convert.ToInt32(row["DirectDiscount"]),
                                });
                            }
                        }
                    
                 
                    List<StudentFeeBO> v = new List<StudentFeeBO>();
                    v.Add(new StudentFeeBO()
                    {
                       
                        particularStudentLedgerList = objParticularStudentLedgerList
                        

                    });
                    objresft.responseCode = responseCode;
                    // Only the first table's rows are counted, matching the single list that is
                    // returned.
                    objresft.RecordCount = ds.Tables[0].Rows.Count;                   
                    objresft.responseObject = v;
                    objresft.responseMessage = responseMessage;
                }
                else
                {
                    objresft.responseCode = "0";
                    objresft.RecordCount = 0;
                    objresft.responseMessage = "No Record Found !";
                }

            }
            catch (Exception ex)
            {
                objresft.responseCode = "0";
                objresft.RecordCount = 0;
                objresft.responseMessage = ex.Message;
            }
            return objresft;
        }
    }
}
