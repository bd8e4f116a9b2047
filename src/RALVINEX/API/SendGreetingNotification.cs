/*
 * Sends app notifications (greetings, birthdays, quiz alerts and results, and caller-supplied
 * messages) and records the outcome in the database. Each public method follows the same path: a
 * private helper or inline call runs a lookup procedure for recipients, the rows are turned into a
 * notification table with per-recipient text, the table goes to CommonSMSFunction or dal.SendSMS
 * for sending, and most methods then pass the same table to a save procedure whose @Rcode and
 * @Rmessage become the reply. The connection string is read from the "Setting" hashtable in
 * HttpContext.Current.Application, so every call must run inside a web request. Every public send
 * method catches its own exceptions and turns them into responseCode "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Each send method works only from its argument, its local tables and the database. None of
    /// them reads or writes instance fields, so the shared instance from _getInstance and a freshly
    /// created object behave the same.
    /// </summary>
    public class SendGreetingNotification
    {
        /// <summary>
        /// Starts as null and is filled on the first read of _getInstance. Being static, it then
        /// keeps that one object for the life of the application domain.
        /// </summary>
        static SendGreetingNotification objSendGreetingNotification;
        /// <summary>
        /// Creates the instance on first access and returns the same object on every later access.
        /// </summary>
        public static SendGreetingNotification _getInstance
        {
            get
            {
                if (objSendGreetingNotification == null)
                {
                    objSendGreetingNotification = new SendGreetingNotification();
                }
                return objSendGreetingNotification;
            }
        }
        /// <summary>
        /// Runs GetAllGreetingAppMembers for one branch and action and returns the raw DataSet.
        /// SendGreetingAppNotification reads only Tables[0], using column 0 as the staff id and
        /// column 1 as the name. The output code and message are read back after the call, but only
        /// the DataSet reaches the caller.
        /// </summary>
        private DataSet returnStaffRecord(int branchId,string action)
        {
            dal.CommandExecutor objCommandExecutor;
            // HttpContext.Current is null outside a request, so this line throws when the class is
            // used from a background thread or a non-web host. The hashtable must contain a
            // "ConnectionString" entry holding a string.
            System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

            objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

            DataSet response = new DataSet();
            // The single name goes with the one result set the caller expects. The caller reaches
            // that table by index, not by this name.
            String[] tableNames = { "Staff Master" };
            string responseCode;
            string responseMessage;

            SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);
            objSpParameters.Add("@Action", System.Data.DbType.String, action, System.Data.ParameterDirection.Input);
            objSpParameters.Add("@BranchId", System.Data.DbType.Int32, branchId, System.Data.ParameterDirection.Input);
            // The output parameters are registered before execution so the procedure can fill
            // them. GetOutputParamValue can read them only after ExecuteDataSet has run.
            objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
            objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


            objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetAllGreetingAppMembers", response, tableNames, objSpParameters);
            responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
            responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

            return response;
        }
        /// <summary>
        /// Sends the greeting text to every staff member that GetAllGreetingAppMembers returns for
        /// the given BranchId and Action. It then saves the send results through
        /// SaveNotificationsForGreetingApp. The reply carries the save procedure's code, its
        /// message prefixed with the sent-row count on success, and that count.
        /// </summary>
        public ResponseSendGreetingNotificationBO SendGreetingAppNotification(SendGreetingNotificationBO objSendNotificationBO)
        {

            ResponseSendGreetingNotificationBO responseobj = new ResponseSendGreetingNotificationBO();
            try
            {

                DataTable dtStaffList = new DataTable();
                DataSet ResponseNotification = new DataSet();

                // These seven columns, in this order, form the table later passed as
                // @ResponseList. A table-valued parameter built from a DataTable is matched to the
                // server table type by column position, so any added, removed or reordered column
                // must also change the type the save procedure uses.
                dtStaffList.Columns.Add("StaffId");
                dtStaffList.Columns.Add("StaffName");
                dtStaffList.Columns.Add("UsedApp");
                dtStaffList.Columns.Add("SentNotification");
                dtStaffList.Columns.Add("NotificationResponse");
                dtStaffList.Columns.Add("message");
                dtStaffList.Columns.Add("Title");

                // This parameter set is created now but filled only after sending, so the save
                // call receives the table as it stands after CommonSMSFunction has had it.
                SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);

                DataSet ds = new DataSet();
                // Action and BranchId come straight from the request, so they decide which staff
                // rows the lookup procedure selects.
                ds = returnStaffRecord(objSendNotificationBO.BranchId, objSendNotificationBO.Action);

                DataTable dt = new DataTable();
                // If the procedure returns no result set, Tables[0] throws and the method ends in
                // the catch block with code "0".
                dt = ds.Tables[0];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Replaces every "{user}" in the template with column 1 of the row. For
                    // example, "Good morning {user}" with column 1 "Staff1" becomes "Good morning
                    // Staff1". A DBNull name converts to an empty string, so the placeholder just
                    // disappears. A null template throws here.
                    string Message = objSendNotificationBO.Message.Replace("{user}", Convert.ToString(dt.Rows[i][1]));

                    // Each row starts with UsedApp "Y", SentNotification "0" and
                    // NotificationResponse "Not Sent". These are the initial values handed to the
                    // send helper, and the save procedure gets the same table afterwards.
                    dtStaffList.Rows.Add(dt.Rows[i][0], dt.Rows[i][1], "Y", "0", "Not Sent", Message, objSendNotificationBO.Title);
                }
                // With no recipients the send helper is skipped and ResponseNotification stays the
                // empty DataSet created above. Reading Tables[0] on the next line then throws, and
                // the catch block reports code "0" with the exception text.
                if (dtStaffList.Rows.Count > 0)
                {
                    CommonSMSFunction objcommon = new CommonSMSFunction();
                    // The two string arguments select the "Greeting App" channel with type "app".
                    // The first table of the returned DataSet supplies the count reported to the
                    // caller.
                    ResponseNotification = objcommon.SendStaffSMSAndNotificationNew(dtStaffList, "Greeting App", "app", objSendNotificationBO.BranchId, objSendNotificationBO.PageUrl);
                }

                // The count comes from the send helper's first result table, not from dtStaffList.
                // It reflects whatever rows that helper returns.
                responseobj.recordCount = ResponseNotification.Tables[0].Rows.Count;

                System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCommandExecutor;
                objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

                objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, objSendNotificationBO.CreatedBy, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objSendNotificationBO.BranchId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@PageUrl", System.Data.DbType.String, objSendNotificationBO.PageUrl, System.Data.ParameterDirection.Input);
                // The same dtStaffList object that went to the send helper is passed here as a
                // structured parameter. The saved rows are therefore whatever that table holds
                // after sending.
                objSpParameters.AddSQL("@ResponseList", SqlDbType.Structured, dtStaffList, System.Data.ParameterDirection.Input);
                // The client IP reported by CommonMethods.GetIPAddress is stored with the saved
                // batch. It is evaluated at this point in the request.
                objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                // Saves the batch. Any database error thrown here skips the response mapping below
                // and is reported through the catch block, even though sending has already
                // happened.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[SaveNotificationsForGreetingApp]", objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // The code is compared as a string, so only an output value that converts to
                // exactly "1" counts as success. For example, recordCount 12 and @Rmessage
                // "Notification Sent" give "12 Notification Sent". Any other code passes @Rmessage
                // through unchanged.
                if (responseCode == "1")
                {
                    responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " " + responseMessage;
                }
                else
                {
                    responseobj.responseMessage = responseMessage;
                }

                responseobj.responseCode = responseCode;
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                // A failure in the lookup, send or save step lands here. recordCount keeps
                // whatever value it had when the exception was thrown, so a send that succeeded
                // followed by a failed save still reports its count with code "0".
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
            }

            return responseobj;
        }

        /// <summary>
        /// Runs GetGreetingAppGroupMembers for a branch and action. The caller uses column 0 as the
        /// recipient id, column 1 for "{user}" and column 3 for "{member}", so the procedure's
        /// result must supply at least four columns.
        /// </summary>
        private DataSet returnGroupMemberstodaywishRecord(int branchId, string action)
        {
            dal.CommandExecutor objCommandExecutor;
            System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

            objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

            DataSet response = new DataSet();
            String[] tableNames = { "GroupStaff" };
            string responseCode;
            string responseMessage;

            SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);
            objSpParameters.Add("@Action", System.Data.DbType.String, action, System.Data.ParameterDirection.Input);
            objSpParameters.Add("@BranchId", System.Data.DbType.Int32, branchId, System.Data.ParameterDirection.Input);
            objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
            objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


            objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetGreetingAppGroupMembers", response, tableNames, objSpParameters);
            responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
            responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

            return response;
        }
        /// <summary>
        /// Follows the same fetch, send and save sequence as SendGreetingAppNotification. The
        /// differences are that the recipients come from GetGreetingAppGroupMembers and the
        /// template may also contain "{member}". The results go to the same
        /// SaveNotificationsForGreetingApp procedure with the same seven-column table layout.
        /// </summary>
        public ResponseSendGreetingNotificationBO SendGreetingAppGroupMemberNotification(SendGreetingNotificationBO objSendNotificationBO)
        {

            ResponseSendGreetingNotificationBO responseobj = new ResponseSendGreetingNotificationBO();
            try
            {

                DataTable dtStaffList = new DataTable();
                DataSet ResponseNotification = new DataSet();

                dtStaffList.Columns.Add("StaffId");
                dtStaffList.Columns.Add("StaffName");
                dtStaffList.Columns.Add("UsedApp");
                dtStaffList.Columns.Add("SentNotification");
                dtStaffList.Columns.Add("NotificationResponse");
                dtStaffList.Columns.Add("message");
                dtStaffList.Columns.Add("Title");

                SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);

                DataSet ds = new DataSet();
                ds = returnGroupMemberstodaywishRecord(objSendNotificationBO.BranchId, objSendNotificationBO.Action);

                DataTable dt = new DataTable();
                dt = ds.Tables[0];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The two replacements run in sequence on the template. For example, "Hi
                    // {user}, wish {member} today" with column 1 "Staff1" and column 3 "Staff2"
                    // becomes "Hi Staff1, wish Staff2 today". If the row has fewer than four
                    // columns, indexing column 3 throws and the catch block reports it.
                    string Message = objSendNotificationBO.Message.Replace("{user}", Convert.ToString(dt.Rows[i][1])).Replace("{member}", Convert.ToString(dt.Rows[i][3]));
                    
                    dtStaffList.Rows.Add(dt.Rows[i][0], dt.Rows[i][1], "Y", "0", "Not Sent", Message, objSendNotificationBO.Title);
                }
                if (dtStaffList.Rows.Count > 0)
                {
                    CommonSMSFunction objcommon = new CommonSMSFunction();
                    ResponseNotification = objcommon.SendStaffSMSAndNotificationNew(dtStaffList, "Greeting App", "app", objSendNotificationBO.BranchId, objSendNotificationBO.PageUrl);
                }

                // As in the staff version, an empty recipient list leaves ResponseNotification
                // without tables. This line then throws and the method returns code "0".
                responseobj.recordCount = ResponseNotification.Tables[0].Rows.Count;

                System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCommandExecutor;
                objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

                objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, objSendNotificationBO.CreatedBy, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objSendNotificationBO.BranchId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@PageUrl", System.Data.DbType.String, objSendNotificationBO.PageUrl, System.Data.ParameterDirection.Input);
                objSpParameters.AddSQL("@ResponseList", SqlDbType.Structured, dtStaffList, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[SaveNotificationsForGreetingApp]", objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (responseCode == "1")
                {
                    responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " " + responseMessage;
                }
                else
                {
                    responseobj.responseMessage = responseMessage;
                }

                responseobj.responseCode = responseCode;
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
            }

            return responseobj;
        }
        
        /// <summary>
        /// Runs GetAllStudentBirthdayByBranch and returns its DataSet.
        /// SendStudentBirthdayNotification uses column 0 as the student id, column 1 as the name
        /// and column 2 as the parent id.
        /// </summary>
        private DataSet returnStudentBirthdayRecord(int branchId, string action)
        {
            dal.CommandExecutor objCommandExecutor;
            System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

            objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

            DataSet response = new DataSet();
            String[] tableNames = { "Student Master" };
            string responseCode;
            string responseMessage;

            SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);
            objSpParameters.Add("@Action", System.Data.DbType.String, action, System.Data.ParameterDirection.Input);
            objSpParameters.Add("@BranchId", System.Data.DbType.Int32, branchId, System.Data.ParameterDirection.Input);
            objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
            objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


            objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetAllStudentBirthdayByBranch", response, tableNames, objSpParameters);
            responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
            responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

            return response;
        }
        /// <summary>
        /// Sends a birthday message to each student that GetAllStudentBirthdayByBranch returns. The
        /// results are stored through SaveNotificationsForParentsAppBirthday. When the lookup finds
        /// no rows, nothing is sent or saved and the reply is "Record Not Found" with code "0".
        /// </summary>
        public ResponseSendGreetingNotificationBO SendStudentBirthdayNotification(SendGreetingNotificationBO objSendNotificationBO)
        {

            ResponseSendGreetingNotificationBO responseobj = new ResponseSendGreetingNotificationBO();
            try
            {

                DataTable dtStaffList = new DataTable();
                DataSet ResponseNotification = new DataSet();

                // This eight-column layout differs from the greeting table: the third column holds
                // the page URL and the eighth holds the parent id. The save procedure's table type
                // must match this order by position.
                dtStaffList.Columns.Add("StudentId");
                dtStaffList.Columns.Add("StudentName");
                dtStaffList.Columns.Add("PageUrl");
                dtStaffList.Columns.Add("SentNotification");
                dtStaffList.Columns.Add("NotificationResponse");
                dtStaffList.Columns.Add("message");
                dtStaffList.Columns.Add("Title");
                dtStaffList.Columns.Add("ParentId");

                SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);

                DataSet ds = new DataSet();
                ds = returnStudentBirthdayRecord(objSendNotificationBO.BranchId, objSendNotificationBO.Action);

                // Checking the row count before building the table means an empty result returns
                // the "Record Not Found" reply instead of failing on an empty response DataSet.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = new DataTable();
                    dt = ds.Tables[0];

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string Message = objSendNotificationBO.Message.Replace("{user}", Convert.ToString(dt.Rows[i][1]));

                        // The request's PageUrl fills the third column of every row, and column 2
                        // of the lookup row becomes ParentId. Each row starts as "0" and "Not
                        // Sent", like the greeting rows.
                        dtStaffList.Rows.Add(dt.Rows[i][0], dt.Rows[i][1], objSendNotificationBO.PageUrl, "0", "Not Sent", Message, objSendNotificationBO.Title, dt.Rows[i][2]);
                    }

                    if (dtStaffList.Rows.Count > 0)
                    {
                        CommonSMSFunction objcommon = new CommonSMSFunction();
                        // Uses CheckNotificationDetails with the "Parents App" and "ParentApp"
                        // names instead of the staff send helper. Its first result table sets
                        // recordCount.
                        ResponseNotification = objcommon.CheckNotificationDetails(dtStaffList, "Parents App", "ParentApp", objSendNotificationBO.BranchId, objSendNotificationBO.PageUrl);
                    }

                    responseobj.recordCount = ResponseNotification.Tables[0].Rows.Count;

                    System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

                    CommandExecutor objCommandExecutor;
                    objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

                    // Unlike the greeting save, this procedure also receives @Action, so it can
                    // tell which kind of batch is being stored.
                    objSpParameters.Add("@Action", System.Data.DbType.String, objSendNotificationBO.Action, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, objSendNotificationBO.CreatedBy, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objSendNotificationBO.BranchId, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@PageUrl", System.Data.DbType.String, objSendNotificationBO.PageUrl, System.Data.ParameterDirection.Input);
                    objSpParameters.AddSQL("@ResponseList", SqlDbType.Structured, dtStaffList, System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                    objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                    objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                    // The same save procedure is used by SendStudentAppNotification, so changes to
                    // its parameters or table type affect both methods.
                    objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[SaveNotificationsForParentsAppBirthday]", objSpParameters);
                    string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                    if (responseCode == "1")
                    {
                        responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " " + responseMessage;
                    }
                    else
                    {
                        responseobj.responseMessage = responseMessage;
                    }

                    responseobj.responseCode = responseCode;
                }
                else
                {
                    // Only reached when the lookup returned zero rows. recordCount is not set on
                    // this path.
                    responseobj.responseMessage = "Record Not Found";
                    responseobj.responseCode = "0";
                }


                

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
            }

            return responseobj;
        }

        /// <summary>
        /// Runs Quiz.GetAllSchoolStudentsForQuiz with only an action, with no branch filter. The
        /// whole first result table is handed as-is to the quiz send helper, so its column layout
        /// is whatever that helper expects.
        /// </summary>
        private DataSet returnStudentRecordForQuiz(string action)
        {
            dal.CommandExecutor objCommandExecutor;
            System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

            objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

            DataSet response = new DataSet();
            String[] tableNames = { "Quiz Students" };
            string responseCode;
            string responseMessage;

            SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);
            objSpParameters.Add("@Action", System.Data.DbType.String, action, System.Data.ParameterDirection.Input);
            objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
            objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


            objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Quiz.GetAllSchoolStudentsForQuiz", response, tableNames, objSpParameters);
            responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
            responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

            return response;
        }

        /// <summary>
        /// Sends one quiz notification, with the same title, message and page URL, to every student
        /// from the quiz lookup. Nothing is written to a save procedure. The reply depends only on
        /// how many rows the send helper returns.
        /// </summary>
        public ResponseSendGreetingNotificationBO SendQuizNotificationToStudents(SendGreetingNotificationBO objSendNotificationBO)
        {

            ResponseSendGreetingNotificationBO responseobj = new ResponseSendGreetingNotificationBO();
            try
            {
                DataSet ResponseNotification = new DataSet();

                DataSet ds = new DataSet();
                ds = returnStudentRecordForQuiz(objSendNotificationBO.Action);

                DataTable dt = new DataTable();
                dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    CommonSMSFunction objcommon = new CommonSMSFunction();
                    // Passes the lookup table directly, with no per-row text substitution. Title
                    // and Message are sent as given.
                    ResponseNotification = objcommon.sendToAllQuizNotification(dt, "Parents App", objSendNotificationBO.Title, objSendNotificationBO.Message, objSendNotificationBO.PageUrl);

                    responseobj.recordCount = ResponseNotification.Tables[0].Rows.Count;

                    // responseCode is "1" only when the send helper's first table has at least one
                    // row, and "0" otherwise.
                    if (responseobj.recordCount > 0)
                    {
                        responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " Notification Sent Successfully";
                        responseobj.responseCode = "1";
                    }
                    else
                    {
                        responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " Notification Sent Successfully";
                        responseobj.responseCode = "0";
                    }
                }
                else
                {
                    // Only reached when the lookup returned no students. The send helper is not
                    // called in this case.
                    responseobj.responseMessage = "Notification not Sent";
                    responseobj.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
            }

            return responseobj;
        }

        /// <summary>
        /// Notifies the students who took part in one quiz, selected by Action and ExamId through
        /// Quiz.GetParticipatedStudentsOfQuiz. The students are fetched inline rather than through
        /// a helper, sent through the same quiz send helper, and the outcome is not saved.
        /// </summary>
        public ResponseSendGreetingNotificationBO SendQuizResultNotification(SendGreetingNotificationBO objSendNotificationBO)
        {

            ResponseSendGreetingNotificationBO responseobj = new ResponseSendGreetingNotificationBO();
            try
            {
                dal.CommandExecutor objCommandExecutor;
                System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

                DataSet ResponseNotification = new DataSet();
                DataSet response = new DataSet();
                String[] tableNames = { "Partcipated Quiz Students" };

                SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);
                objSpParameters.Add("@Action", System.Data.DbType.String, objSendNotificationBO.Action, System.Data.ParameterDirection.Input);
                // ExamId comes from the request object, and only students linked to that exam are
                // returned.
                objSpParameters.Add("@ExamId", System.Data.DbType.Int32, objSendNotificationBO.ExamId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


                objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Quiz.GetParticipatedStudentsOfQuiz", response, tableNames, objSpParameters);

                DataTable dt = new DataTable();
                dt = response.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    CommonSMSFunction objcommon = new CommonSMSFunction();
                    // The participants table from the procedure is passed unchanged, together with
                    // the shared title, message and page URL.
                    ResponseNotification = objcommon.sendToAllQuizNotification(dt, "Parents App", objSendNotificationBO.Title, objSendNotificationBO.Message, objSendNotificationBO.PageUrl);

                    responseobj.recordCount = ResponseNotification.Tables[0].Rows.Count;

                    if (responseobj.recordCount > 0)
                    {
                        responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " Notification Sent Successfully";
                        responseobj.responseCode = "1";
                    }
                    else
                    {
                        responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " Notification Sent Successfully";
                        responseobj.responseCode = "0";
                    }
                }
                else
                {
                    responseobj.responseMessage = "Notification not Sent";
                    responseobj.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
            }

            return responseobj;
        }

        /// <summary>
        /// Runs Quiz.GetAllSchoolStudentsForQuizAutomatic and expects two result sets. The first
        /// holds students and the second holds app credentials, and the caller reads both by index.
        /// </summary>
        private DataSet returnStudentRecordForQuizAutomatically(string action)
        {
            dal.CommandExecutor objCommandExecutor;
            System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

            objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

            DataSet response = new DataSet();
            // The two names follow the order of the result sets. The caller relies on Tables[0]
            // for students and Tables[1] for credentials.
            String[] tableNames = { "Quiz Students", "App Credentials" };
            string responseCode;
            string responseMessage;

            SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);
            objSpParameters.Add("@Action", System.Data.DbType.String, action, System.Data.ParameterDirection.Input);
            objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
            objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);


            objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Quiz.GetAllSchoolStudentsForQuizAutomatic", response, tableNames, objSpParameters);
            responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
            responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

            return response;
        }
        /// <summary>
        /// Sends the automatic quiz notification through dal.SendSMS using the students and app
        /// credentials from one lookup. It then logs the run with its start and end times through
        /// Quiz.SaveAutomaticNotificationsForQuiz. The reply is based on the number of students
        /// fetched.
        /// </summary>
        public async Task<ResponseSendGreetingNotificationBO> SendAutoQuizNotificationToStudents(SendGreetingNotificationBO objSendNotificationBO)
        {

            ResponseSendGreetingNotificationBO response = new ResponseSendGreetingNotificationBO();
            try
            {
                // Records the clock time before the lookup in "h:mm:ss tt" form, for example
                // "3:07:45 PM". The AM/PM text follows the current culture. Only the time of day
                // is kept, not the date.
                string ApiCallTime = DateTime.Now.ToString("h:mm:ss tt");

                DataTable dtSMSMessageQueueResponse = new DataTable();
                
                DataSet dtRecSet = new DataSet();

                dtRecSet = returnStudentRecordForQuizAutomatically(objSendNotificationBO.Action);

                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];
                string ConnectionString = (string)htSetting["ConnectionString"];
                CommandExecutor objCommandExecutor;

                objCommandExecutor = new dal.CommandExecutor(ConnectionString, true);
                DataTable dtStaffList = new DataTable();
                DataTable dtAppCredentials = new DataTable();
                // If the procedure returns fewer than two result sets, reading Tables[1] throws
                // and the catch block returns code "0".
                dtStaffList = dtRecSet.Tables[0];
                dtAppCredentials = dtRecSet.Tables[1];
                if (dtStaffList.Rows.Count > 0)
                {
                    // This is the only awaited call. The request thread is released while sending
                    // runs, and execution resumes afterwards to log the run.
                    dtSMSMessageQueueResponse = await new dal.SendSMS().ReturnAutoQuizNotificationSentRecordNew(dtStaffList,dtAppCredentials, "Parents App",objSendNotificationBO.PageUrl, objSendNotificationBO.Title, objSendNotificationBO.Message);
                }
                else
                {
                    // Execution continues past this branch in both cases. The logging call below
                    // therefore runs even with zero students, and the final block then sets the
                    // response again.
                    response.responseMessage = "Notification not Sent";
                    response.responseCode = "0";
                }

                


                // The count is the number of students fetched, not a count of confirmed sends.
                response.recordCount = dtStaffList.Rows.Count;

                // Taken after the send finishes, so together with ApiCallTime it shows how long
                // the lookup and sending took.
                string ApiCallEndTime = DateTime.Now.ToString("h:mm:ss tt");

                objSpParameters.Add("@Title", System.Data.DbType.String, objSendNotificationBO.Title, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Message", System.Data.DbType.String, objSendNotificationBO.Message, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@PageUrl", System.Data.DbType.String, objSendNotificationBO.PageUrl, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@ApiCallTime", System.Data.DbType.String, ApiCallTime, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@ApiCallEndTime", System.Data.DbType.String, ApiCallEndTime, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@RecordCount", System.Data.DbType.String, response.recordCount, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Logs every run, including runs with no recipients. A failure here reaches the
                // catch block after notifications may already have gone out.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[Quiz].[SaveAutomaticNotificationsForQuiz]", objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // As with the other quiz methods, responseCode is "1" only when at least one
                // student was fetched.
                if (response.recordCount > 0)
                {
                    response.responseMessage = Convert.ToString(response.recordCount) + " Notification Sent Successfully";
                    response.responseCode = "1";
                }
                else
                {
                    response.responseMessage = Convert.ToString(response.recordCount) + " Notification Sent Successfully";
                    response.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }

            return response;
        }

        public List<StudentIdList> objStudentIdList { get; set; }
        /// <summary>
        /// Sends caller-supplied messages, one per entry in StudentAppNotificationList, through
        /// CheckNotificationDetails. It then stores the batch through
        /// SaveNotificationsForParentsAppBirthday. No lookup procedure is used, so the recipients
        /// and texts come entirely from the request.
        /// </summary>
        public async Task<ResponseSendGreetingNotificationBO> SendStudentAppNotification(SendGreetingNotificationBO objSendNotificationBO)
        {

            ResponseSendGreetingNotificationBO responseobj = new ResponseSendGreetingNotificationBO();
            try
            {

                DataTable dtStaffList = new DataTable();
                DataSet ResponseNotification = new DataSet();

                dtStaffList.Columns.Add("StudentId");
                dtStaffList.Columns.Add("StudentName");
                dtStaffList.Columns.Add("PageUrl");
                dtStaffList.Columns.Add("SentNotification");
                dtStaffList.Columns.Add("NotificationResponse");
                dtStaffList.Columns.Add("message");
                dtStaffList.Columns.Add("Title");
                // Same eight-column layout as the birthday table, because both tables go to the
                // same save procedure and must match its table type by position.
                dtStaffList.Columns.Add("ParentId");
                

               
                SpParameters objSpParameters = new SpParameters(dal.RdbmsType.SqlServer);
                
                // A null list throws here and ends in the catch block. An empty list adds no rows,
                // and the Tables[0] read further down then throws.
                foreach (StudentAppNotificationList obj in objSendNotificationBO.StudentAppNotificationList)
                {
                    // Each entry supplies the student id and its own message. The name is left
                    // empty, AppName is written into the Title column, and ParentId is "0".
                    dtStaffList.Rows.Add(obj.studentId,"" , objSendNotificationBO.PageUrl, "0", "Not Sent", obj.Message, objSendNotificationBO.AppName, "0");
                }


                if (dtStaffList.Rows.Count > 0)
                {
                    CommonSMSFunction objcommon = new CommonSMSFunction();
                    // The branch passed to the send helper is taken from the first list entry
                    // only. This index is reached only when the table has rows, so the list is
                    // non-empty at that point.
                    ResponseNotification = objcommon.CheckNotificationDetails(dtStaffList, "Parents App", objSendNotificationBO.AppName, objSendNotificationBO.StudentAppNotificationList[0].Branchid, objSendNotificationBO.PageUrl);
                }

                responseobj.recordCount = ResponseNotification.Tables[0].Rows.Count;

                System.Collections.Hashtable htSetting = (System.Collections.Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCommandExecutor;
                objCommandExecutor = new dal.CommandExecutor((string)htSetting["ConnectionString"], true);

                objSpParameters.Add("@Action", System.Data.DbType.String, objSendNotificationBO.Action, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, objSendNotificationBO.CreatedBy, System.Data.ParameterDirection.Input);
                // The saved branch comes from the request object rather than from the list
                // entries, so the two values can differ when they are set differently.
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objSendNotificationBO.BranchId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@PageUrl", System.Data.DbType.String, objSendNotificationBO.PageUrl, System.Data.ParameterDirection.Input);
                objSpParameters.AddSQL("@ResponseList", SqlDbType.Structured, dtStaffList, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@ipAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[SaveNotificationsForParentsAppBirthday]", objSpParameters);
                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Same mapping as the other save-backed methods: with code "1" the message is the
                // count followed by @Rmessage, otherwise @Rmessage alone.
                if (responseCode == "1")
                {
                    responseobj.responseMessage = Convert.ToString(responseobj.recordCount) + " " + responseMessage;
                }
                else
                {
                    responseobj.responseMessage = responseMessage;
                }

                responseobj.responseCode = responseCode;
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseobj.responseCode = "0";
                responseobj.responseMessage = ex.Message;
            }

            return responseobj;
        }
    }
}
