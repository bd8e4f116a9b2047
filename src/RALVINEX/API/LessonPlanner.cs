/*
 * Wraps a set of SQL Server stored procedures for lesson plans, their dated entries, teacher
 * responses and progress reports behind methods that each take a LessonPlannerBO and return a
 * ResponseLessonPlannerBO. Every method reads the connection string from the application-level
 * "Setting" Hashtable, builds an SpParameters set that ends with the @Rcode and @Rmessage outputs,
 * runs one procedure, and reads those outputs after it returns. The two save methods send their
 * dated entries as a table-valued parameter and pass back the procedure's own code and message
 * with no payload. The read methods map the first result table row by row into list items, wrap
 * that list in a single LessonPlannerBO, and mostly derive responseCode from the row count. Any
 * exception inside a method is caught and turned into code "0" with the exception message, so
 * callers must inspect responseCode and responseMessage rather than catch. The methods keep
 * nothing between calls, and each of them reads HttpContext.Current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using BusinessLayer.RALVINEX.BO;

using dal;
using BusinessLayer.CommonClass;
using System.Collections;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Declares no constructor, so the compiler's public parameterless one lets code create further
    /// instances besides the shared one from _getInstance; since no method reads or writes instance
    /// state, any instance returns the same results for the same input.
    /// </summary>
    public class LessonPlanner
    {
        /// <summary>
        /// Backing store for _getInstance; it is null until the getter first runs and, being
        /// static, then lives as long as the application domain.
        /// </summary>
        private static LessonPlanner objectLessonPlanner = null;
        /// <summary>
        /// The instance is created lazily on first access, and every later access returns that same
        /// object.
        /// </summary>
        public static LessonPlanner _getInstance
        {
            get
            {
                if (objectLessonPlanner == null)
                {
                    objectLessonPlanner = new LessonPlanner();
                }
                return objectLessonPlanner;
            }
        }
        /// <summary>
        /// Not filled by IsAlreadyExistLessonPlanner, which builds its own list of holiday and event
        /// dates on each call.
        /// </summary>
        public List<HolidayEventDate> objHolidayEventDate { get; set; }
        public ResponseLessonPlannerBO IsAlreadyExistLessonPlanner(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                // With no current request, HttpContext.Current is null and this line throws; if
                // the application holds no "Setting" entry, the lookup on the next line throws
                // instead; a non-Hashtable value fails the cast. In each case the catch block
                // answers with code "0" and the exception text.
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new CommandExecutor is built on every call from the configured connection
                // string; the class itself holds no connection object.
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The name is attached to the first table filled, but the mapping below still
                // reaches that table by position as ds.Tables[0].
                string[] tableNames = new string[] { "LessonPlanList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@ClassId", DbType.Int32, objLessonPlannerBO.ClassId, ParameterDirection.Input);
                objSPParameters.Add("@SectionId", DbType.Int32, objLessonPlannerBO.SectionId, ParameterDirection.Input);
                objSPParameters.Add("@SubjectId", DbType.Int32, objLessonPlannerBO.SubjectId, ParameterDirection.Input);
                objSPParameters.Add("@TeacherId", DbType.Int32, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                // The dates are bound as strings, so they reach the procedure exactly as the
                // caller typed them; any parsing or format rule belongs to the procedure, not to
                // this method.
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                // Both outputs are declared with placeholder starting values that the procedure
                // overwrites; they only hold the procedure's answer after the execute call has
                // returned, so they must be read after it.
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The DataSet is handed in and inspected afterwards, so result rows come back
                // through that object rather than through a return value.
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "IsAlreadyExistLessonPlanner", ds, tableNames, objSPParameters);
                // Convert.ToString turns a returned Int16 of 1 into "1" and a null or DBNull
                // output into an empty string, so responseCode is never null on this path even
                // when the procedure sets nothing.
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<HolidayEventDate> objHolidayEventDate = new List<HolidayEventDate>();
                if (ds != null)
                {
                    // Tables[0] throws IndexOutOfRangeException when the procedure returns no
                    // result set at all; that lands in the catch block, so such a call reports
                    // code "0" with the exception text instead of an empty list.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a DBNull Date or Resion into an empty string,
                            // so consumers see "" rather than null; a result without either column
                            // makes the row indexer throw ArgumentException and the whole call
                            // falls to the catch block.
                            objHolidayEventDate.Add(new HolidayEventDate
                            {
                                Date = Convert.ToString(dr["Date"]),
                                Resion = Convert.ToString(dr["Resion"]),
                            });
                        }
                    }

                    // responseObject always holds exactly one LessonPlannerBO whose
                    // HolidayEventDate carries every row, so callers read element 0; with no rows
                    // that element holds an empty list, not null.
                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        HolidayEventDate = objHolidayEventDate
                    });
                    // Code and message are copied straight from the procedure, so their meaning
                    // (for example which value signals that a plan exists) is defined there and
                    // not here.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = ResponseCode;
                    apiresponse.responseMessage = ResponseMessage;
                    apiresponse.responseObject = objLessonPlannerBOList;
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                // Any failure above, whether missing settings, a database error, a bad cast or a
                // missing column, ends here; the exception message becomes responseMessage and
                // responseObject is null, which is how callers can tell a failure from an empty
                // result that also carries code "0" in other methods.
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }


        public ResponseLessonPlannerBO SaveLessonPlanner(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Columns added by name alone get the string type, so every value here, RowNo and
                // the IsEvent and IsHoliday flags included, is held as text. When a DataTable is
                // sent as a table-valued parameter, SqlClient matches its columns to the server
                // table type by position, so this order is the contract with the database type.
                DataTable dtLessonPlannerDate = new DataTable();
                dtLessonPlannerDate.Columns.Add("RowNo");
                dtLessonPlannerDate.Columns.Add("LessonDate");
                dtLessonPlannerDate.Columns.Add("ChapterName");
                dtLessonPlannerDate.Columns.Add("Description");
                dtLessonPlannerDate.Columns.Add("Remarks");
                dtLessonPlannerDate.Columns.Add("Status");
                dtLessonPlannerDate.Columns.Add("IsEvent");
                dtLessonPlannerDate.Columns.Add("IsHoliday");
                // RowNo numbers entries in list order starting at 1: three entries are sent with
                // RowNo 1, 2 and 3, which records the caller's ordering explicitly in the table.
                int rowno = 1;
                // A null LessonPlannerDateList1 makes the foreach throw, which the catch reports
                // as code "0" before any database call; an empty list sends a table with no rows
                // and the procedure still runs.
                foreach (LessonPlannerDateList1 lp in objLessonPlannerBO.LessonPlannerDateList1)
                {
                    // Values are positional and must follow the column order declared above;
                    // swapping two arguments would silently store, for example, Remarks under
                    // Description.
                    dtLessonPlannerDate.Rows.Add(rowno, lp.LessonDate, lp.ChapterName, lp.Description, lp.Remarks, lp.Status, lp.IsEvent, lp.IsHoliday);
                    rowno = rowno + 1;
                }
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@ClassId", DbType.Int32, objLessonPlannerBO.ClassId, ParameterDirection.Input);
                objSPParameters.Add("@SectionId", DbType.Int32, objLessonPlannerBO.SectionId, ParameterDirection.Input);
                objSPParameters.Add("@TeacherId", DbType.Int32, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                objSPParameters.Add("@SubjectId", DbType.Int32, objLessonPlannerBO.SubjectId, ParameterDirection.Input);
                objSPParameters.Add("@Subject", DbType.String, objLessonPlannerBO.Subject, ParameterDirection.Input);
                objSPParameters.Add("@LessionName", DbType.String, objLessonPlannerBO.LessionName, ParameterDirection.Input);
                objSPParameters.Add("@CreateBy", DbType.Int32, objLessonPlannerBO.CreateBy, ParameterDirection.Input);
                // Passed with SqlDbType.Structured through AddSQL so the whole DataTable travels
                // as one table-valued parameter rather than as a scalar.
                objSPParameters.AddSQL("@LessonPlannerDate", SqlDbType.Structured, dtLessonPlannerDate, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                // The address is taken from CommonMethods.GetIPAddress() during this call, inside
                // the current request.
                objSPParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without filling a DataSet, so anything the
                // procedure selects is discarded; only the two outputs read next carry the
                // outcome.
                objDALService.ExecuteDBQuery(CommandType.StoredProcedure, "SaveLessonPlanner", objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));

                // responseObject stays null even on success, so a caller that needs the stored
                // rows must reload them through one of the read methods.
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = ResponseCode;
                apiresponse.responseMessage = ResponseMessage;
                apiresponse.responseObject = null;
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }


        /// <summary>
        /// Not filled by GetLessonPlanner, which builds its own list of plan headers on each call.
        /// </summary>
        public List<LessonPlannerList> objLessonPlannerList { get; set; }
        /// <summary>
        /// Not filled by the methods that return dated entries or report rows, which build their
        /// own lists on each call.
        /// </summary>
        public List<LessonPlannerDateList1> objLessonPlannerDateList1 { get; set; }
        public ResponseLessonPlannerBO GetLessonPlannerDateListByDate(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                // The single-day filter reuses FromDate, so callers put the wanted day there and
                // may leave ToDate empty.
                objSPParameters.Add("@Date", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "GetLessonPlannerDetailsByDate", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row must carry every column named below. The integer fields go
                            // through Convert.ToInt32, which throws on DBNull, so one row with a
                            // null Id, LessonMasterId, BranchId, ClassId, SectionId or TeacherId
                            // fails the whole call with code "0"; string fields turn DBNull into
                            // "".
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                LessonMasterId = Convert.ToInt32(dr["LessonMasterId"]),
                                LessonDate = Convert.ToString(dr["LessonDate"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
                                Description = Convert.ToString(dr["Description"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Status = Convert.ToString(dr["Status"]),
                                IsEvent = Convert.ToString(dr["IsEvent"]),
                                IsHoliday = Convert.ToString(dr["IsHoliday"]),
                                TeacherResponse = Convert.ToString(dr["TeacherResponse"]),
                                TeacherResponseDate = Convert.ToString(dr["TeacherResponseDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TeacherId = Convert.ToInt32(dr["TeacherId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                LessionName = Convert.ToString(dr["LessionName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LessionStatus = Convert.ToString(dr["LessionStatus"]),
                            });
                        }
                    }

                    // The entries go into LessonPlannerDateList1 of a single wrapper object;
                    // callers read responseObject[0].LessonPlannerDateList1.
                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // The code comes from the row count alone: 4 rows give "1", "Show Record" and
                    // RecordCount 4; no rows give "0", "Record not found" and RecordCount 0, while
                    // responseObject still holds the wrapper with an empty list. The procedure's
                    // @Rcode and @Rmessage are not passed to the caller.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                // Unlike the empty-result branch, this path leaves responseObject null and puts
                // the exception text in responseMessage, which is the way to tell the two "0"
                // outcomes apart.
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }


        public ResponseLessonPlannerBO SaveLessonPlanner2(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                DataTable dtLessonPlannerDate = new DataTable();
                dtLessonPlannerDate.Columns.Add("RowNo");
                dtLessonPlannerDate.Columns.Add("LessonDate");
                dtLessonPlannerDate.Columns.Add("ChapterName");
                dtLessonPlannerDate.Columns.Add("Description");
                dtLessonPlannerDate.Columns.Add("Remarks");
                dtLessonPlannerDate.Columns.Add("Status");
                dtLessonPlannerDate.Columns.Add("IsEvent");
                dtLessonPlannerDate.Columns.Add("IsHoliday");
                // Id is appended as the ninth and last column, matching its last place in the
                // Rows.Add call below; the server table type behind @LessonPlannerDate2 therefore
                // needs these nine columns in this order.
                dtLessonPlannerDate.Columns.Add("Id");
                int rowno = 1;
                // As in the first save, a null entry list throws before the database is reached,
                // and RowNo restarts at 1 on every call.
                foreach (LessonPlannerDateList1 lp in objLessonPlannerBO.LessonPlannerDateList1)
                {
                    dtLessonPlannerDate.Rows.Add(rowno, lp.LessonDate, lp.ChapterName, lp.Description, lp.Remarks, lp.Status, lp.IsEvent, lp.IsHoliday, lp.Id);
                    rowno = rowno + 1;
                }
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@ClassId", DbType.Int32, objLessonPlannerBO.ClassId, ParameterDirection.Input);
                objSPParameters.Add("@SectionId", DbType.Int32, objLessonPlannerBO.SectionId, ParameterDirection.Input);
                objSPParameters.Add("@TeacherId", DbType.Int32, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                objSPParameters.Add("@SubjectId", DbType.Int32, objLessonPlannerBO.SubjectId, ParameterDirection.Input);
                objSPParameters.Add("@Subject", DbType.String, objLessonPlannerBO.Subject, ParameterDirection.Input);
                objSPParameters.Add("@LessionName", DbType.String, objLessonPlannerBO.LessionName, ParameterDirection.Input);
                // LessonMasterId is read from the header object, not from the entries, so all rows
                // in this call share one value.
                objSPParameters.Add("@LessonMasterId", DbType.Int32, objLessonPlannerBO.LessonMasterId, ParameterDirection.Input);
                objSPParameters.Add("@CreateBy", DbType.Int32, objLessonPlannerBO.CreateBy, ParameterDirection.Input);
                objSPParameters.AddSQL("@LessonPlannerDate2", SqlDbType.Structured, dtLessonPlannerDate, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                objSPParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only the outputs are read after this call; any rows the procedure selects are
                // not mapped, and responseObject below stays null.
                objDALService.ExecuteDBQuery(CommandType.StoredProcedure, "SaveLessonPlanner14june2023", objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));

                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = ResponseCode;
                apiresponse.responseMessage = ResponseMessage;
                apiresponse.responseObject = null;
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }

        /// <summary>
        /// Returns plan header rows as LessonPlannerList items, filtered by branch, class, section,
        /// teacher, subject and date range. The response code follows the row count, so an empty
        /// match returns "0" with an empty list rather than an error.
        /// </summary>
        public ResponseLessonPlannerBO GetLessonPlanner(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@ClassId", DbType.Int32, objLessonPlannerBO.ClassId, ParameterDirection.Input);
                objSPParameters.Add("@SectionId", DbType.Int32, objLessonPlannerBO.SectionId, ParameterDirection.Input);
                objSPParameters.Add("@TeacherId", DbType.Int32, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                objSPParameters.Add("@SubjectId", DbType.Int32, objLessonPlannerBO.SubjectId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "GetLessonPlanner", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                // The header list is built fresh on each call and only reaches the caller through
                // the response.
                List<LessonPlannerList> objLessonPlannerList = new List<LessonPlannerList>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Header rows need non-null Id, BranchId, ClassId, SectionId,
                            // TeacherId and SubjectId, each read with Convert.ToInt32; a single
                            // DBNull in any of them sends the whole call to the catch block. The
                            // date fields stay strings, formatted as the procedure returns them.
                            objLessonPlannerList.Add(new LessonPlannerList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TeacherId = Convert.ToInt32(dr["TeacherId"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                LessionName = Convert.ToString(dr["LessionName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LessionStatus = Convert.ToString(dr["LessionStatus"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    // Headers go into LessonPlannerList of the single wrapper; its
                    // LessonPlannerDateList1 is left unset, so entry data needs a separate call.
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerList = objLessonPlannerList
                    });
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    // As in the other list readers, 12 rows give "1", "Show Record" and
                    // RecordCount 12, and 0 rows give "0", "Record not found" and RecordCount 0.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }

        /// <summary>
        /// Fetches dated entries for the Id on the request object. Only the nine entry columns are
        /// mapped; the staff, class, section, teacher-response and lesson fields of each item keep
        /// their defaults, so this result suits editing entries but not display that needs those
        /// fields.
        /// </summary>
        public ResponseLessonPlannerBO GetLessonPlannerDateList(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                // Only the Id filter is sent; the branch, class and date fields of the request are
                // ignored by this method.
                objSPParameters.Add("@Id", DbType.Int32, objLessonPlannerBO.Id, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "GetLessonPlannerDate", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A missing or null Id or LessonMasterId makes Convert.ToInt32 throw
                            // and the call returns code "0"; the text fields fall back to "".
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                LessonMasterId = Convert.ToInt32(dr["LessonMasterId"]),
                                LessonDate = Convert.ToString(dr["LessonDate"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
                                Description = Convert.ToString(dr["Description"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Status = Convert.ToString(dr["Status"]),
                                IsEvent = Convert.ToString(dr["IsEvent"]),
                                IsHoliday = Convert.ToString(dr["IsHoliday"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // Same count rule as the other readers: rows present give "1" with RecordCount
                    // equal to the row count, none give "0" with an empty wrapped list.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }

        /// <summary>
        /// Lists entries for one branch and one teacher between FromDate and ToDate, through the
        /// same procedure the single-day reader uses but with the range and teacher parameters.
        /// Each item also carries TeacherRemarks, so the result set for this parameter set must
        /// include that column.
        /// </summary>
        public ResponseLessonPlannerBO GetLessonPlannerDateListByDate2(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                // TeacherId is bound here with DbType.String while most other methods bind it as
                // Int32; the value is the same integer from the request object.
                objSPParameters.Add("@TeacherId", DbType.String, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "GetLessonPlannerDetailsByDate", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // TeacherRemarks is read here although the single-day reader does not
                            // map it; a result set without that column throws ArgumentException on
                            // the first row and the whole call returns code "0".
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                TeacherRemarks = Convert.ToString(dr["TeacherRemarks"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                LessonMasterId = Convert.ToInt32(dr["LessonMasterId"]),
                                LessonDate = Convert.ToString(dr["LessonDate"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
                                Description = Convert.ToString(dr["Description"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Status = Convert.ToString(dr["Status"]),
                                IsEvent = Convert.ToString(dr["IsEvent"]),
                                IsHoliday = Convert.ToString(dr["IsHoliday"]),
                                TeacherResponse = Convert.ToString(dr["TeacherResponse"]),
                                TeacherResponseDate = Convert.ToString(dr["TeacherResponseDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TeacherId = Convert.ToInt32(dr["TeacherId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                LessionName = Convert.ToString(dr["LessionName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LessionStatus = Convert.ToString(dr["LessionStatus"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // The response is built only after every row has mapped, so the caller gets
                    // either the complete list or the exception message, never a partial list.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }

        /// <summary>
        /// Stores a teacher's response and remarks for one entry and, in the same round trip, maps
        /// the rows the procedure returns for the branch, teacher and range sent with it. Only
        /// element 0 of LessonPlannerDateList1 is read; any further elements are ignored.
        /// ExecuteDataSet is used so that the returned rows can be mapped like those of
        /// GetLessonPlannerDateListByDate2.
        /// </summary>
        public ResponseLessonPlannerBO SaveLessionPlannerTeacherResponse(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                // A null or empty LessonPlannerDateList1 throws here, before any database call,
                // and the catch reports code "0" with the exception message.
                objSPParameters.Add("@Id", DbType.Int32, objLessonPlannerBO.LessonPlannerDateList1[0].Id, ParameterDirection.Input);
                objSPParameters.Add("@TeacherResponse", DbType.String, objLessonPlannerBO.LessonPlannerDateList1[0].TeacherResponse, ParameterDirection.Input);
                objSPParameters.Add("@TeacherRemarks", DbType.String, objLessonPlannerBO.LessonPlannerDateList1[0].TeacherRemarks, ParameterDirection.Input);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                objSPParameters.Add("@TeacherId", DbType.String, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                // The address is obtained through CommonMethods.GetIPAddress() while building the
                // parameters, so it reflects the request being served.
                objSPParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The schema-qualified, bracketed name is passed as the command text; SqlClient
                // accepts that form for CommandType.StoredProcedure.
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SaveLessionPlannerTeacherResponse2]", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Rows map exactly as in the range reader, TeacherRemarks included, so
                            // a caller can show the stored remark next to each entry straight from
                            // this response.
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                TeacherRemarks = Convert.ToString(dr["TeacherRemarks"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                LessonMasterId = Convert.ToInt32(dr["LessonMasterId"]),
                                LessonDate = Convert.ToString(dr["LessonDate"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
                                Description = Convert.ToString(dr["Description"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Status = Convert.ToString(dr["Status"]),
                                IsEvent = Convert.ToString(dr["IsEvent"]),
                                IsHoliday = Convert.ToString(dr["IsHoliday"]),
                                TeacherResponse = Convert.ToString(dr["TeacherResponse"]),
                                TeacherResponseDate = Convert.ToString(dr["TeacherResponseDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TeacherId = Convert.ToInt32(dr["TeacherId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                LessionName = Convert.ToString(dr["LessionName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LessionStatus = Convert.ToString(dr["LessionStatus"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    // When rows come back, code "1" is paired with the procedure's own @Rmessage
                    // instead of the fixed "Show Record". When none do, "0" and "Record not found"
                    // are returned although the procedure has already run, because @Rcode is not
                    // consulted for the code.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = ResponseMessage;
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                // An exception raised after the procedure ran, such as a failed row conversion,
                // still lands here, so code "0" does not prove that nothing was stored.
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }

        /// <summary>
        /// Staff progress report: each row is a summary carrying done and not-done counts, a
        /// percentage, a working-day total and a designation, together with class, section, subject
        /// and staff ids and names. Filtered by branch, date range and StaffId; the code follows
        /// the row count.
        /// </summary>
        public ResponseLessonPlannerBO GetStaffLessonReport(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                // This report filters by StaffId, while the detail reports filter by TeacherId
                // against different procedures.
                objSPParameters.Add("@StaffId", DbType.Int32, objLessonPlannerBO.StaffId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getStafflessonReportnew]", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Summary rows need non-null NotDone, done, ClassId, SectionId,
                            // StaffId, SubjectId and totalworkingdays, all read with
                            // Convert.ToInt32. Percentage is kept as text, so a row with done 3
                            // and NotDone 1 carries whatever string the procedure produced; no
                            // figure is computed here from the counts.
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                NotDone = Convert.ToInt32(dr["NotDone"]),
                                done = Convert.ToInt32(dr["done"]),
                                Percentage = Convert.ToString(dr["Percentage"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                totalworkingdays = Convert.ToInt32(dr["totalworkingdays"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                            });
                        }
                    }

                    // The summary items reuse LessonPlannerDateList1, so the entry fields of each
                    // item (LessonDate, ChapterName and the rest) stay at their defaults and only
                    // the report fields are filled.
                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // A report with 5 summary rows returns "1", "Show Record" and RecordCount 5;
                    // an empty report returns "0" and "Record not found".
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }


        /// <summary>
        /// Detail report: entry rows for one branch, class, section and teacher over FromDate to
        /// ToDate, mapped with the full set of entry fields including TeacherRemarks. The code
        /// follows the row count.
        /// </summary>
        public ResponseLessonPlannerBO GetDetailStaffLessonReport(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@ClassId", DbType.Int32, objLessonPlannerBO.ClassId, ParameterDirection.Input);
                objSPParameters.Add("@SectionId", DbType.Int32, objLessonPlannerBO.SectionId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                // As in the range reader, the teacher filter is bound with DbType.String while
                // class and section go as Int32.
                objSPParameters.Add("@TeacherId", DbType.String, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "GetDetailStaffLessonReport", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every row needs all the columns below; each integer field read with
                            // Convert.ToInt32 must be non-null, or the whole report fails with
                            // code "0" and the exception text.
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                TeacherRemarks = Convert.ToString(dr["TeacherRemarks"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                LessonMasterId = Convert.ToInt32(dr["LessonMasterId"]),
                                LessonDate = Convert.ToString(dr["LessonDate"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
                                Description = Convert.ToString(dr["Description"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Status = Convert.ToString(dr["Status"]),
                                IsEvent = Convert.ToString(dr["IsEvent"]),
                                IsHoliday = Convert.ToString(dr["IsHoliday"]),
                                TeacherResponse = Convert.ToString(dr["TeacherResponse"]),
                                TeacherResponseDate = Convert.ToString(dr["TeacherResponseDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TeacherId = Convert.ToInt32(dr["TeacherId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                LessionName = Convert.ToString(dr["LessionName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LessionStatus = Convert.ToString(dr["LessionStatus"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // An empty report comes back as code "0" with an empty list inside the
                    // wrapper, not as a null responseObject.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }

        /// <summary>
        /// Same filters and parameter types as GetDetailStaffLessonReport but a different
        /// procedure, getdetailStafflessonReport2, whose rows must also carry a Homework column.
        /// </summary>
        public ResponseLessonPlannerBO GetDetailStaffLessonReport2(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@ClassId", DbType.Int32, objLessonPlannerBO.ClassId, ParameterDirection.Input);
                objSPParameters.Add("@SectionId", DbType.Int32, objLessonPlannerBO.SectionId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                objSPParameters.Add("@TeacherId", DbType.String, objLessonPlannerBO.TeacherId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "getdetailStafflessonReport2", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                Homework = Convert.ToString(dr["Homework"]),
                                TeacherRemarks = Convert.ToString(dr["TeacherRemarks"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                LessonMasterId = Convert.ToInt32(dr["LessonMasterId"]),
                                LessonDate = Convert.ToString(dr["LessonDate"]),
                                ChapterName = Convert.ToString(dr["ChapterName"]),
                                Description = Convert.ToString(dr["Description"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                Status = Convert.ToString(dr["Status"]),
                                IsEvent = Convert.ToString(dr["IsEvent"]),
                                IsHoliday = Convert.ToString(dr["IsHoliday"]),
                                TeacherResponse = Convert.ToString(dr["TeacherResponse"]),
                                TeacherResponseDate = Convert.ToString(dr["TeacherResponseDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                TeacherId = Convert.ToInt32(dr["TeacherId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                LessionName = Convert.ToString(dr["LessionName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LessionStatus = Convert.ToString(dr["LessionStatus"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // Code and RecordCount follow the row count exactly as in the first detail
                    // report.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }


        /// <summary>
        /// Class-wise report: the same summary row shape as GetStaffLessonReport, filtered by
        /// branch, date range, class and section instead of by staff.
        /// </summary>
        public ResponseLessonPlannerBO GetClassWiseLessonReport(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                // SectionId is added before ClassId here, the reverse of the detail reports.
                objSPParameters.Add("@SectionId", DbType.Int32, objLessonPlannerBO.SectionId, ParameterDirection.Input);
                objSPParameters.Add("@ClassId", DbType.Int32, objLessonPlannerBO.ClassId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getClassWiselessonReport]", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The same integer columns as the staff report must be non-null;
                            // Percentage and DesignationName stay text and DBNull in them becomes
                            // "".
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                NotDone = Convert.ToInt32(dr["NotDone"]),
                                done = Convert.ToInt32(dr["done"]),
                                Percentage = Convert.ToString(dr["Percentage"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                totalworkingdays = Convert.ToInt32(dr["totalworkingdays"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // Code and RecordCount come from the row count; responseObject always holds
                    // one wrapper, empty when no class or section matched.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }


        /// <summary>
        /// Subject-wise report: the same summary row shape as the other two reports, filtered only
        /// by branch, date range and SubjectId, so a single call can return rows for many classes,
        /// sections and staff.
        /// </summary>
        public ResponseLessonPlannerBO GetSubjectWiseStaffReport(LessonPlannerBO objLessonPlannerBO)
        {
            ResponseLessonPlannerBO apiresponse = null;
            try
            {
                Hashtable clientConnections = new Hashtable();
                clientConnections = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objDALService = new CommandExecutor((string)clientConnections["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "LessonPlanDateList" };
                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);
                objSPParameters.Add("@BranchId", DbType.Int32, objLessonPlannerBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objLessonPlannerBO.FromDate, ParameterDirection.Input);
                objSPParameters.Add("@ToDate", DbType.String, objLessonPlannerBO.ToDate, ParameterDirection.Input);
                objSPParameters.Add("@SubjectId", DbType.Int32, objLessonPlannerBO.SubjectId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objDALService.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getSubjectWiseReport]", ds, tableNames, objSPParameters);
                string ResponseCode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));
                List<LessonPlannerDateList1> objLessonPlannerDateList1 = new List<LessonPlannerDateList1>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row carries its own ClassId, SectionId and StaffId, which is
                            // how callers tell apart rows for the same subject; their integer
                            // fields must be non-null or the call returns code "0".
                            objLessonPlannerDateList1.Add(new LessonPlannerDateList1
                            {
                                NotDone = Convert.ToInt32(dr["NotDone"]),
                                done = Convert.ToInt32(dr["done"]),
                                Percentage = Convert.ToString(dr["Percentage"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                Subject = Convert.ToString(dr["Subject"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                totalworkingdays = Convert.ToInt32(dr["totalworkingdays"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                            });
                        }
                    }

                    List<LessonPlannerBO> objLessonPlannerBOList = new List<LessonPlannerBO>();
                    objLessonPlannerBOList.Add(new LessonPlannerBO
                    {
                        LessonPlannerDateList1 = objLessonPlannerDateList1
                    });
                    // As in every list reader here, the outcome is decided by the row count after
                    // mapping: rows give "1" with RecordCount, none give "0" with an empty list,
                    // and exceptions give "0" with a null responseObject.
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseObject = objLessonPlannerBOList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        apiresponse.responseCode = "1";
                        apiresponse.responseMessage = "Show Record";
                        apiresponse.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        apiresponse.responseCode = "0";
                        apiresponse.responseMessage = "Record not found";
                        apiresponse.RecordCount = 0;
                    }
                }
                else
                {
                    apiresponse = new ResponseLessonPlannerBO();
                    apiresponse.responseCode = "0";
                    apiresponse.responseMessage = "Returning value is null";
                    apiresponse.responseObject = null;
                    return apiresponse;
                }
            }
            catch (Exception ex)
            {
                apiresponse = new ResponseLessonPlannerBO();
                apiresponse.responseCode = "0";
                apiresponse.responseMessage = ex.Message;
                apiresponse.responseObject = null;
                return apiresponse;
            }
            return apiresponse;
        }
    }
}
