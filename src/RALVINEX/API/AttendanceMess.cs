/*
 * Moves mess attendance data between API callers and SQL Server stored procedures. Each method
 * that returns ResponseAttendanceMess reads the connection string from the ASP.NET application's
 * "Setting" table, fills an SpParameters set, runs a procedure through CommandExecutor and maps
 * the first result table into StudentAttendanceMessRecord or AbsentStudentList objects. The save
 * and send methods first flatten the incoming record list into DataTables that travel as
 * table-valued parameters. The send paths run that table through CommonSMSFunction before writing
 * the delivery results back. Each of these methods wraps its work in one try block, so any
 * exception ends as responseCode "0" with the exception text as the message. The class keeps
 * nothing between calls in its fields, and a single instance is reached through _getInstance.
 */
using BusinessLayer.RALVINEX.BO;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Collections;
using dal;
using BusinessLayer.CommonClass;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Exposes one shared instance. Each call returns its result lists in the response.
    /// </summary>
    public class AttendanceMess
    {
        /// <summary>
        /// Stays null until _getInstance is first read, and from then on holds the one instance
        /// that every later read returns.
        /// </summary>
        private static AttendanceMess attendanceMess;

        /// <summary>
        /// Creates the instance on the first read and hands back the same object afterwards.
        /// Sharing it is harmless to results because each method builds its own executor, parameter
        /// set, DataTables and result lists inside the call, so one caller's data never passes to
        /// another through this object.
        /// </summary>
        public static AttendanceMess _getInstance
        {
            get
            {
                if (attendanceMess == null)
                { 
                    attendanceMess = new AttendanceMess();
                }
                return attendanceMess;
            }
        }

        /// <summary>
        /// Not filled by the get and save calls, which build their own lists on each call.
        /// </summary>
        public List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord { get; set; }

        public ResponseAttendanceMess GetStudentForAttendanceMess(AttendanceMessBo objAttendanceMessBo)
        {
            // Created before the try so that the catch can fill and return it. A caller therefore
            // always receives a response object and never sees an exception from this method.
            ResponseAttendanceMess response = new ResponseAttendanceMess();
            try
            {
                int? BranchId;
                int? MessId;
                int? MessSlotId;
                int? ClassId = null;
                int? sectionId = null;
                BranchId = null;
                MessId = null;
                MessSlotId = null;

                // The request's filters are copied into nullable locals. The checks below turn a
                // null MessId or MessSlotId into DBNull.Value, so the procedure receives an
                // explicit SQL NULL for a filter the caller left out.
                BranchId = objAttendanceMessBo.BranchId;
                MessId = objAttendanceMessBo.MessId;
                MessSlotId = objAttendanceMessBo.MessSlotId;
                ClassId = objAttendanceMessBo.ClassId;
                sectionId = objAttendanceMessBo.sectionId;

                // The connection string is held in a Hashtable stored under "Setting" in
                // HttpContext.Current.Application, so this runs only inside an ASP.NET request
                // whose application has that entry. Without a current HTTP context or without the
                // "Setting" entry, this lookup throws, and the catch turns the failure into code
                // "0".
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();
                // Passed to ExecuteDataSet as the list of result table names. The code further
                // down reads the table by index as ds.Tables[0], not by this name.
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                
                // A null MessId goes to the procedure as SQL NULL and a set one goes as its int
                // value. MessSlotId follows the same pattern. BranchId below has no such check and
                // is handed over as the nullable value itself.
                if (MessId != null)
                {
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: MessId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: System.DBNull.Value, Direction: ParameterDirection.Input);
                }
                if (MessSlotId != null)
                {
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: MessSlotId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: System.DBNull.Value, Direction: ParameterDirection.Input);
                }
                spParams.Add(ParamName: "@BranchId", DataType: DbType.Int32,
                               Value: BranchId, Direction: ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters set by the procedure. They are read
                // back with GetOutputParamValue once the call returns, and @Rcode becomes
                // responseCode as a string, for example 1 becomes "1".
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                // Runs the procedure and fills ds. A database error, such as a rejected parameter
                // or a failed connection, skips everything below and goes straight to the catch,
                // so no partial list is returned.
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "Mess.getstudentforAttendance",
                                        ds, aTableNames, spParams);
                // Convert.ToString turns the boxed Int16 output into text. If the procedure leaves
                // the output as NULL, the result is an empty string rather than an exception.
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                // A new list for this call only. It is separate from the public property of the
                // same name, which this method never assigns.
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    // Each row maps one-to-one into a record. Columns read with a plain
                    // Convert.ToInt32 (StudentId, StudentMessId, MessSlotId, GenderId, classId,
                    // MessId) must hold numbers, because Convert.ToInt32 throws on DBNull and one
                    // such row fails the whole call. SectionId, RollNo, Absent and Present are
                    // guarded: a NULL cell gives 0, and a cell holding 4 is turned into "4" and
                    // then parsed to 4. Convert.ToString turns NULL text columns into empty
                    // strings. A column missing from the result throws when it is indexed.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMessId= Convert.ToInt32(dr["StudentMessId"]),
                                MessSlotId= Convert.ToInt32(dr["MessSlotId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId= Convert.ToInt32(dr["GenderId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessId=Convert.ToInt32(dr["MessId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Absent= dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Present = dr["Present"] == DBNull.Value || dr["Present"] == null ? 0 : Convert.ToInt32(dr["Present"].ToString()),
                                status= Convert.ToString(dr["status"])
                            });
                        }
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                    }
                }
                response.responseMessage = "Show Student AttendanceMess Record";
                List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                // The records are wrapped in a one-element list, so callers find the students at
                // responseObject[0].StudentAttendanceMessList. An empty result still produces that
                // single wrapper, holding an empty list.
                objAttendanceMessBoo.Add(new AttendanceMessBo()
                {
                    StudentAttendanceMessList = objStudentAttendanceMessRecord
                });
                response.responseCode = sCode;
                // Equals the number of records mapped, since each row either produces one record
                // or makes the call fail before this line runs.
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseObject = objAttendanceMessBoo;

            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // A failure at any step, including a missing column during mapping, leaves
                // responseObject unset, because that assignment is the last step in the try.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        public ResponseAttendanceMess GetStudentForAttendanceMessNew(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();
            try
            {
                int? BranchId;
                int? MessId;
                int? MessSlotId;
                int? ClassId = null;
                int? sectionId = null;
                BranchId = null;
                MessId = null;
                MessSlotId = null;

                // Only BranchId, MessId and MessSlotId from these locals reach the procedure. The
                // date comes directly from the request object further down.
                BranchId = objAttendanceMessBo.BranchId;
                MessId = objAttendanceMessBo.MessId;
                MessSlotId = objAttendanceMessBo.MessSlotId;
                ClassId = objAttendanceMessBo.ClassId;
                sectionId = objAttendanceMessBo.sectionId;

                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                // A missing mess or slot id is sent as SQL NULL, so the procedure receives every
                // parameter it is given on each call, whether or not the caller set that filter.
                if (MessId != null)
                {
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: MessId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: System.DBNull.Value, Direction: ParameterDirection.Input);
                }
                if (MessSlotId != null)
                {
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: MessSlotId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: System.DBNull.Value, Direction: ParameterDirection.Input);
                }
                // TodayDate must be a day-month-year string with dashes and two-digit day and
                // month (dd-MM-yyyy). It is parsed with the invariant culture and rewritten in
                // yyyy-MM-dd order, and the procedure receives that as a string. A value laid out
                // any other way, such as with slashes or a single-digit day, makes ParseExact
                // throw FormatException. A null TodayDate skips parsing and sends SQL NULL.
                if (objAttendanceMessBo.TodayDate != null)
                {
                    DateTime dFromDate = DateTime.ParseExact(objAttendanceMessBo.TodayDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string sFromDate = dFromDate.ToString("yyyy-MM-dd");
                    spParams.Add(ParamName: "@AttendanceDate", DataType: DbType.String,
                                   Value: sFromDate, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@AttendanceDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                }
                spParams.Add(ParamName: "@BranchId", DataType: DbType.Int32,
                               Value: BranchId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                // The only differences from the older method are this procedure name and the
                // @AttendanceDate parameter. The result columns read below are the same.
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetstudentforAttendanceNew",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The same field list and NULL rules as GetStudentForAttendanceMess. A
                            // change to one mapping usually needs the same change in the other so
                            // that both list methods keep returning matching records.
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMessId = Convert.ToInt32(dr["StudentMessId"]),
                                MessSlotId = Convert.ToInt32(dr["MessSlotId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Present = dr["Present"] == DBNull.Value || dr["Present"] == null ? 0 : Convert.ToInt32(dr["Present"].ToString()),
                                status = Convert.ToString(dr["status"])
                            });
                        }
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                    }
                }
                response.responseMessage = "Show Student AttendanceMess Record";
                List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                objAttendanceMessBoo.Add(new AttendanceMessBo()
                {
                    StudentAttendanceMessList = objStudentAttendanceMessRecord
                });
                response.responseCode = sCode;
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseObject = objAttendanceMessBoo;

            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        public ResponseAttendanceMess GetStudentAttendanceReportMess(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();
            try
            {
                int? BranchId;
                int? MessId;
                int? MessSlotId;
                int? ClassId = null;
                int? sectionId = null;
                BranchId = null;
                MessId = null;
                MessSlotId = null;

                BranchId = objAttendanceMessBo.BranchId;
                MessId = objAttendanceMessBo.MessId;
                MessSlotId = objAttendanceMessBo.MessSlotId;
                ClassId = objAttendanceMessBo.ClassId;
                sectionId = objAttendanceMessBo.sectionId;

                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // Action is sent as given. Both the date branch below and the procedure depend on
                // its value, so a null Action fails at the ToLower call before any database work
                // is done.
                spParams.Add(ParamName: "@Action", DataType: DbType.String,
                                Value: objAttendanceMessBo.Action,
                                Direction: ParameterDirection.Input);
                if (MessId != null)
                {
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: MessId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: System.DBNull.Value, Direction: ParameterDirection.Input);
                }
                if (MessSlotId != null)
                {
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: MessSlotId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: System.DBNull.Value, Direction: ParameterDirection.Input);
                }
                // ToLower makes the comparison case-insensitive, so "GetReport" and "GETREPORT"
                // both take this branch. In that branch, FromDate and ToDate are both required
                // dd-MM-yyyy strings, and each is reordered to yyyy-MM-dd. A null or differently
                // laid out value throws before the procedure runs.
                if (objAttendanceMessBo.Action.ToLower()== "getreport"){
                    DateTime dFromDate = DateTime.ParseExact(objAttendanceMessBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dToDate = DateTime.ParseExact(objAttendanceMessBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string sFromDate = dFromDate.ToString("yyyy-MM-dd");
                    string sToDate = dToDate.ToString("yyyy-MM-dd");
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String,
                                   Value: sFromDate, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String,
                                   Value: sToDate, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                }
                // BranchId is sent without a null check, after the action, mess, slot and date
                // parameters.
                spParams.Add(ParamName: "@BranchId", DataType: DbType.Int32,
                               Value: BranchId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "Mess.GetMessStudentAttendanceReport",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // status is filled from the Attendance column, the same source as the
                            // Attendance property, so both carry the same text. UploadDate goes
                            // through Convert.ToString, so its format depends on the column's
                            // type; for a date column it also depends on the server's current
                            // culture.
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMessId = Convert.ToInt32(dr["StudentMessId"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                Attendance = Convert.ToString(dr["Attendance"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessSlotId = Convert.ToInt32(dr["MessSlotId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                status = Convert.ToString(dr["Attendance"])
                            });
                        }
                    }
                    else
                    {
                        // With no rows the list stays empty and RecordCount becomes 0. The
                        // procedure's @Rcode is still copied into responseCode below.
                        response.responseMessage = "Student record not exist in database";
                    }
                }
                response.responseMessage = "Show Student AttendanceMess Record";
                List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                objAttendanceMessBoo.Add(new AttendanceMessBo()
                {
                    StudentAttendanceMessList = objStudentAttendanceMessRecord
                });
                response.responseCode = sCode;
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseObject = objAttendanceMessBoo;

            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Handles three actions against PTCSMS.AddStudentAttendance. "save" sends the submitted
        /// marks as a history table. "get" sends an empty table with the same filters. "date" also
        /// sends an empty table, together with a parsed date range. Before it branches, the method
        /// always builds two tables from the request: Stream numbers the selected sections and
        /// StreamList flattens each submitted record. The procedure's first result table is mapped
        /// into full records that include the SMS and notification delivery fields.
        /// </summary>
        public ResponseAttendanceMess SaveUpdateAttendanceMess(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                // Stream carries RowNo and SectionId and is sent as the @SectionList table-valued
                // parameter. Rows of a structured parameter are matched to the table type by
                // column position, so these two columns must stay in this order.
                DataTable Stream = new DataTable();
                Stream.Columns.Add("RowNo");
                Stream.Columns.Add("SectionId");
                // StreamList mirrors StudentAttendanceMessRecord in a fixed column order. Rows are
                // added by position below, so a column added here needs a value at the same
                // position in Rows.Add, or every later value shifts by one column. The columns are
                // created without a type, so they hold strings and each value is stored as its
                // string form.
                DataTable StreamList = new DataTable();
                StreamList.Columns.Add("studentId");
                StreamList.Columns.Add("StudentName");
                StreamList.Columns.Add("FatherName");
                StreamList.Columns.Add("RollNo");
                StreamList.Columns.Add("EnrollmentNo");
                StreamList.Columns.Add("MessName");
                StreamList.Columns.Add("MessId");
                StreamList.Columns.Add("MessSlotName");
                StreamList.Columns.Add("MessSlotId");
                StreamList.Columns.Add("ClassName");
                StreamList.Columns.Add("classId");
                StreamList.Columns.Add("sectionName");
                StreamList.Columns.Add("sectionId");
                StreamList.Columns.Add("MobileNo1");
                StreamList.Columns.Add("MobileNo2");
                StreamList.Columns.Add("usedApp");
                StreamList.Columns.Add("UsedSMS");
                StreamList.Columns.Add("PTCSMS");
                StreamList.Columns.Add("Present");
                StreamList.Columns.Add("absent");
                StreamList.Columns.Add("holiday");
                StreamList.Columns.Add("leave");
                StreamList.Columns.Add("leaveResion");
                StreamList.Columns.Add("Message");
                StreamList.Columns.Add("SentMessageTemplate");
                StreamList.Columns.Add("title");
                StreamList.Columns.Add("smsResponse");
                StreamList.Columns.Add("sentSMS");
                StreamList.Columns.Add("sentNotification");
                StreamList.Columns.Add("NotificationResponse");
                StreamList.Columns.Add("GameLeave");
                StreamList.Columns.Add("SummerVacation");
                StreamList.Columns.Add("Pending");

                // RowNo counts from 1 in list order. For example, sections with ids 7, 9 and 12
                // become the rows (1, 7), (2, 9) and (3, 12). SectionList is enumerated for every
                // action, so it must not be null. An empty list sends an empty section table.
                int SectionCount = 1;
                foreach (SectionMaster item in objAttendanceMessBo.SectionList)
                {
                    Stream.Rows.Add(SectionCount, item.SectionId);
                    SectionCount = SectionCount + 1;
                }

                // One row per submitted record, in the column order above. The two "" values fill
                // the smsResponse and NotificationResponse positions, so those columns start out
                // blank. A null StudentAttendanceMessList throws here and the call returns code
                // "0".
                foreach (StudentAttendanceMessRecord item in objAttendanceMessBo.StudentAttendanceMessList)
                {
                    StreamList.Rows.Add(
                                                item.StudentId,
                                                item.StudentName,
                                                item.FatherName,
                                                item.RollNo,
                                                item.EnrollmentNo,
                                                item.MessName,
                                                item.MessId,
                                                item.MessSlotName,
                                                item.MessSlotId,
                                                item.ClassName,
                                                item.ClassId,
                                                item.SectionName,
                                                item.SectionId,
                                                item.MobileNo1,
                                                item.MobileNo2,
                                                item.usedApp,
                                                item.UsedSMS,
                                                item.PTCSMS,
                                                item.Present,
                                                item.Absent,
                                                item.Holiday,
                                                item.Leave,
                                                item.LeaveResion,
                                                item.Message,
                                                item.SentMessageTemplate,
                                                item.Title,
                                                "",
                                                item.SentSMS,
                                                item.SentNotification,
                                                "",
                                                item.GameLeave,
                                                item.SummerVacation,
                                                item.Pending
                                        );
                }
                // DtStatus starts as a table with no columns. Each branch below either replaces it
                // or gives it columns before it is sent as @tpMarkAttendanceHistory.
                DataSet ds = new DataSet();
                DataTable DtStatus = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add(ParamName: "@Action", DataType: DbType.String,
                                Value: objAttendanceMessBo.Action,
                                Direction: ParameterDirection.Input);
                // Action is compared case-sensitively with ==, so only the exact strings "save",
                // "get" and "date" choose a branch. Any other value, including "Save", sends just
                // @Action and the two output parameters.
                if (objAttendanceMessBo.Action == "save")
                {
                    // returndbExecutableColumnOnly reduces StreamList to six columns: StudentId,
                    // Present, Absent, Message, Title and MobileNo. StreamList's names such as
                    // "studentId", "absent" and "title" still resolve there, because a DataTable
                    // column lookup by name falls back to a case-insensitive match when there is
                    // no exact one.
                    DtStatus = returndbExecutableColumnOnly(StreamList);
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessSlotId, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: objAttendanceMessBo.CreatedBy, Direction: ParameterDirection.Input);
                    // Only the "save" branch records an address, taken from
                    // CommonMethods.GetIPAddress. The "get" and "date" branches send SQL NULL for
                    // @ipAddress.
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: CommonMethods.GetIPAddress(), Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                else if (objAttendanceMessBo.Action == "get")
                {
                    // For "get", the history table is built empty but with the seventeen columns
                    // that returndbExecutableColumnOnly1 produces. The structured parameter
                    // therefore carries a schema and no rows, while the id filters and the section
                    // table are still sent.
                    DtStatus.Columns.Add("studentId");
                    DtStatus.Columns.Add("persent");
                    DtStatus.Columns.Add("absent");
                    DtStatus.Columns.Add("holiday");
                    DtStatus.Columns.Add("leave");
                    DtStatus.Columns.Add("leaveResion");
                    DtStatus.Columns.Add("Message");
                    DtStatus.Columns.Add("SentMessageTemplate");
                    DtStatus.Columns.Add("title");
                    DtStatus.Columns.Add("smsResponse");
                    DtStatus.Columns.Add("sentSMS");
                    DtStatus.Columns.Add("sentNotification");
                    DtStatus.Columns.Add("NotificationResponse");
                    DtStatus.Columns.Add("MobileNo");
                    DtStatus.Columns.Add("GameLeave");
                    DtStatus.Columns.Add("SummerVacation");
                    DtStatus.Columns.Add("Pending");
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessSlotId, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: objAttendanceMessBo.CreatedBy, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                else if (objAttendanceMessBo.Action == "date")
                {
                    // "date" builds the same empty seventeen-column history table as "get". Only
                    // the date range that follows sets it apart.
                    DtStatus.Columns.Add("studentId");
                    DtStatus.Columns.Add("persent");
                    DtStatus.Columns.Add("absent");
                    DtStatus.Columns.Add("holiday");
                    DtStatus.Columns.Add("leave");
                    DtStatus.Columns.Add("leaveResion");
                    DtStatus.Columns.Add("Message");
                    DtStatus.Columns.Add("SentMessageTemplate");
                    DtStatus.Columns.Add("title");
                    DtStatus.Columns.Add("smsResponse");
                    DtStatus.Columns.Add("sentSMS");
                    DtStatus.Columns.Add("sentNotification");
                    DtStatus.Columns.Add("NotificationResponse");
                    DtStatus.Columns.Add("MobileNo");
                    DtStatus.Columns.Add("GameLeave");
                    DtStatus.Columns.Add("SummerVacation");
                    DtStatus.Columns.Add("Pending");
                    // FromDate and ToDate are both required in dd-MM-yyyy form and are sent as
                    // yyyy-MM-dd text. A null value, or one laid out differently, throws before
                    // the procedure runs, so nothing reaches the database.
                    DateTime dFromDate = DateTime.ParseExact(objAttendanceMessBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dToDate = DateTime.ParseExact(objAttendanceMessBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string sFromDate = dFromDate.ToString("yyyy-MM-dd");
                    string sToDate = dToDate.ToString("yyyy-MM-dd");
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: sFromDate, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: sToDate, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessSlotId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: objAttendanceMessBo.CreatedBy, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                // The output parameters are added after the branch, so every action, including one
                // that matched no branch, gets @Rcode and @Rmessage back.
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddStudentAttendance",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                // This mapping has no NULL guards. SectionId, RollNo, Absent, Present, Leave,
                // Holiday, GameLeave, SummerVacation and Pending, like the id columns, must hold
                // numbers, or the whole call fails with code "0". The result must also contain the
                // delivery columns (SentSMS, SMSResponse, SentMessageTemplate, SentNotification,
                // NotificationResponse, Message), which the student list methods above do not
                // read.
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                MessSlotId= Convert.ToInt32(dr["MessSlotId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Message = Convert.ToString(dr["Message"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"])
                            });
                        }
                        // Unlike the list methods, the wrapper, the code and the procedure's own
                        // message are set only when rows came back. With no rows, the response
                        // gets the fixed not-found text, RecordCount 0 and code "0", whatever
                        // @Rcode returned.
                        List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                        objAttendanceMessBoo.Add(new AttendanceMessBo()
                        {
                            StudentAttendanceMessList = objStudentAttendanceMessRecord
                        });
                        response.responseCode = sCode;
                        response.responseMessage = sMessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = objAttendanceMessBoo;
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        public ResponseAttendanceMess SaveUpdateAttendanceMessNew(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                DataTable Stream = new DataTable();
                Stream.Columns.Add("RowNo");
                Stream.Columns.Add("SectionId");
                DataTable StreamList = new DataTable();
                // Thirty-six columns, starting with StudentMessId, then studentId, then the gender
                // pair. Rows.Add below supplies values in exactly this order, so the two lists
                // have to change together.
                StreamList.Columns.Add("StudentMessId");
                StreamList.Columns.Add("studentId");
                StreamList.Columns.Add("StudentName");
                StreamList.Columns.Add("FatherName");
                StreamList.Columns.Add("GenderId");
                StreamList.Columns.Add("Gender");
                StreamList.Columns.Add("RollNo");
                StreamList.Columns.Add("EnrollmentNo");
                StreamList.Columns.Add("MessName");
                StreamList.Columns.Add("MessId");
                StreamList.Columns.Add("MessSlotName");
                StreamList.Columns.Add("MessSlotId");
                StreamList.Columns.Add("ClassName");
                StreamList.Columns.Add("classId");
                StreamList.Columns.Add("sectionName");
                StreamList.Columns.Add("sectionId");
                StreamList.Columns.Add("MobileNo1");
                StreamList.Columns.Add("MobileNo2");
                StreamList.Columns.Add("usedApp");
                StreamList.Columns.Add("UsedSMS");
                StreamList.Columns.Add("PTCSMS");
                StreamList.Columns.Add("Present");
                StreamList.Columns.Add("Absent");
                StreamList.Columns.Add("holiday");
                StreamList.Columns.Add("leave");
                StreamList.Columns.Add("leaveResion");
                StreamList.Columns.Add("Message");
                StreamList.Columns.Add("SentMessageTemplate");
                StreamList.Columns.Add("Title");
                StreamList.Columns.Add("smsResponse");
                StreamList.Columns.Add("sentSMS");
                StreamList.Columns.Add("sentNotification");
                StreamList.Columns.Add("NotificationResponse");
                StreamList.Columns.Add("GameLeave");
                StreamList.Columns.Add("SummerVacation");
                StreamList.Columns.Add("Pending");

                // StudentAttendanceMessList is the only collection read from the request in this
                // method, and it must not be null. Each record becomes one row, with blanks in
                // smsResponse and NotificationResponse.
                foreach (StudentAttendanceMessRecord item in objAttendanceMessBo.StudentAttendanceMessList)
                {
                    StreamList.Rows.Add(
                                                item.StudentMessId,
                                                item.StudentId,
                                                item.StudentName,
                                                item.FatherName,
                                                item.GenderId,
                                                item.Gender,
                                                item.RollNo,
                                                item.EnrollmentNo,
                                                item.MessName,
                                                item.MessId,
                                                item.MessSlotName,
                                                item.MessSlotId,
                                                item.ClassName,
                                                item.ClassId,
                                                item.SectionName,
                                                item.SectionId,
                                                item.MobileNo1,
                                                item.MobileNo2,
                                                item.usedApp,
                                                item.UsedSMS,
                                                item.PTCSMS,
                                                item.Present,
                                                item.Absent,
                                                item.Holiday,
                                                item.Leave,
                                                item.LeaveResion,
                                                item.Message,
                                                item.SentMessageTemplate,
                                                item.Title,
                                                "",
                                                item.SentSMS,
                                                item.SentNotification,
                                                "",
                                                item.GameLeave,
                                                item.SummerVacation,
                                                item.Pending
                                        );
                }
                DataSet ds = new DataSet();
                DataTable DtStatus = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add(ParamName: "@Action", DataType: DbType.String,
                                Value: objAttendanceMessBo.Action,
                                Direction: ParameterDirection.Input);
                // Unlike SaveUpdateAttendanceMess, this "save" sends no @ClassId and no
                // @SectionList. The class and section of each student travel only inside
                // StreamList, and of those only the six projected columns reach the procedure.
                if (objAttendanceMessBo.Action == "save")
                {
                    // The reduction leaves StudentMessId, gender and mess columns behind. The
                    // history table holds just StudentId, Present, Absent, Message, Title and
                    // MobileNo (taken from MobileNo1).
                    DtStatus = returndbExecutableColumnOnly(StreamList);
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@MessId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@MessSlotId", DataType: DbType.Int32, Value: objAttendanceMessBo.MessSlotId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: objAttendanceMessBo.CreatedBy, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: CommonMethods.GetIPAddress(), Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                // Called for every Action. For anything other than "save", the procedure receives
                // only @Action, @Rcode and @Rmessage.
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddStudentAttendance2Mess",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The same field list and NULL guards as GetStudentForAttendanceMess.
                            // SectionId, RollNo, Absent and Present become 0 when NULL, while the
                            // id columns, StudentMessId and GenderId still need numbers.
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                StudentMessId = Convert.ToInt32(dr["StudentMessId"]),
                                MessSlotId = Convert.ToInt32(dr["MessSlotId"]),
                                MessSlotName = Convert.ToString(dr["MessSlotName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MessName = Convert.ToString(dr["MessName"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Present = dr["Present"] == DBNull.Value || dr["Present"] == null ? 0 : Convert.ToInt32(dr["Present"].ToString()),
                                status = Convert.ToString(dr["status"])
                            });
                        }
                        // Rows returned means the procedure's code and message are passed on. No
                        // rows means the fixed not-found text with code "0" and RecordCount 0.
                        List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                        objAttendanceMessBoo.Add(new AttendanceMessBo()
                        {
                            StudentAttendanceMessList = objStudentAttendanceMessRecord
                        });
                        response.responseCode = sCode;
                        response.responseMessage = sMessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = objAttendanceMessBoo;
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Sends SMS or app notifications for a submitted attendance list and stores the outcome.
        /// The records are flattened into StreamList and handed, together with ComposeSMSOption,
        /// PageName, SentType and BranchId, to sendSMSandNotification. The first table it returns
        /// is cut down to six columns and written through
        /// PTCSMS.UpdateAttendanceSMSandNotificationSetting. Only the procedure's code and message
        /// come back, and responseObject is set to null.
        /// </summary>
        public ResponseAttendanceMess SendAttendanceMessNotification(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                DataTable Stream = new DataTable();
                Stream.Columns.Add("RowNo");
                Stream.Columns.Add("SectionId");
                DataTable StreamList = new DataTable();
                // The column order starts with StudentMessId and studentId. The delivery columns
                // at the end (smsResponse, sentSMS, sentNotification, NotificationResponse) are
                // the ones the send helper works with.
                StreamList.Columns.Add("StudentMessId");
                StreamList.Columns.Add("studentId");
                StreamList.Columns.Add("StudentName");
                StreamList.Columns.Add("FatherName");
                StreamList.Columns.Add("GenderId");
                StreamList.Columns.Add("Gender");
                StreamList.Columns.Add("RollNo");
                StreamList.Columns.Add("EnrollmentNo");
                StreamList.Columns.Add("ClassName");
                StreamList.Columns.Add("classId");
                StreamList.Columns.Add("sectionName");
                StreamList.Columns.Add("sectionId");
                StreamList.Columns.Add("MobileNo1");
                StreamList.Columns.Add("MobileNo2");
                StreamList.Columns.Add("usedApp");
                StreamList.Columns.Add("UsedSMS");
                StreamList.Columns.Add("PTCSMS");
                StreamList.Columns.Add("Present");
                StreamList.Columns.Add("absent");
                StreamList.Columns.Add("holiday");
                StreamList.Columns.Add("leave");
                StreamList.Columns.Add("leaveResion");
                StreamList.Columns.Add("Message");
                StreamList.Columns.Add("SentMessageTemplate");
                StreamList.Columns.Add("title");
                StreamList.Columns.Add("smsResponse");
                StreamList.Columns.Add("sentSMS");
                StreamList.Columns.Add("sentNotification");
                StreamList.Columns.Add("NotificationResponse");
                StreamList.Columns.Add("GameLeave");
                StreamList.Columns.Add("SummerVacation");
                StreamList.Columns.Add("Pending");

                int SectionCount = 1;
                // SectionList is enumerated here, so a null list fails the call with code "0"
                // before any message goes out.
                foreach (SectionMaster item in objAttendanceMessBo.SectionList)
                {
                    Stream.Rows.Add(SectionCount, item.SectionId);
                    SectionCount = SectionCount + 1;
                }

                // StudentAttendanceMessList must not be null. Each record becomes one row handed
                // to the send helper, with blank smsResponse and NotificationResponse values.
                foreach (StudentAttendanceMessRecord item in objAttendanceMessBo.StudentAttendanceMessList)
                {
                    StreamList.Rows.Add(
                                                item.StudentMessId,
                                                item.StudentId,
                                                item.StudentName,
                                                item.GenderId,
                                                item.Gender,
                                                item.FatherName,
                                                item.RollNo,
                                                item.EnrollmentNo,
                                                item.ClassName,
                                                item.ClassId,
                                                item.SectionName,
                                                item.SectionId,
                                                item.MobileNo1,
                                                item.MobileNo2,
                                                item.usedApp,
                                                item.UsedSMS,
                                                item.PTCSMS,
                                                item.Present,
                                                item.Absent,
                                                item.Holiday,
                                                item.Leave,
                                                item.LeaveResion,
                                                item.Message,
                                                item.SentMessageTemplate,
                                                item.Title,
                                                "",
                                                item.SentSMS,
                                                item.SentNotification,
                                                "",
                                                item.GameLeave,
                                                item.SummerVacation,
                                                item.Pending
                                        );
                }
                DataSet ds = new DataSet();
                DataTable DtStatus = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                // sendSMSandNotification returns null when CommonSMSFunction throws. The
                // ds.Tables[0] access on the next line then throws NullReferenceException, the
                // catch reports it with code "0", and nothing is written back.
                ds = sendSMSandNotification(StreamList, objAttendanceMessBo.ComposeSMSOption, objAttendanceMessBo.PageName
                                        , objAttendanceMessBo.SentType, objAttendanceMessBo.BranchId);

                // The table returned by CommonSMSFunction must still contain StudentId, Present,
                // Absent, Message, Title and MobileNo1, or the projection throws ArgumentException
                // when it indexes the missing column.
                DtStatus = returndbExecutableColumnOnly(ds.Tables[0]);

                // Only @ToDate (as SQL NULL), the history table and the outputs are sent.
                // ExecuteDBQuery is given no DataSet, so the output parameters are all that
                // reaches the response from this procedure.
                spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                   Value: DtStatus, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDBQuery(CommandType.StoredProcedure, "PTCSMS.UpdateAttendanceSMSandNotificationSetting", spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                // On success the response holds just the procedure's code and message. Callers get
                // no record list back from a send.
                response.responseCode = sCode;
                response.responseMessage = sMessage;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Sends attendance notifications for a branch without a list from the caller. The students
        /// come from PTCSMS.getStudentAttendanceMessRecordToSendNotification and are sent as app
        /// notifications using the primary compose option. The delivery results then go to
        /// PTCSMS.[UpdateAttendanceMessSMSandNotificationAutomatically]. Only BranchId is read from
        /// the request.
        /// </summary>
        public ResponseAttendanceMess SendAttendanceMessNotificationAutomatically(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                DataSet ds = new DataSet();
                DataTable StreamList = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                DataSet dsStudentList = new DataSet();
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                // @BranchId is declared with DbType.String while the int BranchId is passed as its
                // value, so it is sent as a string parameter, not as the Int32 used elsewhere.
                spParams.Add(ParamName: "@BranchId", DataType: DbType.String,
                                Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                // The first result table is used directly as the send list, so it must contain the
                // columns that the send helper and returndbExecutableColumnOnly1 read, including
                // studentId, Message, title and MobileNo1.
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getStudentAttendanceMessRecordToSendNotification",
                                        dsStudentList, aTableNames, spParams);

                // With no rows nothing is sent and the second procedure is never called. The
                // response then goes back as constructed, with no responseCode or responseMessage
                // set.
                if (dsStudentList.Tables[0].Rows.Count > 0)
                {
                    // The compose option, page name and send type are fixed here as "Primary",
                    // "AttendanceMess_List" and "App", not taken from the request as in the manual
                    // send methods.
                    ds = sendSMSandNotification(dsStudentList.Tables[0], "Primary", "AttendanceMess_List"
                                            , "App", objAttendanceMessBo.BranchId);
                    // returndbExecutableColumnOnly1 keeps the delivery fields and MobileNo1, but
                    // writes "0" for every attendance flag and "" for the leave reason, so this
                    // write-back carries no attendance marks. If the send helper returned null,
                    // the ds.Tables[0] access throws and the catch reports code "0".
                    StreamList = returndbExecutableColumnOnly1(ds.Tables[0]);

                    // A new executor and parameter set are created so that the @BranchId input of
                    // the lookup call is not passed to the update procedure.
                    CEQuery = new CommandExecutor(ConnectionString, true);

                    spParams = new SpParameters(RdbmsType.SqlServer);

                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                       Value: StreamList, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                    spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                    CEQuery.ExecuteDBQuery(CommandType.StoredProcedure, "PTCSMS.[UpdateAttendanceMessSMSandNotificationAutomatically]", spParams);
                    string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                    string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                    response.responseCode = sCode;
                    response.responseMessage = sMessage;
                    response.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Follows the same send-and-record flow as SendAttendanceMessNotification, but StreamList
        /// has no StudentMessId, gender or mess columns, and the results go to
        /// PTCSMS.UpdateAttendanceMessSMSandNotificationSetting. The response again carries only
        /// the procedure's code and message.
        /// </summary>
        public ResponseAttendanceMess SendAttendanceMessSms(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                DataTable Stream = new DataTable();
                Stream.Columns.Add("RowNo");
                Stream.Columns.Add("SectionId");
                DataTable StreamList = new DataTable();
                // Twenty-nine columns in this order, starting with studentId. The values passed to
                // Rows.Add below follow the same positions.
                StreamList.Columns.Add("studentId");
                StreamList.Columns.Add("StudentName");
                StreamList.Columns.Add("FatherName");
                StreamList.Columns.Add("RollNo");
                StreamList.Columns.Add("EnrollmentNo");
                StreamList.Columns.Add("ClassName");
                StreamList.Columns.Add("classId");
                StreamList.Columns.Add("sectionName");
                StreamList.Columns.Add("sectionId");
                StreamList.Columns.Add("MobileNo1");
                StreamList.Columns.Add("MobileNo2");
                StreamList.Columns.Add("usedApp");
                StreamList.Columns.Add("UsedSMS");
                StreamList.Columns.Add("PTCSMS");
                StreamList.Columns.Add("Present");
                StreamList.Columns.Add("absent");
                StreamList.Columns.Add("holiday");
                StreamList.Columns.Add("leave");
                StreamList.Columns.Add("leaveResion");
                StreamList.Columns.Add("Message");
                StreamList.Columns.Add("SentMessageTemplate");
                StreamList.Columns.Add("title");
                StreamList.Columns.Add("smsResponse");
                StreamList.Columns.Add("sentSMS");
                StreamList.Columns.Add("sentNotification");
                StreamList.Columns.Add("NotificationResponse");
                StreamList.Columns.Add("GameLeave");
                StreamList.Columns.Add("SummerVacation");
                StreamList.Columns.Add("Pending");

                int SectionCount = 1;
                // SectionList must not be null here, even though the send uses only StreamList.
                foreach (SectionMaster item in objAttendanceMessBo.SectionList)
                {
                    Stream.Rows.Add(SectionCount, item.SectionId);
                    SectionCount = SectionCount + 1;
                }

                foreach (StudentAttendanceMessRecord item in objAttendanceMessBo.StudentAttendanceMessList)
                {
                    // One row per submitted record. The message text and template come from the
                    // request, and the two response positions start blank.
                    StreamList.Rows.Add(
                                                item.StudentId,
                                                item.StudentName,
                                                item.FatherName,
                                                item.RollNo,
                                                item.EnrollmentNo,
                                                item.ClassName,
                                                item.ClassId,
                                                item.SectionName,
                                                item.SectionId,
                                                item.MobileNo1,
                                                item.MobileNo2,
                                                item.usedApp,
                                                item.UsedSMS,
                                                item.PTCSMS,
                                                item.Present,
                                                item.Absent,
                                                item.Holiday,
                                                item.Leave,
                                                item.LeaveResion,
                                                item.Message,
                                                item.SentMessageTemplate,
                                                item.Title,
                                                "",
                                                item.SentSMS,
                                                item.SentNotification,
                                                "",
                                                item.GameLeave,
                                                item.SummerVacation,
                                                item.Pending
                                        );
                }
                DataSet ds = new DataSet();
                DataTable DtStatus = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                ds = sendSMSandNotification(StreamList, objAttendanceMessBo.ComposeSMSOption, objAttendanceMessBo.PageName
                                        , objAttendanceMessBo.SentType, objAttendanceMessBo.BranchId);

                // The send helper's result is reduced to the six history columns. A null result
                // from a failed send makes this line throw, which ends the call with code "0" and
                // no write-back.
                DtStatus = returndbExecutableColumnOnly(ds.Tables[0]);

                spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                   Value: DtStatus, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                // Only @ToDate (as SQL NULL), @tpMarkAttendanceHistory and the outputs are sent.
                // No result set is read.
                CEQuery.ExecuteDBQuery(CommandType.StoredProcedure, "PTCSMS.UpdateAttendanceMessSMSandNotificationSetting", spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                response.responseCode = sCode;
                response.responseMessage = sMessage; 
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Projects a table of sent messages onto the seventeen-column history shape used by the
        /// automatic notification write-back. studentId, the message and delivery fields and
        /// MobileNo (copied from MobileNo1) are taken over as strings. persent, absent, holiday,
        /// leave, GameLeave, SummerVacation and Pending are fixed at "0", and leaveResion at "".
        /// Each input row gives one output row in the same order. NULL cells become empty strings
        /// through ToString, and a missing source column throws ArgumentException.
        /// </summary>
        public DataTable returndbExecutableColumnOnly1(System.Data.DataTable AttendanceMessRecordDt)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("studentId");
            dt.Columns.Add("persent");
            dt.Columns.Add("absent");
            dt.Columns.Add("holiday");
            dt.Columns.Add("leave");
            dt.Columns.Add("leaveResion");
            dt.Columns.Add("Message");
            dt.Columns.Add("SentMessageTemplate");
            dt.Columns.Add("title");
            dt.Columns.Add("smsResponse");
            dt.Columns.Add("sentSMS");
            dt.Columns.Add("sentNotification");
            dt.Columns.Add("NotificationResponse");
            dt.Columns.Add("MobileNo");
            dt.Columns.Add("GameLeave");
            dt.Columns.Add("SummerVacation");
            dt.Columns.Add("Pending");

            foreach (DataRow dr in AttendanceMessRecordDt.Rows)
            {
                // Values are listed by position and must follow the column order above. For
                // example, a row for student 15 with MobileNo1 "98..." gives ("15", "0", "0", "0",
                // "0", "", Message, template, title, smsResponse, sentSMS, sentNotification,
                // NotificationResponse, "98...", "0", "0", "0").
                dt.Rows.Add(
                                        dr["studentId"].ToString(),
                                        "0",
                                        "0",
                                        "0",
                                        "0",
                                        "",
                                        dr["Message"].ToString(),
                                        dr["SentMessageTemplate"].ToString(),
                                        dr["title"].ToString(),
                                        dr["smsResponse"].ToString(),
                                        dr["sentSMS"].ToString(),
                                        dr["sentNotification"].ToString(),
                                        dr["NotificationResponse"].ToString(),
                                        dr["MobileNo1"].ToString(),
                                        "0",
                                        "0",
                                        "0"
                                );
            }
            return dt;
        }

        /// <summary>
        /// Reduces any attendance table to the six columns StudentId, Present, Absent, Message,
        /// Title and MobileNo, with MobileNo copied from MobileNo1. It serves both the save methods
        /// (fed from StreamList) and the manual send methods (fed from the send helper's result).
        /// Column names are found case-insensitively when no exact match exists, so "studentId" and
        /// "absent" in StreamList resolve. For example, a row for student 15 with Present 1 and
        /// Absent 0 becomes ("15", "1", "0", Message, Title, MobileNo1).
        /// </summary>
        public DataTable returndbExecutableColumnOnly(System.Data.DataTable AttendanceMessRecordDt)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("StudentId");
            dt.Columns.Add("Present");
            dt.Columns.Add("Absent");
            dt.Columns.Add("Message");
            dt.Columns.Add("Title");
            dt.Columns.Add("MobileNo");

            // Output rows keep the input order and count, so an empty input gives an empty table
            // that still has the six columns.
            foreach (DataRow dr in AttendanceMessRecordDt.Rows)
            {
                dt.Rows.Add(
                                        dr["StudentId"].ToString(),
                                        dr["Present"].ToString(),
                                        dr["Absent"].ToString(),
                                        dr["Message"].ToString(),
                                        dr["Title"].ToString(),
                                        dr["MobileNo1"].ToString()
                                );
            }
            return dt;
        }

        /// <summary>
        /// Wraps CommonSMSFunction.SendSMSAndNotification and adds the fixed labels
        /// "AttendanceMess" and "AttendanceMess_List" as its last two arguments. Any exception from
        /// the send is caught here and turned into a null return, so callers see a failed send only
        /// as null and must not read Tables[0] without expecting that.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dsMessStudentrecord = new DataSet();
            DataTable dsStudentListClosed = studentRecord.Clone();
            try
            {
                CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                dsMessStudentrecord = objCommonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId,"AttendanceMess", "AttendanceMess_List");
            }
            catch (Exception ex)
            {
                // The exception details are dropped at this point. The caller's own catch reports
                // only the later NullReferenceException text, not the send error.
                dsMessStudentrecord = null;
            }
            return dsMessStudentrecord;
        }

        /// <summary>
        /// Loads students for attendance by period and subject. ClassId (sent as SQL NULL when
        /// missing), SectionId, SubjectId, PeriodId and BranchId go to
        /// PTCSMS.getstudentforAttendanceMessWithSubjectIdandPeriodId. The mapping adds period and
        /// subject ids and names, and guards every numeric column except StudentId and classId
        /// against NULL by turning it into 0.
        /// </summary>
        public ResponseAttendanceMess getstudentforAttendanceMessWithSubjectIdandPeriodId(AttendanceMessBo objectAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();
            try
            {
                int? BranchId;
                int? ClassId;
                int? SectionId = 0;
                int? SubjectId;
                int? PeriodId;
                BranchId = null;
                ClassId = null;
                // SectionId is read from the request's SectionId member, not the lower-case
                // sectionId that the mess methods use.
                BranchId = objectAttendanceMessBo.BranchId;
                ClassId = objectAttendanceMessBo.ClassId;
                SectionId = objectAttendanceMessBo.SectionId;
                SubjectId = objectAttendanceMessBo.SubjectId;
                PeriodId = objectAttendanceMessBo.PeriodId;
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                // Only ClassId is turned into DBNull.Value when null. SectionId, SubjectId,
                // PeriodId and BranchId are passed as the nullable values themselves.
                if (ClassId != null)
                {
                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32,
                                    Value: ClassId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                }
                spParams.Add(ParamName: "@SectionId", DataType: DbType.Int32,
                               Value: SectionId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32,
                                Value: SubjectId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32,
                               Value: PeriodId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@BranchId", DataType: DbType.Int32,
                               Value: BranchId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getstudentforAttendanceMessWithSubjectIdandPeriodId",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Leave, Holiday, GameLeave, SummerVacation, Pending, PeriodId and
                            // SubjectId all use the same guard: NULL gives 0, and any other value
                            // is parsed from its string form, so a cell holding 2 gives 2.
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Present = dr["Present"] == DBNull.Value || dr["Present"] == null ? 0 : Convert.ToInt32(dr["Present"].ToString()),
                                Leave = dr["Leave"] == DBNull.Value || dr["Leave"] == null ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = dr["Holiday"] == DBNull.Value || dr["Holiday"] == null ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = dr["GameLeave"] == DBNull.Value || dr["GameLeave"] == null ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = dr["SummerVacation"] == DBNull.Value || dr["SummerVacation"] == null ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = dr["Pending"] == DBNull.Value || dr["Pending"] == null ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                                PeriodId = dr["PeriodId"] == DBNull.Value || dr["PeriodId"] == null ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = dr["SubjectId"] == DBNull.Value || dr["SubjectId"] == null ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"])
                            });
                        }
                    }
                    else
                    {
                        // An empty result still returns the wrapper with an empty list, plus the
                        // procedure's @Rcode and a RecordCount of 0.
                        response.responseMessage = "Student record not exist in database";
                    }
                }
                response.responseMessage = "Show Student AttendanceMess Record";
                List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                objAttendanceMessBoo.Add(new AttendanceMessBo()
                {
                    StudentAttendanceMessList = objStudentAttendanceMessRecord
                });
                response.responseCode = sCode;
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseObject = objAttendanceMessBoo;

            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// The period- and subject-wise counterpart of SaveUpdateAttendanceMess, for
        /// PTCSMS.AddStudentAttendanceMessWithSubjectIdandPeriodId. "save" sends the class,
        /// sections, period, subject, user and address together with the six-column history. "get"
        /// sends SQL NULL for every filter except the branch and the section table. "date" sends
        /// the range with period, subject and class, but a NULL user and address.
        /// </summary>
        public ResponseAttendanceMess SaveStudentAttendanceMessWithSubjectIdandPeriodId(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                DataTable Stream = new DataTable();
                Stream.Columns.Add("RowNo");
                Stream.Columns.Add("SectionId");
                DataTable StreamList = new DataTable();
                StreamList.Columns.Add("studentId");
                StreamList.Columns.Add("StudentName");
                StreamList.Columns.Add("FatherName");
                StreamList.Columns.Add("RollNo");
                StreamList.Columns.Add("EnrollmentNo");
                StreamList.Columns.Add("ClassName");
                StreamList.Columns.Add("classId");
                StreamList.Columns.Add("sectionName");
                StreamList.Columns.Add("sectionId");
                StreamList.Columns.Add("MobileNo1");
                StreamList.Columns.Add("MobileNo2");
                StreamList.Columns.Add("usedApp");
                StreamList.Columns.Add("UsedSMS");
                StreamList.Columns.Add("PTCSMS");
                StreamList.Columns.Add("Present");
                StreamList.Columns.Add("absent");
                StreamList.Columns.Add("holiday");
                StreamList.Columns.Add("leave");
                StreamList.Columns.Add("leaveResion");
                StreamList.Columns.Add("Message");
                StreamList.Columns.Add("SentMessageTemplate");
                StreamList.Columns.Add("title");
                StreamList.Columns.Add("smsResponse");
                StreamList.Columns.Add("sentSMS");
                StreamList.Columns.Add("sentNotification");
                StreamList.Columns.Add("NotificationResponse");
                StreamList.Columns.Add("GameLeave");
                StreamList.Columns.Add("SummerVacation");
                StreamList.Columns.Add("Pending");

                // Builds the numbered section table the same way as the other save methods, so a
                // null SectionList fails the call for every action.
                int SectionCount = 1;
                foreach (SectionMaster item in objAttendanceMessBo.SectionList)
                {
                    Stream.Rows.Add(SectionCount, item.SectionId);
                    SectionCount = SectionCount + 1;
                }

                foreach (StudentAttendanceMessRecord item in objAttendanceMessBo.StudentAttendanceMessList)
                {
                    StreamList.Rows.Add(
                                                item.StudentId,
                                                item.StudentName,
                                                item.FatherName,
                                                item.RollNo,
                                                item.EnrollmentNo,
                                                item.ClassName,
                                                item.ClassId,
                                                item.SectionName,
                                                item.SectionId,
                                                item.MobileNo1,
                                                item.MobileNo2,
                                                item.usedApp,
                                                item.UsedSMS,
                                                item.PTCSMS,
                                                item.Present,
                                                item.Absent,
                                                item.Holiday,
                                                item.Leave,
                                                item.LeaveResion,
                                                item.Message,
                                                item.SentMessageTemplate,
                                                item.Title,
                                                "",
                                                item.SentSMS,
                                                item.SentNotification,
                                                "",
                                                item.GameLeave,
                                                item.SummerVacation,
                                                item.Pending
                                        );
                }
                DataSet ds = new DataSet();
                DataTable DtStatus = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add(ParamName: "@Action", DataType: DbType.String,
                                Value: objAttendanceMessBo.Action,
                                Direction: ParameterDirection.Input);
                // As in the other save methods, the Action match is exact and case-sensitive. A
                // value outside the three cases sends only @Action and the outputs to the
                // procedure.
                if (objAttendanceMessBo.Action == "save")
                {
                    DtStatus = returndbExecutableColumnOnly(StreamList);
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    // Only "save" and "date" send the request's PeriodId and SubjectId. "get"
                    // sends both as SQL NULL.
                    spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32, Value: objAttendanceMessBo.PeriodId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32, Value: objAttendanceMessBo.SubjectId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: objAttendanceMessBo.CreatedBy, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: CommonMethods.GetIPAddress(), Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                else if (objAttendanceMessBo.Action == "get")
                {
                    // For "get", ClassId, PeriodId, SubjectId, UserId and ipAddress all go as SQL
                    // NULL, unlike the "get" of SaveUpdateAttendanceMess, which still sends the
                    // class, mess and user ids.
                    DtStatus.Columns.Add("studentId");
                    DtStatus.Columns.Add("persent");
                    DtStatus.Columns.Add("absent");
                    DtStatus.Columns.Add("holiday");
                    DtStatus.Columns.Add("leave");
                    DtStatus.Columns.Add("leaveResion");
                    DtStatus.Columns.Add("Message");
                    DtStatus.Columns.Add("SentMessageTemplate");
                    DtStatus.Columns.Add("title");
                    DtStatus.Columns.Add("smsResponse");
                    DtStatus.Columns.Add("sentSMS");
                    DtStatus.Columns.Add("sentNotification");
                    DtStatus.Columns.Add("NotificationResponse");
                    DtStatus.Columns.Add("MobileNo");
                    DtStatus.Columns.Add("GameLeave");
                    DtStatus.Columns.Add("SummerVacation");
                    DtStatus.Columns.Add("Pending");
                    spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                else if (objAttendanceMessBo.Action == "date")
                {
                    DtStatus.Columns.Add("studentId");
                    DtStatus.Columns.Add("persent");
                    DtStatus.Columns.Add("absent");
                    DtStatus.Columns.Add("holiday");
                    DtStatus.Columns.Add("leave");
                    DtStatus.Columns.Add("leaveResion");
                    DtStatus.Columns.Add("Message");
                    DtStatus.Columns.Add("SentMessageTemplate");
                    DtStatus.Columns.Add("title");
                    DtStatus.Columns.Add("smsResponse");
                    DtStatus.Columns.Add("sentSMS");
                    DtStatus.Columns.Add("sentNotification");
                    DtStatus.Columns.Add("NotificationResponse");
                    DtStatus.Columns.Add("MobileNo");
                    DtStatus.Columns.Add("GameLeave");
                    DtStatus.Columns.Add("SummerVacation");
                    DtStatus.Columns.Add("Pending");
                    // Both range ends are required dd-MM-yyyy strings. Each is reformatted to
                    // yyyy-MM-dd before it is sent, and a bad value throws before the procedure
                    // runs.
                    DateTime dFromDate = DateTime.ParseExact(objAttendanceMessBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dToDate = DateTime.ParseExact(objAttendanceMessBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string sFromDate = dFromDate.ToString("yyyy-MM-dd");
                    string sToDate = dToDate.ToString("yyyy-MM-dd");
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: sFromDate, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: sToDate, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32, Value: objAttendanceMessBo.PeriodId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32, Value: objAttendanceMessBo.SubjectId, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddStudentAttendanceMessWithSubjectIdandPeriodId",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // No NULL guard applies to SectionId, RollNo or the attendance
                            // counters, so they must hold numbers. PeriodId and SubjectId are
                            // guarded and give 0 when NULL. The result must also include the
                            // delivery, UploadDate and period and subject name columns.
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Message = Convert.ToString(dr["Message"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                PeriodId = dr["PeriodId"] == DBNull.Value || dr["PeriodId"] == null ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = dr["SubjectId"] == DBNull.Value || dr["SubjectId"] == null ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }
                        // The list and the procedure's own message are returned only when rows
                        // came back. With no rows the response gets the fixed not-found text, code
                        // "0" and RecordCount 0.
                        List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                        objAttendanceMessBoo.Add(new AttendanceMessBo()
                        {
                            StudentAttendanceMessList = objStudentAttendanceMessRecord
                        });
                        response.responseCode = sCode;
                        response.responseMessage = sMessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = objAttendanceMessBoo;
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        public ResponseAttendanceMess SaveStudentAttendanceMessWithSubjectIdandPeriodId_New(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                DataTable Stream = new DataTable();
                Stream.Columns.Add("RowNo");
                Stream.Columns.Add("SectionId");
                DataTable StreamList = new DataTable();
                StreamList.Columns.Add("studentId");
                StreamList.Columns.Add("StudentName");
                StreamList.Columns.Add("FatherName");
                StreamList.Columns.Add("RollNo");
                StreamList.Columns.Add("EnrollmentNo");
                StreamList.Columns.Add("ClassName");
                StreamList.Columns.Add("classId");
                StreamList.Columns.Add("sectionName");
                StreamList.Columns.Add("sectionId");
                StreamList.Columns.Add("MobileNo1");
                StreamList.Columns.Add("MobileNo2");
                StreamList.Columns.Add("usedApp");
                StreamList.Columns.Add("UsedSMS");
                StreamList.Columns.Add("PTCSMS");
                StreamList.Columns.Add("Present");
                StreamList.Columns.Add("absent");
                StreamList.Columns.Add("holiday");
                StreamList.Columns.Add("leave");
                StreamList.Columns.Add("leaveResion");
                StreamList.Columns.Add("Message");
                StreamList.Columns.Add("SentMessageTemplate");
                StreamList.Columns.Add("title");
                StreamList.Columns.Add("smsResponse");
                StreamList.Columns.Add("sentSMS");
                StreamList.Columns.Add("sentNotification");
                StreamList.Columns.Add("NotificationResponse");
                StreamList.Columns.Add("GameLeave");
                StreamList.Columns.Add("SummerVacation");
                StreamList.Columns.Add("Pending");

                int SectionCount = 1;
                foreach (SectionMaster item in objAttendanceMessBo.SectionList)
                {
                    Stream.Rows.Add(SectionCount, item.SectionId);
                    SectionCount = SectionCount + 1;
                }

                foreach (StudentAttendanceMessRecord item in objAttendanceMessBo.StudentAttendanceMessList)
                {
                    StreamList.Rows.Add(
                                                item.StudentId,
                                                item.StudentName,
                                                item.FatherName,
                                                item.RollNo,
                                                item.EnrollmentNo,
                                                item.ClassName,
                                                item.ClassId,
                                                item.SectionName,
                                                item.SectionId,
                                                item.MobileNo1,
                                                item.MobileNo2,
                                                item.usedApp,
                                                item.UsedSMS,
                                                item.PTCSMS,
                                                item.Present,
                                                item.Absent,
                                                item.Holiday,
                                                item.Leave,
                                                item.LeaveResion,
                                                item.Message,
                                                item.SentMessageTemplate,
                                                item.Title,
                                                "",
                                                item.SentSMS,
                                                item.SentNotification,
                                                "",
                                                item.GameLeave,
                                                item.SummerVacation,
                                                item.Pending
                                        );
                }
                DataSet ds = new DataSet();
                DataTable DtStatus = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add(ParamName: "@Action", DataType: DbType.String,
                                Value: objAttendanceMessBo.Action,
                                Direction: ParameterDirection.Input);
                if (objAttendanceMessBo.Action == "save")
                {
                    // The history table sent by "save" has the same six columns as in the other
                    // save methods.
                    DtStatus = returndbExecutableColumnOnly(StreamList);
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32, Value: objAttendanceMessBo.PeriodId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32, Value: objAttendanceMessBo.SubjectId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: objAttendanceMessBo.CreatedBy, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: CommonMethods.GetIPAddress(), Direction: ParameterDirection.Input);
                    // TodayDate has no null check here, unlike in GetStudentForAttendanceMessNew.
                    // A null value makes ParseExact throw ArgumentNullException, and the save
                    // fails with code "0" before the procedure is called. A valid dd-MM-yyyy value
                    // is sent in yyyy-MM-dd order.
                    DateTime dFromDate = DateTime.ParseExact(objAttendanceMessBo.TodayDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    var sTodaydate = dFromDate.ToString("yyyy-MM-dd");
                    spParams.Add(ParamName: "@Todaydate", DataType: DbType.String, Value: sTodaydate, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                else if (objAttendanceMessBo.Action == "get")
                {
                    DtStatus.Columns.Add("studentId");
                    DtStatus.Columns.Add("persent");
                    DtStatus.Columns.Add("absent");
                    DtStatus.Columns.Add("holiday");
                    DtStatus.Columns.Add("leave");
                    DtStatus.Columns.Add("leaveResion");
                    DtStatus.Columns.Add("Message");
                    DtStatus.Columns.Add("SentMessageTemplate");
                    DtStatus.Columns.Add("title");
                    DtStatus.Columns.Add("smsResponse");
                    DtStatus.Columns.Add("sentSMS");
                    DtStatus.Columns.Add("sentNotification");
                    DtStatus.Columns.Add("NotificationResponse");
                    DtStatus.Columns.Add("MobileNo");
                    DtStatus.Columns.Add("GameLeave");
                    DtStatus.Columns.Add("SummerVacation");
                    DtStatus.Columns.Add("Pending");
                    spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    // @Todaydate is added in every branch, as the parsed day for "save" and as SQL
                    // NULL for "get" and "date", so the procedure always receives it.
                    spParams.Add(ParamName: "@Todaydate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                else if (objAttendanceMessBo.Action == "date")
                {
                    DtStatus.Columns.Add("studentId");
                    DtStatus.Columns.Add("persent");
                    DtStatus.Columns.Add("absent");
                    DtStatus.Columns.Add("holiday");
                    DtStatus.Columns.Add("leave");
                    DtStatus.Columns.Add("leaveResion");
                    DtStatus.Columns.Add("Message");
                    DtStatus.Columns.Add("SentMessageTemplate");
                    DtStatus.Columns.Add("title");
                    DtStatus.Columns.Add("smsResponse");
                    DtStatus.Columns.Add("sentSMS");
                    DtStatus.Columns.Add("sentNotification");
                    DtStatus.Columns.Add("NotificationResponse");
                    DtStatus.Columns.Add("MobileNo");
                    DtStatus.Columns.Add("GameLeave");
                    DtStatus.Columns.Add("SummerVacation");
                    DtStatus.Columns.Add("Pending");
                    // "date" requires both FromDate and ToDate in dd-MM-yyyy form. Each is
                    // rewritten as yyyy-MM-dd text, and any parse failure ends the call with code
                    // "0".
                    DateTime dFromDate = DateTime.ParseExact(objAttendanceMessBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dToDate = DateTime.ParseExact(objAttendanceMessBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string sFromDate = dFromDate.ToString("yyyy-MM-dd");
                    string sToDate = dToDate.ToString("yyyy-MM-dd");
                    spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: sFromDate, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: sToDate, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32, Value: objAttendanceMessBo.PeriodId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32, Value: objAttendanceMessBo.SubjectId, Direction: ParameterDirection.Input);

                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@SectionList", DataType: System.Data.SqlDbType.Structured,
                                    Value: Stream, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@branchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@UserId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@ipAddress", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.Add(ParamName: "@Todaydate", DataType: DbType.String, Value: DBNull.Value, Direction: ParameterDirection.Input);
                    spParams.AddSQL(ParamName: "@tpMarkAttendanceHistory", DataType: System.Data.SqlDbType.Structured,
                                    Value: DtStatus, Direction: ParameterDirection.Input);
                }
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddStudentAttendanceMessWithSubjectIdandPeriodId_New",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The same mapping as the older subject and period save. Numeric
                            // counters must be non-NULL, while PeriodId and SubjectId give 0 when
                            // NULL.
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Message = Convert.ToString(dr["Message"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Present = Convert.ToInt32(dr["Present"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                PeriodId = dr["PeriodId"] == DBNull.Value || dr["PeriodId"] == null ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = dr["SubjectId"] == DBNull.Value || dr["SubjectId"] == null ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }
                        List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                        objAttendanceMessBoo.Add(new AttendanceMessBo()
                        {
                            StudentAttendanceMessList = objStudentAttendanceMessRecord
                        });
                        response.responseCode = sCode;
                        response.responseMessage = sMessage;
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = objAttendanceMessBoo;
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        public ResponseAttendanceMess getstudentforAttendanceMessWithSubjectIdandPeriodId_New(AttendanceMessBo objectAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();
            try
            {
                int? BranchId;
                int? ClassId;
                int? SectionId = 0;
                int? SubjectId;
                int? PeriodId;
                BranchId = null;
                ClassId = null;
                BranchId = objectAttendanceMessBo.BranchId;
                ClassId = objectAttendanceMessBo.ClassId;
                SectionId = objectAttendanceMessBo.SectionId;
                SubjectId = objectAttendanceMessBo.SubjectId;
                PeriodId = objectAttendanceMessBo.PeriodId;
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                if (ClassId != null)
                {
                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32,
                                    Value: ClassId, Direction: ParameterDirection.Input);
                }
                else
                {
                    spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: DBNull.Value, Direction: ParameterDirection.Input);
                }
                spParams.Add(ParamName: "@SectionId", DataType: DbType.Int32,
                               Value: SectionId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@SubjectId", DataType: DbType.Int32,
                                Value: SubjectId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@PeriodId", DataType: DbType.Int32,
                               Value: PeriodId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@BranchId", DataType: DbType.Int32,
                               Value: BranchId, Direction: ParameterDirection.Input);
                // The parsed day is sent as yyyy-MM-dd text, after the id filters and before the
                // output parameters.
                DateTime dFromDate = DateTime.ParseExact(objectAttendanceMessBo.TodayDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                string sTodaydate = dFromDate.ToString("yyyy-MM-dd");
                spParams.Add(ParamName: "@Todaydate", DataType: DbType.String,
                               Value: sTodaydate, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getstudentforAttendanceMessWithSubjectIdandPeriodId_New",
                                        ds, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceMessRecord> objStudentAttendanceMessRecord = new List<StudentAttendanceMessRecord>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every numeric column except StudentId and classId is guarded, so
                            // NULL counters, period ids and subject ids give 0 instead of failing
                            // the row.
                            objStudentAttendanceMessRecord.Add(new StudentAttendanceMessRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                RollNo = dr["RollNo"] == DBNull.Value || dr["RollNo"] == null ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = dr["Absent"] == DBNull.Value || dr["Absent"] == null ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Present = dr["Present"] == DBNull.Value || dr["Present"] == null ? 0 : Convert.ToInt32(dr["Present"].ToString()),
                                Leave = dr["Leave"] == DBNull.Value || dr["Leave"] == null ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = dr["Holiday"] == DBNull.Value || dr["Holiday"] == null ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = dr["GameLeave"] == DBNull.Value || dr["GameLeave"] == null ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = dr["SummerVacation"] == DBNull.Value || dr["SummerVacation"] == null ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = dr["Pending"] == DBNull.Value || dr["Pending"] == null ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                                PeriodId = dr["PeriodId"] == DBNull.Value || dr["PeriodId"] == null ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = dr["SubjectId"] == DBNull.Value || dr["SubjectId"] == null ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"])
                            });
                        }
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                    }
                }
                response.responseMessage = "Show Student AttendanceMess Record";
                List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                objAttendanceMessBoo.Add(new AttendanceMessBo()
                {
                    StudentAttendanceMessList = objStudentAttendanceMessRecord
                });
                response.responseCode = sCode;
                response.RecordCount = ds.Tables[0].Rows.Count;
                response.responseObject = objAttendanceMessBoo;

            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// GetStudentAbsendRecordHostel declares a local list with this same name, so that method
        /// leaves this property unchanged. It holds whatever a caller last assigned.
        /// </summary>
        public List<AbsentStudentList> objAbsentStudentList { get; set; }

        /// <summary>
        /// Returns per-student absence rows for a class and section over a date range. ClassId,
        /// sectionId, BranchId and the two reformatted dates go to GetStudentAbsendRecord, which is
        /// called without a schema prefix. Each row includes an IsAbsent value, the branch name,
        /// address lines, contact and logo fields, and the row's FromDate, ToDate and TodayDate.
        /// The results are returned in the absentStudentList of a single AttendanceMessBo.
        /// </summary>
        public ResponseAttendanceMess GetStudentAbsendRecordHostel(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                DataSet dsClosedStudentList = new DataSet();
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add(ParamName: "@ClassId", DataType: DbType.Int32, Value: objAttendanceMessBo.ClassId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@SectionId", DataType: DbType.Int32, Value: objAttendanceMessBo.sectionId, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@BranchId", DataType: DbType.Int32, Value: objAttendanceMessBo.BranchId, Direction: ParameterDirection.Input);
                // FromDate and ToDate are both required dd-MM-yyyy strings. They are parsed before
                // the call, so a malformed date fails the request with code "0" without reaching
                // the database.
                DateTime dFromDate = DateTime.ParseExact(objAttendanceMessBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DateTime dToDate = DateTime.ParseExact(objAttendanceMessBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                string sFromDate = dFromDate.ToString("yyyy-MM-dd");
                string sToDate = dToDate.ToString("yyyy-MM-dd");

                spParams.Add(ParamName: "@FromDate", DataType: DbType.String, Value: sFromDate, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@ToDate", DataType: DbType.String, Value: sToDate, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentAbsendRecord", dsClosedStudentList, aTableNames, spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                List<AbsentStudentList> objAbsentStudentList = new List<AbsentStudentList>();
                if (dsClosedStudentList != null)
                {
                    if (dsClosedStudentList.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsClosedStudentList.Tables[0].Rows)
                        {
                            // Every column, ids and roll numbers included, is read with
                            // Convert.ToString. NULL values become empty strings and no row can
                            // fail on a number conversion, but a column missing from the result
                            // still throws.
                            objAbsentStudentList.Add(new AbsentStudentList()
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                BranchAddressLine2 = Convert.ToString(dr["BranchAddressLine2"]),
                                BranchAddressLine1 = Convert.ToString(dr["BranchAddressLine1"]),
                                BranchAddressLine3 = Convert.ToString(dr["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(dr["BranchAddressLine4"]),
                                BranchContactNo = Convert.ToString(dr["BranchContactNo"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                IsAbsent = Convert.ToString(dr["IsAbsent"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                TodayDate = Convert.ToString(dr["TodayDate"])

                            });
                        }
                        // The procedure's own message and code are used only when rows came back.
                        // With no rows the response gets the fixed not-found text, code "0" and
                        // RecordCount 0.
                        response.responseMessage = sMessage;
                        List<AttendanceMessBo> objAttendanceMessBoo = new List<AttendanceMessBo>();
                        objAttendanceMessBoo.Add(new AttendanceMessBo()
                        {
                            absentStudentList = objAbsentStudentList
                        });
                        response.responseCode = sCode;
                        response.RecordCount = dsClosedStudentList.Tables[0].Rows.Count;
                        response.responseObject = objAttendanceMessBoo;
                    }
                    else
                    {
                        response.responseMessage = "Student record not exist in database";
                        response.responseCode = "0";
                        response.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        public ResponseAttendanceMess SendFeeBalanceSms(AttendanceMessBo objAttendanceMessBo)
        {
            ResponseAttendanceMess response = new ResponseAttendanceMess();

            try
            {
                DataTable StreamList = new DataTable();
                // The order is studentId, MobileNo1, the message and delivery fields, PTCSMS and
                // Amount. Rows.Add below fills them by position in the same order.
                StreamList.Columns.Add("studentId");
                StreamList.Columns.Add("MobileNo1");
                StreamList.Columns.Add("Message");
                StreamList.Columns.Add("SentMessageTemplate");
                StreamList.Columns.Add("title");
                StreamList.Columns.Add("smsResponse");
                StreamList.Columns.Add("sentSMS");
                StreamList.Columns.Add("NotificationResponse");
                StreamList.Columns.Add("PTCSMS");
                StreamList.Columns.Add("Amount");

                foreach (StudentAttendanceMessRecord item in objAttendanceMessBo.StudentAttendanceMessList)
                {
                    // PTCSMS is set to "y" on every row handed to the send helper. The later
                    // projection writes "" in that column, whatever the helper returned.
                    StreamList.Rows.Add(
                                                item.StudentId,
                                                item.MobileNo1,
                                                item.Message,
                                                item.SentMessageTemplate,
                                                item.Title,
                                                item.SMSResponse,
                                                item.SentSMS,
                                                item.NotificationResponse,
                                                "y",
                                                item.Amount
                                                );
                }
                DataSet ds = new DataSet();
                DataTable DtStatus = new DataTable();
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)Setting["ConnectionString"];
                CommandExecutor CEQuery = new CommandExecutor(ConnectionString, true);
                string[] aTableNames = { "Student Master" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                // The request's compose option, page name, send type and branch are passed through
                // unchanged. A send failure comes back as null rather than as an exception.
                ds = sendSMSandNotificationFee(StreamList, objAttendanceMessBo.ComposeSMSOption, objAttendanceMessBo.PageName
                                        , objAttendanceMessBo.SentType, objAttendanceMessBo.BranchId);

                // If the send threw, ds is null and this line throws, so nothing is recorded and
                // the response carries code "0" with the NullReferenceException text.
                DtStatus = returndbExecutableColumnOnlyFee(ds.Tables[0]);

                // The reduced table is the only input parameter. As a structured value, its
                // columns are matched to the procedure's table type by position.
                spParams.AddSQL(ParamName: "@tfbsr", DataType: System.Data.SqlDbType.Structured,
                                   Value: DtStatus, Direction: ParameterDirection.Input);
                spParams.Add(ParamName: "@Rcode", DataType: DbType.Int16, Value: 0, Direction: ParameterDirection.Output);
                spParams.Add(ParamName: "@Rmessage", DataType: DbType.String, Value: "", Direction: ParameterDirection.Output);
                CEQuery.ExecuteDBQuery(CommandType.StoredProcedure, "[examptc].[FeeBalanceSMSReportProc]", spParams);
                string sCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string sMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                response.responseCode = sCode;
                response.responseMessage = sMessage; 
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Reorders a sent-message table for the fee report procedure: studentId first, then PTCSMS
        /// (always ""), then Message, SentMessageTemplate, title, smsResponse, sentSMS and
        /// NotificationResponse, then MobileNo1 and Amount last. For example, a row for student 21
        /// with Amount 350 becomes ("21", "", Message, template, title, smsResponse, sentSMS,
        /// NotificationResponse, MobileNo1, "350"). NULL cells become empty strings, and a missing
        /// source column throws ArgumentException.
        /// </summary>
        public DataTable returndbExecutableColumnOnlyFee(System.Data.DataTable AttendanceMessRecordDt)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("studentId");
            dt.Columns.Add("PTCSMS");
            dt.Columns.Add("Message");
            dt.Columns.Add("SentMessageTemplate");
            dt.Columns.Add("title");
            dt.Columns.Add("smsResponse");
            dt.Columns.Add("sentSMS");
            dt.Columns.Add("NotificationResponse");
            dt.Columns.Add("MobileNo1");
            dt.Columns.Add("Amount");

            foreach (DataRow dr in AttendanceMessRecordDt.Rows)
            {
                dt.Rows.Add(
                                        dr["studentId"].ToString(), "",
                                        dr["Message"].ToString(),
                                        dr["SentMessageTemplate"].ToString(),
                                        dr["title"].ToString(),
                                        dr["smsResponse"].ToString(),
                                        dr["sentSMS"].ToString(),
                                        dr["NotificationResponse"].ToString(), dr["MobileNo1"].ToString(),
                                        dr["Amount"].ToString()
                                );
            }
            return dt;
        }

        /// <summary>
        /// Works the same as sendSMSandNotification, including the fixed "AttendanceMess" and
        /// "AttendanceMess_List" labels passed to CommonSMSFunction, even for fee messages. A send
        /// that throws comes back as null.
        /// </summary>
        private DataSet sendSMSandNotificationFee(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dsMessStudentrecord = new DataSet();
            DataTable dsStudentListClosed = studentRecord.Clone();
            try
            {
                CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                dsMessStudentrecord = objCommonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId,"AttendanceMess", "AttendanceMess_List");
            }
            catch (Exception ex)
            {
                dsMessStudentrecord = null;
            }
            return dsMessStudentrecord;
        }
    }
}
