/*
 * Sends fee SMS and notification messages through CommonSMSFunction, logs the results, and reads
 * back SMS and notification history for students and staff. The two send methods build a DataTable
 * from AttendanceBo.StudentAttendanceList, pass it to a sender, reshape the sender's first result
 * table into a fixed column order, and pass it as a table-valued parameter to a logging procedure.
 * The report methods call a stored procedure with branch, student or staff filters and map the
 * first result table into StudentAttendanceRecord or StaffNotificationRecord lists wrapped in one
 * AttendanceBo. Every public method reads the connection string from the "Setting" Hashtable in
 * HttpContext.Current.Application, so it can run only inside a web request. Any exception is
 * caught and returned as responseCode "0" with the exception text, so callers must check the code
 * rather than expect an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Net.Http;
using System.Web;
using System.Net.Http.Headers;
using dal;
using System.Configuration;
using System.Globalization;
using BusinessLayer.RALVINEX.BO;

namespace BusinessLayer.RALVINEX.API
{
    public partial class Attendance
    {
        /// <summary>
        /// Passes the student table to CommonSMSFunction.SendSMSAndNotification with the fixed
        /// values "Fee Details" and "Fee_Details", and returns the DataSet it produces. Any
        /// exception from the sender is swallowed and null is returned instead, so the caller sees
        /// no exception at this point.
        /// </summary>
        private DataSet sendSMSandNotificationFee(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable notContact = studentRecord.Clone();
            try
            {
                CommonSMSFunction objSMS = new CommonSMSFunction();
                ds = objSMS.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Fee Details", "Fee_Details");
            }
            catch (Exception)
            {
                // A null result makes the caller's ds.Tables[0] throw a NullReferenceException,
                // which SendFeePaidSms catches and reports as responseCode "0".
                ds = null;
            }
            return ds;
        }

        /// <summary>
        /// Copies nine named columns from each row of the input table into a new table whose
        /// columns are all strings. Column order here is the order a consumer receives, and a
        /// missing source column throws an ArgumentException.
        /// </summary>
        public DataTable returndbExecutableColumnOnlyPaidFee(DataTable AttendanceRecordDt)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("BranchId");
            dt.Columns.Add("studentId");
            dt.Columns.Add("Message");
            dt.Columns.Add("SentMessageTemplate");
            dt.Columns.Add("title");
            dt.Columns.Add("smsResponse");
            dt.Columns.Add("sentSMS");
            dt.Columns.Add("MobileNo1");
            dt.Columns.Add("Amount");

            foreach (DataRow row in AttendanceRecordDt.Rows)
            {
                // ToString turns DBNull cells into empty strings, so the copy never holds nulls.
                dt.Rows.Add(row["BranchId"].ToString(), row["studentId"].ToString(), row["Message"].ToString(), row["SentMessageTemplate"].ToString(), row["title"].ToString(), row["smsResponse"].ToString(), row["sentSMS"].ToString(), row["MobileNo1"].ToString(), row["Amount"].ToString());
            }
            return dt;
        }

        public ResponseAttendance SendFeePaidSms(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance r = new ResponseAttendance();
            try
            {
                // Holds the input for the sender, with one row per StudentAttendanceRecord and
                // values given in the same order as these twelve columns.
                DataTable studentRecord = new DataTable();
                studentRecord.Columns.Add("BranchId");
                studentRecord.Columns.Add("studentId");
                studentRecord.Columns.Add("MobileNo1");
                studentRecord.Columns.Add("Message");
                studentRecord.Columns.Add("SentMessageTemplate");
                studentRecord.Columns.Add("title");
                studentRecord.Columns.Add("smsResponse");
                studentRecord.Columns.Add("sentSMS");
                studentRecord.Columns.Add("NotificationResponse");
                studentRecord.Columns.Add("PTCSMS");
                studentRecord.Columns.Add("Amount");
                studentRecord.Columns.Add("sentNotification");

                foreach (StudentAttendanceRecord row in objAttendanceBo.StudentAttendanceList)
                {
                    // Values are placed by position, so this argument list must stay aligned with
                    // the column order above. PTCSMS is set to "y" for every row no matter what
                    // the record holds.
                    studentRecord.Rows.Add(row.BranchId, row.StudentId, row.MobileNo1, row.Message, row.SentMessageTemplate, row.Title, row.SMSResponse, row.SentSMS, row.NotificationResponse, "y", row.Amount, row.SentNotification);
                }

                DataSet ds = new DataSet();
                DataTable tfbsr = new DataTable();

                // Creating hash table for conncetion string.
                Hashtable hashSettingData = (Hashtable)HttpContext.Current.Application["Setting"];
                // HttpContext.Current is null outside a request, and the Hashtable must contain a
                // "ConnectionString" entry; either failure ends in the catch block.
                CommandExecutor executor = new CommandExecutor((string)hashSettingData["ConnectionString"], true);

                DataSet objDataSet = new DataSet();
                string[] strParamAlias = { "Student Master" };

                // Specify which database to use.
                SpParameters pr = new SpParameters(RdbmsType.SqlServer);

                // The sender must return a DataSet whose first table has the columns that
                // returndbExecutableColumnOnlyFeeNotification reads, including MobileNo1,
                // NotificationResponse and sentNotification.
                ds = sendSMSandNotificationFee(studentRecord, objAttendanceBo.ComposeSMSOption, objAttendanceBo.PageName, objAttendanceBo.SentType, objAttendanceBo.BranchId);
                // The paid-fee path uses the notification reshaping as well, so both send methods
                // pass the procedure the same eleven-column table.
                tfbsr = returndbExecutableColumnOnlyFeeNotification(ds.Tables[0]);

                // Structured parameters in SqlClient match the DataTable's columns to the table
                // type by position, so changing the column order in
                // returndbExecutableColumnOnlyFeeNotification changes what the procedure receives.
                pr.AddSQL("@tfbsr", SqlDbType.Structured, tfbsr, ParameterDirection.Input);

                // Both output parameters must be registered before execution so
                // GetOutputParamValue can read them afterwards.
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                executor.ExecuteDBQuery(CommandType.StoredProcedure, "[examptc].[FeePaidSMSReportProc]", pr);

                // @Rcode is declared as Int16 and converted to a string for the response, so a
                // procedure code of 1 becomes "1".
                string responseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                r.responseCode = responseCode;
                r.responseMessage = respMessage;
                r.responseObject = null;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // "0" is also the code used for failure by every other method here, so a procedure
                // that returns 0 in @Rcode cannot be told apart from an exception by the code
                // alone.
                r.responseCode = "0";
                r.responseMessage = ex.Message;
            }
            return r;
        }

        /// <summary>
        /// Builds the same kind of student table as SendFeePaidSms, but with a different column
        /// order, sends it through sendSMSandNotification and logs the result through the same
        /// FeePaidSMSReportProc.
        /// </summary>
        public ResponseAttendance SendFeeNotification(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance r = new ResponseAttendance();
            try
            {
                DataTable dt = new DataTable();
                // The column order differs from SendFeePaidSms, and the values in the Rows.Add
                // call below follow this order by position.
                DataTable studentRecord = new DataTable();
                studentRecord.Columns.Add("BranchId");
                studentRecord.Columns.Add("studentId");
                studentRecord.Columns.Add("MobileNo1");
                studentRecord.Columns.Add("PTCSMS");
                studentRecord.Columns.Add("Message");
                studentRecord.Columns.Add("SentMessageTemplate");
                studentRecord.Columns.Add("title");
                studentRecord.Columns.Add("sentSMS");
                studentRecord.Columns.Add("Amount");
                studentRecord.Columns.Add("sentNotification");
                studentRecord.Columns.Add("NotificationResponse");
                studentRecord.Columns.Add("smsResponse");


                foreach (StudentAttendanceRecord row in objAttendanceBo.StudentAttendanceList)
                {
                    // PTCSMS is forced to "y" for every row, just as in the paid-fee path. The
                    // eleven values fill the first eleven columns by position, from BranchId
                    // through NotificationResponse.
                    studentRecord.Rows.Add(row.BranchId, row.StudentId, row.MobileNo1, "y", row.Message, row.SentMessageTemplate, row.Title, row.SentSMS, row.Amount, row.SentNotification, row.NotificationResponse);
                }

                DataSet ds = new DataSet();
                DataTable tfbsr = new DataTable();

                // Creating hash table for conncetion string.
                Hashtable hashSettingData = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)hashSettingData["ConnectionString"], true);

                DataSet objDataSet = new DataSet();
                string[] strParamAlias = { "Student Master" };

                // Specify which database to use.
                SpParameters pr = new SpParameters(RdbmsType.SqlServer);

                // Uses sendSMSandNotification instead of sendSMSandNotificationFee; whatever it
                // returns must have a first table with the columns read during reshaping.
                ds = sendSMSandNotification(studentRecord, objAttendanceBo.ComposeSMSOption, objAttendanceBo.PageName, objAttendanceBo.SentType, objAttendanceBo.BranchId);


                // Reshaping the result before logging means both send methods give the procedure
                // the same column layout, whatever order their input tables used.
                tfbsr = returndbExecutableColumnOnlyFeeNotification(ds.Tables[0]);
                pr.AddSQL("@tfbsr", SqlDbType.Structured, tfbsr, ParameterDirection.Input);

                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The logging procedure is the same one SendFeePaidSms calls, so both send flows
                // write to the same place.
                executor.ExecuteDBQuery(CommandType.StoredProcedure, "[examptc].[FeePaidSMSReportProc]", pr);

                string responseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                r.responseCode = responseCode;
                r.responseMessage = respMessage;
                r.responseObject = null;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                r.responseCode = "0";
                r.responseMessage = ex.Message;
            }
            return r;
        }


        public DataTable returndbExecutableColumnOnlyFeeNotification(DataTable AttendanceRecordDt)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("BranchId");
            dt.Columns.Add("studentId");
            dt.Columns.Add("Message");
            dt.Columns.Add("SentMessageTemplate");
            dt.Columns.Add("title");
            dt.Columns.Add("smsResponse");
            dt.Columns.Add("sentSMS");
            dt.Columns.Add("NotificationResponse");
            // The output column is named MobileNo, but its value comes from the source column
            // MobileNo1.
            dt.Columns.Add("MobileNo");
            dt.Columns.Add("Amount");
            dt.Columns.Add("sentNotification");

            foreach (DataRow row in AttendanceRecordDt.Rows)
            {
                // smsResponse is passed without ToString, so a DBNull there stays null in the
                // string column, while every other field turns DBNull into an empty string.
                dt.Rows.Add(row["BranchId"].ToString(), row["studentId"].ToString(), row["Message"].ToString(), row["SentMessageTemplate"].ToString(), row["title"].ToString(), row["smsResponse"], row["sentSMS"].ToString(), row["NotificationResponse"].ToString(), row["MobileNo1"].ToString(), row["Amount"].ToString(), row["sentNotification"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// Get recperts for sms notification
        /// </summary>
        /// <param name="objAttendanceBo"></param>
        /// <returns></returns>
        public ResponseAttendance GetFeeSmsReport(AttendanceBo objAttendanceBo)
        {
            // Reads the fee SMS history through FeeBalanceSMSReportProc, filtered by Action,
            // BranchId and StudentId, and maps each row into a StudentAttendanceRecord.
            ResponseAttendance r = new ResponseAttendance();
            try
            {
                // Creating hash table for conncetion string.
                Hashtable hashSettingData = (Hashtable)HttpContext.Current.Application["Setting"];
                // Connection setup is the same as in the send methods and needs a live
                // HttpContext.
                CommandExecutor executor = new CommandExecutor((string)hashSettingData["ConnectionString"], true);

                DataSet objDataSet = new DataSet();
                string[] strParamAlias = { "Student Master" };

                // Specify which database to use.
                SpParameters pr = new SpParameters(RdbmsType.SqlServer);

                // The parameter types decide how values are sent: Action as a string and both ids
                // as Int32.
                pr.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);
                pr.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                pr.Add("@StudentId", DbType.Int32, objAttendanceBo.StudentId, ParameterDirection.Input);
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet fills objDataSet and takes the alias array; if no table comes
                // back, Tables[0] below throws and the catch block returns code "0".
                executor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[FeeBalanceSMSReportProc]", objDataSet, strParamAlias, pr);

                string responseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                // objDataSet is created above and never reassigned, so this check always passes;
                // the empty-result case is handled by the row count test.
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull StudentId, BranchId or Amount,
                            // and one such row fails the whole report. If Amount is a decimal
                            // column, it is rounded to the nearest integer with ties to even, so
                            // 1500.5 becomes 1500 and 1501.5 becomes 1502. Convert.ToString turns
                            // DBNull text fields into empty strings. The creation time is read
                            // from the CreateOn column.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo"]),
                                Message = Convert.ToString(dr["Message"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                Title = Convert.ToString(dr["Title"]),
                                Amount = Convert.ToInt32(dr["Amount"]),
                                CreatedOn = Convert.ToString(dr["CreateOn"]),

                            });
                        }
                        // The procedure's own message is passed through whether or not rows were
                        // found.
                        r.responseMessage = respMessage;

                        var entities = new List<AttendanceBo>();
                        entities.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });
                        // Records are returned as a single AttendanceBo whose
                        // StudentAttendanceList holds every row, and RecordCount equals the number
                        // of rows in the first table.
                        r.responseCode = responseCode;
                        r.RecordCount = objDataSet.Tables[0].Rows.Count;
                        r.responseObject = entities;
                    }
                    else
                    {
                        // When no rows come back, responseCode is left unset and responseObject is
                        // not assigned; only the message and a zero count are filled in.
                        r.responseMessage = respMessage;
                        r.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure responseObject is not set and RecordCount keeps whatever value
                // the new ResponseAttendance started with.
                StackTrace st = new StackTrace();
                r.responseCode = "0";
                r.responseMessage = ex.Message;
            }
            return r;
        }


         /// <summary>
         /// Reads transport notification history from GetAllTransportNotifications with the same
         /// Action, BranchId and StudentId filters, and returns it in the same wrapped shape as the
         /// fee SMS report.
         /// </summary>
         public ResponseAttendance GetAllTransportNotificationReport(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance r = new ResponseAttendance();
            try
            {
                // Creating hash table for conncetion string.
                Hashtable hashSettingData = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)hashSettingData["ConnectionString"], true);

                DataSet objDataSet = new DataSet();
                string[] strParamAlias = { "Student Master" };

                // Specify which database to use.
                SpParameters pr = new SpParameters(RdbmsType.SqlServer);

                // The parameter set is identical to GetFeeSmsReport; only the procedure name and
                // the mapped columns differ.
                pr.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);
                pr.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                pr.Add("@StudentId", DbType.Int32, objAttendanceBo.StudentId, ParameterDirection.Input);
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The first result table must contain StudentId, BranchId, SentNotification,
                // Message, NotificationResponse, Title and CreatedOn.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "[transport].[GetAllTransportNotifications]", objDataSet, strParamAlias, pr);

                string responseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // Unlike the fee report, this maps SentNotification and
                            // NotificationResponse and leaves MobileNo1 and Amount unset. The
                            // timestamp here comes from a column spelled CreatedOn.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                Message = Convert.ToString(dr["Message"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                Title = Convert.ToString(dr["Title"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),

                            });
                        }
                        r.responseMessage = respMessage;

                        var entities = new List<AttendanceBo>();
                        entities.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });
                        r.responseCode = responseCode;
                        r.RecordCount = objDataSet.Tables[0].Rows.Count;
                        r.responseObject = entities;
                    }
                    else
                    {
                        // With no rows, responseCode is not assigned, just as in GetFeeSmsReport.
                        r.responseMessage = respMessage;
                        r.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                r.responseCode = "0";
                r.responseMessage = ex.Message;
            }
            return r;
        }
        /// <summary>
        /// Reads general student notification history from dbo.GetAllNotifications using Action,
        /// BranchId and StudentId.
        /// </summary>
        public ResponseAttendance GetAllNotificationReport(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance r = new ResponseAttendance();
            try
            {
                // Creating hash table for conncetion string.
                Hashtable hashSettingData = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)hashSettingData["ConnectionString"], true);

                DataSet objDataSet = new DataSet();
                string[] strParamAlias = { "Student Master" };

                // Specify which database to use.
                SpParameters pr = new SpParameters(RdbmsType.SqlServer);

                pr.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);
                pr.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                pr.Add("@StudentId", DbType.Int32, objAttendanceBo.StudentId, ParameterDirection.Input);
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The first result table must supply StudentId, MobileNo, Message,
                // SentMessageTemplate, Title and CreateOn.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAllNotifications]", objDataSet, strParamAlias, pr);

                string responseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<StudentAttendanceRecord> objStudentAttendanceRecord = new List<StudentAttendanceRecord>();
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // BranchId is not mapped from the result here, so each record keeps
                            // the default value of its BranchId property. StudentId is the only
                            // field converted to an integer, so a DBNull there is the only null
                            // that fails the call.
                            objStudentAttendanceRecord.Add(new StudentAttendanceRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo"]),
                                Message = Convert.ToString(dr["Message"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                Title = Convert.ToString(dr["Title"]),
                                CreatedOn = Convert.ToString(dr["CreateOn"]),

                            });
                        }
                        r.responseMessage = respMessage;

                        var entities = new List<AttendanceBo>();
                        entities.Add(new AttendanceBo { StudentAttendanceList = objStudentAttendanceRecord });
                        r.responseCode = responseCode;
                        r.RecordCount = objDataSet.Tables[0].Rows.Count;
                        r.responseObject = entities;
                    }
                    else
                    {
                        // An empty result sets only the message and a zero count, just as in the
                        // other student reports.
                        r.responseMessage = respMessage;
                        r.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                r.responseCode = "0";
                r.responseMessage = ex.Message;
            }
            return r;
        }
        /// <summary>
        /// Reads staff notification history for the greeting app from
        /// GetAllNotificationsForGreetingApp and returns it as StaffNotificationRecord items
        /// instead of student records.
        /// </summary>
        public ResponseAttendance GetAllNotificationReportForGreetingApp(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance r = new ResponseAttendance();
            try
            {
                // Creating hash table for conncetion string.
                Hashtable hashSettingData = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)hashSettingData["ConnectionString"], true);

                DataSet objDataSet = new DataSet();
                // The alias array holds "Staff Master" instead of the "Student Master" used by the
                // student reports.
                string[] strParamAlias = { "Staff Master" };

                // Specify which database to use.
                SpParameters pr = new SpParameters(RdbmsType.SqlServer);

                pr.Add("@Action", DbType.String, objAttendanceBo.Action, ParameterDirection.Input);
                pr.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                // Staff reports filter by StaffId; the StudentId on the request is not sent.
                pr.Add("@StaffId", DbType.Int32, objAttendanceBo.StaffId, ParameterDirection.Input);
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The first result table must contain StaffId, BranchId, PageUrl, Message,
                // SentMessageTemplate, Title, NotificationResponse and CreateDate.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAllNotificationsForGreetingApp]", objDataSet, strParamAlias, pr);

                string responseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<StaffNotificationRecord> objStaffNotificationRecord = new List<StaffNotificationRecord>();
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            // StaffId and BranchId go through Convert.ToInt32 and throw on DBNull,
                            // while text fields become empty strings. CreatedOn is filled from the
                            // CreateDate column.
                            objStaffNotificationRecord.Add(new StaffNotificationRecord()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                PageUrl = Convert.ToString(dr["PageUrl"]),
                                Message = Convert.ToString(dr["Message"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                Title = Convert.ToString(dr["Title"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                CreatedOn = Convert.ToString(dr["CreateDate"]),

                            });
                        }
                        r.responseMessage = respMessage;

                        var entities = new List<AttendanceBo>();
                        // Results go into the StaffNotificationRecord list of one AttendanceBo, so
                        // StudentAttendanceList stays unset.
                        entities.Add(new AttendanceBo { StaffNotificationRecord = objStaffNotificationRecord });
                        r.responseCode = responseCode;
                        r.RecordCount = objDataSet.Tables[0].Rows.Count;
                        r.responseObject = entities;
                    }
                    else
                    {
                        r.responseMessage = respMessage;
                        r.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                r.responseCode = "0";
                r.responseMessage = ex.Message;
            }
            return r;
        }
        /// <summary>
        /// Reads staff notification history from GetAllNotificationsReportOfStaff for one branch
        /// and staff member, with an optional date range. Unlike the other reports, no Action
        /// parameter is sent, and an empty result sets its own message and code.
        /// </summary>
        public ResponseAttendance GetAllNotificationReportOfStaff(AttendanceBo objAttendanceBo)
        {
            ResponseAttendance r = new ResponseAttendance();
            try
            {
                // Creating hash table for conncetion string.
                Hashtable hashSettingData = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor executor = new CommandExecutor((string)hashSettingData["ConnectionString"], true);

                DataSet objDataSet = new DataSet();
                string[] strParamAlias = { "Staff Master" };

                // Specify which database to use.
                SpParameters pr = new SpParameters(RdbmsType.SqlServer);


                // The parameters are added in the order BranchId, StaffId, FromDate, ToDate and
                // then the outputs.
                pr.Add("@BranchId", DbType.Int32, objAttendanceBo.BranchId, ParameterDirection.Input);
                pr.Add("@StaffId", DbType.Int32, objAttendanceBo.StaffId, ParameterDirection.Input);
                // An empty or null FromDate sends DBNull, so the procedure receives no lower date
                // bound.
                if (!string.IsNullOrEmpty(objAttendanceBo.FromDate))
                {
                    // The input must be exactly day-month-year with dashes, as in "dd-MM-yyyy";
                    // any other shape throws FormatException, which the catch block returns as
                    // code "0" with the parse error. The value is then sent as a "yyyy-MM-dd"
                    // string, not as a DateTime parameter.
                    DateTime Dt = DateTime.ParseExact(objAttendanceBo.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    pr.Add("@FromDate", DbType.String, Dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // DBNull is passed even though the parameter type is String, so the procedure
                    // sees SQL NULL instead of an empty string.
                    pr.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objAttendanceBo.ToDate))
                {
                    DateTime Dt = DateTime.ParseExact(objAttendanceBo.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    pr.Add("@ToDate", DbType.String, Dt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    pr.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The mapping below expects the same columns as the greeting app report, including
                // CreateDate for the timestamp.
                executor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAllNotificationsReportOfStaff]", objDataSet, strParamAlias, pr);

                string responseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string respMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<StaffNotificationRecord> objStaffNotificationRecord = new List<StaffNotificationRecord>();
                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataSet.Tables[0].Rows)
                        {
                            objStaffNotificationRecord.Add(new StaffNotificationRecord()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                PageUrl = Convert.ToString(dr["PageUrl"]),
                                Message = Convert.ToString(dr["Message"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                Title = Convert.ToString(dr["Title"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                CreatedOn = Convert.ToString(dr["CreateDate"]),

                            });
                        }
                        // The procedure's @Rcode and @Rmessage are returned only when rows exist.
                        r.responseMessage = respMessage;
                        var entities = new List<AttendanceBo>();
                        entities.Add(new AttendanceBo { StaffNotificationRecord = objStaffNotificationRecord });
                        r.responseCode = responseCode;
                        r.RecordCount = objDataSet.Tables[0].Rows.Count;
                        r.responseObject = entities;
                    }
                    else
                    {
                        // An empty result replaces the procedure's message with "No Record Found"
                        // and sets code "0", the same code the catch block uses, so callers cannot
                        // tell an empty report from a failure by the code alone.
                        r.responseMessage = "No Record Found";
                        r.RecordCount = 0;
                        r.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                r.responseCode = "0";
                r.responseMessage = ex.Message;
            }
            return r;
        }



    }
}
