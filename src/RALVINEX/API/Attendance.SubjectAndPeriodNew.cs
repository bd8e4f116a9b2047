/*
 * Saves and reads student attendance by subject and period, lists absent students over a date
 * range, and sends fee balance messages, each through one stored procedure run by CommandExecutor.
 * The connection string comes from the "Setting" hashtable in application state. Lists in the
 * incoming AttendanceBo are copied into DataTables and sent as structured parameters. Dates arrive
 * as dd-MM-yyyy and are sent as yyyy-MM-dd strings. Every procedure call adds @Rcode and @Rmessage
 * as output parameters and reads them back afterwards. Each public ResponseAttendance method
 * catches any exception and answers with code "0" and the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web;
using System.Web.Hosting;
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;

namespace BusinessLayer.RALVINEX.API
{
    public partial class Attendance
    {
        public ResponseAttendance SaveStudentAttendanceWithSubjectIdandPeriodId_New(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                // Columns added by name alone are string-typed, so RowNo and SectionId are held as
                // text in this table.
                DataTable dtsection = new DataTable();
                dtsection.Columns.Add("RowNo");
                dtsection.Columns.Add("SectionId");

                // Holds one row per posted student in 29 columns. Values are added by position, so
                // this column order and the argument order in the loop below must stay in step.
                DataTable dtStudentAttendance = new DataTable();
                dtStudentAttendance.Columns.Add("studentId");
                dtStudentAttendance.Columns.Add("StudentName");
                dtStudentAttendance.Columns.Add("FatherName");
                dtStudentAttendance.Columns.Add("RoleNo");
                dtStudentAttendance.Columns.Add("EnrollmentNo");
                dtStudentAttendance.Columns.Add("ClassName");
                dtStudentAttendance.Columns.Add("classId");
                dtStudentAttendance.Columns.Add("sectionName");
                dtStudentAttendance.Columns.Add("sectionId");
                dtStudentAttendance.Columns.Add("MobileNo1");
                dtStudentAttendance.Columns.Add("MobileNo2");
                dtStudentAttendance.Columns.Add("usedApp");
                dtStudentAttendance.Columns.Add("UsedSMS");
                // This column receives each record's PTCSMS value.
                dtStudentAttendance.Columns.Add("RALVINEX");
                dtStudentAttendance.Columns.Add("persent");
                dtStudentAttendance.Columns.Add("absent");
                dtStudentAttendance.Columns.Add("holiday");
                dtStudentAttendance.Columns.Add("leave");
                dtStudentAttendance.Columns.Add("leaveResion");
                dtStudentAttendance.Columns.Add("Message");
                dtStudentAttendance.Columns.Add("SentMessageTemplate");
                dtStudentAttendance.Columns.Add("title");
                dtStudentAttendance.Columns.Add("smsResponse");
                dtStudentAttendance.Columns.Add("sentSMS");
                dtStudentAttendance.Columns.Add("sentNotification");
                dtStudentAttendance.Columns.Add("NotificationResponse");
                dtStudentAttendance.Columns.Add("GameLeave");
                dtStudentAttendance.Columns.Add("SummerVacation");
                dtStudentAttendance.Columns.Add("Pending");

                // RowNo is 1-based and follows the order of SectionList, so sections 5 and 9
                // become rows (1, 5) and (2, 9). An empty SectionList sends an empty table.
                int index = 1;
                foreach (SectionMaster row in objAttendanceBo.SectionList)
                {
                    dtsection.Rows.Add(index, row.SectionId);
                    index++;
                }
                // smsResponse and NotificationResponse start as empty strings for each student;
                // every other value is copied from the record. This table is only used when Action
                // is "save".
                foreach (BO.StudentAttendanceRecord row in objAttendanceBo.StudentAttendanceList)
                {
                    dtStudentAttendance.Rows.Add(row.StudentId, row.StudentName, row.FatherName, row.RollNo,
                        row.EnrollmentNo, row.ClassName, row.ClassId, row.SectionName, row.SectionId, row.MobileNo1,
                        row.MobileNo2, row.usedApp, row.UsedSMS, row.PTCSMS, row.Persent, row.Absent, row.Holiday, row.Leave, row.LeaveResion,
                        row.Message, row.SentMessageTemplate, row.Title, "", row.SentSMS, row.SentNotification, "",
                        row.GameLeave, row.SummerVacation, row.Pending);
                }

                DataSet ds = new DataSet();
                // Starts with no columns; each of the three branches either replaces it or gives
                // it a 17-column layout before passing it as @tpMarkAttendanceHistory.
                DataTable dtSMSResponseMessage = new DataTable();

                Hashtable htmessage = new Hashtable();
                // If the "Setting" entry is missing or is not a Hashtable, indexing the null
                // result throws NullReferenceException, which the catch block turns into code "0".
                CommandExecutor objCommand = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTable = new string[1] { "Student Master" };

                SpParameters objParam1 = new SpParameters(RdbmsType.SqlServer);
                objParam1.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);
                if (objAttendanceBo.Action == "save")
                {
                    // In save mode the history parameter is built from the full student table by
                    // returndbExecutableColumnOnly, and its result replaces the empty table
                    // created above.
                    dtSMSResponseMessage = returndbExecutableColumnOnly(dtStudentAttendance);
                    objParam1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // ClassId carries a value only in save and date modes; get sends DBNull.
                    objParam1.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);                 
                    // @SectionList is sent in every mode, so the section table built above serves
                    // save, get and date alike.
                    objParam1.AddSQL("@SectionList", SqlDbType.Structured, dtsection, ParameterDirection.Input);
                    objParam1.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    objParam1.Add("@PeriodId", DbType.Int32, objAttendanceBo.PeriodId, ParameterDirection.Input);
                    objParam1.Add("@SubjectId", DbType.Int32, objAttendanceBo.SubjectId, ParameterDirection.Input);
                    objParam1.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    objParam1.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // TodayDate must be exactly two-digit day, two-digit month and four-digit year
                    // joined by hyphens. A slash, a one-digit day or a null throws before the
                    // procedure runs, and the call ends in the catch block.
                    DateTime Todaydate = DateTime.ParseExact(objAttendanceBo.TodayDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    // The same digits are reordered from day-month-year into year-month-day and
                    // sent as a string, not a date type.
                    objParam1.Add("@Todaydate", DbType.String, Todaydate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objParam1.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtSMSResponseMessage, ParameterDirection.Input);
                }
                else if (objAttendanceBo.Action == "get")
                {
                    // Get mode sends no attendance rows, but the structured parameter still needs
                    // a table with these 17 columns. Structured columns are matched by position,
                    // so this list must line up with the table type the procedure declares.
                    dtSMSResponseMessage.Columns.Add("studentId");
                    dtSMSResponseMessage.Columns.Add("persent");
                    dtSMSResponseMessage.Columns.Add("absent");
                    dtSMSResponseMessage.Columns.Add("holiday");
                    dtSMSResponseMessage.Columns.Add("leave");
                    dtSMSResponseMessage.Columns.Add("leaveResion");
                    dtSMSResponseMessage.Columns.Add("Message");
                    dtSMSResponseMessage.Columns.Add("SentMessageTemplate");
                    dtSMSResponseMessage.Columns.Add("title");
                    dtSMSResponseMessage.Columns.Add("smsResponse");                
                    dtSMSResponseMessage.Columns.Add("sentSMS");
                    dtSMSResponseMessage.Columns.Add("sentNotification");
                    dtSMSResponseMessage.Columns.Add("NotificationResponse");
                    dtSMSResponseMessage.Columns.Add("MobileNo");
                    dtSMSResponseMessage.Columns.Add("GameLeave");
                    dtSMSResponseMessage.Columns.Add("SummerVacation");
                    dtSMSResponseMessage.Columns.Add("Pending");
                    // Only Action, SectionList and branchId carry values in get mode; every other
                    // input is DBNull.
                    objParam1.Add("@PeriodId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam1.Add("@SubjectId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam1.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam1.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);                  
                    objParam1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam1.AddSQL("@SectionList", SqlDbType.Structured, dtsection, ParameterDirection.Input);
                    objParam1.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    objParam1.Add("@UserId", DbType.Int32, (DBNull.Value), ParameterDirection.Input);
                    objParam1.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam1.Add("@Todaydate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam1.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtSMSResponseMessage, ParameterDirection.Input);
                }
                else if (objAttendanceBo.Action == "date")
                {
                    // This is the same empty 17-column layout as in get mode, so both lists must
                    // be changed together if the history table type changes.
                    dtSMSResponseMessage.Columns.Add("studentId");
                    dtSMSResponseMessage.Columns.Add("persent");
                    dtSMSResponseMessage.Columns.Add("absent");
                    dtSMSResponseMessage.Columns.Add("holiday");
                    dtSMSResponseMessage.Columns.Add("leave");
                    dtSMSResponseMessage.Columns.Add("leaveResion");
                    dtSMSResponseMessage.Columns.Add("Message");
                    dtSMSResponseMessage.Columns.Add("SentMessageTemplate");
                    dtSMSResponseMessage.Columns.Add("title");
                    dtSMSResponseMessage.Columns.Add("smsResponse");
                    dtSMSResponseMessage.Columns.Add("sentSMS");
                    dtSMSResponseMessage.Columns.Add("sentNotification");
                    dtSMSResponseMessage.Columns.Add("NotificationResponse");
                    dtSMSResponseMessage.Columns.Add("MobileNo");
                    dtSMSResponseMessage.Columns.Add("GameLeave");
                    dtSMSResponseMessage.Columns.Add("SummerVacation");
                    dtSMSResponseMessage.Columns.Add("Pending");
                    // Both ends of the range use the same strict dd-MM-yyyy format, and nothing
                    // here compares the two dates.
                    DateTime frmDt = DateTime.ParseExact(objAttendanceBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDt = DateTime.ParseExact(objAttendanceBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    objParam1.Add("@FromDate", DbType.String, frmDt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objParam1.Add("@ToDate", DbType.String, toDt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objParam1.Add("@PeriodId", DbType.Int32, objAttendanceBo.PeriodId, ParameterDirection.Input);
                    objParam1.Add("@SubjectId", DbType.Int32, objAttendanceBo.SubjectId, ParameterDirection.Input);                 
                    objParam1.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                    objParam1.AddSQL("@SectionList", SqlDbType.Structured, dtsection, ParameterDirection.Input);
                    objParam1.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    // Unlike save mode, no user id or IP address is sent for a date query.
                    objParam1.Add("@UserId", DbType.Int32, (DBNull.Value), ParameterDirection.Input);
                    objParam1.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam1.Add("@Todaydate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam1.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, dtSMSResponseMessage, ParameterDirection.Input);
                }
                // The output parameters are added after the branches so they are present for every
                // Action. Their starting values of 0 and empty string stand until the procedure
                // sets them.
                objParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ds receives the result sets, and its first table is read below whichever Action
                // was used.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.AddStudentAttendanceWithSubjectIdandPeriodId_New", ds, strTable, objParam1);
                // Convert.ToString turns a null or DBNull output into an empty string, so rCode
                // and rMesage are never null.
                string rCode = Convert.ToString(objParam1.GetOutputParamValue("@Rcode"));
                string rMesage = Convert.ToString(objParam1.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();

                if (ds != null)
                {
                    // If the procedure returned no result set, Tables[0] throws and the catch
                    // block answers instead.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr1 in ds.Tables[0].Rows)
                        {
                            // Most integer columns are converted without a DBNull check. A NULL in
                            // StudentId, classId, SectionId, RollNo or any attendance count
                            // therefore throws InvalidCastException and fails the whole call; only
                            // PeriodId and SubjectId fall back to 0. String columns turn NULL into
                            // an empty string. Every named column, including ImagePath, status and
                            // UploadDate, must exist in the result or the lookup throws.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                            {
                                StudentId = Convert.ToInt32(dr1["StudentId"]),
                                StudentName = Convert.ToString(dr1["StudentName"]),
                                ImagePath = Convert.ToString(dr1["ImagePath"]),
                                FatherName = Convert.ToString(dr1["FatherName"]),
                                ClassName = Convert.ToString(dr1["ClassName"]),
                                ClassId = Convert.ToInt32(dr1["classId"]),
                                SectionName = Convert.ToString(dr1["SectionName"]),
                                SectionId = Convert.ToInt32(dr1["SectionId"]),
                                MobileNo1 = Convert.ToString(dr1["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr1["MobileNo2"]),
                                usedApp = Convert.ToString(dr1["UsedApp"]),
                                UsedSMS = Convert.ToString(dr1["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr1["RALVINEX"]),
                                RollNo = Convert.ToInt32(dr1["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr1["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr1["SentSMS"]),
                                SMSResponse = Convert.ToString(dr1["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(dr1["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(dr1["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr1["NotificationResponse"]),
                                Message = Convert.ToString(dr1["Message"]),
                                Absent = Convert.ToInt32(dr1["Absent"]),
                                Persent = Convert.ToInt32(dr1["Persent"]),
                                Leave = Convert.ToInt32(dr1["Leave"]),
                                Holiday = Convert.ToInt32(dr1["Holiday"]),
                                LeaveResion = Convert.ToString(dr1["LeaveResion"]),
                                status = Convert.ToString(dr1["status"]),
                                UploadDate = Convert.ToString(dr1["UploadDate"]),
                                GameLeave = Convert.ToInt32(dr1["GameLeave"]),
                                SummerVacation = Convert.ToInt32(dr1["SummerVacation"]),
                                Pending = Convert.ToInt32(dr1["Pending"]),
                                PeriodId = dr1["PeriodId"] == DBNull.Value || dr1["PeriodId"] == null ? 0 : Convert.ToInt32(dr1["PeriodId"].ToString()),
                                SubjectId = dr1["SubjectId"] == DBNull.Value || dr1["SubjectId"] == null ? 0 : Convert.ToInt32(dr1["SubjectId"].ToString()),
                                PeriodName = Convert.ToString(dr1["PeriodName"]),
                                SubjectName = Convert.ToString(dr1["SubjectName"]),
                                AdmissionNumber = Convert.ToString(dr1["AdmissionNumber"])
                            });
                        }

                        // The records are wrapped in a single AttendanceBo, the same list-of-one
                        // shape the other methods here return.
                        List<AttendanceBo> lstAttendanceBo = new List<AttendanceBo>();
                        lstAttendanceBo.Add(new AttendanceBo()
                        {
                            StudentAttendanceList = objStudentAttendanceRecord
                        });

                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMesage;
                        // RecordCount equals the number of result rows, which is also the number
                        // of records in the list.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = lstAttendanceBo;
                    }
                    else
                    {
                        // With no rows, the procedure's code and message are dropped,
                        // responseObject is left unset, and the code is "0", the same code the
                        // catch block uses.
                        objResponse.responseMessage = "Student record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }


            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                // On failure, responseObject and RecordCount keep whatever values were set before
                // the throw.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;
        }

        /// <summary>
        /// Reads the student list for one class, section, subject and period on a given day. Unlike
        /// the save method it sends a single SectionId instead of a section table. Whenever the
        /// procedure runs without an exception, it returns a one-element AttendanceBo list, even
        /// when no rows come back. More numeric result columns are guarded against NULL here than
        /// in the save method.
        /// </summary>
        public ResponseAttendance getstudentforAttendanceWithSubjectIdandPeriodId_New(AttendanceBo objectAttendanceBo)
        {

            ResponseAttendance objResponse = new ResponseAttendance();

            try
            {
                // The BO values are copied into nullable locals. Only classId gets an explicit
                // DBNull fallback; the others are passed to SpParameters as they are.
                int? branchId = null;
                int? classId = null;
                int? sectionId = null;
                int? subjectId = null;
                int? periodId = 0;
                branchId = objectAttendanceBo.BranchId;
                classId = objectAttendanceBo.ClassId;
                sectionId = objectAttendanceBo.SectionId;
                subjectId = objectAttendanceBo.SubjectId;
                periodId = objectAttendanceBo.PeriodId;
                Hashtable htmessage = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTable = new string[1] { "Student Master" };

                SpParameters objParam1 = new SpParameters(RdbmsType.SqlServer);
                // A null class id is sent as DBNull.Value rather than as a null reference.
                if (classId.HasValue)
                {
                    objParam1.Add("@ClassId", DbType.Int32, classId, ParameterDirection.Input);
                }
                else
                {
                    objParam1.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objParam1.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
                objParam1.Add("@SubjectId", DbType.Int32, subjectId, ParameterDirection.Input);
                objParam1.Add("@PeriodId", DbType.Int32, periodId, ParameterDirection.Input);
                objParam1.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                // A malformed or null TodayDate throws before the procedure runs, and the response
                // gets code "0".
                DateTime Todaydate = DateTime.ParseExact(objectAttendanceBo.TodayDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                objParam1.Add("@Todaydate", DbType.String, Todaydate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                objParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The results load into objDS, whose first table is mapped below.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.getstudentforAttendanceWithSubjectIdandPeriodId_New", objDS, strTable, objParam1);
                string rCode = Convert.ToString(objParam1.GetOutputParamValue("@Rcode"));
                string rMesage = Convert.ToString(objParam1.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();

                if (objDS != null)
                {
                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr1 in objDS.Tables[0].Rows)
                        {
                            // Here RollNo, SectionId and every attendance count map NULL to 0, but
                            // StudentId and classId are still converted directly and throw on
                            // NULL. UploadDate, SMSResponse, Message, SentMessageTemplate,
                            // SentNotification and NotificationResponse are not read, so the
                            // result does not need those columns.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                            {
                                StudentId = Convert.ToInt32(dr1["StudentId"]),
                                StudentName = Convert.ToString(dr1["StudentName"]),
                                ImagePath = Convert.ToString(dr1["ImagePath"]),
                                FatherName = Convert.ToString(dr1["FatherName"]),
                                ClassName = Convert.ToString(dr1["ClassName"]),
                                ClassId = Convert.ToInt32(dr1["classId"]),
                                SectionId = dr1["SectionId"] == DBNull.Value || dr1["SectionId"] == null ? 0 : Convert.ToInt32(dr1["SectionId"].ToString()),
                                SectionName = Convert.ToString(dr1["SectionName"]),
                                MobileNo1 = Convert.ToString(dr1["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr1["MobileNo2"]),
                                usedApp = Convert.ToString(dr1["UsedApp"]),
                                UsedSMS = Convert.ToString(dr1["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr1["RALVINEX"]),
                                RollNo = dr1["RollNo"] == DBNull.Value || dr1["RollNo"] == null ? 0 : Convert.ToInt32(dr1["RollNo"].ToString()),
                                AdmissionNumber = Convert.ToString(dr1["AdmissionNumber"]),

                                EnrollmentNo = Convert.ToString(dr1["EnrollmentNo"]),
                                SentSMS = Convert.ToString(dr1["SentSMS"]),
                                Absent = dr1["Absent"] == DBNull.Value || dr1["Absent"] == null ? 0 : Convert.ToInt32(dr1["Absent"].ToString()),
                                Persent = dr1["Persent"] == DBNull.Value || dr1["Persent"] == null ? 0 : Convert.ToInt32(dr1["Persent"].ToString()),
                                Leave = dr1["Leave"] == DBNull.Value || dr1["Leave"] == null ? 0 : Convert.ToInt32(dr1["Leave"].ToString()),
                                Holiday = dr1["Holiday"] == DBNull.Value || dr1["Holiday"] == null ? 0 : Convert.ToInt32(dr1["Holiday"].ToString()),
                                LeaveResion = Convert.ToString(dr1["LeaveResion"]),


                                status = Convert.ToString(dr1["status"]),
                                GameLeave = dr1["GameLeave"] == DBNull.Value || dr1["GameLeave"] == null ? 0 : Convert.ToInt32(dr1["GameLeave"].ToString()),
                                SummerVacation = dr1["SummerVacation"] == DBNull.Value || dr1["SummerVacation"] == null ? 0 : Convert.ToInt32(dr1["SummerVacation"].ToString()),
                                Pending = dr1["Pending"] == DBNull.Value || dr1["Pending"] == null ? 0 : Convert.ToInt32(dr1["Pending"].ToString()),
                                PeriodId = dr1["PeriodId"] == DBNull.Value || dr1["PeriodId"] == null ? 0 : Convert.ToInt32(dr1["PeriodId"].ToString()),
                                SubjectId = dr1["SubjectId"] == DBNull.Value || dr1["SubjectId"] == null ? 0 : Convert.ToInt32(dr1["SubjectId"].ToString()),
                                PeriodName = Convert.ToString(dr1["PeriodName"]),
                                SubjectName = Convert.ToString(dr1["SubjectName"]),
                            });
                        }

                        // The procedure's own message is not used: found and empty results get
                        // fixed texts, while responseCode still comes from @Rcode.
                        objResponse.responseMessage = "Show Student Attendance Record";
                    }
                    else
                    {
                        objResponse.responseMessage = "Student record not exist in database";
                    }
                }

                // This is built outside the row check, so an empty result still returns one
                // AttendanceBo whose StudentAttendanceList is empty.
                List<AttendanceBo> lstAttendanceBo = new List<AttendanceBo>();
                lstAttendanceBo.Add(new AttendanceBo()
                {
                    StudentAttendanceList = objStudentAttendanceRecord
                });

                objResponse.responseCode = rCode;
                // This is 0 for an empty result, matching the empty list above.
                objResponse.RecordCount = objDS.Tables[0].Rows.Count;                        
                objResponse.responseObject = lstAttendanceBo;
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;
        }

        /// <summary>
        /// Not filled by GetStudentAbsendRecord, which builds its own list on each call.
        /// </summary>
        public List<AbsentStudentList> objAbsentStudentList { get; set; }

        /// <summary>
        /// Calls GetStudentAbsendRecord for a class, section and branch over a FromDate to ToDate
        /// range. Each row, including student contact fields and branch name, address, contact
        /// number and logo, is mapped into an AbsentStudentList entry with every field kept as a
        /// string. The entries are returned in the absentStudentList of a single AttendanceBo.
        /// </summary>
        public ResponseAttendance GetStudentAbsendRecord(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
              
                Hashtable htmessage = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTable = new string[1] { "Student Master" };

                SpParameters objParam1 = new SpParameters(RdbmsType.SqlServer);

                objParam1.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);                
                // The section comes from the lowercase sectionId member of the BO, while
                // getstudentforAttendanceWithSubjectIdandPeriodId_New reads SectionId.
                objParam1.Add("@SectionId", DbType.Int32, objAttendanceBo.sectionId, ParameterDirection.Input);
                objParam1.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                // Both dates are parsed before anything runs, so a malformed FromDate or ToDate
                // ends the call in the catch block with code "0".
                DateTime frmDt = DateTime.ParseExact(objAttendanceBo.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DateTime toDt = DateTime.ParseExact(objAttendanceBo.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                objParam1.Add("@FromDate", DbType.String, frmDt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objParam1.Add("@ToDate", DbType.String, toDt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name has no schema prefix, unlike the RALVINEX-qualified names
                // above, so SQL Server resolves it against the connection user's default schema.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentAbsendRecord", objDS, strTable, objParam1);
                string rCode = Convert.ToString(objParam1.GetOutputParamValue("@Rcode"));
                string rMesage = Convert.ToString(objParam1.GetOutputParamValue("@Rmessage"));

                List<AbsentStudentList> objAbsentStudentList = new List<AbsentStudentList>();

                if (objDS != null)
                {
                    if (objDS.Tables[0].Rows.Count > 0)
                    {


                        foreach (DataRow dr1 in objDS.Tables[0].Rows)
                        {
                            // Every column is read with Convert.ToString, so NULL values become
                            // empty strings and only a missing column makes the mapping throw.
                            // StudentId and RollNo stay strings, and FromDate, ToDate and
                            // TodayDate are returned as the procedure formats them, without
                            // re-parsing.
                            objAbsentStudentList.Add(new AbsentStudentList
                            {

                                StudentId = Convert.ToString(dr1["StudentId"]),
                                StudentName = Convert.ToString(dr1["StudentName"]),
                                FatherName = Convert.ToString(dr1["FatherName"]),
                                ClassName = Convert.ToString(dr1["ClassName"]),
                                SectionName = Convert.ToString(dr1["SectionName"]),
                                MobileNo1 = Convert.ToString(dr1["MobileNo1"]),
                                AdmissionNumber = Convert.ToString(dr1["AdmissionNumber"]),
                                AddressLine1 = Convert.ToString(dr1["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr1["AddressLine2"]),
                                BranchName = Convert.ToString(dr1["BranchName"]),                                
                                RollNo = Convert.ToString(dr1["RollNo"]),
                                DisplayBranchName = Convert.ToString(dr1["DisplayBranchName"]),
                                BranchAddressLine2 = Convert.ToString(dr1["BranchAddressLine2"]),
                                BranchAddressLine1 = Convert.ToString(dr1["BranchAddressLine1"]),
                                BranchAddressLine3 = Convert.ToString(dr1["BranchAddressLine3"]),
                                BranchAddressLine4 = Convert.ToString(dr1["BranchAddressLine4"]),
                                BranchContactNo = Convert.ToString(dr1["BranchContactNo"]),
                                BranchLogo = Convert.ToString(dr1["BranchLogo"]),
                                EmailId = Convert.ToString(dr1["EmailId"]),

                                IsAbsent= Convert.ToString(dr1["IsAbsent"]),
                                FromDate = Convert.ToString(dr1["FromDate"]),
                                ToDate = Convert.ToString(dr1["ToDate"]),
                                TodayDate = Convert.ToString(dr1["TodayDate"]),
                            });


                        }

                        // When rows exist, the procedure's message and code are passed through
                        // unchanged.
                        objResponse.responseMessage = rMesage;
                        List<AttendanceBo> lstAttendanceBo = new List<AttendanceBo>();
                        lstAttendanceBo.Add(new AttendanceBo()
                        {

                            absentStudentList=objAbsentStudentList
                        });

                        objResponse.responseCode = rCode;
                        objResponse.RecordCount = objDS.Tables[0].Rows.Count;
                        objResponse.responseObject = lstAttendanceBo;
                    }
                    else
                    {
                        // With no rows, the procedure's message is replaced, responseObject stays
                        // unset and the code is forced to "0".
                        objResponse.responseMessage = "Student record not exist in database";
                        objResponse.responseCode = "0";
                        objResponse.RecordCount = 0;
                    }
                }


            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;
        }

        public ResponseAttendance SendFeeBalanceSms(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance objResponse = new ResponseAttendance();
            try
            {
                DataTable dtSMSResponseMessage = new DataTable();

                // The columns studentId through Amount are filled by position in the loop below,
                // so any addition must keep both lists in the same order.
                dtSMSResponseMessage.Columns.Add("studentId");
                dtSMSResponseMessage.Columns.Add("MobileNo1");
                dtSMSResponseMessage.Columns.Add("Message");
                dtSMSResponseMessage.Columns.Add("SentMessageTemplate");
                dtSMSResponseMessage.Columns.Add("title");
                dtSMSResponseMessage.Columns.Add("smsResponse");
                dtSMSResponseMessage.Columns.Add("sentSMS");
                dtSMSResponseMessage.Columns.Add("NotificationResponse");
                dtSMSResponseMessage.Columns.Add("PTCSMS");
                dtSMSResponseMessage.Columns.Add("Amount");

                foreach (BO.StudentAttendanceRecord row in objAttendanceBo.StudentAttendanceList)
                {
                    // PTCSMS is always set to "y" for every recipient. Amount comes from each
                    // record, and an empty StudentAttendanceList sends an empty table.
                    dtSMSResponseMessage.Rows.Add(row.StudentId, row.MobileNo1, row.Message, row.SentMessageTemplate, row.Title,
                        row.SMSResponse, row.SentSMS, row.NotificationResponse,"y",row.Amount);
                }

                DataSet ds = new DataSet();
                DataTable dtSMSResponseMessage_Execute = new DataTable();

                Hashtable htmessage = new Hashtable();
                CommandExecutor objCommand = new CommandExecutor((string)(HttpContext.Current.Application["Setting"] as Hashtable)["ConnectionString"], true);
                DataSet objDS = new DataSet();
                string[] strTable = new string[1] { "Student Master" };

                SpParameters objParam1 = new SpParameters(RdbmsType.SqlServer);

                // Only ds.Tables[0] of the returned set is used. It must carry every column that
                // returndbExecutableColumnOnlyFee reads, including Amount and MobileNo1.
                ds = sendSMSandNotificationFee(dtSMSResponseMessage, objAttendanceBo.ComposeSMSOption, objAttendanceBo.PageName, objAttendanceBo.SentType, objAttendanceBo.BranchId);

                dtSMSResponseMessage_Execute = returndbExecutableColumnOnlyFee(ds.Tables[0]);

                // @tfbsr is a structured parameter, so its ten columns are matched by position to
                // the procedure's table type in the order set by returndbExecutableColumnOnlyFee.
                objParam1.AddSQL("@tfbsr", SqlDbType.Structured, dtSMSResponseMessage_Execute, ParameterDirection.Input);
                objParam1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // No DataSet is passed to this call, so only the two output values are read back.
                objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "[valbefen].[FeeBalanceSMSReportProc]", objParam1);
                string rCode = Convert.ToString(objParam1.GetOutputParamValue("@Rcode"));
                string rMesage = Convert.ToString(objParam1.GetOutputParamValue("@Rmessage"));

                objResponse.responseCode = rCode;
                objResponse.responseMessage = rMesage;                
                // No records are returned; callers get only the procedure's code and message.
                objResponse.responseObject = null;

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }

            return objResponse;
        }
        /// <summary>
        /// Copies each row into a ten-column table in the order studentId, RALVINEX, Message,
        /// SentMessageTemplate, title, smsResponse, sentSMS, NotificationResponse, MobileNo1,
        /// Amount, converting every value to text. RALVINEX is always written as an empty string,
        /// and a PTCSMS column in the input is not read. For an input row with studentId 12 and
        /// Amount 250, the output row starts with 12 and "" and ends with the row's MobileNo1 and
        /// "250".
        /// </summary>
        public DataTable returndbExecutableColumnOnlyFee(DataTable AttendanceRecordDt)
        {

            DataTable dtSMSResponseMessageStatus = new DataTable();
            dtSMSResponseMessageStatus.Columns.Add("studentId");
            dtSMSResponseMessageStatus.Columns.Add("RALVINEX");
            dtSMSResponseMessageStatus.Columns.Add("Message");
            dtSMSResponseMessageStatus.Columns.Add("SentMessageTemplate");
            dtSMSResponseMessageStatus.Columns.Add("title");
            dtSMSResponseMessageStatus.Columns.Add("smsResponse");
            dtSMSResponseMessageStatus.Columns.Add("sentSMS");
            dtSMSResponseMessageStatus.Columns.Add("NotificationResponse");
            dtSMSResponseMessageStatus.Columns.Add("MobileNo1");
            dtSMSResponseMessageStatus.Columns.Add("Amount");

            // A NULL cell becomes an empty string through DBNull.ToString, and an empty input
            // yields an empty table. A missing column name throws ArgumentException, which
            // propagates to the caller because this method has no catch block.
            foreach (DataRow row in AttendanceRecordDt.Rows)
            {
                dtSMSResponseMessageStatus.Rows.Add(row["studentId"].ToString(), "",
                 row["Message"].ToString(), row["SentMessageTemplate"].ToString(), row["title"].ToString(),
                    row["smsResponse"].ToString(), row["sentSMS"].ToString(), row["NotificationResponse"].ToString(), row["MobileNo1"].ToString(), row["Amount"].ToString());

            }
            return dtSMSResponseMessageStatus;
        }

    }
}
