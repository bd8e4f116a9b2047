/*
 * Reads and reports which parents and students have app login credentials, and sends those
 * credentials by SMS and notification, using SQL Server stored procedures in the PTCSMS schema.
 * Each public method takes a SendAppCredentialBO request and builds a ResponseSendAppCredentialBO.
 * The connection string comes from the "Setting" Hashtable in application state. Rows come back as
 * ParentList objects wrapped in a one-element list of SendAppCredentialBO. SendAppCredentialSMS
 * sends messages through CommonSMSFunction, cuts the per-parent result table down to four columns
 * and saves it as a report that GetAppCredentialReport later reads back. Exceptions are caught
 * inside each public method and turned into responseCode "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class SendAppCredential
    {
        private static SendAppCredential sendappcredential;

        /// <summary>
        /// Creates one shared instance the first time it is read and returns that same object on
        /// every later read, so all callers go through the same SendAppCredential.
        /// </summary>
        public static SendAppCredential _getInstance
        {
            get
            {
                if (sendappcredential == null)
                {
                    sendappcredential = new SendAppCredential();
                    return sendappcredential;
                }

                return sendappcredential;
            }

        }

        public List<ParentList> objParentList { get; set; }

        /* for list of records */
        public ResponseSendAppCredentialBO GetParentAppCredentialRecord(SendAppCredentialBO objSendAppCredentialBO)
        {
            ResponseSendAppCredentialBO responseObj = new ResponseSendAppCredentialBO();
            try
            {
                Hashtable hashTable = new Hashtable();
                // Application state must hold a "Setting" Hashtable with a "ConnectionString"
                // entry. If either is missing, a NullReferenceException is thrown and ends up in
                // the catch block as responseCode "0".
                hashTable = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objExecutor = new CommandExecutor((string)hashTable["ConnectionString"], true);
                DataSet studentWholeRecordDs = new DataSet();
                string[] tableDataSetName = { "Student Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Action is compared ignoring case, and the original text is still passed to the
                // procedure as @Action. "branch" sends null class and section, "class" sends only
                // ClassId, and any other value sends both ClassId and SectionId. A null Action
                // throws here and is reported through the catch block.
                if (objSendAppCredentialBO.Action.ToLower() == "branch")
                {
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objSendAppCredentialBO.Action.ToLower() == "class")
                {
                    sp.Add("@ClassId", DbType.Int32, objSendAppCredentialBO.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@ClassId", DbType.Int32, objSendAppCredentialBO.ClassId, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, objSendAppCredentialBO.SectionId, ParameterDirection.Input);
                }
                sp.Add("@AdmissionStatus", DbType.String, objSendAppCredentialBO.AdmissionStatus, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objSendAppCredentialBO.BranchId, ParameterDirection.Input);
                sp.Add("@Action", DbType.String, objSendAppCredentialBO.Action, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure, fills studentWholeRecordDs with its result set, and sets the
                // @Rcode and @Rmessage output values that are read back as strings just below.
                objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetParentCredential", studentWholeRecordDs, tableDataSetName, sp);
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                
                List<BusinessLayer.RALVINEX.BO.ParentList> objParentList = new List<BusinessLayer.RALVINEX.BO.ParentList>();
                if (studentWholeRecordDs != null)
                {
                    if (studentWholeRecordDs.Tables[0].Rows.Count > 0)
                    {
                        
                        // Convert.ToString turns a database null into an empty string, but
                        // Convert.ToInt32 throws on a null AppAccessId, ParentId, TotalStudent or
                        // ACID. One bad row fails the whole call and returns responseCode "0".
                        foreach (DataRow dr in studentWholeRecordDs.Tables[0].Rows)
                        {
                            objParentList.Add(new ParentList()
                            {
                                
                                AppAccessId = Convert.ToInt32(dr["AppAccessId"]),
                                ParentId = Convert.ToInt32(dr["ParentId"]),
                                StudentId = Convert.ToString(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                TotalStudent = Convert.ToInt32(dr["TotalStudent"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                usedApp = Convert.ToString(dr["UsedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                UserName = Convert.ToString(dr["UserName"]),
                                Password = Convert.ToString(dr["Password"]),
                                CompanyCode = Convert.ToString(dr["CompanyCode"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNo"]),
                                ACID = Convert.ToInt32(dr["ACID"])
                            });
                        }

                        responseObj.RecordCount = studentWholeRecordDs.Tables[0].Rows.Count;
                        responseObj.responseMessage = message;
                    }
                    else
                    {
                        // When no rows come back, the procedure's message is replaced by this
                        // fixed text, while responseCode still takes @Rcode below.
                        responseObj.responseMessage = "Student record not exist in database";
                        responseObj.RecordCount = 0;
                    }
                }

                // The rows are wrapped as the parentList of a single SendAppCredentialBO, the same
                // shape GetAppCredentialReport returns and SendAppCredentialSMS expects as input.
                List<SendAppCredentialBO> listPage = new List<SendAppCredentialBO>();
                listPage.Add(new SendAppCredentialBO()
                {
                    parentList = objParentList
                });

                responseObj.responseCode = code;
                // Sets the same count as the branch above, including 0 when the table is empty.
                responseObj.RecordCount =  studentWholeRecordDs.Tables[0].Rows.Count;
                responseObj.responseObject = listPage;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
            }
            return responseObj;
        }

        public ResponseSendAppCredentialBO SendAppCredentialSMS(SendAppCredentialBO objSendAppCredentialBO)
        {
            ResponseSendAppCredentialBO responseObj = new ResponseSendAppCredentialBO();
            try
            {
                // Builds the input table that CommonSMSFunction.SendSMSAndNotification works on.
                // It has fourteen untyped columns, and the values in the row added below must stay
                // in this same column order.
                DataTable checkRecord = new DataTable();
                checkRecord.Clear();
                checkRecord.Columns.Add("ParentId");
                checkRecord.Columns.Add("StudentId");
                checkRecord.Columns.Add("MobileNo1");
                checkRecord.Columns.Add("MobileNo2");
                checkRecord.Columns.Add("usedApp");
                checkRecord.Columns.Add("UsedSMS");
                checkRecord.Columns.Add("PTCSMS");
                checkRecord.Columns.Add("Message");
                checkRecord.Columns.Add("SentMessageTemplate");
                checkRecord.Columns.Add("title");
                checkRecord.Columns.Add("smsResponse");
                checkRecord.Columns.Add("sentSMS");
                checkRecord.Columns.Add("sentNotification");
                checkRecord.Columns.Add("NotificationResponse");
                foreach (ParentList parent in objSendAppCredentialBO.parentList)
                {
                    
                    // Each parent gets usedApp "N", UsedSMS "Y" and PTCSMS "Y", with its
                    // SMSTemplate in both Message and SentMessageTemplate. Title, response and
                    // sent columns start as empty strings. A null parentList throws here and is
                    // reported as responseCode "0".
                    checkRecord.Rows.Add(parent.ParentId, parent.StudentId, parent.MobileNo1, parent.MobileNo2, "N", "Y", "Y", parent.SMSTemplate, parent.SMSTemplate, "","", "","", "");
                }
                DataSet studentWholeRecordDs = new DataSet();
                DataSet returnDs = new DataSet();
                DataTable returnRecordDt = new DataTable();
                Hashtable hashTable = new Hashtable();
                hashTable = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objExecutor = new CommandExecutor((string)hashTable["ConnectionString"], true);
                string[] tableDataSetName = { "Student Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                
                sp.Add("@Action", DbType.String, objSendAppCredentialBO.Action, ParameterDirection.Input);
                // Unlike the other methods, this comparison is case-sensitive, so "Save" takes the
                // non-sending path.
                if (objSendAppCredentialBO.Action == "save")
                {
                    // If sending fails, the helper returns null, and Tables[0] on the next line
                    // then throws. The outer catch turns that into responseCode "0", so the report
                    // procedure is never called.
                    studentWholeRecordDs = sendSMSandNotification(checkRecord, objSendAppCredentialBO.ComposeSMSOption, objSendAppCredentialBO.PageName, objSendAppCredentialBO.SentType, objSendAppCredentialBO.BranchId);
                    returnRecordDt = returndbExecutableColumnOnly(studentWholeRecordDs.Tables[0]);
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@branchId",DbType.Int32,DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, objSendAppCredentialBO.CreatedBy, ParameterDirection.Input);
                    sp.Add("@ipAddress",DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // The four-column result table goes to the procedure as a table-valued
                    // parameter. SQL Server matches those columns to its table type by position,
                    // so the column order in returndbExecutableColumnOnly matters.
                    sp.AddSQL("@Report", SqlDbType.Structured, returnRecordDt, ParameterDirection.Input);
                }

                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This call happens for every Action, not only "save". The result set fills
                // returnDs, and studentWholeRecordDs stays as it was.
                objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.SaveAppCredentialSMSReport", returnDs, tableDataSetName, sp);
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (returnDs != null)
                {
                    if (returnDs.Tables[0].Rows.Count > 0)
                    {
                        responseObj.responseMessage = "App Credential Sent Successfully";
                        // On the "save" path, studentWholeRecordDs holds the send results, so the
                        // count is the number of parents processed. On other paths it is still the
                        // empty DataSet created above with no tables, so the count falls back to
                        // the rows the procedure returned.
                        responseObj.RecordCount = studentWholeRecordDs.Tables.Count > 0 ? studentWholeRecordDs.Tables[0].Rows.Count : returnDs.Tables[0].Rows.Count;
                        // The response code is fixed at "1" or "0" from the row count. The @Rcode
                        // and @Rmessage values read above are not used in the response.
                        responseObj.responseCode = "1";
                    }
                    else
                    {
                        responseObj.responseMessage = "Student record not exist in database";
                        responseObj.RecordCount = 0;
                        responseObj.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
            }
            return responseObj;
        }

        /// <summary>
        /// Copies each row's ParentId, SentMessageTemplate, SMSResponse and MobileNo1, as strings,
        /// into a new table with columns ParentId, SMSTemplate, SentSMSStatus and MobileNo. Only
        /// the first mobile number is kept. If a named source column is missing, the lookup throws
        /// ArgumentException. When no column matches the exact case, DataRow lookup falls back to a
        /// case-insensitive match, so "SMSResponse" also finds a column named "smsResponse".
        /// </summary>
        public DataTable returndbExecutableColumnOnly(DataTable AttendanceRecordDt)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ParentId");
            dt.Columns.Add("SMSTemplate");
            dt.Columns.Add("SentSMSStatus");
            dt.Columns.Add("MobileNo");
            foreach (DataRow drdd in AttendanceRecordDt.Rows)
            {
                dt.Rows.Add(drdd["ParentId"].ToString(),drdd["SentMessageTemplate"].ToString(), drdd["SMSResponse"].ToString(), drdd["MobileNo1"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// Passes the input table and options straight to CommonSMSFunction, with empty strings for
        /// its last two arguments. Any exception is swallowed, and null is returned instead of the
        /// DataSet.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet ds = new DataSet();
            DataTable smsResponse = new DataTable();
            try
            {
                CommonSMSFunction objcommonsms = new CommonSMSFunction();
                ds = objcommonsms.SendSMSAndNotification(studentRecord, composeSMSOption, pageName,SentType, BranchId,"","");
                return ds;
            }
            catch (Exception)
            {
                ds = null;
            }
            return ds;
        }

        /// <summary>
        /// Reads back saved send results, either for a date range or for the branch only, depending
        /// on Action. It maps them to ParentList entries whose template, status and upload date
        /// come from the report columns.
        /// </summary>
        public ResponseSendAppCredentialBO GetAppCredentialReport(BusinessLayer.RALVINEX.BO.SendAppCredentialBO objSendAppCredentialBO)
        {
            ResponseSendAppCredentialBO responseObj = new ResponseSendAppCredentialBO();
         
            try
            {
                Hashtable hashTable = new Hashtable();
                hashTable = (Hashtable)HttpContext.Current.Application["Setting"];
                DataSet reportRecord;
                CommandExecutor objExecutor = new CommandExecutor((string)hashTable["ConnectionString"], true);
                string[] tableDataSetName = { "Student Master" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);

                sp.Add("@Action", DbType.String, objSendAppCredentialBO.Action, ParameterDirection.Input);
                // Only the "date" action (any case) parses the range. Dates arrive day-first as
                // dd-MM-yyyy and are passed on as yyyy-MM-dd strings, so day 7 of month 3 becomes
                // "yyyy-03-07". Input in any other format throws FormatException, which is
                // reported as responseCode "0".
                if (objSendAppCredentialBO.Action.ToLower() == "date")
                {
                    
                    DateTime fmdate = DateTime.ParseExact(objSendAppCredentialBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime tmdate = DateTime.ParseExact(objSendAppCredentialBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    sp.Add("@FromDate", DbType.String, fmdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, tmdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sp.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // BranchId is sent here with DbType.String, while the other procedures in this
                // class receive it as Int32.
                sp.Add("@BranchId", DbType.String, objSendAppCredentialBO.BranchId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, DBNull.Value, ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                reportRecord = new DataSet();
                objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetAppCredentialReport", reportRecord, tableDataSetName, sp);
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // Code and message are taken from the procedure even when no rows come back. In
                // that case responseObject stays unset and RecordCount keeps its default.
                responseObj.responseCode = code;
                responseObj.responseMessage = message;
                if (reportRecord != null && reportRecord.Tables[0].Rows.Count > 0)
                {
                    List<BusinessLayer.RALVINEX.BO.ParentList> objParentList = new List<BusinessLayer.RALVINEX.BO.ParentList>();
                    // Convert.ToInt32 throws on a null ParentId or RollNo, which fails the whole
                    // report.
                    foreach (DataRow dr in reportRecord.Tables[0].Rows)
                    {
                        objParentList.Add(new ParentList()
                        {
                            ParentId = Convert.ToInt32(dr["ParentId"]),
                            StudentId = Convert.ToString(dr["StudentId"]),
                            RollNo = Convert.ToInt32(dr["RollNo"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            SectionName = Convert.ToString(dr["SectionName"]),
                            SentMessageTemplate = Convert.ToString(dr["SMSTemplate"]),
                            SMSResponse = Convert.ToString(dr["SentSMSStatus"]),
                            uploadDate = Convert.ToString(dr["UploadDate"])

                        });
                    }

                    List<SendAppCredentialBO> listPage = new List<SendAppCredentialBO>();
                    listPage.Add(new SendAppCredentialBO()
                    {
                        parentList = objParentList
                    });
                    responseObj.RecordCount = reportRecord.Tables[0].Rows.Count;
                    responseObj.responseObject = listPage;
                }
            }
            catch (Exception ex)
            {
                responseObj.responseCode = "0";
                responseObj.responseMessage = ex.Message;
                responseObj.RecordCount = 0;
            }
            return responseObj;
        }
    }


    
}
