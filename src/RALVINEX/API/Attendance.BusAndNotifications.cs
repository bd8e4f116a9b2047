/*
 * Saves and reads bus-round attendance, and sends attendance SMS and app notifications, with each
 * public method returning a ResponseAttendance. The bus method calls one stored procedure and maps
 * the rows it returns into StudentAttendanceRecord objects. The notification methods all follow
 * one path. They take a table of student rows, either built from the posted list or fetched by
 * branch, by class and section, or by student ids. They hand it to sendSMSandNotification, reduce
 * the result with returndbExecutableColumnOnly or returndbExecutableColumnOnly1, and pass that as
 * @tpMarkAttendanceHistory to an update procedure whose @Rcode and @Rmessage become the response.
 * Every method reads the connection string from the Setting hashtable in
 * HttpContext.Current.Application and catches its own exceptions.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Linq;
using BusinessLayer.RALVINEX.BO;
using BusinessLayer.CommonClass;
using System.Configuration;
using System.Data.SqlClient;
using dal;

namespace BusinessLayer.RALVINEX.API
{
    public partial class Attendance
    {
        /// <summary>
        /// Runs RALVINEX.AddStudentAttendance2ForBusAttendance for one bus round. Action "save"
        /// sends the posted students as the history table. "get" and "date" send an empty table
        /// that has only studentId, persent and absent columns. Any other Action value adds no
        /// branch, user, round or table parameters.
        /// </summary>
        public ResponseAttendance SaveUpdateAttendanceNewForBus(BO.AttendanceBo objAttendanceBo)
        {
            // The response is created before the try so the catch can fill it; on failure only
            // responseCode and responseMessage are set, and responseObject and RecordCount keep
            // their defaults.
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                #region "for database purpose"

                // Columns are untyped and Rows.Add below fills them by position, so the order of
                // names here and of values there must stay in step; there are 29 of each, and
                // inserting a column in one place only shifts every later value into the wrong
                // column.
                DataTable dt = new DataTable();
                dt.Columns.Add("studentId");
                dt.Columns.Add("StudentName");
                dt.Columns.Add("FatherName");
                dt.Columns.Add("RoleNo");
                dt.Columns.Add("EnrollmentNo");
                dt.Columns.Add("ClassName");
                dt.Columns.Add("classId");
                dt.Columns.Add("sectionName");
                dt.Columns.Add("sectionId");
                dt.Columns.Add("MobileNo1");
                dt.Columns.Add("MobileNo2");
                dt.Columns.Add("usedApp");
                dt.Columns.Add("UsedSMS");
                // This position is named RALVINEX here but receives the record's PTCSMS value; the
                // notification tables give the same 14th position the name PTCSMS.
                dt.Columns.Add("RALVINEX");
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
                dt.Columns.Add("GameLeave");
                dt.Columns.Add("SummerVacation");
                dt.Columns.Add("Pending");
                // A null StudentAttendanceList throws here and the catch reports it; an empty list
                // leaves dt with its columns and no rows.
                foreach (BO.StudentAttendanceRecord objStudentAttendanceRecord in objAttendanceBo.StudentAttendanceList)
                {
                    // The two empty strings fill smsResponse and NotificationResponse, the 23rd
                    // and 26th columns, so no earlier delivery result is carried into the table.
                    dt.Rows.Add(objStudentAttendanceRecord.StudentId,
                    objStudentAttendanceRecord.StudentName,
                    objStudentAttendanceRecord.FatherName,
                    objStudentAttendanceRecord.RollNo,
                    objStudentAttendanceRecord.EnrollmentNo,
                    objStudentAttendanceRecord.ClassName,
                    objStudentAttendanceRecord.ClassId,
                    objStudentAttendanceRecord.SectionName,
                    objStudentAttendanceRecord.SectionId,
                    objStudentAttendanceRecord.MobileNo1,
                    objStudentAttendanceRecord.MobileNo2,
                    objStudentAttendanceRecord.usedApp,
                    objStudentAttendanceRecord.UsedSMS,
                    objStudentAttendanceRecord.PTCSMS,
                    objStudentAttendanceRecord.Persent,
                    objStudentAttendanceRecord.Absent,
                    objStudentAttendanceRecord.Holiday,
                    objStudentAttendanceRecord.Leave,
                    objStudentAttendanceRecord.LeaveResion,
                    objStudentAttendanceRecord.Message,
                    objStudentAttendanceRecord.SentMessageTemplate,
                    objStudentAttendanceRecord.Title,
                    "",
                    objStudentAttendanceRecord.SentSMS,
                    objStudentAttendanceRecord.SentNotification,
                    "",
                    objStudentAttendanceRecord.GameLeave,
                    objStudentAttendanceRecord.SummerVacation,
                    objStudentAttendanceRecord.Pending);
                }
                #endregion

                DataSet ds = new DataSet();
                Hashtable hdcs = new Hashtable();
                DataTable dtCopy = new DataTable();
                // The connection string comes from the Setting hashtable in application state;
                // without a current HTTP context or that entry this line throws and the catch
                // returns code "0".
                CommandExecutor objExe = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                // ArrayName is passed to ExecuteDataSet together with dsResult; the code below
                // reads the result only through Tables[0].
                string[] ArrayName = new string[] { "Student Master" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // @Action is compared below with ==, which is exact and case-sensitive, so "Save"
                // or " save" matches none of the branches.
                spParam.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);

                if (objAttendanceBo.Action == "save")
                {
                    // For save the procedure receives the table returned by
                    // returndbExecutableColumnOnly, not dt itself.
                    dtCopy = returndbExecutableColumnOnly(dt);
                    spParam.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    spParam.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    // The caller's IP address from CommonMethods.GetIPAddress is sent in each of
                    // the three recognised actions.
                    spParam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spParam.Add("@RoundId", DbType.Int32, objAttendanceBo.RoundId, ParameterDirection.Input);
                    // AddSQL is used because a table-valued parameter needs SqlDbType.Structured,
                    // which DbType has no member for.
                    spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtCopy, ParameterDirection.Input);
                }
                else if (objAttendanceBo.Action == "get")
                {
                    // The get branch sends these three columns with no rows, and the posted rows
                    // in dt are not sent for this action.
                    dtCopy.Columns.Add("studentId");
                    dtCopy.Columns.Add("persent");
                    dtCopy.Columns.Add("absent");
                    spParam.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    spParam.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spParam.Add("@RoundId", DbType.Int32, objAttendanceBo.RoundId, ParameterDirection.Input);
                    spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtCopy, ParameterDirection.Input);
                }
                else if (objAttendanceBo.Action == "date")
                {
                    // Same empty table and same parameters as the get branch; only the @Action
                    // value tells the procedure which case to run.
                    dtCopy.Columns.Add("studentId");
                    dtCopy.Columns.Add("persent");
                    dtCopy.Columns.Add("absent");
                    spParam.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    spParam.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    spParam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spParam.Add("@RoundId", DbType.Int32, objAttendanceBo.RoundId, ParameterDirection.Input);
                    spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtCopy, ParameterDirection.Input);
                }

              
                // Output parameters go after the inputs; @Rcode is declared Int16 and later turned
                // into a string for responseCode.
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet must finish before the output parameters can be read back on the
                // next lines.
                objExe.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.AddStudentAttendance2ForBusAttendance", dsResult, ArrayName, spParam);
                // Convert.ToString turns a null or DBNull output into an empty string, so code can
                // be "" rather than "0".
                string code = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                List<BO.StudentAttendanceRecord> objAttendanceRecordList = new List<BO.StudentAttendanceRecord>();

                if (dsResult != null)
                {
                    // If the procedure returns no result set, Tables[0] throws
                    // IndexOutOfRangeException and the catch reports it as code "0".
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Int fields use Convert.ToInt32, which throws on DBNull, so a null in
                            // StudentId, classId, SectionId, RollNo, RoundId, TerminalId or any
                            // count column fails the whole call; string fields become "" on
                            // DBNull. Each named column must be present in the result, or the
                            // DataRow indexer throws ArgumentException.
                            objAttendanceRecordList.Add(new StudentAttendanceRecord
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
                                PTCSMS = Convert.ToString(dr["RALVINEX"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                RoundId = Convert.ToInt32(dr["RoundId"]),
                                TerminalId = Convert.ToInt32(dr["TerminalId"]),
                                TerminalName = Convert.ToString(dr["TerminalName"]),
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
                                SentBy = Convert.ToString(dr["SentBy"])
                            });

                        }
                        // The records are wrapped in a single AttendanceBo, so on success
                        // responseObject holds a one-element list whose StudentAttendanceList
                        // carries every row.
                        List<AttendanceBo> result = new List<AttendanceBo>();
                        result.Add(new AttendanceBo
                        {
                            StudentAttendanceList = objAttendanceRecordList
                        });
                        objResponse.responseCode = code;
                        objResponse.responseMessage = message;
                        // RecordCount equals the number of returned rows and the length of the
                        // wrapped list; for example, 40 rows gives 40.
                        objResponse.RecordCount = dsResult.Tables[0].Rows.Count;
                        objResponse.responseObject = result;
                    }
                    else
                    {
                        // An empty result replaces the procedure's @Rcode and @Rmessage with code
                        // "0" and a fixed message, and responseObject stays unset.
                        objResponse.responseMessage = "Student record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // The catch keeps the exception text as the message, so callers see the raw error,
                // for example a missing column name.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        /// <summary>
        /// Builds one row per posted student, sends SMS and app alerts through
        /// sendSMSandNotification, then writes the delivery results back with
        /// RALVINEX.UpdateAttendanceSMSandNotificationSetting. On success responseObject is null.
        /// </summary>
        public ResponseAttendance SendAttendanceNotification(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                #region "for database purpose"
                // dtSection numbers the posted sections 1, 2, 3 in list order; a null SectionList
                // throws in the loop below.
                DataTable dtSection = new DataTable();
                dtSection.Columns.Add("RowNo");
                dtSection.Columns.Add("SectionId");

                // The same 29 positional columns as the bus table, with the 14th named PTCSMS;
                // values are again matched by position in each Rows.Add.
                DataTable dt = new DataTable();
                dt.Columns.Add("studentId");
                dt.Columns.Add("StudentName");
                dt.Columns.Add("FatherName");
                dt.Columns.Add("RoleNo");
                dt.Columns.Add("EnrollmentNo");
                dt.Columns.Add("ClassName");
                dt.Columns.Add("classId");
                dt.Columns.Add("sectionName");
                dt.Columns.Add("sectionId");
                dt.Columns.Add("MobileNo1");
                dt.Columns.Add("MobileNo2");
                dt.Columns.Add("usedApp");
                dt.Columns.Add("UsedSMS");
                dt.Columns.Add("PTCSMS");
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
                dt.Columns.Add("GameLeave");
                dt.Columns.Add("SummerVacation");
                dt.Columns.Add("Pending");

                int rowNo = 1;
                foreach (BO.SectionMaster objSectionMaster in objAttendanceBo.SectionList)
                {
                    dtSection.Rows.Add(
                                    rowNo,
                                    objSectionMaster.SectionId);
                    rowNo = rowNo + 1;
                }
                // School ids that get the fixed absence wording in place of the posted message.
                int[] attendancereasons = new int[] { 1152, 1154, 1162, 17, 1210 };
                // GetSchoolIdByBranchId returns 0 on any failure, and 0 is not in the list, so a
                // failed lookup gives every student the posted text.
                int schoolId = GetSchoolIdByBranchId(objAttendanceBo.BranchId);
                var attendancereasonexist = attendancereasons.Contains(schoolId);
                foreach (BO.StudentAttendanceRecord objStudentAttendanceRecord in objAttendanceBo.StudentAttendanceList)
                {
                    if (attendancereasonexist == true)
                    {
                        // Only rows with Absent or Leave equal to 1 get the fixed text; present
                        // students of these schools go to the default row below.
                        if (objStudentAttendanceRecord.Absent == 1 || objStudentAttendanceRecord.Leave == 1)
                        {
                            // Example: StudentName "S", ClassName "5", SectionName "B" gives
                            // "D/P,\nYour ward S 5/B is absent today." The same wording is built
                            // when Leave is 1.
                            string message = "D/P,\nYour ward " + objStudentAttendanceRecord.StudentName + " " + objStudentAttendanceRecord.ClassName + "/" + objStudentAttendanceRecord.SectionName + " is absent today.";
                            // The built text fills both Message and SentMessageTemplate, replacing
                            // whatever the record carried in those two fields.
                            dt.Rows.Add(objStudentAttendanceRecord.StudentId,
                           objStudentAttendanceRecord.StudentName,
                           objStudentAttendanceRecord.FatherName,
                           objStudentAttendanceRecord.RollNo,
                           objStudentAttendanceRecord.EnrollmentNo,
                           objStudentAttendanceRecord.ClassName,
                           objStudentAttendanceRecord.ClassId,
                           objStudentAttendanceRecord.SectionName,
                           objStudentAttendanceRecord.SectionId,
                           objStudentAttendanceRecord.MobileNo1,
                           objStudentAttendanceRecord.MobileNo2,
                           objStudentAttendanceRecord.usedApp,
                           objStudentAttendanceRecord.UsedSMS,
                           objStudentAttendanceRecord.PTCSMS,
                           objStudentAttendanceRecord.Persent,
                           objStudentAttendanceRecord.Absent,
                           objStudentAttendanceRecord.Holiday,
                           objStudentAttendanceRecord.Leave,
                           objStudentAttendanceRecord.LeaveResion,
                           message,
                           message,
                           objStudentAttendanceRecord.Title,
                           "",
                           objStudentAttendanceRecord.SentSMS,
                           objStudentAttendanceRecord.SentNotification,
                           "",
                           objStudentAttendanceRecord.GameLeave,
                           objStudentAttendanceRecord.SummerVacation,
                           objStudentAttendanceRecord.Pending);
                            // continue skips the default Rows.Add, so each posted student yields
                            // exactly one row.
                            continue;
                        }
                    }
                    
                    // Default row: the record's own Message and SentMessageTemplate, with
                    // smsResponse and NotificationResponse left blank for the send step to fill.
                    dt.Rows.Add(objStudentAttendanceRecord.StudentId,
                       objStudentAttendanceRecord.StudentName,
                       objStudentAttendanceRecord.FatherName,
                       objStudentAttendanceRecord.RollNo,
                       objStudentAttendanceRecord.EnrollmentNo,
                       objStudentAttendanceRecord.ClassName,
                       objStudentAttendanceRecord.ClassId,
                       objStudentAttendanceRecord.SectionName,
                       objStudentAttendanceRecord.SectionId,
                       objStudentAttendanceRecord.MobileNo1,
                       objStudentAttendanceRecord.MobileNo2,
                       objStudentAttendanceRecord.usedApp,
                       objStudentAttendanceRecord.UsedSMS,
                       objStudentAttendanceRecord.PTCSMS,
                       objStudentAttendanceRecord.Persent,
                       objStudentAttendanceRecord.Absent,
                       objStudentAttendanceRecord.Holiday,
                       objStudentAttendanceRecord.Leave,
                       objStudentAttendanceRecord.LeaveResion,
                       objStudentAttendanceRecord.Message,
                       objStudentAttendanceRecord.SentMessageTemplate,
                       objStudentAttendanceRecord.Title,
                       "",
                       objStudentAttendanceRecord.SentSMS,
                       objStudentAttendanceRecord.SentNotification,
                       "",
                       objStudentAttendanceRecord.GameLeave,
                       objStudentAttendanceRecord.SummerVacation,
                       objStudentAttendanceRecord.Pending);
                }
                #endregion

                DataSet ds = new DataSet();
                DataTable dtCopy = new DataTable();
                Hashtable hdcs = new Hashtable();
                CommandExecutor objExe = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] ArrayName = new string[] { "Student Master" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);

                // For the branch ids in this fixed list the send step is skipped and ds stays a
                // DataSet with no tables.
                if (!new int[] { 1379, 1380, 1381, 1382, 1404, 1405, 1406, 1407 }.Contains(objAttendanceBo.BranchId))
                {
                    // The posted ComposeSMSOption, PageName and SentType go to
                    // sendSMSandNotification unchanged, along with the branch id.
                    ds = sendSMSandNotification(dt, objAttendanceBo.ComposeSMSOption, objAttendanceBo.PageName, objAttendanceBo.SentType, objAttendanceBo.BranchId);
                }
                // Reads the first table of what sendSMSandNotification returned, or the posted rows
                // when no send step ran for the branch.
                dtCopy = returndbExecutableColumnOnly(ds.Tables.Count > 0 ? ds.Tables[0] : dt);
                // @ToDate is sent as DBNull; this update takes no branch, user or round, only the
                // table and the two outputs.
                spParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtCopy, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used here instead of ExecuteDataSet, and only the output
                // parameters are read back.
                objExe.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.UpdateAttendanceSMSandNotificationSetting", spParam);
                string code = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                // The procedure's code and message are passed through as they are; an empty table
                // still runs the update and returns its code.
                objResponse.responseCode = code;
                objResponse.responseMessage = rMessage;
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Returns the first column of the first row from dbo.GetSchoolIdByBranchId. Any failure
        /// returns 0, including no result set, no row, a DBNull value, a column that is not int, or
        /// a missing HTTP context.
        /// </summary>
        private int GetSchoolIdByBranchId(int branchId)
        {
            try
            {
                Hashtable hdcs = new Hashtable();
                CommandExecutor objExe = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] ArrayName = new string[] { "Student Master" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                objExe.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetSchoolIdByBranchId]", dsResult, ArrayName, spParam);
                // (int) is an unboxing cast, so the value must come back as an int exactly; a
                // bigint or decimal column throws and falls to the catch.
                return (int)dsResult.Tables[0].Rows[0][0];
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
                return 0;
            }
        }
        /// <summary>
        /// Fetches the branch's rows from RALVINEX.getStudentAttendanceRecordToSendNotification,
        /// sends them through sendSMSandNotification with fixed options, and writes the result with
        /// UpdateAttendanceSMSandNotificationAutomatically.
        /// </summary>
        public ResponseAttendance SendAttendanceNotificationAutomatically(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                DataSet ds = new DataSet();  DataTable dt = new DataTable();
              
                Hashtable hdcs = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objExe = new CommandExecutor(connectionString, true);
                DataSet dsResult = new DataSet();
                string[] ArrayName = new string[] { "Student Master" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // BranchId is sent as DbType.String here, while the class/section and by-student
                // fetches send it as Int32.
                spParam.Add("@BranchId", DbType.String, objAttendanceBo.BranchId, ParameterDirection.Input);
                objExe.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.getStudentAttendanceRecordToSendNotification", dsResult, ArrayName, spParam);
                // A procedure with no result set makes Tables[0] throw, and the catch reports it.
                // Zero rows skips sending and returns the response with no code or message set.
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    // Options are fixed to "Primary", "Attendance_List" and "App", whatever the
                    // request carried; only the branch id comes from it.
                    ds = sendSMSandNotification(dsResult.Tables[0], "Primary", "Attendance_List", "App", objAttendanceBo.BranchId);
                    // This path reduces with returndbExecutableColumnOnly1, while the posted-list
                    // methods use returndbExecutableColumnOnly. ds.Tables[0] is read without a
                    // count check, so a DataSet with no tables throws into the catch.
                    dt = returndbExecutableColumnOnly1(ds.Tables[0]);
                    objExe = new CommandExecutor(connectionString, true);
                    // A new SpParameters is built so the fetch's @BranchId is not sent again with
                    // the update call.
                    spParam = new SpParameters(RdbmsType.SqlServer);
                    spParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dt, ParameterDirection.Input);
                    spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // The three fetch-based methods share this update procedure; the two
                    // posted-list methods use UpdateAttendanceSMSandNotificationSetting.
                    objExe.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.[UpdateAttendanceSMSandNotificationAutomatically]", spParam);
                    string code = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                    string message = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                    objResponse.responseCode = code;
                    objResponse.responseMessage = message;
                    // RecordCount is not set on this path, unlike the class/section and by-student
                    // variants.
                    objResponse.responseObject = null;
                }

               
            }

            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        /// <summary>
        /// Same fetch, send and update path as SendAttendanceNotificationAutomatically, but the
        /// rows come from a procedure filtered by class and section, notification status, message
        /// templates and a date range.
        /// </summary>
        public ResponseAttendance SendAttendanceNotificationClassSectionWise(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hdcs = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objExe = new CommandExecutor(connectionString, true);
                DataSet dsResult = new DataSet();
                string[] ArrayName = new string[] { "Student Master" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                spParam.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                // The single ClassId and SectionId and the ClassIds and SectionIds strings are all
                // passed as given; nothing here splits or checks them.
                spParam.Add("@ClassIds", DbType.String, objAttendanceBo.ClassIds, ParameterDirection.Input);
                spParam.Add("@SectionId", DbType.Int32, objAttendanceBo.SectionId, ParameterDirection.Input);
                spParam.Add("@SectionIds", DbType.String, objAttendanceBo.SectionIds, ParameterDirection.Input);
                spParam.Add("@NotificationforStatus", DbType.String, objAttendanceBo.NotificationforStatus, ParameterDirection.Input);
                spParam.Add("@MessageTemplates", DbType.String, objAttendanceBo.MessageTemplates, ParameterDirection.Input);
                // FromDate and ToDate go as strings with no parsing here, so their format is
                // whatever the caller posted.
                spParam.Add("@FromDate", DbType.String, objAttendanceBo.FromDate, ParameterDirection.Input);
                spParam.Add("@ToDate", DbType.String, objAttendanceBo.ToDate, ParameterDirection.Input);
                objExe.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getStudentAttendanceRecordToSendNotificationClassSectionWise]", dsResult, ArrayName, spParam);
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    // Sent with the same fixed options as the automatic path, so the request's own
                    // compose option, page name and sent type are not used.
                    ds = sendSMSandNotification(dsResult.Tables[0], "Primary", "Attendance_List", "App", objAttendanceBo.BranchId);
                    dt = returndbExecutableColumnOnly1(ds.Tables[0]);
                    objExe = new CommandExecutor(connectionString, true);
                    // Fresh parameters keep the nine filter inputs of the fetch out of the update
                    // call.
                    spParam = new SpParameters(RdbmsType.SqlServer);
                    spParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dt, ParameterDirection.Input);
                    spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    objExe.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.[UpdateAttendanceSMSandNotificationAutomatically]", spParam);
                    string code = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                    string message = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                    objResponse.responseCode = code;
                    objResponse.responseMessage = message;
                    // RecordCount is taken from the fetched table, not from the table
                    // sendSMSandNotification returned; for example, 25 fetched rows gives 25.
                    objResponse.RecordCount = dsResult.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                }
               
            }
            catch(Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        /// <summary>
        /// Same fetch, send and update path again, with rows chosen by a StudentIds string together
        /// with status, templates and dates.
        /// </summary>
        public ResponseAttendance SendAttendanceNotificationByStudentId(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hdcs = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objExe = new CommandExecutor(connectionString, true);
                DataSet dsResult = new DataSet();
                string[] ArrayName = new string[] { "Student Master" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                // StudentIds is passed as one string; nothing here splits it or checks its ids.
                spParam.Add("@StudentIds", DbType.String, objAttendanceBo.StudentIds, ParameterDirection.Input);
                spParam.Add("@NotificationforStatus", DbType.String, objAttendanceBo.NotificationforStatus, ParameterDirection.Input);
                spParam.Add("@MessageTemplates", DbType.String, objAttendanceBo.MessageTemplates, ParameterDirection.Input);
                spParam.Add("@FromDate", DbType.String, objAttendanceBo.FromDate, ParameterDirection.Input);
                spParam.Add("@ToDate", DbType.String, objAttendanceBo.ToDate, ParameterDirection.Input);
                objExe.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[getStudentAttendanceRecordToSendNotificationByStudentId]", dsResult, ArrayName, spParam);
                // Zero fetched rows skips sending and the update, and the response comes back with
                // no code, message or count set.
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    ds = sendSMSandNotification(dsResult.Tables[0], "Primary", "Attendance_List", "App", objAttendanceBo.BranchId);
                    dt = returndbExecutableColumnOnly1(ds.Tables[0]);
                    objExe = new CommandExecutor(connectionString, true);
                    // A new parameter set keeps @StudentIds and the other fetch inputs out of the
                    // update call.
                    spParam = new SpParameters(RdbmsType.SqlServer);
                    spParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dt, ParameterDirection.Input);
                    spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    objExe.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.[UpdateAttendanceSMSandNotificationAutomatically]", spParam);
                    string code = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                    string message = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                    objResponse.responseCode = code;
                    objResponse.responseMessage = message;
                    // RecordCount is the number of fetched students, taken before any sending.
                    objResponse.RecordCount = dsResult.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                }
               
               
               
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        /// <summary>
        /// Works like SendAttendanceNotification without the school-specific wording or the branch
        /// skip. Every posted student is copied as-is, always sent through sendSMSandNotification,
        /// and the results are written with UpdateAttendanceSMSandNotificationSetting.
        /// </summary>
        public ResponseAttendance SendAttendanceSms(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                #region "for database purpose"
                // dtSection numbers the posted sections from 1 in list order; a null SectionList
                // throws here and the catch reports it.
                DataTable dtSection = new DataTable();
                dtSection.Columns.Add("RowNo");
                dtSection.Columns.Add("SectionId");

                // The same 29 positional columns as in SendAttendanceNotification, with the same
                // order rule for the values added below.
                DataTable dtAttendanace = new DataTable();
                dtAttendanace.Columns.Add("studentId");
                dtAttendanace.Columns.Add("StudentName");
                dtAttendanace.Columns.Add("FatherName");
                dtAttendanace.Columns.Add("RoleNo");
                dtAttendanace.Columns.Add("EnrollmentNo");
                dtAttendanace.Columns.Add("ClassName");
                dtAttendanace.Columns.Add("classId");
                dtAttendanace.Columns.Add("sectionName");
                dtAttendanace.Columns.Add("sectionId");
                dtAttendanace.Columns.Add("MobileNo1");
                dtAttendanace.Columns.Add("MobileNo2");
                dtAttendanace.Columns.Add("usedApp");
                dtAttendanace.Columns.Add("UsedSMS");
                dtAttendanace.Columns.Add("PTCSMS");
                dtAttendanace.Columns.Add("persent");
                dtAttendanace.Columns.Add("absent");
                dtAttendanace.Columns.Add("holiday");
                dtAttendanace.Columns.Add("leave");
                dtAttendanace.Columns.Add("leaveResion");
                dtAttendanace.Columns.Add("Message");
                dtAttendanace.Columns.Add("SentMessageTemplate");
                dtAttendanace.Columns.Add("title");
                dtAttendanace.Columns.Add("smsResponse");
                dtAttendanace.Columns.Add("sentSMS");
                dtAttendanace.Columns.Add("sentNotification");
                dtAttendanace.Columns.Add("NotificationResponse");
                dtAttendanace.Columns.Add("GameLeave");
                dtAttendanace.Columns.Add("SummerVacation");
                dtAttendanace.Columns.Add("Pending");
                int rowNo = 1;
                foreach (BO.SectionMaster objSectionMaster in objAttendanceBo.SectionList)
                {
                    dtSection.Rows.Add(
                                    rowNo,
                                    objSectionMaster.SectionId);
                    rowNo = rowNo + 1;
                }
                foreach (BO.StudentAttendanceRecord objStudentAttendanceRecord in objAttendanceBo.StudentAttendanceList)
                {
                    // Each record's own Message and SentMessageTemplate are kept, and the two
                    // response columns start blank.
                    dtAttendanace.Rows.Add(objStudentAttendanceRecord.StudentId,
                       objStudentAttendanceRecord.StudentName,
                       objStudentAttendanceRecord.FatherName,
                       objStudentAttendanceRecord.RollNo,
                       objStudentAttendanceRecord.EnrollmentNo,
                       objStudentAttendanceRecord.ClassName,
                       objStudentAttendanceRecord.ClassId,
                       objStudentAttendanceRecord.SectionName,
                       objStudentAttendanceRecord.SectionId,
                       objStudentAttendanceRecord.MobileNo1,
                       objStudentAttendanceRecord.MobileNo2,
                       objStudentAttendanceRecord.usedApp,
                       objStudentAttendanceRecord.UsedSMS,
                       objStudentAttendanceRecord.PTCSMS,
                       objStudentAttendanceRecord.Persent,
                       objStudentAttendanceRecord.Absent,
                       objStudentAttendanceRecord.Holiday,
                       objStudentAttendanceRecord.Leave,
                       objStudentAttendanceRecord.LeaveResion,
                       objStudentAttendanceRecord.Message,
                       objStudentAttendanceRecord.SentMessageTemplate,
                       objStudentAttendanceRecord.Title,
                       "",
                       objStudentAttendanceRecord.SentSMS,
                       objStudentAttendanceRecord.SentNotification,
                       "",
                       objStudentAttendanceRecord.GameLeave,
                       objStudentAttendanceRecord.SummerVacation,
                       objStudentAttendanceRecord.Pending);
                }
                #endregion

                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hdcs = new Hashtable();
                CommandExecutor objExe = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] ArrayName = new string[] { "Student Master" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
               
                    // The send always runs, for every branch, using the posted ComposeSMSOption,
                    // PageName and SentType.
                    ds = sendSMSandNotification(dtAttendanace, objAttendanceBo.ComposeSMSOption, objAttendanceBo.PageName, objAttendanceBo.SentType, objAttendanceBo.BranchId);
                
                // There is no fallback to the posted rows here, so a returned DataSet with no
                // tables makes Tables[0] throw and the catch reports it.
                dt = returndbExecutableColumnOnly(ds.Tables[0]);
                // As in SendAttendanceNotification, @ToDate is DBNull and the table is the only
                // data input.
                spParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                spParam.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dt, ParameterDirection.Input);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // The results are written with the same update procedure as
                    // SendAttendanceNotification, so both methods record delivery results the same
                    // way.
                    objExe.ExecuteDBQuery(CommandType.StoredProcedure, "RALVINEX.UpdateAttendanceSMSandNotificationSetting", spParam);
                    string code = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                    string message = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                    objResponse.responseCode = code;
                    objResponse.responseMessage = message;
                    // The caller gets only the procedure's code and message; no student rows are
                    // returned.
                    objResponse.responseObject = null;
                
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

    }
}
