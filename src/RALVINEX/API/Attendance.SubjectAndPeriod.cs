/*
 * Loads the students for a class, section, subject and period, and saves, reloads or range-queries
 * their attendance, through two SQL Server stored procedures. Each public method reads its
 * connection string from the application-level "Setting" hashtable and builds typed parameters.
 * Table-valued parameters are passed as DataTables built by position. Rows that come back are
 * mapped into StudentAttendanceRecord objects and wrapped in a ResponseAttendance. Any exception
 * becomes responseCode "0" carrying the exception text. The returndbExecutableColumnOnly helpers
 * cut a wide attendance table down to the history column set, and the save path uses the 17-column
 * one.
 */
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Configuration;
using BusinessLayer.RALVINEX.API;
using Newtonsoft.Json;
using BusinessLayer.CommonClass;
namespace BusinessLayer.RALVINEX.API
{
    public partial class Attendance
    {
        /// <summary>
        /// Builds a 17-column table in the history layout with every status counter (persent,
        /// absent, holiday, leave, GameLeave, SummerVacation, Pending) forced to "0" and
        /// leaveResion to "", so only identity, message and delivery fields carry over from the
        /// source.
        /// </summary>
        public DataTable returndbExecutableColumnOnly1(DataTable AttendanceRecordDt)
        {
            // Columns added without a type are string columns, so every value placed in this table
            // is held as text.
            DataTable UploindbExecutableColumnOnly = new DataTable();
            UploindbExecutableColumnOnly.Columns.Add("studentId");
            UploindbExecutableColumnOnly.Columns.Add("persent");
            UploindbExecutableColumnOnly.Columns.Add("absent");
            UploindbExecutableColumnOnly.Columns.Add("holiday");
            UploindbExecutableColumnOnly.Columns.Add("leave");
            UploindbExecutableColumnOnly.Columns.Add("leaveResion");
            UploindbExecutableColumnOnly.Columns.Add("Message");
            UploindbExecutableColumnOnly.Columns.Add("SentMessageTemplate");
            UploindbExecutableColumnOnly.Columns.Add("title");
            UploindbExecutableColumnOnly.Columns.Add("smsResponse");
            UploindbExecutableColumnOnly.Columns.Add("sentSMS");
            UploindbExecutableColumnOnly.Columns.Add("sentNotification");
            UploindbExecutableColumnOnly.Columns.Add("NotificationResponse");
            UploindbExecutableColumnOnly.Columns.Add("MobileNo");
            UploindbExecutableColumnOnly.Columns.Add("GameLeave");
            UploindbExecutableColumnOnly.Columns.Add("SummerVacation");
            UploindbExecutableColumnOnly.Columns.Add("Pending");
            // Yields exactly one output row per source row in source order, and an empty source
            // gives an empty table with the full schema.
            foreach (DataRow dr in AttendanceRecordDt.Rows)
            {
                // Values are positional and must follow the column order above. The source must
                // contain every named column, MobileNo1 included, or the DataRow indexer throws
                // ArgumentException. Its MobileNo1 value lands in the MobileNo column.
                UploindbExecutableColumnOnly.Rows.Add(dr["studentId"].ToString(), "0", "0", "0", "0", "", dr["Message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["title"].ToString(), dr["smsResponse"].ToString(), dr["sentSMS"].ToString(), dr["sentNotification"].ToString(), dr["NotificationResponse"].ToString(), dr["MobileNo1"].ToString(), "0", "0", "0");
            }
            return UploindbExecutableColumnOnly;
        }

        /// <summary>
        /// Same projection as returndbExecutableColumnOnly, but it copies the real status counters
        /// and adds an eighteenth column, LateCommer, so the source table must also carry a
        /// LateCommer column.
        /// </summary>
        public DataTable returndbExecutableColumnOnlyNew(DataTable AttendanceRecordDt)
        {
            DataTable UploindbExecutableColumnOnly = new DataTable();
            UploindbExecutableColumnOnly.Columns.Add("studentId");
            UploindbExecutableColumnOnly.Columns.Add("persent");
            UploindbExecutableColumnOnly.Columns.Add("absent");
            UploindbExecutableColumnOnly.Columns.Add("holiday");
            UploindbExecutableColumnOnly.Columns.Add("leave");
            UploindbExecutableColumnOnly.Columns.Add("leaveResion");
            UploindbExecutableColumnOnly.Columns.Add("Message");
            UploindbExecutableColumnOnly.Columns.Add("SentMessageTemplate");
            UploindbExecutableColumnOnly.Columns.Add("title");
            UploindbExecutableColumnOnly.Columns.Add("smsResponse");
            UploindbExecutableColumnOnly.Columns.Add("sentSMS");
            UploindbExecutableColumnOnly.Columns.Add("sentNotification");
            UploindbExecutableColumnOnly.Columns.Add("NotificationResponse");
            UploindbExecutableColumnOnly.Columns.Add("MobileNo");
            UploindbExecutableColumnOnly.Columns.Add("GameLeave");
            UploindbExecutableColumnOnly.Columns.Add("SummerVacation");
            UploindbExecutableColumnOnly.Columns.Add("Pending");
            // LateCommer is the only column beyond the 17 of the other two helpers, and it is
            // appended last, so the first 17 ordinals still line up with theirs.
            UploindbExecutableColumnOnly.Columns.Add("LateCommer");
            foreach (DataRow dr in AttendanceRecordDt.Rows)
            {
                // Every field is copied through ToString(), so a DBNull in the source becomes an
                // empty string rather than failing. A missing column name still throws.
                UploindbExecutableColumnOnly.Rows.Add(dr["studentId"].ToString(), dr["persent"].ToString(), dr["absent"].ToString(), dr["holiday"].ToString(), dr["leave"].ToString(), dr["leaveResion"].ToString(), dr["Message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["title"].ToString(), dr["smsResponse"].ToString(), dr["sentSMS"].ToString(), dr["sentNotification"].ToString(), dr["NotificationResponse"].ToString(), dr["MobileNo1"].ToString(), dr["GameLeave"].ToString(), dr["SummerVacation"].ToString(), dr["Pending"].ToString(), dr["LateCommer"].ToString());
            }
            return UploindbExecutableColumnOnly;
        }

        public DataTable returndbExecutableColumnOnly(DataTable AttendanceRecordDt)
        {
            DataTable UploindbExecutableColumnOnly = new DataTable();
            UploindbExecutableColumnOnly.Columns.Add("studentId");
            UploindbExecutableColumnOnly.Columns.Add("persent");
            UploindbExecutableColumnOnly.Columns.Add("absent");
            UploindbExecutableColumnOnly.Columns.Add("holiday");
            UploindbExecutableColumnOnly.Columns.Add("leave");
            UploindbExecutableColumnOnly.Columns.Add("leaveResion");
            UploindbExecutableColumnOnly.Columns.Add("Message");
            UploindbExecutableColumnOnly.Columns.Add("SentMessageTemplate");
            UploindbExecutableColumnOnly.Columns.Add("title");
            UploindbExecutableColumnOnly.Columns.Add("smsResponse");
            UploindbExecutableColumnOnly.Columns.Add("sentSMS");
            UploindbExecutableColumnOnly.Columns.Add("sentNotification");
            UploindbExecutableColumnOnly.Columns.Add("NotificationResponse");
            // Named MobileNo here while the value is read from the source's MobileNo1 column, so
            // the source and target names differ on purpose for this one field.
            UploindbExecutableColumnOnly.Columns.Add("MobileNo");
            UploindbExecutableColumnOnly.Columns.Add("GameLeave");
            UploindbExecutableColumnOnly.Columns.Add("SummerVacation");
            UploindbExecutableColumnOnly.Columns.Add("Pending");
            // When called from the save path, every source column name below exists in
            // dtUploadStudentAttendance. DataTable name lookup falls back to a case-insensitive
            // match, so "MobileNo1" and "sentSMS" resolve there.
            foreach (DataRow dr in AttendanceRecordDt.Rows)
            {
                // The order of values here defines the column order of the table-valued parameter.
                // SQL Server matches structured parameter columns by position, so reordering these
                // or the columns above changes what the procedure receives.
                UploindbExecutableColumnOnly.Rows.Add(dr["studentId"].ToString(), dr["persent"].ToString(), dr["absent"].ToString(), dr["holiday"].ToString(), dr["leave"].ToString(), dr["leaveResion"].ToString(), dr["Message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["title"].ToString(), dr["smsResponse"].ToString(), dr["sentSMS"].ToString(), dr["sentNotification"].ToString(), dr["NotificationResponse"].ToString(), dr["MobileNo1"].ToString(), dr["GameLeave"].ToString(), dr["SummerVacation"].ToString(), dr["Pending"].ToString());
            }
            return UploindbExecutableColumnOnly;
        }

        /// <summary>
        /// Hands a student table to CommonSMSFunction.SendSMSAndNotification with the fixed labels
        /// "Attendance" and "Attendance_List", and returns its DataSet. The result is null whenever
        /// the send throws, so callers must check for null before reading tables.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet ds = new DataSet();
            DataTable smsResponceTable = new DataTable();
            DataTable updateStudentAttendanceRecord = studentRecord.Clone();
            try
            {
                // A null send type is replaced with "APP" before the call. Any other value,
                // including an empty string, is passed through as given.
                if (SentType == null) SentType = "APP";
                CommonSMSFunction objNew = new CommonSMSFunction();
                // The final two arguments are constant for every call made from this method,
                // whatever pageName or composeSMSOption are supplied.
                ds = objNew.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Attendance", "Attendance_List");

            }
            catch (System.Exception ex)
            {
                // The exception is swallowed and null returned, so a failed send is visible to the
                // caller only as a null result, not as a message.
                ds = null;
            }
            return ds;
        }


        public ResponseAttendance getstudentforAttendanceWithSubjectIdandPeriodId(AttendanceBo objectAttendanceBo)
        {
            ResponseAttendance objResponseAttendance = new ResponseAttendance();
            try
            {
                Nullable<Int32> iBranchId = null;
                Nullable<Int32> iClassId = null;
                Nullable<Int32> iSectionId = null;
                Nullable<Int32> iSubJectId = null;
                Nullable<Int32> iPeriodId = null;

                {
                    // Convert.ToInt32 turns a null id on the business object into 0 rather than
                    // throwing, while a non-numeric string throws FormatException and ends in the
                    // catch block with responseCode "0".
                    Nullable<Int32> iSectionIds = 0;
                    iBranchId = Convert.ToInt32(objectAttendanceBo.BranchId);
                    iClassId = Convert.ToInt32(objectAttendanceBo.ClassId);
                    iSectionIds = Convert.ToInt32(objectAttendanceBo.SectionId);
                    iSubJectId = Convert.ToInt32(objectAttendanceBo.SubjectId);
                    iPeriodId = Convert.ToInt32(objectAttendanceBo.PeriodId);
                    Hashtable htSearchParam = new Hashtable();
                    // The connection string comes from the "Setting" hashtable kept in application
                    // state. If that entry or key is absent, the cast or ToString() throws and the
                    // method returns responseCode "0" with the exception message.
                    CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);


                    DataSet dsGetAttendanceRecord = new DataSet();
                    // The single name is applied to the first result set, and only Tables[0] is
                    // read afterwards, so any further result sets from the procedure are ignored.
                    string[] strTableNames = { "Student Master" };
                    SpParameters objSPPara = new SpParameters(RdbmsType.SqlServer);
                    // Sends DBNull when the class id has no value and the real id otherwise. The
                    // earlier Convert assigns a value, so in the code shown the id is always sent.
                    if (iClassId.HasValue) { objSPPara.Add("@ClassId", DbType.Int32, iClassId, ParameterDirection.Input); }
                    else { objSPPara.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input); }

                    // Section, subject, period and branch go in as plain integers, so a missing id
                    // on the business object reaches the procedure as 0, not as NULL.
                    objSPPara.Add("@SectionId", DbType.Int32, iSectionIds, ParameterDirection.Input);
                    objSPPara.Add("@SubjectId", DbType.Int32, iSubJectId, ParameterDirection.Input);
                    objSPPara.Add("@PeriodId", DbType.Int32, iPeriodId, ParameterDirection.Input);
                    objSPPara.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    // The two output parameters carry the procedure's result code and message.
                    // Their initial values only size and type the parameters.
                    objSPPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objSPPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    // Fills dsGetAttendanceRecord in place under the table name above. The output
                    // parameter values can only be read after this call returns.
                    cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.getstudentforAttendanceWithSubjectIdandPeriodId", dsGetAttendanceRecord, strTableNames, objSPPara);
                    // @Rcode is a small integer output converted to text, so a code of 1 becomes
                    // "1". That string is what the caller later receives as responseCode.
                    string responseCode = Convert.ToString(objSPPara.GetOutputParamValue("@Rcode"));
                    // The procedure's message is read here but not copied into the response. The
                    // message the caller sees is set further down.
                    string responseMessage = Convert.ToString(objSPPara.GetOutputParamValue("@Rmessage"));
                    List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();

                    if (dsGetAttendanceRecord != null)
                    {
                        // Rows are mapped only when the first result set has at least one row. An
                        // empty set leaves objStudentAttendanceRecord empty but still returned.
                        if (dsGetAttendanceRecord.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsGetAttendanceRecord.Tables[0].Rows)
                            {
                                // Nullable columns (SectionId, RollNo, every status counter,
                                // PeriodId and SubjectId) become 0 on DBNull. StudentId and
                                // classId are converted directly, so a DBNull there throws
                                // InvalidCastException and the whole call fails with responseCode
                                // "0". The result set must also contain every column named here,
                                // or the indexer throws.
                                objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                                {
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    ImagePath = Convert.ToString(dr["ImagePath"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    ClassId = Convert.ToInt32(dr["classId"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    SectionId = (dr["SectionId"] == DBNull.Value || dr["SectionId"] == null) ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                    usedApp = Convert.ToString(dr["UsedApp"]),
                                    UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                    PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                    RollNo = (dr["RollNo"] == DBNull.Value || dr["RollNo"] == null) ? 0 : Convert.ToInt32(dr["RollNo"].ToString()),
                                    AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                    EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                    SentSMS = Convert.ToString(dr["SentSMS"]),
                                    Absent = (dr["Absent"] == DBNull.Value || dr["Absent"] == null) ? 0 : Convert.ToInt32(dr["Absent"].ToString()),
                                    Persent = (dr["Persent"] == DBNull.Value || dr["Persent"] == null) ? 0 : Convert.ToInt32(dr["Persent"].ToString()),
                                    Leave = (dr["Leave"] == DBNull.Value || dr["Leave"] == null) ? 0 : Convert.ToInt32(dr["Leave"].ToString()),
                                    Holiday = (dr["Holiday"] == DBNull.Value || dr["Holiday"] == null) ? 0 : Convert.ToInt32(dr["Holiday"].ToString()),
                                    LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                    status = Convert.ToString(dr["status"]),
                                    GameLeave = (dr["GameLeave"] == DBNull.Value || dr["GameLeave"] == null) ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                    SummerVacation = (dr["SummerVacation"] == DBNull.Value || dr["SummerVacation"] == null) ? 0 : Convert.ToInt32(dr["SummerVacation"].ToString()),
                                    Pending = (dr["Pending"] == DBNull.Value || dr["Pending"] == null) ? 0 : Convert.ToInt32(dr["Pending"].ToString()),
                                    PeriodId = (dr["PeriodId"] == DBNull.Value || dr["PeriodId"] == null) ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                    SubjectId = (dr["SubjectId"] == DBNull.Value || dr["SubjectId"] == null) ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),
                                    PeriodName = Convert.ToString(dr["PeriodName"]),
                                    SubjectName = Convert.ToString(dr["SubjectName"])
                                });
                            }
                        }
                        else
                        {
                            // This message is set only when the result set has no rows.
                            objResponseAttendance.responseMessage = "Student record not exist in database";
                        }
                    }
                    // Assigned after the row check in every successful run, so it replaces the
                    // message above and is the text the caller receives whether or not any
                    // students were found.
                    objResponseAttendance.responseMessage = "Show Student Attendance Record";

                    // The list is wrapped in one AttendanceBo inside a list, so consumers read
                    // responseObject[0].StudentAttendanceList even when that list is empty.
                    List<AttendanceBo> objAttendanceList = new List<AttendanceBo>();
                    objAttendanceList.Add(new AttendanceBo
                    {
                        StudentAttendanceList = objStudentAttendanceRecord
                    });
                    objResponseAttendance.responseCode = responseCode;
                    // Read from Tables[0] outside the null check above, so it equals the number of
                    // mapped students, for example 0 when the procedure returned an empty set.
                    objResponseAttendance.RecordCount = dsGetAttendanceRecord.Tables[0].Rows.Count;
                    objResponseAttendance.responseObject = objAttendanceList;

                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Every exception in this method ends here: responseCode "0" with the exception's
                // message, and no responseObject or RecordCount is set.
                objResponseAttendance.responseCode = "0";
                objResponseAttendance.responseMessage = ex.Message;
            }
            return objResponseAttendance;
        }

        // Save Attendance
        public ResponseAttendance SaveStudentAttendanceWithSubjectIdandPeriodId(AttendanceBo objAttendanceBo)
        {
            // Depending on objAttendanceBo.Action ("save", "get" or "date", compared
            // case-sensitively), stores attendance or reads it back through
            // PTCSMS.AddStudentAttendanceWithSubjectIdandPeriodId. The returned rows are mapped to
            // StudentAttendanceRecord objects. For any other Action only @Action and the two
            // outputs are sent.
            ResponseAttendance objResponseAttendance = new ResponseAttendance();
            try
            {
                // Holds the selected sections as (RowNo, SectionId) pairs. It is sent as
                // @SectionList on every action, including "get" and "date".
                DataTable dtUploadclassLesson = new DataTable();

                dtUploadclassLesson.Columns.Add("RowNo");
                dtUploadclassLesson.Columns.Add("SectionId");

                DataTable dtUploadStudentAttendance = new DataTable();

                // A 29-column staging table for the incoming students. Its column names must
                // include every name that returndbExecutableColumnOnly reads, because the "save"
                // action projects this table through that helper.
                dtUploadStudentAttendance.Columns.Add("studentId");
                dtUploadStudentAttendance.Columns.Add("StudentName");
                dtUploadStudentAttendance.Columns.Add("FatherName");
                dtUploadStudentAttendance.Columns.Add("RoleNo");
                dtUploadStudentAttendance.Columns.Add("EnrollmentNo");
                dtUploadStudentAttendance.Columns.Add("ClassName");
                dtUploadStudentAttendance.Columns.Add("classId");
                dtUploadStudentAttendance.Columns.Add("sectionName");
                dtUploadStudentAttendance.Columns.Add("sectionId");
                dtUploadStudentAttendance.Columns.Add("MobileNo1");
                dtUploadStudentAttendance.Columns.Add("MobileNo2");
                dtUploadStudentAttendance.Columns.Add("usedApp");
                dtUploadStudentAttendance.Columns.Add("UsedSMS");
                dtUploadStudentAttendance.Columns.Add("PTCSMS");
                dtUploadStudentAttendance.Columns.Add("persent");
                dtUploadStudentAttendance.Columns.Add("absent");
                dtUploadStudentAttendance.Columns.Add("holiday");
                dtUploadStudentAttendance.Columns.Add("leave");
                dtUploadStudentAttendance.Columns.Add("leaveResion");
                dtUploadStudentAttendance.Columns.Add("Message");
                dtUploadStudentAttendance.Columns.Add("SentMessageTemplate");
                dtUploadStudentAttendance.Columns.Add("title");
                dtUploadStudentAttendance.Columns.Add("smsResponse");
                dtUploadStudentAttendance.Columns.Add("sentSMS");
                dtUploadStudentAttendance.Columns.Add("sentNotification");
                dtUploadStudentAttendance.Columns.Add("NotificationResponse");
                dtUploadStudentAttendance.Columns.Add("GameLeave");
                dtUploadStudentAttendance.Columns.Add("SummerVacation");
                dtUploadStudentAttendance.Columns.Add("Pending");

                // RowNo starts at 1 and follows list order, so sections 7 and 9 in that order give
                // the rows (1, 7) and (2, 9).
                int ind = 1;
                // A null SectionList throws NullReferenceException here before any database work,
                // and the method returns responseCode "0".
                foreach (SectionMaster objResult in objAttendanceBo.SectionList)
                {
                    dtUploadclassLesson.Rows.Add(ind, objResult.SectionId);
                    ind++;
                }

                // Every action builds this table from StudentAttendanceList, but only the "save"
                // branch sends its contents. A null list throws and ends in the catch block.
                foreach (StudentAttendanceRecord objStudentAttendance in objAttendanceBo.StudentAttendanceList)
                {
                    // Values are positional and must follow the column order declared above.
                    // RollNo fills the RoleNo column, and smsResponse and NotificationResponse are
                    // sent as empty strings because no delivery has happened yet. Integer values
                    // are stored as text in these untyped columns.
                    dtUploadStudentAttendance.Rows.Add(
                        objStudentAttendance.StudentId,
                        objStudentAttendance.StudentName,
                        objStudentAttendance.FatherName,
                        objStudentAttendance.RollNo,
                        objStudentAttendance.EnrollmentNo,
                        objStudentAttendance.ClassName,
                        objStudentAttendance.ClassId,
                        objStudentAttendance.SectionName,
                        objStudentAttendance.SectionId,
                        objStudentAttendance.MobileNo1,
                        objStudentAttendance.MobileNo2,
                        objStudentAttendance.usedApp,
                        objStudentAttendance.UsedSMS,
                        objStudentAttendance.PTCSMS,
                        objStudentAttendance.Persent,
                        objStudentAttendance.Absent,
                        objStudentAttendance.Holiday,
                        objStudentAttendance.Leave,
                        objStudentAttendance.LeaveResion,
                        objStudentAttendance.Message,
                        objStudentAttendance.SentMessageTemplate,
                        objStudentAttendance.Title,
                        "",
                        objStudentAttendance.SentSMS,
                        objStudentAttendance.SentNotification,
                        "",
                        objStudentAttendance.GameLeave,
                        objStudentAttendance.SummerVacation,
                        objStudentAttendance.Pending
                        );
                }

                DataSet dsAddAttendanceRecord;
                DataTable smsResponceTable = new DataTable();
                Hashtable htSearchParam = new Hashtable();
                // Reads the same application-level connection string as the student lookup, with
                // the same failure path if it is missing.
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                dsAddAttendanceRecord = new DataSet();
                string[] strTableNames = { "Student Master" };
                SpParameters objSPPara = new SpParameters(RdbmsType.SqlServer);
                // @Action is always sent first. The procedure decides from it whether to write
                // history or only read, and the branches below change which parameters get real
                // values.
                objSPPara.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);

                // "save" is the only action that writes. It sends the class, period, subject, user
                // and caller IP with real values and passes the attendance rows, while both dates
                // are NULL.
                if (objAttendanceBo.Action == "save")
                {
                    // Cuts the 29-column staging table down to the 17 history columns with real
                    // present, absent and leave values. An empty StudentAttendanceList gives an
                    // empty table, not an error.
                    smsResponceTable = returndbExecutableColumnOnly(dtUploadStudentAttendance);

                    objSPPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSPPara.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                    // AddSQL carries SqlDbType.Structured, which the generic Add with DbType
                    // cannot express, so both table-valued parameters go through it.
                    objSPPara.AddSQL("@SectionList", SqlDbType.Structured, dtUploadclassLesson, ParameterDirection.Input);
                    objSPPara.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    objSPPara.Add("@PeriodId", DbType.Int32, objAttendanceBo.PeriodId, ParameterDirection.Input);
                    objSPPara.Add("@SubjectId", DbType.Int32, objAttendanceBo.SubjectId, ParameterDirection.Input);
                    objSPPara.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    // The IP address is recorded only on "save". The other actions send NULL for
                    // @ipAddress and @UserId.
                    objSPPara.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // For "save" the history parameter carries one row per submitted student, in
                    // submission order.
                    objSPPara.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, smsResponceTable, ParameterDirection.Input);
                }
                else if (objAttendanceBo.Action == "get")
                {
                    // "get" sends an empty table with the same 17 columns, because a structured
                    // parameter still needs a matching schema even when there are no rows to send.
                    smsResponceTable.Columns.Add("studentId");
                    smsResponceTable.Columns.Add("persent");
                    smsResponceTable.Columns.Add("absent");
                    smsResponceTable.Columns.Add("holiday");
                    smsResponceTable.Columns.Add("leave");
                    smsResponceTable.Columns.Add("leaveResion");
                    smsResponceTable.Columns.Add("Message");
                    smsResponceTable.Columns.Add("SentMessageTemplate");
                    smsResponceTable.Columns.Add("title");
                    smsResponceTable.Columns.Add("smsResponse");
                    smsResponceTable.Columns.Add("sentSMS");
                    smsResponceTable.Columns.Add("sentNotification");
                    smsResponceTable.Columns.Add("NotificationResponse");
                    smsResponceTable.Columns.Add("MobileNo");
                    smsResponceTable.Columns.Add("GameLeave");
                    smsResponceTable.Columns.Add("SummerVacation");
                    smsResponceTable.Columns.Add("Pending");

                    // Period, subject, dates, class and user are all NULL here, so the read is
                    // narrowed only by branch and the section list.
                    objSPPara.Add("@PeriodId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPPara.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPPara.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPPara.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSPPara.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPPara.AddSQL("@SectionList", SqlDbType.Structured, dtUploadclassLesson, ParameterDirection.Input);
                    objSPPara.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    objSPPara.Add("@UserId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPPara.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSPPara.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, smsResponceTable, ParameterDirection.Input);
                }
                else if (objAttendanceBo.Action == "date")
                {
                    // "date" also sends an empty 17-column history table, so this action only
                    // reads data.
                    smsResponceTable.Columns.Add("studentId");
                    smsResponceTable.Columns.Add("persent");
                    smsResponceTable.Columns.Add("absent");
                    smsResponceTable.Columns.Add("holiday");
                    smsResponceTable.Columns.Add("leave");
                    smsResponceTable.Columns.Add("leaveResion");
                    smsResponceTable.Columns.Add("Message");
                    smsResponceTable.Columns.Add("SentMessageTemplate");
                    smsResponceTable.Columns.Add("title");
                    smsResponceTable.Columns.Add("smsResponse");
                    smsResponceTable.Columns.Add("sentSMS");
                    smsResponceTable.Columns.Add("sentNotification");
                    smsResponceTable.Columns.Add("NotificationResponse");
                    smsResponceTable.Columns.Add("MobileNo");
                    smsResponceTable.Columns.Add("GameLeave");
                    smsResponceTable.Columns.Add("SummerVacation");
                    smsResponceTable.Columns.Add("Pending");

                    // The dates must be in day-month-year form with dashes and two-digit day and
                    // month. Any other shape, or a null value, throws and the call returns
                    // responseCode "0".
                    DateTime fromdate = DateTime.ParseExact(objAttendanceBo.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime todate = DateTime.ParseExact(objAttendanceBo.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                    // Reformats the parsed dates as year-month-day text before sending, so the
                    // procedure receives an ISO-ordered string rather than the caller's format.
                    objSPPara.Add("@FromDate", DbType.String, fromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSPPara.Add("@ToDate", DbType.String, todate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                    // Unlike "get", the date query is narrowed by period, subject and class as
                    // well as branch and sections.
                    objSPPara.Add("@PeriodId", DbType.Int32, objAttendanceBo.PeriodId, ParameterDirection.Input);
                    objSPPara.Add("@SubjectId", DbType.Int32, objAttendanceBo.SubjectId, ParameterDirection.Input);

                    objSPPara.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                    objSPPara.AddSQL("@SectionList", SqlDbType.Structured, dtUploadclassLesson, ParameterDirection.Input);
                    objSPPara.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    objSPPara.Add("@UserId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSPPara.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    objSPPara.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, smsResponceTable, ParameterDirection.Input);
                }

                // The outputs are added after the branch so every action, including an
                // unrecognised one, gets @Rcode and @Rmessage.
                objSPPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the same procedure for all three actions and fills dsAddAttendanceRecord in
                // place under the "Student Master" name.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddStudentAttendanceWithSubjectIdandPeriodId", dsAddAttendanceRecord, strTableNames, objSPPara);

                // Both outputs are passed back unchanged when rows come back, so the procedure
                // controls the success code and message on this path.
                string responseCode = Convert.ToString(objSPPara.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSPPara.GetOutputParamValue("@Rmessage"));

                
                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();

                if (dsAddAttendanceRecord != null)
                {
                    // An empty first result set is treated as a failure and answered with
                    // responseCode "0", whatever the procedure put in @Rcode.
                    if (dsAddAttendanceRecord.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsAddAttendanceRecord.Tables[0].Rows)
                        {
                            // Only PeriodId and SubjectId are guarded against DBNull here.
                            // SectionId, RollNo and every status counter are converted directly,
                            // so a NULL in any of them throws InvalidCastException and the whole
                            // call returns responseCode "0". Each named column must exist in the
                            // result set.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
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
                                Persent = Convert.ToInt32(dr["Persent"]),
                                Leave = Convert.ToInt32(dr["Leave"]),
                                Holiday = Convert.ToInt32(dr["Holiday"]),
                                LeaveResion = Convert.ToString(dr["LeaveResion"]),
                                status = Convert.ToString(dr["status"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr["SummerVacation"]),
                                Pending = Convert.ToInt32(dr["Pending"]),
                                PeriodId = (dr["PeriodId"] == DBNull.Value || dr["PeriodId"] == null) ? 0 : Convert.ToInt32(dr["PeriodId"].ToString()),
                                SubjectId = (dr["SubjectId"] == DBNull.Value || dr["SubjectId"] == null) ? 0 : Convert.ToInt32(dr["SubjectId"].ToString()),
                                PeriodName = Convert.ToString(dr["PeriodName"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])

                            });
                        }

                        // Same shape as the student lookup: one AttendanceBo in a list, holding
                        // every mapped row.
                        List<AttendanceBo> objAttendanceList = new List<AttendanceBo>();
                        objAttendanceList.Add(new AttendanceBo
                        {
                            StudentAttendanceList = objStudentAttendanceRecord
                        });
                        objResponseAttendance.responseCode = responseCode;
                        objResponseAttendance.responseMessage = responseMessage;
                        // RecordCount matches the number of mapped rows, because each row of
                        // Tables[0] produced exactly one record.
                        objResponseAttendance.RecordCount = dsAddAttendanceRecord.Tables[0].Rows.Count;
                        objResponseAttendance.responseObject = objAttendanceList;
                    }
                    else
                    {
                        // This message and code "0" replace the procedure's own @Rcode and
                        // @Rmessage whenever no rows come back, including after a "save" that
                        // returned nothing.
                        objResponseAttendance.responseMessage = "Student record not exist in database";
                        objResponseAttendance.RecordCount = 0;
                        objResponseAttendance.responseCode = "0";
                    }
                }


            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Any failure, such as date parsing, a missing list or a DBNull conversion, ends
                // here with responseCode "0" and the exception text, and no responseObject is set.
                objResponseAttendance.responseCode = "0";
                objResponseAttendance.responseMessage = ex.Message;
            }
            // Whatever the path, a non-null ResponseAttendance is returned. Callers tell success
            // from failure by responseCode and responseMessage, not by an exception.
            return objResponseAttendance;

        }
    }

}
