/*
 * Wraps a set of fee-balance, fee-statement and receipt queries as methods on one shared
 * FeeBalance object, each running a single SQL Server stored procedure. Every method follows the
 * same path: it reads the connection string from the web application's "Setting" table, builds an
 * SpParameters list from the incoming FeeBalanceBO with @Rmessage and @Rcode as outputs, fills a
 * DataSet through CommandExecutor, and copies those outputs plus the first table's row count into
 * the response. Most methods return rows as JSON text, while a few map rows into typed lists. Each
 * successful call also replaces one or more of the list properties on the shared instance, and any
 * exception comes back as responseCode "0".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Carries no per-call state except the list properties declared below. Callers normally reach
    /// it through _getInstance, although the implicit public constructor still lets code create
    /// separate instances that do not share those properties.
    /// </summary>
    public class FeeBalance
    {
        /// <summary>
        /// Stays null until _getInstance is first read, then keeps that one object for the life of
        /// the AppDomain, since nothing in this class resets it.
        /// </summary>
        private static FeeBalance objectFeeBalance = null;
        /// <summary>
        /// Creates the object on the first read and returns that same object on every later read.
        /// All callers therefore share the list properties below, which hold whatever the most
        /// recent call assigned.
        /// </summary>
        public static FeeBalance _getInstance
        {
            get
            {
                if (objectFeeBalance == null)
                {
                    objectFeeBalance = new FeeBalance();
                }
                return objectFeeBalance;
            }
        }
        #region FeeBalance
        /// <summary>
        /// Only GetFeeBalance2 and GetFeeBalanceSOLROTIAForhosteller fill this list with typed
        /// rows. The other fee-balance methods set it to a new empty list, so after one of them
        /// runs it reads as empty even if an earlier call had filled it. The receipt methods leave
        /// it untouched.
        /// </summary>
        public List<FeeBalanceList> objFeeBalanceList { get; set; }
        /// <summary>
        /// Passes branch, school, class, status, section, the month-order range, action and amount
        /// as inputs, and returns the first result table as one JSON string inside a single
        /// FeeBalanceBO. A three-row table yields RecordCount 3 and a dtasstring holding a JSON
        /// array of three row objects. An empty table yields RecordCount 0 and leaves dtasstring as
        /// the empty string.
        /// </summary>
        public ResponseFeeBalanceBO GetFeeBalance(FeeBalanceBO objFeeBalanceBO)
        {
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            // This stays empty unless the first table has rows, so callers get an empty string
            // rather than "[]" when there is no data.
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                // This line needs HttpContext.Current, so it only works on a thread that is
                // serving a web request. Outside one, or when Application holds no "Setting"
                // entry, a NullReferenceException is raised inside the try and the call returns
                // code "0". The casts expect the entry to be a Hashtable and its
                // "ConnectionString" value to be a string.
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                // A new executor is built on every call from the connection string just read;
                // nothing is kept between calls.
                objProcedureExecute = new CommandExecutor(constr, true);
                // These names are handed to ExecuteDataSet in result-set order. The code below
                // reads tables by index, not by name, so what matters is how many result sets the
                // procedure returns and in what order.
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@Status", DbType.Int32, objFeeBalanceBO.Status, ParameterDirection.Input);
                objSpParameters.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@Amount", DbType.Int32, objFeeBalanceBO.Amount, ParameterDirection.Input);
                // @Rmessage and @Rcode are output parameters. Their starting values are
                // overwritten by the procedure, and they are read back only after ExecuteDataSet
                // returns.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Output parameter values are not available until this call completes, which is
                // why they are read on the lines after it.
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalance", ds, dataSetTables, objSpParameters);
                // Replaces the shared list with an empty one; this method never maps rows into it.
                objFeeBalanceList = new List<FeeBalanceList>();
                // Convert.ToString turns a null or DBNull output into an empty string and a number
                // such as 1 into "1". A procedure that leaves @Rcode unset therefore gives
                // responseCode "" rather than null.
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // If ds holds no table at this point, indexing Tables[0] throws and the catch
                    // block reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft serializes a DataTable as an array with one object per row,
                        // keyed by column name. For example, two rows with columns StudentName and
                        // BalanceAmt become [{"StudentName":...,"BalanceAmt":...},{...}].
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    // On success the response wraps a single FeeBalanceBO whose dtasstring carries
                    // the whole table. Callers read the first element of responseObject rather
                    // than iterating over one element per row.
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    // RecordCount is the first table's row count whether or not JSON was produced,
                    // so it is 0 exactly when dtasstring is empty.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Failure is signalled by responseCode "0" and the exception text. responseObject
                // is not assigned here, so it keeps whatever value the ResponseFeeBalanceBO
                // constructor gives it.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            // Exceptions raised inside the try never reach the caller, because the catch takes
            // Exception. The caller has to inspect responseCode to tell success from failure.
            return objResponse;
        }
        //========================================================================================================
        public ResponseFeeBalanceBO GetFeeBalance2(FeeBalanceBO objFeeBalanceBO)
        {
            // Takes the GetFeeBalance inputs without @Status, @Action and @Amount. Instead of
            // returning JSON, it maps each row of the first table into a typed FeeBalanceList.
            // That list is both stored in objFeeBalanceList and returned in the feeBalanceList of
            // a single FeeBalanceBO.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalance2", ds, dataSetTables, objSpParameters);
                // The list is assigned to the property before it is filled, so rows added below
                // show up in objFeeBalanceList too. If mapping throws partway through, the
                // property keeps the rows added up to that point, while the response reports code
                // "0".
                List<FeeBalanceList> feeBalanceRows = new List<FeeBalanceList>();
                objFeeBalanceList = feeBalanceRows;
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // With an empty table the loop is skipped, and the caller gets an empty
                    // feeBalanceList with RecordCount 0.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // BranchId, StudentId and BalanceAmt become null when the column is
                            // DBNull. Every other column goes through Convert.ToString, which
                            // gives "" for DBNull. A column missing from the result throws
                            // ArgumentException and fails the whole call. If BalanceAmt arrives as
                            // a decimal, Convert.ToInt32 rounds to the nearest whole number with
                            // halves going to even, so 1250.5 becomes 1250 and 1251.5 becomes
                            // 1252.
                            feeBalanceRows.Add(new FeeBalanceList()
                            {
                                BranchId = dr["BranchId"] == DBNull.Value || dr["BranchId"] == null ? default(int?) : Convert.ToInt32(dr["BranchId"]),
                                StudentId = dr["StudentId"] == DBNull.Value || dr["StudentId"] == null ? default(int?) : Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ClassMasterName = Convert.ToString(dr["ClassMasterName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                BranchCode = Convert.ToString(dr["BranchCode"]),
                                BalanceMonths = Convert.ToString(dr["BalanceMonths"]),
                                BalanceAmt = dr["BalanceAmt"] == DBNull.Value || dr["BalanceAmt"] == null ? default(int?) : Convert.ToInt32(dr["BalanceAmt"]),

                            });
                        }
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { feeBalanceList = feeBalanceRows });
                    objResponse.responseCode = responseCode;
                    // Because every row of the first table is mapped, RecordCount here equals the
                    // number of entries in feeBalanceList.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // responseObject stays unassigned on failure, so a caller reading feeBalanceList
                // should first check that responseCode is not "0".
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public ResponseFeeBalanceBO GetFeeBalanceDetails(FeeBalanceBO objFeeBalanceBO)
        {
            // Takes the GetFeeBalance2 inputs plus @Action, runs the details procedure, and
            // returns the first table as JSON in dtasstring, in the same shape as GetFeeBalance.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Only the first result table is read; any further tables the procedure returns
                // are ignored.
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalanceDetails", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public ResponseFeeBalanceBO FeeBalanceJalriTor(FeeBalanceBO objFeeBalanceBO)
        {
            // Sends BranchIds as a string, the school id, MonthFrom as a string, an action, and a
            // class/section table. It returns three result tables as three JSON strings in
            // dtasstring, dtasstring1 and dtasstring2 of a single FeeBalanceBO.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            // Each of the three strings stays empty when its table has no rows, so any of them can
            // be empty independently of the others.
            string dt1 = string.Empty;
            string dt2 = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                // Tables[1] and Tables[2] are read below. The procedure must therefore return at
                // least three result sets, or the indexing throws and the call returns code "0".
                string[] dataSetTables = { "FeeBalance", "StudentList", "ClassList" };
                // The rows of this table become the table-valued @ClassIdList parameter. Columns
                // added without a type are string columns. They are matched to the SQL table type
                // by position, so the order ClassId, SectionId, Row must be kept.
                DataTable dtUpgradeStudents = new DataTable();
                dtUpgradeStudents.Columns.Add("ClassId");
                dtUpgradeStudents.Columns.Add("SectionId");
                dtUpgradeStudents.Columns.Add("Row");
                // A null ClassIdList throws here, inside the try, so the call returns code "0". An
                // empty list sends a table with no rows. Each entry adds exactly one row, so two
                // entries give two rows.
                foreach (var obj in objFeeBalanceBO.ClassIdList)
                {
                    dtUpgradeStudents.Rows.Add(obj.ClassId, obj.SectionId, obj.Row);
                }
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Unlike the other methods, @BranchId is sent as text taken from BranchIds, and
                // @MonthOrderFrom below is sent as text taken from MonthFrom rather than
                // MonthOrderFrom.
                objSpParameters.Add("@BranchId", DbType.String, objFeeBalanceBO.BranchIds, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured is needed because a DataTable can only travel
                // as a table-valued parameter, and DbType has no member for that.
                objSpParameters.AddSQL("@ClassIdList", SqlDbType.Structured, dtUpgradeStudents, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.String, objFeeBalanceBO.MonthFrom, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalanceJalriTor", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        dt1 = JsonConvert.SerializeObject(ds.Tables[1]);
                    }
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        dt2 = JsonConvert.SerializeObject(ds.Tables[2]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt, dtasstring1 = dt1, dtasstring2 = dt2 });
                    objResponse.responseCode = responseCode;
                    // RecordCount reflects only the first table. The row counts of the second and
                    // third tables are not reported, so callers must parse dtasstring1 and
                    // dtasstring2 to learn them.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // A failure while building the class table or while running the procedure ends
                // here alike, with code "0" and no responseObject assigned.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public ResponseFeeBalanceBO GetFeeBalanceSOLROTIA(FeeBalanceBO objFeeBalanceBO)
        {
            // Adds @FeeGroupId and the @FromAdmission/@ToAdmission pair to the usual branch,
            // school, class, section and month-order inputs. It returns the first table as JSON in
            // dtasstring, like GetFeeBalance.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@FeeGroupId", DbType.Int32, objFeeBalanceBO.FeeGroupId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@FromAdmission", DbType.Int32, objFeeBalanceBO.FromAdmission, ParameterDirection.Input);
                objSpParameters.Add("@ToAdmission", DbType.Int32, objFeeBalanceBO.ToAdmission, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalanceSOLROTIA", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        public ResponseClass<FeeBalanceList> GetFeeBalanceSOLROTIAForhosteller(FeeBalanceBO objFeeBalanceBO)
        {
            ResponseClass<FeeBalanceList> objResponse = new ResponseClass<FeeBalanceList>();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objFeeBalanceBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The name is passed in bracketed schema.name form; SQL Server resolves it the
                // same way as the unbracketed names used elsewhere.
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[FeeBalanceSOLROTIAForHostelStudent]", ds, dataSetTables, objSpParameters);
                List<FeeBalanceList> hostelRows = new List<FeeBalanceList>();
                // As in GetFeeBalance2, the property and the response share the one list object
                // that is filled below.
                objFeeBalanceList = hostelRows;
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach(DataRow dr in ds.Tables[0].Rows)
                        {
                            // The column names differ from GetFeeBalance2: Name, Class and Section
                            // feed StudentName, ClassMasterName and SectionName, and HostelNo is
                            // read as well. StudentId must be non-null, because Convert.ToInt32
                            // throws InvalidCastException on DBNull and fails the call. A DBNull
                            // BalanceAmt becomes 0, not null.
                            hostelRows.Add(new FeeBalanceList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["Name"]),
                                HostelNo = Convert.ToString(dr["HostelNo"]),
                                ClassMasterName = Convert.ToString(dr["Class"]),
                                SectionName = Convert.ToString(dr["Section"]),
                                BalanceAmt = Convert.ToInt32(dr["BalanceAmt"] == DBNull.Value ? 0 : dr["BalanceAmt"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"])
                            });
                        }
                    }
                    objResponse.responseCode = responseCode;
                    // Every row of the first table is mapped, so recordCount equals the length of
                    // hostelRows.
                    objResponse.recordCount = ds.Tables[0].Rows.Count;
                    // responseObject is the mapped list itself, the same object held by
                    // objFeeBalanceList, so changing one changes the other.
                    objResponse.responseObject = hostelRows;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.recordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public ResponseFeeBalanceBO GetStudentFeeStatement(FeeBalanceBO objFeeBalanceBO)
        {
            // Sends @StudentId, branch, school and @MonthOrderTo, and returns three result sets as
            // JSON. The first goes to dtasstring, the second to dtasstring1 and the third to
            // dtasstring2.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            string dt1 = string.Empty;
            string dt2 = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                // The order of these names matches the order in which the result sets are
                // serialized below. If the procedure returns fewer than three tables, Tables[2]
                // throws and the call returns code "0".
                string[] dataSetTables = { "Header", "StudentFeeStatement", "Receipt" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objFeeBalanceBO.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetStudentFeeStatement", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        dt1 = JsonConvert.SerializeObject(ds.Tables[1]);
                    }
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        dt2 = JsonConvert.SerializeObject(ds.Tables[2]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt, dtasstring1 = dt1, dtasstring2 = dt2 });
                    objResponse.responseCode = responseCode;
                    // RecordCount counts the rows of the first table only, not the statement or
                    // receipt rows in the second and third tables.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public ResponseFeeBalanceBO GetStudentFeeStatementMulti(FeeBalanceBO objFeeBalanceBO)
        {
            // Uses the same three-table shape as GetStudentFeeStatement, but picks students with
            // the @FromAdm/@ToAdm pair and an @Action value instead of a single @StudentId.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            string dt1 = string.Empty;
            string dt2 = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "Header", "StudentFeeStatement", "Receipt" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is added first here. For a stored-procedure call with named parameters,
                // the order of Add calls does not change which value each parameter receives.
                objSpParameters.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@FromAdm ", DbType.Int32, objFeeBalanceBO.FromAdm, ParameterDirection.Input);
                objSpParameters.Add("@ToAdm", DbType.Int32, objFeeBalanceBO.ToAdm, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetStudentFeeStatementMulti8july2024", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        dt1 = JsonConvert.SerializeObject(ds.Tables[1]);
                    }
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        dt2 = JsonConvert.SerializeObject(ds.Tables[2]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt, dtasstring1 = dt1, dtasstring2 = dt2 });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public List<ReceiptCounts> objReceiptCounts { get; set; }
        public ResponseFeeBalanceBO GetFeeReceiptCounts(FeeBalanceBO objFeeBalanceBO)
        {
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "ReceiptCounts" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetFeeReceiptCounts", ds, dataSetTables, objSpParameters);
                // The list is attached to objReceiptCounts before it is filled, so a row that
                // fails to convert leaves the earlier rows in the property.
                List<ReceiptCounts> receiptCountRows = new List<ReceiptCounts>();
                objReceiptCounts = receiptCountRows;
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // All six counters are read with Convert.ToInt32, so each column must
                            // be present and non-null. A DBNull in any of them throws
                            // InvalidCastException, and the whole call returns code "0".
                            receiptCountRows.Add(new ReceiptCounts()
                            {
                                TotalCount = Convert.ToInt32(dr["TotalCount"]),
                                SameDateReceipts = Convert.ToInt32(dr["SameDateReceipts"]),
                                AdvanceDateReceipt = Convert.ToInt32(dr["AdvanceDateReceipt"]),
                                CanceledReceipt = Convert.ToInt32(dr["CanceledReceipt"]),
                                BackDateReceipt = Convert.ToInt32(dr["BackDateReceipt"]),
                                UpdatedReceipt = Convert.ToInt32(dr["UpdatedReceipt"])
                            });
                        }
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    // The counts come back in the ReceiptCounts property of one FeeBalanceBO,
                    // while RecordCount below gives how many count rows the procedure returned.
                    FeeList.Add(new FeeBalanceBO { ReceiptCounts = receiptCountRows });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Holds the per-receipt rows from the latest GetFeeReceiptCountsDetails or
        /// GetStudentReceiptList call. Both methods replace this list and
        /// objTotalReceiptCountsDetails on every run.
        /// </summary>
        public List<ReceiptCountsDetails> objReceiptCountsDetails { get; set; }
        public List<TotalReceiptCountsDetails> objTotalReceiptCountsDetails { get; set; }
        public ResponseFeeBalanceBO GetFeeReceiptCountsDetails(FeeBalanceBO objFeeBalanceBO)
        {
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "ReceiptCountsDetails", "Total" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetFeeReceiptCountsDetailsWithBranch", ds, dataSetTables, objSpParameters);

                // Both lists are attached to the properties before filling, so after a failed row
                // they still hold the rows added up to that point.
                List<ReceiptCountsDetails> receiptRows = new List<ReceiptCountsDetails>();
                List<TotalReceiptCountsDetails> totalRows = new List<TotalReceiptCountsDetails>();
                objReceiptCountsDetails = receiptRows;
                objTotalReceiptCountsDetails = totalRows;
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // StudentId and BranchId must be non-null, because Convert.ToInt32
                            // throws on DBNull. Paid, ReceiptNo and the other fields are kept as
                            // text, so amounts pass through without any numeric parsing.
                            receiptRows.Add(new ReceiptCountsDetails()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                Paid = Convert.ToString(dr["Paid"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                ReceiptNo = Convert.ToString(dr["ReceiptNo"]),
                                paidStatus = Convert.ToString(dr["paidStatus"])
                            });
                        }
                    }
                    // The second table is read even when the first is empty, so it must exist or
                    // the indexing throws. Only its Paid column is mapped: one total row with an
                    // integer Paid of 4500 yields one TotalReceiptCountsDetails whose Paid is
                    // "4500".
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            totalRows.Add(new TotalReceiptCountsDetails()
                            {
                                Paid = Convert.ToString(dr["Paid"])
                            });
                        }
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { ReceiptCountsDetails = receiptRows, TotalReceiptCountsDetails = totalRows });
                    objResponse.responseCode = responseCode;
                    // RecordCount counts detail rows only. The totals table never affects it, even
                    // when it has rows.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        public ResponseFeeBalanceBO GetStudentReceiptList(FeeBalanceBO objFeeBalanceBO)
        {
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "ReceiptCountsDetails", "Total" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@StudentId", DbType.Int32, objFeeBalanceBO.StudentId, ParameterDirection.Input);
                // A non-empty FromDate must match dd-MM-yyyy exactly. ParseExact rejects any other
                // shape with a FormatException, which the catch turns into code "0". The invariant
                // culture keeps the parse independent of the server's regional settings.
                if (!string.IsNullOrEmpty(objFeeBalanceBO.FromDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objFeeBalanceBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The parsed date is re-formatted as yyyy-MM-dd and sent as a string, so the
                    // procedure receives text rather than a date type.
                    objSpParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // A null or empty FromDate sends DBNull, which reaches the procedure as SQL
                    // NULL.
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objFeeBalanceBO.ToDate))
                {
                    DateTime toDate = DateTime.ParseExact(objFeeBalanceBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objSpParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // ToDate follows the same rule on its own, so either end can be NULL while the
                    // other is set.
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetStudentReceiptList", ds, dataSetTables, objSpParameters);

                List<ReceiptCountsDetails> receiptRows = new List<ReceiptCountsDetails>();
                List<TotalReceiptCountsDetails> totalRows = new List<TotalReceiptCountsDetails>();
                objReceiptCountsDetails = receiptRows;
                objTotalReceiptCountsDetails = totalRows;
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Uses the same mapping as GetFeeReceiptCountsDetails with PaidDate
                            // added as text. The result set must include a PaidDate column, or the
                            // lookup throws ArgumentException and fails the call.
                            receiptRows.Add(new ReceiptCountsDetails()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                                Paid = Convert.ToString(dr["Paid"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                ReceiptNo = Convert.ToString(dr["ReceiptNo"]),
                                paidStatus = Convert.ToString(dr["paidStatus"]),
                                PaidDate = Convert.ToString(dr["PaidDate"])
                            });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            totalRows.Add(new TotalReceiptCountsDetails()
                            {
                                Paid = Convert.ToString(dr["Paid"])
                            });
                        }
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { ReceiptCountsDetails = receiptRows, TotalReceiptCountsDetails = totalRows });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        //=======================================================================================================
        public ResponseFeeBalanceBO getStudentRecordForBus(FeeBalanceBO objFeeBalanceBO)
        {
            // Sends class, section, fee group and the @FromAdmission/@ToAdmission pair with no
            // month range, and returns the first table as JSON in dtasstring.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "StudentRecord" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                objSpParameters.Add("@FeeGroupId", DbType.Int32, objFeeBalanceBO.FeeGroupId, ParameterDirection.Input);
                objSpParameters.Add("@FromAdmission", DbType.Int32, objFeeBalanceBO.FromAdmission, ParameterDirection.Input);
                objSpParameters.Add("@ToAdmission", DbType.Int32, objFeeBalanceBO.ToAdmission, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.getStudentRecordForBus", ds, dataSetTables, objSpParameters);
                // Although this query returns student records, it still resets the shared
                // objFeeBalanceList to an empty list.
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        public ResponseFeeBalanceBO GetFeeBalanceClassWise(FeeBalanceBO objFeeBalanceBO)
        {
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                objSpParameters.Add("@Status", DbType.Int32, objFeeBalanceBO.Status, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objFeeBalanceBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@Amount", DbType.Int32, objFeeBalanceBO.Amount, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalanceClassWise11July2024", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public ResponseFeeBalanceBO GetFeeBalanceFamilyWise(FeeBalanceBO objFeeBalanceBO)
        {
            // Takes exactly the GetFeeBalance inputs in the same order and returns the first table
            // as JSON in the same shape; only the procedure differs.
            ResponseFeeBalanceBO objResponse = new ResponseFeeBalanceBO();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objFeeBalanceBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objFeeBalanceBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@Status", DbType.Int32, objFeeBalanceBO.Status, ParameterDirection.Input);
                objSpParameters.Add("@SecId", DbType.Int32, objFeeBalanceBO.SecId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objFeeBalanceBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@Amount", DbType.Int32, objFeeBalanceBO.Amount, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeBalanceFamilyWise", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<FeeBalanceBO> FeeList = new List<FeeBalanceBO>();
                    FeeList.Add(new FeeBalanceBO { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        //========================================================================================================
        public ResponseClass<FeeBalanceList> GetHostelWisePending(FeeBalanceBO objFeeBalanceBO)
        {
            // Returns JSON like the single-table methods, but inside a
            // ResponseClass<FeeBalanceList>. responseObject holds one FeeBalanceList whose
            // dtasstring is the whole first table, not one entry per row. The inputs are the
            // branch and the month-order range.
            ResponseClass<FeeBalanceList> objResponse = new ResponseClass<FeeBalanceList>();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderFrom", DbType.Int32, objFeeBalanceBO.MonthOrderFrom, ParameterDirection.Input);
                objSpParameters.Add("@MonthOrderTo", DbType.Int32, objFeeBalanceBO.MonthOrderTo, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[GetHostelWisePending]", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    // On success the wrapper list has exactly one element even when the table is
                    // empty. recordCount, not the list length, tells the caller how many rows came
                    // back: a 12-row table gives a list of one and a recordCount of 12.
                    List<FeeBalanceList> FeeList = new List<FeeBalanceList>();
                    FeeList.Add(new FeeBalanceList { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    objResponse.recordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.recordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        public ResponseClass<FeeBalanceList> GetSiblinglistWithConcession(FeeBalanceBO objFeeBalanceBO)
        {
            ResponseClass<FeeBalanceList> objResponse = new ResponseClass<FeeBalanceList>();
            string dt = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string constr = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dtfinYear = new DataTable();
                CommandExecutor objProcedureExecute = null;
                objProcedureExecute = new CommandExecutor(constr, true);
                string[] dataSetTables = { "FeeBalance" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objFeeBalanceBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objProcedureExecute.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[GetSiblinglistWithConcession]", ds, dataSetTables, objSpParameters);
                objFeeBalanceList = new List<FeeBalanceList>();
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        dt = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<FeeBalanceList> FeeList = new List<FeeBalanceList>();
                    // Here dtasstring is a property of FeeBalanceList itself, unlike the methods
                    // that put JSON into a FeeBalanceBO.
                    FeeList.Add(new FeeBalanceList { dtasstring = dt });
                    objResponse.responseCode = responseCode;
                    objResponse.recordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = FeeList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.recordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion
    }
}
