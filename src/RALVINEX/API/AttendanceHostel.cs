/*
 * Reads and saves hostel student attendance through SQL Server stored procedures, and sends SMS
 * and app notifications for marked students. Each response-returning method fills an SpParameters
 * list, runs one procedure through a CommandExecutor whose connection string comes from the
 * application-wide "Setting" hashtable, then maps the first result table into
 * StudentAttendanceHostelRecord objects and returns them with the procedure's @Rcode and
 * @Rmessage. Save paths flatten the posted student list into a wide DataTable, and
 * returndbExecutableColumnOnly narrows it to the 17 columns sent as the structured
 * @tpMarkAttendanceHistory parameter. Send paths first pass a wide table through
 * sendSMSandNotification, then write the per-student send results back with a second procedure.
 * Exceptions inside those methods are caught and returned as responseCode "0" with the exception's
 * message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Apart from the two public list properties, this class keeps no fields. Every method creates
    /// its own parameters, tables and executor, so data from one call does not carry into the next
    /// through instance state.
    /// </summary>
    public class AttendanceHostel
    {
        /// <summary>
        /// Backing field for the shared instance. It stays null until _getInstance is first read.
        /// </summary>
        private static AttendanceHostel attendanceHostel;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// Every caller therefore shares one object, including its public list properties.
        /// </summary>
        public static AttendanceHostel _getInstance
        {
            get
            {
                if (attendanceHostel == null)
                {
                    attendanceHostel = new AttendanceHostel();
                }
                return attendanceHostel;
            }
        }
        public List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord { get; set; }

        /// <summary>
        /// Loads the students to mark for one branch, filtered by class, building, block and
        /// section, from getstudentforAttendance_myhostel. Every row of the first result table
        /// becomes one StudentAttendanceHostelRecord. The list comes back inside a single
        /// AttendanceHostelBo, with the procedure's return code and the first table's row count.
        /// </summary>
        public ResponseAttendanceHostel GetStudentForAttendanceHostel(AttendanceHostelBo objAttendanceHostelBo)
        {
            // The response is created before the try so that both the normal path and the catch
            // fill the same object. It is returned on every path, and no exception escapes this
            // method.
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {
                int? BranchId;
                BranchId = null;
                int? ClassId;
                ClassId = null;
                int? sectionId;
                sectionId = 0;
                int? BuildingId;
                BuildingId = null;
                int? BlockId;
                BlockId = null;
                // Copies the request's filters into nullable locals. A null class, building, block
                // or section here selects the DBNull branch below, so the procedure receives SQL
                // NULL for that filter instead of a number.
                BranchId = objAttendanceHostelBo.BranchId;
                BuildingId = objAttendanceHostelBo.BuildingId;
                BlockId = objAttendanceHostelBo.BlockId;
                ClassId = objAttendanceHostelBo.ClassId;
                sectionId = objAttendanceHostelBo.sectionId;

                DataSet dsRecord = new DataSet();
                string spName = "RALVINEX.getstudentforAttendance_myhostel";
                // The connection string is read from the "Setting" hashtable kept in ASP.NET
                // application state, so this only works during a live request. Outside one,
                // HttpContext.Current is null, the lookup throws, and the catch returns code "0".
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                // Each optional filter is sent either with its value or as DBNull.Value. For
                // example, a null ClassId sends @ClassId as SQL NULL, while a ClassId of 4 sends
                // 4.
                if (ClassId != null)
                {
                    parms.Add("@ClassId", DbType.Int32, ClassId, ParameterDirection.Input);

                }
                else
                {
                    parms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // Building and block follow the same value-or-NULL rule as the class filter, each
                // under its own parameter name.
                if (BuildingId != null)
                {
                    parms.Add("@BuildingId", DbType.Int32, BuildingId, ParameterDirection.Input);

                }
                else
                {
                    parms.Add("@BuildingId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                if (BlockId != null)
                {
                    parms.Add("@BlockId", DbType.Int32, BlockId, ParameterDirection.Input);

                }
                else
                {
                    parms.Add("@BlockId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                }
                // A section id of 0 from the request is not null, so it is sent as the number 0.
                // Only a null section id reaches the procedure as SQL NULL.
                if (sectionId != null)
                {
                    parms.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);

                }
                else
                {
                    parms.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The branch has no null fallback, so the request's BranchId is passed exactly as
                // received.
                parms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. The seed values 0 and empty text
                // only initialise them, and the procedure's own values are read back after
                // execution.
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills dsRecord with every result set the procedure returns. The output
                // parameters become readable only after this call completes.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                // @Rcode comes back as a short and is turned into text, so a returned 1 becomes
                // "1". That text is what responseCode carries to the caller.
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                // Collects the mapped rows. If the first table is empty, the list stays empty but
                // is still wrapped and returned below.
                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();



                if (dsRecord != null)
                {
                    // Tables[0] is the first result set. If the procedure returned no result set
                    // at all, this index throws and the catch turns the call into code "0".
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // Columns are looked up by name, so a column absent from the result
                            // throws ArgumentException. StudentId, GenderId, classId and
                            // BuildingId go straight through Convert.ToInt32, which throws
                            // InvalidCastException on a NULL cell. The other integer columns check
                            // DBNull and null first and fall back to 0: a NULL Absent gives 0,
                            // while a stored 1 becomes "1" and then 1. Convert.ToString turns NULL
                            // text cells into empty strings.
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                HostelNo = Convert.ToString(dr["HostelNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = (dr["SectionId"] == DBNull.Value) ? 0 : (dr["SectionId"] == null) ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                BlockId = (dr["BlockId"] == DBNull.Value) ? 0 : (dr["BlockId"] == null) ? 0 : Convert.ToInt32(dr["BlockId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = (dr["RollNo"] == DBNull.Value) ? 0 : (dr["RollNo"] == null) ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = (dr["Absent"] == DBNull.Value) ? 0 : (dr["Absent"] == null) ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Persent = (dr["Persent"] == DBNull.Value) ? 0 : (dr["Persent"] == null) ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = (dr["Leave"] == DBNull.Value) ? 0 : (dr["Leave"] == null) ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = (dr["Holiday"] == DBNull.Value) ? 0 : (dr["Holiday"] == null) ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = (dr["GameLeave"] == DBNull.Value) ? 0 : (dr["GameLeave"] == null) ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = (dr["SummerVacation"] == DBNull.Value) ? 0 : (dr["SummerVacation"] == null) ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = (dr["Pending"] == DBNull.Value) ? 0 : (dr["Pending"] == null) ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                            });
                        }
                    }
                    else
                    {
                        objAttendanceHostel.responseMessage = "Student record not exist in database";
                    }
                }

                objAttendanceHostel.responseMessage = "Show Student AttendanceHostel Record";

                // Wrapping the list in a one-element AttendanceHostelBo list gives responseObject
                // the same shape whether or not rows came back. With no rows,
                // StudentAttendanceHostelList is simply empty.
                List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                lstObj.Add(new AttendanceHostelBo()
                {
                    StudentAttendanceHostelList = objStudentAttendanceHostelRecord

                });
                objAttendanceHostel.responseCode = sqlReturnCode;
                // RecordCount is the first table's row count, which always equals the number of
                // records built above because each row adds exactly one record.
                objAttendanceHostel.RecordCount = dsRecord.Tables[0].Rows.Count;
                objAttendanceHostel.responseObject = lstObj;
            }
            catch (Exception e)
            {
                // Any failure in parameter building, the database call or row mapping ends here.
                // The response gets code "0" and the exception's own message, and responseObject
                // is not assigned.
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        /// <summary>
        /// Runs AddStudentAttendance in one of three modes chosen by Action. "save" sends the
        /// posted marks. "get" sends an empty attendance table and reads records back. "date" does
        /// the same for a parsed date range. In every mode, the first result table is mapped back
        /// into records.
        /// </summary>
        public ResponseAttendanceHostel SaveUpdateAttendanceHostel(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {


                // Two-column list of the selected sections, sent as the structured @SectionList
                // parameter. RowNo is a running number that starts at 1.
                DataTable dtsectionList = new DataTable();
                dtsectionList.Columns.Add("RowNo");
                dtsectionList.Columns.Add("SectionId");

                // Wide table mirroring the posted records. Values are added to it by position, so
                // the column order here must match the argument order of the Rows.Add call below.
                // returndbExecutableColumnOnly later picks columns out of it by name.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("StudentName");
                dtAttendanceRecord.Columns.Add("FatherName");
                dtAttendanceRecord.Columns.Add("RollNo");
                dtAttendanceRecord.Columns.Add("EnrollmentNo");
                dtAttendanceRecord.Columns.Add("BuildingName");
                dtAttendanceRecord.Columns.Add("BuildingId");
                dtAttendanceRecord.Columns.Add("BlockName");
                dtAttendanceRecord.Columns.Add("BlockId");
                dtAttendanceRecord.Columns.Add("ClassName");
                dtAttendanceRecord.Columns.Add("classId");
                dtAttendanceRecord.Columns.Add("sectionName");
                dtAttendanceRecord.Columns.Add("sectionId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("MobileNo2");
                dtAttendanceRecord.Columns.Add("usedApp");
                dtAttendanceRecord.Columns.Add("UsedSMS");
                dtAttendanceRecord.Columns.Add("RALVINEX");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");

                // Numbering starts at 1, so sections with ids 7, 9 and 12 become rows (1,7), (2,9)
                // and (3,12). A null SectionList throws on the foreach, and the catch returns code
                // "0".
                int i = 1;
                foreach (SectionMaster sectionMaster in objAttendanceHostelBo.SectionList)
                {
                    dtsectionList.Rows.Add(i, sectionMaster.SectionId);
                    i++;
                }




                // Adds one row per posted record. Each argument must sit at the index of its
                // column above. The two literal empty strings fill smsResponse and
                // NotificationResponse. A null StudentAttendanceHostelList throws here, before any
                // database call.
                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    dtAttendanceRecord.Rows.Add(dr.StudentId, dr.StudentName, dr.FatherName, dr.RollNo, dr.EnrollmentNo, dr.BuildingName, dr.BuildingId, dr.BlockName, dr.BlockId, dr.ClassName, dr.ClassId, dr.SectionName, dr.SectionId, dr.MobileNo1, dr.MobileNo2, dr.usedApp, dr.UsedSMS, dr.RALVINEX, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, dr.Message, dr.SentMessageTemplate, dr.Title, "", dr.SentSMS, dr.SentNotification, "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();
                // One procedure serves all three modes, and the @Action value sent below tells it
                // which mode to run.
                string spName = "RALVINEX.AddStudentAttendance";
                // This executor is created before the mode branches, so it runs even when Action
                // matches none of them.
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                // @Action is always sent. For an Action other than "save", "get" or "date", no
                // branch runs, and only @Action and the two output parameters reach the procedure.
                parms.Add("@Action", DbType.String, objAttendanceHostelBo.Action, ParameterDirection.Input);



                // The string comparison is exact and case-sensitive, so "Save" or " save" matches
                // no branch and takes the no-branch path described above.
                if (objAttendanceHostelBo.Action == "save")
                {
                    // Save mode narrows the wide table to the 17 stored columns. Both dates are
                    // SQL NULL, and the client IP from CommonMethods.GetIPAddress is sent
                    // alongside CreatedBy as @UserId.
                    dtAttendanceDb = returndbExecutableColumnOnly(dtAttendanceRecord);
                    parms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.Add("@BuildingId", DbType.Int32, objAttendanceHostelBo.BuildingId, ParameterDirection.Input);
                    parms.Add("@BlockId", DbType.Int32, objAttendanceHostelBo.BlockId, ParameterDirection.Input);
                    // Table-valued parameters use AddSQL with SqlDbType.Structured, because the
                    // DbType enum has no structured member.
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "get")
                {
                    // Get mode sends a table with no rows but with the same 17 columns, in the
                    // same order, that returndbExecutableColumnOnly produces.
                    // @tpMarkAttendanceHistory therefore has one shape in every mode.
                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    // Get mode sends SQL NULL dates but the request's class, building, block,
                    // branch and CreatedBy. The procedure receives the filters without a date
                    // range.
                    parms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.Add("@BuildingId", DbType.Int32, objAttendanceHostelBo.BuildingId, ParameterDirection.Input);
                    parms.Add("@BlockId", DbType.Int32, objAttendanceHostelBo.BlockId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    // @ipAddress is SQL NULL outside save mode, while @UserId still carries
                    // CreatedBy here and in date mode.
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "date")
                {

                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    // Dates arrive as day-month-year text separated by dashes and are rewritten as
                    // year-month-day, so DD-MM-YYYY becomes YYYY-MM-DD. ParseExact with the
                    // invariant culture throws FormatException for any other layout, such as
                    // slashes or a two-digit year, and ArgumentNullException for null. Both
                    // exceptions end in the catch before any database call.
                    DateTime d3 = DateTime.ParseExact(objAttendanceHostelBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d4 = DateTime.ParseExact(objAttendanceHostelBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);



                    // Both dates go to the procedure as yyyy-MM-dd strings typed DbType.String,
                    // not as date-typed parameters.
                    parms.Add("@FromDate", DbType.String, d3.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, d4.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@BuildingId", DbType.Int32, objAttendanceHostelBo.BuildingId, ParameterDirection.Input);
                    parms.Add("@BlockId", DbType.Int32, objAttendanceHostelBo.BlockId, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                // The output parameters are added after the mode branch, so they are present
                // whichever branch ran, or if none ran.
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet is used in every mode, because all three modes read a result
                // table back.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                // Collects the mapped rows of the first result table for the response.
                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();

                if (dsRecord != null)
                {
                    // Unlike the load methods, this method treats an empty first table as a
                    // failure. It sets code "0", RecordCount 0 and the not-exist message, and does
                    // not use the procedure's own @Rcode.
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {





                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // Every integer column here, including BlockId, SectionId, RollNo and
                            // all the counts, goes through plain Convert.ToInt32. A NULL in any of
                            // them throws InvalidCastException, and the whole call returns code
                            // "0". This mapping also requires SMSResponse, NotificationResponse,
                            // SentMessageTemplate, Message and UploadDate columns in the result.
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                BlockId = Convert.ToInt32(dr["BlockId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),

                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Message = Convert.ToString(dr["Message"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Persent = Convert.ToInt32(dr["Persent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                            });
                        }

                        // The mapped list is wrapped in one AttendanceHostelBo, the same response
                        // shape used by GetStudentForAttendanceHostel.
                        List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                        lstObj.Add(new AttendanceHostelBo()
                        {
                            StudentAttendanceHostelList = objStudentAttendanceHostelRecord

                        });
                        // When rows exist, the procedure's @Rcode and @Rmessage are passed through
                        // unchanged, so the meaning of a code such as "1" is decided by the
                        // procedure.
                        objAttendanceHostel.responseCode = sqlReturnCode;
                        objAttendanceHostel.responseMessage = sqlReturnMessage;
                        objAttendanceHostel.RecordCount = dsRecord.Tables[0].Rows.Count;
                        objAttendanceHostel.responseObject = lstObj;
                    }
                    else
                    {
                        objAttendanceHostel.responseMessage = "Student record not exist in database";
                        objAttendanceHostel.RecordCount = 0;
                        objAttendanceHostel.responseCode = "0";
                    }
                }
            }
            catch (Exception e)
            {
                // Catches exceptions from input flattening, date parsing, the database call and
                // row mapping alike. The caller cannot tell these apart except through the message
                // text.
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        public ResponseAttendanceHostel SaveUpdateAttendanceHostelNew(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {


                DataTable dtsectionList = new DataTable();
                dtsectionList.Columns.Add("RowNo");
                dtsectionList.Columns.Add("SectionId");

                // HostelNo, GenderId and Gender come before and among the columns of
                // SaveUpdateAttendanceHostel's table. Because values are added by position, the
                // Rows.Add call below follows exactly this column order.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("HostelNo");
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("StudentName");
                dtAttendanceRecord.Columns.Add("FatherName");
                dtAttendanceRecord.Columns.Add("GenderId");
                dtAttendanceRecord.Columns.Add("Gender");
                dtAttendanceRecord.Columns.Add("RollNo");
                dtAttendanceRecord.Columns.Add("EnrollmentNo");
                dtAttendanceRecord.Columns.Add("BuildingName");
                dtAttendanceRecord.Columns.Add("BuildingId");
                dtAttendanceRecord.Columns.Add("BlockName");
                dtAttendanceRecord.Columns.Add("BlockId");
                dtAttendanceRecord.Columns.Add("ClassName");
                dtAttendanceRecord.Columns.Add("classId");
                dtAttendanceRecord.Columns.Add("sectionName");
                dtAttendanceRecord.Columns.Add("sectionId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("MobileNo2");
                dtAttendanceRecord.Columns.Add("usedApp");
                dtAttendanceRecord.Columns.Add("UsedSMS");
                dtAttendanceRecord.Columns.Add("RALVINEX");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");

                int i = 1;
                foreach (SectionMaster sectionMaster in objAttendanceHostelBo.SectionList)
                {
                    dtsectionList.Rows.Add(i, sectionMaster.SectionId);
                    i++;
                }




                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    // Thirty-six values, one per column in the order above. The empty strings at
                    // positions 30 and 33 fill smsResponse and NotificationResponse.
                    dtAttendanceRecord.Rows.Add(dr.HostelNo, dr.StudentId, dr.StudentName, dr.FatherName, dr.GenderId, dr.Gender, dr.RollNo, dr.EnrollmentNo, dr.BuildingName, dr.BuildingId, dr.BlockName, dr.BlockId, dr.ClassName, dr.ClassId, dr.SectionName, dr.SectionId, dr.MobileNo1, dr.MobileNo2, dr.usedApp, dr.UsedSMS, dr.RALVINEX, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, dr.Message, dr.SentMessageTemplate, dr.Title, "", dr.SentSMS, dr.SentNotification, "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();
                // The only procedure in this class that receives @SchoolCode together with the
                // hostel, gender and section columns.
                string spName = "RALVINEX.AddStudentAttendance2Hostel";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                parms.Add("@Action", DbType.String, objAttendanceHostelBo.Action, ParameterDirection.Input);



                // The Action checks are exact, case-sensitive string comparisons, as in
                // SaveUpdateAttendanceHostel.
                if (objAttendanceHostelBo.Action == "save")
                {
                    dtAttendanceDb = returndbExecutableColumnOnly(dtAttendanceRecord);
                    // In save mode, @FromDate is the request's FromDate text sent as received,
                    // without the reformatting the date branch applies. @SectionId is SQL NULL, so
                    // sections travel only in @SectionList.
                    parms.Add("@FromDate", DbType.String, objAttendanceHostelBo.FromDate, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@BuildingId", DbType.Int32, objAttendanceHostelBo.BuildingId, ParameterDirection.Input);
                    parms.Add("@BlockId", DbType.Int32, objAttendanceHostelBo.BlockId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // SchoolCode from the request is sent as text in every mode of this method.
                    parms.Add("@SchoolCode", DbType.String, objAttendanceHostelBo.SchoolCode, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "get")
                {
                    // An empty 17-column table keeps the structured parameter's shape identical to
                    // save mode's, as in SaveUpdateAttendanceHostel.
                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    // Get mode sends NULL dates and NULL ipAddress. It sends the request's
                    // building, block, class, sectionId, branch, SchoolCode and CreatedBy.
                    parms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@BuildingId", DbType.Int32, objAttendanceHostelBo.BuildingId, ParameterDirection.Input);
                    parms.Add("@BlockId", DbType.Int32, objAttendanceHostelBo.BlockId, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.Add("@SectionId", DbType.Int32, objAttendanceHostelBo.sectionId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@SchoolCode", DbType.String, objAttendanceHostelBo.SchoolCode, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "date")
                {

                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    // Same day-month-year parsing as SaveUpdateAttendanceHostel. A bad ToDate
                    // throws after FromDate has parsed, but still before any database call.
                    DateTime d3 = DateTime.ParseExact(objAttendanceHostelBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d4 = DateTime.ParseExact(objAttendanceHostelBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);



                    parms.Add("@FromDate", DbType.String, d3.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, d4.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.Add("@BuildingId", DbType.Int32, objAttendanceHostelBo.BuildingId, ParameterDirection.Input);
                    parms.Add("@BlockId", DbType.Int32, objAttendanceHostelBo.BlockId, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.Add("@SectionId", DbType.Int32, objAttendanceHostelBo.sectionId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@SchoolCode", DbType.String, objAttendanceHostelBo.SchoolCode, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // After any of the three branches, or none, the procedure runs once with the
                // collected parameters.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();

                if (dsRecord != null)
                {
                    // An empty first table gives code "0" and RecordCount 0, regardless of @Rcode,
                    // as in SaveUpdateAttendanceHostel.
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {





                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // Besides the fields read by SaveUpdateAttendanceHostel, this mapping
                            // reads HostelNo, Gender, GenderId, SentBy, BuildingName and
                            // BlockName. All integer columns, including GenderId, BuildingId and
                            // BlockId, are converted without a NULL check.
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                HostelNo = Convert.ToString(dr["HostelNo"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),

                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Message = Convert.ToString(dr["Message"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Persent = Convert.ToInt32(dr["Persent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                BlockId = Convert.ToInt32(dr["BlockId"]),
                                SentBy = Convert.ToString(dr["SentBy"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BlockName = Convert.ToString(dr["BlockName"])
                            });
                        }

                        List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                        lstObj.Add(new AttendanceHostelBo()
                        {
                            StudentAttendanceHostelList = objStudentAttendanceHostelRecord

                        });
                        // On rows, the procedure's own code and message reach the caller
                        // unchanged.
                        objAttendanceHostel.responseCode = sqlReturnCode;
                        objAttendanceHostel.responseMessage = sqlReturnMessage;
                        objAttendanceHostel.RecordCount = dsRecord.Tables[0].Rows.Count;
                        objAttendanceHostel.responseObject = lstObj;
                    }
                    else
                    {
                        objAttendanceHostel.responseMessage = "Student record not exist in database";
                        objAttendanceHostel.RecordCount = 0;
                        objAttendanceHostel.responseCode = "0";
                    }
                }
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        /// <summary>
        /// Sends SMS and app notifications for the posted records and stores each student's send
        /// results. The records are flattened, passed to sendSMSandNotification with the request's
        /// compose option, page, send type and branch, narrowed to the 17 stored columns, and
        /// written by UpdateAttendanceSMSandNotificationSetting. Nothing is read back, so
        /// responseObject is null.
        /// </summary>
        public ResponseAttendanceHostel SendAttendanceHostelNotification(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {
                // The section table is filled below but is not passed to either procedure in this
                // method.
                DataTable dtsectionList = new DataTable();
                dtsectionList.Columns.Add("RowNo");
                dtsectionList.Columns.Add("SectionId");

                // Input table for the send step. It has no building or block columns, and a PTCSMS
                // column takes the position the save tables give RALVINEX.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("HostelNo");
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("StudentName");
                dtAttendanceRecord.Columns.Add("FatherName");
                dtAttendanceRecord.Columns.Add("GenderId");
                dtAttendanceRecord.Columns.Add("Gender");
                dtAttendanceRecord.Columns.Add("RollNo");
                dtAttendanceRecord.Columns.Add("EnrollmentNo");
                dtAttendanceRecord.Columns.Add("ClassName");
                dtAttendanceRecord.Columns.Add("classId");
                dtAttendanceRecord.Columns.Add("sectionName");
                dtAttendanceRecord.Columns.Add("sectionId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("MobileNo2");
                dtAttendanceRecord.Columns.Add("usedApp");
                dtAttendanceRecord.Columns.Add("UsedSMS");
                dtAttendanceRecord.Columns.Add("PTCSMS");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");

                int i = 1;
                foreach (SectionMaster sectionMaster in objAttendanceHostelBo.SectionList)
                {
                    dtsectionList.Rows.Add(i, sectionMaster.SectionId);
                    i++;
                }

                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    dtAttendanceRecord.Rows.Add(dr.HostelNo, dr.StudentId, dr.StudentName, dr.GenderId, dr.Gender, dr.FatherName, dr.RollNo, dr.EnrollmentNo, dr.ClassName, dr.ClassId, dr.SectionName, dr.SectionId, dr.MobileNo1, dr.MobileNo2, dr.usedApp, dr.UsedSMS, dr.RALVINEX, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, dr.Message, dr.SentMessageTemplate, dr.Title, "", dr.SentSMS, dr.SentNotification, "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();
                string spName = "RALVINEX.AddStudentAttendance";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                // sendSMSandNotification swallows its own exceptions and returns null. In that
                // case dsRecord.Tables throws on the next line and the catch returns code "0".
                // Otherwise, Tables[0] must carry every column returndbExecutableColumnOnly reads,
                // including MobileNo1.
                dsRecord = sendSMSandNotification(dtAttendanceRecord, objAttendanceHostelBo.ComposeSMSOption, objAttendanceHostelBo.PageName, objAttendanceHostelBo.SentType, objAttendanceHostelBo.BranchId);
                // Narrowing keeps studentId, the attendance counts, the leave reason, the message
                // and send-result fields, and MobileNo1 written into the MobileNo column.
                dtAttendanceDb = returndbExecutableColumnOnly(dsRecord.Tables[0]);
                // The results go to UpdateAttendanceSMSandNotificationSetting, the same update the
                // Galbelia notification path uses. SendAttendanceHostelSms writes through the
                // hostel-named variant instead.
                spName = "RALVINEX.UpdateAttendanceSMSandNotificationSetting";
                // The update procedure receives only @ToDate as SQL NULL, the result table and the
                // two outputs.
                parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without filling a DataSet, since only the
                // output parameters are read afterwards.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, spName, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                // The response carries only the update's code and message. The send results
                // themselves are stored, not returned.
                objAttendanceHostel.responseCode = sqlReturnCode;
                objAttendanceHostel.responseMessage = sqlReturnMessage;
                objAttendanceHostel.responseObject = null;
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        /// <summary>
        /// Runs without posted records. getStudentAttendanceHostelRecordToSendNotification supplies
        /// the branch's records, they are sent through sendSMSandNotification with fixed options,
        /// and the results are written by UpdateAttendanceHostelSMSandNotificationAutomatically.
        /// </summary>
        public ResponseAttendanceHostel SendAttendanceHostelNotificationAutomatically(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {
                DataSet tempds = new DataSet();
                DataTable dsRecord = new DataTable();
                // The connection string is kept in a local because two executors are created from
                // it in this method.
                string constr = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(constr, true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                // BranchId is an int on the request but is declared here as DbType.String, so it
                // is sent as text.
                parms.Add("@BranchId", DbType.String, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                // This call has no output parameters. Whether records exist is judged only from
                // the row count of the first table.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.getStudentAttendanceHostelRecordToSendNotification", tempds, resetFromTable, parms);

                // With no rows, nothing is sent and no update runs. The response is returned with
                // no code or message assigned.
                if (tempds.Tables[0].Rows.Count > 0)
                {
                    // Fixed arguments: compose option "Primary", page "AttendanceHostel_List" and
                    // send type "App". The branch is the only value taken from the request.
                    tempds = sendSMSandNotification(tempds.Tables[0], "Primary", "AttendanceHostel_List", "App", objAttendanceHostelBo.BranchId);
                    // returndbExecutableColumnOnly1 keeps the message and send-result fields but
                    // writes "0" for every count and an empty leave reason, so this update carries
                    // no attendance marks.
                    dsRecord = returndbExecutableColumnOnly1(tempds.Tables[0]);
                    // A fresh executor and parameter list, so the second procedure receives none
                    // of the first call's parameters, such as @BranchId.
                    cmdExecutor = new CommandExecutor(constr, true);
                    parms = new SpParameters(RdbmsType.SqlServer);

                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dsRecord, ParameterDirection.Input);
                    parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    // The schema-qualified name is bracket-quoted and is passed as it stands.
                    cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.[UpdateAttendanceHostelSMSandNotificationAutomatically]", parms);
                    string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                    string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                    // These assignments happen only on the rows path. Exceptions, including a null
                    // result from the send helper, still end in the catch with code "0".
                    objAttendanceHostel.responseCode = sqlReturnCode;
                    objAttendanceHostel.responseMessage = sqlReturnMessage;
                    objAttendanceHostel.responseObject = null;
                }
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        /// <summary>
        /// Same send-and-store flow as SendAttendanceHostelNotification, with two differences. Its
        /// input table has no HostelNo, gender, building or block columns. Its results are written
        /// by UpdateAttendanceHostelSMSandNotificationSetting.
        /// </summary>
        public ResponseAttendanceHostel SendAttendanceHostelSms(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {
                DataTable dtsectionList = new DataTable();
                dtsectionList.Columns.Add("RowNo");
                dtsectionList.Columns.Add("SectionId");

                // Twenty-nine columns. The Rows.Add below supplies exactly 29 values in this
                // order.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("StudentName");
                dtAttendanceRecord.Columns.Add("FatherName");
                dtAttendanceRecord.Columns.Add("RollNo");
                dtAttendanceRecord.Columns.Add("EnrollmentNo");
                dtAttendanceRecord.Columns.Add("ClassName");
                dtAttendanceRecord.Columns.Add("classId");
                dtAttendanceRecord.Columns.Add("sectionName");
                dtAttendanceRecord.Columns.Add("sectionId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("MobileNo2");
                dtAttendanceRecord.Columns.Add("usedApp");
                dtAttendanceRecord.Columns.Add("UsedSMS");
                dtAttendanceRecord.Columns.Add("PTCSMS");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");

                int i = 1;
                foreach (SectionMaster sectionMaster in objAttendanceHostelBo.SectionList)
                {
                    dtsectionList.Rows.Add(i, sectionMaster.SectionId);
                    i++;
                }

                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    // The value placed in the PTCSMS column is the record's RALVINEX field.
                    // smsResponse and NotificationResponse start as empty strings.
                    dtAttendanceRecord.Rows.Add(dr.StudentId, dr.StudentName, dr.FatherName, dr.RollNo, dr.EnrollmentNo, dr.ClassName, dr.ClassId, dr.SectionName, dr.SectionId, dr.MobileNo1, dr.MobileNo2, dr.usedApp, dr.UsedSMS, dr.RALVINEX, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, dr.Message, dr.SentMessageTemplate, dr.Title, "", dr.SentSMS, dr.SentNotification, "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();
                string spName = "RALVINEX.AddStudentAttendance";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                // The send helper receives the request's compose option, page name, send type and
                // branch. A null result makes the next line throw, which gives code "0".
                dsRecord = sendSMSandNotification(dtAttendanceRecord, objAttendanceHostelBo.ComposeSMSOption, objAttendanceHostelBo.PageName, objAttendanceHostelBo.SentType, objAttendanceHostelBo.BranchId);
                dtAttendanceDb = returndbExecutableColumnOnly(dsRecord.Tables[0]);
                // The hostel-named update procedure, unlike the one used by
                // SendAttendanceHostelNotification.
                spName = "RALVINEX.UpdateAttendanceHostelSMSandNotificationSetting";
                parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only the output parameters are read, so the procedure runs through
                // ExecuteDBQuery without a DataSet.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, spName, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                objAttendanceHostel.responseCode = sqlReturnCode;
                objAttendanceHostel.responseMessage = sqlReturnMessage;
                objAttendanceHostel.responseObject = null;
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        /// <summary>
        /// Builds the 17-column stored layout from a send result but carries only the identity,
        /// message and send-result fields. persent, absent, holiday, leave, GameLeave,
        /// SummerVacation and Pending are all "0", and leaveResion is empty. Each remaining value
        /// is read by name with ToString, so an absent column throws ArgumentException and a NULL
        /// cell becomes an empty string.
        /// </summary>
        public DataTable returndbExecutableColumnOnly1(DataTable AttendanceHostelRecordDt)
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

            foreach (DataRow dr in AttendanceHostelRecordDt.Rows)
            {
                // MobileNo1 from the input lands in the MobileNo column. For example, a row whose
                // absent value is 1 still goes out with absent "0".
                dt.Rows.Add(dr["studentId"].ToString(), "0", "0", "0", "0", "", dr["Message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["title"].ToString(), dr["smsResponse"].ToString(), dr["sentSMS"].ToString(), dr["sentNotification"].ToString(), dr["NotificationResponse"].ToString(), dr["MobileNo1"].ToString(), "0", "0", "0");
            }
            return dt;
        }
        public DataTable returndbExecutableColumnOnly(DataTable AttendanceHostelRecordDt)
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

            foreach (DataRow dr in AttendanceHostelRecordDt.Rows)
            {
                // Source MobileNo1 is renamed to MobileNo. The save paths call this method on
                // their wide posted tables, and the send paths call it on the table returned from
                // sending.
                dt.Rows.Add(dr["studentId"].ToString(), dr["persent"].ToString(), dr["absent"].ToString(), dr["holiday"].ToString(), dr["leave"].ToString(), dr["leaveResion"].ToString(), dr["Message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["title"].ToString(), dr["smsResponse"].ToString(), dr["sentSMS"].ToString(), dr["sentNotification"].ToString(), dr["NotificationResponse"].ToString(), dr["MobileNo1"].ToString(), dr["GameLeave"].ToString(), dr["SummerVacation"].ToString(), dr["Pending"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// Delegates to CommonSMSFunction.SendSMSAndNotification with the caller's options plus the
        /// fixed names "AttendanceHostel" and "AttendanceHostel_List". Any exception is swallowed
        /// and null is returned, so callers only see the failure when they dereference the result.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet finalResultDs = new DataSet();

            try
            {

                CommonSMSFunction commonSMSFunction = new CommonSMSFunction();
                // The returned DataSet replaces the empty one created above. Its first table is
                // what the callers narrow and store.
                finalResultDs = commonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "AttendanceHostel", "AttendanceHostel_List");
            }
            catch (Exception)
            {
                // The exception is discarded, so its message never reaches the response. Callers
                // report whatever exception the null later causes.
                finalResultDs = null;
            }


            return finalResultDs;

        }

        /// <summary>
        /// Loads students for a class, section, subject and period from
        /// getstudentforAttendanceHostelWithSubjectIdandPeriodId. Each row maps to a record that
        /// also carries period and subject ids and names. NULL integer cells other than StudentId
        /// and classId map to 0.
        /// </summary>
        public ResponseAttendanceHostel getstudentforAttendanceHostelWithSubjectIdandPeriodId(AttendanceHostelBo objectAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostelResponse = new ResponseAttendanceHostel();
            try
            {
                int? BranchId;
                BranchId = null;
                int? ClassId;
                ClassId = null;
                int? sectionId;
                sectionId = 0;
                int? SubjectId;
                SubjectId = null;
                int? PeriodId;
                PeriodId = null;

                BranchId = objectAttendanceHostelBo.BranchId;
                ClassId = objectAttendanceHostelBo.ClassId;
                // This method reads SectionId from the request, not the lowercase sectionId that
                // GetStudentForAttendanceHostel uses.
                sectionId = objectAttendanceHostelBo.SectionId;
                SubjectId = objectAttendanceHostelBo.SubjectId;
                PeriodId = objectAttendanceHostelBo.PeriodId;
                DataSet dsRecord = new DataSet();
                string spName = "RALVINEX.getstudentforAttendanceHostelWithSubjectIdandPeriodId";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                if (ClassId != null)
                {
                    parms.Add("@ClassId", DbType.Int32, ClassId, ParameterDirection.Input);

                }
                else
                {
                    parms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Only @ClassId gets a DBNull fallback. Section, subject, period and branch values
                // are passed as they are.
                parms.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                parms.Add("@SubjectId", DbType.Int32, SubjectId, ParameterDirection.Input);
                parms.Add("@PeriodId", DbType.Int32, PeriodId, ParameterDirection.Input);
                parms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();



                if (dsRecord != null)
                {
                    // An empty first table leaves the list empty. The response is still built
                    // below with the procedure's code and RecordCount 0.
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // The mapping has no hostel, gender, building or block fields.
                            // PeriodId and SubjectId fall back to 0 on NULL, as the counts do.
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = (dr["SectionId"] == DBNull.Value) ? 0 : (dr["SectionId"] == null) ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = (dr["RollNo"] == DBNull.Value) ? 0 : (dr["RollNo"] == null) ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = (dr["Absent"] == DBNull.Value) ? 0 : (dr["Absent"] == null) ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Persent = (dr["Persent"] == DBNull.Value) ? 0 : (dr["Persent"] == null) ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = (dr["Leave"] == DBNull.Value) ? 0 : (dr["Leave"] == null) ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = (dr["Holiday"] == DBNull.Value) ? 0 : (dr["Holiday"] == null) ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = (dr["GameLeave"] == DBNull.Value) ? 0 : (dr["GameLeave"] == null) ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = (dr["SummerVacation"] == DBNull.Value) ? 0 : (dr["SummerVacation"] == null) ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = (dr["Pending"] == DBNull.Value) ? 0 : (dr["Pending"] == null) ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                                PeriodId = (dr["PeriodId"] == DBNull.Value) ? 0 : (dr["PeriodId"] == null) ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = (dr["SubjectId"] == DBNull.Value) ? 0 : (dr["SubjectId"] == null) ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),

                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"])
                            });
                        }
                    }
                    else
                    {
                        objAttendanceHostelResponse.responseMessage = "Student record not exist in database";
                    }
                }

                objAttendanceHostelResponse.responseMessage = "Show Student AttendanceHostel Record";

                List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                lstObj.Add(new AttendanceHostelBo()
                {
                    StudentAttendanceHostelList = objStudentAttendanceHostelRecord

                });
                // The procedure's @Rcode passes through unchanged, even when no rows came back.
                objAttendanceHostelResponse.responseCode = sqlReturnCode;
                objAttendanceHostelResponse.RecordCount = dsRecord.Tables[0].Rows.Count;
                objAttendanceHostelResponse.responseObject = lstObj;
            }
            catch (Exception e)
            {
                objAttendanceHostelResponse.responseCode = "0";
                objAttendanceHostelResponse.responseMessage = e.Message;
            }

            return objAttendanceHostelResponse;
        }

        public ResponseAttendanceHostel SaveStudentAttendanceHostelWithSubjectIdandPeriodId(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {


                DataTable dtsectionList = new DataTable();
                dtsectionList.Columns.Add("RowNo");
                dtsectionList.Columns.Add("SectionId");

                // Same wide layout as SaveUpdateAttendanceHostel but without building and block
                // columns. returndbExecutableColumnOnly still finds every column it reads.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("StudentName");
                dtAttendanceRecord.Columns.Add("FatherName");
                dtAttendanceRecord.Columns.Add("RollNo");
                dtAttendanceRecord.Columns.Add("EnrollmentNo");
                dtAttendanceRecord.Columns.Add("ClassName");
                dtAttendanceRecord.Columns.Add("classId");
                dtAttendanceRecord.Columns.Add("sectionName");
                dtAttendanceRecord.Columns.Add("sectionId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("MobileNo2");
                dtAttendanceRecord.Columns.Add("usedApp");
                dtAttendanceRecord.Columns.Add("UsedSMS");
                dtAttendanceRecord.Columns.Add("RALVINEX");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");

                int i = 1;
                foreach (SectionMaster sectionMaster in objAttendanceHostelBo.SectionList)
                {
                    dtsectionList.Rows.Add(i, sectionMaster.SectionId);
                    i++;
                }




                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    // Twenty-nine values in column order. The record's building and block fields
                    // are not copied.
                    dtAttendanceRecord.Rows.Add(dr.StudentId, dr.StudentName, dr.FatherName, dr.RollNo, dr.EnrollmentNo, dr.ClassName, dr.ClassId, dr.SectionName, dr.SectionId, dr.MobileNo1, dr.MobileNo2, dr.usedApp, dr.UsedSMS, dr.RALVINEX, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, dr.Message, dr.SentMessageTemplate, dr.Title, "", dr.SentSMS, dr.SentNotification, "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();

                // Unlike SaveUpdateAttendanceHostel, this procedure receives no building or block
                // parameters in any mode.
                string spName = "RALVINEX.AddStudentAttendanceHostelWithSubjectIdandPeriodId";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                parms.Add("@Action", DbType.String, objAttendanceHostelBo.Action, ParameterDirection.Input);


                // Exact, case-sensitive match on Action. Unmatched values send only @Action and
                // the outputs.
                if (objAttendanceHostelBo.Action == "save")
                {
                    dtAttendanceDb = returndbExecutableColumnOnly(dtAttendanceRecord);
                    parms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    // In save mode, period and subject come from the request and travel as Int32
                    // parameters alongside @SectionList.
                    parms.Add("@PeriodId", DbType.Int32, objAttendanceHostelBo.PeriodId, ParameterDirection.Input);
                    parms.Add("@SubjectId", DbType.Int32, objAttendanceHostelBo.SubjectId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "get")
                {
                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    // Get mode sends SQL NULL for period, subject, dates, class, user and IP. Only
                    // @branchId and @SectionList carry request values.
                    parms.Add("@PeriodId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "date")
                {

                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    // Day-month-year text with dashes is required for both dates. Either one
                    // failing stops the call before the database.
                    DateTime d3 = DateTime.ParseExact(objAttendanceHostelBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d4 = DateTime.ParseExact(objAttendanceHostelBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);



                    parms.Add("@FromDate", DbType.String, d3.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, d4.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    // Date mode sends the request's period, subject and class with the reformatted
                    // range, but NULL user and IP.
                    parms.Add("@PeriodId", DbType.Int32, objAttendanceHostelBo.PeriodId, ParameterDirection.Input);
                    parms.Add("@SubjectId", DbType.Int32, objAttendanceHostelBo.SubjectId, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();

                if (dsRecord != null)
                {
                    // An empty first table gives code "0" and RecordCount 0, whatever @Rcode
                    // holds.
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {





                        // All integer columns except PeriodId and SubjectId are converted without
                        // a NULL check. A NULL count or RollNo fails the whole call with code "0".
                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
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
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Message = Convert.ToString(dr["Message"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Persent = Convert.ToInt32(dr["Persent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                PeriodId = (dr["PeriodId"] == DBNull.Value) ? 0 : (dr["PeriodId"] == null) ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = (dr["SubjectId"] == DBNull.Value) ? 0 : (dr["SubjectId"] == null) ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),

                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            });
                        }

                        List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                        lstObj.Add(new AttendanceHostelBo()
                        {
                            StudentAttendanceHostelList = objStudentAttendanceHostelRecord

                        });
                        objAttendanceHostel.responseCode = sqlReturnCode;
                        objAttendanceHostel.responseMessage = sqlReturnMessage;
                        objAttendanceHostel.RecordCount = dsRecord.Tables[0].Rows.Count;
                        objAttendanceHostel.responseObject = lstObj;
                    }
                    else
                    {
                        // The not-exist message replaces the procedure's @Rmessage in this case.
                        objAttendanceHostel.responseMessage = "Student record not exist in database";
                        objAttendanceHostel.RecordCount = 0;
                        objAttendanceHostel.responseCode = "0";
                    }
                }
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        public ResponseAttendanceHostel SaveStudentAttendanceHostelWithSubjectIdandPeriodId_New(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {


                DataTable dtsectionList = new DataTable();
                dtsectionList.Columns.Add("RowNo");
                dtsectionList.Columns.Add("SectionId");

                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("StudentName");
                dtAttendanceRecord.Columns.Add("FatherName");
                dtAttendanceRecord.Columns.Add("RollNo");
                dtAttendanceRecord.Columns.Add("EnrollmentNo");
                dtAttendanceRecord.Columns.Add("ClassName");
                dtAttendanceRecord.Columns.Add("classId");
                dtAttendanceRecord.Columns.Add("sectionName");
                dtAttendanceRecord.Columns.Add("sectionId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("MobileNo2");
                dtAttendanceRecord.Columns.Add("usedApp");
                dtAttendanceRecord.Columns.Add("UsedSMS");
                dtAttendanceRecord.Columns.Add("RALVINEX");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");

                int i = 1;
                foreach (SectionMaster sectionMaster in objAttendanceHostelBo.SectionList)
                {
                    dtsectionList.Rows.Add(i, sectionMaster.SectionId);
                    i++;
                }




                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    dtAttendanceRecord.Rows.Add(dr.StudentId, dr.StudentName, dr.FatherName, dr.RollNo, dr.EnrollmentNo, dr.ClassName, dr.ClassId, dr.SectionName, dr.SectionId, dr.MobileNo1, dr.MobileNo2, dr.usedApp, dr.UsedSMS, dr.RALVINEX, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, dr.Message, dr.SentMessageTemplate, dr.Title, "", dr.SentSMS, dr.SentNotification, "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();

                // The _New procedure is the only one here that receives @Todaydate together with
                // period and subject.
                string spName = "RALVINEX.AddStudentAttendanceHostelWithSubjectIdandPeriodId_New";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                parms.Add("@Action", DbType.String, objAttendanceHostelBo.Action, ParameterDirection.Input);


                if (objAttendanceHostelBo.Action == "save")
                {
                    dtAttendanceDb = returndbExecutableColumnOnly(dtAttendanceRecord);
                    parms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@PeriodId", DbType.Int32, objAttendanceHostelBo.PeriodId, ParameterDirection.Input);
                    parms.Add("@SubjectId", DbType.Int32, objAttendanceHostelBo.SubjectId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // TodayDate must be day-month-year with dashes and is sent as yyyy-MM-dd. A
                    // null or mismatched value throws before the database call.
                    DateTime d5 = DateTime.ParseExact(objAttendanceHostelBo.TodayDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parms.Add("@Todaydate", DbType.String, d5.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "get")
                {
                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    parms.Add("@PeriodId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Outside save mode, TodayDate is not read at all, so the request may leave it
                    // empty.
                    parms.Add("@Todaydate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                else if (objAttendanceHostelBo.Action == "date")
                {

                    dtAttendanceDb.Columns.Add("studentId");
                    dtAttendanceDb.Columns.Add("persent");
                    dtAttendanceDb.Columns.Add("absent");
                    dtAttendanceDb.Columns.Add("holiday");
                    dtAttendanceDb.Columns.Add("leave");
                    dtAttendanceDb.Columns.Add("leaveResion");
                    dtAttendanceDb.Columns.Add("Message");
                    dtAttendanceDb.Columns.Add("SentMessageTemplate");
                    dtAttendanceDb.Columns.Add("title");
                    dtAttendanceDb.Columns.Add("smsResponse");
                    dtAttendanceDb.Columns.Add("sentSMS");
                    dtAttendanceDb.Columns.Add("sentNotification");
                    dtAttendanceDb.Columns.Add("NotificationResponse");
                    dtAttendanceDb.Columns.Add("MobileNo");
                    dtAttendanceDb.Columns.Add("GameLeave");
                    dtAttendanceDb.Columns.Add("SummerVacation");
                    dtAttendanceDb.Columns.Add("Pending");

                    DateTime d3 = DateTime.ParseExact(objAttendanceHostelBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime d4 = DateTime.ParseExact(objAttendanceHostelBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);



                    parms.Add("@FromDate", DbType.String, d3.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.Add("@ToDate", DbType.String, d4.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    parms.Add("@PeriodId", DbType.Int32, objAttendanceHostelBo.PeriodId, ParameterDirection.Input);
                    parms.Add("@SubjectId", DbType.Int32, objAttendanceHostelBo.SubjectId, ParameterDirection.Input);
                    parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                    parms.AddSQL("@SectionList", SqlDbType.Structured, dtsectionList, ParameterDirection.Input);
                    parms.Add("@branchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                    parms.Add("@UserId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Date mode relies on the FromDate and ToDate range and sends @Todaydate as
                    // NULL.
                    parms.Add("@Todaydate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                }
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();

                if (dsRecord != null)
                {
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {





                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // Same mapping as SaveStudentAttendanceHostelWithSubjectIdandPeriodId.
                            // Only PeriodId and SubjectId have a NULL fallback.
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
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
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Message = Convert.ToString(dr["Message"]),
                                Absent = Convert.ToInt32(dr["Absent"]),
                                Persent = Convert.ToInt32(dr["Persent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                PeriodId = (dr["PeriodId"] == DBNull.Value) ? 0 : (dr["PeriodId"] == null) ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = (dr["SubjectId"] == DBNull.Value) ? 0 : (dr["SubjectId"] == null) ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),

                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                            });
                        }

                        List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                        lstObj.Add(new AttendanceHostelBo()
                        {
                            StudentAttendanceHostelList = objStudentAttendanceHostelRecord

                        });
                        objAttendanceHostel.responseCode = sqlReturnCode;
                        objAttendanceHostel.responseMessage = sqlReturnMessage;
                        objAttendanceHostel.RecordCount = dsRecord.Tables[0].Rows.Count;
                        objAttendanceHostel.responseObject = lstObj;
                    }
                    else
                    {
                        // An empty first table overrides the procedure's code and message with "0"
                        // and the not-exist text.
                        objAttendanceHostel.responseMessage = "Student record not exist in database";
                        objAttendanceHostel.RecordCount = 0;
                        objAttendanceHostel.responseCode = "0";
                    }
                }
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        public ResponseAttendanceHostel getstudentforAttendanceHostelWithSubjectIdandPeriodId_New(AttendanceHostelBo objectAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostelResponse = new ResponseAttendanceHostel();
            try
            {
                int? BranchId;
                BranchId = null;
                int? ClassId;
                ClassId = null;
                int? sectionId;
                sectionId = 0;
                int? SubjectId;
                SubjectId = null;
                int? PeriodId;
                PeriodId = null;

                BranchId = objectAttendanceHostelBo.BranchId;
                ClassId = objectAttendanceHostelBo.ClassId;
                // Like the older variant, this reads SectionId rather than the lowercase
                // sectionId.
                sectionId = objectAttendanceHostelBo.SectionId;
                SubjectId = objectAttendanceHostelBo.SubjectId;
                PeriodId = objectAttendanceHostelBo.PeriodId;
                DataSet dsRecord = new DataSet();
                string spName = "RALVINEX.getstudentforAttendanceHostelWithSubjectIdandPeriodId_New";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                if (ClassId != null)
                {
                    parms.Add("@ClassId", DbType.Int32, ClassId, ParameterDirection.Input);

                }
                else
                {
                    parms.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                parms.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                parms.Add("@SubjectId", DbType.Int32, SubjectId, ParameterDirection.Input);
                parms.Add("@PeriodId", DbType.Int32, PeriodId, ParameterDirection.Input);
                parms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                // Parsed before the database call. A null TodayDate throws ArgumentNullException,
                // and the catch returns code "0".
                DateTime d5 = DateTime.ParseExact(objectAttendanceHostelBo.TodayDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                parms.Add("@Todaydate", DbType.String, d5.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();



                if (dsRecord != null)
                {
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // NULL integer cells other than StudentId and classId fall back to 0,
                            // matching the older variant's mapping.
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = (dr["SectionId"] == DBNull.Value) ? 0 : (dr["SectionId"] == null) ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = (dr["RollNo"] == DBNull.Value) ? 0 : (dr["RollNo"] == null) ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = (dr["Absent"] == DBNull.Value) ? 0 : (dr["Absent"] == null) ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Persent = (dr["Persent"] == DBNull.Value) ? 0 : (dr["Persent"] == null) ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = (dr["Leave"] == DBNull.Value) ? 0 : (dr["Leave"] == null) ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = (dr["Holiday"] == DBNull.Value) ? 0 : (dr["Holiday"] == null) ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = (dr["GameLeave"] == DBNull.Value) ? 0 : (dr["GameLeave"] == null) ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = (dr["SummerVacation"] == DBNull.Value) ? 0 : (dr["SummerVacation"] == null) ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = (dr["Pending"] == DBNull.Value) ? 0 : (dr["Pending"] == null) ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                                PeriodId = (dr["PeriodId"] == DBNull.Value) ? 0 : (dr["PeriodId"] == null) ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = (dr["SubjectId"] == DBNull.Value) ? 0 : (dr["SubjectId"] == null) ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),

                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"])
                            });
                        }
                    }
                    else
                    {
                        objAttendanceHostelResponse.responseMessage = "Student record not exist in database";
                    }
                }

                objAttendanceHostelResponse.responseMessage = "Show Student AttendanceHostel Record";

                List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                lstObj.Add(new AttendanceHostelBo()
                {
                    StudentAttendanceHostelList = objStudentAttendanceHostelRecord

                });
                // The procedure's code passes through. RecordCount is the first table's row count,
                // which may be 0.
                objAttendanceHostelResponse.responseCode = sqlReturnCode;
                objAttendanceHostelResponse.RecordCount = dsRecord.Tables[0].Rows.Count;
                objAttendanceHostelResponse.responseObject = lstObj;
            }
            catch (Exception e)
            {
                objAttendanceHostelResponse.responseCode = "0";
                objAttendanceHostelResponse.responseMessage = e.Message;
            }

            return objAttendanceHostelResponse;
        }
        public List<AbsentStudentList> objAbsentStudentList { get; set; }

        /// <summary>
        /// Runs GetStudentAbsendRecord for a class, section and date range. Each row maps into an
        /// AbsentStudentList entry with student, address and branch details, all kept as text. The
        /// list returns inside one AttendanceHostelBo through absentStudentList.
        /// </summary>
        public ResponseAttendanceHostel GetStudentAbsendRecordHostel(AttendanceHostelBo objAttendanceHostelBo)
        {

            ResponseAttendanceHostel objAttendanceResponse = new ResponseAttendanceHostel();
            try
            {





                DataSet dsRecord = new DataSet();
                // This procedure name has no schema prefix, unlike the others here. SQL Server
                // therefore resolves it against the connection user's default schema and then dbo.
                string spName = "GetStudentAbsendRecord";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                // Class, section and branch are passed without a null fallback. This method uses
                // the request's lowercase sectionId.
                parms.Add("@ClassId", DbType.Int32, objAttendanceHostelBo.ClassId, ParameterDirection.Input);
                parms.Add("@SectionId", DbType.Int32, objAttendanceHostelBo.sectionId, ParameterDirection.Input);
                parms.Add("@BranchId", DbType.Int32, objAttendanceHostelBo.BranchId, ParameterDirection.Input);
                // Both dates are parsed from day-month-year text and reformatted as yyyy-MM-dd
                // strings. A bad value ends in the catch with code "0".
                DateTime d3 = DateTime.ParseExact(objAttendanceHostelBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DateTime d4 = DateTime.ParseExact(objAttendanceHostelBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                parms.Add("@FromDate", DbType.String, d3.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                parms.Add("@ToDate", DbType.String, d4.ToString("yyyy-MM-dd"), ParameterDirection.Input);


                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                // Local list of absent-student rows. The property with the same name on the class
                // is not touched.
                List<AbsentStudentList> objAbsentStudentList = new List<AbsentStudentList>();



                if (dsRecord != null)
                {
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // Every field, including StudentId and RollNo, goes through
                            // Convert.ToString, so NULL cells become empty strings rather than
                            // throwing. An absent column still throws ArgumentException.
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
                                TodayDate = Convert.ToString(dr["TodayDate"]),
                            });
                        }
                        // On rows, the procedure's message and code are returned as given.
                        objAttendanceResponse.responseMessage = sqlReturnMessage;

                        List<AttendanceHostelBo> lstObj = new List<AttendanceHostelBo>();
                        lstObj.Add(new AttendanceHostelBo()
                        {
                            absentStudentList = objAbsentStudentList

                        });
                        objAttendanceResponse.responseCode = sqlReturnCode;
                        objAttendanceResponse.RecordCount = dsRecord.Tables[0].Rows.Count;
                        objAttendanceResponse.responseObject = lstObj;
                    }
                    else
                    {
                        // No rows gives code "0" with RecordCount 0, regardless of @Rcode.
                        objAttendanceResponse.responseMessage = "Student record not exist in database";
                        objAttendanceResponse.responseCode = "0";
                        objAttendanceResponse.RecordCount = 0;
                    }
                }


            }
            catch (Exception e)
            {
                objAttendanceResponse.responseCode = "0";
                objAttendanceResponse.responseMessage = e.Message;
            }

            return objAttendanceResponse;


        }

        /// <summary>
        /// Sends fee-balance messages for the posted records and stores the outcome through
        /// valbefen.FeeBalanceSMSReportProc. It builds its own ten-column table with an Amount
        /// column, sends through sendSMSandNotificationFee, and narrows the result with
        /// returndbExecutableColumnOnlyFee.
        /// </summary>
        public ResponseAttendanceHostel SendFeeBalanceSms(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {

                // Ten columns, filled positionally from each posted record below.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("PTCSMS");
                dtAttendanceRecord.Columns.Add("Amount");



                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    // PTCSMS is set to "y" for every row, whatever the posted record holds.
                    // smsResponse and NotificationResponse take the posted values rather than
                    // empty strings.
                    dtAttendanceRecord.Rows.Add(dr.StudentId, dr.MobileNo1, dr.Message, dr.SentMessageTemplate, dr.Title, dr.SMSResponse, dr.SentSMS, dr.NotificationResponse, "y", dr.Amount);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();
                string spName = "";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                // The helper receives the request's compose option, page name, send type and
                // branch, plus the fixed "AttendanceHostel" names inside the helper.
                dsRecord = sendSMSandNotificationFee(dtAttendanceRecord, objAttendanceHostelBo.ComposeSMSOption, objAttendanceHostelBo.PageName, objAttendanceHostelBo.SentType, objAttendanceHostelBo.BranchId);
                // Tables[0] of the send result must carry studentId, Message, SentMessageTemplate,
                // title, smsResponse, sentSMS, NotificationResponse, MobileNo1 and Amount. A null
                // result from the helper throws here and yields code "0".
                dtAttendanceDb = returndbExecutableColumnOnlyFee(dsRecord.Tables[0]);
                // The report procedure is in the valbefen schema, unlike the RALVINEX procedures
                // elsewhere, and its name is bracket-quoted.
                spName = "[valbefen].[FeeBalanceSMSReportProc]";
                // The narrowed table is the only input, sent as a structured parameter.
                parms.AddSQL("@tfbsr", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, spName, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                // Only the update's code and message are returned. responseObject is null.
                objAttendanceHostel.responseCode = sqlReturnCode;
                objAttendanceHostel.responseMessage = sqlReturnMessage;
                objAttendanceHostel.responseObject = null;
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }
        /// <summary>
        /// Projects a fee send result into ten string columns. The second column, RALVINEX, is
        /// always empty, and MobileNo1 keeps its name here, unlike the 17-column attendance layout.
        /// Reads are by name, so input column order does not matter.
        /// </summary>
        public DataTable returndbExecutableColumnOnlyFee(DataTable AttendanceHostelRecordDt)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("studentId");
            dt.Columns.Add("RALVINEX");
            dt.Columns.Add("Message");
            dt.Columns.Add("SentMessageTemplate");
            dt.Columns.Add("title");
            dt.Columns.Add("smsResponse");
            dt.Columns.Add("sentSMS");
            dt.Columns.Add("NotificationResponse");
            dt.Columns.Add("MobileNo1");
            dt.Columns.Add("Amount");

            foreach (DataRow dr in AttendanceHostelRecordDt.Rows)
            {
                // Every value is read with ToString, so NULL cells become empty strings. An absent
                // column throws ArgumentException.
                dt.Rows.Add(dr["studentId"].ToString(), "", dr["Message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["title"].ToString(), dr["smsResponse"].ToString(), dr["sentSMS"].ToString(), dr["NotificationResponse"].ToString(), dr["MobileNo1"].ToString(), dr["Amount"].ToString());
            }

            return dt;
        }
        /// <summary>
        /// Passes the same fixed "AttendanceHostel" and "AttendanceHostel_List" names as
        /// sendSMSandNotification and swallows exceptions the same way, returning null.
        /// </summary>
        private DataSet sendSMSandNotificationFee(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet finalResultDs = new DataSet();

            try
            {

                CommonSMSFunction commonSMSFunction = new CommonSMSFunction();
                finalResultDs = commonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "AttendanceHostel", "AttendanceHostel_List");
            }
            catch (Exception)
            {
                finalResultDs = null;
            }
            return finalResultDs;
        }

        /// <summary>
        /// Loads the students for one staff member and branch from
        /// getstudentforAttendanceForGalbelia. They are returned directly as responseObject of a
        /// ResponseClass, with recordCount, rather than wrapped in an AttendanceHostelBo. This
        /// mapping null-checks BuildingId and also reads HostelName.
        /// </summary>
        public ResponseClass<StudentAttendanceHostelRecord> GetStudentForAttendanceHostelForGalbelia(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseClass<StudentAttendanceHostelRecord> objAttendanceHostel = new ResponseClass<StudentAttendanceHostelRecord>();
            try
            {
                int? BranchId;
                BranchId = null;
                BranchId = objAttendanceHostelBo.BranchId;



                DataSet dsRecord = new DataSet();
                string spName = "[RALVINEX].[getstudentforAttendanceForGalbelia]";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                string[] resetFromTable = { "Student Master" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                // @StaffId and @BranchId are the only filters, and neither has a null fallback.
                parms.Add("@StaffId", DbType.Int32, objAttendanceHostelBo.StaffId, ParameterDirection.Input);
                parms.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dsRecord, resetFromTable, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceHostelRecord> objStudentAttendanceHostelRecord = new List<StudentAttendanceHostelRecord>();



                if (dsRecord != null)
                {
                    // An empty first table leaves the list empty. The response is still completed
                    // below with the procedure's code.
                    if (dsRecord.Tables[0].Rows.Count > 0)
                    {




                        foreach (DataRow dr in dsRecord.Tables[0].Rows)
                        {
                            // StudentId, GenderId and classId are converted without a NULL check.
                            // Every other integer, including BuildingId and BlockId, falls back to
                            // 0 on NULL.
                            objStudentAttendanceHostelRecord.Add(new StudentAttendanceHostelRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                HostelNo = Convert.ToString(dr["HostelNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["classId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                HostelName = Convert.ToString(dr["HostelName"]),
                                SectionId = (dr["SectionId"] == DBNull.Value) ? 0 : (dr["SectionId"] == null) ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),


                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BuildingId = (dr["BuildingId"] == DBNull.Value) ? 0 : (dr["BuildingId"] == null) ? 0 : Convert.ToInt32(dr["BuildingId"].ToString()),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                BlockId = (dr["BlockId"] == DBNull.Value) ? 0 : (dr["BlockId"] == null) ? 0 : Convert.ToInt32(dr["BlockId"].ToString()),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                RALVINEX = Convert.ToString(dr["RALVINEX"]),
                                RollNo = (dr["RollNo"] == DBNull.Value) ? 0 : (dr["RollNo"] == null) ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                Absent = (dr["Absent"] == DBNull.Value) ? 0 : (dr["Absent"] == null) ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                Persent = (dr["Persent"] == DBNull.Value) ? 0 : (dr["Persent"] == null) ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                Leave = (dr["Leave"] == DBNull.Value) ? 0 : (dr["Leave"] == null) ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                Holiday = (dr["Holiday"] == DBNull.Value) ? 0 : (dr["Holiday"] == null) ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                GameLeave = (dr["GameLeave"] == DBNull.Value) ? 0 : (dr["GameLeave"] == null) ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                SummerVacation = (dr["SummerVacation"] == DBNull.Value) ? 0 : (dr["SummerVacation"] == null) ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                Pending = (dr["Pending"] == DBNull.Value) ? 0 : (dr["Pending"] == null) ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                            });
                        }
                    }
                    else
                    {
                        objAttendanceHostel.responseMessage = "Student record not exist in database";
                    }
                }

                objAttendanceHostel.responseMessage = "Show Student AttendanceHostel Record";

               
                objAttendanceHostel.responseCode = sqlReturnCode;
                // The lowercase recordCount belongs to ResponseClass and holds the first table's
                // row count.
                objAttendanceHostel.recordCount = dsRecord.Tables[0].Rows.Count;
                // The list itself is the response object, with no AttendanceHostelBo wrapper.
                objAttendanceHostel.responseObject = objStudentAttendanceHostelRecord;
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        /// <summary>
        /// Writes marks through SaveUpdateAttendanceHostel_V3, using a 17-column table built
        /// directly from the posted records. When the procedure returns code 1, it then sends
        /// notifications for the same request.
        /// </summary>
        public ResponseAttendanceHostel SaveUpdateAttendanceHostelForGalbelia(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {





                // Built directly in the stored 17-column order, so no narrowing step is needed
                // before sending it.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("MobileNo");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");





                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    // Message, SentMessageTemplate, smsResponse, NotificationResponse and MobileNo
                    // are empty, and sentSMS and sentNotification are 0 for every row. Only the
                    // marks, leave reason, title and the three extra counts come from the request,
                    // so a record with Persent 1 and Absent 0 goes in as 1 and 0.
                    dtAttendanceRecord.Rows.Add(dr.StudentId, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, "", "", dr.Title, "", 0, 0, "", "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                // This save uses the _V3 procedure and ExecuteDBQuery, so no records are read
                // back.
                string spName = "RALVINEX.SaveUpdateAttendanceHostel_V3";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                parms.Add("@Action", DbType.String, objAttendanceHostelBo.Action, ParameterDirection.Input);


                // Only save mode adds user, IP and the attendance table. Any other Action sends
                // @Action and the outputs alone.
                if (objAttendanceHostelBo.Action == "save")
                {
                    parms.Add("@UserId", DbType.Int32, objAttendanceHostelBo.CreatedBy, ParameterDirection.Input);
                    parms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceRecord, ParameterDirection.Input);
                }

                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the save before any sending, so notifications only go out after the
                // procedure has reported its result.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, spName, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                objAttendanceHostel.responseCode = sqlReturnCode;
                // Notification runs only when @Rcode comes back as 1, that is, the text "1". Its
                // returned response is discarded, and it catches its own exceptions, so a sending
                // failure does not change this method's code or message.
                if (sqlReturnCode == "1")
                {
                    SendAttendanceHostelNotificationForGalbelia(objAttendanceHostelBo);

                }
                // The message is the save procedure's @Rmessage even when notifications were sent.
                objAttendanceHostel.responseMessage = sqlReturnMessage;
                objAttendanceHostel.responseObject = null;
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

        /// <summary>
        /// Same send-and-store flow as SendAttendanceHostelNotification, writing results through
        /// UpdateAttendanceSMSandNotificationSetting. It runs after a Galbelia save returns code 1,
        /// and it can also be called on its own.
        /// </summary>
        public ResponseAttendanceHostel SendAttendanceHostelNotificationForGalbelia(AttendanceHostelBo objAttendanceHostelBo)
        {
            ResponseAttendanceHostel objAttendanceHostel = new ResponseAttendanceHostel();
            try
            {


                // Same 32-column input layout, with HostelNo, gender and PTCSMS, as
                // SendAttendanceHostelNotification uses.
                DataTable dtAttendanceRecord = new DataTable();
                dtAttendanceRecord.Columns.Add("HostelNo");
                dtAttendanceRecord.Columns.Add("studentId");
                dtAttendanceRecord.Columns.Add("StudentName");
                dtAttendanceRecord.Columns.Add("FatherName");
                dtAttendanceRecord.Columns.Add("GenderId");
                dtAttendanceRecord.Columns.Add("Gender");
                dtAttendanceRecord.Columns.Add("RollNo");
                dtAttendanceRecord.Columns.Add("EnrollmentNo");
                dtAttendanceRecord.Columns.Add("ClassName");
                dtAttendanceRecord.Columns.Add("classId");
                dtAttendanceRecord.Columns.Add("sectionName");
                dtAttendanceRecord.Columns.Add("sectionId");
                dtAttendanceRecord.Columns.Add("MobileNo1");
                dtAttendanceRecord.Columns.Add("MobileNo2");
                dtAttendanceRecord.Columns.Add("usedApp");
                dtAttendanceRecord.Columns.Add("UsedSMS");
                dtAttendanceRecord.Columns.Add("PTCSMS");
                dtAttendanceRecord.Columns.Add("persent");
                dtAttendanceRecord.Columns.Add("absent");
                dtAttendanceRecord.Columns.Add("holiday");
                dtAttendanceRecord.Columns.Add("leave");
                dtAttendanceRecord.Columns.Add("leaveResion");
                dtAttendanceRecord.Columns.Add("Message");
                dtAttendanceRecord.Columns.Add("SentMessageTemplate");
                dtAttendanceRecord.Columns.Add("title");
                dtAttendanceRecord.Columns.Add("smsResponse");
                dtAttendanceRecord.Columns.Add("sentSMS");
                dtAttendanceRecord.Columns.Add("sentNotification");
                dtAttendanceRecord.Columns.Add("NotificationResponse");
                dtAttendanceRecord.Columns.Add("GameLeave");
                dtAttendanceRecord.Columns.Add("SummerVacation");
                dtAttendanceRecord.Columns.Add("Pending");


                foreach (StudentAttendanceHostelRecord dr in objAttendanceHostelBo.StudentAttendanceHostelList)
                {
                    dtAttendanceRecord.Rows.Add(dr.HostelNo, dr.StudentId, dr.StudentName, dr.GenderId, dr.Gender, dr.FatherName, dr.RollNo, dr.EnrollmentNo, dr.ClassName, dr.ClassId, dr.SectionName, dr.SectionId, dr.MobileNo1, dr.MobileNo2, dr.usedApp, dr.UsedSMS, dr.RALVINEX, dr.Persent, dr.Absent, dr.Holiday, dr.Leave, dr.LeaveResion, dr.Message, dr.SentMessageTemplate, dr.Title, "", dr.SentSMS, dr.SentNotification, "", dr.GameLeave, dr.SummerVacation, dr.Pending);
                }

                DataSet dsRecord = new DataSet();
                DataTable dtAttendanceDb = new DataTable();
                string spName = "RALVINEX.AddStudentAttendance";
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                // The request's compose option, page, send type and branch go to the send helper.
                // A null result makes the next line throw, which gives code "0".
                dsRecord = sendSMSandNotification(dtAttendanceRecord, objAttendanceHostelBo.ComposeSMSOption, objAttendanceHostelBo.PageName, objAttendanceHostelBo.SentType, objAttendanceHostelBo.BranchId);
                // The send result is narrowed to the 17 stored columns, with MobileNo1 written as
                // MobileNo.
                dtAttendanceDb = returndbExecutableColumnOnly(dsRecord.Tables[0]);
                // The same update procedure that SendAttendanceHostelNotification uses.
                spName = "RALVINEX.UpdateAttendanceSMSandNotificationSetting";
                parms.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                parms.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtAttendanceDb, ParameterDirection.Input);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only the output parameters are read, so the procedure runs without a DataSet.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, spName, parms);
                string sqlReturnCode = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                string sqlReturnMessage = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                // When called from SaveUpdateAttendanceHostelForGalbelia, this code and message
                // are discarded by the caller.
                objAttendanceHostel.responseCode = sqlReturnCode;
                objAttendanceHostel.responseMessage = sqlReturnMessage;
                objAttendanceHostel.responseObject = null;
            }
            catch (Exception e)
            {
                objAttendanceHostel.responseCode = "0";
                objAttendanceHostel.responseMessage = e.Message;
            }

            return objAttendanceHostel;
        }

    }
}
