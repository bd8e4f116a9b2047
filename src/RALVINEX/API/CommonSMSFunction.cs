/*
 * Sends SMS messages through a gateway and push notifications to app devices for a set of people
 * held in a DataTable, recording each row's outcome in status columns. Each public entry point
 * chooses a mode and loads sender credentials through a stored procedure, using the connection
 * string kept in the application's "Setting" hashtable. For notifications it then loads device
 * keys by passing the ids as a table-valued parameter and hands the work to the SendSMS class from
 * dal. Results are copied back onto the caller's rows by matching ids, so the input DataTable is
 * changed in place. The returned DataSet holds detached copies.
 */
using System;
using System.Data;
using System.Linq;
using dal;
using System.Collections;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Has no fields, so calls share no state here. Every helper creates its own CommandExecutor
    /// and SendSMS instance and reads the connection string again, so methods may be called in any
    /// order. Data moves only through the DataTables passed in and returned.
    /// </summary>
    public class CommonSMSFunction
    {
        #region "API"

        /// <summary>
        /// Returns two tables. The first is the record table with SMSResponse/SentSMS and
        /// NotificationResponse/sentNotification filled in; the second is a status table.
        /// studentRecord must already contain those four columns plus StudentId, MobileNo1,
        /// SentMessageTemplate and title, and PTCSMS when the page has no SMS setting. actionResult
        /// is compared after ToLower, so "SMS" and "sms" act the same; a null actionResult throws
        /// before anything is sent.
        /// </summary>
        public DataSet SendSMSAndNotification(DataTable studentRecord, string composeSMSOption,string pageName,string actionResult, int BranchId, string PageName1, string PageURL)
        {
            DataTable smsAndNotificationDt = new DataTable();

            DataTable tempSMSDt = new DataTable();
            DataTable tempNotificationDt = new DataTable();
            DataSet tempDs = new DataSet();
            DataTable NotificationResultDt = new DataTable();
            
            // SMS only. The second table of sendSMS is a one-row status table whose Response is
            // "s" or "f" and whose Message explains it, and that row is returned to the caller as
            // is.
            if (actionResult.ToLower() == "sms")
            {
                tempDs = sendSMS(studentRecord, composeSMSOption, pageName, BranchId);
                if (tempDs.Tables.Count > 0)
                {
                    tempSMSDt = tempDs.Tables[0];
                    NotificationResultDt = tempDs.Tables[1];
                }

            }
            else if (actionResult.ToLower() == "app")
            {
                // App only. Notification results are written straight into studentRecord's rows by
                // sendNotification, so only its tables are taken here.
                tempDs = sendNotification(studentRecord, PageName1, PageURL);
                if (tempDs.Tables.Count > 0)
                {
                    if (tempDs.Tables[0].Rows.Count > 0)
                    {
                        string messageStatus = tempDs.Tables[1].Rows[0]["Response"].ToString();

                        tempNotificationDt = tempDs.Tables[0];
                        NotificationResultDt = new DataTable();
                        // Clone copies only the columns, so in "app" mode the returned status
                        // table has Response and Message columns but no rows, whichever branch
                        // runs.
                        NotificationResultDt = tempDs.Tables[1].Clone();

                    }
                    else
                    {
                        tempNotificationDt = tempDs.Tables[0];
                        NotificationResultDt = new DataTable();
                        NotificationResultDt = tempDs.Tables[1].Clone();
                    }
                }
            }
            else if (actionResult.ToLower() == "both")
            {
                // In "both" mode the SMS status row becomes the returned status table; the
                // notification step adds no status row of its own.
                NotificationResultDt = new DataTable();
                tempDs = sendSMS(studentRecord, composeSMSOption, pageName, BranchId);
                if (tempDs.Tables.Count > 0)
                {
                    tempSMSDt = tempDs.Tables[0];
                    NotificationResultDt = tempDs.Tables[1];
                }

                tempDs = new DataSet();

                tempDs = sendNotification(studentRecord, PageName1, PageURL);
                if (tempDs.Tables.Count > 0)
                {
                    // The notification table is taken only when it has two or more rows. With a
                    // single record it stays empty, but that record already carries its
                    // notification result because sendNotification writes into studentRecord
                    // directly.
                    if (tempDs.Tables[0].Rows.Count > 1)
                    {
                        string messageStatus = tempDs.Tables[1].Rows[0]["Response"].ToString();
                        tempNotificationDt = tempDs.Tables[0];
                        if (NotificationResultDt == null)
                        {
                            NotificationResultDt = tempDs.Tables[1].Clone();
                        }
                    }
                }
            }
            DataTable resultDt = new DataTable();
            
            tempDs = new DataSet();

            DataSet returnDs = new DataSet();
            // Chooses between merged and plain output. For example, in "sms" mode with no
            // credential row, sendSMS returns every row marked "SMS API Not Found", so the count
            // is above zero and the merge path runs. An unrecognised mode leaves both tables empty
            // and falls to the else branch.
            if (tempSMSDt.Rows.Count>0 || tempNotificationDt.Rows.Count>0)
            {
                // The merge writes into studentRecord and returns that same object, so Copy gives
                // the caller a table that later edits to studentRecord will not change.
                resultDt = mergeSMSandNotificationRecord(studentRecord, tempSMSDt, tempNotificationDt).Copy();

                returnDs.Tables.Add(resultDt);

                resultDt = new DataTable();
                // NotificationResultDt.Copy() keeps the rows it holds: the SMS status row in "sms"
                // and "both" modes, none in "app" mode.
                resultDt = NotificationResultDt.Copy();

                returnDs.Tables.Add(resultDt);

            }
            else
            {
                // No SMS or notification rows came back, so the records are returned unmerged. In
                // an unrecognised mode the second table is the empty DataTable created at the
                // start, with no columns at all.
                resultDt = studentRecord.Copy();
                returnDs.Tables.Add(resultDt);

                resultDt = new DataTable();
                resultDt = NotificationResultDt.Copy();

                returnDs.Tables.Add(resultDt);
            }
            return returnDs;
        }
        /// <summary>
        /// This is the same flow as SendSMSAndNotification, except that "app" mode uses the staff
        /// device-key lookup. That lookup matches EnrollmentNo against the StudentId column. "both"
        /// mode also uses the staff lookup for its notification step.
        /// </summary>
        public DataSet SendStaffSMSAndNotification(DataTable studentRecord, string composeSMSOption, string pageName, string actionResult, int BranchId, string PageName1, string PageURL)
        {
            DataTable smsAndNotificationDt = new DataTable();

            DataTable tempSMSDt = new DataTable();
            DataTable tempNotificationDt = new DataTable();
            DataSet tempDs = new DataSet();
            DataTable NotificationResultDt = new DataTable();

            if (actionResult.ToLower() == "sms")
            {
                tempDs = sendSMS(studentRecord, composeSMSOption, pageName, BranchId);
                if (tempDs.Tables.Count > 0)
                {
                    tempSMSDt = tempDs.Tables[0];
                    NotificationResultDt = tempDs.Tables[1];
                }

            }
            else if (actionResult.ToLower() == "app")
            {
                // The staff lookup matches device rows by EnrollmentNo, yet sendStaffNotification
                // still merges sent results back by the StudentId column of the returned rows.
                tempDs = sendStaffNotification(studentRecord, PageName1, PageURL);
                if (tempDs.Tables.Count > 0)
                {
                    if (tempDs.Tables[0].Rows.Count > 0)
                    {
                        string messageStatus = tempDs.Tables[1].Rows[0]["Response"].ToString();

                        tempNotificationDt = tempDs.Tables[0];
                        NotificationResultDt = new DataTable();
                        NotificationResultDt = tempDs.Tables[1].Clone();

                    }
                    else
                    {
                        tempNotificationDt = tempDs.Tables[0];
                        NotificationResultDt = new DataTable();
                        NotificationResultDt = tempDs.Tables[1].Clone();
                    }
                }
            }
            else if (actionResult.ToLower() == "both")
            {
                NotificationResultDt = new DataTable();
                tempDs = sendSMS(studentRecord, composeSMSOption, pageName, BranchId);
                if (tempDs.Tables.Count > 0)
                {
                    tempSMSDt = tempDs.Tables[0];
                    NotificationResultDt = tempDs.Tables[1];
                }

                tempDs = new DataSet();

                // "both" mode here calls the staff notification path, sendStaffNotification.
                tempDs = sendStaffNotification(studentRecord, PageName1, PageURL);
                if (tempDs.Tables.Count > 0)
                {
                    if (tempDs.Tables[0].Rows.Count > 1)
                    {
                        string messageStatus = tempDs.Tables[1].Rows[0]["Response"].ToString();
                        tempNotificationDt = tempDs.Tables[0];
                        if (NotificationResultDt == null)
                        {
                            NotificationResultDt = tempDs.Tables[1].Clone();
                        }
                    }
                }
            }
            DataTable resultDt = new DataTable();

            tempDs = new DataSet();

            DataSet returnDs = new DataSet();
            // Same output assembly as SendSMSAndNotification: merged records and status when
            // anything came back, otherwise a plain copy of the records.
            if (tempSMSDt.Rows.Count > 0 || tempNotificationDt.Rows.Count > 0)
            {
                resultDt = mergeSMSandNotificationRecord(studentRecord, tempSMSDt, tempNotificationDt).Copy();

                returnDs.Tables.Add(resultDt);

                resultDt = new DataTable();
                resultDt = NotificationResultDt.Copy();

                returnDs.Tables.Add(resultDt);

            }
            else
            {
                resultDt = studentRecord.Copy();
                returnDs.Tables.Add(resultDt);

                resultDt = new DataTable();
                resultDt = NotificationResultDt.Copy();

                returnDs.Tables.Add(resultDt);
            }
            return returnDs;
        }
        /// <summary>
        /// Returns a DataSet whose first table holds the rows that were considered for SMS and
        /// whose second table holds one status row. The checks run in order: credentials exist, all
        /// four credential values are non-empty, at least one row passes the page or PTCSMS filter.
        /// Only then is the gateway called once per row.
        /// </summary>
        private DataSet sendSMS(DataTable studentRecord, string composeSMSOption, string pageName,int BranchId)
        {
            DataTable apiCredentialDt = new DataTable();
            // Any database error inside returnSMSApiCredential is swallowed and yields an empty
            // table, which lands in the "SMS API Not Found" branch below.
            apiCredentialDt = returnSMSApiCredential(BranchId);

            DataTable recordAfterCheckingSetting = new DataTable();
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            // Status table schema shared by every send helper: Response holds a short code and
            // Message a readable reason.
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            SendSMS sendSMSDal = new SendSMS();
            try
            {
                if (apiCredentialDt.Rows.Count > 0)
                {
                    // All four values must be non-empty, and a DBNull value turns into "" through
                    // ToString, so a null credential counts as missing. In that case the first
                    // returned table stays the empty table created above, and no row is marked.
                    if (apiCredentialDt.Rows[0]["tokenKey"].ToString() != "" &&
                        apiCredentialDt.Rows[0]["senderId"].ToString() != "" &&
                        apiCredentialDt.Rows[0]["userName"].ToString() != "" &&
                        apiCredentialDt.Rows[0]["Password"].ToString() != "")
                    {
                        string tokenKeyApi =apiCredentialDt.Rows[0]["tokenKey"].ToString();
                        string senderIdApi =apiCredentialDt.Rows[0]["senderId"].ToString();
                        string UserNameApi =apiCredentialDt.Rows[0]["userName"].ToString();
                        string PasswordApi = apiCredentialDt.Rows[0]["Password"].ToString();
                        // When the page has an SMS setting this returns studentRecord itself, so
                        // the per-row writes below land directly on the caller's rows. Otherwise
                        // they land on copies that mergeSMSandNotificationRecord copies back by
                        // StudentId.
                        recordAfterCheckingSetting = ReturnStudentRecordBaseOnSMSorNotificationSetting(studentRecord, "sms", pageName);
                        if (recordAfterCheckingSetting.Rows.Count > 0)
                        {
                            #region "Send Sms"

                            // Each row has its own try, so a gateway exception for one number is
                            // stored as that row's SMSResponse and the loop goes on with the next
                            // row.
                            foreach (DataRow smsRow in recordAfterCheckingSetting.Rows)
                            {
                                try
                                {
                                    string mobileNo = "";
                                    string message = "";
                                    // Both a mobile number and a message are required. A row
                                    // missing either one is recorded as "Mobile No. Not Exist",
                                    // even when only the template is empty.
                                    if (smsRow["MobileNo1"].ToString() != "" && smsRow["SentMessageTemplate"].ToString() != "")
                                    {
                                        mobileNo = smsRow["MobileNo1"].ToString();
                                        message = smsRow["SentMessageTemplate"].ToString();

                                        // composeSMSOption is passed to sendMessage unchanged,
                                        // together with the user name, password and sender id read
                                        // from the credential row.
                                        string responseString = sendSMSDal.sendMessage(UserNameApi, PasswordApi, mobileNo, senderIdApi, message, composeSMSOption);
                                        smsRow["SMSResponse"] = responseString;
                                        // Success is a case-insensitive substring test on the
                                        // gateway reply. For example, "SUCCESS id 42" gives
                                        // SentSMS "1", while "Invalid number" gives "0".
                                        if (responseString.ToLower().Contains("success"))
                                        {
                                            smsRow["SentSMS"] = "1";
                                        }
                                        else
                                        {
                                            smsRow["SentSMS"] = "0";
                                        }
                                    }
                                    else
                                    {
                                        smsRow["SMSResponse"] = "Mobile No. Not Exist";
                                        smsRow["SentSMS"] = "0";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    smsRow["SMSResponse"] = ex.Message;
                                    smsRow["SentSMS"] = "0";
                                }
                            }
                            #endregion
                            // The status is "s" once the loop has run, whatever each row's
                            // outcome; the per-row result is held only in SentSMS and SMSResponse.
                            finalResult = "s";
                            finalComment = "SMS Sent Successfully";
                        }
                        else
                        {
                            // When no row passes the filter, every input row is marked and the
                            // whole studentRecord is returned, so the caller still sees a reason
                            // for each record.
                            foreach (DataRow dr in studentRecord.Rows)
                            {
                                dr["SMSResponse"] = "Student has not taken SMS";
                                dr["SentSMS"] = "0";
                            }
                            finalResult = "f";
                            finalComment = "Student hase not permission to send sms(Database Setting)";
                            recordAfterCheckingSetting = studentRecord;
                        }
                    }
                    else
                    {
                        finalResult = "f";
                        finalComment = "Some of SMS API Field Not Found";
                    }
                }
                else
                {
                    // With no credential row at all, every input row gets the same reason and the
                    // whole studentRecord is returned.
                    foreach (DataRow dr in studentRecord.Rows)
                    {
                        dr["SMSResponse"] = "SMS API Not Found. Please Check SMS API First";
                        dr["SentSMS"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "SMS API Not Found. Please Check SMS API First";
                    recordAfterCheckingSetting = studentRecord;
                }
            }

            catch (Exception ex)
            {
                // On an exception the first returned table is whatever recordAfterCheckingSetting
                // held at that moment, which can be the empty initial table.
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            // Copy puts a detached snapshot into the DataSet. Any rows that belonged to
            // studentRecord were already changed in place before this point.
            dsReturn.Tables.Add(recordAfterCheckingSetting.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }
        /// <summary>
        /// Loads the SMS gateway credentials for one branch through a stored procedure. It needs
        /// HttpContext.Current and a "Setting" hashtable holding "ConnectionString"; if either is
        /// missing, or the call fails, the exception is swallowed and an empty table is returned.
        /// </summary>
        private DataTable returnSMSApiCredential(int BranchId)
        {
            DataTable tblCredential = new DataTable();
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                tblCredential = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "PTCSMS.prGetSMSApiCredential", spParameters);

            }
            catch (Exception ex)
            {
            }

            return tblCredential;
        }
        /// <summary>
        /// Sends app notifications to students and writes NotificationResponse and sentNotification
        /// into studentRecord's own rows. It then returns a copy of studentRecord and a one-row
        /// status table. The credential table is only checked for having a row; the whole table is
        /// then handed to SendSMS.
        /// </summary>
        private DataSet sendNotification(DataTable studentRecord, string PageName, string PageURL)
        {
            DataTable staffNotificationRecord = new DataTable();
            DataTable appCredentialDt = new DataTable();
            appCredentialDt = returnAPPCredential();
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            DataTable finalRecord = new DataTable();
            SendSMS sendNotification = new SendSMS();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();

                    // Any database error from the device-key lookup is thrown here and caught
                    // below, which turns the status into "f" with the database message.
                    staffNotificationRecord = returnStudentNotificationLIst(studentRecord);
                    if (staffNotificationRecord.Rows.Count > 0)
                    {
                        // Receives the device-key rows with title, message and template already
                        // attached. Its returned rows are read for StudentId, response and
                        // sentNotification.
                        finalRecord = sendNotification.ReturnNotificationSentRecord(staffNotificationRecord, PageName, PageURL, appCredentialDt);
                        if (finalRecord.Rows.Count > 0)
                        {
                            // The first result row with a matching StudentId wins because of the
                            // break. For example, a student with two devices returning "1" and
                            // then "0" is recorded as "1"; a student with no device row keeps
                            // whatever values the columns already held.
                            foreach (DataRow dr1 in studentRecord.Rows)
                            {
                                foreach (DataRow dr2 in finalRecord.Rows)
                                {
                                    if (dr1["StudentId"].ToString() == dr2["StudentId"].ToString())
                                    {
                                        dr1["NotificationResponse"] = dr2["response"].ToString();
                                        dr1["sentNotification"] = dr2["sentNotification"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // "S" is set whenever a credential row exists, even if no device keys were
                    // found or nothing was sent.
                    finalResult = "S";
                    finalComment = "Notification Sent successfully";
                }
                else
                {
                    // Without a credential row no lookup is made, and every record is marked "0"
                    // with the settings message.
                    foreach (DataRow dr1 in studentRecord.Rows)
                    {
                        dr1["NotificationResponse"] = "App Notification Setting Not Found";
                        dr1["sentNotification"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "App Notification Record Not Found";
                }
            }
            catch (Exception ex)
            {
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            // The copy is taken after the in-place writes above, so it carries the notification
            // results.
            dsReturn.Tables.Add(studentRecord.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }
        /// <summary>
        /// Same flow as sendNotification, except that device keys come from the staff lookup, which
        /// matches EnrollmentNo to StudentId.
        /// </summary>
        private DataSet sendStaffNotification(DataTable studentRecord, string PageName, string PageURL)
        {
            DataTable staffNotificationRecord = new DataTable();
            DataTable appCredentialDt = new DataTable();
            appCredentialDt = returnAPPCredential();
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            DataTable finalRecord = new DataTable();
            SendSMS sendNotification = new SendSMS();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();

                    staffNotificationRecord = returnStaffNotificationLIst(studentRecord);
                    if (staffNotificationRecord.Rows.Count > 0)
                    {
                        finalRecord = sendNotification.ReturnNotificationSentRecord(staffNotificationRecord, PageName, PageURL, appCredentialDt);
                        if (finalRecord.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in studentRecord.Rows)
                            {
                                foreach (DataRow dr2 in finalRecord.Rows)
                                {
                                    // The device-key rows were matched on EnrollmentNo, but the
                                    // returned sent records are matched here on their StudentId
                                    // column, so that column must be present in what
                                    // ReturnNotificationSentRecord returns.
                                    if (dr1["StudentId"].ToString() == dr2["StudentId"].ToString())
                                    {
                                        dr1["NotificationResponse"] = dr2["response"].ToString();
                                        dr1["sentNotification"] = dr2["sentNotification"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    finalResult = "S";
                    finalComment = "Notification Sent successfully";
                }
                else
                {
                    foreach (DataRow dr1 in studentRecord.Rows)
                    {
                        dr1["NotificationResponse"] = "App Notification Setting Not Found";
                        dr1["sentNotification"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "App Notification Record Not Found";
                }
            }
            catch (Exception ex)
            {
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            dsReturn.Tables.Add(studentRecord.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }
        /// <summary>
        /// Loads the notification sender settings; callers use only the first row. Errors,
        /// including a missing HttpContext, are swallowed and give an empty table, which callers
        /// treat as "settings not found".
        /// </summary>
        private DataTable returnAPPCredential()
        {
            DataTable tblCredential = new DataTable();
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
               
                tblCredential = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "PTCSMS.getAppSetting");

            }
            catch (Exception ex)
            {
            }

            return tblCredential;
        }
        /// <summary>
        /// Returns true when the stored procedure reports a count above zero for the page name. A
        /// null scalar converts to 0 and gives false; DBNull or any database error throws inside
        /// the try and also gives false.
        /// </summary>
        private bool checkPagewiseSMSAllowed(string SMSTypeMaster)
        {
            
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@pageName", DbType.String, SMSTypeMaster, ParameterDirection.Input);
                int result = Convert.ToInt32(commandExecutor.ExecuteScalar(CommandType.StoredProcedure, "[PTCSMS].[prGetpagewiseSMSSetting]", spParameters));

                if(result >0)
                {
                    return true;
                }
                
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }

            
        }
        /// <summary>
        /// Picks the rows that may receive a message. In "sms" mode a page with its own setting
        /// lets every row through, and otherwise only rows whose PTCSMS is "y" in any case pass. In
        /// "app" mode only rows whose UsedApp is "y" pass. The mode match is exact and lower-case,
        /// and any other value returns an empty table with no columns.
        /// </summary>
        private DataTable ReturnStudentRecordBaseOnSMSorNotificationSetting(DataTable studentDt, string actionResult, string pageName)
        {
            DataTable resultDt = new DataTable();
            if (actionResult == "sms")
            {
                if (checkPagewiseSMSAllowed(pageName))
                {
                    // This is the same object, not a copy, so later writes go straight to the
                    // caller's rows.
                    resultDt = studentDt;
                }
                else
                {
                    resultDt = studentDt.Clone();
                    foreach (DataRow tmpDr in studentDt.Rows)
                    {
                        if (tmpDr["PTCSMS"].ToString().ToLower() == "y")
                        {
                            // ItemArray copies the values into a new row of the clone, so edits to
                            // that row do not reach studentDt.
                            resultDt.Rows.Add(tmpDr.ItemArray);
                        }
                    }
                }

            }
            else if (actionResult == "app")
            {
                resultDt = studentDt.Clone();
                foreach (DataRow tmpDr in studentDt.Rows)
                {
                    if (tmpDr["UsedApp"].ToString().ToLower() == "y")
                    {
                        resultDt.Rows.Add(tmpDr.ItemArray);
                    }
                }
            }
            return resultDt;
        }
        /// <summary>
        /// Builds the list of student ids, loads their device keys, and attaches each student's
        /// title, message and template to every one of that student's device rows. Database errors
        /// are not caught here and pass to the caller.
        /// </summary>
        private DataTable returnStudentNotificationLIst(DataTable studentDt)
        {
            DataTable studentIdListDt = new DataTable();
            // The single "sid" column is sent as a structured (table-valued) parameter, so every
            // id travels as a string in one call. Duplicate ids in the input are passed through as
            // they are.
            studentIdListDt.Columns.Add("sid");

            DataTable result = new DataTable();
            result = studentIdListDt.Clone();
            DataTable finalResult = new DataTable(); 

            foreach (DataRow dr in studentDt.Rows)
            {
                studentIdListDt.Rows.Add(dr["StudentId"].ToString());
            }
            // An empty input makes no database call and returns the one-column "sid" table with no
            // rows, which callers treat as nothing to send.
            if (studentIdListDt.Rows.Count > 0)
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.AddSQL("@studentIdTable", SqlDbType.Structured, studentIdListDt, ParameterDirection.Input);
                result = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "PTCSMS.GetStudentNotificationDeviceKeyByStudentIdList", spParameters);
                if (result.Rows.Count > 0)
                {
                    // The procedure's result has none of these text columns, so they are added
                    // after loading. sentNotification and Response are left empty for the sending
                    // step to fill.
                    result.Columns.Add("title");
                    result.Columns.Add("message");
                    result.Columns.Add("SentMessageTemplate");
                    result.Columns.Add("sentNotification");
                    result.Columns.Add("Response");
                    foreach (DataRow dr1 in studentDt.Rows)
                    {
                        // Every input row must have a "title" column.
                        string title = dr1["title"].ToString();
                        string message ;
                        // The message text comes from a "message" column when the table has one,
                        // and otherwise from SentMessageTemplate.
                        if (studentDt.Columns.Contains("message"))
                        {
                             message = dr1["message"].ToString();
                        }
                        else
                        {
                             message = dr1["SentMessageTemplate"].ToString();
                        }
                        string template = dr1["SentMessageTemplate"].ToString();
                        // There is no break here, so every device row of the same student gets the
                        // text. For example, student 12 with three devices yields three rows, each
                        // ready to send.
                        foreach (DataRow dr2 in result.Rows)
                        {
                            if (dr2["studentId"].ToString() == dr1["StudentId"].ToString())
                            {
                                dr2["title"] = title;
                                dr2["message"] = message;
                                dr2["SentMessageTemplate"] = template;
                            }
                        }
                    }
                
                }
            }
            return result;
        }
        /// <summary>
        /// Loads the notification settings used by the staff, visitor-less "New" flow. Errors are
        /// swallowed and give an empty table.
        /// </summary>
        private DataTable returnAPPCredentialNew()
        {
            DataTable tblCredential = new DataTable();
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                tblCredential = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "PTCSMS.getAppSettingWithName");

            }
            catch (Exception ex)
            {
            }

            return tblCredential;
        }
        /// <summary>
        /// Same as returnStudentNotificationLIst but with the staff device-key procedure, whose
        /// rows carry EnrollmentNo instead of studentId.
        /// </summary>
        private DataTable returnStaffNotificationLIst(DataTable studentDt)
        {
            DataTable studentIdListDt = new DataTable();
            studentIdListDt.Columns.Add("sid");

            DataTable result = new DataTable();
            result = studentIdListDt.Clone();
            DataTable finalResult = new DataTable();

            foreach (DataRow dr in studentDt.Rows)
            {
                studentIdListDt.Rows.Add(dr["StudentId"].ToString());
            }
            if (studentIdListDt.Rows.Count > 0)
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.AddSQL("@studentIdTable", SqlDbType.Structured, studentIdListDt, ParameterDirection.Input);
                result = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "GetStaffNotificationDeviceKeyByAppAccessIdList", spParameters);
                if (result.Rows.Count > 0)
                {
                    result.Columns.Add("title");
                    result.Columns.Add("message");
                    result.Columns.Add("SentMessageTemplate");
                    result.Columns.Add("sentNotification");
                    result.Columns.Add("Response");
                    foreach (DataRow dr1 in studentDt.Rows)
                    {
                        string title = dr1["title"].ToString();
                        string message;
                        if (studentDt.Columns.Contains("message"))
                        {
                            message = dr1["message"].ToString();
                        }
                        else
                        {
                            message = dr1["SentMessageTemplate"].ToString();
                        }
                        string template = dr1["SentMessageTemplate"].ToString();
                        foreach (DataRow dr2 in result.Rows)
                        {
                            // The staff result is keyed by EnrollmentNo, which is compared with
                            // the record's StudentId.
                            if (dr2["EnrollmentNo"].ToString() == dr1["StudentId"].ToString())
                            {
                                dr2["title"] = title;
                                dr2["message"] = message;
                                dr2["SentMessageTemplate"] = template;
                            }
                        }
                    }

                }
            }
            return result;
        }
        /// <summary>
        /// Copies only SMSResponse and SentSMS back onto viewStudentRecord by StudentId.
        /// Notification columns need no copying because the notification helpers already wrote them
        /// onto these same rows. The object passed in is changed and returned.
        /// </summary>
        private DataTable mergeSMSandNotificationRecord(DataTable viewStudentRecord,DataTable SMSDt,DataTable NotificationDt)
        {
            if (SMSDt.Rows.Count>0 || NotificationDt.Rows.Count>0)
            {
                foreach (DataRow dr in viewStudentRecord.Rows)
                {
                    string sid = dr["StudentId"].ToString();
                    // The first SMS row with the same StudentId wins. For example, records with
                    // ids 5 and 9 and an SMS table holding only id 9 update only row 9, and row 5
                    // keeps the values it already had.
                    foreach (DataRow smsRow in SMSDt.Rows)
                    {
                        if (smsRow["StudentId"].ToString() == sid)
                        {
                            dr["SMSResponse"] = smsRow["SMSResponse"].ToString();
                            dr["SentSMS"] = smsRow["SentSMS"].ToString();
                            break;
                        }                        
                    }
                }        
            }
            return viewStudentRecord;
        }

        #endregion
        #region NotificationNew


        /// <summary>
        /// Handles only "app" mode, compared case-insensitively. Any other mode returns one empty
        /// table with staffRecord's columns. The result holds only the rows that were sent; the
        /// status table from the helper is dropped.
        /// </summary>
        public DataSet SendStaffSMSAndNotificationNew(DataTable staffRecord, string pageName, string actionResult, int BranchId, string PageURL)
        {
            DataTable tempSMSDt = new DataTable();
            DataSet tempDs = new DataSet();
            DataTable notificationFinalDt = new DataTable();
            // A clone of staffRecord gives a table with the same columns, ready to receive the
            // imported rows.
            notificationFinalDt = staffRecord.Clone();
          if (actionResult.ToLower() == "app")
            {
                tempDs = sendStaffNotificationNew(staffRecord, pageName, PageURL);
                if (tempDs.Tables.Count > 0 && tempDs.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < tempDs.Tables[0].Rows.Count; i++)
                    {
                        // Only the exact string "0" drops a row. Any other value, including an
                        // empty one, counts as sent and the row is imported.
                        if(tempDs.Tables[0].Rows[i]["SentNotification"].ToString()!="0")
                        {
                            notificationFinalDt.ImportRow(tempDs.Tables[0].Rows[i]);
                        }
                    }               
                    
                }
            }
            
            DataSet returnDs = new DataSet();
            returnDs.Tables.Add(notificationFinalDt.Copy());
            return returnDs;
        }

        /// <summary>
        /// Sends through the staff notification settings, matching staff records to device keys by
        /// StaffId and EnrollmentNo. Results are written into NotificationResponse and
        /// SentNotification of the input rows, and the same two-table DataSet as the other helpers
        /// is returned.
        /// </summary>
        private DataSet sendStaffNotificationNew(DataTable studentRecord, string PageName, string PageURL)
        {
            DataTable staffNotificationRecord = new DataTable();
            DataTable appCredentialDt = new DataTable();
            appCredentialDt = returnAPPCredentialNew();
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            DataTable finalRecord = new DataTable();
            SendSMS sendNotification = new SendSMS();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();

                    // The device-key rows carry Title and Message columns for
                    // ReturnNotificationSentRecordNew to use.
                    staffNotificationRecord = returnStaffNotificationLIstNew(studentRecord);
                    if (staffNotificationRecord.Rows.Count > 0)
                    {
                        finalRecord = sendNotification.ReturnNotificationSentRecordNew(staffNotificationRecord, PageName, PageURL, appCredentialDt);
                        if (finalRecord.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in studentRecord.Rows)
                            {
                                foreach (DataRow dr2 in finalRecord.Rows)
                                {
                                    // The first result row whose EnrollmentNo equals the record's
                                    // StaffId supplies both values; rows with no match keep their
                                    // previous values.
                                    if (dr1["StaffId"].ToString() == dr2["EnrollmentNo"].ToString())
                                    {
                                        dr1["NotificationResponse"] = dr2["NotificationResponse"].ToString();
                                        dr1["SentNotification"] = dr2["SentNotification"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    finalResult = "S";
                    finalComment = "Notification Sent successfully";
                }
                else
                {
                    foreach (DataRow dr1 in studentRecord.Rows)
                    {
                        dr1["NotificationResponse"] = "App Notification Setting Not Found";
                        dr1["sentNotification"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "App Notification Record Not Found";
                }
            }
            catch (Exception ex)
            {
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            dsReturn.Tables.Add(studentRecord.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }
        /// <summary>
        /// Collects StaffId values, loads device keys through the greeting-app procedure, and adds
        /// Title, Message, SentNotification and NotificationResponse. Title and Message are filled
        /// from the matching staff row. An empty input makes no database call and returns an empty
        /// "sid" table.
        /// </summary>
        private DataTable returnStaffNotificationLIstNew(DataTable studentDt)
        {
            DataTable studentIdListDt = new DataTable();
            studentIdListDt.Columns.Add("sid");

            DataTable result = new DataTable();
            result = studentIdListDt.Clone();
            DataTable finalResult = new DataTable();

            foreach (DataRow dr in studentDt.Rows)
            {
                studentIdListDt.Rows.Add(dr["StaffId"].ToString());
            }
            if (studentIdListDt.Rows.Count > 0)
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.AddSQL("@studentIdTable", SqlDbType.Structured, studentIdListDt, ParameterDirection.Input);
                result = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "GetStaffNotificationDeviceKeyByAppAccessIdListForGreetingApp", spParameters);
                if (result.Rows.Count > 0)
                {
                    result.Columns.Add("Title");
                    result.Columns.Add("Message");
                    result.Columns.Add("SentNotification");
                    result.Columns.Add("NotificationResponse");
                    foreach (DataRow dr1 in studentDt.Rows)
                    {
                        string title = dr1["Title"].ToString();
                        string message = "";
                        // There is no template fallback here: without a Message column the message
                        // is the empty string.
                        if (studentDt.Columns.Contains("Message"))
                        {
                            message = dr1["Message"].ToString();
                        }
                        foreach (DataRow dr2 in result.Rows)
                        {
                            // Every device row with that EnrollmentNo gets the text, since the
                            // loop does not stop at the first match.
                            if (dr2["EnrollmentNo"].ToString() == dr1["StaffId"].ToString())
                            {
                                dr2["Title"] = title;
                                dr2["Message"] = message;
                            }
                        }
                    }

                }
            }
            return result;
        }
        #endregion

        #region SchoolApp
        /// <summary>
        /// Same shape as SendStaffSMSAndNotificationNew, but for the school-app settings and device
        /// keys. Only "app" mode sends anything, and only rows whose SentNotification is not "0"
        /// are returned.
        /// </summary>
        public DataSet SendStaffNotificationOnSchoolAppPro(DataTable staffRecord, string pageName, string actionResult, int BranchId, string PageURL)
        {
            DataTable tempSMSDt = new DataTable();
            DataSet tempDs = new DataSet();
            DataTable notificationFinalDt = new DataTable();
            notificationFinalDt = staffRecord.Clone();
            if (actionResult.ToLower() == "app")
            {
                tempDs = GetAppCredentialAndKeyForSchoolApp(staffRecord, pageName, PageURL);
                if (tempDs.Tables.Count > 0 && tempDs.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < tempDs.Tables[0].Rows.Count; i++)
                    {
                        if (tempDs.Tables[0].Rows[i]["SentNotification"].ToString() != "0")
                        {
                            notificationFinalDt.ImportRow(tempDs.Tables[0].Rows[i]);
                        }
                    }

                }
            }

            DataSet returnDs = new DataSet();
            returnDs.Tables.Add(notificationFinalDt.Copy());
            return returnDs;
        }

        /// <summary>
        /// Loads the school-app settings, looks up device keys by StaffId, sends through
        /// ReturnNotificationSentRecordNew and writes results back onto the input rows. It returns
        /// a copy of them plus a one-row status table.
        /// </summary>
        private DataSet GetAppCredentialAndKeyForSchoolApp(DataTable studentRecord, string PageName, string PageURL)
        {
            DataTable staffNotificationRecord = new DataTable();
            DataTable appCredentialDt = new DataTable();
            appCredentialDt = returnSchoolAPPCredential();
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            DataTable finalRecord = new DataTable();
            SendSMS sendNotification = new SendSMS();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();

                    staffNotificationRecord = returnNotificationDeviceKeyForSchoolAppPro(studentRecord);
                    if (staffNotificationRecord.Rows.Count > 0)
                    {
                        finalRecord = sendNotification.ReturnNotificationSentRecordNew(staffNotificationRecord, PageName, PageURL, appCredentialDt);
                        if (finalRecord.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in studentRecord.Rows)
                            {
                                foreach (DataRow dr2 in finalRecord.Rows)
                                {
                                    // StaffId is matched to EnrollmentNo, and the first match
                                    // supplies the response and sent flag.
                                    if (dr1["StaffId"].ToString() == dr2["EnrollmentNo"].ToString())
                                    {
                                        dr1["NotificationResponse"] = dr2["NotificationResponse"].ToString();
                                        dr1["SentNotification"] = dr2["SentNotification"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // "S" is set whenever a settings row exists, even if no device keys were
                    // found.
                    finalResult = "S";
                    finalComment = "Notification Sent successfully";
                }
                else
                {
                    foreach (DataRow dr1 in studentRecord.Rows)
                    {
                        dr1["NotificationResponse"] = "App Notification Setting Not Found";
                        dr1["sentNotification"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "App Notification Record Not Found";
                }
            }
            catch (Exception ex)
            {
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            dsReturn.Tables.Add(studentRecord.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }

        /// <summary>
        /// Reads the school-app sender settings with no parameters. Errors are swallowed into an
        /// empty table, which makes the caller mark every row "App Notification Setting Not Found".
        /// </summary>
        private DataTable returnSchoolAPPCredential()
        {
            DataTable tblCredential = new DataTable();
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                tblCredential = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "PTCSMS.getSchoolAppProSetting");

            }
            catch (Exception ex)
            {
            }

            return tblCredential;
        }

        /// <summary>
        /// Same lookup pattern as the other device-key builders, with StaffId as the id and the
        /// school-app procedure. The Title and Message columns are added for the sender.
        /// </summary>
        private DataTable returnNotificationDeviceKeyForSchoolAppPro(DataTable studentDt)
        {
            DataTable studentIdListDt = new DataTable();
            studentIdListDt.Columns.Add("sid");

            DataTable result = new DataTable();
            result = studentIdListDt.Clone();
            DataTable finalResult = new DataTable();

            foreach (DataRow dr in studentDt.Rows)
            {
                // Every input row adds one id, so duplicate StaffId values are sent more than
                // once.
                studentIdListDt.Rows.Add(dr["StaffId"].ToString());
            }
            if (studentIdListDt.Rows.Count > 0)
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.AddSQL("@studentIdTable", SqlDbType.Structured, studentIdListDt, ParameterDirection.Input);
                result = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "GetStaffNotificationDeviceKeyByAppAccessIdListForSchoolAppPro", spParameters);
                if (result.Rows.Count > 0)
                {
                    result.Columns.Add("Title");
                    result.Columns.Add("Message");
                    result.Columns.Add("SentNotification");
                    result.Columns.Add("NotificationResponse");
                    foreach (DataRow dr1 in studentDt.Rows)
                    {
                        string title = dr1["Title"].ToString();
                        string message = "";
                        if (studentDt.Columns.Contains("Message"))
                        {
                            message = dr1["Message"].ToString();
                        }
                        foreach (DataRow dr2 in result.Rows)
                        {
                            // The id match is made by string comparison after ToString on both
                            // sides.
                            if (dr2["EnrollmentNo"].ToString() == dr1["StaffId"].ToString())
                            {
                                dr2["Title"] = title;
                                dr2["Message"] = message;
                            }
                        }
                    }

                }
            }
            return result;
        }
        #endregion

        #region Parent Pro Attenedd
        /// <summary>
        /// Loads the parent-app sender settings. Both the visitor flow and
        /// sendToAllQuizNotification use it, and errors are swallowed into an empty table.
        /// </summary>
        private DataTable returnParentAppProCredential()
        {
            DataTable tblCredential = new DataTable();
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                tblCredential = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "[PTCSMS].[getParentAppProSettingWithName]");

            }
            catch (Exception ex)
            {
            }

            return tblCredential;
        }

        /// <summary>
        /// Sends visitor notifications through the parent-app settings, matching by ParentId. Only
        /// "app" mode sends anything, and the single returned table keeps only rows whose
        /// SentNotification is not "0".
        /// </summary>
        public DataSet SendVisitorNotification(DataTable staffRecord, string pageName, string actionResult, int BranchId, string PageURL)
        {
            DataTable tempSMSDt = new DataTable();
            DataSet tempDs = new DataSet();
            DataTable notificationFinalDt = new DataTable();
            notificationFinalDt = staffRecord.Clone();
            if (actionResult.ToLower() == "app")
            {
                tempDs = VerifyVisitorNotificationCredentials(staffRecord, pageName, PageURL);
                if (tempDs.Tables.Count > 0 && tempDs.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < tempDs.Tables[0].Rows.Count; i++)
                    {
                        if (tempDs.Tables[0].Rows[i]["SentNotification"].ToString() != "0")
                        {
                            notificationFinalDt.ImportRow(tempDs.Tables[0].Rows[i]);
                        }
                    }

                }
            }

            DataSet returnDs = new DataSet();
            returnDs.Tables.Add(notificationFinalDt.Copy());
            return returnDs;
        }
        /// <summary>
        /// Sends as well as checks settings: with a settings row it loads device keys by ParentId,
        /// sends, and copies results back by ParentId and EnrollmentNo.
        /// </summary>
        private DataSet VerifyVisitorNotificationCredentials(DataTable studentRecord, string PageName, string PageURL)
        {
            DataTable staffNotificationRecord = new DataTable();
            DataTable appCredentialDt = new DataTable();
            appCredentialDt = returnParentAppProCredential();
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            DataTable finalRecord = new DataTable();
            SendSMS sendNotification = new SendSMS();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();

                    staffNotificationRecord = returnVisitorNotificationList(studentRecord);
                    if (staffNotificationRecord.Rows.Count > 0)
                    {
                        finalRecord = sendNotification.ReturnNotificationSentRecordNew(staffNotificationRecord, PageName, PageURL, appCredentialDt);
                        if (finalRecord.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in studentRecord.Rows)
                            {
                                foreach (DataRow dr2 in finalRecord.Rows)
                                {
                                    // The first result row whose EnrollmentNo equals ParentId
                                    // supplies the response; records with no device keep their
                                    // previous values.
                                    if (dr1["ParentId"].ToString() == dr2["EnrollmentNo"].ToString())
                                    {
                                        dr1["NotificationResponse"] = dr2["NotificationResponse"].ToString();
                                        dr1["SentNotification"] = dr2["SentNotification"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    finalResult = "S";
                    finalComment = "Notification Sent successfully";
                }
                else
                {
                    // Without settings every record is marked "0", so the caller's filter drops
                    // them all.
                    foreach (DataRow dr1 in studentRecord.Rows)
                    {
                        dr1["NotificationResponse"] = "App Notification Setting Not Found";
                        dr1["sentNotification"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "App Notification Record Not Found";
                }
            }
            catch (Exception ex)
            {
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            dsReturn.Tables.Add(studentRecord.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }
        /// <summary>
        /// Builds a ParentId list, loads device keys through the parent-app procedure, and adds
        /// Title and Message from each matching parent row. An empty input returns the empty "sid"
        /// table without a database call.
        /// </summary>
        private DataTable returnVisitorNotificationList(DataTable studentDt)
        {
            DataTable studentIdListDt = new DataTable();
            studentIdListDt.Columns.Add("sid");

            DataTable result = new DataTable();
            result = studentIdListDt.Clone();
            DataTable finalResult = new DataTable();

            foreach (DataRow dr in studentDt.Rows)
            {
                studentIdListDt.Rows.Add(dr["ParentId"].ToString());
            }
            if (studentIdListDt.Rows.Count > 0)
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.AddSQL("@studentIdTable", SqlDbType.Structured, studentIdListDt, ParameterDirection.Input);
                result = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "[examptc].[GetStaffNotificationDeviceKeyByAppAccessIdListForParentAppPro]", spParameters);
                if (result.Rows.Count > 0)
                {
                    result.Columns.Add("Title");
                    result.Columns.Add("Message");
                    result.Columns.Add("SentNotification");
                    result.Columns.Add("NotificationResponse");
                    foreach (DataRow dr1 in studentDt.Rows)
                    {
                        string title = dr1["Title"].ToString();
                        string message = "";
                        if (studentDt.Columns.Contains("Message"))
                        {
                            message = dr1["Message"].ToString();
                        }
                        foreach (DataRow dr2 in result.Rows)
                        {
                            if (dr2["EnrollmentNo"].ToString() == dr1["ParentId"].ToString())
                            {
                                dr2["Title"] = title;
                                dr2["Message"] = message;
                            }
                        }
                    }

                }
            }
            return result;
        }
        #endregion

        #region "New Notification Verification"

        /// <summary>
        /// Sends without a mode check, choosing the app's settings by AppName. The single returned
        /// table keeps only rows whose SentNotification is not "0". tblRecord needs StudentId,
        /// Title, SentNotification and NotificationResponse columns, and Message if one is used.
        /// </summary>
        public DataSet CheckNotificationDetails(DataTable tblRecord,string pageName,string AppName, int BranchId, string PageURL)
        {
            DataTable tempSMSDt = new DataTable();
            DataSet tempDs = new DataSet();
            DataTable notificationFinalDt = new DataTable();
            notificationFinalDt = tblRecord.Clone();
            // Results are written into tblRecord's own rows before the copy taken inside the
            // helper.
            tempDs = MatchCredentialOfNotification(tblRecord, pageName, PageURL, AppName);
            if (tempDs.Tables.Count > 0 && tempDs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < tempDs.Tables[0].Rows.Count; i++)
                {
                    if (tempDs.Tables[0].Rows[i]["SentNotification"].ToString() != "0")
                    {
                        notificationFinalDt.ImportRow(tempDs.Tables[0].Rows[i]);
                    }
                }

            }

            DataSet returnDs = new DataSet();
            returnDs.Tables.Add(notificationFinalDt.Copy());
            return returnDs;
        }
        /// <summary>
        /// Like the other send helpers, but the settings are chosen by AppName and results are
        /// copied back only for successful devices.
        /// </summary>
        private DataSet MatchCredentialOfNotification(DataTable tblRecord, string PageName, string PageURL, string AppName)
        {
            DataTable staffNotificationRecord = new DataTable();
            DataTable appCredentialDt = new DataTable();
            appCredentialDt = GetAPPCredential(AppName);
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            DataTable finalRecord = new DataTable();
            SendSMS sendNotification = new SendSMS();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();

                    staffNotificationRecord = GetDeviceKeyByAppAccessId(tblRecord, AppName);
                    if (staffNotificationRecord.Rows.Count > 0)
                    {
                        // Unlike the other paths, the result is used without a row-count check; an
                        // empty result simply leaves the loop below with nothing to match.
                        finalRecord = sendNotification.ReturnNotificationFinalRecord(staffNotificationRecord, PageName, PageURL, appCredentialDt);
                        foreach (DataRow dr1 in tblRecord.Rows)
                        {
                            foreach (DataRow dr2 in finalRecord.Rows)
                            {
                                // Only a device row with SentNotification "1" is copied. For
                                // example, user 7 with rows "0" and then "1" takes the second. A
                                // record with no successful device keeps the SentNotification
                                // value it came in with, so it is dropped by
                                // CheckNotificationDetails only if that value was already "0".
                                if (dr2["UserId"].ToString() == dr1["StudentId"].ToString() && dr2["SentNotification"].ToString() == "1")
                                {
                                    dr1["SentNotification"] = dr2["SentNotification"].ToString();
                                    dr1["NotificationResponse"] = dr2["NotificationResponse"].ToString();
                                    break;
                                }
                            }
                        }
                    }
                    // "S" is reported whenever a settings row exists, whatever the per-device
                    // outcome.
                    finalResult = "S";
                    finalComment = "Notification Sent successfully";
                }
                else
                {
                    foreach (DataRow dr1 in tblRecord.Rows)
                    {
                        dr1["NotificationResponse"] = "App Notification Setting Not Found";
                        dr1["sentNotification"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "App Notification Record Not Found";
                }
            }
            catch (Exception ex)
            {
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            dsReturn.Tables.Add(tblRecord.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }
        /// <summary>
        /// Looks up sender settings by application name. Errors, or a name with no settings row,
        /// give an empty table, which makes the caller mark every record as not set up.
        /// </summary>
        private DataTable GetAPPCredential(string app)
        {
            DataTable tblCredential = new DataTable();
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@AppName", DbType.String, app, ParameterDirection.Input);
                tblCredential = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "PTCSMS.getAppSettingWithAppName", spParameters);

            }
            catch (Exception ex)
            {
            }

            return tblCredential;
        }

        private DataTable GetDeviceKeyByAppAccessId(DataTable recordDt,string app)
        {
            DataTable studentIdListDt = new DataTable();
            studentIdListDt.Columns.Add("sid");

            DataTable result = new DataTable();
            result = studentIdListDt.Clone();
            DataTable finalResult = new DataTable();

            foreach (DataRow dr in recordDt.Rows)
            {
                studentIdListDt.Rows.Add(dr["StudentId"].ToString());
            }
            if (studentIdListDt.Rows.Count > 0)
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // This procedure's table parameter is named @SIdTable, unlike the @studentIdTable
                // used by the other lookups.
                spParameters.AddSQL("@SIdTable", SqlDbType.Structured, studentIdListDt, ParameterDirection.Input);
                result = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "[examptc].[GetNotificationDeviceKeyByAppAccessIdListWithAppName]", spParameters);
                if (result.Rows.Count > 0)
                {
                    result.Columns.Add("Title");
                    result.Columns.Add("Message");
                    result.Columns.Add("SentNotification");
                    result.Columns.Add("NotificationResponse");
                    foreach (DataRow dr1 in recordDt.Rows)
                    {
                        string title = dr1["Title"].ToString();
                        string message = "";
                        if (recordDt.Columns.Contains("Message"))
                        {
                            message = dr1["Message"].ToString();
                        }
                        foreach (DataRow dr2 in result.Rows)
                        {
                            if (dr2["UserId"].ToString() == dr1["StudentId"].ToString())
                            {
                                dr2["Title"] = title;
                                dr2["Message"] = message;
                                // Device rows whose UserId matches no record keep these columns
                                // empty.
                                dr2["SentNotification"] = "0";
                                dr2["NotificationResponse"] = "Not Sent";
                            }
                        }
                    }

                }
            }
            return result;
        }
        #endregion
        #region "Quiz Notification"

        /// <summary>
        /// Sends quiz notifications with no mode check and returns one table holding only rows
        /// whose SentNotification is not "0". Its input must have StudentId, Title,
        /// NotificationResponse and SentNotification columns.
        /// </summary>
        public DataSet SendQuizNotification(DataTable staffRecord, string pageName, string PageURL)
        {
            DataTable tempSMSDt = new DataTable();
            DataSet tempDs = new DataSet();
            DataTable notificationFinalDt = new DataTable();
            notificationFinalDt = staffRecord.Clone();
            tempDs = sendStaffNotificationForQuiz(staffRecord, pageName, PageURL);
            if (tempDs.Tables.Count > 0 && tempDs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < tempDs.Tables[0].Rows.Count; i++)
                {
                    if (tempDs.Tables[0].Rows[i]["SentNotification"].ToString() != "0")
                    {
                        notificationFinalDt.ImportRow(tempDs.Tables[0].Rows[i]);
                    }
                }

            }
            

            DataSet returnDs = new DataSet();
            returnDs.Tables.Add(notificationFinalDt.Copy());
            return returnDs;
        }

        private DataSet sendStaffNotificationForQuiz(DataTable studentRecord, string PageName, string PageURL)
        {
            DataTable staffNotificationRecord = new DataTable();
            DataTable appCredentialDt = new DataTable();
            // The quiz path reads its settings from the Quiz schema procedure, not from the
            // general app settings.
            appCredentialDt = returnAPPCredentialforQuiz();
            string finalResult = "";
            string finalComment = "";
            DataTable notificationResultDt = new DataTable();
            notificationResultDt.Columns.Add("Response");
            notificationResultDt.Columns.Add("Message");
            DataTable finalRecord = new DataTable();
            SendSMS sendNotification = new SendSMS();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();

                    staffNotificationRecord = returnStaffNotificationLIstForQuiz(studentRecord);
                    if (staffNotificationRecord.Rows.Count > 0)
                    {
                        finalRecord = sendNotification.ReturnNotificationSentRecordNew(staffNotificationRecord, PageName, PageURL, appCredentialDt);
                        if (finalRecord.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in studentRecord.Rows)
                            {
                                foreach (DataRow dr2 in finalRecord.Rows)
                                {
                                    // The quiz device-key rows are keyed by StudentMasterId, which
                                    // is compared with the record's StudentId; the first match
                                    // wins.
                                    if (dr1["StudentId"].ToString() == dr2["StudentMasterId"].ToString())
                                    {
                                        dr1["NotificationResponse"] = dr2["NotificationResponse"].ToString();
                                        dr1["SentNotification"] = dr2["SentNotification"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    finalResult = "S";
                    finalComment = "Notification Sent successfully";
                }
                else
                {
                    foreach (DataRow dr1 in studentRecord.Rows)
                    {
                        dr1["NotificationResponse"] = "App Notification Setting Not Found";
                        dr1["sentNotification"] = "0";
                    }
                    finalResult = "f";
                    finalComment = "App Notification Record Not Found";
                }
            }
            catch (Exception ex)
            {
                finalResult = "f";
                finalComment = "Exception while connecting database";
            }

            DataSet dsReturn = new DataSet();
            dsReturn.Tables.Add(studentRecord.Copy());
            notificationResultDt.Rows.Add(finalResult, finalComment);
            dsReturn.Tables.Add(notificationResultDt.Copy());
            return dsReturn;
        }
        /// <summary>
        /// Collects StudentId values, loads quiz device keys, and adds Title and Message from the
        /// matching student row. Device rows for the same student all receive the text.
        /// </summary>
        private DataTable returnStaffNotificationLIstForQuiz(DataTable studentDt)
        {
            DataTable studentIdListDt = new DataTable();
            studentIdListDt.Columns.Add("sid");

            DataTable result = new DataTable();
            result = studentIdListDt.Clone();
            DataTable finalResult = new DataTable();

            foreach (DataRow dr in studentDt.Rows)
            {
                studentIdListDt.Rows.Add(dr["StudentId"].ToString());
            }
            if (studentIdListDt.Rows.Count > 0)
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.AddSQL("@studentIdTable", SqlDbType.Structured, studentIdListDt, ParameterDirection.Input);
                result = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "examptc.GetStaffNotificationDeviceKeyByAppAccessIdListForQuiz", spParameters);
                if (result.Rows.Count > 0)
                {
                    result.Columns.Add("Title");
                    result.Columns.Add("Message");
                    result.Columns.Add("SentNotification");
                    result.Columns.Add("NotificationResponse");
                    foreach (DataRow dr1 in studentDt.Rows)
                    {
                        string title = dr1["Title"].ToString();
                        string message = "";
                        if (studentDt.Columns.Contains("Message"))
                        {
                            message = dr1["Message"].ToString();
                        }
                        foreach (DataRow dr2 in result.Rows)
                        {
                            // "StudentmasterId" differs from "StudentMasterId" only in case, and
                            // DataRow column lookup falls back to a case-insensitive match, so
                            // both refer to the same column.
                            if (dr2["StudentmasterId"].ToString() == dr1["StudentId"].ToString())
                            {
                                dr2["Title"] = title;
                                dr2["Message"] = message;
                            }
                        }
                    }

                }
            }
            return result;
        }
        /// <summary>
        /// Reads the quiz sender settings with no parameters; errors are swallowed into an empty
        /// table.
        /// </summary>
        private DataTable returnAPPCredentialforQuiz()
        {
            DataTable tblCredential = new DataTable();
            try
            {
                Hashtable htSetting = ((Hashtable)HttpContext.Current.Application["Setting"]);
                Hashtable hashtableConnector = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                tblCredential = commandExecutor.ExecuteDataTable(CommandType.StoredProcedure, "[Quiz].[getAppSettingWithNameForQuiz]");

            }
            catch (Exception ex)
            {
            }

            return tblCredential;
        }

        #endregion

        #region "NotificationForQuiz"
        /// <summary>
        /// Sends one Title and Message to all given records through the parent-app settings. It
        /// returns one table with studentRecord's columns holding only rows whose SentNotification
        /// is not "0". Without settings, with no rows, or on any exception, that table is empty.
        /// </summary>
        public DataSet sendToAllQuizNotification(DataTable studentRecord, string PageName, string Title, string Message, string PageURL)
        {
            DataTable appCredentialDt = new DataTable();
            appCredentialDt = returnParentAppProCredential();
            SendSMS sendSMS = new SendSMS();
            DataTable notificationResultDt = new DataTable();
            // The clone is taken before studentRecord is replaced below, so the result keeps the
            // caller's original columns.
            notificationResultDt = studentRecord.Clone();
            try
            {
                if (appCredentialDt.Rows.Count > 0)
                {
                    string senderId = appCredentialDt.Rows[0]["AppSenderId"].ToString();
                    string senderKey = appCredentialDt.Rows[0]["AppSenderAuthKey"].ToString();
                    if (studentRecord.Rows.Count>0)
                    {
                        // The parameter is reassigned to the table returned by
                        // ReturnQuizNotificationSentRecord, so the rows filtered next are the
                        // returned ones, not the caller's.
                        studentRecord = sendSMS.ReturnQuizNotificationSentRecord(studentRecord, PageName, PageURL, appCredentialDt, Title, Message);
                        if (studentRecord.Rows.Count>0)
                        {
                            foreach (DataRow dr in studentRecord.Rows)
                            {
                                // Only the exact string "0" excludes a row; an empty value is
                                // imported.
                                if(dr["SentNotification"].ToString()!="0")
                                {
                                    notificationResultDt.ImportRow(dr);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                
            }
            // The collection initializer adds the copied table to the new DataSet's Tables, giving
            // a single-table result.
            return new DataSet()
            {
                Tables = { notificationResultDt.Copy() }
            };
        }
        #endregion
    }
}
