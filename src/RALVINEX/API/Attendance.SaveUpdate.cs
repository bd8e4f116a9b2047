/*
 * Records, fetches or lists student attendance through a SQL Server stored procedure, then sends
 * absence messages over a WhatsApp-style HTTP API. The two methods follow the same path. They
 * flatten the request's section and student lists into DataTables and bind them as structured
 * parameters along with scalar filters. They run the procedure, map its first result table back
 * into StudentAttendanceRecord objects and set the ResponseAttendance from the procedure's output
 * code and message. A second, separate try block then posts one message per absent student, but
 * only for non-query actions and two specific school codes. The second method adds a late-arrival
 * column, a section id and the school code, and calls a different procedure.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;


namespace BusinessLayer.RALVINEX.API
{
    public partial class Attendance
    {
        /// <summary>
        /// Runs PTCSMS.AddStudentAttendance for the action in objectAttendanceBo.Action ("save",
        /// "get" or "date") and wraps the returned rows in a ResponseAttendance. The database work
        /// runs synchronously; only the notification posts that follow are awaited. The returned
        /// response reflects only the database step, never the outcome of the messaging step.
        /// </summary>
        public async Task<ResponseAttendance> SaveUpdateAttendance(AttendanceBo objectAttendanceBo)

        {
            // Starts with default values; each path below fills in only the fields it knows about.
            var response = new ResponseAttendance();
            try
            {
                // Each selected section becomes one row with a running RowNo. The table is bound
                // as the structured @SectionList in every branch.
                DataTable SectionTable = new DataTable();
                SectionTable.Columns.Add("RowNo");
                SectionTable.Columns.Add("SectionId");


                // Rows.Add at the loop below fills these columns by position, not by name. A new
                // column here needs its value at the same position in that call, or every later
                // value shifts by one. Note that RollNo lands in the column named "RoleNo".
                DataTable StudentTable = new DataTable();
                StudentTable.Columns.Add("studentId");
                StudentTable.Columns.Add("StudentName");
                StudentTable.Columns.Add("FatherName");
                StudentTable.Columns.Add("RoleNo");
                StudentTable.Columns.Add("EnrollmentNo");
                StudentTable.Columns.Add("ClassName");
                StudentTable.Columns.Add("classId");
                StudentTable.Columns.Add("sectionName");
                StudentTable.Columns.Add("sectionId");
                StudentTable.Columns.Add("MobileNo1");
                StudentTable.Columns.Add("MobileNo2");
                StudentTable.Columns.Add("usedApp");
                StudentTable.Columns.Add("UsedSMS");
                StudentTable.Columns.Add("PTCSMS");
                StudentTable.Columns.Add("persent");
                StudentTable.Columns.Add("absent");
                StudentTable.Columns.Add("holiday");
                StudentTable.Columns.Add("leave");
                StudentTable.Columns.Add("leaveResion");
                StudentTable.Columns.Add("Message");
                StudentTable.Columns.Add("SentMessageTemplate");
                StudentTable.Columns.Add("title");
                StudentTable.Columns.Add("smsResponse");
                StudentTable.Columns.Add("sentSMS");
                StudentTable.Columns.Add("sentNotification");
                StudentTable.Columns.Add("NotificationResponse");
                StudentTable.Columns.Add("GameLeave");
                StudentTable.Columns.Add("SummerVacation");
                StudentTable.Columns.Add("Pending");
                // With three sections in SectionList, the rows get RowNo 1, 2 and 3 in list order.
                int rowNo = 1;
                // If SectionList or StudentAttendanceList is null, foreach throws a
                // NullReferenceException. The catch below turns that into responseCode "0".
                foreach (SectionMaster obj in objectAttendanceBo.SectionList)
                {
                    SectionTable.Rows.Add(rowNo, obj.SectionId);
                    rowNo++;
                }
                foreach (StudentAttendanceRecord objDtl in objectAttendanceBo.StudentAttendanceList)
                {
                    // The two "" values fill the smsResponse and NotificationResponse columns, so
                    // the outgoing rows always carry empty response text.
                    StudentTable.Rows.Add(objDtl.StudentId,
                        objDtl.StudentName,
                        objDtl.FatherName,
                        objDtl.RollNo,
                        objDtl.EnrollmentNo,
                        objDtl.ClassName,
                        objDtl.ClassId,
                        objDtl.SectionName,
                        objDtl.SectionId,
                        objDtl.MobileNo1,
                        objDtl.MobileNo2,
                        objDtl.usedApp,
                        objDtl.UsedSMS,
                        objDtl.PTCSMS,
                        objDtl.Persent,
                        objDtl.Absent,
                        objDtl.Holiday,
                        objDtl.Leave,
                        objDtl.LeaveResion,
                        objDtl.Message,
                        objDtl.SentMessageTemplate,
                        objDtl.Title,
                        "",
                        objDtl.SentSMS,
                        objDtl.SentNotification,
                        "",
                        objDtl.GameLeave,
                        objDtl.SummerVacation,
                        objDtl.Pending);
                }
                // Filled by ExecuteDataSet; only its first table is read afterwards.
                var ds = new DataSet();

                DataTable SectionTable2 = new DataTable();


                Hashtable hst = new Hashtable();
                // The connection string comes from the application-wide "Setting" hashtable.
                CommandExecutor objDB = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                var dsS = new DataSet();
                // Names the single result table the procedure is expected to return.
                string[] TablesNames = { "Student Master" };
                SpParameters obSp = new SpParameters(RdbmsType.SqlServer);
                // @Action is always sent. The branches below add the rest, so an action other than
                // "save", "get" or "date" sends only @Action and the two output parameters.
                obSp.Add("@Action", DbType.String, objectAttendanceBo.Action, ParameterDirection.Input);

                // A save sends the student rows as @tpMarkAttendanceHistory, leaves both dates
                // null and records the caller's IP address.
                if (objectAttendanceBo.Action == "save")
                {
                    SectionTable2 = new DataTable();
                    // Replaces the empty table created above with the columns that
                    // returndbExecutableColumnOnly derives from StudentTable.
                    SectionTable2 = returndbExecutableColumnOnly(StudentTable);
                    obSp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ClassId", DbType.Int32, objectAttendanceBo.ClassId, ParameterDirection.Input);
                    obSp.AddSQL("@SectionList", SqlDbType.Structured, SectionTable, ParameterDirection.Input);
                    obSp.Add("@branchId", DbType.Int32, objectAttendanceBo.BranchId, ParameterDirection.Input);
                    obSp.Add("@UserId", DbType.Int32, objectAttendanceBo.CreatedBy, ParameterDirection.Input);
                    obSp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    obSp.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, SectionTable2, ParameterDirection.Input);
                }
                else if (objectAttendanceBo.Action == "get")
                {
                    // "get" sends an empty table that has only a column layout. SqlClient maps a
                    // DataTable to a table-valued parameter by column position, so the order of
                    // these columns matters even though no rows are added.
                    SectionTable2.Columns.Add("studentId");
                    SectionTable2.Columns.Add("persent");
                    SectionTable2.Columns.Add("absent");
                    SectionTable2.Columns.Add("holiday");
                    SectionTable2.Columns.Add("leave");
                    SectionTable2.Columns.Add("leaveResion");
                    SectionTable2.Columns.Add("Message");
                    SectionTable2.Columns.Add("SentMessageTemplate");
                    SectionTable2.Columns.Add("title");
                    SectionTable2.Columns.Add("smsResponse");
                    SectionTable2.Columns.Add("sentSMS");
                    SectionTable2.Columns.Add("sentNotification");
                    SectionTable2.Columns.Add("NotificationResponse");
                    SectionTable2.Columns.Add("MobileNo");
                    SectionTable2.Columns.Add("GameLeave");
                    SectionTable2.Columns.Add("SummerVacation");
                    SectionTable2.Columns.Add("Pending");
                    // A plain "get" has no date range and no IP address.
                    obSp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ClassId", DbType.Int32, objectAttendanceBo.ClassId, ParameterDirection.Input);
                    obSp.AddSQL("@SectionList", SqlDbType.Structured, SectionTable, ParameterDirection.Input);
                    obSp.Add("@branchId", DbType.Int32, objectAttendanceBo.BranchId, ParameterDirection.Input);
                    obSp.Add("@UserId", DbType.Int32, objectAttendanceBo.CreatedBy, ParameterDirection.Input);
                    obSp.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, SectionTable2, ParameterDirection.Input);

                }
                else if (objectAttendanceBo.Action == "date")
                {
                    // "date" uses the same empty history layout as "get" and differs only in
                    // sending a date range.
                    SectionTable2.Columns.Add("studentId");
                    SectionTable2.Columns.Add("persent");
                    SectionTable2.Columns.Add("absent");
                    SectionTable2.Columns.Add("holiday");
                    SectionTable2.Columns.Add("leave");
                    SectionTable2.Columns.Add("leaveResion");
                    SectionTable2.Columns.Add("Message");
                    SectionTable2.Columns.Add("SentMessageTemplate");
                    SectionTable2.Columns.Add("title");
                    SectionTable2.Columns.Add("smsResponse");
                    SectionTable2.Columns.Add("sentSMS");
                    SectionTable2.Columns.Add("sentNotification");
                    SectionTable2.Columns.Add("NotificationResponse");
                    SectionTable2.Columns.Add("MobileNo");
                    SectionTable2.Columns.Add("GameLeave");
                    SectionTable2.Columns.Add("SummerVacation");
                    SectionTable2.Columns.Add("Pending");
                    // ParseExact accepts only the exact day-month-year form with dashes. A null or
                    // differently shaped FromDate or ToDate throws before the procedure runs, and
                    // the catch below reports the exception message with code "0".
                    DateTime fromDate = DateTime.ParseExact(objectAttendanceBo.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objectAttendanceBo.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // Dates are re-emitted as "yyyy-MM-dd" text and sent as strings, so the
                    // procedure receives year-month-day regardless of the server culture.
                    obSp.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    obSp.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    obSp.Add("@ClassId", DbType.Int32, objectAttendanceBo.ClassId, ParameterDirection.Input);
                    obSp.AddSQL("@SectionList", SqlDbType.Structured, SectionTable, ParameterDirection.Input);
                    obSp.Add("@branchId", DbType.Int32, objectAttendanceBo.BranchId, ParameterDirection.Input);
                    obSp.Add("@UserId", DbType.Int32, objectAttendanceBo.CreatedBy, ParameterDirection.Input);
                    obSp.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, SectionTable2, ParameterDirection.Input);

                }
                // The output parameters are declared before execution and read back from obSp once
                // ExecuteDataSet returns.
                obSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                obSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Blocking call. Its first result table is stored in ds under the name from
                // TablesNames.
                objDB.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddStudentAttendance", ds, TablesNames, obSp);

                // Convert.ToString yields an empty string for a null output value, so responseCode
                // is never null here.
                var responseCode = Convert.ToString(obSp.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(obSp.GetOutputParamValue("@Rmessage"));
                // Built from ds only when the first table has rows; otherwise it stays empty and
                // is not returned.
                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (ds != null)
                {
                    // With zero rows, the procedure's own code and message are discarded and
                    // replaced by code "0" and a fixed message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Every listed column must exist in the result, or the indexer throws.
                            // Convert.ToInt32 on a DBNull throws InvalidCastException while
                            // Convert.ToString turns DBNull into "". A null in StudentId, classId,
                            // SectionId, RollNo or any count column therefore fails the whole call
                            // and discards the rows mapped so far.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                ClassId = Convert.ToInt32(row["classId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                usedApp = Convert.ToString(row["UsedApp"]),
                                UsedSMS = Convert.ToString(row["UsedSMS"]),
                                PTCSMS = Convert.ToString(row["PTCSMS"]),
                                RollNo = Convert.ToInt32(row["RollNo"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                SentSMS = Convert.ToString(row["SentSMS"]),
                                SMSResponse = Convert.ToString(row["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(row["SentNotification"]),
                                NotificationResponse = Convert.ToString(row["NotificationResponse"]),
                                Message = Convert.ToString(row["Message"]),
                                Absent = Convert.ToInt32(row["Absent"]),
                                Persent = Convert.ToInt32(row["Persent"]),
                                Leave = Convert.ToInt32(row["Leave"]),
                                Holiday = Convert.ToInt32(row["Holiday"]),
                                LeaveResion = Convert.ToString(row["LeaveResion"]),
                                status = Convert.ToString(row["status"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                GameLeave = Convert.ToInt32(row["GameLeave"]),
                                SummerVacation = Convert.ToInt32(row["SummerVacation"]),
                                Pending = Convert.ToInt32(row["Pending"])
                            });
                        }
                        // The records are returned wrapped in a one-element list holding a single
                        // AttendanceBo whose only set member is StudentAttendanceList.
                        var dataObj = new List<AttendanceBo>();
                        dataObj.Add(new AttendanceBo
                        {

                            StudentAttendanceList = objStudentAttendanceRecord
                        });
                        {
                            // Only this non-empty path passes through the procedure's @Rcode and
                            // @Rmessage and sets RecordCount to the number of returned rows.
                            response.responseCode = responseCode;
                            response.responseMessage = responseMessage;
                            response.RecordCount = ds.Tables[0].Rows.Count;
                            response.responseObject = dataObj;
                        }

                    }
                    else
                    {
                        // Record-less result: RecordCount is set to 0 explicitly and
                        // responseObject stays unset.
                        response.responseMessage = "Student record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure above ends here. It reports the exception text with code "0" and
                // leaves RecordCount and responseObject at their defaults.
                StackTrace trace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }

            // Runs after the database step whatever its outcome. Messages can therefore go out
            // even when the save failed, and nothing in this block changes the response.
            try
            {
                // Any action other than "get" or "date" reaches the messaging step, including
                // "save" and unrecognised values.
                if (objectAttendanceBo.Action != "get" && objectAttendanceBo.Action != "date")
                {


                    // SchoolCode is lowercased before comparison, so either code matches in any
                    // letter case. A null SchoolCode throws here, and the empty outer catch ends
                    // the block silently.
                    if (objectAttendanceBo.SchoolCode.ToLower() == "sisr" || objectAttendanceBo.SchoolCode.ToLower() == "demo")
                    {

                        // One client serves all posts in the loop and is disposed when the loop
                        // ends.
                        using (HttpClient client = new HttpClient())
                        {
                            // The host comes from the "WhatsAppApiHost" setting. It falls back to
                            // a built-in default when that key is missing or not a string, and
                            // "/WAApi/send" is appended either way.
                            string url = (((Hashtable)HttpContext.Current.Application["Setting"])["WhatsAppApiHost"] as string ?? "https://wabaapi.com") + "/WAApi/send";

                            // Iterates the students the caller submitted, not the rows the
                            // procedure returned.
                            foreach (StudentAttendanceRecord item in objectAttendanceBo.StudentAttendanceList)
                            {
                                // The display date is rebuilt for every student, although it
                                // depends only on FromDate and is the same for each one.
                                string date = "";
                                // With no FromDate, today's date is used. "MMMM" with no culture
                                // argument takes the month name from the current thread culture. A
                                // FromDate that fails ParseExact throws a FormatException, which
                                // is not caught per request, so it stops all remaining sends.
                                if (objectAttendanceBo.FromDate == "" || objectAttendanceBo.FromDate == null)
                                {
                                    DateTime now = DateTime.Now;
                                    date = now.ToString("MMMM dd, yyyy");
                                }
                                else
                                {
                                    date = DateTime.ParseExact(objectAttendanceBo.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("MMMM dd, yyyy");
                                }

                                // Only a student whose Absent value is exactly 1 gets a message;
                                // other values are skipped.
                                if (item.Absent == 1)
                                {
                                    // The client id and password are read from the "Setting"
                                    // hashtable, and a missing key serialises as null. The
                                    // recipient is the literal prefix joined to MobileNo1;
                                    // MobileNo2 is not used. The body embeds the student's name
                                    // and the date computed above.
                                    var content = new StringContent(JsonConvert.SerializeObject(new
                                    {
                                        clientid = ((Hashtable)HttpContext.Current.Application["Setting"])["WhatsAppClientId"] as string,
                                        clientpassword = ((Hashtable)HttpContext.Current.Application["Setting"])["WhatsAppClientPassword"] as string,
                                        clientinstancenumber = "910000000000",
                                        responseFormat = "json",
                                        to = "91" + item.MobileNo1,
                                        msgDelivIndicator = "quick",
                                        msgContentType = "media",
                                        msgContent = "image",
                                        msgBody = "Dear Parents\nYour Ward *" + item.StudentName + "* is *Absent* today i.e. on *" + date + "* in school.\nPrincipal\nSample Public School\nSample City",
                                        mediaUrl = "https://media.example/Content/SuperAdminImg/Absent.jpeg",
                                        templateid = "attnew"
                                    }), Encoding.UTF8, "application/json");

                                    // Make the POST request asynchronously
                                    try
                                    {
                                        // Each post is awaited before the next student is
                                        // processed, so the sends run one at a time in list order.
                                        HttpResponseMessage response2 = await client.PostAsync(url, content);

                                        // Ensure a success status code (e.g., 200-299)
                                        response2.EnsureSuccessStatusCode();

                                        // Read the content of the response
                                        string responseBody = await response2.Content.ReadAsStringAsync();
                                    }
                                    catch (HttpRequestException ex)
                                    {
                                        // Both network failures and non-success statuses (through
                                        // EnsureSuccessStatusCode) arrive as HttpRequestException.
                                        // They are written to the console and the loop moves on to
                                        // the next student.
                                        Console.WriteLine("Request error: " + ex.Message);
                                    }
                                }
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {

            }
            // The caller sees only the database outcome; the messaging step never alters the
            // response.
            return response;
        }
        public async Task<ResponseAttendance> SaveUpdateAttendanceNew(AttendanceBo objAttendanceBo)

        {
            // Filled in the same way as in SaveUpdateAttendance: by the procedure on rows, by
            // fixed text on no rows, and by the exception on failure.
            var response = new ResponseAttendance();
            try
            {
                // One row per section with a running RowNo from 1, bound as @SectionList.
                DataTable SectionTable = new DataTable();
                SectionTable.Columns.Add("RowNo");
                SectionTable.Columns.Add("SectionId");


                // Filled positionally by Rows.Add below; keep the column order and the argument
                // order in step.
                DataTable StudentTable = new DataTable();
                StudentTable.Columns.Add("studentId");
                StudentTable.Columns.Add("StudentName");
                StudentTable.Columns.Add("FatherName");
                StudentTable.Columns.Add("RoleNo");
                StudentTable.Columns.Add("EnrollmentNo");
                StudentTable.Columns.Add("ClassName");
                StudentTable.Columns.Add("classId");
                StudentTable.Columns.Add("sectionName");
                StudentTable.Columns.Add("sectionId");
                StudentTable.Columns.Add("MobileNo1");
                StudentTable.Columns.Add("MobileNo2");
                StudentTable.Columns.Add("usedApp");
                StudentTable.Columns.Add("UsedSMS");
                StudentTable.Columns.Add("PTCSMS");
                StudentTable.Columns.Add("persent");
                StudentTable.Columns.Add("absent");
                StudentTable.Columns.Add("holiday");
                StudentTable.Columns.Add("leave");
                StudentTable.Columns.Add("leaveResion");
                StudentTable.Columns.Add("Message");
                StudentTable.Columns.Add("SentMessageTemplate");
                StudentTable.Columns.Add("title");
                StudentTable.Columns.Add("smsResponse");
                StudentTable.Columns.Add("sentSMS");
                StudentTable.Columns.Add("sentNotification");
                StudentTable.Columns.Add("NotificationResponse");
                StudentTable.Columns.Add("GameLeave");
                StudentTable.Columns.Add("SummerVacation");
                StudentTable.Columns.Add("Pending");
                // The extra last column; it takes objDtl.LateCommer, the final argument of
                // Rows.Add.
                StudentTable.Columns.Add("LateCommer");
                // Numbers sections 1, 2, 3 and so on in list order.
                int rowNo = 1;
                foreach (SectionMaster obj in objAttendanceBo.SectionList)
                {
                    SectionTable.Rows.Add(rowNo, obj.SectionId);
                    rowNo++;
                }
                foreach (StudentAttendanceRecord objDtl in objAttendanceBo.StudentAttendanceList)
                {
                    // The two "" values fill smsResponse and NotificationResponse, and LateCommer
                    // comes last to match the column added last.
                    StudentTable.Rows.Add(objDtl.StudentId,
                        objDtl.StudentName,
                        objDtl.FatherName,
                        objDtl.RollNo,
                        objDtl.EnrollmentNo,
                        objDtl.ClassName,
                        objDtl.ClassId,
                        objDtl.SectionName,
                        objDtl.SectionId,
                        objDtl.MobileNo1,
                        objDtl.MobileNo2,
                        objDtl.usedApp,
                        objDtl.UsedSMS,
                        objDtl.PTCSMS,
                        objDtl.Persent,
                        objDtl.Absent,
                        objDtl.Holiday,
                        objDtl.Leave,
                        objDtl.LeaveResion,
                        objDtl.Message,
                        objDtl.SentMessageTemplate,
                        objDtl.Title,
                        "",
                        objDtl.SentSMS,
                        objDtl.SentNotification,
                        "",
                        objDtl.GameLeave,
                        objDtl.SummerVacation,
                        objDtl.Pending,
                        objDtl.LateCommer);
                }
                // Receives the procedure's result; only its first table is read.
                var ds = new DataSet();

                DataTable SectionTable2 = new DataTable();


                Hashtable hst = new Hashtable();
                // Connection string taken from the application "Setting" hashtable.
                CommandExecutor objDB = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                var dsS = new DataSet();
                string[] TablesNames = { "Student Master" };
                SpParameters obSp = new SpParameters(RdbmsType.SqlServer);
                // Sent for every action; an unrecognised action gets no other inputs beyond the
                // outputs.
                obSp.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);

                if (objAttendanceBo.Action == "save")
                {
                    SectionTable2 = new DataTable();
                    // Uses returndbExecutableColumnOnlyNew, which derives the history table from
                    // the 30-column StudentTable.
                    SectionTable2 = returndbExecutableColumnOnlyNew(StudentTable);
                    obSp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                    // A save passes no single section; the sections come only through
                    // @SectionList.
                    obSp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    obSp.AddSQL("@SectionList", SqlDbType.Structured, SectionTable, ParameterDirection.Input);
                    obSp.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    obSp.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    obSp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // Unlike SaveUpdateAttendance, the school code is passed to the procedure in
                    // every branch.
                    obSp.Add("@SchoolCode", DbType.String, objAttendanceBo.SchoolCode, ParameterDirection.Input);
                    obSp.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, SectionTable2, ParameterDirection.Input);
                }
                else if (objAttendanceBo.Action == "get")
                {
                    // Empty history table with a column layout only. SqlClient matches
                    // table-valued parameter columns by position, so LateCommer must stay last
                    // here.
                    SectionTable2.Columns.Add("studentId");
                    SectionTable2.Columns.Add("persent");
                    SectionTable2.Columns.Add("absent");
                    SectionTable2.Columns.Add("holiday");
                    SectionTable2.Columns.Add("leave");
                    SectionTable2.Columns.Add("leaveResion");
                    SectionTable2.Columns.Add("Message");
                    SectionTable2.Columns.Add("SentMessageTemplate");
                    SectionTable2.Columns.Add("title");
                    SectionTable2.Columns.Add("smsResponse");
                    SectionTable2.Columns.Add("sentSMS");
                    SectionTable2.Columns.Add("sentNotification");
                    SectionTable2.Columns.Add("NotificationResponse");
                    SectionTable2.Columns.Add("MobileNo");
                    SectionTable2.Columns.Add("GameLeave");
                    SectionTable2.Columns.Add("SummerVacation");
                    SectionTable2.Columns.Add("Pending");
                    SectionTable2.Columns.Add("LateCommer");
                    obSp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                    // "get" and "date" narrow to the request's SectionId in addition to
                    // @SectionList.
                    obSp.Add("@SectionId", DbType.Int32, objAttendanceBo.SectionId, ParameterDirection.Input);
                    obSp.AddSQL("@SectionList", SqlDbType.Structured, SectionTable, ParameterDirection.Input);
                    obSp.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    obSp.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    obSp.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@SchoolCode", DbType.String, objAttendanceBo.SchoolCode, ParameterDirection.Input);
                    obSp.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, SectionTable2, ParameterDirection.Input);

                }
                else if (objAttendanceBo.Action == "date")
                {
                    // Same empty layout as the "get" branch, including LateCommer.
                    SectionTable2.Columns.Add("studentId");
                    SectionTable2.Columns.Add("persent");
                    SectionTable2.Columns.Add("absent");
                    SectionTable2.Columns.Add("holiday");
                    SectionTable2.Columns.Add("leave");
                    SectionTable2.Columns.Add("leaveResion");
                    SectionTable2.Columns.Add("Message");
                    SectionTable2.Columns.Add("SentMessageTemplate");
                    SectionTable2.Columns.Add("title");
                    SectionTable2.Columns.Add("smsResponse");
                    SectionTable2.Columns.Add("sentSMS");
                    SectionTable2.Columns.Add("sentNotification");
                    SectionTable2.Columns.Add("NotificationResponse");
                    SectionTable2.Columns.Add("MobileNo");
                    SectionTable2.Columns.Add("GameLeave");
                    SectionTable2.Columns.Add("SummerVacation");
                    SectionTable2.Columns.Add("Pending");
                    SectionTable2.Columns.Add("LateCommer");
                    // Null or malformed dates throw here, before the procedure runs, and end in
                    // the catch with code "0".
                    DateTime fromDate = DateTime.ParseExact(objAttendanceBo.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objAttendanceBo.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // Sent as "yyyy-MM-dd" text so the procedure receives year-month-day.
                    obSp.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    obSp.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    obSp.Add("@ClassId", DbType.Int32, objAttendanceBo.ClassId, ParameterDirection.Input);
                    obSp.Add("@SectionId", DbType.Int32, objAttendanceBo.SectionId, ParameterDirection.Input);
                    obSp.AddSQL("@SectionList", SqlDbType.Structured, SectionTable, ParameterDirection.Input);
                    obSp.Add("@branchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                    obSp.Add("@UserId", DbType.Int32, objAttendanceBo.CreatedBy, ParameterDirection.Input);
                    obSp.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    obSp.Add("@SchoolCode", DbType.String, objAttendanceBo.SchoolCode, ParameterDirection.Input);
                    obSp.AddSQL("@tpMarkAttendanceHistory", SqlDbType.Structured, SectionTable2, ParameterDirection.Input);

                }
                // Read back through obSp after execution.
                obSp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                obSp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Synchronous call to the second procedure; its result goes into ds.
                objDB.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddStudentAttendance2", ds, TablesNames, obSp);

                // A null output value becomes an empty string.
                var responseCode = Convert.ToString(obSp.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(obSp.GetOutputParamValue("@Rmessage"));
                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (ds != null)
                {
                    // Zero rows replace the procedure's code and message with code "0" and a fixed
                    // message.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // As in SaveUpdateAttendance, a DBNull in any Convert.ToInt32 column
                            // throws and fails the whole call. SentBy is read here in addition,
                            // while the LateCommer value sent in is not mapped back.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord
                            {
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                ClassName = Convert.ToString(row["ClassName"]),
                                ClassId = Convert.ToInt32(row["classId"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                usedApp = Convert.ToString(row["UsedApp"]),
                                UsedSMS = Convert.ToString(row["UsedSMS"]),
                                PTCSMS = Convert.ToString(row["PTCSMS"]),
                                RollNo = Convert.ToInt32(row["RollNo"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                SentSMS = Convert.ToString(row["SentSMS"]),
                                SMSResponse = Convert.ToString(row["SMSResponse"]),
                                SentMessageTemplate = Convert.ToString(row["SentMessageTemplate"]),
                                SentNotification = Convert.ToString(row["SentNotification"]),
                                NotificationResponse = Convert.ToString(row["NotificationResponse"]),
                                Message = Convert.ToString(row["Message"]),
                                Absent = Convert.ToInt32(row["Absent"]),
                                Persent = Convert.ToInt32(row["Persent"]),
                                Leave = Convert.ToInt32(row["Leave"]),
                                Holiday = Convert.ToInt32(row["Holiday"]),
                                LeaveResion = Convert.ToString(row["LeaveResion"]),
                                status = Convert.ToString(row["status"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                GameLeave = Convert.ToInt32(row["GameLeave"]),
                                SummerVacation = Convert.ToInt32(row["SummerVacation"]),
                                Pending = Convert.ToInt32(row["Pending"]),
                                SentBy = Convert.ToString(row["SentBy"])
                            });
                        }
                        // Records are returned inside a single AttendanceBo in a one-element list.
                        var dataObj = new List<AttendanceBo>();
                        dataObj.Add(new AttendanceBo
                        {

                            StudentAttendanceList = objStudentAttendanceRecord
                        });
                        {
                            // Procedure code and message pass through only when rows came back.
                            response.responseCode = responseCode;
                            response.responseMessage = responseMessage;
                            response.RecordCount = ds.Tables[0].Rows.Count;
                            response.responseObject = dataObj;
                        }

                    }
                    else
                    {
                        // No rows: RecordCount is set to 0 and responseObject is left unset.
                        response.responseMessage = "Student record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the exception text with code "0" and leaves the other response fields at
                // their defaults.
                StackTrace trace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }


            // Runs regardless of the database outcome and never changes the response.
            try
            {
            // Every action except "get" and "date" goes on to messaging.
            if (objAttendanceBo.Action != "get" && objAttendanceBo.Action != "date")
            {


                // Case-insensitive match on two school codes. A null SchoolCode throws and is
                // swallowed by the empty catch at the end.
                if (objAttendanceBo.SchoolCode.ToLower() == "sisr" || objAttendanceBo.SchoolCode.ToLower() == "demo")
                {

                    // One client for every post in the loop.
                    using (HttpClient client = new HttpClient())
                    {
                        // Configured host, or a built-in default when the setting is missing or
                        // not a string, with "/WAApi/send" appended.
                        string url = (((Hashtable)HttpContext.Current.Application["Setting"])["WhatsAppApiHost"] as string ?? "https://wabaapi.com") + "/WAApi/send";

                        // Walks the submitted students, not the procedure's result rows.
                        foreach (StudentAttendanceRecord item in objAttendanceBo.StudentAttendanceList)
                        {
                            // Same date for every student: today under the current culture when
                            // FromDate is empty, otherwise FromDate parsed as day-month-year. A
                            // parse failure here escapes the per-request catch and stops all
                            // remaining sends.
                            string date = "";
                            if (objAttendanceBo.FromDate == "" || objAttendanceBo.FromDate == null)
                            {
                                DateTime now = DateTime.Now;
                                date = now.ToString("MMMM dd, yyyy");
                            }
                            else
                            {
                                date = DateTime.ParseExact(objAttendanceBo.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("MMMM dd, yyyy");
                            }

                            // Only Absent equal to 1 triggers a message.
                            if (item.Absent == 1)
                            {
                                // Credentials come from the settings hashtable, and the recipient
                                // is the fixed prefix plus MobileNo1.
                                var content = new StringContent(JsonConvert.SerializeObject(new
                                {
                                    clientid = ((Hashtable)HttpContext.Current.Application["Setting"])["WhatsAppClientId"] as string,
                                    clientpassword = ((Hashtable)HttpContext.Current.Application["Setting"])["WhatsAppClientPassword"] as string,
                                    clientinstancenumber = "910000000000",
                                    responseFormat = "json",
                                    to = "91" + item.MobileNo1,
                                    msgDelivIndicator = "quick",
                                    msgContentType = "media",
                                    msgContent = "image",
                                    msgBody = "Dear Parents\nYour Ward *" + item.StudentName + "* is *Absent* today i.e. on *" + date + "* in school.\nPrincipal\nSample Public School\nSample City",
                                    mediaUrl = "https://media.example/Content/SuperAdminImg/Absent.jpeg",
                                    templateid = "attnew"
                                }), Encoding.UTF8, "application/json");

                                // Make the POST request asynchronously
                                try
                                {
                                    // Awaited in sequence, one student at a time.
                                    HttpResponseMessage response2 = await client.PostAsync(url, content);

                                    // Ensure a success status code (e.g., 200-299)
                                    response2.EnsureSuccessStatusCode();

                                    // Read the content of the response
                                    string responseBody = await response2.Content.ReadAsStringAsync();
                                }
                                catch (HttpRequestException ex)
                                {
                                    // Network errors and non-success statuses are logged to the
                                    // console, and the loop continues.
                                    Console.WriteLine("Request error: " + ex.Message);
                                }
                            }
                        }
                    }

                }

            }
            }
            catch (Exception ex)
            {

            }
            // Carries only the database result; messaging failures are not reflected.
            return response;
        }
    }
}
