/*
 * Sends parent-app notifications to the students on a transport round and then records them in the
 * database. Each public method runs the same sequence. A private helper runs a stored procedure to
 * fetch one row per student. The method builds an eight-column DataTable with one "Not Sent" row
 * per student and passes it to CommonSMSFunction.CheckNotificationDetails. It then saves the same
 * table through SaveNotificationsForTransport as a structured parameter. Finally it returns a code
 * and message. Every database call reads its connection string from the ASP.NET Application state,
 * so these methods must run inside an HTTP request.
 */
using BusinessLayer.CommonClass;
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Web;
using dal;
using System.Configuration;
using BusinessLayer.RALVINEX.API;
using Newtonsoft.Json;
using BusinessLayer.Transport.BO;

namespace BusinessLayer.Transport.API
{
    /// <summary>
    /// Stateless apart from the lazily created shared instance; each call opens its own command
    /// executor and parameter set.
    /// </summary>
    public class SendTransportNotification
    {
        static SendTransportNotification objSendTransportNotification;
        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static SendTransportNotification _getInstance
        {
            get
            {
                if (objSendTransportNotification == null)
                {
                    objSendTransportNotification = new SendTransportNotification();
                }

                return objSendTransportNotification;
            }
        }

        /// <summary>
        /// Fetches the students for a round through GetStudentsByRoundId;
        /// SendNotificationToNextTerminalStudents reads the result by column position, so the
        /// procedure's column order must stay fixed.
        /// </summary>
        private DataSet returnNextTerminalStudentRecord(int trsRouteId)
        {
            Hashtable objHashTable = new Hashtable();
            // The Application "Setting" entry must be a Hashtable holding "ConnectionString"; if
            // it is absent, the cast or lookup throws.
            CommandExecutor ObjCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

            DataSet ObjDataSet1 = new DataSet();
            // Names the single result table; callers ignore this name and read Tables[0] instead.
            string[] table1 = { "NextTwoTerminalStudents" };

            SpParameters ObjSpParameters1 = new SpParameters(RdbmsType.SqlServer);

            ObjSpParameters1.Add("@TrsRoundId", DbType.Int32, trsRouteId, ParameterDirection.Input);
            ObjSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            ObjSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

            ObjCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentsByRoundId"
                , ObjDataSet1, table1, ObjSpParameters1);

            string StrProcReResult1;
            string StrProcReMsg;

            StrProcReResult1 = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rcode"));
            StrProcReMsg = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rmessage"));

            // The @Rcode and @Rmessage outputs are read above but not returned, so callers only
            // see the rows.
            return ObjDataSet1;

        }

        /// <summary>
        /// Same shape as returnNextTerminalStudentRecord, but it calls GetRemainingTerminalStudents
        /// and also passes the delay in minutes.
        /// </summary>
        private DataSet returnNextTerminalStudentRecordInEmergency(int trsRouteId, int delayTime)
        {
            Hashtable objHashTable = new Hashtable();
            CommandExecutor ObjCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

            DataSet ObjDataSet1 = new DataSet();
            string[] table1 = { "NextTwoTerminalStudents" };

            SpParameters ObjSpParameters1 = new SpParameters(RdbmsType.SqlServer);

            ObjSpParameters1.Add("@TrsRoundId", DbType.Int32, trsRouteId, ParameterDirection.Input);
            ObjSpParameters1.Add("@DelayInMinute", DbType.Int32, delayTime, ParameterDirection.Input);
            ObjSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            ObjSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

            ObjCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetRemainingTerminalStudents"
                , ObjDataSet1, table1, ObjSpParameters1);

            string StrProcReResult1;
            string StrProcReMsg;

            StrProcReResult1 = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rcode"));
            StrProcReMsg = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rmessage"));

            return ObjDataSet1;

        }
        public ResponseSendTransportNotificationBO SendManualNotificationToNextTerminalStudents(SendTransportNotificationBO objSendNotificationBO)
        {
            ResponseSendTransportNotificationBO objResponseSendNotification = new ResponseSendTransportNotificationBO();
            try
            {
                DataTable responseList = new DataTable();
                DataSet sentResponse = new DataSet();
                // Column order matters: rows are added positionally below, and the whole table is
                // passed as a structured parameter, so the order must match the table type that
                // SaveNotificationsForTransport expects.
                responseList.Columns.Add("StudentId");
                responseList.Columns.Add("StudentName");
                responseList.Columns.Add("PageUrl");
                responseList.Columns.Add("SentNotification");
                responseList.Columns.Add("NotificationResponse");
                responseList.Columns.Add("message");
                responseList.Columns.Add("Title");
                responseList.Columns.Add("ParentId");

                // This parameter set is separate from the helper's and is filled only in the save
                // step further down.
                SpParameters ObjSpParameters1 = new SpParameters(RdbmsType.SqlServer);
                DataSet ObjDataSet1 = new DataSet();
                ObjDataSet1 = returnNextTerminalStudentRecordInEmergency(objSendNotificationBO.TrsRoundId, objSendNotificationBO.DelayInMinute);

                // Reading Tables[0] assumes the procedure returned at least one result set;
                // otherwise this throws and the catch block reports the error.
                if (ObjDataSet1.Tables[0].Rows.Count > 0)
                {
                    DataTable RecordTable = new DataTable();
                    RecordTable = ObjDataSet1.Tables[0];
                    // Branch is taken from column 7 of the first row only and applied to the whole
                    // batch, so all rows are treated as one branch.
                    int BranchId = Convert.ToInt32(RecordTable.Rows[0][7]);
                    for (int j = 0; j < RecordTable.Rows.Count; j++)
                    {
                        string TerminalTime = Convert.ToString(RecordTable.Rows[j][3]);
                        string ArrivalTime = Convert.ToString(RecordTable.Rows[j][4]);
                        string ChildRouteId = Convert.ToString(RecordTable.Rows[j][6]);
                        string message = objSendNotificationBO.Message;
                        // Positional values: student id (col 0), name (col 1), page URL, sent flag
                        // 0, status "Not Sent", message, title and parent id (col 2).
                        responseList.Rows.Add(RecordTable.Rows[j][0], RecordTable.Rows[j][1], objSendNotificationBO.PageUrl, 0, "Not Sent", message, objSendNotificationBO.Title, RecordTable.Rows[j][2]);
                    }
                    // Each record row adds one row here, so this is true whenever the branch above
                    // was entered.
                    if (responseList.Rows.Count > 0)
                    {
                        CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                        sentResponse = objCommonSMSFunction.CheckNotificationDetails(responseList, objSendNotificationBO.Title, "ParentApp", BranchId, objSendNotificationBO.PageUrl);
                    }
                    // The count comes from the first table returned by CheckNotificationDetails,
                    // not from responseList. If that DataSet has no tables, this throws into the
                    // catch.
                    objResponseSendNotification.recordCount = sentResponse.Tables[0].Rows.Count;

                    Hashtable objHashTable = new Hashtable();
                    CommandExecutor ObjCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                    // The save procedure receives branch-level "Transport" as its action. The page
                    // URL parameter is blank here; the per-row URL travels inside @ResponseList.
                    ObjSpParameters1.Add("@Action", DbType.String, "Transport", ParameterDirection.Input);
                    ObjSpParameters1.Add("@CreatedBy", DbType.Int32, objSendNotificationBO.CreatedBy, ParameterDirection.Input);
                    ObjSpParameters1.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@PageUrl", DbType.String, "", ParameterDirection.Input);
                    // Passes the locally built responseList, the same DataTable object that was
                    // handed to CheckNotificationDetails.
                    ObjSpParameters1.AddSQL("@ResponseList", SqlDbType.Structured
                        , responseList, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    ObjSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    ObjSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    ObjCommandExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SaveNotificationsForTransport]"
                    , ObjSpParameters1);

                    string StrProcReResult1;
                    string StrProcReMsg;

                    StrProcReResult1 = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rcode"));
                    StrProcReMsg = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rmessage"));
                    // Only code "1" prefixes the count. For example, recordCount 3 and @Rmessage
                    // "Saved" give "3 Saved".
                    if (StrProcReResult1 == "1")
                    {
                        objResponseSendNotification.responseMessage = objResponseSendNotification.recordCount.ToString() + " " + StrProcReMsg;
                    }
                    else
                    {
                        objResponseSendNotification.responseMessage = StrProcReMsg;
                    }
                    objResponseSendNotification.responseCode = StrProcReResult1;
                }
                else
                {
                    // An empty result is reported with code "0" without calling the sender or the
                    // save procedure.
                    objResponseSendNotification.responseMessage = "Record Not Found";
                    objResponseSendNotification.responseCode = "0";
                }
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace();
                // Any exception, including missing tables or settings, becomes code "0" with the
                // exception text as the message.
                objResponseSendNotification.responseCode = "0";
                objResponseSendNotification.responseMessage = err.Message;
            }
            return objResponseSendNotification;
        }

        private DataSet returnStudentRecordByRouteId(int trsRouteId)
        {
            Hashtable objHashTable = new Hashtable();
            CommandExecutor ObjCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

            DataSet ObjDataSet1 = new DataSet();
            string[] table1 = { "NextTwoTerminalStudents" };

            SpParameters ObjSpParameters1 = new SpParameters(RdbmsType.SqlServer);

            ObjSpParameters1.Add("@TrsRoundId", DbType.Int32, trsRouteId, ParameterDirection.Input);
            ObjSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            ObjSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

            ObjCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAllStudentsByRoundId]"
                , ObjDataSet1, table1, ObjSpParameters1);

            string StrProcReResult1;
            string StrProcReMsg;

            StrProcReResult1 = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rcode"));
            StrProcReMsg = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rmessage"));

            return ObjDataSet1;

        }

        /// <summary>
        /// Builds a fixed "bus reached terminal" message for each student on the round. It sends
        /// the messages under the title "Parents App" and saves them. It stops with "Last Terminal
        /// Not Found" when the first row has no terminal name.
        /// </summary>
        public ResponseSendTransportNotificationBO SendNotificationToNextTerminalStudents(int TrsRoute, int CreatedBy)
        {
            ResponseSendTransportNotificationBO objResponseSendNotification = new ResponseSendTransportNotificationBO();
            try
            {
                DataTable responseList = new DataTable();
                DataSet sentResponse = new DataSet();
                responseList.Columns.Add("StudentId");
                responseList.Columns.Add("StudentName");
                responseList.Columns.Add("PageUrl");
                responseList.Columns.Add("SentNotification");
                responseList.Columns.Add("NotificationResponse");
                responseList.Columns.Add("message");
                responseList.Columns.Add("Title");
                responseList.Columns.Add("ParentId");

                SpParameters ObjSpParameters1 = new SpParameters(RdbmsType.SqlServer);
                DataSet ObjDataSet1 = new DataSet();
                ObjDataSet1 = returnNextTerminalStudentRecord(TrsRoute);

                if (ObjDataSet1.Tables[0].Rows.Count > 0)
                {
                    DataTable RecordTable = new DataTable();
                    RecordTable = ObjDataSet1.Tables[0];
                    // In this result set, branch is read from column 7 of the first row.
                    int BranchId = Convert.ToInt32(RecordTable.Rows[0][7]);
                    // Only the first row is checked. A database null converts to "", and a literal
                    // "NULL" string is caught by the first test.
                    if (Convert.ToString(RecordTable.Rows[0][3]) == "NULL" || Convert.ToString(RecordTable.Rows[0][3]) == "")
                    {
                        objResponseSendNotification.responseMessage = "Last Terminal Not Found";
                        objResponseSendNotification.responseCode = "0";
                    }
                    else
                    {
                        for (int j = 0; j < RecordTable.Rows.Count; j++)
                        {
                            // Columns 3, 4 and 6 hold terminal name, terminal time and arrival
                            // time. For example, "Main Gate", "07:40" and "07:55" produce "Dear
                            // User, The Bus has Reached Main Gate at (07:40) and will be arriving
                            // to you at (07:55). If traffic smooth."
                            string TerminalName = Convert.ToString(RecordTable.Rows[j][3]);
                            string TerminalTime = Convert.ToString(RecordTable.Rows[j][4]);
                            string ArrivalTime = Convert.ToString(RecordTable.Rows[j][6]);
                            string message = "Dear User, The Bus has Reached " + TerminalName + " at (" + TerminalTime + ") and will be arriving to you at (" + ArrivalTime + "). If traffic smooth.";
                            // The page URL is blank and the title is fixed; the remaining
                            // positions match the manual method's row layout.
                            responseList.Rows.Add(RecordTable.Rows[j][0], RecordTable.Rows[j][1], "", 0, "Not Sent", message, "Parents App", RecordTable.Rows[j][2]);
                        }
                        if (responseList.Rows.Count > 0)
                        {
                            CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                            // Title and page URL here match the values written into each row.
                            sentResponse = objCommonSMSFunction.CheckNotificationDetails(responseList, "Parents App", "ParentApp", BranchId, "");
                        }
                        // This can throw into the catch if the sender returns a DataSet without
                        // tables.
                        objResponseSendNotification.recordCount = sentResponse.Tables[0].Rows.Count;

                        Hashtable objHashTable = new Hashtable();
                        CommandExecutor ObjCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                        ObjSpParameters1.Add("@Action", DbType.String, "Transport", ParameterDirection.Input);
                        ObjSpParameters1.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                        ObjSpParameters1.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                        ObjSpParameters1.Add("@PageUrl", DbType.String, "", ParameterDirection.Input);
                        // Passes the same responseList built above, in the eight-column order the
                        // table type expects.
                        ObjSpParameters1.AddSQL("@ResponseList", SqlDbType.Structured, responseList, ParameterDirection.Input);
                        ObjSpParameters1.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                        ObjSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        ObjSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                        ObjCommandExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SaveNotificationsForTransport]"
                        , ObjSpParameters1);

                        string StrProcReResult1;
                        string StrProcReMsg;

                        StrProcReResult1 = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rcode"));
                        StrProcReMsg = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rmessage"));
                        // For code "1", the message is the count plus the procedure's message; for
                        // any other code, it is the procedure's message alone.
                        if (StrProcReResult1 == "1")
                        {
                            objResponseSendNotification.responseMessage = objResponseSendNotification.recordCount.ToString() + " " + StrProcReMsg;
                        }
                        else
                        {
                            objResponseSendNotification.responseMessage = StrProcReMsg;
                        }
                        objResponseSendNotification.responseCode = StrProcReResult1;
                    }
                }
                else
                {
                    // Reached only when the fetch returns no rows; "Last Terminal Not Found" above
                    // is a separate case with rows present.
                    objResponseSendNotification.responseMessage = "Record Not Found";
                    objResponseSendNotification.responseCode = "0";
                }
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace();
                objResponseSendNotification.responseCode = "0";
                objResponseSendNotification.responseMessage = err.Message;
            }
            return objResponseSendNotification;
        }


        /// <summary>
        /// Tells every student on the round that the bus has started, using
        /// GetAllStudentsByRoundId. Unlike the terminal method, it does no terminal-name check.
        /// </summary>
        public ResponseSendTransportNotificationBO SendBusStartNotificationToStudents(int TrsRoute, int CreatedBy)
        {
            ResponseSendTransportNotificationBO objResponseSendNotification = new ResponseSendTransportNotificationBO();
            try
            {
                DataTable responseList = new DataTable();
                DataSet sentResponse = new DataSet();
                responseList.Columns.Add("StudentId");
                responseList.Columns.Add("StudentName");
                responseList.Columns.Add("PageUrl");
                responseList.Columns.Add("SentNotification");
                responseList.Columns.Add("NotificationResponse");
                responseList.Columns.Add("message");
                responseList.Columns.Add("Title");
                responseList.Columns.Add("ParentId");

                SpParameters ObjSpParameters1 = new SpParameters(RdbmsType.SqlServer);
                DataSet ObjDataSet1 = new DataSet();
                ObjDataSet1 = returnStudentRecordByRouteId(TrsRoute);

                if (ObjDataSet1.Tables[0].Rows.Count > 0)
                {
                    DataTable RecordTable = new DataTable();
                    RecordTable = ObjDataSet1.Tables[0];
                    // This procedure's layout differs: branch comes from column 4 of the first
                    // row, not column 7.
                    int BranchId = Convert.ToInt32(RecordTable.Rows[0][4]);
                    for (int j = 0; j < RecordTable.Rows.Count; j++)
                    {
                        // Column 6 holds the expected time. For example, "07:55" yields "Dear
                        // User, The Bus on your route has started and will reach you at (07:55).
                        // If traffic smooth."
                        string TerminalTime = Convert.ToString(RecordTable.Rows[j][6]);
                        string message = "Dear User, The Bus on your route has started and will reach you at (" + TerminalTime + "). If traffic smooth.";
                        // Student id, name and parent id come from columns 0, 1 and 2, as in the
                        // other methods.
                        responseList.Rows.Add(RecordTable.Rows[j][0], RecordTable.Rows[j][1], "", 0, "Not Sent", message, "Parents App", RecordTable.Rows[j][2]);
                    }
                    if (responseList.Rows.Count > 0)
                    {
                        CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                        sentResponse = objCommonSMSFunction.CheckNotificationDetails(responseList, "Parents App", "ParentApp", BranchId, "");
                    }
                    // The count is from the sender's first returned table; an empty DataSet makes
                    // this throw into the catch.
                    objResponseSendNotification.recordCount = sentResponse.Tables[0].Rows.Count;

                    Hashtable objHashTable = new Hashtable();
                    CommandExecutor ObjCommandExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);


                    ObjSpParameters1.Add("@Action", DbType.String, "Transport", ParameterDirection.Input);
                    ObjSpParameters1.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    ObjSpParameters1.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    ObjSpParameters1.Add("@PageUrl", DbType.String, "", ParameterDirection.Input);
                    // The structured parameter must keep the same eight-column order used by the
                    // other two methods.
                    ObjSpParameters1.AddSQL("@ResponseList", SqlDbType.Structured, responseList, ParameterDirection.Input);
                    ObjSpParameters1.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    ObjSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    ObjSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    ObjCommandExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SaveNotificationsForTransport]"
                    , ObjSpParameters1);

                    string StrProcReResult1;
                    string StrProcReMsg;

                    StrProcReResult1 = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rcode"));
                    StrProcReMsg = Convert.ToString(ObjSpParameters1.GetOutputParamValue("@Rmessage"));
                    if (StrProcReResult1 == "1")
                    {
                        objResponseSendNotification.responseMessage = objResponseSendNotification.recordCount.ToString() + " " + StrProcReMsg;
                    }
                    else
                    {
                        objResponseSendNotification.responseMessage = StrProcReMsg;
                    }
                    // Code "1" means the save succeeded and the message is prefixed with the
                    // count; any other value is passed through unchanged.
                    objResponseSendNotification.responseCode = StrProcReResult1;
                }
                else
                {
                    objResponseSendNotification.responseMessage = "Record Not Found";
                    objResponseSendNotification.responseCode = "0";
                }
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace();
                // Exceptions are turned into code "0" and the exception message instead of
                // propagating to the caller.
                objResponseSendNotification.responseCode = "0";
                objResponseSendNotification.responseMessage = err.Message;
            }
            return objResponseSendNotification;
        }
    }
}
