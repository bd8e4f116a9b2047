/*
 * Reads, saves and changes per-month transport fee settings for students. The save method packs
 * the request's list into a four-column table and sends it as a table-valued parameter. The two
 * read methods call similar procedures and map each row into a student entry with one text field
 * per month. They also store the mapped list in a public property of the shared instance. The
 * route change sends single values taken from the request's list. Every method turns an exception
 * into a code "0" response rather than throwing.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using dal;
using BusinessLayer.CommonClass;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Because the instance is shared through _getInstance, the objTransportFeeSettingStudentList
    /// property is state shared by every caller of the read methods.
    /// </summary>
    public class StudentTransportFeeSetting
    {

        /// <summary>
        /// The shared instance, created on first access through _getInstance.
        /// </summary>
        private static StudentTransportFeeSetting objectStudentTransportFeeSetting;
        public static StudentTransportFeeSetting _getInstance
        {
            get
            {
                if (objectStudentTransportFeeSetting == null)
                {
                    objectStudentTransportFeeSetting = new StudentTransportFeeSetting();
                }
                return objectStudentTransportFeeSetting;
            }
        }
        #region SaveStudentTransportFeeSettingList
        /// <summary>
        /// Saves the request's settings in one procedure call. The procedure's own Rcode and
        /// Rmessage are passed straight through as the response, and no result set is read.
        /// </summary>
        public ResponseStudentTransportFeeSettingBO SaveStudentTransportFeeSettingList(StudentTransportFeeSettingBO objStudentTransportFeeSettingBO)
        {
            ResponseStudentTransportFeeSettingBO objResponseBO = new ResponseStudentTransportFeeSettingBO();

            try
            {
                DataSet ds = new DataSet();

                Hashtable htConnectionString = (Hashtable)HttpContext.Current.Application["Setting"];
                System.Data.DataTable ENQListResult = new System.Data.DataTable();
                CommandExecutor cmd = new CommandExecutor(htConnectionString["ConnectionString"].ToString(), true);
                // The columns are untyped, so they default to string. SQL Server matches
                // table-valued parameter columns by position, so this column order must follow the
                // procedure's table type.
                System.Data.DataTable AlltheMonthsMasterBo = new System.Data.DataTable();
                AlltheMonthsMasterBo.Columns.Add("StudentId");
                AlltheMonthsMasterBo.Columns.Add("MonthId");
                AlltheMonthsMasterBo.Columns.Add("TransportFeeType");
                AlltheMonthsMasterBo.Columns.Add("RouteId");

                // Each list item becomes one row; an empty list sends an empty table. A null list
                // throws here and is reported through the catch block.
                foreach (StudentTransportFeeSettingList objKeyValue in objStudentTransportFeeSettingBO.StudentTransportFeeSettingList)
                {
                    AlltheMonthsMasterBo.Rows.Add(objKeyValue.StudentId, objKeyValue.MonthId, objKeyValue.TransportFeeType, objKeyValue.RouteId);

                }

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // SqlDbType.Structured sends the whole DataTable as one table-valued parameter.
                // That is why AddSQL is used here instead of the DbType overload.
                spParameters.AddSQL("@StudentTransportFeeSettingList", SqlDbType.Structured, AlltheMonthsMasterBo, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objStudentTransportFeeSettingBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@TerminalId", DbType.Int32, objStudentTransportFeeSettingBO.TerminalId, ParameterDirection.Input);
                spParameters.Add("@CreatedBy", DbType.Int32, objStudentTransportFeeSettingBO.CreatedBy, ParameterDirection.Input);
                // The caller's IP address is looked up on the server side, not taken from the
                // request object.
                spParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                int exec = cmd.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SaveStudentTransportFeeSettingList", spParameters);
                string ErrorCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ErrorMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                 objResponseBO.responseCode = ErrorCode;
                objResponseBO.responseMessage = ErrorMsg;
                objResponseBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseBO.responseCode = "0";
                // RecordCount is set to 0 only on failure; on success it keeps its default.
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }
            return objResponseBO;
        }
        #endregion
        #region Get Records

        /// <summary>
        /// Overwritten by each call to either read method. With the shared instance, it holds the
        /// list from whichever call finished last, across all callers.
        /// </summary>
        public List<TransportFeeSettingStudentList> objTransportFeeSettingStudentList { get; set; }
        /// <summary>
        /// Returns the students of a class and section, optionally filtered by admission number,
        /// with their route and a text value per month. The response code comes from the row count,
        /// not from the procedure's outputs.
        /// </summary>
        public ResponseStudentTransportFeeSettingBO GetStudentTransportFeeSettingRecord(StudentTransportFeeSettingBO objStudentTransportFeeSettingBO)
        {
            // Starts as null; every path below assigns a new response before returning.
            ResponseStudentTransportFeeSettingBO objtransportBO = null;

            try
            {
                Hashtable htConnectionString = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(htConnectionString["ConnectionString"].ToString(), true);

                DataSet ds = new DataSet();

                string[] tablenames = { "CategoryList" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@ClassId", DbType.Int32, objStudentTransportFeeSettingBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objStudentTransportFeeSettingBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objStudentTransportFeeSettingBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@AdmissionNo", DbType.String, objStudentTransportFeeSettingBO.AdmissionNo, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only one result set is read; the name "CategoryList" is just its label.
                int exec = cmd.ExecuteDataSet(CommandType.StoredProcedure, "fee.GetStudentTransportFeeSettingRecord", ds, tablenames, spParameters);

                string ErrorCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ErrorMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // This local list shadows the property of the same name. The explicit this.
                // further down is what copies it onto the instance.
                List<TransportFeeSettingStudentList> objTransportFeeSettingStudentList = new List<TransportFeeSettingStudentList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        // Every column, ids included, is kept as text through Convert.ToString, so
                        // database nulls become "". The month columns run April to March and hold
                        // whatever value the procedure returns for each month.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objTransportFeeSettingStudentList.Add(new TransportFeeSettingStudentList
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                RouteId = Convert.ToString(dr["RouteId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                NewId = Convert.ToString(dr["TerminalId"]),
                                Apr = Convert.ToString(dr["Apr"]),
                                May = Convert.ToString(dr["May"]),
                                Jul = Convert.ToString(dr["Jul"]),
                                Jun = Convert.ToString(dr["Jun"]),
                                Aug = Convert.ToString(dr["Aug"]),
                                Sep = Convert.ToString(dr["Sep"]),
                                Oct = Convert.ToString(dr["Oct"]),
                                Nov = Convert.ToString(dr["Nov"]),
                                Dec = Convert.ToString(dr["Dec"]),
                                Jan = Convert.ToString(dr["Jan"]),
                                Feb = Convert.ToString(dr["Feb"]),
                                Mar = Convert.ToString(dr["Mar"]),
                                TerminalId = Convert.ToString(dr["NewId"]),
                            });

                        }
                    }
                    // Stored on the shared instance even when the list is empty. This replaces any
                    // list left by an earlier call.
                    this.objTransportFeeSettingStudentList = objTransportFeeSettingStudentList;
                    List<StudentTransportFeeSettingBO> objststudent = new List<StudentTransportFeeSettingBO>();
                    objststudent.Add(new StudentTransportFeeSettingBO
                    {
                        TransportFeeSettingStudentList = objTransportFeeSettingStudentList

                    });
                    objtransportBO = new ResponseStudentTransportFeeSettingBO();
                    objtransportBO.responseObject = objststudent;
                    // For example, 25 rows give code "1", "Show Record" and RecordCount 25. No
                    // rows give code "0" and "Record not found", but responseObject still holds a
                    // wrapper with an empty list.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objtransportBO.responseCode = "1";
                        objtransportBO.responseMessage = "Show Record";
                        objtransportBO.RecordCount = ds.Tables[0].Rows.Count;

                    }
                    else
                    {
                        objtransportBO.responseCode = "0";
                        objtransportBO.responseMessage = "Record not found";
                        objtransportBO.RecordCount = 0;
                    }
                }
                else
                {
                    objtransportBO = new ResponseStudentTransportFeeSettingBO();
                    objtransportBO.responseCode = "0";
                    objtransportBO.responseMessage = "Returning value is null";
                    objtransportBO.responseObject = null;
                    return objtransportBO;
                }

            }
            catch (Exception ex)
            {
                // Unlike the save method, this catch block also sets responseObject to null, and
                // it leaves RecordCount at its default.
                objtransportBO = new ResponseStudentTransportFeeSettingBO();
                objtransportBO.responseCode = "0";
                objtransportBO.responseMessage = ex.Message;
                objtransportBO.responseObject = null;
                return objtransportBO;
            }
            return objtransportBO;
        }
        #endregion

        #region Get Records Holy
        public ResponseStudentTransportFeeSettingBO GetStudentTransportFeeSettingRecordHoly(StudentTransportFeeSettingBO objStudentTransportFeeSettingBO)
        {
            ResponseStudentTransportFeeSettingBO objtransportBO = null;

            try
            {
                Hashtable htConnectionString = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(htConnectionString["ConnectionString"].ToString(), true);

                DataSet ds = new DataSet();

                string[] tablenames = { "CategoryList" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@ClassId", DbType.Int32, objStudentTransportFeeSettingBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objStudentTransportFeeSettingBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objStudentTransportFeeSettingBO.BranchId, ParameterDirection.Input);
                 // SchoolId is the only extra input compared with the other read method.
                 spParameters.Add("@SchoolId", DbType.Int32, objStudentTransportFeeSettingBO.SchoolId, ParameterDirection.Input);
                spParameters.Add("@AdmissionNo", DbType.String, objStudentTransportFeeSettingBO.AdmissionNo, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure must return a BranchId column as well as the columns read by the
                // other method. A missing column throws and is reported through the catch block.
                int exec = cmd.ExecuteDataSet(CommandType.StoredProcedure, "fee.GetStudentTransportFeeSettingRecordForHoly", ds, tablenames, spParameters);

                string ErrorCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ErrorMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TransportFeeSettingStudentList> objTransportFeeSettingStudentList = new List<TransportFeeSettingStudentList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The mapping matches the other read method apart from BranchId, so
                            // both methods fill the same entry type.
                            objTransportFeeSettingStudentList.Add(new TransportFeeSettingStudentList
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                RouteId = Convert.ToString(dr["RouteId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                NewId = Convert.ToString(dr["TerminalId"]),
                                BranchId = Convert.ToString(dr["BranchId"]),
                                Apr = Convert.ToString(dr["Apr"]),
                                May = Convert.ToString(dr["May"]),
                                Jul = Convert.ToString(dr["Jul"]),
                                Jun = Convert.ToString(dr["Jun"]),
                                Aug = Convert.ToString(dr["Aug"]),
                                Sep = Convert.ToString(dr["Sep"]),
                                Oct = Convert.ToString(dr["Oct"]),
                                Nov = Convert.ToString(dr["Nov"]),
                                Dec = Convert.ToString(dr["Dec"]),
                                Jan = Convert.ToString(dr["Jan"]),
                                Feb = Convert.ToString(dr["Feb"]),
                                Mar = Convert.ToString(dr["Mar"]),
                                TerminalId = Convert.ToString(dr["NewId"]),
                            });

                        }
                    }
                    // This writes to the same shared property as the other read method, so the two
                    // overwrite each other's result.
                    this.objTransportFeeSettingStudentList = objTransportFeeSettingStudentList;
                    List<StudentTransportFeeSettingBO> objststudent = new List<StudentTransportFeeSettingBO>();
                    objststudent.Add(new StudentTransportFeeSettingBO
                    {
                        TransportFeeSettingStudentList = objTransportFeeSettingStudentList

                    });
                    objtransportBO = new ResponseStudentTransportFeeSettingBO();
                    objtransportBO.responseObject = objststudent;
                    // The code is chosen as in the other read method: "1" with the row count when
                    // rows exist, otherwise "0" with an empty list still attached.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objtransportBO.responseCode = "1";
                        objtransportBO.responseMessage = "Show Record";
                        objtransportBO.RecordCount = ds.Tables[0].Rows.Count;

                    }
                    else
                    {
                        objtransportBO.responseCode = "0";
                        objtransportBO.responseMessage = "Record not found";
                        objtransportBO.RecordCount = 0;
                    }
                }
                else
                {
                    objtransportBO = new ResponseStudentTransportFeeSettingBO();
                    objtransportBO.responseCode = "0";
                    objtransportBO.responseMessage = "Returning value is null";
                    objtransportBO.responseObject = null;
                    return objtransportBO;
                }

            }
            catch (Exception ex)
            {
                objtransportBO = new ResponseStudentTransportFeeSettingBO();
                objtransportBO.responseCode = "0";
                objtransportBO.responseMessage = ex.Message;
                objtransportBO.responseObject = null;
                return objtransportBO;
            }
            return objtransportBO;
        }
        #endregion
        #region StudentChangeRoute
        /// <summary>
        /// Sends one route change to Fee.StudentChangeRoute. The student, route, terminal, month
        /// range and description come from the request's list, not from top-level fields.
        /// </summary>
        public ResponseStudentTransportFeeSettingBO StudentChangeRoute(StudentTransportFeeSettingBO objStudentTransportFeeSettingBO)
        {
            ResponseStudentTransportFeeSettingBO objResponseBO = new ResponseStudentTransportFeeSettingBO();

            try
            {
                DataSet ds = new DataSet();

                Hashtable htConnectionString = (Hashtable)HttpContext.Current.Application["Setting"];
                System.Data.DataTable ENQListResult = new System.Data.DataTable();
                CommandExecutor cmd = new CommandExecutor(htConnectionString["ConnectionString"].ToString(), true);
                System.Data.DataTable AlltheMonthsMasterBo = new System.Data.DataTable();

                // These defaults are what the procedure receives if the list is empty: zeros for
                // the ids and months, and an empty description.
                int StudentId = 0;
                int RouteId = 0;
                int TerminalId = 0;
                int FromMonthId = 0;
                int ToMonthId = 0;
                string Description = "";

                // Each pass overwrites the six locals, so only the last item's values are sent.
                // For example, with items for students 7 and 9, only student 9's change is sent. A
                // null list throws and goes to the catch block.
                foreach (StudentTransportFeeSettingList objKeyValue in objStudentTransportFeeSettingBO.StudentTransportFeeSettingList)
                {

                    StudentId = objKeyValue.StudentId;
                    RouteId = objKeyValue.RouteId;
                    TerminalId = objKeyValue.TerminalId;
                    FromMonthId = objKeyValue.FromMonthId;
                    ToMonthId = objKeyValue.ToMonthId;
                    Description = objKeyValue.Description;

                }

                // Unlike the save method, no table-valued parameter is built here. Each value goes
                // as its own scalar parameter.
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objStudentTransportFeeSettingBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@StudentId", DbType.Int32, StudentId, ParameterDirection.Input);
                spParameters.Add("@RouteId", DbType.Int32, RouteId, ParameterDirection.Input);
                spParameters.Add("@TerminalId", DbType.Int32, TerminalId, ParameterDirection.Input);
                spParameters.Add("@FromMonthId", DbType.Int32, FromMonthId, ParameterDirection.Input);
                spParameters.Add("@ToMonthId", DbType.Int32, ToMonthId, ParameterDirection.Input);
                spParameters.Add("@Description", DbType.String, Description, ParameterDirection.Input);
                spParameters.Add("@CreatedBy", DbType.Int32, objStudentTransportFeeSettingBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The procedure is run without reading any result set; only the output parameters
                // are used.
                int exec = cmd.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.StudentChangeRoute", spParameters);
                string ErrorCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ErrorMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                // The response passes through the procedure's own code and message, with no
                // payload.
                objResponseBO.responseCode = ErrorCode;
                objResponseBO.responseMessage = ErrorMsg;
                objResponseBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }
            return objResponseBO;
        }
        #endregion

    }
}
