/*
 * Sends fee, manual and staff notifications and one-time-password SMS messages, and checks
 * submitted codes, using SQL Server stored procedures and a shared SMS helper. The fee path builds
 * a 17-column recipient table, either from the request or from a stored-procedure lookup. It hands
 * that table to the shared sender, reshapes the result into an 8-column history table and saves it
 * through a table-valued parameter. The OTP senders look up a recipient, fetch SMS credentials,
 * generate a four-digit code, send it, and save it only when the gateway reply contains "success".
 * Every method that returns a response object catches exceptions and reports responseCode "0" with
 * the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;

namespace BusinessLayer.RALVINEX.API
{
    public class NotificationMessage
    {

        /// <summary>
        /// Lazily creates one shared instance on first access and hands back that same instance on
        /// every later call; the backing static field is declared at the bottom of the class.
        /// </summary>
        public static NotificationMessage _getInstance
        {
            get
            {
                // The instance is only built when the static field is still null, so the first
                // caller creates it and later callers reuse it.
                if (objectNotificationMessage == null)
                {
                    objectNotificationMessage = new NotificationMessage();
                }
                return objectNotificationMessage;
            }
        }

        /// <summary>
        /// Collects fee-balance recipients, sends to them, then records the per-recipient send
        /// outcome under category "Fee". The response code and message come from the history-saving
        /// procedure when at least one recipient exists. They are "0" and a fixed text when none
        /// exist, and "0" with the exception text on any failure.
        /// </summary>
        public ResponseNotificationMessageBO SaveGetFeeNotificationMessageAutomatically(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();

            try
            {
                DataTable structureDt = new DataTable();
                DataSet ds = new DataSet();
                // These eight columns, in this exact order, are the shape returned by
                // returnDatabaseStructureType, which fills them by position; that table becomes
                // the @studentHistory parameter further down.
                DataTable studentRecord = new DataTable();
                studentRecord.Columns.Add("StudentId");
                studentRecord.Columns.Add("Title");
                studentRecord.Columns.Add("message");
                studentRecord.Columns.Add("SentMessageTemplate");
                studentRecord.Columns.Add("SMSResponse");
                studentRecord.Columns.Add("SentSMS");
                studentRecord.Columns.Add("SentNotification");
                studentRecord.Columns.Add("NotificationResponse");

                // Rows.Add below fills these 17 columns by position, so every Rows.Add call in
                // this class must pass its values in this order: identity and contact fields, the
                // three Y/N flags, four result fields, then message, template and title.
                structureDt.Columns.Add("StudentId");
                structureDt.Columns.Add("StudentName");
                structureDt.Columns.Add("fatherName");
                structureDt.Columns.Add("ClassName");
                structureDt.Columns.Add("SectionName");
                structureDt.Columns.Add("MobileNo1");
                structureDt.Columns.Add("MobileNo2");
                structureDt.Columns.Add("UsedApp");
                structureDt.Columns.Add("UsedSMS");
                structureDt.Columns.Add("PTCSMS");
                structureDt.Columns.Add("SentSMS");
                structureDt.Columns.Add("SMSResponse");
                structureDt.Columns.Add("SentNotification");
                structureDt.Columns.Add("NotificationResponse");
                structureDt.Columns.Add("message");
                structureDt.Columns.Add("SentMessageTemplate");
                structureDt.Columns.Add("Title");


                Hashtable hashtable = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state
                // on every call, so this needs a live HttpContext; without one, the null
                // dereference is caught below and reported as code "0".
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(connectionString, true);
                DataSet resultDs = new DataSet();
                string[] resultTables = { "Student Master" };
                SpParameters sqlParam = new SpParameters(RdbmsType.SqlServer);
                // Action is matched case-insensitively, so "Student" and "STUDENT" both take the
                // request-supplied path; a null Action throws, which the catch turns into code
                // "0". Any other value takes the database lookup path.
                if (objNotificationMessageBO.Action.ToLower() == "student")
                {

                    foreach (StudentFeeBalanceDetails studentRecordNew in objNotificationMessageBO.StudentFeeBalanceDetails)
                    {
                        // Request-supplied rows leave MobileNo2 and all four result columns empty
                        // and fix the flags to UsedApp "Y", UsedSMS "N", PTCSMS "N".
                        structureDt.Rows.Add(studentRecordNew.StudentId, studentRecordNew.StudentName, studentRecordNew.FatherName, studentRecordNew.Class, studentRecordNew.Section, studentRecordNew.MobileNo1, "", "Y", "N", "N", "", "", "", "", studentRecordNew.Message, studentRecordNew.SentMessageTemplate, studentRecordNew.Title);
                    }
                }
                else
                {
                    // The lookup is narrowed by branch, school, class, section and an
                    // inclusive-looking month-order range taken straight from the request; all are
                    // sent as Int32.
                    sqlParam.Add("@BranchId", System.Data.DbType.Int32, objNotificationMessageBO.BranchId, ParameterDirection.Input);
                    sqlParam.Add("@SchoolId", System.Data.DbType.Int32, objNotificationMessageBO.SchoolId, ParameterDirection.Input);
                    sqlParam.Add("@ClassId", System.Data.DbType.Int32, objNotificationMessageBO.ClassId, ParameterDirection.Input);
                    sqlParam.Add("@SecId", System.Data.DbType.Int32, objNotificationMessageBO.SectionId, ParameterDirection.Input);
                    sqlParam.Add("@MonthOrderFrom", System.Data.DbType.Int32, objNotificationMessageBO.MonthOrderFrom, ParameterDirection.Input);
                    sqlParam.Add("@MonthOrderTo", System.Data.DbType.Int32, objNotificationMessageBO.MonthOrderTo, ParameterDirection.Input);
                    sqlParam.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                    sqlParam.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);

                    // Fills resultDs with the lookup result, naming the first table "Student
                    // Master"; the rows are read from Tables[0] below.
                    cmd.ExecuteDataSet(CommandType.StoredProcedure, "GetFeeBalanceStudentToSendNotification", resultDs, resultTables, sqlParam);

                    string Rcode = Convert.ToString(sqlParam.GetOutputParamValue("@Rcode"));
                    string Rmessage = Convert.ToString(sqlParam.GetOutputParamValue("@Rmessage"));
                    if (resultDs != null)
                    {
                        if (resultDs.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in resultDs.Tables[0].Rows)
                            {
                                // A row is kept only when it has a message template and its
                                // balance text is not "0". The check compares text, so only a
                                // value that converts to exactly "0" is skipped; for example a
                                // balance of "250" is kept and an empty template drops the row
                                // whatever the balance.
                                if (Convert.ToString(dr["SentMessageTemplate"]) != "" && Convert.ToString(dr["BalanceAmt"]) != "0")
                                {
                                    // Unlike the request path, UsedApp here comes from the lookup
                                    // row, while UsedSMS and PTCSMS are still fixed to "N".
                                    structureDt.Rows.Add(Convert.ToString(dr["StudentId"]), Convert.ToString(dr["StudentName"]), Convert.ToString(dr["FatherName"]), Convert.ToString(dr["Class"]), Convert.ToString(dr["Section"]), Convert.ToString(dr["MobileNo1"]), "", Convert.ToString(dr["UsedApp"]), "N", "N", "", "", "", "", Convert.ToString(dr["Message"]), Convert.ToString(dr["SentMessageTemplate"]), Convert.ToString(dr["Title"]));
                                }

                            }
                        }
                    }



                }


                // With no rows from either path, nothing is sent and nothing is saved; the else
                // branch reports code "0".
                if (structureDt.Rows.Count > 0)
                {
                    resultDs = new DataSet();
                    string[] notificationResultTable = { "Student" };
                    DataSet NotificationDs = new DataSet();


                    // sendSMSandNotification returns null when the send throws; Tables[0] is then
                    // read from null, and the resulting exception lands in the catch below, so a
                    // failed send is reported as code "0" and no history is saved.
                    NotificationDs = sendSMSandNotification(structureDt, objNotificationMessageBO.ComposeSMSOption, objNotificationMessageBO.PageName, objNotificationMessageBO.SentType, objNotificationMessageBO.BranchId);
                    // Replaces the 17-column table with the 8-column studentRecord table filled
                    // from the send result, so the history save receives the outcome columns
                    // rather than the original recipient data.
                    structureDt = returnDatabaseStructureType(NotificationDs.Tables[0], studentRecord);


                    // A new executor and an empty parameter list are made so that none of the
                    // lookup's parameters are sent along with the history-save call.
                    cmd = new CommandExecutor(connectionString, true);
                    sqlParam = new SpParameters(RdbmsType.SqlServer);


                    sqlParam.Add("@Category", System.Data.DbType.String, "Fee", ParameterDirection.Input);
                    sqlParam.Add("@BranchId", System.Data.DbType.Int32, objNotificationMessageBO.BranchId, ParameterDirection.Input);
                    sqlParam.Add("@createBy", System.Data.DbType.Int32, objNotificationMessageBO.CreatedBy, ParameterDirection.Input);
                    sqlParam.Add("@ipAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // The 8-column table goes in as a structured (table-valued) parameter; such
                    // columns are matched by position, so the column order set up for
                    // studentRecord must match the table type the procedure expects.
                    sqlParam.AddSQL("@studentHistory", SqlDbType.Structured, structureDt, ParameterDirection.Input);
                    sqlParam.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                    sqlParam.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);

                    cmd.ExecuteDBQuery(CommandType.StoredProcedure, "AddNotificationMessageHistory", sqlParam);
                    string Rcode = Convert.ToString(sqlParam.GetOutputParamValue("@Rcode"));
                    string Rmessage = Convert.ToString(sqlParam.GetOutputParamValue("@Rmessage"));
                    // The response carries whatever code and message the history procedure
                    // returns; RecordCount and responseObject are left at their defaults on this
                    // path.
                    objResponseNotificationMessageBO.responseCode = Rcode;
                    objResponseNotificationMessageBO.responseMessage = Rmessage;

                }
                else
                {
                    // The empty case returns code "0" with a fixed message and a null
                    // responseObject, the same shape the two other sender methods use.
                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = "Recotd not exists";
                    objResponseNotificationMessageBO.responseCode = "0";
                    objResponseNotificationMessageBO.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null request or a null send result, becomes code "0"
                // with the exception message; responseObject is left at its default.
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }
            return objResponseNotificationMessageBO;
        }
        /// <summary>
        /// Sends app notifications to the students listed in the request and reports only whether
        /// the send ran. Nothing is written to the history table here, unlike the fee path.
        /// </summary>
        public ResponseNotificationMessageBO SendMannualNotification(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();

            try
            {
                DataTable structureDt = new DataTable();
                DataSet ds = new DataSet();

                structureDt.Columns.Add("StudentId");
                structureDt.Columns.Add("StudentName");
                structureDt.Columns.Add("fatherName");
                structureDt.Columns.Add("ClassName");
                structureDt.Columns.Add("SectionName");
                structureDt.Columns.Add("MobileNo1");
                structureDt.Columns.Add("MobileNo2");
                structureDt.Columns.Add("UsedApp");
                structureDt.Columns.Add("UsedSMS");
                structureDt.Columns.Add("PTCSMS");
                structureDt.Columns.Add("SentSMS");
                structureDt.Columns.Add("SMSResponse");
                structureDt.Columns.Add("SentNotification");
                structureDt.Columns.Add("NotificationResponse");
                structureDt.Columns.Add("message");
                structureDt.Columns.Add("SentMessageTemplate");
                structureDt.Columns.Add("Title");


                Hashtable hashtable = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                // A null StudentNotificationDetails makes this loop throw, which is reported as
                // code "0" by the catch.
                foreach (StudentNotificationDetails studentRecord in objNotificationMessageBO.StudentNotificationDetails)
                {
                    // Only StudentId, message and title come from the request. The same message
                    // fills both the message and SentMessageTemplate columns, and the flags are
                    // fixed to UsedApp "Y", UsedSMS "N", PTCSMS "N".
                    structureDt.Rows.Add(studentRecord.StudentId, "", "", "", "", "", "", "Y", "N", "N", "", "", "", "", studentRecord.Message, studentRecord.Message, studentRecord.Title);
                }

                if (structureDt.Rows.Count > 0)
                {
                    // Send options are fixed here: compose option "primary", page name
                    // "Mannual_Notification" and sent type "app". Only a null result counts as
                    // failure; any non-null DataSet is treated as success without looking inside
                    // it.
                    if (sendSMSandNotification(structureDt, "primary", "Mannual_Notification", "app", objNotificationMessageBO.BranchId) == null)
                        throw new Exception("Notification sending failed");

                    // On success, RecordCount is 0 and responseObject is null; the caller can only
                    // learn that sending ran, not per-recipient outcomes.
                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = "Notification sent successfully";
                    objResponseNotificationMessageBO.responseCode = "1";
                    objResponseNotificationMessageBO.responseObject = null;
                }
                else
                {
                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = "Recotd not exists";
                    objResponseNotificationMessageBO.responseCode = "0";
                    objResponseNotificationMessageBO.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                // A failed send arrives here as the "Notification sending failed" exception thrown
                // above, so its text becomes the response message with code "0".
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }
            return objResponseNotificationMessageBO;
        }

        /// <summary>
        /// Same flow as the manual student notification, but it goes through the staff send path
        /// and also passes the request's PageUrl. Recipient ids still travel in the StudentId
        /// column of the shared 17-column layout.
        /// </summary>
        public ResponseNotificationMessageBO SendStaffNotification(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();

            try
            {
                DataTable structureDt = new DataTable();
                DataSet ds = new DataSet();

                structureDt.Columns.Add("StudentId");
                structureDt.Columns.Add("StudentName");
                structureDt.Columns.Add("fatherName");
                structureDt.Columns.Add("ClassName");
                structureDt.Columns.Add("SectionName");
                structureDt.Columns.Add("MobileNo1");
                structureDt.Columns.Add("MobileNo2");
                structureDt.Columns.Add("UsedApp");
                structureDt.Columns.Add("UsedSMS");
                structureDt.Columns.Add("PTCSMS");
                structureDt.Columns.Add("SentSMS");
                structureDt.Columns.Add("SMSResponse");
                structureDt.Columns.Add("SentNotification");
                structureDt.Columns.Add("NotificationResponse");
                structureDt.Columns.Add("message");
                structureDt.Columns.Add("SentMessageTemplate");
                structureDt.Columns.Add("Title");


                Hashtable hashtable = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                foreach (StudentNotificationDetails studentRecord in objNotificationMessageBO.StudentNotificationDetails)
                {
                    // Each request entry becomes one row holding only the id, message (used twice)
                    // and title, with the same fixed flag values as the student path.
                    structureDt.Rows.Add(studentRecord.StudentId, "", "", "", "", "", "", "Y", "N", "N", "", "", "", "", studentRecord.Message, studentRecord.Message, studentRecord.Title);
                }

                if (structureDt.Rows.Count > 0)
                {
                    // The fixed compose option, page name and sent type match the student manual
                    // path; only the sender method and the extra PageUrl argument differ.
                    if (sendStaffSMSandNotification(structureDt, "primary", "Mannual_Notification", "app", objNotificationMessageBO.BranchId, objNotificationMessageBO.PageUrl) == null)
                        throw new Exception("Notification sending failed");

                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = "Notification sent successfully";
                    objResponseNotificationMessageBO.responseCode = "1";
                    objResponseNotificationMessageBO.responseObject = null;
                }
                else
                {
                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = "Recotd not exists";
                    objResponseNotificationMessageBO.responseCode = "0";
                    objResponseNotificationMessageBO.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }
            return objResponseNotificationMessageBO;
        }

        /// <summary>
        /// Wraps the shared student send call and converts any exception into a null return.
        /// Callers use that null as their only failure signal.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dsSMSAndNotificationResult = new DataSet();

            DataTable dtApp = new DataTable();

            DataTable dts = studentRecord.Clone();

            try
            {
                CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                // pageName is passed twice, both in the position after SentType and in the
                // position after BranchId, and the last argument is the fixed literal "Birthdays"
                // for every caller.
                dsSMSAndNotificationResult = objCommonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, pageName, "Birthdays");
            }
            catch (Exception ex)
            {
                // The exception is dropped without being logged, so its details do not reach the
                // caller; only the null return shows that something failed.
                dsSMSAndNotificationResult = null;
            }
            return dsSMSAndNotificationResult;
        }
        /// <summary>
        /// Staff counterpart of sendSMSandNotification: same argument order, but pageUrl replaces
        /// the fixed last argument, and it also returns null on any exception.
        /// </summary>
        private DataSet sendStaffSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId, string pageUrl)
        {
            DataSet dsSMSAndNotificationResult = new DataSet();

            DataTable dtApp = new DataTable();

            DataTable dts = studentRecord.Clone();

            try
            {
                CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                dsSMSAndNotificationResult = objCommonSMSFunction.SendStaffSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, pageName, pageUrl);
            }
            catch (Exception ex)
            {
                dsSMSAndNotificationResult = null;
            }
            return dsSMSAndNotificationResult;
        }
        /// <summary>
        /// Copies eight named columns from each result row into structureDt and returns that same
        /// table, not a copy. The source table must have all eight columns or the indexer throws.
        /// Calling it twice with the same target appends the rows twice.
        /// </summary>
        public DataTable returnDatabaseStructureType(DataTable birthdayHistory, DataTable structureDt)
        {
            foreach (DataRow dr in birthdayHistory.Rows)
            {
                // Values are added by position, so structureDt must already have eight columns in
                // the order StudentId, Title, message, SentMessageTemplate, SMSResponse, SentSMS,
                // SentNotification, NotificationResponse. For example, a source row with StudentId
                // "15" and Title "Fee due" becomes a row starting "15", "Fee due".
                structureDt.Rows.Add(dr["StudentId"].ToString(), dr["Title"].ToString(), dr["message"].ToString(), dr["SentMessageTemplate"].ToString(), dr["SMSResponse"].ToString(), dr["SentSMS"].ToString(), dr["SentNotification"].ToString(), dr["NotificationResponse"].ToString());
            }
            return structureDt;
        }
        /// <summary>
        /// Checks a submitted OTP against the database by username, school code, mobile number and
        /// code. On code "1" it returns the matching user rows; otherwise it passes the procedure's
        /// code and message through with a null responseObject.
        /// </summary>
        public ResponseNotificationMessageBO IsOTPValid(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
            try
            {
                Hashtable hstbl = new Hashtable();
                string ConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(ConnectionString, true);
                DataSet DS = new DataSet();
                string[] resultTables = { "UserRecord" };
                string MobileNo1 = objNotificationMessageBO.MobileNo1;
                string Username = objNotificationMessageBO.Username;
                string SchoolCode = objNotificationMessageBO.SchoolCode;
                string Usertype = objNotificationMessageBO.Usertype;
                SpParameters SQLPARAM = new SpParameters(RdbmsType.SqlServer);
                // Input and output parameters go to the IsOTPValid procedure; the procedure
                // decides validity and signals it through @Rcode.
                SQLPARAM.Add("@Username", System.Data.DbType.String, objNotificationMessageBO.Username, ParameterDirection.Input);
                SQLPARAM.Add("@SchoolCode", System.Data.DbType.String, objNotificationMessageBO.SchoolCode, ParameterDirection.Input);
                SQLPARAM.Add("@OTP", System.Data.DbType.String, objNotificationMessageBO.OTP, ParameterDirection.Input);
                SQLPARAM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                SQLPARAM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                SQLPARAM.Add("@MobileNo1", System.Data.DbType.String, objNotificationMessageBO.MobileNo1, ParameterDirection.Input);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "IsOTPValid", DS, resultTables, SQLPARAM);

                // The Int16 output is turned into text, so a returned 1 becomes "1"; a database
                // null becomes an empty string, which takes the else branch and is returned as an
                // empty code.
                string RCode = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rmessage"));
                if (RCode == "1")
                {
                    List<NotificationMessageBO> objNotificationMessageList = new List<NotificationMessageBO>();
                    if (DS != null)
                    {
                        if (DS.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in DS.Tables[0].Rows)
                            {
                                // Each row becomes one NotificationMessageBO; Convert.ToInt32 on a
                                // null Id throws, which the catch reports as code "0" even though
                                // the code was valid.
                                objNotificationMessageList.Add(new NotificationMessageBO
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    MobileNO = Convert.ToString(dr["MobileNO"]),
                                    Username = Convert.ToString(dr["UserName"]),
                                    SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                    OTP = Convert.ToString(dr["OTP"]),
                                    BRID = Convert.ToString(dr["BRID"]),
                                    SendDate = Convert.ToString(dr["SendDate"]),
                                    AppAccessId = Convert.ToString(dr["AppAccessId"])
                                });
                            }
                        }
                        // RecordCount is the number of rows in the first result table, which
                        // equals the list length because every row is added.
                        objResponseNotificationMessageBO.RecordCount = DS.Tables[0].Rows.Count;
                        objResponseNotificationMessageBO.responseObject = objNotificationMessageList;
                        objResponseNotificationMessageBO.responseCode = RCode;
                        objResponseNotificationMessageBO.responseMessage = RMessage;
                    }
                }
                else
                {
                    // When the code is not "1", RecordCount stays at its default and no user data
                    // is returned.
                    objResponseNotificationMessageBO.responseCode = RCode;
                    objResponseNotificationMessageBO.responseMessage = RMessage;
                    objResponseNotificationMessageBO.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }

            return objResponseNotificationMessageBO;
        }

        /// <summary>
        /// Same check as IsOTPValid, but the lookup is by mobile number and school code only, with
        /// no username, and it calls the gate-pass procedure. The result mapping and response rules
        /// are identical.
        /// </summary>
        public ResponseNotificationMessageBO IsOTPValidGatePass(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
            try
            {
                Hashtable hstbl = new Hashtable();
                string ConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(ConnectionString, true);
                DataSet DS = new DataSet();
                string[] resultTables = { "UserRecord" };
                string MobileNo1 = objNotificationMessageBO.MobileNo1;
                string Username = objNotificationMessageBO.Username;
                string SchoolCode = objNotificationMessageBO.SchoolCode;
                string Usertype = objNotificationMessageBO.Usertype;
                SpParameters SQLPARAM = new SpParameters(RdbmsType.SqlServer);
                SQLPARAM.Add("@MobileNo1", System.Data.DbType.String, objNotificationMessageBO.MobileNo1, ParameterDirection.Input);
                SQLPARAM.Add("@SchoolCode", System.Data.DbType.String, objNotificationMessageBO.SchoolCode, ParameterDirection.Input);
                SQLPARAM.Add("@OTP", System.Data.DbType.String, objNotificationMessageBO.OTP, ParameterDirection.Input);
                SQLPARAM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                SQLPARAM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "IsOTPValidGatePass", DS, resultTables, SQLPARAM);

                string RCode = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rmessage"));
                if (RCode == "1")
                {
                    List<NotificationMessageBO> objNotificationMessageList = new List<NotificationMessageBO>();
                    if (DS != null)
                    {
                        if (DS.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in DS.Tables[0].Rows)
                            {
                                objNotificationMessageList.Add(new NotificationMessageBO
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    MobileNO = Convert.ToString(dr["MobileNO"]),
                                    Username = Convert.ToString(dr["UserName"]),
                                    SchoolCode = Convert.ToString(dr["SchoolCode"]),
                                    OTP = Convert.ToString(dr["OTP"]),
                                    BRID = Convert.ToString(dr["BRID"]),
                                    SendDate = Convert.ToString(dr["SendDate"]),
                                    AppAccessId = Convert.ToString(dr["AppAccessId"])
                                });
                            }
                        }
                        objResponseNotificationMessageBO.RecordCount = DS.Tables[0].Rows.Count;
                        objResponseNotificationMessageBO.responseObject = objNotificationMessageList;
                        objResponseNotificationMessageBO.responseCode = RCode;
                        objResponseNotificationMessageBO.responseMessage = RMessage;
                    }
                }
                else
                {
                    objResponseNotificationMessageBO.responseCode = RCode;
                    objResponseNotificationMessageBO.responseMessage = RMessage;
                    objResponseNotificationMessageBO.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }

            return objResponseNotificationMessageBO;
        }

        /// <summary>
        /// Looks up the user's mobile number, sends a fresh OTP by SMS and saves it only when the
        /// gateway accepts. Credentials are fetched with the fixed id 1377, and the message text
        /// differs from SendOTP. Outcomes are code "1" with the saved app access id, or code "0"
        /// with "Message sending fail", "SMS API not found" or the lookup procedure's own message.
        /// </summary>
        public ResponseNotificationMessageBO SendOTPByGreetingApp(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
            try
            {
                Hashtable hstbl = new Hashtable();
                string ConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string MobileNo1 = "", BRID = "", Username = "";
                CommandExecutor cmd = new CommandExecutor(ConnectionString, true);
                DataSet DS = new DataSet();
                string[] resultTables = { "UserGreetingRecord" };
                string MobileNo01 = objNotificationMessageBO.MobileNo1;
                string Username01 = objNotificationMessageBO.Username;
                string SchoolCode = objNotificationMessageBO.SchoolCode;
                string Usertype = objNotificationMessageBO.Usertype;
                SpParameters SQLPARAM = new SpParameters(RdbmsType.SqlServer);

                SQLPARAM.Add("@Username", System.Data.DbType.String, objNotificationMessageBO.Username, ParameterDirection.Input);
                SQLPARAM.Add("@MobileNo1", System.Data.DbType.String, objNotificationMessageBO.MobileNo1, ParameterDirection.Input);
                SQLPARAM.Add("@SchoolCode", System.Data.DbType.String, objNotificationMessageBO.SchoolCode, ParameterDirection.Input);
                SQLPARAM.Add("@Usertype", System.Data.DbType.String, objNotificationMessageBO.Usertype, ParameterDirection.Input);
                SQLPARAM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                SQLPARAM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                // The lookup receives the request's username, mobile, school code and user type,
                // and its @Rcode decides whether any SMS is attempted.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "GetMobileNoToSendGreetingAppOTP", DS, resultTables, SQLPARAM);

                string RCode = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rmessage"));
                if (RCode == "1")
                {
                    if (DS != null)
                    {
                        // Only the first returned row is used. If the code is "1" but no rows come
                        // back, no branch sets a result, and the response created at the top is
                        // returned with its default values.
                        if (DS.Tables[0].Rows.Count > 0)
                        {
                            Username = Convert.ToString(DS.Tables[0].Rows[0]["username"]);
                            MobileNo1 = Convert.ToString(DS.Tables[0].Rows[0]["MobileNo1"]);
                            BRID = Convert.ToString(DS.Tables[0].Rows[0]["BRID"]);

                            DataTable dtAPI = new DataTable();
                            // The credential lookup swallows its own errors and returns an empty
                            // table, so a database failure there shows up as "SMS API not found".
                            dtAPI = returnSMSApiCredential(1377);
                            if (dtAPI.Rows.Count > 0)
                            {
                                // The code is a four-digit number from GenerateOPTRandomNo, made
                                // fresh for each send.
                                int OTP = GenerateOPTRandomNo();
                                SendSMS objSendSMS = new SendSMS();
                                // The text already carries percent-encoded spaces and line breaks,
                                // so it is handed to the sender as it stands.
                                string message = "R/Sir/Mam,%20%0aMyGreetings%20app%20verification%20code%20is%20" + OTP + ".%20%0aMGREET";
                                // The username, password and sender id come from the first
                                // credential row; the number dialled is the one from the database
                                // lookup, not the one in the request.
                                string SendSMSResult = objSendSMS.sendMessage(Convert.ToString(dtAPI.Rows[0]["userName"]), Convert.ToString(dtAPI.Rows[0]["Password"]), MobileNo1, Convert.ToString(dtAPI.Rows[0]["senderId"]), message, "Primary");

                                int SMSStatus = 0;

                                // Success is decided only by the reply text containing "success"
                                // in any letter case; any other reply, including an empty one,
                                // takes the failure branch.
                                if (SendSMSResult.ToLower().Contains("success"))
                                {
                                    DS = new DataSet();
                                    SMSStatus = 1;
                                    SQLPARAM = new SpParameters(RdbmsType.SqlServer);
                                    SQLPARAM.Add("@Username", System.Data.DbType.String, Username, ParameterDirection.Input);
                                    SQLPARAM.Add("@SchoolCode", System.Data.DbType.String, objNotificationMessageBO.SchoolCode, ParameterDirection.Input);
                                    SQLPARAM.Add("@OTP", System.Data.DbType.String, OTP, ParameterDirection.Input);
                                    SQLPARAM.Add("@MobileNo", System.Data.DbType.String, MobileNo1, ParameterDirection.Input);
                                    SQLPARAM.Add("@BRID", System.Data.DbType.String, BRID, ParameterDirection.Input);
                                    SQLPARAM.Add("@SMSStatus", System.Data.DbType.Int16, SMSStatus, ParameterDirection.Input);
                                    SQLPARAM.Add("@SMSResponse", System.Data.DbType.String, SendSMSResult, ParameterDirection.Input);
                                    SQLPARAM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                                    SQLPARAM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                                    // Records the sent code with the database username, the
                                    // looked-up mobile number and BRID, status 1 and the raw
                                    // gateway reply; the procedure's first result table is then
                                    // read for the app access id.
                                    cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveOTP", DS, resultTables, SQLPARAM);

                                    RCode = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rcode"));
                                    RMessage = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rmessage"));
                                    List<NotificationMessageBO> objNotificationMessageList = new List<NotificationMessageBO>();
                                    string AppId = "";
                                    if (DS != null)
                                    {
                                        if (DS.Tables[0].Rows.Count > 0)
                                        {
                                            // AppAccessId stays empty when SaveOTP returns no
                                            // rows, and the reply is still reported as sent.
                                            AppId = Convert.ToString(DS.Tables[0].Rows[0]["AppAccessId"]);
                                        }
                                    }

                                    // The returned item mixes sources: BRID and mobile come from
                                    // the database lookup, while username, school code and user
                                    // type echo the request.
                                    objNotificationMessageList.Add(new NotificationMessageBO
                                    {
                                        BRID = BRID,
                                        MobileNO = MobileNo1,
                                        SchoolCode = SchoolCode,
                                        Username = Username01,
                                        Usertype = Usertype,
                                        AppAccessId = AppId
                                    });
                                    // The reply always carries code "1" and a fixed success text
                                    // once the gateway accepted, whatever SaveOTP put in its
                                    // output parameters.
                                    objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                                    objResponseNotificationMessageBO.RecordCount = 0;
                                    objResponseNotificationMessageBO.responseMessage = "OTP sent successfully";
                                    objResponseNotificationMessageBO.responseCode = "1";
                                    objResponseNotificationMessageBO.responseObject = objNotificationMessageList;
                                }
                                else
                                {
                                    // A rejected send is not written to the database, so no OTP is
                                    // stored for that attempt.
                                    SMSStatus = 0;
                                    RCode = "0";
                                    RMessage = "Message sending fail";

                                    objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                                    objResponseNotificationMessageBO.RecordCount = 0;
                                    objResponseNotificationMessageBO.responseMessage = RMessage;
                                    objResponseNotificationMessageBO.responseCode = RCode;
                                }
                            }
                            else
                            {
                                RCode = "0";
                                RMessage = "SMS API not found";

                                objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                                objResponseNotificationMessageBO.RecordCount = 0;
                                objResponseNotificationMessageBO.responseMessage = RMessage;
                                objResponseNotificationMessageBO.responseCode = RCode;
                            }
                        }
                    }
                }
                else
                {
                    // A lookup code other than "1" is returned as is, with the lookup's own
                    // message and no SMS sent.
                    objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = RMessage;
                    objResponseNotificationMessageBO.responseCode = RCode;
                }
            }
            catch (Exception ex)
            {
                // Errors raised after a new response object was built, such as reading
                // AppAccessId, overwrite that object's message and code here.
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }
            return objResponseNotificationMessageBO;
        }

        /// <summary>
        /// Same flow as SendOTPByGreetingApp with a different lookup procedure, credential id 166
        /// and message text. The response fields, success test and no-row fall-through behave
        /// identically.
        /// </summary>
        public ResponseNotificationMessageBO SendOTP(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
            try
            {
                Hashtable hstbl = new Hashtable();
                string ConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string MobileNo1 = "", BRID = "", Username = "";
                CommandExecutor cmd = new CommandExecutor(ConnectionString, true);
                DataSet DS = new DataSet();
                string[] resultTables = { "UserRecord" };
                string MobileNo01 = objNotificationMessageBO.MobileNo1;
                string Username01 = objNotificationMessageBO.Username;
                string SchoolCode = objNotificationMessageBO.SchoolCode;
                string Usertype = objNotificationMessageBO.Usertype;
                SpParameters SQLPARAM = new SpParameters(RdbmsType.SqlServer);

                SQLPARAM.Add("@Username", System.Data.DbType.String, objNotificationMessageBO.Username, ParameterDirection.Input);
                SQLPARAM.Add("@MobileNo1", System.Data.DbType.String, objNotificationMessageBO.MobileNo1, ParameterDirection.Input);
                SQLPARAM.Add("@SchoolCode", System.Data.DbType.String, objNotificationMessageBO.SchoolCode, ParameterDirection.Input);
                SQLPARAM.Add("@Usertype", System.Data.DbType.String, objNotificationMessageBO.Usertype, ParameterDirection.Input);

                SQLPARAM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                SQLPARAM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                // The lookup's @Rcode gates the whole send; only "1" goes on to fetch credentials
                // and send.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "GetMobileNoToSendOTPby20may", DS, resultTables, SQLPARAM);

                string RCode = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rmessage"));
                if (RCode == "1")
                {
                    if (DS != null)
                    {
                        if (DS.Tables[0].Rows.Count > 0)
                        {
                            Username = Convert.ToString(DS.Tables[0].Rows[0]["username"]);
                            MobileNo1 = Convert.ToString(DS.Tables[0].Rows[0]["MobileNo1"]);
                            BRID = Convert.ToString(DS.Tables[0].Rows[0]["BRID"]);

                            DataTable dtAPI = new DataTable();
                            // Credentials for this path are fetched with the fixed id 166, the
                            // same id the branch-wise sender uses.
                            dtAPI = returnSMSApiCredential(166);
                            if (dtAPI.Rows.Count > 0)
                            {
                                int OTP = GenerateOPTRandomNo();
                                SendSMS objSendSMS = new SendSMS();
                                // Encoded the same way as the greeting message; the generated code
                                // is inserted in the middle of the text.
                                string message = "R/Sir/Mam,%20Your%20verification%20code%20is%20" + OTP + ".%20Regards%20PTCERP";
                                string SendSMSResult = objSendSMS.sendMessage(Convert.ToString(dtAPI.Rows[0]["userName"]), Convert.ToString(dtAPI.Rows[0]["Password"]), MobileNo1, Convert.ToString(dtAPI.Rows[0]["senderId"]), message, "Primary");

                                int SMSStatus = 0;

                                if (SendSMSResult.ToLower().Contains("success"))
                                {
                                    DS = new DataSet();
                                    SMSStatus = 1;
                                    SQLPARAM = new SpParameters(RdbmsType.SqlServer);
                                    SQLPARAM.Add("@Username", System.Data.DbType.String, Username, ParameterDirection.Input);
                                    SQLPARAM.Add("@SchoolCode", System.Data.DbType.String, objNotificationMessageBO.SchoolCode, ParameterDirection.Input);
                                    SQLPARAM.Add("@OTP", System.Data.DbType.String, OTP, ParameterDirection.Input);
                                    SQLPARAM.Add("@MobileNo", System.Data.DbType.String, MobileNo1, ParameterDirection.Input);
                                    SQLPARAM.Add("@BRID", System.Data.DbType.String, BRID, ParameterDirection.Input);
                                    SQLPARAM.Add("@SMSStatus", System.Data.DbType.Int16, SMSStatus, ParameterDirection.Input);
                                    SQLPARAM.Add("@SMSResponse", System.Data.DbType.String, SendSMSResult, ParameterDirection.Input);
                                    SQLPARAM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                                    SQLPARAM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                                    cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveOTP", DS, resultTables, SQLPARAM);

                                    RCode = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rcode"));
                                    RMessage = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rmessage"));
                                    List<NotificationMessageBO> objNotificationMessageList = new List<NotificationMessageBO>();
                                    string AppId = "";
                                    if (DS != null)
                                    {
                                        if (DS.Tables[0].Rows.Count > 0)
                                        {
                                            AppId = Convert.ToString(DS.Tables[0].Rows[0]["AppAccessId"]);
                                        }
                                    }

                                    objNotificationMessageList.Add(new NotificationMessageBO
                                    {
                                        BRID = BRID,
                                        MobileNO = MobileNo1,
                                        SchoolCode = SchoolCode,
                                        Username = Username01,
                                        Usertype = Usertype,
                                        AppAccessId = AppId
                                    });
                                    objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                                    objResponseNotificationMessageBO.RecordCount = 0;
                                    objResponseNotificationMessageBO.responseMessage = "OTP sent successfully";
                                    objResponseNotificationMessageBO.responseCode = "1";
                                    objResponseNotificationMessageBO.responseObject = objNotificationMessageList;
                                }
                                else
                                {
                                    SMSStatus = 0;
                                    RCode = "0";
                                    RMessage = "Message sending fail";

                                    objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                                    objResponseNotificationMessageBO.RecordCount = 0;
                                    objResponseNotificationMessageBO.responseMessage = RMessage;
                                    objResponseNotificationMessageBO.responseCode = RCode;
                                }
                            }
                            else
                            {
                                RCode = "0";
                                RMessage = "SMS API not found";

                                objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                                objResponseNotificationMessageBO.RecordCount = 0;
                                objResponseNotificationMessageBO.responseMessage = RMessage;
                                objResponseNotificationMessageBO.responseCode = RCode;
                            }
                        }
                    }
                }
                else
                {
                    objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = RMessage;
                    objResponseNotificationMessageBO.responseCode = RCode;
                }
            }
            catch (Exception ex)
            {
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }
            return objResponseNotificationMessageBO;
        }
        /// <summary>
        /// Sends an OTP straight to the mobile number in the request, with no user lookup first. It
        /// then saves the code with empty username and BRID when the gateway reports success.
        /// Results follow the same codes and messages as SendOTP.
        /// </summary>
        public ResponseNotificationMessageBO SendOTPBranchWise(NotificationMessageBO objNotificationMessageBO)
        {
            ResponseNotificationMessageBO objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
            try
            {
                Hashtable hstbl = new Hashtable();
                string ConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                string MobileNo1 = "", BRID = "", Username = "";
                CommandExecutor cmd = new CommandExecutor(ConnectionString, true);
                DataSet DS = new DataSet();
                string[] resultTables = { "UserRecord" };
                string MobileNo01 = objNotificationMessageBO.MobileNo1;
                string SchoolCode = objNotificationMessageBO.SchoolCode;
                int BranchId = objNotificationMessageBO.BranchId;
                SpParameters SQLPARAM = new SpParameters(RdbmsType.SqlServer);
                int SMSStatus = 0;
                string RCode = "0";
                string RMessage = "";
                // The number dialled is taken from the request as is; nothing here checks that it
                // belongs to a known user.
                MobileNo1 = objNotificationMessageBO.MobileNo1;
                DataTable dtAPI = new DataTable();
                // Credentials always come from the fixed id 166 in this path.
                dtAPI = returnSMSApiCredential(166);
                if (dtAPI.Rows.Count > 0)
                {
                    int OTP = GenerateOPTRandomNo();
                    SendSMS objSendSMS = new SendSMS();
                    string message = "R/Sir/Mam,%20Your%20verification%20code%20is%20" + OTP + ".%20Regards%20PTCERP";
                    string SendSMSResult = objSendSMS.sendMessage(Convert.ToString(dtAPI.Rows[0]["userName"]), Convert.ToString(dtAPI.Rows[0]["Password"]), MobileNo1, Convert.ToString(dtAPI.Rows[0]["senderId"]), message, "Primary");                   

                    if (SendSMSResult.ToLower().Contains("success"))
                    {
                        DS = new DataSet();
                        SMSStatus = 1;
                        SQLPARAM = new SpParameters(RdbmsType.SqlServer);
                        // Username and BRID are still the empty strings set at the start, so
                        // SaveOTP receives empty values for both.
                        SQLPARAM.Add("@Username", System.Data.DbType.String, Username, ParameterDirection.Input);
                        SQLPARAM.Add("@SchoolCode", System.Data.DbType.String, objNotificationMessageBO.SchoolCode, ParameterDirection.Input);
                        SQLPARAM.Add("@OTP", System.Data.DbType.String, OTP, ParameterDirection.Input);
                        SQLPARAM.Add("@MobileNo", System.Data.DbType.String, MobileNo1, ParameterDirection.Input);
                        SQLPARAM.Add("@BRID", System.Data.DbType.String, BRID, ParameterDirection.Input);
                        SQLPARAM.Add("@SMSStatus", System.Data.DbType.Int16, SMSStatus, ParameterDirection.Input);
                        SQLPARAM.Add("@SMSResponse", System.Data.DbType.String, SendSMSResult, ParameterDirection.Input);
                        SQLPARAM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                        SQLPARAM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                        cmd.ExecuteDataSet(CommandType.StoredProcedure, "SaveOTP", DS, resultTables, SQLPARAM);

                        RCode = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rcode"));
                        RMessage = Convert.ToString(SQLPARAM.GetOutputParamValue("@Rmessage"));
                        List<NotificationMessageBO> objNotificationMessageList = new List<NotificationMessageBO>();
                        string AppId = "";
                        if (DS != null)
                        {
                            if (DS.Tables[0].Rows.Count > 0)
                            {
                                AppId = Convert.ToString(DS.Tables[0].Rows[0]["AppAccessId"]);
                            }
                        }

                        // Username and user type are returned empty and BRID is empty, so only the
                        // mobile, school code and app access id carry data.
                        objNotificationMessageList.Add(new NotificationMessageBO
                        {
                            BRID = BRID,
                            MobileNO = MobileNo1,
                            SchoolCode = SchoolCode,
                            Username = "",
                            Usertype = "",
                            AppAccessId = AppId
                        });
                        objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                        objResponseNotificationMessageBO.RecordCount = 0;
                        objResponseNotificationMessageBO.responseMessage = "OTP sent successfully";
                        objResponseNotificationMessageBO.responseCode = "1";
                        objResponseNotificationMessageBO.responseObject = objNotificationMessageList;
                    }
                    else
                    {
                        // As in the other senders, a failed send stores nothing and returns code
                        // "0".
                        SMSStatus = 0;
                        RCode = "0";
                        RMessage = "Message sending fail";

                        objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                        objResponseNotificationMessageBO.RecordCount = 0;
                        objResponseNotificationMessageBO.responseMessage = RMessage;
                        objResponseNotificationMessageBO.responseCode = RCode;
                    }
                }
                else
                {
                    RCode = "0";
                    RMessage = "SMS API not found";

                    objResponseNotificationMessageBO = new ResponseNotificationMessageBO();
                    objResponseNotificationMessageBO.RecordCount = 0;
                    objResponseNotificationMessageBO.responseMessage = RMessage;
                    objResponseNotificationMessageBO.responseCode = RCode;
                }

            }
            catch (Exception ex)
            {
                objResponseNotificationMessageBO.RecordCount = 0;
                objResponseNotificationMessageBO.responseMessage = ex.Message;
                objResponseNotificationMessageBO.responseCode = "0";
            }


            return objResponseNotificationMessageBO;
        }
        /// <summary>
        /// Draws four random bytes from the platform's cryptographic generator and maps them to a
        /// four-digit code.
        /// </summary>
        public int GenerateOPTRandomNo()
        {
            int min = 1000;
            int max = 9999;
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[4];
                generator.GetBytes(bytes);
                // The unsigned value modulo 8999 gives 0 to 8998, and adding 1000 gives 1000 to
                // 9998; for example 20000 % 8999 = 2002, giving 3002. The result always has four
                // digits.
                int r = min + (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(max - min));
                return r;
            }
        }
        /// <summary>
        /// Fetches SMS gateway credentials for the given id. Callers read the userName, Password
        /// and senderId columns of the first row. Any exception leaves the table empty, which
        /// callers treat as "SMS API not found".
        /// </summary>
        private DataTable returnSMSApiCredential(int BranchId)
        {
            DataTable dtAPI = new DataTable();
            try
            {
                Hashtable hstbl = new Hashtable();
                string ConnectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(ConnectionString, true);
                SpParameters SQLPARAM = new SpParameters(RdbmsType.SqlServer);
                SQLPARAM.Add("@BranchId", System.Data.DbType.Int32, BranchId, ParameterDirection.Input);
                // The id is sent as @BranchId to the credential procedure, and the returned table
                // replaces the empty one created above.
                dtAPI = cmd.ExecuteDataTable(CommandType.StoredProcedure, "PTCSMS.prGetSMSApiCredential", SQLPARAM);
            }
            catch (Exception ex)
            {

            }
            // The caller gets either the procedure's table or the empty table from the start,
            // never an exception.
            return dtAPI;
        }
        public List<NotificationMessageBO> objNotificationMessageList = new List<NotificationMessageBO>();
        /// <summary>
        /// Backing field for _getInstance; it is static, so every caller of that property shares
        /// one instance for the life of the application domain.
        /// </summary>
        private static NotificationMessage objectNotificationMessage;
    }
}
