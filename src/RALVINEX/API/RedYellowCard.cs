/*
 * Serves the red and yellow warning card feature: it lists a class section's students with their
 * current card status, reads one student's card history, records a card, and sends card
 * notifications by SMS and app. Each data method reads the connection string from the
 * application-wide Setting hashtable through HttpContext, runs one stored procedure through
 * CommandExecutor, and copies the @Rcode and @Rmessage output parameters into a
 * ResponseRedYellowCardBO. Result rows are wrapped in a single RedYellowCardBO, which is placed in
 * a one-element responseObject list. Each of the four public methods catches exceptions and
 * reports them as responseCode "0" with the exception text, so callers check the code instead of
 * catching.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Reached through _getInstance. The methods build their lists in locals and do not read the
    /// public list properties, so the shared instance carries no per-request data between calls.
    /// </summary>
    public class RedYellowCard
    {
        #region singletonPattern
        /// <summary>
        /// Static, so one instance lives for the application domain and every request that uses
        /// _getInstance shares it.
        /// </summary>
        private static RedYellowCard objRedYellowCard;

        /// <summary>
        /// : Singleton property used to get only single instance of the class object
        /// </summary>
        public static RedYellowCard _getInstance
        {
            get
            {
                // The null check and assignment are not locked, so two first requests at once can
                // each build an instance.
                if (objRedYellowCard == null)
                {
                    objRedYellowCard = new RedYellowCard();
                }
                return objRedYellowCard;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Not filled by GetStudentListWithRedYellowcardStatus, which builds its own list on each
        /// call.
        /// </summary>
        public List<StudentWarningStatusList> objStudentWarningStatusList
        {
            get;
            set;
        }
        #endregion
        #region
        /// <summary>
        /// Not filled by GetWarningStatusListByStudentId, which builds its own list on each call.
        /// </summary>
        public List<Warninglist> objWarninglist
        {
            get;
            set;
        }
        #endregion
        #region Method GetStudentListWithRedYellowcardStatus
        /// <summary>
        /// Calls getStudentListtoSendWarningMessage with the branch, class and section ids and maps
        /// each row of the first result table to a StudentWarningStatusList. The response carries
        /// the procedure's own code and message even when that table has zero rows. The fixed "No
        /// record exist" reply is used only when the DataSet comes back with no tables at all.
        /// </summary>
        public ResponseRedYellowCardBO GetStudentListWithRedYellowcardStatus(RedYellowCardBO objRedYellowCardBO)
        {
            ResponseRedYellowCardBO response = null;
            try
            {
                System.Collections.Hashtable hashTable = new System.Collections.Hashtable();
                // With no current HttpContext this lookup throws, and the catch block turns that
                // into a code "0" reply with the exception message.
                CommandExecutor cmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsStudentList = new DataSet();
                // Names the table loaded into the DataSet, but the mapping below reads it by index
                // 0, not by this name.
                string[] strStudentTable = { "StudentMaster" };
                SpParameters parameterStudentList = new SpParameters(RdbmsType.SqlServer);
                parameterStudentList.Add("@BranchId", DbType.Int32, objRedYellowCardBO.BranchId, ParameterDirection.Input);
                parameterStudentList.Add("@ClassId", DbType.Int32, objRedYellowCardBO.ClassId, ParameterDirection.Input);
                parameterStudentList.Add("@SectionId", DbType.Int32, objRedYellowCardBO.SectionId, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters, so their values can only be read
                // after ExecuteDataSet has run.
                parameterStudentList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameterStudentList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "getStudentListtoSendWarningMessage", dsStudentList, strStudentTable, parameterStudentList);
                // Convert.ToString turns a null or DBNull output into an empty string rather than
                // throwing.
                string responseCode = Convert.ToString(parameterStudentList.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameterStudentList.GetOutputParamValue("@Rmessage"));
                List<StudentWarningStatusList> objStudentWarningStatusList = new List<StudentWarningStatusList>();
                if (dsStudentList != null)
                {
                    if (dsStudentList.Tables.Count > 0)
                    {
                        // Columns are read by name, so a result missing any of these twelve
                        // columns throws ArgumentException and the whole call returns code "0". A
                        // DBNull in a column becomes an empty string.
                        foreach (DataRow dr in dsStudentList.Tables[0].Rows)
                        {
                            objStudentWarningStatusList.Add(new StudentWarningStatusList()
                            {
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                WarningStatus = Convert.ToString(dr["WarningStatus"]),
                                usedApp= Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"])

                            });
                        }
                        // All students go into one RedYellowCardBO, so the list sits at
                        // responseObject[0] rather than one entry per student.
                        response = new ResponseRedYellowCardBO();
                        List<RedYellowCardBO> objRedYellowCardBOList = new List<RedYellowCardBO>();
                        objRedYellowCardBOList.Add(new RedYellowCardBO()
                        {
                            studentWarningStatusList = objStudentWarningStatusList
                        });
                        // RecordCount counts student rows, not response objects: 30 students give
                        // RecordCount 30 and a one-element responseObject.
                        response.RecordCount = dsStudentList.Tables[0].Rows.Count;
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        response.responseObject = objRedYellowCardBOList;
                    }
                    else
                    {
                        response = new ResponseRedYellowCardBO();

                        // Fixed values replace whatever the procedure returned in its output
                        // parameters.
                        response.responseCode = "0";
                        response.responseMessage = "No record exist";
                        response.responseObject = null;
                    }
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                response = new ResponseRedYellowCardBO();
                response.responseCode = "0";
                // Only the exception message is returned; nothing else about the failure reaches
                // the caller.
                response.responseMessage = ex.Message;
                response.responseObject = null;

            }
            return response;
        }
        #endregion
        #region GetWarningStatusListByStudentId
        /// <summary>
        /// Fetches one student's card history through GetRedYellowWarningStatusByStudentId and maps
        /// each row to a Warninglist with its Id, status and upload date, wrapped the same way as
        /// the student list.
        /// </summary>
        public ResponseRedYellowCardBO GetWarningStatusListByStudentId(RedYellowCardBO objRedYellowCardBO)
        {
            ResponseRedYellowCardBO response = null;
            try
            {
                System.Collections.Hashtable hashTable = new System.Collections.Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string studentId = "";
                // Each pass overwrites studentId, so only the last entry's id is used. Entries for
                // students 5 and 9 query student 9, and a null list throws into the catch.
                foreach (StudentWarningStatusList obj in objRedYellowCardBO.studentWarningStatusList)
                {
                    studentId = obj.StudentId;
                }
                DataSet dsWarningList = new DataSet();
                string[] strWarningList = { "StudentMaster" };
                SpParameters parameterWarningList = new SpParameters(RdbmsType.SqlServer);
                parameterWarningList.Add("@StudentId", DbType.Int32, studentId, ParameterDirection.Input);

                parameterWarningList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameterWarningList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetRedYellowWarningStatusByStudentId", dsWarningList, strWarningList, parameterWarningList);
                string responseCode = Convert.ToString(parameterWarningList.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameterWarningList.GetOutputParamValue("@Rmessage"));
                List<Warninglist> objWarninglist = new List<Warninglist>();
                if (dsWarningList != null)
                {
                    if (dsWarningList.Tables.Count > 0)
                    {
                        foreach (DataRow dr in dsWarningList.Tables[0].Rows)
                        {
                            objWarninglist.Add(new Warninglist()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                WarningStatus = Convert.ToString(dr["WarningStatus"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),

                            });
                        }
                        response = new ResponseRedYellowCardBO();
                        List<RedYellowCardBO> objRedYellowCardBOR = new List<RedYellowCardBO>();
                        objRedYellowCardBOR.Add(new RedYellowCardBO()
                        {
                            warninglist = objWarninglist
                        });
                        // Counts history rows; responseObject still holds the single
                        // RedYellowCardBO that carries them.
                        response.RecordCount = dsWarningList.Tables[0].Rows.Count;
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        response.responseObject = objRedYellowCardBOR;
                    }
                    else
                    {
                        // Reached only when no table comes back, and it replaces the procedure's
                        // own code and message.
                        response = new ResponseRedYellowCardBO();

                        response.responseCode = "0";
                        response.responseMessage = "No record exist";
                        response.responseObject = null;
                    }
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                response = new ResponseRedYellowCardBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

            }
            return response;
        }
        #endregion
        #region SaveStudentWarningStatus
        /// <summary>
        /// Records a card through SaveRedYelloCard. No DataSet is read back, so the response holds
        /// only the procedure's code and message, and responseObject is left unset on success.
        /// </summary>
        public ResponseRedYellowCardBO SaveStudentWarningStatus(RedYellowCardBO objRedYellowCardBO)
        {
            ResponseRedYellowCardBO response = null;
            try
            {
                System.Collections.Hashtable hashTable = new System.Collections.Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string studentId = "";
                string status = "";
                // Both values are overwritten on each pass, so only the last entry's student id
                // and status are sent, however many entries the list holds.
                foreach (StudentWarningStatusList obj in objRedYellowCardBO.studentWarningStatusList)
                {
                    studentId = obj.StudentId;
                    status = obj.WarningStatus;
                }
                SpParameters parameter = new SpParameters(RdbmsType.SqlServer);
                parameter.Add("@BranchId", DbType.Int32, objRedYellowCardBO.BranchId, ParameterDirection.Input);
                parameter.Add("@CreatedBy", DbType.Int32, objRedYellowCardBO.CreatedBy, ParameterDirection.Input);
                parameter.Add("@WarningStatus", DbType.String, status, ParameterDirection.Input);
                // StudentId goes in as a string here, while the history lookup declares it Int32.
                parameter.Add("@StudentId", DbType.String, studentId, ParameterDirection.Input);
                // The caller's IP address from CommonMethods is sent with the branch and creator
                // ids.
                parameter.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveRedYelloCard", parameter);
                string responseCode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));
                response = new ResponseRedYellowCardBO();
                response.responseMessage = responseMessage;
                response.responseCode = responseCode;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                response = new ResponseRedYellowCardBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

            }
            return response;
        }
        #endregion
        #region SendRedYellowCardNotification
        /// <summary>
        /// Builds one notification row per student and hands the table to the shared SMS and app
        /// sender. The response starts empty and gets fields only on a failure, so success
        /// returns no code or message.
        /// </summary>
        public ResponseRedYellowCardBO SendRedYellowCardNotification(RedYellowCardBO objRedYellowCardBO)
        {
            ResponseRedYellowCardBO response = new ResponseRedYellowCardBO();
            try
            {
                DataSet ds = new DataSet();
                // All twelve columns are added without a type, so each holds strings. Their order
                // must match the positional values passed to Rows.Add below.
                DataTable dtSentNotification = new DataTable();
                dtSentNotification.Columns.Add("studentFileHistoryId");
                dtSentNotification.Columns.Add("StudentId");
                dtSentNotification.Columns.Add("MobileNo1");
                dtSentNotification.Columns.Add("SentMessageTemplate");
                dtSentNotification.Columns.Add("Title");
                dtSentNotification.Columns.Add("UsedApp");
                dtSentNotification.Columns.Add("UsedSMS");
                dtSentNotification.Columns.Add("PTCSMS");
                dtSentNotification.Columns.Add("SentSMS");
                dtSentNotification.Columns.Add("SMSResponse");
                dtSentNotification.Columns.Add("SentNotification");
                dtSentNotification.Columns.Add("NotificationResponse");
                foreach (StudentWarningStatusList obj in objRedYellowCardBO.studentWarningStatusList)
                {
                    string warningStatus = "";
                    string title = "";
                    // Matching is case-insensitive through ToLower. A status other than r or y
                    // leaves the message and title empty, but the row is still added. A null
                    // WarningStatus throws, which stops the whole send in the catch.
                    if (obj.WarningStatus.ToLower() == "r")
                    {
                        warningStatus = "Your ward has been issued with red on the grounds of indiscipline.<br /> Regrard <br />Class teacher";
                        title = "Red Warning Card";
                    }
                    else if (obj.WarningStatus.ToLower() == "y")
                    {
                        warningStatus = "Your ward has been issued with yellow on the grounds of indiscipline.<br /> Regrard <br />Class teacher";
                        title = "Yellow Warning Card";
                    }
                    // studentFileHistoryId starts as "0" and the four sent and response columns
                    // start empty. The student's mobile number and channel flags (usedApp,
                    // UsedSMS, PTCSMS) are copied as they came in.
                    dtSentNotification.Rows.Add("0", obj.StudentId, obj.MobileNo1, warningStatus, title,obj.usedApp,obj.UsedSMS,obj.PTCSMS,"","","","");
                }
                // These fixed values become the last two sender arguments, separate from the
                // pageName the caller supplies.
                string PageName = "RedYelloCard";
                string PageURL = "Red_Yello_Card";

                // sendSMSandNotification turns sender exceptions into null, which is reported
                // as a failed send.
                if (sendSMSandNotification(dtSentNotification, objRedYellowCardBO.composeSMSOption, objRedYellowCardBO.pageName, objRedYellowCardBO.SentType, objRedYellowCardBO.BranchId, PageName, PageURL) == null)
                {
                    response.responseCode = "0";
                    response.responseMessage = "Notification could not be sent";
                    response.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }
            return response;
        }
        /// <summary>
        /// Forwards all seven arguments unchanged to a new CommonSMSFunction on each call. The
        /// caller only checks the result for null, so a null returned by the sender itself also
        /// counts as a failed send.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId, string PageName, string PageURL)
        {
            DataSet data = new DataSet();
            DataTable dataTable = new DataTable();
            DataTable dtResult = studentRecord.Clone();
            try
            {
                CommonSMSFunction objSMS = new CommonSMSFunction();
                data = objSMS.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, PageName, PageURL);
            }
            catch (Exception)
            {
                data = null;
            }
            return data;
        }
        #endregion
    }
}
