/*
 * Moves report-card assessment data between callers and SQL Server stored procedures. It saves
 * co-scholastic class assignments and student marks, and reads back assignments, marks, subjects,
 * sub-subjects, evaluation values, tools and staff evaluation assignments. Every method reads the
 * connection string from application state, fills an SpParameters set, runs one stored procedure
 * and turns the result into a response object; any exception becomes response code "0" carrying
 * the exception message. Save methods pack the caller's lists into DataTables sent as table-valued
 * parameters and return the procedure's @Rcode and @Rmessage. List reads map each row of the first
 * result table onto a BO item, while the staff-assignment reads return whole result tables as JSON
 * strings, and no method reads state left behind by another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.Reportcard.BO;
using dal;
using Newtonsoft.Json;

namespace BusinessLayer.Reportcard.API
{
    /// <summary>
    /// Groups the report-card assessment database calls behind one shared object reached through
    /// _getInstance; each method builds its own executor, parameters and data set, so a call
    /// depends only on its argument and the application settings.
    /// </summary>
    public class CoscholasticMaster
    {
        /// <summary>
        /// Holds the single instance handed out by _getInstance; it stays null until that property
        /// is first read.
        /// </summary>
        private static CoscholasticMaster objectCoscholasticMaster;
        /// <summary>
        /// Lazily created shared instance.
        /// </summary>
        public static CoscholasticMaster _getInstance
        {
            get
            {
                // The first read creates the instance and every later read returns that same
                // object, so all callers share it.
                if (objectCoscholasticMaster == null)
                {
                    objectCoscholasticMaster = new CoscholasticMaster();
                }
                return objectCoscholasticMaster;
            }
        }

        public ResponseCoscholasticMasterBO SaveCoscholasticClassAssignment(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResponseCoscholasticMasterBO = null;
            try
            {
                // Columns added without a type default to string, so the integer ids are stored in
                // the DataTable as their text form.
                DataTable dtclass = new DataTable();
                dtclass.Columns.Add("RowNo");
                dtclass.Columns.Add("ClassId");
                // RowNo starts at 1 and rises by one per element in list order. For example,
                // ClassIds 5, 8 and 12 become rows (1,5), (2,8) and (3,12). An empty list sends an
                // empty table, while a null list throws in the foreach and lands in the catch
                // below.
                int count = 1;
                foreach (ClassIdList element in objCoscholasticMasterBO.ClassIdList)
                {
                    dtclass.Rows.Add(count, element.ClassId);
                    count++;
                }

                DataTable dtvalue= new DataTable();
                dtvalue.Columns.Add("RowNo");
                dtvalue.Columns.Add("CommonMasterValueCode");
                // The counter is reset so the value table is numbered from 1 on its own. For
                // example, two classes and three values give class rows 1 to 2 and value rows 1 to
                // 3.
                count = 1;
                foreach (CoscholasticValueList element in objCoscholasticMasterBO.CoscholasticValueList)
                {
                    dtvalue.Rows.Add(count, element.CommonMasterValueCode);
                    count++;
                }


                // The settings Hashtable is read from application state on every call. Outside a
                // request HttpContext.Current is null, so this line throws and the catch turns
                // that into code "0".
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor is built per call from the configured connection string; nothing
                // is cached between calls.
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@CreatedBy", DbType.Int32, objCoscholasticMasterBO.CreatedBy, ParameterDirection.Input);
                _spParameters.Add("@CommonMasterCode", DbType.Int32, objCoscholasticMasterBO.CommonMasterCode, ParameterDirection.Input);
                _spParameters.Add("@TermName", DbType.String, objCoscholasticMasterBO.TermName, ParameterDirection.Input);
                // SQL Server maps a table-valued parameter's DataTable columns to the table type
                // by position, so the column order built above must match the order of the type's
                // columns.
                _spParameters.AddSQL("@CoscholasticClassList", SqlDbType.Structured, dtclass, ParameterDirection.Input);
                _spParameters.AddSQL("@CoscholasticValueList", SqlDbType.Structured, dtvalue, ParameterDirection.Input);
                // The caller's IP address from CommonMethods is sent with the save alongside the
                // creator id.
                _spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The procedure reports its outcome through these two output parameters; 0 and the
                // empty string are only their starting values.
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without reading a result set, so only the
                // output parameters carry information back.
                _objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveCoscholasticClassAssignment", _spParameters);
                // Convert.ToString returns an empty string for a null or DBNull output, so the
                // code and message strings are never null here. _strRowNumber holds the @Rcode
                // value.
                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                objResponseCoscholasticMasterBO = new ResponseCoscholasticMasterBO();
                // The procedure's code is passed through as text, so an @Rcode of 1 reaches the
                // caller as "1". How each code is read is left to the caller.
                objResponseCoscholasticMasterBO.responseCode = _strRowNumber;
                objResponseCoscholasticMasterBO.responseMessage = _strMessage;
                objResponseCoscholasticMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // A fresh response is built rather than reusing a partly filled one. Code "0" is
                // also what the procedure or the read methods may give for other outcomes, so
                // callers can only tell the cases apart by the message.
                objResponseCoscholasticMasterBO = new ResponseCoscholasticMasterBO();
                objResponseCoscholasticMasterBO.responseCode = "0";
                objResponseCoscholasticMasterBO.responseMessage = ex.Message;
                objResponseCoscholasticMasterBO.responseObject = null;
                return objResponseCoscholasticMasterBO;
            }
            return objResponseCoscholasticMasterBO;
        }
        public List<CoscholasticList> objCoscholasticList { get; set; }
        public ResponseCoscholasticMasterBO GetCoscholasticClassAssignment(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                // Names the single table ExecuteDataSet fills; only that first table, Tables[0],
                // is read below.
                string[] _sourceTable = new string[1] { "CategoryList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@ClassId", DbType.Int32, objCoscholasticMasterBO.ClassId, ParameterDirection.Input);
                _spParameters.Add("@CommonMasterCode", DbType.Int32, objCoscholasticMasterBO.CommonMasterCode, ParameterDirection.Input);
                _spParameters.Add("@TermName", DbType.String, objCoscholasticMasterBO.TermName, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetCoscholasticClassAssignment", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                // This local shadows the class property of the same name, so the results go only
                // into the returned response.
                List<CoscholasticList> objCoscholasticList = new List<CoscholasticList>();
                CoscholasticList objCoscholasticList1;
                if (_dsRecords != null)
                {
                    // If the data set holds no table at all, Tables[0] throws
                    // IndexOutOfRangeException and the catch returns code "0" with that message.
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _dsRecords.Tables[0].Rows)
                        {
                            objCoscholasticList1 = new CoscholasticList();
                            // Integer columns go through Convert.ToInt32, so one DBNull value
                            // throws InvalidCastException and abandons the whole read into the
                            // catch. String columns go through Convert.ToString, which turns
                            // DBNull into an empty string. IsActive and UploadDate are kept as
                            // text.
                            objCoscholasticList1.Id = Convert.ToInt32(dr["Id"]);
                            objCoscholasticList1.CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]);
                            objCoscholasticList1.CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]);
                            objCoscholasticList1.ClassId = Convert.ToInt32(dr["ClassId"]);
                            objCoscholasticList1.CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]);
                            objCoscholasticList1.ClassName = Convert.ToString(dr["ClassName"]);
                            objCoscholasticList1.TermName = Convert.ToString(dr["TermName"]);
                            objCoscholasticList1.UploadDate = Convert.ToString(dr["UploadDate"]);
                            objCoscholasticList1.IsActive = Convert.ToString(dr["IsActive"]);

                            objCoscholasticList.Add(objCoscholasticList1);
                        }
                    }
                    // The response always wraps exactly one CoscholasticMasterBO, even when the
                    // list is empty, so callers read the rows from the first element's
                    // CoscholasticList.
                    List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        CoscholasticList = objCoscholasticList
                    });

                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseObject = lstPM;
                    // For example, 4 rows give code "1", "Show Record" and RecordCount 4. No rows
                    // give code "0", "Record not found" and RecordCount 0, while responseObject
                    // still holds the wrapper with an empty list.
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }

            return objResult;
        }

        public List<StudentsMarksList> objStudentsMarksList { get; set; }
        /// <summary>
        /// Reads students with their marks for one class, section, evaluation value code and term;
        /// unlike the assignment read, no branch id is sent. Each row of the first result table
        /// becomes a StudentsMarksList, wrapped in one CoscholasticMasterBO, and the code follows
        /// the row count.
        /// </summary>
        public ResponseCoscholasticMasterBO GetCoscholasticStudentMarksList(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                // One table name is passed, so the student rows are expected in the first result
                // table.
                string[] _sourceTable = new string[1] { "CategoryList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@ClassId", DbType.Int32, objCoscholasticMasterBO.ClassId, ParameterDirection.Input);
                _spParameters.Add("@SectionId", DbType.Int32, objCoscholasticMasterBO.SectionId, ParameterDirection.Input);
                _spParameters.Add("@CommonMasterValueCode", DbType.Int32, objCoscholasticMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                _spParameters.Add("@TermName", DbType.String, objCoscholasticMasterBO.TermName, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetCoscholasticStudentMarksList", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                // This local shadows the class property objStudentsMarksList, so the property is
                // not filled by this method.
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                StudentsMarksList objStudentsMarksList1;
                if (_dsRecords != null)
                {
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _dsRecords.Tables[0].Rows)
                        {
                            objStudentsMarksList1 = new StudentsMarksList();
                            // The five id columns use Convert.ToInt32 and throw on DBNull, sending
                            // the whole call to the catch. The text columns, including FatherName,
                            // MobileNo1 and ImagePath, become empty strings when the database
                            // value is null.
                            objStudentsMarksList1.StudentId = Convert.ToInt32(dr["StudentId"]);
                            objStudentsMarksList1.ClassId = Convert.ToInt32(dr["ClassId"]);
                            objStudentsMarksList1.SectionId = Convert.ToInt32(dr["SectionId"]);
                            objStudentsMarksList1.CommonMasterCode = Convert.ToInt32(dr["CommonMasterCode"]);
                            objStudentsMarksList1.CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]);
                            objStudentsMarksList1.StudentName = Convert.ToString(dr["StudentName"]);
                            objStudentsMarksList1.FatherName = Convert.ToString(dr["FatherName"]);
                            objStudentsMarksList1.AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]);
                            objStudentsMarksList1.RollNo = Convert.ToString(dr["RollNo"]);
                            objStudentsMarksList1.MobileNo1 = Convert.ToString(dr["MobileNo1"]);
                            objStudentsMarksList1.ImagePath = Convert.ToString(dr["ImagePath"]);
                            objStudentsMarksList1.SectionName = Convert.ToString(dr["SectionName"]);
                            objStudentsMarksList1.CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]);
                            objStudentsMarksList1.ClassName = Convert.ToString(dr["ClassName"]);
                            objStudentsMarksList1.TermName = Convert.ToString(dr["TermName"]);
                            // Marks stays a string, so whatever text the procedure returns is
                            // passed through unchanged; no numeric parsing or range check happens
                            // here.
                            objStudentsMarksList1.Marks = Convert.ToString(dr["Marks"]);
                            objStudentsMarksList1.UploadDate = Convert.ToString(dr["UploadDate"]);

                            objStudentsMarksList.Add(objStudentsMarksList1);
                        }
                    }
                    // The list is wrapped in StudentsMarksList of a single BO, the same shape
                    // SaveCoscholasticStudentMarks reads its input from.
                    List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        StudentsMarksList = objStudentsMarksList
                    });

                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseObject = lstPM;
                    // The row count alone decides the outcome: one or more students give code "1"
                    // with that count, and zero gives "0" and "Record not found".
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }

            return objResult;
        }
        public ResponseCoscholasticMasterBO SaveCoscholasticStudentMarks(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResponseCoscholasticMasterBO = null;
            try
            {
                // All five columns are untyped and so hold strings; the ids and marks reach the
                // table type in their text form.
                DataTable dtclass = new DataTable();
                dtclass.Columns.Add("RowNo");
                dtclass.Columns.Add("StudentId");
                dtclass.Columns.Add("CommonMasterValueCode");
                dtclass.Columns.Add("CommonMasterValueName");
                dtclass.Columns.Add("Marks");
                // Rows are numbered from 1 in list order. For example, students 101 and 102 with
                // value code 7 become rows (1,101,7,name,marks) and (2,102,7,name,marks).
                int count = 1;
                foreach (StudentsMarksList element in objCoscholasticMasterBO.StudentsMarksList)
                {
                    // The value order here must follow the column order added above; swapping two
                    // arguments would store, say, a value code in the StudentId column without any
                    // error.
                    dtclass.Rows.Add(count, element.StudentId, element.CommonMasterValueCode, element.CommonMasterValueName, element.Marks);
                    count++;
                }


                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@CreatedBy", DbType.Int32, objCoscholasticMasterBO.CreatedBy, ParameterDirection.Input);
                _spParameters.Add("@ClassId", DbType.Int32, objCoscholasticMasterBO.ClassId, ParameterDirection.Input);
                _spParameters.Add("@TermName", DbType.String, objCoscholasticMasterBO.TermName, ParameterDirection.Input);
                // The marks table is matched to the server's table type by column position, so its
                // layout must stay in step with that type.
                _spParameters.AddSQL("@CoscholasticStudentMarksList", SqlDbType.Structured, dtclass, ParameterDirection.Input);
                _spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                // Only the output parameters are read after this call; no rows come back.
                _objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SaveCoscholasticStudentMarks", _spParameters);
                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                objResponseCoscholasticMasterBO = new ResponseCoscholasticMasterBO();
                objResponseCoscholasticMasterBO.responseCode = _strRowNumber;
                objResponseCoscholasticMasterBO.responseMessage = _strMessage;
                objResponseCoscholasticMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any failure, including a null StudentsMarksList or a missing HTTP context, ends
                // here with code "0" and the exception message.
                objResponseCoscholasticMasterBO = new ResponseCoscholasticMasterBO();
                objResponseCoscholasticMasterBO.responseCode = "0";
                objResponseCoscholasticMasterBO.responseMessage = ex.Message;
                objResponseCoscholasticMasterBO.responseObject = null;
                return objResponseCoscholasticMasterBO;
            }
            return objResponseCoscholasticMasterBO;
        }




        /// <summary>
        /// Reads primary-class students with their marks for a branch, class, section, term,
        /// subject, sub-subject and evaluation value code. Rows map to StudentsMarksList items
        /// wrapped in one CoscholasticMasterBO, and the response code follows the row count of the
        /// first table.
        /// </summary>
        public ResponseCoscholasticMasterBO GetPrimaryStudentMarksList(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                string[] _sourceTable = new string[1] { "CategoryList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@branchid", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@ClassId", DbType.Int32, objCoscholasticMasterBO.ClassId, ParameterDirection.Input);
                _spParameters.Add("@SectionId", DbType.Int32, objCoscholasticMasterBO.SectionId, ParameterDirection.Input);
                _spParameters.Add("@TermName", DbType.String, objCoscholasticMasterBO.TermName, ParameterDirection.Input);
                _spParameters.Add("@SubjectId", DbType.Int32, objCoscholasticMasterBO.SubjectId, ParameterDirection.Input);
                _spParameters.Add("@SubSubjectId", DbType.Int32, objCoscholasticMasterBO.SubSubjectId, ParameterDirection.Input);
                // The evaluation value code is the CommonMasterValueCode that
                // GetPrimaryClassEvaluation returns for a sub-subject.
                _spParameters.Add("@CommonMasterValueCode", DbType.Int32, objCoscholasticMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetPrimaryStudentMarksList", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                List<StudentsMarksList> objStudentsMarksList = new List<StudentsMarksList>();
                StudentsMarksList objStudentsMarksList1;
                if (_dsRecords != null)
                {
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _dsRecords.Tables[0].Rows)
                        {
                            objStudentsMarksList1 = new StudentsMarksList();
                            // Unlike the co-scholastic marks read, this mapping does not set
                            // CommonMasterCode, MobileNo1 or ImagePath, so those fields are left
                            // unset on each item.
                            objStudentsMarksList1.StudentId = Convert.ToInt32(dr["StudentId"]);
                            objStudentsMarksList1.ClassId = Convert.ToInt32(dr["ClassId"]);
                            objStudentsMarksList1.SectionId = Convert.ToInt32(dr["SectionId"]);
                            objStudentsMarksList1.CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]);
                            objStudentsMarksList1.StudentName = Convert.ToString(dr["StudentName"]);
                            objStudentsMarksList1.FatherName = Convert.ToString(dr["FatherName"]);
                            objStudentsMarksList1.AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]);
                            objStudentsMarksList1.RollNo = Convert.ToString(dr["RollNo"]);
                            objStudentsMarksList1.SectionName = Convert.ToString(dr["SectionName"]);
                            objStudentsMarksList1.CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]);
                            objStudentsMarksList1.ClassName = Convert.ToString(dr["ClassName"]);
                            objStudentsMarksList1.TermName = Convert.ToString(dr["TermName"]);
                            // Marks is copied as text with no conversion, so blanks in the
                            // database come back as empty strings.
                            objStudentsMarksList1.Marks = Convert.ToString(dr["Marks"]);
                            objStudentsMarksList1.UploadDate = Convert.ToString(dr["UploadDate"]);

                            objStudentsMarksList.Add(objStudentsMarksList1);
                        }
                    }
                    List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        StudentsMarksList = objStudentsMarksList
                    });

                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseObject = lstPM;
                    // Zero rows give code "0" and "Record not found", while responseObject still
                    // carries the wrapper with an empty list.
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }

            return objResult;
        }
        /// <summary>
        /// Reads the subjects assigned to a class for a branch and term. It reuses CoscholasticList
        /// as the item type, filling only the subject, class, term and upload fields, and wraps the
        /// list in one CoscholasticMasterBO with the usual row-count response.
        /// </summary>
        public ResponseCoscholasticMasterBO GetPrimaryClassSubject(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                string[] _sourceTable = new string[1] { "CategoryList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@ClassId", DbType.Int32, objCoscholasticMasterBO.ClassId, ParameterDirection.Input);
                _spParameters.Add("@TermName", DbType.String, objCoscholasticMasterBO.TermName, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                // The procedure name differs from the method name; ExecuteDataSet fills the result
                // into the single table named above.
                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ProcPrimaryClassReportcardSubjectAssignment", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                List<CoscholasticList> objCoscholasticList = new List<CoscholasticList>();
                CoscholasticList objCoscholasticList1;
                if (_dsRecords != null)
                {
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _dsRecords.Tables[0].Rows)
                        {
                            objCoscholasticList1 = new CoscholasticList();
                            objCoscholasticList1.Id = Convert.ToInt32(dr["Id"]);
                            objCoscholasticList1.SubjectId = Convert.ToInt32(dr["SubjectId"]);
                            // The database column is named Subject and lands in SubjectName. If
                            // either name changes, the DataRow indexer throws ArgumentException
                            // for the unknown column and the call returns code "0".
                            objCoscholasticList1.SubjectName = Convert.ToString(dr["Subject"]);
                            objCoscholasticList1.ClassId = Convert.ToInt32(dr["ClassId"]);
                            objCoscholasticList1.ClassName = Convert.ToString(dr["ClassName"]);
                            objCoscholasticList1.TermName = Convert.ToString(dr["TermName"]);
                            objCoscholasticList1.UploadDate = Convert.ToString(dr["UploadDate"]);

                            objCoscholasticList.Add(objCoscholasticList1);
                        }
                    }
                    List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        CoscholasticList = objCoscholasticList
                    });

                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseObject = lstPM;
                    // The outcome comes only from the first table's row count: rows give "1" and
                    // their count, none give "0" and "Record not found".
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }

            return objResult;
        }

        /// <summary>
        /// Reads the sub-subjects of one subject, given only SubjectId. Each item fills just
        /// SubjectId, SubSubjectId and SubSubject; the other CoscholasticList fields are left
        /// unset. The SubjectId and SubSubjectId it returns are the two inputs
        /// GetPrimaryClassEvaluation takes.
        /// </summary>
        public ResponseCoscholasticMasterBO GetPrimaryClassSubSubject(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                string[] _sourceTable = new string[1] { "CategoryList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                // No branch, class or term is sent, so the result depends on the subject id alone.
                _spParameters.Add("@SubjectId", DbType.Int32, objCoscholasticMasterBO.SubjectId, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ProcPrimaryClassReportcardSubSubjectAssignment", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                List<CoscholasticList> objCoscholasticList = new List<CoscholasticList>();
                CoscholasticList objCoscholasticList1;
                if (_dsRecords != null)
                {
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _dsRecords.Tables[0].Rows)
                        {
                            objCoscholasticList1 = new CoscholasticList();
                            // Both id columns use Convert.ToInt32, so a DBNull in either throws
                            // and sends the call to the catch.
                            objCoscholasticList1.SubjectId = Convert.ToInt32(dr["SubjectId"]);
                            objCoscholasticList1.SubSubjectId = Convert.ToInt32(dr["SubSubjectId"]);
                            objCoscholasticList1.SubSubject = Convert.ToString(dr["SubSubject"]);

                            objCoscholasticList.Add(objCoscholasticList1);
                        }
                    }
                    List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        CoscholasticList = objCoscholasticList
                    });

                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseObject = lstPM;
                    // An empty result still yields a wrapper with an empty list, with code "0" and
                    // RecordCount 0.
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }

            return objResult;
        }
        public ResponseCoscholasticMasterBO GetPrimaryClassEvaluation(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                string[] _sourceTable = new string[1] { "CategoryList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@SubjectId", DbType.Int32, objCoscholasticMasterBO.SubjectId, ParameterDirection.Input);
                _spParameters.Add("@SubSubjectId", DbType.Int32, objCoscholasticMasterBO.SubSubjectId, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.ProcPrimaryClassReportcardEvaluationAssignment", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                List<CoscholasticList> objCoscholasticList = new List<CoscholasticList>();
                CoscholasticList objCoscholasticList1;
                if (_dsRecords != null)
                {
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _dsRecords.Tables[0].Rows)
                        {
                            objCoscholasticList1 = new CoscholasticList();
                            objCoscholasticList1.SubSubjectId = Convert.ToInt32(dr["SubSubjectId"]);
                            // The value code is converted to int and the name kept as text; a
                            // DBNull code throws and ends in the catch.
                            objCoscholasticList1.CommonMasterValueCode = Convert.ToInt32(dr["CommonMasterValueCode"]);
                            objCoscholasticList1.CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]);

                            objCoscholasticList.Add(objCoscholasticList1);
                        }
                    }
                    List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        CoscholasticList = objCoscholasticList
                    });

                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseObject = lstPM;
                    // For example, three evaluation rows give code "1", "Show Record" and
                    // RecordCount 3.
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        objResult.responseCode = "1";
                        objResult.responseMessage = "Show Record";
                        objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResult.responseCode = "0";
                        objResult.responseMessage = "Record not found";
                        objResult.RecordCount = 0;
                    }
                }
                else
                {
                    objResult = new ResponseCoscholasticMasterBO();
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Returning value is null";
                    objResult.responseObject = null;
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }

            return objResult;
        }


        public ResponseCoscholasticMasterBO SavePrimaryStudentMarks(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            ResponseCoscholasticMasterBO objResponseCoscholasticMasterBO = null;
            try
            {
                DataTable dtclass = new DataTable();
                dtclass.Columns.Add("RowNo");
                dtclass.Columns.Add("StudentId");
                dtclass.Columns.Add("CommonMasterValueCode");
                dtclass.Columns.Add("CommonMasterValueName");
                dtclass.Columns.Add("Marks");
                // Rows are numbered from 1 in list order, e.g. three students give RowNo 1, 2 and
                // 3. An empty list sends an empty table.
                int count = 1;
                foreach (StudentsMarksList element in objCoscholasticMasterBO.StudentsMarksList)
                {
                    // The argument order must match the column order above, because the table type
                    // receives the columns by position.
                    dtclass.Rows.Add(count, element.StudentId, element.CommonMasterValueCode, element.CommonMasterValueName, element.Marks);
                    count++;
                }


                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@CreatedBy", DbType.Int32, objCoscholasticMasterBO.CreatedBy, ParameterDirection.Input);
                _spParameters.Add("@ClassId", DbType.Int32, objCoscholasticMasterBO.ClassId, ParameterDirection.Input);
                _spParameters.Add("@SubjectId", DbType.Int32, objCoscholasticMasterBO.SubjectId, ParameterDirection.Input);
                _spParameters.Add("@SubSubjectId", DbType.Int32, objCoscholasticMasterBO.SubSubjectId, ParameterDirection.Input);
                _spParameters.Add("@TermName", DbType.String, objCoscholasticMasterBO.TermName, ParameterDirection.Input);
                _spParameters.AddSQL("@PrimaryStudentMarksList", SqlDbType.Structured, dtclass, ParameterDirection.Input);
                _spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                // ExecuteDBQuery returns no rows here; the result is read only from the output
                // parameters below.
                _objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ReportCard.SavePrimaryStudentMarks", _spParameters);
                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                objResponseCoscholasticMasterBO = new ResponseCoscholasticMasterBO();
                objResponseCoscholasticMasterBO.responseCode = _strRowNumber;
                objResponseCoscholasticMasterBO.responseMessage = _strMessage;
                objResponseCoscholasticMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseCoscholasticMasterBO = new ResponseCoscholasticMasterBO();
                objResponseCoscholasticMasterBO.responseCode = "0";
                objResponseCoscholasticMasterBO.responseMessage = ex.Message;
                objResponseCoscholasticMasterBO.responseObject = null;
                return objResponseCoscholasticMasterBO;
            }
            return objResponseCoscholasticMasterBO;
        }


        public ResponseClass<CoscholasticTools> GetCoscholasticToolsForDropDown(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                string[] _sourceTable = new string[1] { "CategoryList" };

                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is passed through unchanged; what it selects is decided by the procedure.
                _spParameters.Add("@Action", DbType.String, objCoscholasticMasterBO.Action, ParameterDirection.Input);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@ClassId", DbType.Int32, objCoscholasticMasterBO.ClassId, ParameterDirection.Input);
                _spParameters.Add("@ExamId", DbType.Int32, objCoscholasticMasterBO.ExamId, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                // The schema here is written Reportcard, while the other calls use ReportCard.
                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Reportcard.GetCoscholasticToolsForDropDown", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));

                List<CoscholasticTools> objCoscholasticTools = new List<CoscholasticTools>();
                CoscholasticTools objCoscholasticTools1;
                if (_dsRecords != null)
                {
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _dsRecords.Tables[0].Rows)
                        {
                            objCoscholasticTools1 = new CoscholasticTools();
                            // The two id columns use Convert.ToInt32 and throw on DBNull; the two
                            // names are copied as text.
                            objCoscholasticTools1.ExamToolId = Convert.ToInt32(dr["ExamToolId"]);
                            objCoscholasticTools1.ExamId = Convert.ToInt32(dr["ExamId"]);
                            objCoscholasticTools1.ExamToolName = Convert.ToString(dr["ExamToolName"]);
                            objCoscholasticTools1.ExamName = Convert.ToString(dr["ExamName"]);
                            objCoscholasticTools.Add(objCoscholasticTools1);
                        }
                    }


                    // With rows, the response holds the tool list and its count. Without rows, the
                    // list passed is null rather than empty, so callers must handle null data
                    // alongside the procedure's message and code.
                    if (_dsRecords.Tables[0].Rows.Count > 0)
                    {
                        return new ResponseClass<CoscholasticTools>(_strMessage, _strRowNumber, _dsRecords.Tables[0].Rows.Count, objCoscholasticTools);
                    }

                    return new ResponseClass<CoscholasticTools>(_strMessage, _strRowNumber, 0, null);
                }

                // "No Data Found" with code "0" is returned only when the data set reference is
                // null.
                return new ResponseClass<CoscholasticTools>("No Data Found", "0", 0, null);
            }
            catch (Exception ex)
            {
                // Any exception, including a missing table in the data set, returns its message
                // with code "0", a count of 0 and a null list.
                return new ResponseClass<CoscholasticTools>(ex.Message, "0", 0, null);
            }
        }

        #region ASSIGN EVAL2TO STAFF

        /// <summary>
        /// Reads the classes and tools for staff evaluation assignment by branch, exam and staff.
        /// It expects two result tables and returns them as JSON strings in dtaString and
        /// dtaString1 of a single BO. The response code follows the first table's row count.
        /// </summary>
        public ResponseCoscholasticMasterBO AssignEval2ToClassStaff(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            string _strReturncs = string.Empty;
            string _strReturnTool = string.Empty;
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                // The two names label the tables ExecuteDataSet fills, read below as Tables[0] and
                // Tables[1].
                string[] _sourceTable = new string[2] { "StaffCLassList", "ToolList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@ExamId", DbType.Int32, objCoscholasticMasterBO.ExamId, ParameterDirection.Input);
                _spParameters.Add("@StaffId", DbType.Int32, objCoscholasticMasterBO.StaffId, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.AssignEval2ToClassStaff", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                // The second table is serialized only when the first has rows. If the procedure
                // returns one table with rows, Tables[1] throws and the catch returns code "0".
                if (_dsRecords != null && _dsRecords.Tables[0].Rows.Count > 0)
                {
                    // Json.NET serializes a DataTable as a JSON array with one object per row,
                    // keyed by column name, so callers receive the rows in that text form.
                    _strReturncs = JsonConvert.SerializeObject(_dsRecords.Tables[0]);
                    _strReturnTool = JsonConvert.SerializeObject(_dsRecords.Tables[1]);
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        dtaString = _strReturncs,
                        dtaString1 = _strReturnTool
                    });
                }
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseObject = lstPM;
                // Unlike the list reads, an empty first table leaves responseObject as an empty
                // list with no wrapper BO, together with code "0" and "Record not found".
                if (_dsRecords.Tables[0].Rows.Count > 0)
                {
                    objResult.responseCode = "1";
                    objResult.responseMessage = "Show Record";
                    objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                }
                else
                {
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Record not found";
                    objResult.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }
            return objResult;
        }
        public ResponseCoscholasticMasterBO SaveGetAssignEval4ToStaff(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            string _strReturncs = string.Empty;
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                // This table has no RowNo column, unlike the other save tables, so the table type
                // must take exactly these four columns in this order.
                DataTable dtclass = new DataTable();
                dtclass.Columns.Add("ExamToolId");
                dtclass.Columns.Add("ClassId");
                dtclass.Columns.Add("SectionId");
                dtclass.Columns.Add("StaffId");

                // For example, two items with tool 4, class 3, sections 1 and 2 and staff 9 become
                // rows (4,3,1,9) and (4,3,2,9). A null list throws here and ends in the catch.
                foreach (StudentsMarksList element in objCoscholasticMasterBO.StudentsMarksList)
                {
                    dtclass.Rows.Add(element.ExamToolId, element.ClassId, element.SectionId, element.StaffId);
                }

                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                // Two table names are given but only the first table is read; anything in the
                // second is not returned to the caller.
                string[] _sourceTable = new string[2] { "StaffCLassList", "ToolList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@Action", DbType.String, objCoscholasticMasterBO.Action, ParameterDirection.Input);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.AddSQL("@AssignList", SqlDbType.Structured, dtclass, ParameterDirection.Input);
                _spParameters.Add("@StaffId", DbType.Int32, objCoscholasticMasterBO.StaffId, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.SaveGetAssignEval4ToStaff", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                if (_dsRecords != null && _dsRecords.Tables[0].Rows.Count > 0)
                {
                    _strReturncs = JsonConvert.SerializeObject(_dsRecords.Tables[0]);
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        dtaString = _strReturncs
                    });
                }
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseObject = lstPM;
                // On rows the code is fixed at "1" while the message is the procedure's @Rmessage.
                // With no rows the message is "Record not found", whatever the procedure reported.
                if (_dsRecords.Tables[0].Rows.Count > 0)
                {
                    objResult.responseCode = "1";
                    objResult.responseMessage = _strMessage;
                    objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                }
                else
                {
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Record not found";
                    objResult.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }
            return objResult;
        }
        /// <summary>
        /// Reads the evaluation assignment data for a staff member in a branch, expecting three
        /// result tables. When the first table has rows, all three are serialized to JSON strings
        /// in dtaString, dtaString1 and dtaString2 of one BO. The code and count follow the first
        /// table.
        /// </summary>
        public ResponseCoscholasticMasterBO GetAssignEval4toStaffData(CoscholasticMasterBO objCoscholasticMasterBO)
        {
            string _strReturn = string.Empty;
            string _strReturn1 = string.Empty;
            string _strReturn2 = string.Empty;
            ResponseCoscholasticMasterBO objResult = null;
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor _objCommandExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet _dsRecords = new DataSet();
                // The three names label the tables read as Tables[0], Tables[1] and Tables[2], in
                // that order.
                string[] _sourceTable = new string[3] { "StaffCLassList", "ClassSectionList", "ToolList" };
                SpParameters _spParameters = new SpParameters(RdbmsType.SqlServer);
                _spParameters.Add("@BranchId", DbType.Int32, objCoscholasticMasterBO.BranchId, ParameterDirection.Input);
                _spParameters.Add("@StaffId", DbType.Int32, objCoscholasticMasterBO.StaffId, ParameterDirection.Input);
                _spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _spParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                _objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetAssignEval4toStaffData", _dsRecords, _sourceTable, _spParameters);

                string _strRowNumber = Convert.ToString(_spParameters.GetOutputParamValue("@Rcode"));
                string _strMessage = Convert.ToString(_spParameters.GetOutputParamValue("@Rmessage"));
                List<CoscholasticMasterBO> lstPM = new List<CoscholasticMasterBO>();
                // All three tables are serialized only when the first has rows. If the procedure
                // returns fewer than three tables, the indexer throws and the catch returns code
                // "0" with that message.
                if (_dsRecords != null && _dsRecords.Tables[0].Rows.Count > 0)
                {
                    _strReturn = JsonConvert.SerializeObject(_dsRecords.Tables[0]);
                    _strReturn1 = JsonConvert.SerializeObject(_dsRecords.Tables[1]);
                    _strReturn2 = JsonConvert.SerializeObject(_dsRecords.Tables[2]);
                    lstPM.Add(new CoscholasticMasterBO
                    {
                        dtaString = _strReturn,
                        dtaString1 = _strReturn1,
                        dtaString2 = _strReturn2,
                    });
                }
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseObject = lstPM;
                // With rows, the procedure's @Rmessage is passed on with code "1". With none,
                // responseObject is an empty list and the code is "0".
                if (_dsRecords.Tables[0].Rows.Count > 0)
                {
                    objResult.responseCode = "1";
                    objResult.responseMessage = _strMessage;
                    objResult.RecordCount = _dsRecords.Tables[0].Rows.Count;
                }
                else
                {
                    objResult.responseCode = "0";
                    objResult.responseMessage = "Record not found";
                    objResult.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResult = new ResponseCoscholasticMasterBO();
                objResult.responseCode = "0";
                objResult.responseMessage = ex.Message;
                objResult.responseObject = null;
                return objResult;
            }
            return objResult;
        }
        #endregion

    }
}
