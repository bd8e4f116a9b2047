/*
 * Sends and records birthday messages for the students of a branch through SQL Server stored
 * procedures, and reads back birthday lists, reports and message templates. SaveGetBirthDayMessage
 * picks its procedure inputs from an action keyword; for "post" it flattens the submitted records,
 * hands them to CommonSMSFunction to send, and reshapes the send result into history rows for
 * PTCSMS.AddBirthdayHistory. SaveGetTodayBirthDayMessageAutomatically runs the same send-and-store
 * path but fetches today's students from GetTodayBirthdayStudentList. GetBirthDayMessageTemplate
 * reads templates from getBirthdaytemplate. The three methods that return ResponseBirthDaySMS read
 * the connection string from application state of the current HTTP request, and turn any exception
 * into code "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// The shown methods touch no instance fields: each call builds its own tables, parameters and
    /// executor, so a result depends only on the argument and the database.
    /// </summary>
    public class BirthDaySMS
    {
        /// <summary>
        /// Backing field for the shared instance; it starts null and is assigned by the getter
        /// below, after which callers of _getInstance receive that same object.
        /// </summary>
        private static BirthDaySMS objectBirthDaySMS;

        /// <summary>
        /// The instance is created on first access and shared by later callers.
        /// </summary>
        public static BirthDaySMS _getInstance
        {
            get
            {
                // The null check makes creation lazy: the first access builds the object, and
                // later accesses go straight to the return.
                if (objectBirthDaySMS == null)
                {
                    objectBirthDaySMS = new BirthDaySMS();
                }
                return objectBirthDaySMS;
            }
        }
        public List<BirthDayRecord> BirthDayStudentList { get; set; }

        public ResponseBirthDaySMS SaveGetBirthDayMessage(BirthDaySMSBO objBdSMS)
        {
            ResponseBirthDaySMS res = new ResponseBirthDaySMS();
            try
            {
                // Its eight columns follow the order in which returnDatabaseStructureType adds
                // values. Keywords other than "post" pass it with no rows, so the structured
                // parameter is still present. Columns added without a type hold strings.
                DataTable historyDt = new DataTable();
                historyDt.Columns.Add("StudentId");
                historyDt.Columns.Add("Title");
                historyDt.Columns.Add("message");
                historyDt.Columns.Add("SentMessageTemplate");
                historyDt.Columns.Add("SMSResponse");
                historyDt.Columns.Add("SentSMS");
                historyDt.Columns.Add("SentNotification");
                historyDt.Columns.Add("NotificationResponse");

                DataTable studentRecord = new DataTable();


                DataSet dsResult = new DataSet();
                Hashtable hshtSetting = new Hashtable();
                // The connection string sits in a Hashtable stored under the application key
                // "Setting". HttpContext.Current is set only during a web request, so outside one
                // this line throws and the catch below returns code "0".
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmdExec = new CommandExecutor(connectionString, true);
                DataSet returnDs = new DataSet();
                string[] tableName = { "Student Master" };
                SpParameters cmdprms = new SpParameters(RdbmsType.SqlServer);
                // @ActionResult is added before the branch, so it is sent for every keyword. If
                // ActionResult is null, the ToLower call on the next line throws and the catch
                // reports the exception message.
                cmdprms.Add("@ActionResult", DbType.String, objBdSMS.ActionResult, ParameterDirection.Input);
                // Each recognised keyword adds the same six parameters in the same order
                // (@BranchId, @createBy, @ipAddress, @fromDate, @toDate, @studentHistory) and
                // differs only in their values. An unrecognised keyword adds none of them, so the
                // procedure receives just @ActionResult and the two output parameters.
                if (objBdSMS.ActionResult.ToLower() == "get")
                {
                    cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                    cmdprms.Add("@createBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.AddSQL("@studentHistory", System.Data.SqlDbType.Structured, historyDt, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "upcoming")
                {
                    // Same values as the "get" branch; only the @ActionResult keyword tells the
                    // two requests apart.
                    cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                    cmdprms.Add("@createBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.AddSQL("@studentHistory", System.Data.SqlDbType.Structured, historyDt, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "post")
                {
                    // The post path runs three steps in order. It flattens the submitted
                    // BirthDayStudentList into the 17-column send table, sends SMS and
                    // notifications for those rows, then copies the first table of the send result
                    // into historyDt, so the procedure stores what the sender returned.
                    studentRecord = returnBirthdayPostRecord(objBdSMS);
                    // If sending throws, sendSMSandNotification returns null. Reading Tables[0] on
                    // the next line then throws, and the outer catch answers with code "0" before
                    // any history is written.
                    DataSet sendSMSAndNotificationResult = sendSMSandNotification(studentRecord, objBdSMS.ComposeSMSOption, objBdSMS.PageName, objBdSMS.SentType, objBdSMS.BranchId);
                    studentRecord = returnDatabaseStructureType(sendSMSAndNotificationResult.Tables[0], historyDt);

                    cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                    // Only the post path sends a creator id and the value returned by
                    // CommonMethods.GetIPAddress; the other keywords send DBNull for both.
                    cmdprms.Add("@createBy", DbType.Int32, objBdSMS.CreatedBy, ParameterDirection.Input);
                    cmdprms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    cmdprms.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // The structured parameter here carries the filled history rows. studentRecord
                    // and historyDt are the same object at this point, because
                    // returnDatabaseStructureType returns the table it was given.
                    cmdprms.AddSQL("@studentHistory", System.Data.SqlDbType.Structured, studentRecord, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "betweendate")
                {
                    cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                    cmdprms.Add("@createBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // "betweendate" expects both dates as two-digit day, two-digit month and
                    // four-digit year joined by dashes. ParseExact with the invariant culture
                    // throws FormatException on any other shape, and the catch then returns code
                    // "0".
                    DateTime _fromDate = DateTime.ParseExact(objBdSMS.fromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime _toDate = DateTime.ParseExact(objBdSMS.toDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The parsed dates are re-sent as year-month-day text, so the three parts of
                    // the input come out in reverse order, with no time part.
                    cmdprms.Add("@fromDate", DbType.String, _fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    cmdprms.Add("@toDate", DbType.String, _toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    cmdprms.AddSQL("@studentHistory", System.Data.SqlDbType.Structured, historyDt, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "birthdayreport")
                {
                    cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                    cmdprms.Add("@createBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Unlike "betweendate", the report keywords pass fromDate and toDate through
                    // unparsed, so the procedure receives whatever text the caller sent.
                    cmdprms.Add("@fromDate", DbType.String, objBdSMS.fromDate, ParameterDirection.Input);
                    cmdprms.Add("@toDate", DbType.String, objBdSMS.toDate, ParameterDirection.Input);
                    cmdprms.AddSQL("@studentHistory", System.Data.SqlDbType.Structured, historyDt, ParameterDirection.Input);
                }
                else if (objBdSMS.ActionResult.ToLower() == "studentbirthdayreport")
                {
                    // Same parameter values as "birthdayreport"; the two reports differ only in
                    // the keyword the procedure sees.
                    cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                    cmdprms.Add("@createBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@fromDate", DbType.String, objBdSMS.fromDate, ParameterDirection.Input);
                    cmdprms.Add("@toDate", DbType.String, objBdSMS.toDate, ParameterDirection.Input);
                    cmdprms.AddSQL("@studentHistory", System.Data.SqlDbType.Structured, historyDt, ParameterDirection.Input);
                }
                // The output parameters go last, after the branch-specific inputs, and are read
                // back once the procedure has run.
                cmdprms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdprms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddBirthdayHistory", returnDs, tableName, cmdprms);

                // Convert.ToString turns a null or DBNull output value into an empty string, so
                // rCode and rMessage are never null.
                string rCode = Convert.ToString(cmdprms.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(cmdprms.GetOutputParamValue("@Rmessage"));


                // Code and message are set here so they reach the caller even when the result-set
                // check below fails.
                res.responseCode = rCode; res.responseMessage = rMessage;

                List<BirthDayRecord> BirthDayStudentList = new List<BirthDayRecord>();
                if (returnDs != null)
                {
                    // Rows are mapped only when exactly one table comes back. With zero tables or
                    // several, RecordCount is 0 and responseObject stays unset, while the code and
                    // message set above still stand.
                    if (returnDs.Tables.Count == 1)
                    {
                        foreach (DataRow dr in returnDs.Tables[0].Rows)
                        {
                            // Columns are read by name, so the procedure has to return every one
                            // listed here. A missing column throws ArgumentException, and a DBNull
                            // in StudentId or RollNo throws InvalidCastException in
                            // Convert.ToInt32; either way the call ends in the catch. The result
                            // column is read as SMSResponce here, while the history table uses
                            // SMSResponse.
                            BirthDayStudentList.Add(new BirthDayRecord()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                Message = Convert.ToString(dr["Message"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SMSResponce = Convert.ToString(dr["SMSResponce"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                uploadDate = Convert.ToString(dr["uploadDate"]),
                                Title = Convert.ToString(dr["Title"]),
                                UsedApp = Convert.ToString(dr["usedApp"]),
                                UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                Status = Convert.ToString(dr["Status"])
                            });
                        }
                        // The list holds one BirthDaySMSBO whose BirthDayStudentList carries all
                        // mapped rows, so callers find the records in responseObject's first
                        // element.
                        List<BirthDaySMSBO> objBirthDayBo = new List<BirthDaySMSBO>();

                        objBirthDayBo.Add(new BirthDaySMSBO()
                        {
                            BirthDayStudentList = BirthDayStudentList,
                        });


                        // RecordCount mirrors the row count: three returned students give 3 and a
                        // wrapped list of three records.
                        res.RecordCount = returnDs.Tables[0].Rows.Count;
                        res.responseMessage = rMessage;
                        res.responseCode = rCode;
                        res.responseObject = objBirthDayBo;

                    }
                    else
                    {
                        res.RecordCount = 0;
                    }
                }
                else
                {
                    res.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // An exception from the configuration lookup, date parsing, sending or the
                // database ends here with RecordCount 0, code "0" and the exception text as the
                // message; responseObject is not assigned on this path.
                res.RecordCount = 0;
                res.responseMessage = ex.Message;
                res.responseCode = "0";
            }
            return res;
        }

        #region MyRegion

        /// <summary>
        /// Converts the posted BirthDayStudentList into the 17-column table the send step takes,
        /// one row per record. An empty list gives a table with columns but no rows, and a null
        /// list throws in the foreach.
        /// </summary>
        public DataTable returnBirthdayPostRecord(BirthDaySMSBO objBR)
        {
            DataTable dtBirthDayRecord = new DataTable();
            dtBirthDayRecord.Columns.Add("StudentId");
            dtBirthDayRecord.Columns.Add("StudentName");
            dtBirthDayRecord.Columns.Add("fatherName");
            dtBirthDayRecord.Columns.Add("ClassName");
            dtBirthDayRecord.Columns.Add("SectionName");
            dtBirthDayRecord.Columns.Add("MobileNo1");
            dtBirthDayRecord.Columns.Add("MobileNo2");
            dtBirthDayRecord.Columns.Add("UsedApp");
            dtBirthDayRecord.Columns.Add("UsedSMS");
            dtBirthDayRecord.Columns.Add("PTCSMS");
            dtBirthDayRecord.Columns.Add("SentSMS");
            dtBirthDayRecord.Columns.Add("SMSResponse");
            dtBirthDayRecord.Columns.Add("SentNotification");
            dtBirthDayRecord.Columns.Add("NotificationResponse");
            dtBirthDayRecord.Columns.Add("message");
            dtBirthDayRecord.Columns.Add("SentMessageTemplate");
            dtBirthDayRecord.Columns.Add("Title");
            foreach (BirthDayRecord bR in objBR.BirthDayStudentList)
            {
                // Values are placed by position, so this array must follow the column order above;
                // adding a column means adding its value at the same index. The four empty strings
                // leave SentSMS, SMSResponse, SentNotification and NotificationResponse blank.
                // StudentId is stored as text because the columns are untyped.
                dtBirthDayRecord.Rows.Add(new object[] {
                 bR.StudentId,
                 bR.StudentName,
                 bR.FatherName,
                 bR.ClassName,
                 bR.SectionName,
                 bR.MobileNo1,
                 bR.MobileNo2,
                 bR.UsedApp,
                 bR.UsedSMS,
                 bR.PTCSMS,
                 "","","","",
                 bR.Message,
                 bR.SentMessageTemplate,
                 bR.Title
                });
            }
            return dtBirthDayRecord;
        }

        /// <summary>
        /// Send birthday SMS and notification
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {

            // Hands the sending to CommonSMSFunction.SendSMSAndNotification, passing "Birthdays"
            // as its last two arguments. Any exception is swallowed and turned into a null return,
            // so callers receive either the sender's DataSet or null.
            DataSet dsResult = new DataSet();
            DataTable BirthDayResultList = new DataTable();

            DataTable newobjTable = studentRecord.Clone();
            try
            {
                CommonSMSFunction objCsf = new CommonSMSFunction();
                // The first table of this DataSet is later read by the column names StudentId,
                // Title, message, SentMessageTemplate, SMSResponse, SentSMS, SentNotification and
                // NotificationResponse, so the sender's output has to carry those columns.
                dsResult = objCsf.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Birthdays", "Birthdays");
            }
            catch (Exception)
            {
                dsResult = null;
            }

            return dsResult;
        }
        /// <summary>
        /// Appends one row to structureDt for each row of birthdayHistory, picking the eight
        /// history columns by name and converting each to text, so DBNull becomes an empty string.
        /// It returns the same structureDt it was given, changed in place. Values go in by
        /// position, so structureDt's columns must run StudentId, Title, message,
        /// SentMessageTemplate, SMSResponse, SentSMS, SentNotification, NotificationResponse.
        /// </summary>
        public DataTable returnDatabaseStructureType(DataTable birthdayHistory, DataTable structureDt)
        {
            foreach (DataRow dr in birthdayHistory.Rows)
            {
                structureDt.Rows.Add(new object[] {
                   dr["StudentId"].ToString(),
                   dr["Title"].ToString(),
                   dr["message"].ToString(),
                   dr["SentMessageTemplate"].ToString(),
                   dr["SMSResponse"].ToString(),
                   dr["SentSMS"].ToString(),
                   dr["SentNotification"].ToString(),
                   dr["NotificationResponse"].ToString()
                });
            }
            return structureDt;
        }
        public List<BirthDaytemplate> objBirthDaytemplate { get; set; }
        public ResponseBirthDaySMS GetBirthDayMessageTemplate(BirthDaySMSBO objBdSMS)
        {
            ResponseBirthDaySMS res = new ResponseBirthDaySMS();

            try
            {
                DataTable studentRecord = new DataTable();

                DataSet dsResult = new DataSet();
                Hashtable hshtSetting = new Hashtable();
                // Needs a live HTTP request for the same reason as in SaveGetBirthDayMessage;
                // outside one the catch returns code "0".
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmdExec = new CommandExecutor(connectionString, true);
                DataSet returnDs = new DataSet();
                string[] tableName = { "Student Master" };
                SpParameters cmdprms = new SpParameters(RdbmsType.SqlServer);

                cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);


                cmdprms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdprms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
              
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "getBirthdaytemplate", returnDs, tableName, cmdprms);

                string rCode = Convert.ToString(cmdprms.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(cmdprms.GetOutputParamValue("@Rmessage"));


                res.responseCode = rCode; res.responseMessage = rMessage;

                List<BirthDaytemplate> objBirthDaytemplate = new List<BirthDaytemplate>();
                if (returnDs != null)
                {
                    if (returnDs.Tables.Count == 1)
                    {
                        foreach (DataRow dr in returnDs.Tables[0].Rows)
                        {
                            // Id and BranchId go through Convert.ToInt32, so a DBNull in either
                            // column throws, and the call reports the exception instead of
                            // returning a partial list.
                            objBirthDaytemplate.Add(new BirthDaytemplate()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Template = Convert.ToString(dr["Template"]),
                            });
                        }
                        List<BirthDaySMSBO> objBirthDayBo = new List<BirthDaySMSBO>();

                        objBirthDayBo.Add(new BirthDaySMSBO()
                        {
                            BirthDaytemplate = objBirthDaytemplate,
                        });


                        res.RecordCount = returnDs.Tables[0].Rows.Count;
                        res.responseMessage = rMessage;
                        res.responseCode = rCode;
                        res.responseObject = objBirthDayBo;

                    }
                    else
                    {
                        res.RecordCount = 0;
                    }
                }
                else
                {
                    res.RecordCount = 0;
                }


            }
            catch (Exception ex)
            {
                // As in the other methods, failure leaves RecordCount 0, code "0" and
                // responseObject unassigned.
                res.RecordCount = 0;
                res.responseMessage = ex.Message;
                res.responseCode = "0";
            }
            return res;
        }

        /// <summary>
        /// Sends today's birthday messages for a branch without a posted list. It fetches the
        /// students from GetTodayBirthdayStudentList, builds the same 17-column send table that
        /// returnBirthdayPostRecord builds, sends, reshapes the result into history rows, and
        /// stores them with PTCSMS.AddBirthdayHistory under the keyword "post". The two procedure
        /// calls run in sequence on separate executors, and the second is skipped when the first
        /// finds no students.
        /// </summary>
        public ResponseBirthDaySMS SaveGetTodayBirthDayMessageAutomatically(BirthDaySMSBO objBdSMS)
        {
            ResponseBirthDaySMS res = new ResponseBirthDaySMS();
            try
            {
                DataTable returnStudentBirthday = new DataTable();
                DataSet dsTemplateResult = new DataSet();

                Hashtable hshtSetting = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor cmdExecTemplate = new CommandExecutor(connectionString, true);
                DataSet returnDsTemplate = new DataSet();
                string[] tableNameTempalte = { "Student Master" };

                SpParameters cmdPrmsTemplate = new SpParameters(RdbmsType.SqlServer);
                // History table for the structured parameter, with the same eight columns in the
                // same order as historyDt in SaveGetBirthDayMessage, because
                // returnDatabaseStructureType fills it by position.
                DataTable BirthDayStudentDT = new DataTable();
                BirthDayStudentDT.Columns.Add("StudentId");
                BirthDayStudentDT.Columns.Add("Title");
                BirthDayStudentDT.Columns.Add("message");
                BirthDayStudentDT.Columns.Add("SentMessageTemplate");
                BirthDayStudentDT.Columns.Add("SMSResponse");
                BirthDayStudentDT.Columns.Add("SentSMS");
                BirthDayStudentDT.Columns.Add("SentNotification");
                BirthDayStudentDT.Columns.Add("NotificationResponse");


                // Send table with the same 17 columns, in the same order, as
                // returnBirthdayPostRecord builds, so the sender gets the same shape whether the
                // list was posted or fetched.
                DataTable SentBirthdayMessageDT = new DataTable();
                SentBirthdayMessageDT.Columns.Add("StudentId");
                SentBirthdayMessageDT.Columns.Add("StudentName");
                SentBirthdayMessageDT.Columns.Add("fatherName");
                SentBirthdayMessageDT.Columns.Add("ClassName");
                SentBirthdayMessageDT.Columns.Add("SectionName");
                SentBirthdayMessageDT.Columns.Add("MobileNo1");
                SentBirthdayMessageDT.Columns.Add("MobileNo2");
                SentBirthdayMessageDT.Columns.Add("UsedApp");
                SentBirthdayMessageDT.Columns.Add("UsedSMS");
                SentBirthdayMessageDT.Columns.Add("PTCSMS");
                SentBirthdayMessageDT.Columns.Add("SentSMS");
                SentBirthdayMessageDT.Columns.Add("SMSResponse");
                SentBirthdayMessageDT.Columns.Add("SentNotification");
                SentBirthdayMessageDT.Columns.Add("NotificationResponse");
                SentBirthdayMessageDT.Columns.Add("message");
                SentBirthdayMessageDT.Columns.Add("SentMessageTemplate");
                SentBirthdayMessageDT.Columns.Add("Title");

                cmdPrmsTemplate.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                cmdPrmsTemplate.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdPrmsTemplate.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecTemplate.ExecuteDataSet(CommandType.StoredProcedure, "GetTodayBirthdayStudentList", returnDsTemplate, tableNameTempalte, cmdPrmsTemplate);

                string rCodeTemplate = Convert.ToString(cmdPrmsTemplate.GetOutputParamValue("@Rcode"));
                string rMessageTemplate = Convert.ToString(cmdPrmsTemplate.GetOutputParamValue("@Rmessage"));

                // Rows are copied only when the first table has any. With none,
                // SentBirthdayMessageDT stays empty, and the method returns "Recotd not exists"
                // below without sending.
                if (returnDsTemplate != null && returnDsTemplate.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in returnDsTemplate.Tables[0].Rows)
                    {
                        // Values follow the column order above. UsedSMS is set to "N" on every row
                        // instead of being read from the result, and the four empty strings leave
                        // the send and notification result columns blank.
                        SentBirthdayMessageDT.Rows.Add(new object[]
                        {
                            Convert.ToString(dr["StudentId"]),
                            Convert.ToString(dr["StudentName"]),
                            Convert.ToString(dr["FatherName"]),
                            Convert.ToString(dr["ClassName"]),
                            Convert.ToString(dr["SectionName"]),
                            Convert.ToString(dr["MobileNo1"]),
                            Convert.ToString(dr["MobileNo2"]),
                            Convert.ToString(dr["UsedApp"]),
                            "N",
                            Convert.ToString(dr["PTCSMS"]),
                            "","","","",
                            Convert.ToString(dr["Message"]),
                            Convert.ToString(dr["SentMessageTemplate"]),
                            Convert.ToString(dr["Title"])
                        });
                    }
                }

                // Sending and saving happen only when at least one student was found. The else
                // branch returns code "0", RecordCount 0 and a null responseObject.
                if (SentBirthdayMessageDT.Rows.Count > 0)
                {

                    DataSet SMSAndNotificationResult = new DataSet();
                    string[] tableName = { "Student" };
                    // ComposeSMSOption, PageName and SentType are passed through from the caller's
                    // object, as in the manual post path.
                    SMSAndNotificationResult = sendSMSandNotification(SentBirthdayMessageDT, objBdSMS.ComposeSMSOption, objBdSMS.PageName, objBdSMS.SentType, objBdSMS.BranchId);

                    // As in the post path, a null send result makes Tables[0] throw, and the catch
                    // returns code "0" before any history is saved.
                    SentBirthdayMessageDT = returnDatabaseStructureType(SMSAndNotificationResult.Tables[0], BirthDayStudentDT);

                    CommandExecutor cmdExec = new CommandExecutor(connectionString, true);
                    SpParameters cmdprms = new SpParameters(RdbmsType.SqlServer);
                    // The keyword is fixed to "post", and the parameters match the post branch of
                    // SaveGetBirthDayMessage in order and kind, so the procedure gets the same
                    // shape of input as for a manual send.
                    cmdprms.Add("@ActionResult", DbType.String, "post", ParameterDirection.Input);
                    cmdprms.Add("@BranchId", DbType.Int32, objBdSMS.BranchId, ParameterDirection.Input);
                    cmdprms.Add("@createBy", DbType.Int32, objBdSMS.CreatedBy, ParameterDirection.Input);
                    cmdprms.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    cmdprms.Add("@fromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.Add("@toDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    cmdprms.AddSQL("@studentHistory", System.Data.SqlDbType.Structured, SentBirthdayMessageDT, ParameterDirection.Input);
                    cmdprms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    cmdprms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    DataSet returnDs = new DataSet();
                    cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddBirthdayHistory", returnDs, tableName, cmdprms);

                    string rCode = Convert.ToString(cmdprms.GetOutputParamValue("@Rcode"));
                    string rMessage = Convert.ToString(cmdprms.GetOutputParamValue("@Rmessage"));

                    res.responseCode = rCode; res.responseMessage = rMessage;

                    // The mapping from here on repeats SaveGetBirthDayMessage: the same column
                    // names, the same single-table check and the same single BirthDaySMSBO
                    // wrapper. A change to the returned columns has to be made in both places.
                    List<BirthDayRecord> BirthDayStudentList = new List<BirthDayRecord>();
                    if (returnDs != null)
                    {
                        if (returnDs.Tables.Count == 1)
                        {
                            foreach (DataRow dr in returnDs.Tables[0].Rows)
                            {
                                BirthDayStudentList.Add(new BirthDayRecord()
                                {
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    ImagePath = Convert.ToString(dr["ImagePath"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    RollNo = Convert.ToInt32(dr["RollNo"]),
                                    EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                    DOB = Convert.ToString(dr["DOB"]),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                    Message = Convert.ToString(dr["Message"]),
                                    SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                    SMSResponce = Convert.ToString(dr["SMSResponce"]),
                                    SentSMS = Convert.ToString(dr["SentSMS"]),
                                    SentNotification = Convert.ToString(dr["SentNotification"]),
                                    NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                    uploadDate = Convert.ToString(dr["uploadDate"]),
                                    Title = Convert.ToString(dr["Title"]),
                                    UsedApp = Convert.ToString(dr["usedApp"]),
                                    UsedSMS = Convert.ToString(dr["UsedSMS"]),
                                    PTCSMS = Convert.ToString(dr["PTCSMS"]),
                                    Status = Convert.ToString(dr["Status"])
                                });
                            }
                            List<BirthDaySMSBO> objBirthDayBo = new List<BirthDaySMSBO>();

                            objBirthDayBo.Add(new BirthDaySMSBO()
                            {
                                BirthDayStudentList = BirthDayStudentList,
                            });


                            res.RecordCount = returnDs.Tables[0].Rows.Count;
                            res.responseMessage = rMessage;
                            res.responseCode = rCode;
                            res.responseObject = objBirthDayBo;

                        }
                        else
                        {
                            res.RecordCount = 0;
                        }
                    }
                    else
                    {
                        res.RecordCount = 0;
                    }
                }
                else
                {
                    res.RecordCount = 0;
                    res.responseMessage = "Recotd not exists";
                    res.responseCode = "0";
                    res.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                // An exception from either procedure, the send step or the mapping ends here with
                // RecordCount 0 and code "0". If it is thrown during the mapping after the history
                // call, the messages have already been sent and stored even though the response
                // reports failure.
                res.RecordCount = 0;
                res.responseMessage = ex.Message;
                res.responseCode = "0";
            }
            return res;
        }

        #endregion
    }
}
