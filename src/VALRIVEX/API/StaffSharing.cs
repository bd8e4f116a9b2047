/*
 * Backs a staff file-sharing and staff app-notification feature. Each public operation turns a
 * StaffSharingBO request into SQL Server stored-procedure parameters, runs the procedure, and
 * returns a ResponseStaffSharingBO whose responseCode and responseMessage come from the
 * procedure's @Rcode and @Rmessage outputs. Lists in the request, such as files, recipient staff
 * and read flags, are copied into DataTables and sent as table-valued parameters. The two
 * notification paths first push app notifications through CommonSMSFunction and then record the
 * outcome with a separate procedure. The connection string is read on every call from the
 * "Setting" Hashtable in the current HTTP application state, so these methods need a live
 * HttpContext.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.RALVINEX.API;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Callers reach the shared instance through _getInstance. The methods keep their working data
    /// in locals, so one instance serves every call.
    /// </summary>
    public class StaffSharing
    {
        /// <summary>
        /// Backing field for the lazily created shared instance; it stays null until _getInstance
        /// is first read.
        /// </summary>
        private static StaffSharing objStaffSharing;
        public static StaffSharing _getInstance
        {
            get
            {
                // Creates the instance on the first read only; every later read returns that same
                // object.
                if (objStaffSharing == null)
                {
                    objStaffSharing = new StaffSharing();
                }
                return objStaffSharing;
            }
        }
        public ResponseStaffSharingBO SaveStaffSharingFile(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
                // Columns added without a type are string columns. SQL Server matches
                // structured-parameter columns by position, so the order FilePath then FileType,
                // and the matching order of values added below, decides what the procedure
                // receives.
                DataTable FileList = new DataTable();
                FileList.Columns.Add("FilePath");
                FileList.Columns.Add("FileType");


                DataTable StaffList = new DataTable();
                StaffList.Columns.Add("StaffId");
                // A null FileList or StaffList on the request throws here and ends in the catch
                // with code "0". An empty list sends an empty table.
                foreach (FileList obj in objStaffSharingBO.FileList)
                {
                    FileList.Rows.Add(obj.FilePath, obj.FileType);

                }
                foreach (StaffList obj in objStaffSharingBO.StaffList)
                {
                    StaffList.Rows.Add(obj.StaffId);

                }
                CommandExecutor objCommExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objparam = null;
                objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@CreatedBy", DbType.Int32, objStaffSharingBO.CreatedBy, ParameterDirection.Input);
                objparam.Add("@BranchId", DbType.Int32, objStaffSharingBO.BranchId, ParameterDirection.Input);
                objparam.Add("@StaffId", DbType.Int32, objStaffSharingBO.StaffId, ParameterDirection.Input);
                objparam.Add("@FileTitle", DbType.String, objStaffSharingBO.FileTitle, ParameterDirection.Input);
                objparam.Add("@FileTypeName", DbType.String, objStaffSharingBO.FileTypeName, ParameterDirection.Input);
                objparam.Add("@FileDescription", DbType.String, objStaffSharingBO.FileDescription, ParameterDirection.Input);
                // The two DataTables go through AddSQL with SqlDbType.Structured so they are sent
                // as table-valued parameters rather than scalars.
                objparam.AddSQL("@FileList", SqlDbType.Structured, FileList, ParameterDirection.Input);
                objparam.AddSQL("@StaffList", SqlDbType.Structured, StaffList, ParameterDirection.Input);
                objparam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // Output parameters are seeded with 0 and an empty string. The procedure fills
                // them, and they are read back only after ExecuteDBQuery returns.
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommExec.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStaffSharing", objparam);
                // Convert.ToString turns the Int16 code into text, so a procedure result of 1
                // arrives as "1", and the failure code set in the catch is also the string "0".
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;

            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                // Any failure, including database, cast or missing-context errors, is returned
                // rather than rethrown: the code becomes "0" and the message is the exception's
                // own text.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        /// <summary>
        /// Performs the same save as SaveStaffSharingFile with a different procedure, and first
        /// notifies every recipient through SaveStaffSharingNotification. Because the notification
        /// step runs first, recipients are notified and the notification log is written even when
        /// the save procedure later fails. An exception from the notification step skips the save
        /// and returns code "0". The "1"/"0" string it returns is not checked.
        /// </summary>
        public ResponseStaffSharingBO SaveStaffSharingFileForSchoolApp(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
                DataTable FileList = new DataTable();
                FileList.Columns.Add("FilePath");
                FileList.Columns.Add("FileType");


                DataTable StaffList = new DataTable();
                StaffList.Columns.Add("StaffId");
                // Building both tables before notifying means a null list throws before any
                // notification is sent.
                foreach (FileList obj in objStaffSharingBO.FileList)
                {
                    FileList.Rows.Add(obj.FilePath, obj.FileType);

                }
                foreach (StaffList obj in objStaffSharingBO.StaffList)
                {
                    StaffList.Rows.Add(obj.StaffId);

                }
                // "staffsharinglist" is passed on as the page URL. The file description becomes
                // the notification message, and the file title becomes its title.
                SaveStaffSharingNotification(objStaffSharingBO.BranchId, "staffsharinglist", objStaffSharingBO.FileDescription, objStaffSharingBO.FileTitle, objStaffSharingBO.CreatedBy, objStaffSharingBO.StaffList);
                CommandExecutor objCommExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objparam = null;
                objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@CreatedBy", DbType.Int32, objStaffSharingBO.CreatedBy, ParameterDirection.Input);
                objparam.Add("@BranchId", DbType.Int32, objStaffSharingBO.BranchId, ParameterDirection.Input);
                objparam.Add("@StaffId", DbType.Int32, objStaffSharingBO.StaffId, ParameterDirection.Input);
                objparam.Add("@FileTitle", DbType.String, objStaffSharingBO.FileTitle, ParameterDirection.Input);
                objparam.Add("@FileTypeName", DbType.String, objStaffSharingBO.FileTypeName, ParameterDirection.Input);
                objparam.Add("@FileDescription", DbType.String, objStaffSharingBO.FileDescription, ParameterDirection.Input);
                objparam.AddSQL("@FileList", SqlDbType.Structured, FileList, ParameterDirection.Input);
                objparam.AddSQL("@StaffList", SqlDbType.Structured, StaffList, ParameterDirection.Input);
                objparam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // SaveStaffSharingForSchoolAPP receives the same parameter set as
                // SaveStaffSharing; only the procedure name differs.
                objCommExec.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStaffSharingForSchoolAPP", objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;

            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        private string SaveStaffSharingNotification(int branchId, string pageurl, string message, string title, string CreatedBy,List<StaffList> staffLists)
        {
            DataSet responseDataSet = new DataSet();
            DataTable ResponseList =new DataTable() ;

            // The same seven-column table is handed to the notification sender and then logged as
            // @ResponseList. Its column order therefore has to suit both the sender and the
            // procedure's table type.
            ResponseList.Columns.Add("StaffId");
            ResponseList.Columns.Add("StaffName");
            ResponseList.Columns.Add("UsedApp");
            ResponseList.Columns.Add("SentNotification");
            ResponseList.Columns.Add("NotificationResponse");
            ResponseList.Columns.Add("message");
            ResponseList.Columns.Add("Title");
            foreach (var staffId in staffLists)
            {
                // Each row starts as the staff id, an empty StaffName, UsedApp "Y",
                // SentNotification "0" and NotificationResponse "Not Sent", plus the shared
                // message and title. For example, two staff give two rows that differ only in
                // StaffId.
                ResponseList.Rows.Add(staffId.StaffId, "", "Y", "0","Not Sent", message, title);
            }
                // With no staff, the sender is skipped and responseDataSet stays an empty DataSet.
                // The empty table is still logged below.
                if (ResponseList.Rows.Count > 0)

                    {
                    CommonSMSFunction cmFunction = new CommonSMSFunction();
                    // The send uses the page name "Mannual_Notification" and the channel "app".
                    // Its returned DataSet is only used to count rows.
                    responseDataSet = cmFunction.SendStaffNotificationOnSchoolAppPro(ResponseList, "Mannual_Notification", "app", branchId, pageurl);

                }

                // notifyCount is the row count of the first returned table, or 0 when the DataSet
                // has no tables, for instance when the sender was skipped.
                int notifyCount = responseDataSet.Tables.Count > 0 ? responseDataSet.Tables[0].Rows.Count : 0;
                CommandExecutor objCommExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objparam = null;
                objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@PageUrl", DbType.String, pageurl, ParameterDirection.Input);
                objparam.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
                objparam.AddSQL("@ResponseList", SqlDbType.Structured, ResponseList, ParameterDirection.Input);
                objparam.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                objparam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommExec.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SaveNotificationsForStaff]", objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                // Only an exact "1" counts as success. Any other code, including an empty string
                // from a missing output value, yields "0".
                if (Rcode == "1")
            {
                
                return "1";
            }


            return "0";
        }
        /// <summary>
        /// Loads the recipients for SendAnyNotificationApp through GetAllGreetingAppMembers,
        /// filtered by branch and the caller-supplied action. The procedure's output code and
        /// message are read but do not change what is returned, so a failed lookup shows up only as
        /// missing or empty tables. Exceptions propagate to the caller's catch.
        /// </summary>
        private DataSet returnStaffRecord(int branchId, string action)
        {
            Hashtable _extendedProp = new Hashtable();
            CommandExecutor objCommExec1 = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
            DataSet dsStaff = new DataSet();
            string[] tableName = new string[]{"Staff Master"};
            SpParameters objparam = new SpParameters(RdbmsType.SqlServer);
            objparam.Add("@Action", DbType.String, action, ParameterDirection.Input);
            objparam.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
            objCommExec1.ExecuteDataSet(CommandType.StoredProcedure, "GetAllGreetingAppMembers", dsStaff, tableName, objparam);
            string Srcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
            string Srmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
            return dsStaff;
        }
        /// <summary>
        /// Broadcasts one app notification to every staff member returned for the branch and
        /// action, then logs all recipients with SaveNotifications. The final code and message come
        /// from that procedure, replacing the success text set after sending. A send failure
        /// instead throws into the catch, returning code "0" with nothing logged.
        /// </summary>
        public ResponseStaffSharingBO SendAnyNotificationApp(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                DataTable NotificatioSentLogInput = new DataTable();
                DataSet staffRecord = new DataSet();
                // The log table has 17 columns whose names follow a student layout. For staff,
                // StudentId carries the staff id, and only the flags, message, template and title
                // are filled; the other columns are empty strings.
                NotificatioSentLogInput.Columns.Add("StudentId");
                NotificatioSentLogInput.Columns.Add("StudentName");
                NotificatioSentLogInput.Columns.Add("fatherName");
                NotificatioSentLogInput.Columns.Add("ClassName");
                NotificatioSentLogInput.Columns.Add("SectionName");
                NotificatioSentLogInput.Columns.Add("MobileNo1");
                NotificatioSentLogInput.Columns.Add("MobileNo2");
                NotificatioSentLogInput.Columns.Add("UsedApp");
                NotificatioSentLogInput.Columns.Add("UsedSMS");
                NotificatioSentLogInput.Columns.Add("PTCSMS");
                NotificatioSentLogInput.Columns.Add("SentSMS");
                NotificatioSentLogInput.Columns.Add("SMSResponse");
                NotificatioSentLogInput.Columns.Add("SentNotification");
                NotificatioSentLogInput.Columns.Add("NotificationResponse");
                NotificatioSentLogInput.Columns.Add("message");
                NotificatioSentLogInput.Columns.Add("SentMessageTemplate");
                NotificatioSentLogInput.Columns.Add("Title");
                    
                DataSet dsStaff = new DataSet();
                        dsStaff = returnStaffRecord(objStaffSharingBO.BranchId, objStaffSharingBO.Action);
                    
                    DataTable dt = new DataTable();
                    // Only the first result table is read, and from it only the first column,
                    // which is taken as the staff id. A result with no tables throws and returns
                    // code "0".
                    dt = dsStaff.Tables[0];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // For each staff row, UsedApp is "Y", UsedSMS and PTCSMS are "N",
                        // FileDescription fills both message and SentMessageTemplate, and
                        // FileTitle fills Title. For example, 40 staff rows give 40 log rows.
                        NotificatioSentLogInput.Rows.Add( dt.Rows[j][0], "", "", "", "", "", "", "Y", "N", "N","","", "", "", objStaffSharingBO.FileDescription, objStaffSharingBO.FileDescription,objStaffSharingBO.FileTitle);

               }
                // All is incremented once per batch, not once per recipient, so RecordCount ends
                // as 1 when the batch was sent and 0 when no staff were found.
                int All=0;
                if (NotificatioSentLogInput.Rows.Count > 0)
                {
                    // "primary" and "app" are passed through as the send option and send type. A
                    // null return means the helper's send call threw, and the exception raised
                    // here skips the logging step below.
                    if (sendStaffSMSandNotification(NotificatioSentLogInput, "primary", "Mannual_Notification", "app", objStaffSharingBO.BranchId, objStaffSharingBO.PageUrl) == null)
                        throw new Exception("Notification sending failed");
                    All++;
                    objResponse.responseMessage = "Notification sent successfully";
                    objResponse.responseCode = "1";
                    objResponse.responseObject = null;
                }
                objResponse.RecordCount = All;

                Hashtable _extendedProp = new Hashtable();
                CommandExecutor objCommExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objparam = null;
                objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@CreatedBy", DbType.Int32, objStaffSharingBO.CreatedBy, ParameterDirection.Input);
                objparam.Add("@BranchId", DbType.Int32, objStaffSharingBO.BranchId, ParameterDirection.Input);
                // @StaffId, @FileTypeName and @FileDescription are sent as DBNull, and @PageUrl
                // comes from the request rather than a fixed page name.
                objparam.Add("@StaffId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                objparam.Add("@FileTitle", DbType.String, objStaffSharingBO.FileTitle, ParameterDirection.Input);
                objparam.Add("@PageUrl", DbType.String, objStaffSharingBO.PageUrl, ParameterDirection.Input);
                objparam.Add("@FileTypeName", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                objparam.Add("@FileDescription", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                // The table logged here is the same object handed to the sender, so its rows and
                // column order reach the procedure as they were built above.
                objparam.AddSQL("@ResponseList", SqlDbType.Structured, NotificatioSentLogInput, ParameterDirection.Input);
                objparam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommExec.ExecuteDBQuery(CommandType.StoredProcedure, "[SaveNotifications]", objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                // These lines overwrite the "Notification sent successfully" text and code "1" set
                // above. They also apply when no staff rows were found and nothing was sent.
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;

            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        /// <summary>
        /// Wraps CommonSMSFunction.SendStaffSMSAndNotification and turns any exception from it into
        /// a null return, which SendAnyNotificationApp treats as a failed send. pageName is passed
        /// in two argument positions of the helper.
        /// </summary>
        private DataSet sendStaffSMSandNotification(System.Data.DataTable staffRecord, string composeSMSOption, string pageName, string SentType,int BranchId,string pageUrl)
        {
            DataSet responseDS = new DataSet();
            DataTable dtn = new DataTable();

            DataTable NotificatioSentLogInput = staffRecord.Clone();
            try
            {
                CommonSMSFunction cm = new CommonSMSFunction();
                responseDS = cm.SendStaffSMSAndNotification(staffRecord, composeSMSOption, pageName, SentType, BranchId, pageName, pageUrl);

            }
            catch (Exception)
            {
                responseDS = null;
            }
            return responseDS;
        }
        /// <summary>
        /// GetStaffSharingFile declares locals with the same names, which hide these properties, so
        /// that method never fills them. Results travel in responseObject instead.
        /// </summary>
        public List<SentFileList> objSentFileList { get; set; }
        public List<RecievedFileList> objRecievedFileList  { get; set; }
        /// <summary>
        /// Reads both directions of sharing for one staff member. The procedure returns a sent
        /// table and a received table, which are mapped into SentFileList and RecievedFileList and
        /// wrapped in a single StaffSharingBO inside responseObject. RecordCount is the sum of both
        /// row counts; for example, 3 sent plus 2 received gives 5.
        /// </summary>
        public ResponseStaffSharingBO GetStaffSharingFile(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet staffSharingDataSet = new DataSet();
                // The mapping below relies on index 0 being the sent table and index 1 the
                // received table. If fewer than two tables come back, an index exception ends in
                // the catch with code "0".
                string[] tableName1 = new string[] { "SentList","RecievedList"
                };
                CommandExecutor objCommExec = new CommandExecutor(connectionString, true);
                SpParameters objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@StaffId", DbType.Int32, objStaffSharingBO.StaffId, ParameterDirection.Input);
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommExec.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffSharingFile", staffSharingDataSet, tableName1, objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
               
                // Both lists start empty, so a side with no rows yields an empty list rather than
                // null.
                List<SentFileList> objSentFileList = new List<SentFileList>();
                List<RecievedFileList> objRecievedFileList = new List<RecievedFileList>();
                if (staffSharingDataSet != null)
                {
                    if (staffSharingDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in staffSharingDataSet.Tables[0].Rows)
                        {
                            // Id goes through Convert.ToInt32, which throws on a database null,
                            // while Convert.ToString accepts nulls. A null Id therefore fails the
                            // whole call with code "0".
                            objSentFileList.Add(new SentFileList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                FileTitle = Convert.ToString(row["FileTitle"]),
                                FileDescription = Convert.ToString(row["FileDescription"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                Status = Convert.ToString(row["Status"]),
                                FileCount = Convert.ToString(row["FileCount"]),
                                SentToCount = Convert.ToString(row["SentToCount"]),
                                ReadCount = Convert.ToString(row["ReadCount"]),
                                UnReadCount = Convert.ToString(row["UnReadCount"])
                            });

                        }

                    }
                    if (staffSharingDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in staffSharingDataSet.Tables[1].Rows)
                        {
                            // The received table names its count column FilesCount, unlike
                            // FileCount in the sent table. IsRead and StaffId are integer
                            // conversions, so a null in either fails the call just as a null Id
                            // does.
                            objRecievedFileList.Add(new RecievedFileList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                FileTitle = Convert.ToString(row["FileTitle"]),
                                FileDescription = Convert.ToString(row["FileDescription"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                SentBy = Convert.ToString(row["SentBy"]),
                                FileCount = Convert.ToString(row["FilesCount"]),
                                IsRead = Convert.ToInt32(row["IsRead"]),
                                ReadDate = Convert.ToString(row["ReadDate"]),
                                StaffId = Convert.ToInt32(row["StaffId"])
                                
                            });

                        }

                    }
                }
                else
                {
                    // Rcode replaces this code further down; only the message here can remain.
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "record not exist in database";
                }
                List<StaffSharingBO> objStaffSharingBOList = new List<StaffSharingBO>();

                    objStaffSharingBOList.Add(new StaffSharingBO
                    {
                        SentFileList = objSentFileList,
                        RecievedFileList=objRecievedFileList
                        
                    });

                // The procedure's Rcode is the final code, whatever the mapping above did.
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = staffSharingDataSet.Tables[0].Rows.Count+ staffSharingDataSet.Tables[1].Rows.Count;
                objResponse.responseObject = objStaffSharingBOList;

            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        /// <summary>
        /// Deletes one share by its Id through DeleteStaffSharingReord. Whether anything was
        /// removed is known only from the returned code and message.
        /// </summary>
        public ResponseStaffSharingBO DeleteStaffSharingReord(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
                CommandExecutor objCommExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@Id", DbType.Int32, objStaffSharingBO.Id, ParameterDirection.Input);
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommExec.ExecuteDBQuery(CommandType.StoredProcedure, "DeleteStaffSharingReord", objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;

               

            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        /// <summary>
        /// GetImageFileList declares a local with this same name, so that method does not fill this
        /// property.
        /// </summary>
        public List<FileList> objFileList  { get; set; }
        /// <summary>
        /// Lists the files attached to one share, selected by the request's Id. Each row's Id,
        /// FilePath and FileType is mapped into a FileList item, and the items are wrapped in one
        /// StaffSharingBO. RecordCount is the number of rows.
        /// </summary>
        public ResponseStaffSharingBO GetImageFileList(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet staffSharingDataSet = new DataSet();
                string[] tableName1 = new string[] { "FileList" };
                CommandExecutor objCommExec = new CommandExecutor(connectionString, true);
                SpParameters objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@Id", DbType.Int32, objStaffSharingBO.Id, ParameterDirection.Input);
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommExec.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffSharingFileListByStaffSharingId", staffSharingDataSet, tableName1, objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;


                List<FileList> objFileList = new List<FileList>();
                if (staffSharingDataSet != null)
                {
                    if (staffSharingDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in staffSharingDataSet.Tables[0].Rows)
                        {
                            objFileList.Add(new FileList
                            {
                                FileId = Convert.ToInt32(row["Id"]),
                                FilePath = Convert.ToString(row["FilePath"]),
                                FileType= Convert.ToString(row["FileType"])

                            });

                        }

                    }
                    else
                    {
                        // With no files, the message becomes "record not exist in database", but
                        // responseCode is overwritten by Rcode below. The final code therefore
                        // reflects the procedure, not this branch.
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "record not exist in database";
                    }
                }
                List<StaffSharingBO> objStaffSharingBOList = new List<StaffSharingBO>();

                objStaffSharingBOList.Add(new StaffSharingBO
                {
                    FileList = objFileList,

                });

                objResponse.responseCode = Rcode;
                objResponse.RecordCount = staffSharingDataSet.Tables[0].Rows.Count;
                objResponse.responseObject = objStaffSharingBOList;


            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        public List<FileSentStaffList> objFileSentStaffList { get; set; }
        /// <summary>
        /// Lists the recipients of one share, with their read state and read date, as
        /// FileSentStaffList items in the fileSentStaffList property of one StaffSharingBO. Id,
        /// StaffId and IsRead throw on database nulls; the text fields do not.
        /// </summary>
        public ResponseStaffSharingBO GetStaffListByStaffShareId(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataSet staffSharingDataSet = new DataSet();
                string[] tableName1 = new string[] { "StaffList" };
                CommandExecutor objCommExec = new CommandExecutor(connectionString, true);
                SpParameters objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.Add("@Id", DbType.Int32, objStaffSharingBO.Id, ParameterDirection.Input);
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommExec.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffSharingStaffListByStaffSharingId", staffSharingDataSet, tableName1, objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;


                List<FileSentStaffList> objFileSentStaffList = new List<FileSentStaffList>();
                if (staffSharingDataSet != null)
                {
                    if (staffSharingDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in staffSharingDataSet.Tables[0].Rows)
                        {
                            objFileSentStaffList.Add(new FileSentStaffList
                            {
                                Id= Convert.ToInt32(row["Id"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                Status = Convert.ToString(row["Status"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                IsRead = Convert.ToInt32(row["IsRead"]),
                                ReadDate = Convert.ToString(row["ReadDate"]),
                                UploadDate = Convert.ToString(row["UploadDate"])
                            });

                        }

                    }
                    else
                    {
                        // As in GetImageFileList, only this message survives; the code is replaced
                        // by Rcode at the end.
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "record not exist in database";
                    }
                }
                List<StaffSharingBO> objStaffSharingBOList = new List<StaffSharingBO>();

                objStaffSharingBOList.Add(new StaffSharingBO
                {
                    fileSentStaffList = objFileSentStaffList,

                });

                objResponse.responseCode = Rcode;
                objResponse.RecordCount = staffSharingDataSet.Tables[0].Rows.Count;
                objResponse.responseObject = objStaffSharingBOList;


            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        public ResponseStaffSharingBO SaveStaffSharingIsreadStatus(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
                DataTable StaffsharingIsReadrecord = new DataTable();
                // The column order StaffSharingid, StaffId, IsRead must match both the row values
                // added below and, by position, the procedure's table type.
                StaffsharingIsReadrecord.Columns.Add("StaffSharingid");
                StaffsharingIsReadrecord.Columns.Add("StaffId");
                StaffsharingIsReadrecord.Columns.Add("IsRead");

                // A null RecievedFileList throws into the catch and returns code "0"; an empty
                // list sends an empty table.
                foreach (RecievedFileList obj in objStaffSharingBO.RecievedFileList)
                {
                    StaffsharingIsReadrecord.Rows.Add(obj.Id,obj.StaffId, obj.IsRead);

                }
                CommandExecutor objCommExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objparam = null;
                objparam = new SpParameters(RdbmsType.SqlServer);
                objparam.AddSQL("@tpStaffsharingIsReadrecord", SqlDbType.Structured, StaffsharingIsReadrecord, ParameterDirection.Input);
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommExec.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStaffSharingIsreadStatus", objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;

            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
        /// <summary>
        /// Assigns an existing share, selected by the request's Id, to more staff through
        /// AssignStaffSharinToStaff. Only the staff ids are sent, and this path raises no
        /// notification.
        /// </summary>
        public ResponseStaffSharingBO FarwordStaffSharingFile(StaffSharingBO objStaffSharingBO)
        {
            ResponseStaffSharingBO objResponse = new ResponseStaffSharingBO();
            try
            {
                Hashtable _extendedProp = new Hashtable();
               

                DataTable StaffList = new DataTable();
                StaffList.Columns.Add("StaffId");
               
                foreach (StaffList obj in objStaffSharingBO.StaffList)
                {
                    StaffList.Rows.Add(obj.StaffId);

                }
                CommandExecutor objCommExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters objparam = null;
                objparam = new SpParameters(RdbmsType.SqlServer);
                // The request's Id is bound as @Staffsharingid. It is the same share Id that
                // GetImageFileList and GetStaffListByStaffShareId take as @Id.
                objparam.Add("@Staffsharingid", DbType.Int32, objStaffSharingBO.Id, ParameterDirection.Input);
                objparam.AddSQL("@StaffList", SqlDbType.Structured, StaffList, ParameterDirection.Input);
                objparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommExec.ExecuteDBQuery(CommandType.StoredProcedure, "AssignStaffSharinToStaff", objparam);
                string Rcode = Convert.ToString(objparam.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objparam.GetOutputParamValue("@Rmessage"));
                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;

            }
            catch (Exception ex)
            {
                var stackTrace = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;

            }

            return objResponse;
        }
    }
}
