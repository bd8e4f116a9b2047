/*
 * Wraps SQL Server stored procedures that record, list, update and cancel the move of a student
 * from one branch to another, and exposes them through one lazily created shared instance. Every
 * method follows the same path. It reads the connection string from the application-level
 * "Setting" hashtable, builds an SpParameters list from fields of the StudentMigrationBO it
 * receives, and adds the @Rcode and @Rmessage outputs. It then runs the procedure through
 * CommandExecutor and copies those two outputs into a new ResponseStudentMigrationBO. The read
 * methods also turn the first result table into a fresh list, set RecordCount and place the list
 * in responseObject. No call order is required, and each method reports any exception as
 * responseCode "0" with the exception text instead of throwing.
 */
using dal;
using BusinessLayer.VALRIVEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace BusinessLayer.VALRIVEX.API
{
    public class StudentMigration
    {    
        /// <summary>
        /// Backing field for the shared instance. It stays null until the first read of
        /// _getInstance and is assigned nowhere else in this class.
        /// </summary>
        static StudentMigration objStudentMigration;
        /// <summary>
        /// Returns the shared StudentMigration object, creating it on first access. Later reads
        /// return that same object because the field is never reset.
        /// </summary>
        public static StudentMigration _getInstance
        {
            get
            {
                // This null check makes creation lazy: the first read constructs the object, and
                // later reads skip this branch once the field is set.
                if (objStudentMigration == null)
                {
                    objStudentMigration = new StudentMigration();
                }
                return objStudentMigration;
            }
        }

        /// <summary>
        /// Inserts one migration request by sending the descriptive fields of the given business
        /// object to SaveStudentMigration as input parameters. It returns only the procedure's
        /// result code and message. No result set or other output is read back, so the caller
        /// learns nothing from this method beyond those two values.
        /// </summary>
        public ResponseStudentMigrationBO SaveStudentMigrationRecord(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                // The connection string is looked up in
                // HttpContext.Current.Application["Setting"], so this only works during an ASP.NET
                // request after that hashtable has been stored. With no current context or no
                // "Setting" entry, dereferencing null throws, and the catch below turns that into
                // code "0".
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@FromBranchID", DbType.Int32, objStudentMigrationBO.FromBranchID, ParameterDirection.Input);
                spParams.Add("@ToBranchID", DbType.Int32, objStudentMigrationBO.ToBranchID, ParameterDirection.Input);
                spParams.Add("@FromStudentMasterId", DbType.Int32, objStudentMigrationBO.FromStudentMasterId, ParameterDirection.Input);
                // ToStudentMasterId is sent as DbType.String, while FromStudentMasterId goes as
                // Int32, so the procedure receives the destination id as text.
                spParams.Add("@ToStudentMasterId", DbType.String, objStudentMigrationBO.ToStudentMasterId, ParameterDirection.Input);
                spParams.Add("@FromOnlineWebId", DbType.String, objStudentMigrationBO.FromOnlineWebId, ParameterDirection.Input);
                spParams.Add("@FromAdmissionNumber", DbType.String, objStudentMigrationBO.FromAdmissionNumber, ParameterDirection.Input);
                spParams.Add("@ToAdmissionNumber", DbType.String, objStudentMigrationBO.ToAdmissionNumber, ParameterDirection.Input);
                spParams.Add("@StudentName", DbType.String, objStudentMigrationBO.StudentName, ParameterDirection.Input);
                spParams.Add("@Class", DbType.String, objStudentMigrationBO.Class, ParameterDirection.Input);
                spParams.Add("@Section", DbType.String, objStudentMigrationBO.Section, ParameterDirection.Input);
                spParams.Add("@RollNo", DbType.String, objStudentMigrationBO.RollNo, ParameterDirection.Input);
                spParams.Add("@FatherName", DbType.String, objStudentMigrationBO.FatherName, ParameterDirection.Input);
                spParams.Add("@MotherName", DbType.String, objStudentMigrationBO.MotherName, ParameterDirection.Input);
                // MigrationFee travels as a string, so any numeric parsing or validation of the
                // fee happens in the procedure, not here.
                spParams.Add("@MigrationFee", DbType.String, objStudentMigrationBO.MigrationFee, ParameterDirection.Input);
                spParams.Add("@ReasonShift", DbType.String, objStudentMigrationBO.ReasonShift, ParameterDirection.Input);
                spParams.Add("@Status", DbType.String, objStudentMigrationBO.Status, ParameterDirection.Input);


                // @Rcode and @Rmessage are declared as outputs so the procedure can write its
                // status into them. The 0 and empty string given here are only their initial
                // values.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without reading any result set, so the output
                // parameters are the only information that comes back.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStudentMigration", spParams);

                // The outputs are read only after execution finishes. Convert.ToString turns a
                // null or DBNull output into an empty string rather than throwing.
                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                // On the normal path the response mirrors the procedure's outputs exactly. Whether
                // the insert counts as a success is decided by the code the procedure sets, not by
                // this method.
                objcls.responseMessage = responseMessage;
                objcls.responseCode = responseCode;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Any exception ends here, from the connection-setting lookup through execution.
                // The code is forced to "0" and the exception message becomes responseMessage, so
                // the caller has to read the message to see what went wrong.
                objcls.responseCode = "0";
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }
        /// <summary>
        /// Not filled by the list calls, which build and return their own list on each call.
        /// </summary>
        public List<StudentMigrationBO> objStudentMigrationList { get; set; }
        /// <summary>
        /// Fetches branches related to the branch in FromBranchID through getMigrationBranchList.
        /// Each result is a StudentMigrationBO carrying only FromBranchID and BranchName. For
        /// example, two rows with BranchId 4 and 7 yield a two-item list in responseObject and
        /// RecordCount 2. Zero rows yield code "0" and no list.
        /// </summary>
        public ResponseStudentMigrationBO GetMigrationBranchList(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet dsTableValues = new DataSet();
                // This name list is handed to ExecuteDataSet, but the rows below are read by index
                // 0, not by this name.
                string[] tableNames = { "StaffList" };
                CommandExecutor cmdExecutor = new CommandExecutor(ConnectionString, true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objStudentMigrationBO.FromBranchID, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills dsTableValues with the procedure's result set and also
                // populates the output parameters read just after.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "getMigrationBranchList", dsTableValues, tableNames, spParams);

                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                objcls.responseMessage = responseMessage;
                objcls.responseCode = responseCode;
                // A new list is built on every call, so items from one call never appear in
                // another call's response.
                List<StudentMigrationBO> objStudentMigrationList = new List<StudentMigrationBO>();
                if (dsTableValues != null)
                {
                    // If the procedure returns no result set at all, Tables[0] throws
                    // IndexOutOfRangeException, and the catch reports it as code "0".
                    if (dsTableValues.Tables[0].Rows.Count > 0)

                    {
                        // Each row becomes one item, and the BranchId column is stored in
                        // FromBranchID. A missing column, or a DBNull BranchId passed to
                        // Convert.ToInt32, throws and fails the whole call through the catch. A
                        // DBNull BranchName just becomes an empty string.
                        foreach (DataRow drRow in dsTableValues.Tables[0].Rows)
                        { objStudentMigrationList.Add(new StudentMigrationBO()
                        {
                                    FromBranchID = Convert.ToInt32(drRow["BranchId"]),
                                    BranchName = Convert.ToString(drRow["BranchName"])


                                });
                        }

                        // RecordCount equals the list length, because every row of the table is
                        // added exactly once.
                        objcls.responseCode = responseCode;
                        objcls.RecordCount = dsTableValues.Tables[0].Rows.Count;
                        objcls.responseObject = objStudentMigrationList;

                    }
                    else
                    {
                        // An empty table overrides the procedure's outputs with "0" and a fixed
                        // message. RecordCount and responseObject are not set on this path.
                        objcls.responseCode = "0";
                        objcls.responseMessage = "record not exist in database";
                        objcls.responseCode = "0";
                    }
                }
                else
                {
                    objcls.responseCode = "0";
                    objcls.responseMessage = "table not found";
                    objcls.responseCode = "0";
                }
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Failures are reported in the returned object rather than rethrown, so callers
                // must check responseCode instead of catching exceptions.
                objcls.responseCode = "0";
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }
        /// <summary>
        /// Lists the migrations for the branch in FromBranchID through GetStudentMigration. Each
        /// row maps into a full StudentMigrationBO: both branch ids and names, both student master
        /// ids and admission numbers, the two dates, the student and parent details, fee, reason,
        /// DOB and status. For example, five rows give a five-item list and RecordCount 5.
        /// </summary>
        public ResponseStudentMigrationBO GetStudentMigrationList(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet dsTableValues = new DataSet();
                string[] tableNames = { "StaffList" };
                CommandExecutor cmdExecutor = new CommandExecutor(ConnectionString, true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // Only the branch id filters this query, and it is taken from FromBranchID, so the
                // caller sets the branch there even when it means the branch being listed.
                spParams.Add("@BranchId", DbType.Int32, objStudentMigrationBO.FromBranchID, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentMigration", dsTableValues, tableNames, spParams);

                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                objcls.responseMessage = responseMessage;
                objcls.responseCode = responseCode;
                List<StudentMigrationBO> objStudentMigrationList = new List<StudentMigrationBO>();
                if (dsTableValues != null)
                {
                    if (dsTableValues.Tables[0].Rows.Count > 0)

                    {
                        // Six columns go through Convert.ToInt32: the two branch ids, MigrationID,
                        // both student master ids and FromOnlineWebId. A DBNull in any of them
                        // throws, and the whole list is lost to the catch. The string columns,
                        // including both dates, map DBNull to an empty string.
                        foreach (DataRow drRow in dsTableValues.Tables[0].Rows)
                        { objStudentMigrationList.Add(new StudentMigrationBO()
                        {
                                    FromBranchID = Convert.ToInt32(drRow["FromBranchID"]),
                                    MigrationID = Convert.ToInt32(drRow["MigrationID"]),
                                    ToBranchID = Convert.ToInt32(drRow["ToBranchID"]),
                                    FromBranch = Convert.ToString(drRow["FromBranch"]),
                                    ToBranch = Convert.ToString(drRow["ToBranch"]),
                                    FromStudentMasterId = Convert.ToInt32(drRow["FromStudentMasterId"]),
                                    ToStudentMasterId = Convert.ToInt32(drRow["ToStudentMasterId"]),
                                    FromOnlineWebId = Convert.ToInt32(drRow["FromOnlineWebId"]),
                                    FromAdmissionNumber = Convert.ToString(drRow["FromAdmissionNumber"]),
                                    ToAdmissionNumber = Convert.ToString(drRow["ToAdmissionNumber"]),
                                    MigtrationDate = Convert.ToString(drRow["MigtrationDate"]),
                                    MigrationVerifiedDate = Convert.ToString(drRow["MigrationVerifiedDate"]),
                                    StudentName = Convert.ToString(drRow["StudentName"]),
                                    Class = Convert.ToString(drRow["Class"]),
                                    Section = Convert.ToString(drRow["Section"]),
                                    RollNo = Convert.ToString(drRow["RollNo"]),
                                    FatherName = Convert.ToString(drRow["FatherName"]),
                                    MotherName = Convert.ToString(drRow["MotherName"]),
                                    MigrationFee = Convert.ToString(drRow["MigrationFee"]),
                                    ReasonShift = Convert.ToString(drRow["ReasonShift"]),
                                    DOB = Convert.ToString(drRow["DOB"]),
                                    Status = Convert.ToString(drRow["Status"]),
                                });
                        }

                        objcls.responseCode = responseCode;
                        objcls.RecordCount = dsTableValues.Tables[0].Rows.Count;
                        // The list is attached only when at least one row exists, so a non-null
                        // responseObject always holds at least one item.
                        objcls.responseObject = objStudentMigrationList;

                    }
                    else
                    {
                        // Zero rows is reported with the same code "0" used for exceptions; only
                        // the message text tells the two apart.
                        objcls.responseCode = "0";
                        objcls.responseMessage = "record not exist in database";
                        objcls.responseCode = "0";
                    }
                }
                else
                {
                    objcls.responseCode = "0";
                    objcls.responseMessage = "table not found";
                    objcls.responseCode = "0";
                }
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objcls.responseCode = "0";
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }
        /// <summary>
        /// Fetches the classes for the branch in FromBranchID through getMigrationClassList. Each
        /// item carries only ClassId and Class, so every other field of the returned objects keeps
        /// its default.
        /// </summary>
        public ResponseStudentMigrationBO GetMigrationClassList(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet dsTableValues = new DataSet();
                string[] tableNames = { "StaffList" };
                CommandExecutor cmdExecutor = new CommandExecutor(ConnectionString, true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objStudentMigrationBO.FromBranchID, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "getMigrationClassList", dsTableValues, tableNames, spParams);

                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                objcls.responseMessage = responseMessage;
                objcls.responseCode = responseCode;
                List<StudentMigrationBO> objStudentMigrationList = new List<StudentMigrationBO>();
                if (dsTableValues != null)
                {
                    if (dsTableValues.Tables[0].Rows.Count > 0)

                    {
                        // ClassId is read with Convert.ToString, so it arrives as text, and a
                        // DBNull ClassId becomes an empty string instead of failing the call.
                        foreach (DataRow drRow in dsTableValues.Tables[0].Rows)
                        { objStudentMigrationList.Add(new StudentMigrationBO()
                        {
                                    ClassId = Convert.ToString(drRow["ClassId"]),
                                    Class = Convert.ToString(drRow["Class"]),
                                });
                        }

                        objcls.responseCode = responseCode;
                        // For example, three class rows give RecordCount 3 and three items in
                        // responseObject, in the order the procedure returned them.
                        objcls.RecordCount = dsTableValues.Tables[0].Rows.Count;
                        objcls.responseObject = objStudentMigrationList;

                    }
                    else
                    {
                        objcls.responseCode = "0";
                        objcls.responseMessage = "record not exist in database";
                        objcls.responseCode = "0";
                    }
                }
                else
                {
                    objcls.responseCode = "0";
                    objcls.responseMessage = "table not found";
                    objcls.responseCode = "0";
                }
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objcls.responseCode = "0";
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }

        /// <summary>
        /// Lists the migrations that start from the branch in FromBranchID and match the class in
        /// Class, both sent to GetStudentMigrationDetailsByFromBranchidandClass. The items carry
        /// ids, admission numbers, dates, student and parent details, fee, reason, FromBranch and
        /// status. They have no ToBranch name or DOB.
        /// </summary>
        public ResponseStudentMigrationBO GetStudentMigrationDetailsByFromBranchidandClass(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet dsTableValues = new DataSet();
                string[] tableNames = { "StaffList" };
                CommandExecutor cmdExecutor = new CommandExecutor(ConnectionString, true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@BranchId", DbType.Int32, objStudentMigrationBO.FromBranchID, ParameterDirection.Input);
                // Class is passed to the procedure as a string taken directly from the business
                // object, so its text must match how the procedure compares classes.
                spParams.Add("@Class", DbType.String, objStudentMigrationBO.Class, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentMigrationDetailsByFromBranchidandClass", dsTableValues, tableNames, spParams);

                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                objcls.responseMessage = responseMessage;
                objcls.responseCode = responseCode;
                List<StudentMigrationBO> objStudentMigrationList = new List<StudentMigrationBO>();
                if (dsTableValues != null)
                {
                    if (dsTableValues.Tables[0].Rows.Count > 0)

                    {
                        foreach (DataRow drRow in dsTableValues.Tables[0].Rows)
                        { 
                            // The same six integer columns as in GetStudentMigrationList go
                            // through Convert.ToInt32. A DBNull in any of them fails the call,
                            // while DBNull in a string column becomes an empty string.
                            objStudentMigrationList.Add(new StudentMigrationBO()
                        {
                                    MigrationID = Convert.ToInt32(drRow["MigrationID"]),
                                    FromBranchID = Convert.ToInt32(drRow["FromBranchID"]),
                                    ToBranchID = Convert.ToInt32(drRow["ToBranchID"]),
                                    FromStudentMasterId = Convert.ToInt32(drRow["FromStudentMasterId"]),
                                    ToStudentMasterId = Convert.ToInt32(drRow["ToStudentMasterId"]),
                                    FromOnlineWebId = Convert.ToInt32(drRow["FromOnlineWebId"]),
                                    Class = Convert.ToString(drRow["Class"]),
                                    FromAdmissionNumber = Convert.ToString(drRow["FromAdmissionNumber"]),
                                    ToAdmissionNumber = Convert.ToString(drRow["ToAdmissionNumber"]),
                                    MigtrationDate = Convert.ToString(drRow["MigtrationDate"]),
                                    MigrationVerifiedDate = Convert.ToString(drRow["MigrationVerifiedDate"]),
                                    StudentName = Convert.ToString(drRow["StudentName"]),
                                    Section = Convert.ToString(drRow["Section"]),
                                    RollNo = Convert.ToString(drRow["RollNo"]),
                                    FatherName = Convert.ToString(drRow["FatherName"]),
                                    MotherName = Convert.ToString(drRow["MotherName"]),
                                    MigrationFee = Convert.ToString(drRow["MigrationFee"]),
                                    ReasonShift = Convert.ToString(drRow["ReasonShift"]),
                                    FromBranch = Convert.ToString(drRow["FromBranch"]),
                                    Status = Convert.ToString(drRow["Status"]),
                                });
                        }

                        objcls.responseCode = responseCode;
                        // RecordCount here counts migrations for that branch and class pair, not
                        // all migrations of the branch.
                        objcls.RecordCount = dsTableValues.Tables[0].Rows.Count;
                        objcls.responseObject = objStudentMigrationList;

                    }
                    else
                    {
                        objcls.responseCode = "0";
                        objcls.responseMessage = "record not exist in database";
                        objcls.responseCode = "0";
                    }
                }
                else
                {
                    objcls.responseCode = "0";
                    objcls.responseMessage = "table not found";
                    objcls.responseCode = "0";
                }
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objcls.responseCode = "0";
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }
        /// <summary>
        /// Loads the details of migrations matching MigrationID through
        /// GetStudentMigrationDetailsByMigrationIdAdmissionNo. The items carry destination-side
        /// data (ToStudentMasterId, ToAdmissionNumber, ToBranch) with FromBranch and profile fields
        /// such as quota, SRN, DOB, gender, category and mobile number. FromStudentMasterId and
        /// FromAdmissionNumber are not mapped.
        /// </summary>
        public ResponseStudentMigrationBO GetStudentMigrationDetailsByMigrationIdAdmissionNo(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet dsTableValues = new DataSet();
                string[] tableNames = { "StaffList" };
                CommandExecutor cmdExecutor = new CommandExecutor(ConnectionString, true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // MigrationID is the only input sent. The result still comes back as a list, so
                // callers read the first item of responseObject and can use RecordCount to see
                // whether more than one row matched.
                spParams.Add("@MigrationID", DbType.Int32, objStudentMigrationBO.MigrationID, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentMigrationDetailsByMigrationIdAdmissionNo", dsTableValues, tableNames, spParams);

                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                objcls.responseMessage = responseMessage;
                objcls.responseCode = responseCode;
                List<StudentMigrationBO> objStudentMigrationList = new List<StudentMigrationBO>();
                if (dsTableValues != null)
                {
                    if (dsTableValues.Tables[0].Rows.Count > 0)

                    {
                        // Only MigrationID and ToStudentMasterId go through Convert.ToInt32, so a
                        // DBNull in either throws. Every other column, including DOB and the
                        // verified date, becomes a string, with DBNull mapped to empty.
                        foreach (DataRow drRow in dsTableValues.Tables[0].Rows)
                        { objStudentMigrationList.Add(new StudentMigrationBO()
                        {
                                    MigrationID = Convert.ToInt32(drRow["MigrationID"]),
                                    ToStudentMasterId = Convert.ToInt32(drRow["ToStudentMasterId"]),
                                    ToAdmissionNumber = Convert.ToString(drRow["ToAdmissionNumber"]),
                                    MigrationVerifiedDate = Convert.ToString(drRow["MigrationVerifiedDate"]),
                                    StudentName = Convert.ToString(drRow["StudentName"]),
                                    Class = Convert.ToString(drRow["Class"]),
                                    Section = Convert.ToString(drRow["Section"]),
                                    RollNo = Convert.ToString(drRow["RollNo"]),
                                    FatherName = Convert.ToString(drRow["FatherName"]),
                                    MotherName = Convert.ToString(drRow["MotherName"]),
                                    FromBranch = Convert.ToString(drRow["FromBranch"]),
                                    ToBranch = Convert.ToString(drRow["ToBranch"]),
                                    AdmissionQuata = Convert.ToString(drRow["AdmissionQuata"]),
                                    SRNNo = Convert.ToString(drRow["SRNNo"]),
                                    DOB = Convert.ToString(drRow["DOB"]),
                                    Gender = Convert.ToString(drRow["Gender"]),
                                    CategoryName = Convert.ToString(drRow["CategoryName"]),
                                    MobileNo1 = Convert.ToString(drRow["MobileNo1"]),
                                });
                        }

                        objcls.responseCode = responseCode;
                        objcls.RecordCount = dsTableValues.Tables[0].Rows.Count;
                        objcls.responseObject = objStudentMigrationList;

                    }
                    else
                    {
                        objcls.responseCode = "0";
                        objcls.responseMessage = "record not exist in database";
                        objcls.responseCode = "0";
                    }
                }
                else
                {
                    objcls.responseCode = "0";
                    objcls.responseMessage = "table not found";
                    objcls.responseCode = "0";
                }
            }

            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objcls.responseCode = "0";
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }
        /// <summary>
        /// Sends a status change for one migration to updateMigrationandstudentstatus, together
        /// with the student's source master id, both branch ids and the target class and section.
        /// It returns only the procedure's code and message, and no rows are read.
        /// </summary>
        public ResponseStudentMigrationBO UpdateMigrationandstudentstatus(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@MigrationID", DbType.Int32, objStudentMigrationBO.MigrationID, ParameterDirection.Input);
                spParams.Add("@FromStudentMasterId", DbType.Int32, objStudentMigrationBO.FromStudentMasterId, ParameterDirection.Input);
                spParams.Add("@ToBranchID", DbType.Int32, objStudentMigrationBO.ToBranchID, ParameterDirection.Input);
                spParams.Add("@FromBranchID", DbType.Int32, objStudentMigrationBO.FromBranchID, ParameterDirection.Input);
                spParams.Add("@Status", DbType.String, objStudentMigrationBO.Status, ParameterDirection.Input);
                // The business object's Class and Section are sent as @ToClass and @ToSection. The
                // caller must fill them with the destination class and section, not the student's
                // current ones.
                spParams.Add("@ToClass", DbType.String, objStudentMigrationBO.Class, ParameterDirection.Input);
                spParams.Add("@ToSection", DbType.String, objStudentMigrationBO.Section, ParameterDirection.Input);


                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This is a non-query execution, so any change to the migration and student
                // records is made entirely inside the procedure. This method only relays its
                // outputs.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "updateMigrationandstudentstatus", spParams);

                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                objcls.responseMessage = responseMessage;
                // If the procedure sets no code, responseCode becomes an empty string rather than
                // "0".
                objcls.responseCode = responseCode;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objcls.responseCode = "0";
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }
        /// <summary>
        /// Cancels a migration by sending only MigrationID and Status to
        /// CancelMigrationandstudentstatus. Every other field on the business object is ignored.
        /// </summary>
        public ResponseStudentMigrationBO CancelMigrationandstudentstatus(StudentMigrationBO objStudentMigrationBO)
        {
            ResponseStudentMigrationBO objcls = new ResponseStudentMigrationBO();
            Hashtable hstOutput = new Hashtable();
            try
            {
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@MigrationID", DbType.Int32, objStudentMigrationBO.MigrationID, ParameterDirection.Input);
                spParams.Add("@Status", DbType.String, objStudentMigrationBO.Status, ParameterDirection.Input);


                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // As with the save and update calls, no result set is read. The outcome is known
                // only through @Rcode and @Rmessage.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "CancelMigrationandstudentstatus", spParams);

                string responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                objcls.responseMessage = responseMessage;
                objcls.responseCode = responseCode;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objcls.responseCode = "0";
                // An exception here leaves the caller with code "0" and the exception message, the
                // same shape as every other failure in this class.
                objcls.responseMessage = ex.Message;
            }
            return objcls;
        }

    }
}
