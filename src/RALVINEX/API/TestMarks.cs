using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using BusinessLayer.RALVINEX.BO;
using dal;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Keeps no request data between calls: each method creates its own CommandExecutor, parameter
    /// list and result DataSet, so calls made through the shared instance from _getInstance do not
    /// affect each other through fields of this class. No constructor is declared, so the
    /// compiler-provided public one also lets callers create separate instances, which behave the
    /// same as the shared one.
    /// </summary>
    public class TestMarks
    {
        #region "Get Instance"
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read and nothing in
        /// this class clears it afterwards.
        /// </summary>
        private static TestMarks testMarks;
        /// <summary>
        /// Returns the shared instance, creating it on the first read; later reads return that same
        /// object. Because the class holds no per-call state, using the shared object or a fresh
        /// one gives the same results.
        /// </summary>
        public static TestMarks _getInstance
        {
            get
            {
                // Only the first read finds the field null; after the assignment below, every read
                // hands out the same object.
                if (testMarks == null)
                {
                    testMarks = new TestMarks();
                }
                return testMarks;
            }
        }
        #endregion

        /// <summary>
        /// Not filled by the methods, which build their own lists on each call.
        /// </summary>
        public List<TestMarksStudentList> objStudentList { get; set; }

        /// <summary>
        /// GetStudentWithSubject, GetStudentWithSubject2, GetStudentWithAttendanceEntry and
        /// GetStudentWithSingleSubject each declare a local variable with this name, so inside
        /// those methods the name refers to the local list and not to this property.
        /// </summary>
        public List<SubjectList> objSubjectList { get; set; }

        /// <summary>
        /// Loads the students of one class and section in a branch, together with the subject list,
        /// as the starting data for entering and sending test marks. The procedure's two result
        /// sets are looked up by the names given in sourceTable. Subjects are mapped first, and
        /// students are mapped only when at least one subject came back. On success the response
        /// carries a single TestMarksBO whose studentList and subjectList are non-null lists,
        /// possibly empty. Any failure in the call ends in the catch with responseCode "0" and no
        /// responseObject.
        /// </summary>
        public ResponseTestMarksBO GetStudentWithSubject(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO responseTestMarks = new ResponseTestMarksBO();
            try
            {
                Hashtable hst = new Hashtable();
                // The connection string comes from the Hashtable stored under "Setting" in ASP.NET
                // application state. HttpContext.Current is null outside a request, so calling
                // this method from a thread with no request context throws here, and the catch
                // turns that into a "0" response carrying the exception message.
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                // The lookups below find the result sets by these exact strings. A rename here
                // must be matched in every Tables["..."] lookup; otherwise the indexer returns
                // null and the next .Rows access throws NullReferenceException, which ends in the
                // catch.
                string[] sourceTable = new string[] { "Student Master","Subject Master"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // The three ids are sent as Int32, so the TestMarksBO values must fit that type;
                // nothing here checks that they are positive or that they belong together.
                spParameters.Add("@ClassId", DbType.Int32, objTestMarksBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objTestMarksBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);
                
                // @Rcode and @Rmessage are outputs written by the procedure; the 0 and the empty
                // string are only their initial values. They are read back after ExecuteDataSet
                // returns, and Convert.ToString turns a null or DBNull value into an empty string,
                // so a missing code reaches the caller as "".
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentForSendTestMarks", dtstResult, sourceTable, spParameters);
                // Read only after ExecuteDataSet, because the procedure's values are in the
                // parameter list only after execution. Rcode is kept as text, so a procedure code
                // of 1 reaches the response as "1".
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseTestMarks.responseMessage = Rmessage;
                responseTestMarks.responseCode = Rcode;

                // Created before the table checks, so the response holds empty lists rather than
                // null when either result set is empty.
                List<TestMarksStudentList> objStudentList = new List<TestMarksStudentList>();
                List<SubjectList> objSubjectList = new List<SubjectList>();
                if (dtstResult != null)
                {
                    // The subject table is checked first, and the student table is only read
                    // inside this branch. A class with students but no subjects therefore returns
                    // an empty student list together with the subject message below.
                    if (dtstResult.Tables["Subject Master"].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables["Subject Master"].Rows)
                        {
                            // SubjectId goes through Convert.ToInt32, which throws
                            // InvalidCastException on DBNull, so one subject row with a null id
                            // fails the whole call. A null SubjectName becomes an empty string
                            // instead.
                            objSubjectList.Add(new SubjectList()
                            {
                                SubjectName = Convert.ToString(objresult["SubjectName"]),
                                SubjectId  = Convert.ToInt32(objresult["SubjectId"])
                            });
                        }
                        if (dtstResult.Tables["Student Master"].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables["Student Master"].Rows)
                            {
                                // DataRow column lookup falls back to a case-insensitive match,
                                // which is why "classId" finds a ClassId column. StudentId,
                                // ClassId, SectionId and RollNo use Convert.ToInt32 and throw on
                                // DBNull, so a single student without a roll number sends the call
                                // into the catch. The text columns turn nulls into empty strings.
                                objStudentList.Add(new TestMarksStudentList()
                                {
                                    StudentId = Convert.ToInt32(objresult["StudentId"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    ImagePath =   Convert.ToString(objresult["ImagePath"]),
                                    FatherName = Convert.ToString(objresult["FatherName"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    ClassId = Convert.ToInt32(objresult["classId"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    SectionId = Convert.ToInt32(objresult["SectionId"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                            usedApp = Convert.ToString(objresult["UsedApp"]),
                                    UsedSMS = Convert.ToString(objresult["UsedSMS"]),
                                    PTCSMS = Convert.ToString(objresult["PTCSMS"]),
                                    RollNo = Convert.ToInt32(objresult["RollNo"]),
                                    EnrollmentNo = Convert.ToString(objresult["EnrollmentNo"])

                                });
                            }
                        }
                        else
                        {
                            // Reached only when subjects exist but no student rows came back; the
                            // subject list is still returned with the response.
                            responseTestMarks.responseCode = "0";
                            responseTestMarks.responseMessage = "Student record not exist in database";
                        }
                    }
                    else
                    {
                        // Reached when the subject table is empty; in this case the student table
                        // is not read at all, even if it holds rows.
                        responseTestMarks.responseCode = "0";
                        responseTestMarks.responseMessage = "Subject record not exist in database";
                    }
                }
                // Wraps both lists in a one-element list, the shape this response type carries
                // here; the element is added whether or not the lists are empty.
                List<TestMarksBO> testMarksBO = new List<TestMarksBO>();
                testMarksBO.Add(new TestMarksBO()
                {
                    studentList = objStudentList,
                    subjectList = objSubjectList
                });
                // responseCode takes the procedure's Rcode again here, after the empty-table
                // branches above. In every run that gets this far the final code is therefore
                // Rcode, while a "not exist" message set above stays in place.
                responseTestMarks.responseCode = Rcode;
                // RecordCount is the row count of the first table in the set, whatever its name.
                // Tables[0] throws IndexOutOfRangeException if the procedure returned no result
                // set, and that also lands in the catch.
                responseTestMarks.RecordCount = dtstResult.Tables[0].Rows.Count;
                responseTestMarks.responseObject = testMarksBO;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                // Any failure here is reported as code "0" with the exception's own text, whether
                // it comes from a missing result set, a null value in an integer column or an
                // unreachable database. responseObject stays unassigned.
                responseTestMarks.responseCode = "0";
                responseTestMarks.responseMessage = objex.Message;
            }
            return responseTestMarks;
        }

        public ResponseTestMarksBO GetStudentWithSubject2(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO responseTestMarks = new ResponseTestMarksBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Student Master", "Subject Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@ClassId", DbType.Int32, objTestMarksBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objTestMarksBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);
                // OrderBy is passed to the procedure unchanged, as text; what values it accepts
                // and how it sorts are decided inside the procedure.
                spParameters.Add("@OrderBy", DbType.String, objTestMarksBO.OrderBy, ParameterDirection.Input);
                
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentForSendTestMarks2", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseTestMarks.responseMessage = Rmessage;
                responseTestMarks.responseCode = Rcode;

                List<TestMarksStudentList> objStudentList = new List<TestMarksStudentList>();
                List<SubjectList> objSubjectList = new List<SubjectList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables["Subject Master"].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables["Subject Master"].Rows)
                        {
                            // Only SubjectName is read here, so SubjectId on each SubjectList
                            // keeps the default the class gives it. Code that needs subject ids
                            // gets them from GetStudentWithSubject or GetStudentWithSingleSubject.
                            objSubjectList.Add(new SubjectList()
                            {
                                SubjectName = Convert.ToString(objresult["SubjectName"])
                            });
                        }
                        if (dtstResult.Tables["Student Master"].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables["Student Master"].Rows)
                            {
                                // Same conversions as in GetStudentWithSubject, plus
                                // AdmissionNumber. If the procedure does not return that column,
                                // the row lookup throws ArgumentException and the call ends in the
                                // catch.
                                objStudentList.Add(new TestMarksStudentList()
                                {
                                    StudentId = Convert.ToInt32(objresult["StudentId"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    ImagePath = Convert.ToString(objresult["ImagePath"]),
                                    FatherName = Convert.ToString(objresult["FatherName"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    ClassId = Convert.ToInt32(objresult["classId"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    SectionId = Convert.ToInt32(objresult["SectionId"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                    usedApp = Convert.ToString(objresult["UsedApp"]),
                                    UsedSMS = Convert.ToString(objresult["UsedSMS"]),
                                    PTCSMS = Convert.ToString(objresult["PTCSMS"]),
                                    RollNo = Convert.ToInt32(objresult["RollNo"]),
                                    EnrollmentNo = Convert.ToString(objresult["EnrollmentNo"]),
                                    AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"])

                                });
                            }
                        }
                        else
                        {
                            responseTestMarks.responseCode = "0";
                            responseTestMarks.responseMessage = "Student record not exist in database";
                        }
                    }
                    else
                    {
                        responseTestMarks.responseCode = "0";
                        responseTestMarks.responseMessage = "Subject record not exist in database";
                    }
                }
                List<TestMarksBO> testMarksBO = new List<TestMarksBO>();
                testMarksBO.Add(new TestMarksBO()
                {
                    studentList = objStudentList,
                    subjectList = objSubjectList
                });
                // As in GetStudentWithSubject, the procedure's code replaces any "0" set in the
                // empty-table branches, and only their message remains.
                responseTestMarks.responseCode = Rcode;
                responseTestMarks.RecordCount = dtstResult.Tables[0].Rows.Count;
                responseTestMarks.responseObject = testMarksBO;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseTestMarks.responseCode = "0";
                responseTestMarks.responseMessage = objex.Message;
            }
            return responseTestMarks;
        }
        /// <summary>
        /// Saves one batch of test marks and, in the same call, sends SMS or notifications for each
        /// student in studentList. The order is fixed. The marks table is built first, so an
        /// unparsable date stops the call before anything is sent. Messages are sent next, and
        /// their outcomes are reduced to seven columns. Finally both tables go to the save
        /// procedure together. If sending fails, sendSMSandNotification returns null, the Tables
        /// access below throws, and no marks are saved.
        /// </summary>
        public ResponseTestMarksBO SaveTestMarks(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {
                DataTable dtMarks = new DataTable();
                // Columns added by name only are of type string. SQL Server matches table-valued
                // parameter columns by position, so this order has to stay in step with the table
                // type the procedure declares for @tpTestMarks.
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("TestType");
                dtMarks.Columns.Add("Subject");
                dtMarks.Columns.Add("Title");
                dtMarks.Columns.Add("TestDate");
                dtMarks.Columns.Add("MaxMarks");
                dtMarks.Columns.Add("MarksObtain");
                dtMarks.Columns.Add("remarks");
                // marksDetails must not be null. A foreach over null throws
                // NullReferenceException, which the catch reports as code "0" before any message
                // is sent; an empty list sends an empty marks table.
                foreach (MarksDetails item in objTestMarksBO.marksDetails)
                {
                    // ParseExact accepts only a two-digit day, two-digit month and four-digit year
                    // joined by hyphens. A slash-separated value or one that includes a time
                    // throws FormatException and aborts the whole batch. This method reads
                    // item.MarksObtains, while the app save methods read item.MarksObtain.
                    dtMarks.Rows.Add(item.StudentId,
                       item.TestType,
                       item.Subject,
                       item.Title,
                       DateTime.ParseExact(item.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture),
                       item.MaxMarks,
                       item.MarksObtains,
                       item.remarks
                       );
                }

                // Twelve columns that sendSMSandNotification receives as its student table.
                // returndbExecutableColumnOnly later reads studentId, SentMessageTemplate,
                // sentSMS, smsResponse, sentNotification, NotificationResponse and MobileNo1 from
                // the table that comes back, so those names have to be present there.
                DataTable dtSendingSMS = new DataTable();
                dtSendingSMS.Columns.Add("StudentId");
                dtSendingSMS.Columns.Add("SentMessageTemplate");
                dtSendingSMS.Columns.Add("title");
                dtSendingSMS.Columns.Add("MobileNo1");
                dtSendingSMS.Columns.Add("MobileNo2");
                dtSendingSMS.Columns.Add("usedApp");
                dtSendingSMS.Columns.Add("UsedSMS");
                dtSendingSMS.Columns.Add("PTCSMS");
                dtSendingSMS.Columns.Add("SentSMS");
                dtSendingSMS.Columns.Add("SMSResponse");
                dtSendingSMS.Columns.Add("SentNotification");
                dtSendingSMS.Columns.Add("NotificationResponse");

                // One row per student, with the fixed title "Test Marks" and the four result
                // columns starting as empty strings. studentList must not be null. Its rows are
                // independent of marksDetails, so a student can be handed to the sender without a
                // marks row in this batch.
                foreach (TestMarksStudentList item in objTestMarksBO.studentList)
                {
                    dtSendingSMS.Rows.Add(item.StudentId,
                       item.SMSTemplate,
                       "Test Marks",
                       item.MobileNo1,
                       item.MobileNo2,
                       item.usedApp,
                       item.UsedSMS,
                       item.PTCSMS,
                       "",
                       "",
                       "",
                       ""
                       );
                }
                var dt = new DataSet();
                var returnDT = new DataTable();
                // With no students the sender is not called at all, and an empty table of the
                // expected shape is built instead, so the procedure always receives both
                // table-valued parameters.
                if (dtSendingSMS.Rows.Count > 0)
                {
                    // sendSMSandNotification swallows its own errors and returns null. In that
                    // case dt.Tables throws NullReferenceException here, the method moves to the
                    // catch, and the marks are not saved when sending fails.
                    dt = sendSMSandNotification(dtSendingSMS, objTestMarksBO.ComposeSMSOption, objTestMarksBO.PageName, objTestMarksBO.SentType, objTestMarksBO.BranchId);
                    // Reduces the sender's first result table to the seven columns the save
                    // procedure takes. The SentMessageTemplate value lands in the SMSTemplate
                    // column and MobileNo1 lands in MobileNo.
                    returnDT = returndbExecutableColumnOnly(dt.Tables[0]);
                }
                else
                {
                    // Same seven column names, in the same order, as returndbExecutableColumnOnly
                    // builds, so the empty path and the non-empty path hand the procedure the same
                    // table shape.
                    returnDT.Columns.Add("studentId");
                    returnDT.Columns.Add("SMSTemplate");
                    returnDT.Columns.Add("sentSMS");
                    returnDT.Columns.Add("smsResponse");
                    returnDT.Columns.Add("sentNotification");
                    returnDT.Columns.Add("NotificationResponse");
                    returnDT.Columns.Add("MobileNo");
                }

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Student Master"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // BranchId, IsDisplayOnApp and CreatedBy are sent as Int32. The IP address is
                // whatever CommonMethods.GetIPAddress returns at the time of the call.
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@IsDisplayOnApp", DbType.Int32, objTestMarksBO.IsDisplayOnApp, ParameterDirection.Input);
                spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The send results and the marks travel in one procedure call, as two structured
                // parameters, so a single execution receives both.
                spParameters.AddSQL("@tpTestMarksSMS", SqlDbType.Structured, returnDT, ParameterDirection.Input);
                spParameters.AddSQL("@tpTestMarks", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
                
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.SaveTestMarks", dtstResult, sourceTable, spParameters);
                // Outputs are read only if ExecuteDataSet returned normally. The response then
                // holds exactly the procedure's code and message, and no result rows are copied
                // back.
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }

        /// <summary>
        /// Copies the sender's result rows into a new table holding only the seven columns the save
        /// procedures accept. Each value is turned into a string with ToString, so DBNull becomes
        /// an empty string. A missing source column makes the indexer throw ArgumentException; this
        /// method does not catch it, and the calling save method reports it as code "0". With no
        /// rows it returns the empty seven-column table.
        /// </summary>
        public DataTable returndbExecutableColumnOnly(DataTable SMSDT)
        {
            DataTable dt = new DataTable();
          


            // Column order matters because this table is passed as a table-valued parameter, which
            // SQL Server matches by position: studentId, SMSTemplate, sentSMS, smsResponse,
            // sentNotification, NotificationResponse, MobileNo.
            dt.Columns.Add("studentId");
            dt.Columns.Add("SMSTemplate");
            dt.Columns.Add("sentSMS");
            dt.Columns.Add("smsResponse");
            dt.Columns.Add("sentNotification");
            dt.Columns.Add("NotificationResponse");
            dt.Columns.Add("MobileNo");


            if (SMSDT.Rows.Count>0)
            {
                foreach (DataRow item in SMSDT.Rows)
                {
                    // Example: a source row with StudentId 41, SentMessageTemplate "Marks text",
                    // sentSMS "1", smsResponse "OK", sentNotification "0", an empty
                    // NotificationResponse and MobileNo1 "M1" becomes ("41", "Marks text", "1",
                    // "OK", "0", "", "M1"). MobileNo2, usedApp, UsedSMS, PTCSMS and the title are
                    // dropped. Name lookups fall back to case-insensitive matches, so "studentId"
                    // finds StudentId.
                    dt.Rows.Add(
                        item["studentId"].ToString(),
                        item["SentMessageTemplate"].ToString(),
                        item["sentSMS"].ToString(),
                        item["smsResponse"].ToString(),
                        item["sentNotification"].ToString(),
                        item["NotificationResponse"].ToString(),
                        item["MobileNo1"].ToString());
                }
            }

            return dt;
        }

        /// <summary>
        /// Hands the student table to CommonSMSFunction.SendSMSAndNotification and returns its
        /// DataSet, passing "Marks" for the last two arguments. Any exception is swallowed and null
        /// is returned. The three save methods here do not test for null; their dt.Tables access
        /// throws instead, and their own catch reports code "0".
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dt = new DataSet();
            DataTable dtblresult = new DataTable();
            DataTable dtblresultClone = studentRecord.Clone();
            try
            {
                CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                // composeSMSOption, pageName, SentType and BranchId come straight from the request
                // object; CommonSMSFunction decides what they mean.
                dt = objCommonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Marks", "Marks");
            }
            catch (Exception)
            {
                // The exception is discarded, so the caller's error message is the
                // NullReferenceException text from its own Tables access, not the reason the send
                // failed.
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// Several read methods below declare a local of this name, which hides the property inside
        /// those methods; the lists they return are those locals.
        /// </summary>
        public List<TestMarksSMSList> objTestMarksSMSList { get; set; }
        /// <summary>
        /// Lists test-mark message records for a branch, class and section, choosing the procedure
        /// and parameter set from Action, compared after lowercasing. "pageload" and "datewise"
        /// read through GetTestMarksSMSList. "studentpageload", "studentdatewise" and any other
        /// value read per-student marks through GetTestMarksStudentList. A null Action throws on
        /// ToLower and comes back as code "0". An empty result gives "No Record exist" with code
        /// "0" and no responseObject.
        /// </summary>
        public ResponseTestMarksSMSBO GetTestMarksSMSList(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Lowercasing makes "PageLoad" and "pageload" equivalent for choosing the branch,
                // but @Action still sends the original casing to the procedure.
                if (objTestMarksSMSBO.Action.ToLower()=="pageload")
                {
                    spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                    // Ids are sent as DbType.String here, not Int32, so the procedure receives
                    // them as text.
                    spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                    spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);

                    // Page load sends both dates as DBNull. The date-wise branches leave out a
                    // blank date parameter entirely and rely on the procedure declaring a default
                    // for it.
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }else if (objTestMarksSMSBO.Action.ToLower() == "datewise")
                {
                    spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                    spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);

                    // A null or empty FromDate leaves @FromDate out of the call. A non-empty value
                    // must be in dd-MM-yyyy form; it is sent as yyyy-MM-dd text with the same day
                    // and month digits, and a value in another form throws FormatException.
                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.FromDate))
                    {
                        DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    // ToDate follows the same rule on its own, so either bound can be given
                    // without the other.
                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.ToDate))
                    {
                        DateTime toDate = DateTime.ParseExact(objTestMarksSMSBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                }
                else if (objTestMarksSMSBO.Action.ToLower() == "studentpageload")
                {
                    
                    // Same parameters as "pageload"; the difference is only that this Action later
                    // selects the per-student procedure.
                    spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                    spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);

                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objTestMarksSMSBO.Action.ToLower() == "studentdatewise")
                {
                    // Same optional-date handling as "datewise", routed to the per-student
                    // procedure.
                    spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                    spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);

                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.FromDate))
                    {
                        DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.ToDate))
                    {
                        DateTime toDate = DateTime.ParseExact(objTestMarksSMSBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                }

                // The outputs are added after the branch-specific inputs. Stored-procedure
                // parameters are bound by name, so this order does not affect which value each
                // parameter receives.
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // An Action matching none of the four names adds only the two outputs above and
                // falls to the else branch, calling the per-student procedure with no filters.
                // Whether that succeeds depends on the procedure's parameter defaults.
                if (objTestMarksSMSBO.Action.ToLower() == "pageload" || objTestMarksSMSBO.Action.ToLower() == "datewise")
                {
                    // Only the first result set is read, by index rather than by the "Test Marks"
                    // name.
                    cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetTestMarksSMSList", dtstResult, sourceTable, spParameters);
                    List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                    string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                    string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                    if (dtstResult != null)
                    {
                        if (dtstResult.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                            {
                                // Each row becomes a TestMarksSMSList with student details and the
                                // send outcome. StudentId and RollNo throw on DBNull, and the
                                // procedure's SMSTemplate column lands in SentMessageTemplate.
                                objTestMarksSMSList.Add(new TestMarksSMSList()
                                {
                                    StudentId = Convert.ToInt32(objresult["Studentid"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    FatherName = Convert.ToString(objresult["FatherName"]),
                                    RollNo = Convert.ToInt32(objresult["RollNo"]),
                                    EnrollmentNo = Convert.ToString(objresult["EnrollmentNo"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    ImagePath = Convert.ToString(objresult["ImagePath"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    UploadDate = Convert.ToString(objresult["UploadDate"]),
                                    SentSMS = Convert.ToString(objresult["SentSMS"]),
                                    SentNotification = Convert.ToString(objresult["SentNotification"]),
                                    SMSResponse = Convert.ToString(objresult["SMSResponse"]),
                                    NotificationResponse = Convert.ToString(objresult["NotificationResponse"]),
                                    SentMessageTemplate = Convert.ToString(objresult["SMSTemplate"])
                                });
                            };
                            List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                            TestMarksSMSListB.Add(new TestMarksSMSBO()
                            {
                                testMarksSmsList = objTestMarksSMSList,
                            });
                            // With rows, code and message both come from the procedure, and
                            // RecordCount equals the number of rows mapped.
                            responseTestMarksSMS.responseCode = Rcode;
                            responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                            responseTestMarksSMS.responseObject = TestMarksSMSListB;
                            responseTestMarksSMS.responseMessage = Rmessage;
                        }
                        else
                        {
                            // An empty first table replaces the procedure's message and code, and
                            // responseObject is left unassigned rather than set to an empty list.
                            responseTestMarksSMS.responseMessage = "No Record exist";
                            responseTestMarksSMS.RecordCount = 0;
                            responseTestMarksSMS.responseCode = "0";
                        }
                    }
                }
                else
                {
                    // The per-student procedure receives the same parameter list built above; the
                    // test fields come back in the same first table.
                    cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetTestMarksStudentList", dtstResult, sourceTable, spParameters);
                    List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                    string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                    string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                    if (dtstResult != null)
                    {
                        if (dtstResult.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                            {
                                // Per-student rows add the test fields. MaxMarks goes through
                                // Convert.ToInt32 and throws on DBNull, while MarksObtain is kept
                                // as text in MarksObtains, so a blank or non-numeric mark does not
                                // fail the call.
                                objTestMarksSMSList.Add(new TestMarksSMSList()
                                {
                                    StudentId = Convert.ToInt32(objresult["Studentid"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    FatherName = Convert.ToString(objresult["FatherName"]),
                                    RollNo = Convert.ToInt32(objresult["RollNo"]),
                                    EnrollmentNo = Convert.ToString(objresult["EnrollmentNo"]),
                                    AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    ImagePath = Convert.ToString(objresult["ImagePath"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    UploadDate = Convert.ToString(objresult["UploadDate"]),
                                    TestType = Convert.ToString(objresult["TestType"]),
                                    Subject = Convert.ToString(objresult["Subject"]),
                                    Title = Convert.ToString(objresult["Title"]),
                                    TestDate = Convert.ToString(objresult["TestDate"]),
                                    MaxMarks = Convert.ToInt32(objresult["MaxMarks"]),
                                    MarksObtains = Convert.ToString(objresult["MarksObtain"]),
                                    remarks = Convert.ToString(objresult["remarks"]),
                                    IsDisplayOnApp = Convert.ToString(objresult["IsDisplayOnApp"])
                                });
                            };
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            testMarksSmsList = objTestMarksSMSList,
                        });
                            responseTestMarksSMS.responseCode = Rcode;
                            responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;

                            responseTestMarksSMS.responseObject = TestMarksSMSListB;
                            responseTestMarksSMS.responseMessage = Rmessage;
                        }
                        else
                        {
                            responseTestMarksSMS.responseMessage = "No Record exist";
                            responseTestMarksSMS.RecordCount = 0;
                            responseTestMarksSMS.responseCode = "0";
                        }

                    }
                }
            }
            catch (Exception objex)
            {
                // Errors here also reset RecordCount to 0, unlike the ResponseTestMarksBO methods,
                // which set only code and message in their catch.
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// Returns the test-mark rows of a branch, class and section for an optional date range as
        /// one JSON string instead of typed objects, so new columns from the procedure reach the
        /// caller without changes here. Dates are left out when blank. An empty table still
        /// produces a response whose dtasstring is an empty string with RecordCount 0; code and
        /// message come from the procedure in that case too.
        /// </summary>
        public ResponseTestMarksSMSBO GetTestMarksDateWise(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();

            // json1 starts empty, so a result with no rows gives an empty string rather than "[]".
            string json1 = string.Empty;
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
            
                // BranchId, ClassId and SectionId go as text, and no @Action is sent to this
                // procedure.
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);

                if (!String.IsNullOrEmpty(objTestMarksSMSBO.FromDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                if (!String.IsNullOrEmpty(objTestMarksSMSBO.ToDate))
                {
                    DateTime toDate = DateTime.ParseExact(objTestMarksSMSBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                
                
                    cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetTestMarksDateWise", dtstResult, sourceTable, spParameters);
                    List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                    string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                    string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                    if (dtstResult != null)
                    {
                        if (dtstResult.Tables[0].Rows.Count > 0)
                        {
                            // Newtonsoft.Json writes a DataTable as an array of objects keyed by
                            // column name, for example [{"Subject":"Maths","MaxMarks":50}], and
                            // writes DBNull values as null.
                            json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[0]);
                        }
                        List<TestMarksSMSBO> objTestMarksSMSBO1 = new List<TestMarksSMSBO>();
                        objTestMarksSMSBO1.Add(new TestMarksSMSBO()
                        {
                        dtasstring = json1,
                       

                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        // RecordCount counts the rows of the first table even when that count is
                        // zero, so callers can test it instead of parsing the JSON.
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = objTestMarksSMSBO1;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// App-side save of a marks batch. It matches SaveTestMarks except that messages are sent
        /// only when IsDisplayOnApp is 1, marks come from item.MarksObtain, and the procedure is
        /// SaveTestMarksByAPP. When IsDisplayOnApp has any other value, the SMS table stays empty,
        /// the sender is skipped, and an empty seven-column send table is saved alongside the
        /// marks.
        /// </summary>
        public ResponseTestMarksBO SaveTestMarksByAPP(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {
                DataTable dtMarks = new DataTable();
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("TestType");
                dtMarks.Columns.Add("Subject");
                dtMarks.Columns.Add("Title");
                dtMarks.Columns.Add("TestDate");
                dtMarks.Columns.Add("MaxMarks");
                dtMarks.Columns.Add("MarksObtain");
                dtMarks.Columns.Add("remarks");
                foreach (MarksDetails item in objTestMarksBO.marksDetails)
                {
                    // MarksObtain here, where SaveTestMarks reads MarksObtains; the table column
                    // is text either way.
                    dtMarks.Rows.Add(item.StudentId,
                       item.TestType,
                       item.Subject,
                       item.Title,
                       DateTime.ParseExact(item.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture),
                       item.MaxMarks,
                       item.MarksObtain,
                       item.remarks
                       );
                }

                DataTable dtSendingSMS = new DataTable();
                dtSendingSMS.Columns.Add("StudentId");
                dtSendingSMS.Columns.Add("SentMessageTemplate");
                dtSendingSMS.Columns.Add("title");
                dtSendingSMS.Columns.Add("MobileNo1");
                dtSendingSMS.Columns.Add("MobileNo2");
                dtSendingSMS.Columns.Add("usedApp");
                dtSendingSMS.Columns.Add("UsedSMS");
                dtSendingSMS.Columns.Add("PTCSMS");
                dtSendingSMS.Columns.Add("SentSMS");
                dtSendingSMS.Columns.Add("SMSResponse");
                dtSendingSMS.Columns.Add("SentNotification");
                dtSendingSMS.Columns.Add("NotificationResponse");
                // Only the exact value 1 enables sending. With 0, 2 or any other number no student
                // is added, studentList is not enumerated, and it may then be null without causing
                // an error.
                if (objTestMarksBO.IsDisplayOnApp==1)
                {
                foreach (TestMarksStudentList item in objTestMarksBO.studentList)
                {
                    dtSendingSMS.Rows.Add(item.StudentId,
                       item.SMSTemplate,
                       "Test Marks",
                       item.MobileNo1,
                       item.MobileNo2,
                       item.usedApp,
                       item.UsedSMS,
                       item.PTCSMS,
                       "",
                       "",
                       "",
                       ""
                       );
                }
                }
                var dt = new DataSet();
                var returnDT = new DataTable();
                if (dtSendingSMS.Rows.Count > 0)
                {
                    // Same failure rule as in SaveTestMarks: a null return from the sender makes
                    // dt.Tables throw, and nothing is saved.
                    dt = sendSMSandNotification(dtSendingSMS, objTestMarksBO.ComposeSMSOption, objTestMarksBO.PageName, objTestMarksBO.SentType, objTestMarksBO.BranchId);
                    returnDT = returndbExecutableColumnOnly(dt.Tables[0]);
                }
                else
                {
                    returnDT.Columns.Add("studentId");
                    returnDT.Columns.Add("SMSTemplate");
                    returnDT.Columns.Add("sentSMS");
                    returnDT.Columns.Add("smsResponse");
                    returnDT.Columns.Add("sentNotification");
                    returnDT.Columns.Add("NotificationResponse");
                    returnDT.Columns.Add("MobileNo");
                }

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Student Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // CreatedBy is added before IsDisplayOnApp here, the reverse of SaveTestMarks.
                // This has no effect, because stored-procedure parameters bind by name.
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@IsDisplayOnApp", DbType.Int32, objTestMarksBO.IsDisplayOnApp, ParameterDirection.Input);
                spParameters.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.AddSQL("@tpTestMarksSMS", SqlDbType.Structured, returnDT, ParameterDirection.Input);
                spParameters.AddSQL("@tpTestMarks", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
              
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's outputs are the whole result; the DataSet it fills is not read.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.SaveTestMarksByAPP", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }
        /// <summary>
        /// Reads test marks for the app, with two parameter sets chosen by Action. "pageload", in
        /// any casing, filters by branch and creator only and sends nulls for class, section, test
        /// type, subject and dates. Any other Action filters by branch, class, section, test type
        /// and subject plus optional dates, and sends CreatedBy as null. Each row carries the
        /// record Id the procedure returns.
        /// </summary>
        public ResponseTestMarksSMSBO GetTestMarksOnApp(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is sent in its original casing on both paths; only the branch choice
                // lowercases it.
                spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                if (objTestMarksSMSBO.Action.ToLower() == "pageload")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // CreatedBy is typed as String here, while the save methods send it as Int32,
                    // so the procedure receives it as text.
                    spParameters.Add("@CreatedBy", DbType.String, objTestMarksSMSBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Any Action other than "pageload", including an empty string, takes this
                    // branch. Here blank dates are left out rather than sent as null.
                    spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@ClassId", DbType.Int32, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                    spParameters.Add("@SectionId", DbType.Int32, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, objTestMarksSMSBO.TestType, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, objTestMarksSMSBO.Subject, ParameterDirection.Input);
                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.FromDate))
                    {
                        DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@FromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.ToDate))
                    {
                        DateTime toDate = DateTime.ParseExact(objTestMarksSMSBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                }
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetTestMarksOnApp", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // MaxMarks and MarksObtain both go through Convert.ToInt32, so a blank
                            // mark in any row fails the whole read. The IsDisplayOnApp value is
                            // found under "IsdisplayonApp" through the case-insensitive fallback.
                            objTestMarksSMSList.Add(new TestMarksSMSList()
                            {
                                Id = Convert.ToInt32(objresult["Id"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                FatherName = Convert.ToString(objresult["FatherName"]),
                                RollNo = Convert.ToInt32(objresult["RollNo"]),
                                AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                IsDisplayOnApp = Convert.ToString(objresult["IsdisplayonApp"]),
                                TestType = Convert.ToString(objresult["TestType"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Title = Convert.ToString(objresult["Title"]),
                                TestDate = Convert.ToString(objresult["TestDate"]),
                                MaxMarks = Convert.ToInt32(objresult["MaxMarks"]),
                                MarksObtain = Convert.ToInt32(objresult["MarksObtain"]),
                                remarks = Convert.ToString(objresult["remarks"])
                            });
                        };
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            testMarksSmsList = objTestMarksSMSList,
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        public ResponseTestMarksBO UpdateTestMarksByAPP(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {
                // Two text columns, Id then MarksObtain, matched by position to the table type of
                // @tpMarksUpdateDetail. An empty marksDetails list sends an empty table, while a
                // null list throws and returns code "0".
                DataTable dtMarks = new DataTable();
                dtMarks.Columns.Add("Id");
                dtMarks.Columns.Add("MarksObtain");
                foreach (MarksDetails item in objTestMarksBO.marksDetails)
                {
                    dtMarks.Rows.Add(item.Id,
                       item.MarksObtain
                       );
                }

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Student Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@UpdatedBy", DbType.Int32, objTestMarksBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@MaxMarks", DbType.Int32, objTestMarksBO.MaxMarks, ParameterDirection.Input);
                spParameters.Add("@Subject", DbType.String, objTestMarksBO.Subject, ParameterDirection.Input);
                spParameters.Add("@TestType", DbType.String, objTestMarksBO.TestType, ParameterDirection.Input);
                spParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.AddSQL("@tpMarksUpdateDetail", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.UpdateTestMarks", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }
        /// <summary>
        /// Sets the app-visibility flag for one test, found by max marks, subject, test type, class
        /// name, section and an optional test date. It runs through ExecuteDBQuery and reads no
        /// rows; the outputs carry the whole result.
        /// </summary>
        public ResponseTestMarksBO UpdateIsDisplayOnAppTestMarks(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@MaxMarks", DbType.Int32, objTestMarksBO.MaxMarks, ParameterDirection.Input);
                spParameters.Add("@IsDisplayOnApp", DbType.Int32, objTestMarksBO.IsDisplayOnApp, ParameterDirection.Input);
                spParameters.Add("@Subject", DbType.String, objTestMarksBO.Subject, ParameterDirection.Input);
                spParameters.Add("@TestType", DbType.String, objTestMarksBO.TestType, ParameterDirection.Input);
                spParameters.Add("@ClassName", DbType.String, objTestMarksBO.ClassName, ParameterDirection.Input);
                spParameters.Add("@Section", DbType.String, objTestMarksBO.Section, ParameterDirection.Input);
                // A blank TestDate leaves @TestDate out. A filled one is converted from dd-MM-yyyy
                // to yyyy-MM-dd text and throws FormatException if it does not match that form.
                if (!String.IsNullOrEmpty(objTestMarksBO.TestDate))
                {
                    DateTime toDate = DateTime.ParseExact(objTestMarksBO.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@TestDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "PTCSMS.UpdateTestMarksIsDisplayOnApp", spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }
        /// <summary>
        /// Lists tests as groups: rows carry test-level fields plus MarkStudents and TotalStudent
        /// rather than student details. "pageload" filters by branch and creator only. Any other
        /// Action adds class name, section name, test type, title, subject and an optional
        /// test-date range. TestDate comes back as dd-MM-yyyy, the form that GetTestMarksSearching,
        /// DeleteTestMarks, DeleteStudentMarks and UpdateIsDisplayOnAppTestMarks parse, so a row's
        /// date can be passed back to them as it is.
        /// </summary>
        public ResponseTestMarksSMSBO GetTestInGroup(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Page load sends every other filter as DBNull, so only branch and creator are
                // given values.
                if (objTestMarksSMSBO.Action.ToLower() == "pageload")
                {
                    spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksSMSBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@ClassName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@SectionName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Title", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TestDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@TestDateTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // CreatedBy is sent on both paths here, unlike GetTestMarksOnApp, which nulls
                    // it outside page load.
                    spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksSMSBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@ClassName", DbType.String, objTestMarksSMSBO.ClassName, ParameterDirection.Input);
                    spParameters.Add("@SectionName", DbType.String, objTestMarksSMSBO.SectionName, ParameterDirection.Input);
                    spParameters.Add("@TestType", DbType.String, objTestMarksSMSBO.TestType, ParameterDirection.Input);
                    spParameters.Add("@Title", DbType.String, objTestMarksSMSBO.Title, ParameterDirection.Input);
                    spParameters.Add("@Subject", DbType.String, objTestMarksSMSBO.Subject, ParameterDirection.Input);
                    // The range runs from TestDate to TestDateTo. Either end may be blank, and a
                    // blank end is left out of the call.
                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.TestDate))
                    {
                        DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@TestDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        fromDate.ToString("yyyy-MM-dd");
                    }

                    if (!String.IsNullOrEmpty(objTestMarksSMSBO.TestDateTo))
                    {
                        DateTime toDate = DateTime.ParseExact(objTestMarksSMSBO.TestDateTo, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        spParameters.Add("@TestDateTo", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        toDate.ToString("yyyy-MM-dd");
                    }
                }
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetTestInGroup", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // Id, MaxMarks, CreatedBy and BranchId fall back to 0 on DBNull, and
                            // TestDate falls back to null, so sparse group rows do not fail the
                            // read. TestDate is converted to a DateTime and rewritten as
                            // dd-MM-yyyy; a value that cannot be converted to a date throws.
                            // ClassName is read from the ClassMasterName column.
                            objTestMarksSMSList.Add(new TestMarksSMSList()
                            {
                                TestType = Convert.ToString(objresult["TestType"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Title = Convert.ToString(objresult["title"]),
                                TestDate = objresult["TestDate"] == DBNull.Value ? null : objresult["TestDate"] == null ? null : Convert.ToDateTime(objresult["TestDate"]).ToString("dd-MM-yyyy"),
                                MaxMarks = objresult["MaxMarks"] == DBNull.Value ? 0 : objresult["MaxMarks"] == null ? 0 : Convert.ToInt32(objresult["MaxMarks"].ToString()),
                                remarks = Convert.ToString(objresult["remarks"]),
                                Id = objresult["Id"] == DBNull.Value ? 0 : objresult["Id"] == null ? 0 : Convert.ToInt32(objresult["Id"].ToString()),
                                ClassName = Convert.ToString(objresult["ClassMasterName"]),
                                SectionName = Convert.ToString(objresult["SectionName"]),
                                CreateBy = Convert.ToString(objresult["CreateBy"]),
                                CreatedBy = objresult["CreatedBy"] == DBNull.Value ? 0 : objresult["CreatedBy"] == null ? 0 : Convert.ToInt32(objresult["CreatedBy"].ToString()),
                                UploadDate = Convert.ToString(objresult["uploaddate"]),
                                MarkStudents = Convert.ToString(objresult["MarkStudents"]),
                                BranchId = objresult["BranchId"] == DBNull.Value ? 0 : objresult["BranchId"] == null ? 0 : Convert.ToInt32(objresult["BranchId"].ToString()),
                                TotalStudent = Convert.ToString(objresult["TotalStudent"]),
                                IsDisplayOnApp = Convert.ToString(objresult["IsDisplayOnApp"]),
                            });
                        };
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            testMarksSmsList = objTestMarksSMSList,
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        public ResponseTestMarksSMSBO GetTestMarksSearching(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassName", DbType.String, objTestMarksSMSBO.ClassName, ParameterDirection.Input);
                spParameters.Add("@SectionName", DbType.String, objTestMarksSMSBO.SectionName, ParameterDirection.Input);
                spParameters.Add("@TestType", DbType.String, objTestMarksSMSBO.TestType, ParameterDirection.Input);
                spParameters.Add("@Title", DbType.String, objTestMarksSMSBO.Title, ParameterDirection.Input);
                spParameters.Add("@Subject", DbType.String, objTestMarksSMSBO.Subject, ParameterDirection.Input);
                if (!String.IsNullOrEmpty(objTestMarksSMSBO.TestDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@TestDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetTestMarksSearching", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // The MarksObtain column is read twice: as text into MarksObtains and
                            // as a number into MarksObtain. The numeric read throws on a null or
                            // non-numeric mark in any row, so such a row fails the whole search.
                            objTestMarksSMSList.Add(new TestMarksSMSList()
                            {
                                Id = Convert.ToInt32(objresult["Id"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                FatherName = Convert.ToString(objresult["FatherName"]),
                                RollNo = Convert.ToInt32(objresult["RollNo"]),
                                AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                IsDisplayOnApp = Convert.ToString(objresult["IsdisplayonApp"]),
                                TestType = Convert.ToString(objresult["TestType"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Title = Convert.ToString(objresult["Title"]),
                                TestDate = Convert.ToString(objresult["TestDate"]),
                                MaxMarks = Convert.ToInt32(objresult["MaxMarks"]),
                                MarksObtains = Convert.ToString(objresult["MarksObtain"]),
                                MarksObtain = Convert.ToInt32(objresult["MarksObtain"]),
                                remarks = Convert.ToString(objresult["remarks"])
                            });
                        };
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            testMarksSmsList = objTestMarksSMSList,
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        /// <summary>
        /// Deletes the marks of one test, selected by branch, class name, section name, max marks,
        /// test type, title, subject and an optional date. Only the procedure's code and message
        /// are returned; any rows it sends back are not read, and RecordCount is not set on
        /// success.
        /// </summary>
        public ResponseTestMarksSMSBO DeleteTestMarks(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassName", DbType.String, objTestMarksSMSBO.ClassName, ParameterDirection.Input);
                spParameters.Add("@SectionName", DbType.String, objTestMarksSMSBO.SectionName, ParameterDirection.Input);
                spParameters.Add("@MaxMarks", DbType.Int32, objTestMarksSMSBO.MaxMarks, ParameterDirection.Input);
                spParameters.Add("@TestType", DbType.String, objTestMarksSMSBO.TestType, ParameterDirection.Input);
                spParameters.Add("@Title", DbType.String, objTestMarksSMSBO.Title, ParameterDirection.Input);
                spParameters.Add("@Subject", DbType.String, objTestMarksSMSBO.Subject, ParameterDirection.Input);
                // A TestDate that is not in dd-MM-yyyy form throws here, before the procedure
                // runs, so nothing is deleted in that case.
                if (!String.IsNullOrEmpty(objTestMarksSMSBO.TestDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@TestDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.DeleteTestMarks", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
               
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.responseMessage = Rmessage;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        /// <summary>
        /// Saves a marks batch from the app without sending any message, through
        /// SaveTestMarksByApp1. The marks table has the same eight columns and the same date rule
        /// as SaveTestMarksByAPP. Sending and storing send outcomes are done by
        /// SaveTestMarksNotificationandSMSByApp, so a caller that wants both makes the two calls.
        /// </summary>
        public ResponseTestMarksBO SaveTestMarksByAppNew(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {
                DataTable dtMarks = new DataTable();
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("TestType");
                dtMarks.Columns.Add("Subject");
                dtMarks.Columns.Add("Title");
                dtMarks.Columns.Add("TestDate");
                dtMarks.Columns.Add("MaxMarks");
                dtMarks.Columns.Add("MarksObtain");
                dtMarks.Columns.Add("remarks");
                foreach (MarksDetails item in objTestMarksBO.marksDetails)
                {
                    // Each row's date is parsed here. One bad date aborts the batch before the
                    // procedure is called, so this side never hands over part of a batch.
                    dtMarks.Rows.Add(item.StudentId,
                       item.TestType,
                       item.Subject,
                       item.Title,
                       DateTime.ParseExact(item.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture),
                       item.MaxMarks,
                       item.MarksObtain,
                       item.remarks
                       );
                }
                var dt = new DataSet();

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Student Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@IsDisplayOnApp", DbType.Int32, objTestMarksBO.IsDisplayOnApp, ParameterDirection.Input);
                spParameters.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Only @tpTestMarks is passed as a table; no @tpTestMarksSMS goes to this
                // procedure.
                spParameters.AddSQL("@tpTestMarks", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.SaveTestMarksByApp1", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }

        /// <summary>
        /// Sends SMS or notifications to the students in studentList and stores the send outcomes
        /// through SaveTestMarksSMSandNotificationResponse, without touching marks. It builds the
        /// same twelve-column send table and seven-column result table as SaveTestMarks. An empty
        /// studentList stores an empty result table without calling the sender.
        /// </summary>
        public ResponseTestMarksBO SaveTestMarksNotificationandSMSByApp(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {
               

                DataTable dtSendingSMS = new DataTable();
                dtSendingSMS.Columns.Add("StudentId");
                dtSendingSMS.Columns.Add("SentMessageTemplate");
                dtSendingSMS.Columns.Add("title");
                dtSendingSMS.Columns.Add("MobileNo1");
                dtSendingSMS.Columns.Add("MobileNo2");
                dtSendingSMS.Columns.Add("usedApp");
                dtSendingSMS.Columns.Add("UsedSMS");
                dtSendingSMS.Columns.Add("PTCSMS");
                dtSendingSMS.Columns.Add("SentSMS");
                dtSendingSMS.Columns.Add("SMSResponse");
                dtSendingSMS.Columns.Add("SentNotification");
                dtSendingSMS.Columns.Add("NotificationResponse");
                // No IsDisplayOnApp check here: every listed student is handed to the sender. A
                // null studentList throws and returns code "0".
                foreach (TestMarksStudentList item in objTestMarksBO.studentList)
                {
                    dtSendingSMS.Rows.Add(item.StudentId,
                       item.SMSTemplate,
                       "Test Marks",
                       item.MobileNo1,
                       item.MobileNo2,
                       item.usedApp,
                       item.UsedSMS,
                       item.PTCSMS,
                       "",
                       "",
                       "",
                       ""
                       );
                }
                var dt = new DataSet();
                var returnDT = new DataTable();
                if (dtSendingSMS.Rows.Count > 0)
                {
                    // Same failure chain as in the other save methods: a null DataSet from the
                    // sender makes dt.Tables throw, the catch returns code "0", and no outcomes
                    // are stored.
                    dt = sendSMSandNotification(dtSendingSMS, objTestMarksBO.ComposeSMSOption, objTestMarksBO.PageName, objTestMarksBO.SentType, objTestMarksBO.BranchId);
                    returnDT = returndbExecutableColumnOnly(dt.Tables[0]);
                }
                else
                {
                    returnDT.Columns.Add("studentId");
                    returnDT.Columns.Add("SMSTemplate");
                    returnDT.Columns.Add("sentSMS");
                    returnDT.Columns.Add("smsResponse");
                    returnDT.Columns.Add("sentNotification");
                    returnDT.Columns.Add("NotificationResponse");
                    returnDT.Columns.Add("MobileNo");
                }

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Student Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Only the creator, the IP address and the result table go to this procedure;
                // branch and page details reach the sender but not the save.
                spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.AddSQL("@tpTestMarksSMS", SqlDbType.Structured, returnDT, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.SaveTestMarksSMSandNotificationResponse", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }

        /// <summary>
        /// GetTestMarksSMSList3 declares a local of the same name, which takes precedence inside
        /// that method.
        /// </summary>
        public List<AttendanceList> objAttendanceList { get; set; }
        /// <summary>
        /// Several report methods declare a local objSchoolMasterList, which hides this property
        /// within those methods.
        /// </summary>
        public List<SchoolMasterList> objSchoolMasterList { get; set; }

        /// <summary>
        /// Builds a per-student report for selected students in one class and section from three
        /// result sets: rows with Subject, TestCount, AvgMarks and Month fields, the school's
        /// header details, and monthly attendance figures. Student ids travel as a one-column
        /// table-valued parameter. The second and third sets are read only when the first has rows;
        /// with an empty first set the response says "No Record exist" even if the others hold
        /// data.
        /// </summary>
        public ResponseTestMarksSMSBO GetTestMarksSMSList3(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            // One text column named studentId; each StudentIdList2 entry adds one row, and the
            // table goes to the procedure as @studentId.
            dtRNo.Columns.Add("studentId");


            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Three names for three result sets, but the code below reads them by index 0, 1
                // and 2, so their order, not these names, decides which list each table feeds.
                string[] sourceTable = new string[] { "Test Marks", "SchoolMasterList", "Attendancelist" };

                // A null StudentIdList2 throws here and ends in the catch; an empty list sends an
                // empty table.
                foreach (StudentIdList2 item in objTestMarksSMSBO.StudentIdList2)
                {
                    dtRNo.Rows.Add(item.studentId);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                spParameters.AddSQL("@studentId", SqlDbType.Structured, dtRNo, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetTestMarksStudentList3", dtstResult, sourceTable, spParameters);


                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<AttendanceList> objAttendanceList = new List<AttendanceList>();
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // AvgMarks is converted with Convert.ToInt32. A decimal or double
                            // value is rounded to the nearest integer, with halves going to the
                            // even neighbour, so 72.5 becomes 72 and 73.5 becomes 74. A text value
                            // with a fraction throws FormatException.
                            objTestMarksSMSList.Add(new TestMarksSMSList()
                            {
                                StudentId = Convert.ToInt32(objresult["Studentid"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                FatherName = Convert.ToString(objresult["FatherName"]),
                                ImagePath = Convert.ToString(objresult["ImagePath"]),
                                RollNo = Convert.ToInt32(objresult["RollNo"]),
                                EnrollmentNo = Convert.ToString(objresult["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                ClassName = Convert.ToString(objresult["ClassName"]),
                                MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                SectionName = Convert.ToString(objresult["SectionName"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Title = Convert.ToString(objresult["Title"]),
                                TestCount = Convert.ToInt32(objresult["TestCount"]),
                                AvgMarks = Convert.ToInt32(objresult["AvgMarks"]),
                                remarks = Convert.ToString(objresult["remarks"]),
                                Month = Convert.ToInt32(objresult["Month"]),
                                MonthName = Convert.ToString(objresult["MonthName"])
                            });
                        };
                        // Tables[1] and Tables[2] are accessed by index; if the procedure returns
                        // fewer than three result sets, this throws IndexOutOfRangeException and
                        // the call returns code "0".
                        if (dtstResult.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[1].Rows)
                            {
                                // Every header field is mapped as text, so a null column becomes
                                // an empty string and none of them can fail on DBNull; a missing
                                // column still throws ArgumentException.
                                objSchoolMasterList.Add(new SchoolMasterList()
                                {
                                    BranchId = Convert.ToString(objresult["BranchId"]),
                                    DisplayBranchName = Convert.ToString(objresult["DisplayBranchName"]),
                                    BranchCode = Convert.ToString(objresult["BranchCode"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                    AddressLine1 = Convert.ToString(objresult["AddressLine1"]),
                                    AddressLine2 = Convert.ToString(objresult["AddressLine2"]),
                                    SocityName = Convert.ToString(objresult["SocityName"]),
                                    AffilatedBy = Convert.ToString(objresult["AffilatedBy"]),
                                    AffiliationNo = Convert.ToString(objresult["AffiliationNo"]),
                                    SchoolCode = Convert.ToString(objresult["SchoolCode"]),
                                    EmailId = Convert.ToString(objresult["EmailId"]),
                                    WebsiteUrl = Convert.ToString(objresult["WebsiteUrl"]),
                                    BranchLogo = Convert.ToString(objresult["BranchLogo"]),
                                    Palace = Convert.ToString(objresult["Palace"]),
                                    Releasingdate = Convert.ToString(objresult["Releasingdate"]),
                                    TeacherSignaturePath = Convert.ToString(objresult["TeacherSignaturePath"])


                                });
                            };
                        }

                        if (dtstResult.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[2].Rows)
                            {
                                // StudentId is the only numeric field and throws on DBNull; Month
                                // and the day counts are kept as text.
                                objAttendanceList.Add(new AttendanceList()
                                {
                                    StudentId = Convert.ToInt32(objresult["Studentid"]),
                                    Month = Convert.ToString(objresult["Month"]),
                                    Absent = Convert.ToString(objresult["Absent"]),
                                    Present = Convert.ToString(objresult["Present"]),
                                    leave = Convert.ToString(objresult["leave"]),
                                    holiday = Convert.ToString(objresult["holiday"]),

                                });
                            };
                        }
                        // All three lists go into one TestMarksSMSBO. An empty second or third set
                        // leaves its list empty but still present.
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            testMarksSmsList = objTestMarksSMSList,
                            SchoolMasterList = objSchoolMasterList,
                            AttendanceList = objAttendanceList
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        // RecordCount counts only the first set's rows, not header or attendance
                        // rows.
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        public List<TestMarksRecordList> objTestMarksRecordList { get; set; }
        public List<TestMarksRecordList2> objTestMarksRecordList2 { get; set; }
        /// <summary>
        /// Returns dated test records for selected students in a month, plus school header rows and
        /// per-subject average rows. It follows the shape of GetTestMarksSMSList3: student ids as a
        /// table-valued parameter, three result sets read by index, and the later two read only
        /// when the first has rows. Every record field is kept as text except ShiftDiifer, which
        /// throws on DBNull.
        /// </summary>
        public ResponseTestMarksSMSBO GetStudentsTestRecord(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            dtRNo.Columns.Add("studentId");


            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks", "SchoolMasterList", "Avg list" };

                foreach (StudentIdList2 item in objTestMarksSMSBO.StudentIdList2)
                {
                    dtRNo.Rows.Add(item.studentId);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                spParameters.AddSQL("@studentId", SqlDbType.Structured, dtRNo, ParameterDirection.Input);
                // MonthId goes as text; the procedure decides which values it accepts.
                spParameters.Add("@MonthId", DbType.String, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentsTestRecord", dtstResult, sourceTable, spParameters);


                List<TestMarksRecordList> objTestMarksRecordList = new List<TestMarksRecordList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<TestMarksRecordList2> objTestMarksRecordList2 = new List<TestMarksRecordList2>();
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // ShiftDiifer is the only Convert.ToInt32 in this mapping; every other
                            // column tolerates nulls.
                            objTestMarksRecordList.Add(new TestMarksRecordList()
                            {
                                Date = Convert.ToString(objresult["Date"]),
                                StudentId = Convert.ToString(objresult["Studentid"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                FatherName = Convert.ToString(objresult["FatherName"]),
                                ImagePath = Convert.ToString(objresult["ImagePath"]),
                                RollNo = Convert.ToString(objresult["RollNo"]),
                                AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                ClassName = Convert.ToString(objresult["ClassName"]),
                                MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                SectionName = Convert.ToString(objresult["SectionName"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Title = Convert.ToString(objresult["Title"]),
                                MarksObtain = Convert.ToString(objresult["MarksObtain"]),
                                maxmarks = Convert.ToString(objresult["maxmarks"]),
                                remarks = Convert.ToString(objresult["remarks"]),
                                Month = Convert.ToString(objresult["Month"]),
                                MonthName = Convert.ToString(objresult["MonthName"]),
                                DayName = Convert.ToString(objresult["DayName"]),
                                ShiftDiifer = Convert.ToInt32(objresult["ShiftDiifer"]),
                            });
                        };
                        if (dtstResult.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[1].Rows)
                            {
                                objSchoolMasterList.Add(new SchoolMasterList()
                                {
                                    BranchId = Convert.ToString(objresult["BranchId"]),
                                    DisplayBranchName = Convert.ToString(objresult["DisplayBranchName"]),
                                    BranchCode = Convert.ToString(objresult["BranchCode"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                    AddressLine1 = Convert.ToString(objresult["AddressLine1"]),
                                    AddressLine2 = Convert.ToString(objresult["AddressLine2"]),
                                    SocityName = Convert.ToString(objresult["SocityName"]),
                                    AffilatedBy = Convert.ToString(objresult["AffilatedBy"]),
                                    AffiliationNo = Convert.ToString(objresult["AffiliationNo"]),
                                    SchoolCode = Convert.ToString(objresult["SchoolCode"]),
                                    EmailId = Convert.ToString(objresult["EmailId"]),
                                    WebsiteUrl = Convert.ToString(objresult["WebsiteUrl"]),
                                    BranchLogo = Convert.ToString(objresult["BranchLogo"]),
                                    Palace = Convert.ToString(objresult["Palace"]),
                                    Releasingdate = Convert.ToString(objresult["Releasingdate"]),
                                    TeacherSignaturePath = Convert.ToString(objresult["TeacherSignaturePath"])


                                });
                            };
                        }
                        // Averages are kept as text here, so a value such as 72.5 is not rounded
                        // as AvgMarks is in GetTestMarksSMSList3. Convert.ToString formats numbers
                        // with the current culture, so the decimal separator depends on the
                        // server's culture settings.
                        if (dtstResult.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[2].Rows)
                            {
                                objTestMarksRecordList2.Add(new TestMarksRecordList2()
                                {
                                    StudentId = Convert.ToString(objresult["Studentid"]),
                                    Subject = Convert.ToString(objresult["Subject"]),
                                    TestCount = Convert.ToString(objresult["TestCount"]),
                                    AvgMarks = Convert.ToString(objresult["AvgMarks"]),
                                    MonthName = Convert.ToString(objresult["MonthName"]),
                                    Month = Convert.ToString(objresult["Month"]),
                                });
                            };
                        }
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            TestMarksRecordList = objTestMarksRecordList,
                            SchoolMasterList = objSchoolMasterList,
                            TestMarksRecordList2 = objTestMarksRecordList2,

                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// GetMonthlyAttendanceSheet, GetMonthlyAppraisalSheet, GetStudentsGrowthReport and
        /// GetMonthlyAppraisalSheetClass each declare a local of this name, which hides the
        /// property inside them.
        /// </summary>
        public List<MonthlyAttendanceList> objMonthlyAttendanceList { get; set; }
        /// <summary>
        /// Builds a monthly attendance sheet for selected students from three result sets: dated
        /// rows with session and status fields, the school header, and a third set passed through
        /// as JSON. Typed rows come from the first set, and the response is built only when that
        /// set has rows. Student ids go as a one-column table-valued parameter together with the
        /// month.
        /// </summary>
        public ResponseTestMarksSMSBO GetMonthlyAttendanceSheet(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            dtRNo.Columns.Add("studentId");
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                string json1 = string.Empty;
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The third name labels a result set that is serialized rather than mapped, so its
                // columns can change without changes here.
                string[] sourceTable = new string[] { "AttendanceList", "SchoolMasterList", "AttCAlculation" };

                foreach (StudentIdList2 item in objTestMarksSMSBO.StudentIdList2)
                {
                    dtRNo.Rows.Add(item.studentId);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                spParameters.AddSQL("@studentId", SqlDbType.Structured, dtRNo, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.String, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Student ids again go as a one-column table, and @MonthId carries the month as
                // text.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetMonthlyAttendance9feb2023", dtstResult, sourceTable, spParameters);

                List<MonthlyAttendanceList> objMonthlyAttendanceList = new List<MonthlyAttendanceList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // TotalLateDay, inWhichMonth and isold are the numeric fields and
                            // throw on DBNull. Every other field, including the session columns
                            // Morning, Afteroon and evening, is kept as text.
                            objMonthlyAttendanceList.Add(new MonthlyAttendanceList()
                            {
                                StudentId = Convert.ToString(objresult["StudentId"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                RollNo = Convert.ToString(objresult["RollNo"]),
                                Morning = Convert.ToString(objresult["Morning"]),
                                Afteroon = Convert.ToString(objresult["Afteroon"]),
                                evening = Convert.ToString(objresult["evening"]),
                                WorkingStatus = Convert.ToString(objresult["WorkingStatus"]),
                                PresentStatus = Convert.ToString(objresult["PresentStatus"]),
                                AbsentStatus = Convert.ToString(objresult["AbsentStatus"]),
                                LeaveStatus = Convert.ToString(objresult["LeaveStatus"]),
                                GreenEntries = Convert.ToString(objresult["GreenEntries"]),
                                RedEntries = Convert.ToString(objresult["RedEntries"]),
                                ClassName = Convert.ToString(objresult["ClassName"]),
                                SectionName = Convert.ToString(objresult["SectionName"]),
                                Month = Convert.ToString(objresult["Month"]),
                                MonthName = Convert.ToString(objresult["MonthName"]),
                                DayName = Convert.ToString(objresult["DayName"]),
                                Date = Convert.ToString(objresult["Date"]),
                                Remarks = Convert.ToString(objresult["Remarks"]),
                                TotalLateDay = Convert.ToInt32(objresult["TotalLateDay"]),
                                inWhichMonth = Convert.ToInt32(objresult["inWhichMonth"]),
                                isold = Convert.ToInt32(objresult["isold"])
                            });
                        };
                        if (dtstResult.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[1].Rows)
                            {
                                objSchoolMasterList.Add(new SchoolMasterList()
                                {
                                    BranchId = Convert.ToString(objresult["BranchId"]),
                                    DisplayBranchName = Convert.ToString(objresult["DisplayBranchName"]),
                                    BranchCode = Convert.ToString(objresult["BranchCode"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                    AddressLine1 = Convert.ToString(objresult["AddressLine1"]),
                                    AddressLine2 = Convert.ToString(objresult["AddressLine2"]),
                                    SocityName = Convert.ToString(objresult["SocityName"]),
                                    AffilatedBy = Convert.ToString(objresult["AffilatedBy"]),
                                    AffiliationNo = Convert.ToString(objresult["AffiliationNo"]),
                                    SchoolCode = Convert.ToString(objresult["SchoolCode"]),
                                    EmailId = Convert.ToString(objresult["EmailId"]),
                                    WebsiteUrl = Convert.ToString(objresult["WebsiteUrl"]),
                                    BranchLogo = Convert.ToString(objresult["BranchLogo"]),
                                    Palace = Convert.ToString(objresult["Palace"]),
                                    Releasingdate = Convert.ToString(objresult["Releasingdate"]),
                                    TeacherSignaturePath = Convert.ToString(objresult["TeacherSignaturePath"])


                                });
                            };
                        }

                        // The third set is serialized whole; when it is empty, json1 keeps its
                        // empty-string start value.
                        if (dtstResult.Tables[2].Rows.Count > 0)
                        {
                            json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[2]);
                        }

                        // dtasstring holds "" when the third set is empty and the serialized rows
                        // otherwise, so callers have to handle both.
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            MonthlyAttendanceList = objMonthlyAttendanceList,
                            SchoolMasterList = objSchoolMasterList,
                            dtasstring = json1,
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        public ResponseTestMarksSMSBO UpdateTestDateAndTitle(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Id", DbType.Int32, objTestMarksSMSBO.Id, ParameterDirection.Input);
                spParameters.Add("@Title", DbType.String, objTestMarksSMSBO.Title, ParameterDirection.Input);

                // A filled TestDate must be in dd-MM-yyyy form; it is sent as yyyy-MM-dd text, and
                // any other form throws before the update runs.
                if (!String.IsNullOrEmpty(objTestMarksSMSBO.TestDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@TestDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    fromDate.ToString("yyyy-MM-dd");
                }
                

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.UpdateTestDateAndTitle", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// Deletes one student's marks record, selected by Id together with branch, class, section,
        /// test type, title, subject and an optional date. It returns the rows the procedure sends
        /// back, in the same shape as GetTestMarksSearching. If no rows come back, the response
        /// says "No Record exist" with code "0", whatever the procedure's own code was.
        /// </summary>
        public ResponseTestMarksSMSBO DeleteStudentMarks(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Test Marks" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Id", DbType.Int32, objTestMarksSMSBO.Id, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassName", DbType.String, objTestMarksSMSBO.ClassName, ParameterDirection.Input);
                spParameters.Add("@SectionName", DbType.String, objTestMarksSMSBO.SectionName, ParameterDirection.Input);
                spParameters.Add("@TestType", DbType.String, objTestMarksSMSBO.TestType, ParameterDirection.Input);
                spParameters.Add("@Title", DbType.String, objTestMarksSMSBO.Title, ParameterDirection.Input);
                spParameters.Add("@Subject", DbType.String, objTestMarksSMSBO.Subject, ParameterDirection.Input);
                if (!String.IsNullOrEmpty(objTestMarksSMSBO.TestDate))
                {
                    DateTime fromDate = DateTime.ParseExact(objTestMarksSMSBO.TestDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    spParameters.Add("@TestDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    fromDate.ToString("yyyy-MM-dd");
                }

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.DeleteStudentMarks", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // Mapped like GetTestMarksSearching: MarksObtain is read both as text
                            // and as a number, and the numeric read fails on a null mark.
                            objTestMarksSMSList.Add(new TestMarksSMSList()
                            {
                                Id = Convert.ToInt32(objresult["Id"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                FatherName = Convert.ToString(objresult["FatherName"]),
                                RollNo = Convert.ToInt32(objresult["RollNo"]),
                                AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                IsDisplayOnApp = Convert.ToString(objresult["IsdisplayonApp"]),
                                TestType = Convert.ToString(objresult["TestType"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Title = Convert.ToString(objresult["Title"]),
                                TestDate = Convert.ToString(objresult["TestDate"]),
                                MaxMarks = Convert.ToInt32(objresult["MaxMarks"]),
                                MarksObtains = Convert.ToString(objresult["MarksObtain"]),
                                MarksObtain = Convert.ToInt32(objresult["MarksObtain"]),
                                remarks = Convert.ToString(objresult["remarks"])
                            });
                        };
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            testMarksSmsList = objTestMarksSMSList,
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// Sets the late-fine value for a branch. The procedure name has no schema prefix, so SQL
        /// Server resolves it through the caller's default schema and then dbo, unlike the
        /// schema-qualified calls elsewhere in this class. Only code and message are returned.
        /// </summary>
        public ResponseTestMarksSMSBO UpdateLateFine(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "Late Fine" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                // Fine is sent as Int32, and the procedure's outputs are the only result read.
                spParameters.Add("@Fine", DbType.Int32, objTestMarksSMSBO.Fine, ParameterDirection.Input);

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "UpdateLateFine", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        public List<AttendanceEntryList> objAttendanceEntryList { get; set; }
        /// <summary>
        /// Saves per-subject monthly attendance counts for a class and section and returns the rows
        /// the procedure sends back as AttendanceEntryList. Each detail's SentDate is parsed from
        /// dd-MM-yyyy before anything is sent. Unlike most read methods here, an empty first table
        /// does not change the code or message: the response still carries one TestMarksBO with an
        /// empty list and RecordCount 0.
        /// </summary>
        public ResponseTestMarksBO GetSaveAttendanceMarks(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {
                DataTable dtMarks = new DataTable();
                // Eight text columns in the order of the @tpAttendance table type. SubjectId comes
                // after Subject, and the match by position depends on that.
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("MonthName");
                dtMarks.Columns.Add("Subject");
                dtMarks.Columns.Add("SubjectId");
                dtMarks.Columns.Add("SentDate");
                dtMarks.Columns.Add("TotalDays");
                dtMarks.Columns.Add("AttendancePractical");
                dtMarks.Columns.Add("AttendanceTheory");
                // A null AttendanceDetails throws here and returns code "0" with nothing saved;
                // one bad SentDate does the same for the whole batch.
                foreach (AttendanceDetails item in objTestMarksBO.AttendanceDetails)
                {
                    dtMarks.Rows.Add(item.StudentId,
                       item.MonthName,
                       item.Subject,
                       item.SubjectId,
                       DateTime.ParseExact(item.SentDate, "dd-MM-yyyy", CultureInfo.InvariantCulture),
                       item.TotalDays,
                       item.AttendancePractical,
                       item.AttendanceTheory
                       );
                }

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "AttendanceList" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Branch, class, section and creator are sent as single values alongside the
                // table, so one call carries one class id and one section id.
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@IsDisplayOnApp", DbType.Int32, objTestMarksBO.IsDisplayOnApp, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objTestMarksBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.Int32, objTestMarksBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@ipAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.AddSQL("@tpAttendance", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The bracketed schema and name refer to the same procedure as
                // PTCSMS.SaveAttendance written without brackets.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[SaveAttendance]", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // Code and message are set before the mapping, so they survive an empty result
                // set; only an exception replaces them.
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
                List<AttendanceEntryList> objAttendanceEntryList = new List<AttendanceEntryList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // Every field is kept as text, so null columns in the returned rows
                            // never fail the mapping; a missing column still throws
                            // ArgumentException.
                            objAttendanceEntryList.Add(new AttendanceEntryList()
                            {
                               Id = Convert.ToString(objresult["Id"]),
                               StudentId = Convert.ToString(objresult["StudentId"]),
                               Subject = Convert.ToString(objresult["Subject"]),
                               MonthName = Convert.ToString(objresult["MonthName"]),
                               SentDate = Convert.ToString(objresult["SentDate"]),
                               TotalDays = Convert.ToString(objresult["TotalDays"]),
                               AttendanceTheory = Convert.ToString(objresult["AttendanceTheory"]),
                               AttendancePractical = Convert.ToString(objresult["AttendancePractical"]),
                               uploaddate = Convert.ToString(objresult["uploaddate"]),
                               BranchId = Convert.ToString(objresult["BranchId"]),
                               IsDisplayOnApp = Convert.ToString(objresult["IsDisplayOnApp"]),
                               ClassId = Convert.ToString(objresult["ClassId"]),
                               SectionId = Convert.ToString(objresult["SectionId"]),
                               SubjectId = Convert.ToString(objresult["SubjectId"]),
                            });
                        };
                    }
                    List<TestMarksBO> TestMarksBO1 = new List<TestMarksBO>();
                    TestMarksBO1.Add(new TestMarksBO()
                    {
                        AttendanceEntryList = objAttendanceEntryList,
                        
                    });
                    testMarksResponse.responseCode = Rcode;
                    // Tables[0] is read even when it is empty; only a procedure that returns no
                    // result set at all makes this throw.
                    testMarksResponse.RecordCount = dtstResult.Tables[0].Rows.Count;
                    testMarksResponse.responseObject = TestMarksBO1;
                }
                else
                {
                    testMarksResponse = new ResponseTestMarksBO();
                    testMarksResponse.responseCode = "0";
                    testMarksResponse.responseMessage = "Returning value is null";
                    testMarksResponse.responseObject = null;
                    return testMarksResponse;
                }
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }


        /// <summary>
        /// Loads the students of a class and section with their existing attendance fields, plus
        /// the subject list, for attendance entry. The first two result sets are read by name,
        /// exactly as in GetStudentWithSubject, with the same empty-table and code rules. Student
        /// rows add Subject, MonthName, SentDate, TotalDays, the two attendance counts,
        /// IsDisplayOnApp and SubjectId, all as text.
        /// </summary>
        public ResponseTestMarksBO GetStudentWithAttendanceEntry(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO responseTestMarks = new ResponseTestMarksBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                // Attendance Master names a third result set; the code below looks up only Student
                // Master and Subject Master.
                string[] sourceTable = new string[] { "Student Master", "Subject Master", "Attendance Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@ClassId", DbType.Int32, objTestMarksBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objTestMarksBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);

                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentForAttendanceEntry", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseTestMarks.responseMessage = Rmessage;
                responseTestMarks.responseCode = Rcode;

                List<TestMarksStudentList> objStudentList = new List<TestMarksStudentList>();
                List<SubjectList> objSubjectList = new List<SubjectList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables["Subject Master"].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables["Subject Master"].Rows)
                        {
                            objSubjectList.Add(new SubjectList()
                            {
                                SubjectName = Convert.ToString(objresult["SubjectName"]),
                                SubjectId = Convert.ToInt32(objresult["SubjectId"])
                            });
                        }
                        if (dtstResult.Tables["Student Master"].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables["Student Master"].Rows)
                            {
                                objStudentList.Add(new TestMarksStudentList()
                                {
                                    StudentId = Convert.ToInt32(objresult["StudentId"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    ImagePath = Convert.ToString(objresult["ImagePath"]),
                                    FatherName = Convert.ToString(objresult["FatherName"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    ClassId = Convert.ToInt32(objresult["classId"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    SectionId = Convert.ToInt32(objresult["SectionId"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                    usedApp = Convert.ToString(objresult["UsedApp"]),
                                    UsedSMS = Convert.ToString(objresult["UsedSMS"]),
                                    PTCSMS = Convert.ToString(objresult["PTCSMS"]),
                                    RollNo = Convert.ToInt32(objresult["RollNo"]),
                                    EnrollmentNo = Convert.ToString(objresult["EnrollmentNo"]),
                                    Subject = Convert.ToString(objresult["Subject"]),
                                    MonthName = Convert.ToString(objresult["MonthName"]),
                                    SentDate = Convert.ToString(objresult["SentDate"]),
                                    TotalDays = Convert.ToString(objresult["TotalDays"]),
                                    AttendanceTheory = Convert.ToString(objresult["AttendanceTheory"]),
                                    AttendancePractical = Convert.ToString(objresult["AttendancePractical"]),
                                    IsDisplayOnApp = Convert.ToString(objresult["IsDisplayOnApp"]),
                                    SubjectId = Convert.ToString(objresult["SubjectId"]),
                                });
                            }
                        }
                        else
                        {
                            responseTestMarks.responseCode = "0";
                            responseTestMarks.responseMessage = "Student record not exist in database";
                        }
                    }
                    else
                    {
                        responseTestMarks.responseCode = "0";
                        responseTestMarks.responseMessage = "Subject record not exist in database";
                    }
                }
                List<TestMarksBO> testMarksBO = new List<TestMarksBO>();
                testMarksBO.Add(new TestMarksBO()
                {
                    studentList = objStudentList,
                    subjectList = objSubjectList
                });
                // As in GetStudentWithSubject, the procedure's code replaces the "0" from the
                // empty-table branches while their message stays.
                responseTestMarks.responseCode = Rcode;
                responseTestMarks.RecordCount = dtstResult.Tables[0].Rows.Count;
                responseTestMarks.responseObject = testMarksBO;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseTestMarks.responseCode = "0";
                responseTestMarks.responseMessage = objex.Message;
            }
            return responseTestMarks;
        }

        public List<weakMarksList> objweakMarksList { get; set; }
        public List<MockMarksList> objMockMarksList { get; set; }
        /// <summary>
        /// Returns two lists of marks for selected students in a month, mapped into weakMarksList
        /// and MockMarksList with the same fields. The second set is read only when the first has
        /// rows, and RecordCount adds the row counts of both sets.
        /// </summary>
        public ResponseTestMarksSMSBO GetScoreSheetRecord(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            dtRNo.Columns.Add("studentId");
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Two names, read by index: the first set feeds weakMarksList and the second feeds
                // MockMarksList.
                string[] sourceTable = new string[] { "weakMarksList", "MockMarksList" };

                foreach (StudentIdList2 item in objTestMarksSMSBO.StudentIdList2)
                {
                    dtRNo.Rows.Add(item.studentId);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Only branch, the student-id table and the month are sent; no class or section
                // goes to this procedure.
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.AddSQL("@studentId", SqlDbType.Structured, dtRNo, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.String, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetScoreTestRecord", dtstResult, sourceTable, spParameters);

                List<MockMarksList> objMockMarksList = new List<MockMarksList>();
                List<weakMarksList> objweakMarksList = new List<weakMarksList>(); 
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // ClassId and Subjectid throw on DBNull; marks, month and year stay as
                            // text, so a missing mark does not fail the read.
                            objweakMarksList.Add(new weakMarksList()
                            {
                                StudentId = Convert.ToString(objresult["Studentid"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                RollNo = Convert.ToString(objresult["RollNo"]),
                                ClassName = Convert.ToString(objresult["ClassName"]),
                                ClassId =   Convert.ToInt32(objresult["ClassId"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Subjectid = Convert.ToInt32(objresult["Subjectid"]),
                                Topic = Convert.ToString(objresult["Topic"]),
                                TestDate = Convert.ToString(objresult["TestDate"]),
                                TestType = Convert.ToString(objresult["TestType"]),
                                MarksObtain = Convert.ToString(objresult["MarksObtain"]),
                                MonthName = Convert.ToString(objresult["MonthName"]),
                                MaxMarks = Convert.ToString(objresult["MaxMarks"]),
                                TestYear = Convert.ToString(objresult["TestYear"]),
                                MonthId =  Convert.ToString(objresult["MonthId"])
                            });
                        };
                        if (dtstResult.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[1].Rows)
                            {
                                objMockMarksList.Add(new MockMarksList()
                                {
                                    StudentId = Convert.ToString(objresult["Studentid"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    RollNo = Convert.ToString(objresult["RollNo"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    ClassId = Convert.ToInt32(objresult["ClassId"]),
                                    Subject = Convert.ToString(objresult["Subject"]),
                                    Subjectid = Convert.ToInt32(objresult["Subjectid"]),
                                    Topic = Convert.ToString(objresult["Topic"]),
                                    TestDate = Convert.ToString(objresult["TestDate"]),
                                    TestType = Convert.ToString(objresult["TestType"]),
                                    MarksObtain = Convert.ToString(objresult["MarksObtain"]),
                                    MonthName = Convert.ToString(objresult["MonthName"]),
                                    MaxMarks = Convert.ToString(objresult["MaxMarks"]),
                                    TestYear = Convert.ToString(objresult["TestYear"]),
                                    MonthId =  Convert.ToString(objresult["MonthId"])
                                });
                            };
                        }

                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            MockMarksList = objMockMarksList,
                            weakMarksList = objweakMarksList
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        // Example: 12 rows in the first set and 5 in the second give RecordCount
                        // 17. When the first set is empty this branch is skipped, and RecordCount
                        // is 0 even if the second set has rows.
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count + dtstResult.Tables[1].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
         /// <summary>
         /// Passes appraisal remarks for one student and month to a procedure together with Action,
         /// and returns the procedure's first result set as JSON. That JSON is placed in the
         /// response only when the procedure returns exactly one result set. With none or with
         /// several, responseObject is an empty list, while code and message still come from the
         /// procedure.
         /// </summary>
         public ResponseTestMarksSMSBO SaveRentatiaAppraisalRemarks(TestMarksSMSBO objTestMarksSMSBO)
        {
            string json1 = string.Empty;
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "RentatiaAppraisalRemarks" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                // Studentid and createdby are the BO's own property names. Both are sent as Int32,
                // as are BranchId and MonthId, while the remark fields go as text.
                spParameters.Add("@studentId", DbType.Int32, objTestMarksSMSBO.Studentid, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                spParameters.Add("@Punishment", DbType.String, objTestMarksSMSBO.Punishment, ParameterDirection.Input);
                spParameters.Add("@NextMonthTarget", DbType.String, objTestMarksSMSBO.NextMonthTarget, ParameterDirection.Input);
                spParameters.Add("@NextMonthTargetRemarks", DbType.String, objTestMarksSMSBO.NextMonthTargetRemarks, ParameterDirection.Input);
                spParameters.Add("@SelfAssessmentBasedRemarks", DbType.String, objTestMarksSMSBO.SelfAssessmentBasedRemarks, ParameterDirection.Input);
                spParameters.Add("@BehaviourRemarks", DbType.String, objTestMarksSMSBO.BehaviourRemarks, ParameterDirection.Input);
                spParameters.Add("@Appraisal", DbType.String, objTestMarksSMSBO.Appraisal, ParameterDirection.Input);
                spParameters.Add("@createdby", DbType.Int32, objTestMarksSMSBO.createdby, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.Int32, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[SaveRentatiaAppraisalRemarks]", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                var objTestMarksSMSBO1 = new List<TestMarksSMSBO>();
                if (dtstResult != null)
                {
                   // Tables.Count guards the index, so a procedure that returns nothing leaves
                   // json1 empty instead of throwing.
                   if (dtstResult.Tables.Count > 0)
                   {
                        json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[0]);
                   }
                    // Exactly one table is required to add the result: two tables still serialize
                    // the first but add nothing to the list.
                    if (dtstResult.Tables.Count==1)
                    {
                        objTestMarksSMSBO1.Add(new TestMarksSMSBO()
                        {
                            dtasstring = json1
                        });
                    }
                }
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
                responseTestMarksSMS.responseObject = objTestMarksSMSBO1;
                // Returns from inside the try; the return after the catch is reached only when an
                // exception occurred.
                return responseTestMarksSMS;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        public List<RemarksAppraisal> objRemarksAppraisal { get; set; }
        /// <summary>
        /// Builds a monthly appraisal sheet for selected students from six result sets: attendance
        /// rows, dated test rows, appraisal remarks, and three more sets passed through as JSON
        /// strings. Only the first set decides whether anything is returned; when it is empty the
        /// response says "No Record exist". Sets two to six are accessed by index, so the procedure
        /// has to return all six whenever the first has rows, or the call ends in the catch.
        /// </summary>
        public ResponseTestMarksSMSBO GetMonthlyAppraisalSheet(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            dtRNo.Columns.Add("studentId");
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                string json1 = string.Empty;
                string json2 = string.Empty;
                string json3 = string.Empty;

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The labels "a", "b" and "c" name the three pass-through sets; the code reads all
                // six by position.
                string[] sourceTable = new string[] { "AttendanceList", "AverageList", "Remarkslist", "a", "b", "c" };

                foreach (StudentIdList2 item in objTestMarksSMSBO.StudentIdList2)
                {
                    dtRNo.Rows.Add(item.studentId);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                spParameters.AddSQL("@studentId", SqlDbType.Structured, dtRNo, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.String, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetMonthlyAppraisalSheet2", dtstResult, sourceTable, spParameters);

                List<MonthlyAttendanceList> objMonthlyAttendanceList = new List<MonthlyAttendanceList>();
                List<TestMarksRecordList> objTestMarksRecordList = new List<TestMarksRecordList>();
                List<RemarksAppraisal> objRemarksAppraisal = new List<RemarksAppraisal>();
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            // Attendance rows here take only the date and status fields, without
                            // the Remarks and late-day counts that GetMonthlyAttendanceSheet maps.
                            objMonthlyAttendanceList.Add(new MonthlyAttendanceList()
                            {
                                StudentId = Convert.ToString(objresult["StudentId"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                RollNo = Convert.ToString(objresult["RollNo"]),
                                Morning = Convert.ToString(objresult["Morning"]),
                                Afteroon = Convert.ToString(objresult["Afteroon"]),
                                evening = Convert.ToString(objresult["evening"]),
                                WorkingStatus = Convert.ToString(objresult["WorkingStatus"]),
                                PresentStatus = Convert.ToString(objresult["PresentStatus"]),
                                AbsentStatus = Convert.ToString(objresult["AbsentStatus"]),
                                LeaveStatus = Convert.ToString(objresult["LeaveStatus"]),
                                GreenEntries = Convert.ToString(objresult["GreenEntries"]),
                                RedEntries = Convert.ToString(objresult["RedEntries"]),
                                ClassName = Convert.ToString(objresult["ClassName"]),
                                SectionName = Convert.ToString(objresult["SectionName"]),
                                Month = Convert.ToString(objresult["Month"]),
                                MonthName = Convert.ToString(objresult["MonthName"]),
                                DayName = Convert.ToString(objresult["DayName"]),
                                Date = Convert.ToString(objresult["Date"]),
                            });
                        };

                        if (dtstResult.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[1].Rows)
                            {
                                // Every field is text, including MarksObtain and maxmarks, so null
                                // marks do not fail this sheet.
                                objTestMarksRecordList.Add(new TestMarksRecordList()
                                {
                                    Date = Convert.ToString(objresult["Date"]),
                                    StudentId = Convert.ToString(objresult["Studentid"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    FatherName = Convert.ToString(objresult["FatherName"]),
                                    ImagePath = Convert.ToString(objresult["ImagePath"]),
                                    RollNo = Convert.ToString(objresult["RollNo"]),
                                    AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    Subject = Convert.ToString(objresult["Subject"]),
                                    Title = Convert.ToString(objresult["Title"]),
                                    MarksObtain = Convert.ToString(objresult["MarksObtain"]),
                                    maxmarks = Convert.ToString(objresult["maxmarks"]),
                                    remarks = Convert.ToString(objresult["remarks"]),
                                    Month = Convert.ToString(objresult["Month"]),
                                    MonthName = Convert.ToString(objresult["MonthName"]),
                                    DayName = Convert.ToString(objresult["DayName"]),
                                });
                            };
                        }

                        if (dtstResult.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[2].Rows)
                            {
                                // Appraisal remarks are mapped entirely as text; each row carries
                                // its Studentid and Monthid alongside the remark fields.
                                objRemarksAppraisal.Add(new RemarksAppraisal()
                                {
                                    Monthid = Convert.ToString(objresult["Monthid"]),
                                    uploaddate = Convert.ToString(objresult["uploaddate"]),
                                    createdby = Convert.ToString(objresult["createdby"]),
                                    Appraisal = Convert.ToString(objresult["Appraisal"]),
                                    BehaviourRemarks = Convert.ToString(objresult["BehaviourRemarks"]),
                                    SelfAssessmentBasedRemarks =Convert.ToString(objresult["SelfAssessmentBasedRemarks"]),
                                    NextMonthTargetRemarks = Convert.ToString(objresult["NextMonthTargetRemarks"]),
                                    NextMonthTarget = Convert.ToString(objresult["NextMonthTarget"]),
                                    Punishment = Convert.ToString(objresult["Punishment"]),
                                    Studentid = Convert.ToString(objresult["Studentid"]),
                                    BranchId = Convert.ToString(objresult["BranchId"])
                                });
                            };

                            
                        }


                        // The fourth to sixth sets become dtasstring, dtasstring2 and dtasstring3,
                        // in that order; an empty set leaves its string as "".
                        if (dtstResult.Tables[3].Rows.Count > 0)
                        {
                            json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[3]);
                        }

                        if (dtstResult.Tables[4].Rows.Count > 0)
                        {
                            json2 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[4]);
                        }

                        if (dtstResult.Tables[5].Rows.Count > 0)
                        {
                            json3 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[5]);
                        }
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            MonthlyAttendanceList = objMonthlyAttendanceList,
                            TestMarksRecordList = objTestMarksRecordList,
                            RemarksAppraisal = objRemarksAppraisal,
                            dtasstring = json1,
                            dtasstring2 = json2,
                            dtasstring3 = json3
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        // RecordCount counts attendance rows only.
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        public ResponseTestMarksBO GetStudentWithSingleSubject(TestMarksBO objTestMarksBO)
        {
            ResponseTestMarksBO responseTestMarks = new ResponseTestMarksBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Student Master", "Subject Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@ClassId", DbType.Int32, objTestMarksBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objTestMarksBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@SubjectId", DbType.Int32, objTestMarksBO.SubjectId, ParameterDirection.Input);

                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetStudentForSendTestMarkswithSingleSubject", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseTestMarks.responseMessage = Rmessage;
                responseTestMarks.responseCode = Rcode;

                List<TestMarksStudentList> objStudentList = new List<TestMarksStudentList>();
                List<SubjectList> objSubjectList = new List<SubjectList>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables["Subject Master"].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables["Subject Master"].Rows)
                        {
                            objSubjectList.Add(new SubjectList()
                            {
                                SubjectName = Convert.ToString(objresult["SubjectName"]),
                                SubjectId = Convert.ToInt32(objresult["SubjectId"])
                            });
                        }
                        if (dtstResult.Tables["Student Master"].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables["Student Master"].Rows)
                            {
                                objStudentList.Add(new TestMarksStudentList()
                                {
                                    StudentId = Convert.ToInt32(objresult["StudentId"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    ImagePath = Convert.ToString(objresult["ImagePath"]),
                                    FatherName = Convert.ToString(objresult["FatherName"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    ClassId = Convert.ToInt32(objresult["classId"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    SectionId = Convert.ToInt32(objresult["SectionId"]),
                                    MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                    MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                    usedApp = Convert.ToString(objresult["UsedApp"]),
                                    UsedSMS = Convert.ToString(objresult["UsedSMS"]),
                                    PTCSMS = Convert.ToString(objresult["PTCSMS"]),
                                    RollNo = Convert.ToInt32(objresult["RollNo"]),
                                    EnrollmentNo = Convert.ToString(objresult["EnrollmentNo"])

                                });
                            }
                        }
                        else
                        {
                            responseTestMarks.responseCode = "0";
                            responseTestMarks.responseMessage = "Student record not exist in database";
                        }
                    }
                    else
                    {
                        responseTestMarks.responseCode = "0";
                        responseTestMarks.responseMessage = "Subject record not exist in database";
                    }
                }
                List<TestMarksBO> testMarksBO = new List<TestMarksBO>();
                testMarksBO.Add(new TestMarksBO()
                {
                    studentList = objStudentList,
                    subjectList = objSubjectList
                });
                responseTestMarks.responseCode = Rcode;
                responseTestMarks.RecordCount = dtstResult.Tables[0].Rows.Count;
                responseTestMarks.responseObject = testMarksBO;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                responseTestMarks.responseCode = "0";
                responseTestMarks.responseMessage = objex.Message;
            }
            return responseTestMarks;
        }
        /// <summary>
        /// Stores an attendance remark for one student and month through ExecuteDBQuery. No rows
        /// are read, and only code and message are returned.
        /// </summary>
        public ResponseTestMarksSMSBO SaveRentatiaAttendenceRemarks(TestMarksSMSBO objTestMarksSMSBO)
        {
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                DataTable dtRNo = new DataTable();
                dtRNo.Columns.Add("studentId");
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@Studentid", DbType.Int32, objTestMarksSMSBO.Studentid, ParameterDirection.Input);
                spParameters.Add("@Remarks", DbType.String, objTestMarksSMSBO.Remarks, ParameterDirection.Input);
                spParameters.Add("@createdby", DbType.Int32, objTestMarksSMSBO.createdby, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.Int32, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
               
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[PTCSMS].[SaveRentatiaAttendenceRemarks]", spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// Saves or changes a monthly target through AppraisalTargetofMonthProc, selected by
        /// Action. deleteRentatiaAppraisalTarget calls the same procedure.
        /// </summary>
        public ResponseTestMarksSMSBO SaveRentatiaAppraisalTarget(TestMarksSMSBO objTestMarksSMSBO)
        {
            string json1 = string.Empty;
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "RentatiaAppraisalRemarks" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
               
                // The id is read from the BO's Studentid property and sent as @StudentId. MonthId
                // and SubjectId go as Int32, while Topic, Marks and Remarks go as text.
                spParameters.Add("@StudentId", DbType.Int32, objTestMarksSMSBO.Studentid, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.Int32, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                spParameters.Add("@SubjectId", DbType.Int32, objTestMarksSMSBO.SubjectId, ParameterDirection.Input);
                spParameters.Add("@Topic", DbType.String, objTestMarksSMSBO.Topic, ParameterDirection.Input);
                spParameters.Add("@Marks", DbType.String, objTestMarksSMSBO.Marks, ParameterDirection.Input);
                spParameters.Add("@Remarks", DbType.String, objTestMarksSMSBO.Remarks, ParameterDirection.Input);
                // Date is sent as the caller wrote it, not reparsed from dd-MM-yyyy as in the
                // other methods here, so its format has to suit the procedure directly.
                spParameters.Add("@Date", DbType.String, objTestMarksSMSBO.Date, ParameterDirection.Input); 
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The schema is dbo here, not PTCSMS; the DataSet path lets the procedure hand
                // back a result set after the change.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[AppraisalTargetofMonthProc]", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                var objTestMarksSMSBO1 = new List<TestMarksSMSBO>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables.Count > 0)
                    {
                        json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[0]);
                    }
                    // As in SaveRentatiaAppraisalRemarks, the JSON is added only when exactly one
                    // result set came back.
                    if (dtstResult.Tables.Count == 1)
                    {
                        objTestMarksSMSBO1.Add(new TestMarksSMSBO()
                        {
                            dtasstring = json1
                        });
                    }
                }
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
                responseTestMarksSMS.responseObject = objTestMarksSMSBO1;
                return responseTestMarksSMS;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// Passes self-assessment and behaviour values for one student and month to a dbo procedure
        /// together with Action. The result handling matches SaveRentatiaAppraisalRemarks: the
        /// first set is serialized and is returned only when exactly one set came back.
        /// </summary>
        public ResponseTestMarksSMSBO SelfAssessmentAndBehaviourProc(TestMarksSMSBO objTestMarksSMSBO)
        {
            string json1 = string.Empty;
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "RentatiaAppraisalRemarks" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@StudentId", DbType.Int32, objTestMarksSMSBO.Studentid, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.Int32, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                // SelfSatisfaction is sent as Int32, while UnSatisfaction, StudyHours, TotalDays
                // and Behaviour go as text.
                spParameters.Add("@SelfSatisfaction", DbType.Int32, objTestMarksSMSBO.SelfSatisfaction, ParameterDirection.Input);
                spParameters.Add("@UnSatisfaction", DbType.String, objTestMarksSMSBO.UnSatisfaction, ParameterDirection.Input);
                spParameters.Add("@StudyHours", DbType.String, objTestMarksSMSBO.StudyHours, ParameterDirection.Input);
                spParameters.Add("@TotalDays", DbType.String, objTestMarksSMSBO.TotalDays, ParameterDirection.Input);
                spParameters.Add("@Behaviour", DbType.String, objTestMarksSMSBO.Behaviour, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SelfAssessmentAndBehaviourProc]", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                var objTestMarksSMSBO1 = new List<TestMarksSMSBO>();
                if (dtstResult != null)
                {
                    if (dtstResult.Tables.Count > 0)
                    {
                        json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[0]);
                    }
                    // With zero or several result sets the response list stays empty, though code
                    // and message are still set.
                    if (dtstResult.Tables.Count == 1)
                    {
                        objTestMarksSMSBO1.Add(new TestMarksSMSBO()
                        {
                            dtasstring = json1
                        });
                    }
                }
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
                responseTestMarksSMS.responseObject = objTestMarksSMSBO1;
                return responseTestMarksSMS;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// Stores a remark for one student and month through
        /// PTCSMS.SaveGetShiftStudentRentatiaRecord using ExecuteDBQuery; only the procedure's code
        /// and message come back.
        /// </summary>
        public ResponseTestMarksSMSBO SaveGetShiftStudentRentatiaRecord(TestMarksSMSBO objTestMarksSMSBO)
        {


            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                DataSet dtstResult = new DataSet();
                DataTable dtRNo = new DataTable();
               
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
              
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Branchid", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@Studentid", DbType.Int32, objTestMarksSMSBO.Studentid, ParameterDirection.Input);
                spParameters.Add("@Remarks", DbType.String, objTestMarksSMSBO.Remarks, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.Int32, objTestMarksSMSBO.MonthId, ParameterDirection.Input);  
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[PTCSMS].[SaveGetShiftStudentRentatiaRecord]", spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<TestMarksSMSList> objTestMarksSMSList = new List<TestMarksSMSList>();
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }

        /// <summary>
        /// Builds a growth report for selected students from five result sets: school header, dated
        /// test rows, attendance rows, and two sets passed through as JSON. Here the header comes
        /// first. The test-row set, not the first set, decides whether a response is built, yet
        /// RecordCount counts the header rows.
        /// </summary>
        public ResponseTestMarksSMSBO GetStudentsGrowthReport(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            dtRNo.Columns.Add("studentId");
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {

                string json1 = string.Empty;
                string json2 = string.Empty;
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Five names in the order the code reads them by index: header, test marks,
                // attendance list, attendance calculation, behaviour.
                string[] sourceTable = new string[] { "SchoolMasterList", "Test Marks", "Attendance list", "Attendance Calculation", "Behaviour" };

                foreach (StudentIdList2 item in objTestMarksSMSBO.StudentIdList2)
                {
                    dtRNo.Rows.Add(item.studentId);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // No MonthId is sent, so the time span of the report is set by the procedure.
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                spParameters.AddSQL("@studentId", SqlDbType.Structured, dtRNo, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[PTCSMS].[GetGrowthReport]", dtstResult, sourceTable, spParameters);
                List<TestMarksRecordList> objTestMarksRecordList = new List<TestMarksRecordList>();
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<MonthlyAttendanceList> objMonthlyAttendanceList = new List<MonthlyAttendanceList>();

                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    // The header is mapped whenever it has rows, before the test-row check, but
                    // the list is returned only when test rows exist.
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            objSchoolMasterList.Add(new SchoolMasterList()
                            {
                                BranchId = Convert.ToString(objresult["BranchId"]),
                                DisplayBranchName = Convert.ToString(objresult["DisplayBranchName"]),
                                BranchCode = Convert.ToString(objresult["BranchCode"]),
                                MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                AddressLine1 = Convert.ToString(objresult["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objresult["AddressLine2"]),
                                SocityName = Convert.ToString(objresult["SocityName"]),
                                AffilatedBy = Convert.ToString(objresult["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(objresult["AffiliationNo"]),
                                SchoolCode = Convert.ToString(objresult["SchoolCode"]),
                                EmailId = Convert.ToString(objresult["EmailId"]),
                                WebsiteUrl = Convert.ToString(objresult["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(objresult["BranchLogo"]),
                                Palace = Convert.ToString(objresult["Palace"]),
                                Releasingdate = Convert.ToString(objresult["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(objresult["TeacherSignaturePath"])


                            });
                        };
                    }

                    // With no test rows, the attendance and JSON sets are not read and the
                    // response says "No Record exist" with code "0".
                    if (dtstResult.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[1].Rows)
                        {
                            // Every field is kept as text, and a null mark becomes an empty string
                            // after Convert.ToString.
                            objTestMarksRecordList.Add(new TestMarksRecordList()
                            {
                                Date = Convert.ToString(objresult["Date"]),
                                StudentId = Convert.ToString(objresult["Studentid"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                FatherName = Convert.ToString(objresult["FatherName"]),
                                ImagePath = Convert.ToString(objresult["ImagePath"]),
                                RollNo = Convert.ToString(objresult["RollNo"]),
                                AdmissionNumber = Convert.ToString(objresult["AdmissionNumber"]),
                                ClassName = Convert.ToString(objresult["ClassName"]),
                                MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                SectionName = Convert.ToString(objresult["SectionName"]),
                                Subject = Convert.ToString(objresult["Subject"]),
                                Title = Convert.ToString(objresult["Title"]),
                                MarksObtain = Convert.ToString(objresult["MarksObtain"] == null? "0" : objresult["MarksObtain"]),
                                maxmarks = Convert.ToString(objresult["maxmarks"]),
                                remarks = Convert.ToString(objresult["remarks"]),
                                Month = Convert.ToString(objresult["Month"]),
                                MonthName = Convert.ToString(objresult["MonthName"]),
                                DayName = Convert.ToString(objresult["DayName"]),
                            });
                        };

                        if (dtstResult.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[2].Rows)
                            {
                                // Attendance rows here include Remarks but not the late-day
                                // counts.
                                objMonthlyAttendanceList.Add(new MonthlyAttendanceList()
                                {

                                    StudentId = Convert.ToString(objresult["StudentId"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    RollNo = Convert.ToString(objresult["RollNo"]),
                                    Morning = Convert.ToString(objresult["Morning"]),
                                    Afteroon = Convert.ToString(objresult["Afteroon"]),
                                    evening = Convert.ToString(objresult["evening"]),
                                    WorkingStatus = Convert.ToString(objresult["WorkingStatus"]),
                                    PresentStatus = Convert.ToString(objresult["PresentStatus"]),
                                    AbsentStatus = Convert.ToString(objresult["AbsentStatus"]),
                                    LeaveStatus = Convert.ToString(objresult["LeaveStatus"]),
                                    GreenEntries = Convert.ToString(objresult["GreenEntries"]),
                                    RedEntries = Convert.ToString(objresult["RedEntries"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    SectionName = Convert.ToString(objresult["SectionName"]),
                                    Month = Convert.ToString(objresult["Month"]),
                                    MonthName = Convert.ToString(objresult["MonthName"]),
                                    DayName = Convert.ToString(objresult["DayName"]),
                                    Date = Convert.ToString(objresult["Date"]),
                                    Remarks = Convert.ToString(objresult["Remarks"]),
                            });
                            };
                        }

                        // The fourth and fifth sets become dtasstring and dtasstring2; each stays
                        // "" when its set is empty.
                        if (dtstResult.Tables[3].Rows.Count > 0)
                        {
                            json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[3]);
                        }

                        if (dtstResult.Tables[4].Rows.Count > 0)
                        {
                            json2 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[4]);
                        }

                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            SchoolMasterList = objSchoolMasterList,
                            TestMarksRecordList = objTestMarksRecordList,
                            MonthlyAttendanceList = objMonthlyAttendanceList,
                            dtasstring = json1,
                            dtasstring2 = json2
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        // RecordCount is the number of header rows, not the number of test rows.
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        /// <summary>
        /// The property shares its name with its element type. In the foreach of
        /// SaveSubjectWiseResultAnalysis, the name in the loop declaration refers to the type.
        /// </summary>
        public List<SubResultAnalysis> SubResultAnalysis { get; set; }
        /// <summary>
        /// Saves subject-wise result analysis rows through the Reportcard schema. Each row carries
        /// its own branch, creator, class and section, so one call can hold rows for several
        /// class-sections, and no single filter value is sent. Only the procedure's code and
        /// message come back.
        /// </summary>
        public ResponseTestMarksBO SaveSubjectWiseResultAnalysis(TestMarksBO objTestMarksBO) {
            ResponseTestMarksBO testMarksResponse = new ResponseTestMarksBO();
            try
            {
                DataTable dtMarks = new DataTable();
                // Nine text columns matched by position to the @tpSubResultAnalysis table type;
                // GrandTotal and Percentage are stored in the table as text values.
                dtMarks.Columns.Add("StudentId");
                dtMarks.Columns.Add("SubjectId");
                dtMarks.Columns.Add("Exam");
                dtMarks.Columns.Add("GrandTotal");
                dtMarks.Columns.Add("Percentage");
                dtMarks.Columns.Add("BranchId");
                dtMarks.Columns.Add("CreatedBy");
                dtMarks.Columns.Add("ClassId");
                dtMarks.Columns.Add("SectionId");
                // A null SubResultAnalysis list throws here and returns code "0" with nothing
                // saved; an empty list sends an empty table.
                foreach (SubResultAnalysis item in objTestMarksBO.SubResultAnalysis)
                {
                    dtMarks.Rows.Add(item.StudentId,
                       item.SubjectId,
                       item.Exam,
                       item.GrandTotal,
                       item.Percentage,
                       item.BranchId,
                       item.CreatedBy,
                       item.ClassId,
                       item.SectionId
                       );
                }
                var dt = new DataSet();
                var returnDT = new DataTable();

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "Sub ResultAnalysis" }; 
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                 
                spParameters.AddSQL("@tpSubResultAnalysis", SqlDbType.Structured, dtMarks, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Reportcard].[SaveSubjectWiseResultAnalysis]", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                testMarksResponse.responseMessage = Rmessage;
                testMarksResponse.responseCode = Rcode;
            }
            catch (Exception objex)
            {
                StackTrace objStackTrace = new StackTrace();
                testMarksResponse.responseCode = "0";
                testMarksResponse.responseMessage = objex.Message;
            }
            return testMarksResponse;
        }
        /// <summary>
        /// Returns subject-wise result analysis for one class, section and subject: the school
        /// header as typed rows and two further sets as JSON. As in GetStudentsGrowthReport, the
        /// second set decides whether a response is built, and RecordCount counts header rows.
        /// </summary>
        public ResponseTestMarksSMSBO GetSubjectWiseResultAnalysis(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            dtRNo.Columns.Add("studentId");
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            string json1 = string.Empty;
            string json2 = string.Empty;
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // "A" and "B" name the two pass-through sets; the code reads every set by index.
                string[] sourceTable = new string[] { "SchoolMasterList", "A", "B" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // The ids go as Int32 here, unlike the report methods that send them as text.
                spParameters.Add("@BranchId", DbType.Int32, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.Int32, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.Int32, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SubjectId", DbType.Int32,objTestMarksSMSBO.SubjectId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "[Reportcard].[GetSubjectWiseResultAnalysis]", dtstResult, sourceTable, spParameters);
                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            objSchoolMasterList.Add(new SchoolMasterList()
                            {
                                BranchId = Convert.ToString(objresult["BranchId"]),
                                DisplayBranchName = Convert.ToString(objresult["DisplayBranchName"]),
                                BranchCode = Convert.ToString(objresult["BranchCode"]),
                                MobileNo1 = Convert.ToString(objresult["MobileNo1"]),
                                MobileNo2 = Convert.ToString(objresult["MobileNo2"]),
                                AddressLine1 = Convert.ToString(objresult["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objresult["AddressLine2"]),
                                SocityName = Convert.ToString(objresult["SocityName"]),
                                AffilatedBy = Convert.ToString(objresult["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(objresult["AffiliationNo"]),
                                SchoolCode = Convert.ToString(objresult["SchoolCode"]),
                                EmailId = Convert.ToString(objresult["EmailId"]),
                                WebsiteUrl = Convert.ToString(objresult["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(objresult["BranchLogo"]),
                                Palace = Convert.ToString(objresult["Palace"]),
                                Releasingdate = Convert.ToString(objresult["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(objresult["TeacherSignaturePath"])


                            });
                        };
                    }

                    if (dtstResult.Tables[1].Rows.Count > 0)
                    {
                       
                      if (dtstResult.Tables[1].Rows.Count > 0)
                        {
                            json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[1]);
                        }

                        // The third set is serialized only inside this branch, so with an empty
                        // second set dtasstring2 is never filled, even if the third set has rows.
                        if (dtstResult.Tables[2].Rows.Count > 0)
                        {
                            json2 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[2]);
                        }
                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            SchoolMasterList = objSchoolMasterList,
                           
                            dtasstring = json1,
                            dtasstring2 = json2
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        // RecordCount counts header rows.
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        /// <summary>
        /// Removes or changes a monthly appraisal target by its AppraisalID, passing Action to the
        /// procedure without any student, month or subject values. ExecuteDBQuery runs it without
        /// reading rows, and on success responseObject is an empty list.
        /// </summary>
        public ResponseTestMarksSMSBO deleteRentatiaAppraisalTarget(TestMarksSMSBO objTestMarksSMSBO)
        {
            string json1 = string.Empty;
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Only @AppraisalID, @Action and the outputs are passed, so every other parameter
                // of the procedure needs a default for this call to bind.
                spParameters.Add("@AppraisalID", DbType.Int32, objTestMarksSMSBO.AppraisalID, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[AppraisalTargetofMonthProc]", spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                var objTestMarksSMSBO1 = new List<TestMarksSMSBO>();
                responseTestMarksSMS.responseCode = Rcode;
                responseTestMarksSMS.responseMessage = Rmessage;
                responseTestMarksSMS.responseObject = objTestMarksSMSBO1;
                return responseTestMarksSMS;
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        /// <summary>
        /// Class-wide variant of GetMonthlyAppraisalSheet. It calls GetMonthlyAppraisalSheetclass
        /// and maps the second set into MockMarksList instead of dated test rows. Otherwise it
        /// keeps the same six-set layout, the same first-set check and the same JSON handling for
        /// sets four to six.
        /// </summary>
        public ResponseTestMarksSMSBO GetMonthlyAppraisalSheetClass(TestMarksSMSBO objTestMarksSMSBO)
        {
            DataSet dtstResult = new DataSet();
            DataTable dtRNo = new DataTable();
            dtRNo.Columns.Add("studentId");
            string json1 = string.Empty;
            string json2 = string.Empty;
            string json3 = string.Empty;
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                

                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = new string[] { "AttendanceList", "AverageList", "Remarkslist", "a", "b", "c" };

                foreach (StudentIdList2 item in objTestMarksSMSBO.StudentIdList2)
                {
                    dtRNo.Rows.Add(item.studentId);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.String, objTestMarksSMSBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.String, objTestMarksSMSBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SectionId", DbType.String, objTestMarksSMSBO.SectionId, ParameterDirection.Input);
                spParameters.AddSQL("@studentId", SqlDbType.Structured, dtRNo, ParameterDirection.Input);
                spParameters.Add("@MonthId", DbType.String, objTestMarksSMSBO.MonthId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.GetMonthlyAppraisalSheetclass", dtstResult, sourceTable, spParameters);
                List<MockMarksList> objMockMarksList = new List<MockMarksList>();
                List<MonthlyAttendanceList> objMonthlyAttendanceList = new List<MonthlyAttendanceList>();
                List<TestMarksRecordList> objTestMarksRecordList = new List<TestMarksRecordList>();
                List<RemarksAppraisal> objRemarksAppraisal = new List<RemarksAppraisal>();
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (dtstResult != null)
                {
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow objresult in dtstResult.Tables[0].Rows)
                        {
                            objMonthlyAttendanceList.Add(new MonthlyAttendanceList()
                            {
                                StudentId = Convert.ToString(objresult["StudentId"]),
                                StudentName = Convert.ToString(objresult["StudentName"]),
                                RollNo = Convert.ToString(objresult["RollNo"]),
                                Morning = Convert.ToString(objresult["Morning"]),
                                Afteroon = Convert.ToString(objresult["Afteroon"]),
                                evening = Convert.ToString(objresult["evening"]),
                                WorkingStatus = Convert.ToString(objresult["WorkingStatus"]),
                                PresentStatus = Convert.ToString(objresult["PresentStatus"]),
                                AbsentStatus = Convert.ToString(objresult["AbsentStatus"]),
                                LeaveStatus = Convert.ToString(objresult["LeaveStatus"]),
                                GreenEntries = Convert.ToString(objresult["GreenEntries"]),
                                RedEntries = Convert.ToString(objresult["RedEntries"]),
                                ClassName = Convert.ToString(objresult["ClassName"]),
                                SectionName = Convert.ToString(objresult["SectionName"]),
                                Month = Convert.ToString(objresult["Month"]),
                                MonthName = Convert.ToString(objresult["MonthName"]),
                                DayName = Convert.ToString(objresult["DayName"]),
                                Date = Convert.ToString(objresult["Date"]),
                            });
                        };

                        // The second set is mapped like the MockMarksList of GetScoreSheetRecord:
                        // ClassId and Subjectid throw on DBNull, and the other fields stay text.
                        if (dtstResult.Tables[1].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[1].Rows)
                            {
                                objMockMarksList.Add(new MockMarksList()
                                {
                                    StudentId = Convert.ToString(objresult["Studentid"]),
                                    StudentName = Convert.ToString(objresult["StudentName"]),
                                    RollNo = Convert.ToString(objresult["RollNo"]),
                                    ClassName = Convert.ToString(objresult["ClassName"]),
                                    ClassId = Convert.ToInt32(objresult["ClassId"]),
                                    Subject = Convert.ToString(objresult["Subject"]),
                                    Subjectid = Convert.ToInt32(objresult["Subjectid"]),
                                    Topic = Convert.ToString(objresult["Topic"]),
                                    TestDate = Convert.ToString(objresult["TestDate"]),
                                    TestType = Convert.ToString(objresult["TestType"]),
                                    MarksObtain = Convert.ToString(objresult["MarksObtain"]),
                                    MonthName = Convert.ToString(objresult["MonthName"]),
                                    MaxMarks = Convert.ToString(objresult["MaxMarks"]),
                                    TestYear = Convert.ToString(objresult["TestYear"]),
                                    MonthId = Convert.ToString(objresult["MonthId"])
                                });
                            };
                        }

                        // Remarks are mapped entirely as text, as in GetMonthlyAppraisalSheet.
                        if (dtstResult.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow objresult in dtstResult.Tables[2].Rows)
                            {
                                objRemarksAppraisal.Add(new RemarksAppraisal()
                                {
                                    Monthid = Convert.ToString(objresult["Monthid"]),
                                    uploaddate = Convert.ToString(objresult["uploaddate"]),
                                    createdby = Convert.ToString(objresult["createdby"]),
                                    Appraisal = Convert.ToString(objresult["Appraisal"]),
                                    BehaviourRemarks = Convert.ToString(objresult["BehaviourRemarks"]),
                                    SelfAssessmentBasedRemarks = Convert.ToString(objresult["SelfAssessmentBasedRemarks"]),
                                    NextMonthTargetRemarks = Convert.ToString(objresult["NextMonthTargetRemarks"]),
                                    NextMonthTarget = Convert.ToString(objresult["NextMonthTarget"]),
                                    Punishment = Convert.ToString(objresult["Punishment"]),
                                    Studentid = Convert.ToString(objresult["Studentid"]),
                                    BranchId = Convert.ToString(objresult["BranchId"])
                                });

                            };


                        };

                        // Sets four to six become the three JSON strings in order, each left as ""
                        // when its set is empty.
                        if (dtstResult.Tables[3].Rows.Count > 0)
                        {
                            json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[3]);
                        }

                        if (dtstResult.Tables[4].Rows.Count > 0)
                        {
                            json2 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[4]);
                        }

                        if (dtstResult.Tables[5].Rows.Count > 0)
                        {
                            json3 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[5]);
                        }



                        List<TestMarksSMSBO> TestMarksSMSListB = new List<TestMarksSMSBO>();
                        TestMarksSMSListB.Add(new TestMarksSMSBO()
                        {
                            MonthlyAttendanceList = objMonthlyAttendanceList,
                            MockMarksList = objMockMarksList,
                            RemarksAppraisal = objRemarksAppraisal,
                            dtasstring = json1,
                            dtasstring2 = json2,
                            dtasstring3 = json3
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = TestMarksSMSListB;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        /// <summary>
        /// Reads, saves or deactivates assignments of test types to schools through
        /// Fee.AssignTestTypeToBranch, choosing the parameter set from Action: "get", "save" or
        /// "deactivate", in any casing. The assignment table is built from AssignTestType before
        /// the Action check, so that list must be non-null even for "get". The first returned set
        /// comes back as JSON; an empty one gives "No Record exist" with code "0".
        /// </summary>
        public ResponseTestMarksSMSBO AssignTestType(TestMarksSMSBO objTestMarksSMSBO)
        {
            string json1 = string.Empty;
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                // Two text columns, SchoolId then TestTypeId, matched by position to the
                // @TestTypeTVP table type.
                DataTable dtAssign = new DataTable();
                dtAssign.Columns.Add("SchoolId");
                dtAssign.Columns.Add("TestTypeId");

                foreach (AssignTestType branch in objTestMarksSMSBO.AssignTestType)
                {
                    dtAssign.Rows.Add
                    (branch.SchoolId,
                       branch.TestTypeId
                    );
                }
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "TestType" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                if (objTestMarksSMSBO.Action.ToLower() == "get")
                {
                    // "get" also sends the assignment table, with AssignIds null and SchoolId
                    // taken from the request.
                    spParameters.Add("@AssignIds", DbType.String,  DBNull.Value , ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objTestMarksSMSBO.SchoolId, ParameterDirection.Input);
                    spParameters.AddSQL("@TestTypeTVP", SqlDbType.Structured, dtAssign, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objTestMarksSMSBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objTestMarksSMSBO.Action.ToLower() == "save")
                {
                    spParameters.AddSQL("@TestTypeTVP", SqlDbType.Structured, dtAssign, ParameterDirection.Input);
                    // CreatedBy goes as Int64 on the save and deactivate paths but as Int32 on
                    // "get".
                    spParameters.Add("@CreatedBy", DbType.Int64, objTestMarksSMSBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@AssignIds", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTestMarksSMSBO.Action.ToLower() == "deactivate")
                {
                    // "deactivate" is the only path that passes both a SchoolId and the AssignIds
                    // text.
                    spParameters.AddSQL("@TestTypeTVP", SqlDbType.Structured, dtAssign, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int64, objTestMarksSMSBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objTestMarksSMSBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@AssignIds", DbType.String, objTestMarksSMSBO.AssignIds, ParameterDirection.Input);
                }
                // An Action other than the three names adds no inputs besides @Action, so the call
                // relies on the procedure's parameter defaults.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AssignTestTypeToBranch", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseTestMarksSMS.responseMessage = Rmessage;
                responseTestMarksSMS.responseCode = Rcode;
                if (dtstResult != null)
                {
                    // After a save or a deactivate the same rule applies: an empty first set
                    // replaces the procedure's code and message with "0" and "No Record exist".
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[0]);
                        List<TestMarksSMSBO> ScheduleSMSRecord = new List<TestMarksSMSBO>();
                        ScheduleSMSRecord.Add(new TestMarksSMSBO()
                        {
                            dtasstring = json1,
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = ScheduleSMSRecord;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
        /// <summary>
        /// Runs Fee.TotalTestType with only an Action and returns its first set as JSON, or "No
        /// Record exist" with code "0" when that set is empty.
        /// </summary>
        public ResponseTestMarksSMSBO TotalTestType(TestMarksSMSBO objTestMarksSMSBO)
        {
            string json1 = string.Empty;
            ResponseTestMarksSMSBO responseTestMarksSMS = new ResponseTestMarksSMSBO();
            try
            {
                Hashtable hst = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dtstResult = new DataSet();
                string[] sourceTable = new string[] { "TotalTestType" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is the only input; the procedure decides which values it accepts.
                spParameters.Add("@Action", DbType.String, objTestMarksSMSBO.Action, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.TotalTestType", dtstResult, sourceTable, spParameters);
                string Rcode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                responseTestMarksSMS.responseMessage = Rmessage;
                responseTestMarksSMS.responseCode = Rcode;
                if (dtstResult != null)
                {
                    // A procedure that returns no result set makes Tables[0] throw, which the
                    // catch reports as code "0" with RecordCount 0.
                    if (dtstResult.Tables[0].Rows.Count > 0)
                    {
                        json1 = Newtonsoft.Json.JsonConvert.SerializeObject(dtstResult.Tables[0]);
                        List<TestMarksSMSBO> ScheduleSMSRecord = new List<TestMarksSMSBO>();
                        ScheduleSMSRecord.Add(new TestMarksSMSBO()
                        {
                            dtasstring = json1,
                        });
                        responseTestMarksSMS.responseCode = Rcode;
                        responseTestMarksSMS.RecordCount = dtstResult.Tables[0].Rows.Count;
                        responseTestMarksSMS.responseObject = ScheduleSMSRecord;
                        responseTestMarksSMS.responseMessage = Rmessage;
                    }
                    else
                    {
                        responseTestMarksSMS.responseMessage = "No Record exist";
                        responseTestMarksSMS.RecordCount = 0;
                        responseTestMarksSMS.responseCode = "0";
                    }
                }
            }
            catch (Exception objex)
            {
                responseTestMarksSMS.responseCode = "0";
                responseTestMarksSMS.RecordCount = 0;
                responseTestMarksSMS.responseMessage = objex.Message;
            }
            return responseTestMarksSMS;
        }
    }
}
