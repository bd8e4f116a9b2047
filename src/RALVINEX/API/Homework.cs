/*
 * Serves the homework screens by turning request objects into stored-procedure calls and mapping
 * the returned rows into response objects about students, classes, sections and subjects. Each
 * public method reads the connection string from the application-wide "Setting" hashtable and
 * fills a DataSet through CommandExecutor. Where the procedure declares them, it copies the @Rcode
 * and @Rmessage outputs into the response, and it wraps its row list in a one-element list of a BO
 * placed in responseObject. SaveUploadHomework is the multi-step path: it builds section tables,
 * fetches the target students, stamps each student with its section's message, sends SMS and
 * notifications, and then saves the homework together with the send history. Each public method
 * catches any exception in its try block and reports it as responseCode "0" with the exception
 * message.
 */
namespace BusinessLayer.RALVINEX.API
{
    using BusinessLayer.CommonClass;
    using dal;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.Configuration;

    using BusinessLayer.RALVINEX.BO;

    /// <summary>
    /// The methods below keep their working data in local variables and return a new response
    /// object on every call, so results from one call are not stored on the instance.
    /// </summary>
    public class Homework
    {
        #region // Fetch SectionList for HomeworkScreen;

        private List<SectionMaster> objsectionList { get; set; }
        private List<HomeworkEntities> objHomeworkEntitiesList { get; set; }
        public List<HomeworkSection> objHomeworkSectionList { get; set; }
        /// <summary>
        /// Backing field for _getInstance; it starts null and is set on the first read of that
        /// property.
        /// </summary>
        private static Homework objectHomework;
        /// <summary>
        /// Returns one shared Homework, created on the first read; later reads return the same
        /// object. Because the methods keep request data in locals, sharing the instance does not
        /// carry results from one call into the next.
        /// </summary>
        public static Homework _getInstance
        {
            get
            {
                if (objectHomework == null)
                {
                    objectHomework = new Homework();
                }
                return objectHomework;
            }
        }
        /// <summary>
        /// returnHomeworkSection declares a local list with this same name, which hides this
        /// property inside that method, so the property is not assigned there.
        /// </summary>
        public List<HomeworkList> objHomeworkList { get; set; }

        public  ResponseSectionHomework returnHomeworkSection(SectionHomework objSH)
         {
            ResponseSectionHomework objsch = new ResponseSectionHomework();
            try
            {

                Hashtable htsetting = new Hashtable();

               
                // The settings hashtable lives in application state. If it is missing or is not a
                // Hashtable, the as-cast yields null, the next line throws, and the catch returns
                // responseCode "0".
                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                // The connection string is looked up on every call, so a change to the Setting
                // hashtable applies from the next request.
                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);
                DataSet dsSectionList = new DataSet();

                String[] strTableNames = new String[] { "Section Master" };

                SpParameters spParamSection = new SpParameters(RdbmsType.SqlServer);
                spParamSection.Add("@ClassId", DbType.Int32, (objSH.ClassId), ParameterDirection.Input);
                spParamSection.Add("@BranchId", DbType.Int32, (objSH.BranchId), ParameterDirection.Input);
                // The procedure sets these output parameters. They are read back only after
                // ExecuteDataSet returns; reading them earlier would give the values passed here.
                spParamSection.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamSection.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.prGetSectionByClassIdForSendHomework", dsSectionList, strTableNames, spParamSection);

                // Convert.ToString gives an empty string for a null or DBNull value, so
                // responseCode may be empty rather than null when @Rcode comes back unset.
                string statusCode = Convert.ToString(spParamSection.GetOutputParamValue("@Rcode"));
                string statusMessage = Convert.ToString(spParamSection.GetOutputParamValue("@Rmessage"));
                objsch.responseCode = statusCode;
                objsch.responseMessage = statusMessage;

                List<HomeworkList> objHomeworkList = new List<HomeworkList>();

                if (dsSectionList != null)
                {
                    if (dsSectionList.Tables.Count > 0)
                    {
                        if (dsSectionList.Tables[0] != null)
                        {
                            // Convert.ToString turns a DBNull SectionName into an empty string,
                            // but Convert.ToInt32 on a DBNull SectionId throws. The catch then
                            // reports responseCode "0", and the rows already built never reach
                            // responseObject.
                            foreach (DataRow dr in dsSectionList.Tables[0].Rows)
                            {
                                objHomeworkList.Add(new HomeworkList() { SectionName = Convert.ToString(dr["SectionName"]), SectionId=Convert.ToInt32(dr["SectionId"]) });
                            }
                        }
                        objsch.RecordCount = dsSectionList.Tables[0].Rows.Count;

                    }

                    List<SectionHomework> lstmsp = new List<SectionHomework>();
                    // The section list is wrapped in a single SectionHomework. When the procedure
                    // returns no tables, that element holds an empty objHomeworkList and
                    // RecordCount is not set here.
                    lstmsp.Add(new SectionHomework()
                    {
                        objHomeworkList = objHomeworkList
                    });
                    objsch.responseObject = lstmsp;
                }

            }
            catch (Exception ex)
            {
                // Any failure, whether from the database or from a bad row value, sets the count
                // to 0 and replaces the message with the exception text. responseObject is left as
                // the try block left it.
                objsch.RecordCount = 0;
                objsch.responseMessage = ex.Message;
                objsch.responseCode = "0";
            }
            return objsch;

        }
        public ResponseHomework GetHomeworkSection(HomeworkEntities objHE)
        {
            ResponseHomework objResponseHomework = new ResponseHomework();
            try
            {

                Hashtable htsetting = new Hashtable();

                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);
                DataSet dsSectionList = new DataSet();

                String[] strTableNames = new String[] { "Section Master" };

                SpParameters spParamSection = new SpParameters(RdbmsType.SqlServer);
                spParamSection.Add("@ClassId", DbType.Int32, (objHE.ClassId), ParameterDirection.Input);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.prGetSectionByClassIdForSendHomework", dsSectionList, strTableNames, spParamSection);
                List<HomeworkSection> objHomeworkSectionList = new List<HomeworkSection>();
                List<HomeworkEntities> objHomeworkEntitiesList = new List<HomeworkEntities>();
                if (dsSectionList != null)
                {
                    if (dsSectionList.Tables.Count > 0)
                    {
                        if (dsSectionList.Tables[0] != null)
                        {
                            foreach (DataRow dr in dsSectionList.Tables[0].Rows)
                            {
                                objHomeworkSectionList.Add(new HomeworkSection() { SectionName = Convert.ToString(dr["SectionName"]), SectionId = Convert.ToInt32(dr["SectionId"]) });
                            }
                        }
                        // A result table with zero rows still takes this branch, so an empty class
                        // returns "Success" with RecordCount 0 and one HomeworkEntities holding an
                        // empty list. "Record Not Found" is reached only when no table comes back
                        // at all.
                        objHomeworkEntitiesList.Add(new HomeworkEntities() { HomeworkSectionList = objHomeworkSectionList });
                        objResponseHomework.RecordCount = dsSectionList.Tables[0].Rows.Count;
                        objResponseHomework.responseCode = "1";
                        objResponseHomework.responseMessage = "Success";
                        objResponseHomework.responseObject = objHomeworkEntitiesList;
                    }
                    else
                    {
                        objResponseHomework.RecordCount = 0;
                        objResponseHomework.responseCode = "1";
                        objResponseHomework.responseMessage = "Record Not Found";
                    }
                }
            }
            catch (Exception ex)
            {
                // The response is replaced rather than edited, so any RecordCount or
                // responseObject assigned before the failure is dropped.
                objResponseHomework = new ResponseHomework();
                objResponseHomework.RecordCount = 0;
                objResponseHomework.responseCode = "0";
                objResponseHomework.responseMessage = ex.Message;
            }
            return objResponseHomework;
        }


        // Save Homework
        public List<HomeworkMessageStudentList1> objectMessageResponseStudentList { get; set; }
        /// <summary>
        /// Sends homework for one or more sections of a class and records it. The order is fixed:
        /// build the per-section homework table, fetch the students of those sections, copy each
        /// section's message and title onto its students, and send SMS and notifications for those
        /// rows. The send results are then turned into a history table, and only after that are
        /// both tables saved with RALVINEX.prSaveUpdateHomework. Saving must come last because the
        /// history table is built from the send results.
        /// </summary>
        public ResponseHomework1BO SaveUploadHomework(Homework1BO objHomework1BO)
        {

            ResponseHomework1BO homeworkResponse = new ResponseHomework1BO();

            // Pairs a running row number with each SectionId. getStudenttoSendHomework passes this
            // table as @SectionIdList, so the procedure receives the columns in the order RowNo,
            // SectionId.
            DataTable dtSectionIdRowNo = new DataTable();
            dtSectionIdRowNo.Columns.Add("RowNo");
            dtSectionIdRowNo.Columns.Add("SectionId");
            try
            {
                // Holds one row per submitted section and is passed later as
                // @TpSectionWiseHomework. SQL Server maps a DataTable to a table-valued parameter
                // by column position, so these seven columns must stay in the order of that table
                // type.
                DataTable dtSectionWiseHomework = new DataTable();
                dtSectionWiseHomework.Columns.Add("SectionId");
                dtSectionWiseHomework.Columns.Add("Message");
                dtSectionWiseHomework.Columns.Add("SentMessageTemplate");
                dtSectionWiseHomework.Columns.Add("HomeworkImage");
                dtSectionWiseHomework.Columns.Add("audioPath");
                dtSectionWiseHomework.Columns.Add("videoPath");
                dtSectionWiseHomework.Columns.Add("HomeworkTitle");
                
                int rowNo = 0;
                foreach (HomeworkList objHomeworkList in objHomework1BO.objHomeworkList)
                {
                    // Message is written into both the Message and SentMessageTemplate columns, so
                    // the stored template is the message text itself. Title goes into the
                    // HomeworkTitle column. A null objHomeworkList makes the foreach throw, which
                    // the catch reports as responseCode "0".
                    dtSectionWiseHomework.Rows.Add(new object[] { objHomeworkList.SectionId,objHomeworkList.Message,objHomeworkList.Message,objHomeworkList.HomeworkImage, objHomeworkList.audioPath, objHomeworkList.videoPath, objHomeworkList.Title });

                    // rowNo + +1 is rowNo plus one, so rows are numbered from 1: three sections
                    // get RowNo 1, 2 and 3. A SectionId submitted twice gets two row numbers.
                    rowNo = rowNo + +1;
                    dtSectionIdRowNo.Rows.Add(new object[] { rowNo, objHomeworkList.SectionId });
                }

                DataTable dtfinalStudentListToSendHomework = new DataTable();
                // getStudenttoSendHomework never returns null; on any failure it returns an empty
                // table. A database error in the student lookup therefore shows up as the "Student
                // Record Not Exist" branch below, not as an exception message.
                dtfinalStudentListToSendHomework = getStudenttoSendHomework(objHomework1BO.BranchId, objHomework1BO.ClassId, dtSectionIdRowNo);

                if (dtfinalStudentListToSendHomework.Rows.Count > 0)
                {

                    DataTable dtstudentTable = new DataTable();

                    // dtstudentTable refers to the same DataTable object as
                    // dtfinalStudentListToSendHomework. The edits below change that student table
                    // itself, and the edited table is what gets sent.
                    dtstudentTable = dtfinalStudentListToSendHomework;

                    // For every section row, every student row is scanned, and students whose
                    // SectionId matches (compared as strings) receive that section's message,
                    // template and title. With 2 sections and 60 students that is 120 comparisons.
                    // If a SectionId was submitted twice, the later section row overwrites the
                    // earlier one for the same students. The student table must already have
                    // Message, SentMessageTemplate and Title columns, because assigning to a
                    // missing column throws and ends the call with responseCode "0".
                    foreach (DataRow dr in dtSectionWiseHomework.Rows)
                    {
                        foreach(DataRow dr1 in dtstudentTable.Rows)
                        {
                            if (dr["SectionId"].ToString() == dr1["SectionId"].ToString())
                            {
                                dr1["Message"] = dr["Message"].ToString();
                                dr1["SentMessageTemplate"] = dr["Message"].ToString();
                                dr1["Title"] = dr["HomeworkTitle"].ToString();
                            }
                        }
                    }

                    DataSet dtResponse = new DataSet();
                    // Sending happens before anything is saved. The first table of the returned
                    // DataSet supplies both the history rows and the RecordCount reported on
                    // success.
                    dtResponse = sendSMSandNotification(dtstudentTable, objHomework1BO.ComposeSMSOption, objHomework1BO.PageName, objHomework1BO.SentType, objHomework1BO.BranchId);

                    // sendSMSandNotification turns an exception during sending into null. In that
                    // case nothing is saved, and the caller gets code "0" with a fixed message.
                    if (dtResponse == null)
                    {
                        homeworkResponse.responseCode = "0";
                        homeworkResponse.responseMessage = "Exception while sending SMS or Notification";
                    }
                    else
                    {
                        DataTable dtHomeworkHistoryToSave = new DataTable();
                        // dtResponse must contain at least one table, and that table must have the
                        // StudentId, SMSResponse, SentSMS, SentNotification, NotificationResponse,
                        // SectionId and MobileNo1 columns read by the history projection.
                        dtHomeworkHistoryToSave = returnHomeworkHistoryRecord(dtResponse.Tables[0]);

                        Hashtable htsetting = new Hashtable();

                        // Settings are read again here, after sending, so a missing setting at
                        // this point leaves the messages sent but nothing saved, and the call
                        // returns code "0".
                        htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                        CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);
                        DataSet dsHomeworkRecord = new DataSet();

                        String[] strTableNames = new String[] { "Student Master" };

                        SpParameters spParamHomework = new SpParameters(RdbmsType.SqlServer);
                        spParamHomework.Add("@ClassId", DbType.Int32, (objHomework1BO.ClassId), ParameterDirection.Input);
                        // AddSQL is used for the structured parameters because they carry whole
                        // DataTables rather than scalar values. The section table and the history
                        // table are passed to the procedure in the same call.
                        spParamHomework.AddSQL("@TpSectionWiseHomework", SqlDbType.Structured, dtSectionWiseHomework, ParameterDirection.Input);
                        spParamHomework.Add("@BranchId", DbType.Int32, (objHomework1BO.BranchId), ParameterDirection.Input);
                        spParamHomework.Add("@createdBy", DbType.Int32, (objHomework1BO.CreatedBy), ParameterDirection.Input);
                        spParamHomework.Add("@ipAddress", DbType.String, (CommonMethods.GetIPAddress()), ParameterDirection.Input);
                        spParamHomework.AddSQL("@TpHomeworkHistory", SqlDbType.Structured, dtHomeworkHistoryToSave, ParameterDirection.Input);
                        spParamHomework.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        spParamHomework.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                        objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.prSaveUpdateHomework", dsHomeworkRecord, strTableNames, spParamHomework);

                        // These outputs are copied into the response at once, so the caller still
                        // receives the save procedure's code and message even when the
                        // result-table checks below fail.
                        string statusCode = Convert.ToString(spParamHomework.GetOutputParamValue("@Rcode"));
                        string statusMessage = Convert.ToString(spParamHomework.GetOutputParamValue("@Rmessage"));
                        homeworkResponse.responseCode = statusCode;
                        homeworkResponse.responseMessage = statusMessage;

                        List<HomeworkMessageStudentList1> objectMessageResponseStudentList = new List<HomeworkMessageStudentList1>();

                        if (dsHomeworkRecord != null)
                        {
                            // The saved student rows are mapped only when exactly one result table
                            // comes back. With zero or several tables, RecordCount is set to 0 and
                            // responseObject stays unset, while the code and message from the
                            // procedure remain.
                            if (dsHomeworkRecord.Tables.Count == 1)
                            {
                                // Each row becomes one HomeworkMessageStudentList1.
                                // Convert.ToInt32 on a DBNull StudentId or RollNo throws and sends
                                // the call to the catch, while DBNull text columns become empty
                                // strings.
                                foreach (DataRow dr in dsHomeworkRecord.Tables[0].Rows)
                                {
                                    objectMessageResponseStudentList.Add(new HomeworkMessageStudentList1()
                                    {
                                        StudentId = Convert.ToInt32(dr["StudentId"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        ImagePath=Convert.ToString(dr["ImagePath"]),
                                        fatherName = Convert.ToString(dr["FatherName"]),
                                        ClassName = Convert.ToString(dr["ClassName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        RollNo = Convert.ToInt32(dr["RollNo"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                        message=Convert.ToString(dr["Message"]),
                                        SentMessageTemplate=Convert.ToString(dr["SentMessageTemplate"]),
                                        SMSResponse= Convert.ToString(dr["SMSResponse"]),
                                        SentSMS= Convert.ToString(dr["SentSMS"]),
                                        SentNotification= Convert.ToString(dr["SentNotification"]),
                                        NotificationResponse= Convert.ToString(dr["NotificationResponse"]),
                                        uploadDate = Convert.ToString(dr["uploadDate"]),
                                        Title = Convert.ToString(dr["Title"]),
                                        HomeworkImage = Convert.ToString(dr["HomeworkImage"]),
                                        audioPath = Convert.ToString(dr["audioPath"]),
                                        videoPath = Convert.ToString(dr["videoPath"])
                                    });
                                }

                                List<Homework1BO> lstmsp = new List<Homework1BO>();
                                lstmsp.Add(new Homework1BO()
                                {
                                    HomeworkMessageStudentList = objectMessageResponseStudentList
                                });

                                // RecordCount counts the rows returned by the send step, not the
                                // rows mapped from the save result above. For example, 45
                                // recipients give RecordCount 45 whatever the save procedure
                                // returned.
                                homeworkResponse.RecordCount = dtResponse.Tables[0].Rows.Count;
                                // An empty or null @Rmessage is replaced with "Homework Send
                                // Successfully". The status code is still the procedure's own
                                // @Rcode.
                                if (statusMessage == "" || statusMessage == null)
                                {
                                    homeworkResponse.responseMessage = "Homework Send Successfully";
                                }
                                else
                                {
                                    homeworkResponse.responseMessage = statusMessage;
                                }
                                
                                homeworkResponse.responseCode = statusCode;
                                homeworkResponse.responseObject = lstmsp;
                            }
                            else
                            {
                                homeworkResponse.RecordCount = 0;
                            }
                        }
                        else
                        {
                            homeworkResponse.RecordCount = 0;
                        }
                    }
                }
                else
                {
                    // Reached both when no students match the submitted sections and when the
                    // student lookup failed, since both give an empty table.
                    homeworkResponse.responseCode = "0";
                    homeworkResponse.responseMessage = "Student Record Not Exist";
                }
            }
            catch (Exception ex)
            {
                homeworkResponse.RecordCount = 0;
                homeworkResponse.responseMessage = ex.Message;
                homeworkResponse.responseCode = "0";
            }
            return homeworkResponse;
        }
        /// <summary>
        /// Hands the student rows, now carrying their messages, to
        /// CommonSMSFunction.SendSMSAndNotification along with the compose option, page name, send
        /// type and branch, and always tags the call with "Homework" and "Homework_List". Any
        /// exception is swallowed and reported as a null DataSet, which SaveUploadHomework checks
        /// before saving.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dtSMSandNotification = new DataSet();
            try{
                
                CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                dtSMSandNotification = objCommonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Homework", "Homework_List");

            }
            catch(Exception)
            {
                dtSMSandNotification = null;
            }
            return dtSMSandNotification;
        }
        /// <summary>
        /// Fetches the students who should receive homework by calling
        /// RALVINEX.SPGetStudentForSendHomework with the class, the branch and the RowNo/SectionId
        /// table, then returns the first result table. When no table comes back or anything throws,
        /// it returns an empty DataTable instead of null, so callers only need to check Rows.Count.
        /// </summary>
        private DataTable getStudenttoSendHomework(int branchId, int classId, DataTable SectionDt)
        {
            string StatusCode = "";
            string StatusMessage = "";
            Hashtable htsetting = new Hashtable();

            DataTable dtStudent = new DataTable();

            try
            {
                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);
                DataSet dtStudentRecord = new DataSet();

                String[] strTableNames = new String[] { "Student Master" };
                SpParameters spParamHomework = new SpParameters(RdbmsType.SqlServer);

                spParamHomework.Add("@ClassId", DbType.Int32, (classId), ParameterDirection.Input);
                spParamHomework.Add("@branchId", DbType.String, branchId, ParameterDirection.Input);
                // The section table goes in as a table-valued parameter, so all requested sections
                // are looked up in one call.
                spParamHomework.AddSQL("@SectionIdList", SqlDbType.Structured, SectionDt, ParameterDirection.Input);
                spParamHomework.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamHomework.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.SPGetStudentForSendHomework", dtStudentRecord, strTableNames, spParamHomework);
                StatusCode = Convert.ToString(spParamHomework.GetOutputParamValue("@Rcode"));
                StatusMessage = Convert.ToString(spParamHomework.GetOutputParamValue("@Rmessage"));
                if (dtStudentRecord != null)
                {
                    if (dtStudentRecord.Tables.Count > 0)
                    {
                        if (dtStudentRecord.Tables[0] != null)
                        {
                            // The first table is returned as is, still belonging to its DataSet.
                            // Its columns become the student table that SaveUploadHomework edits
                            // and sends.
                            dtStudent = dtStudentRecord.Tables[0];
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, from the settings lookup to the procedure call, yields an empty
                // table instead of propagating.
                dtStudent = new DataTable();
            }

            return dtStudent;
        }

        private DataTable returnHomeworkHistoryRecord(DataTable dt)
        {
            DataTable dtHomeworkHistory = new DataTable();
            dtHomeworkHistory.Columns.Add("StudentId");
            dtHomeworkHistory.Columns.Add("SMSResponse");
            dtHomeworkHistory.Columns.Add("SentSMS");
            dtHomeworkHistory.Columns.Add("SentNotification");
            dtHomeworkHistory.Columns.Add("NotificationResponse");
            dtHomeworkHistory.Columns.Add("SectionId");
            dtHomeworkHistory.Columns.Add("MobileNo");
            foreach (DataRow dr in dt.Rows)
            {
                dtHomeworkHistory.Rows.Add(new object[] {
                    dr["StudentId"].ToString(),dr["SMSResponse"].ToString(),dr["SentSMS"].ToString(),dr["SentNotification"].ToString(),dr["NotificationResponse"].ToString(),dr["SectionId"].ToString(),dr["MobileNo1"].ToString()
                });
            }
            return dtHomeworkHistory;
        }
        #endregion

        #region Show Homework
        public ResponseHomework1BO ShowHomeworkHistory(Homework1BO objHomework1BO)
        {


            ResponseHomework1BO homeworkResponse = new ResponseHomework1BO();
            DataSet ds = new DataSet();
            try
            {
                Hashtable htsetting = new Hashtable();
                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);

                String[] strTableNames = new String[] { "Student Master"};

                SpParameters spParamHomework = new SpParameters(RdbmsType.SqlServer);

                if (objHomework1BO.ActionResult.ToLower() == "pageload")
                {
                    spParamHomework.Add("@Action", DbType.String, ("PageLoad"), ParameterDirection.Input);
                    // System.DBNull.Value is passed so the procedure sees SQL NULL for each filter
                    // this view does not use, rather than a zero id or an empty string.
                    spParamHomework.Add("@classId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    spParamHomework.Add("@BranchId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    spParamHomework.Add("@SectionId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    spParamHomework.Add("@fromDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                    spParamHomework.Add("@toDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                else if (objHomework1BO.ActionResult.ToLower() == "datewithallclass")
                {
                    spParamHomework.Add("@Action", DbType.String, ("DateWithAllClass"), ParameterDirection.Input);
                    spParamHomework.Add("@classId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    spParamHomework.Add("@BranchId", DbType.Int32, objHomework1BO.BranchId, ParameterDirection.Input);
                    spParamHomework.Add("@SectionId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);

                    // Dates arrive as day-month-year text joined by dashes, are parsed with the
                    // invariant culture, and are re-sent as year-month-day text. A value in any
                    // other shape, or a null, throws, and the call returns code "0" with the
                    // exception message.
                    DateTime fromDate = DateTime.ParseExact(objHomework1BO.fromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objHomework1BO.toDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParamHomework.Add("@fromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParamHomework.Add("@toDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objHomework1BO.ActionResult.ToLower() == "datewithclass")
                {
                    spParamHomework.Add("@Action", DbType.String, ("DateWithClass"), ParameterDirection.Input);
                    spParamHomework.Add("@classId", DbType.Int32, objHomework1BO.ClassId, ParameterDirection.Input);
                    spParamHomework.Add("@BranchId", DbType.Int32, objHomework1BO.BranchId, ParameterDirection.Input);
                    spParamHomework.Add("@SectionId", DbType.Int32, System.DBNull.Value, ParameterDirection.Input);

                    DateTime fromDate = DateTime.ParseExact(objHomework1BO.fromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objHomework1BO.toDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParamHomework.Add("@fromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParamHomework.Add("@toDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objHomework1BO.ActionResult.ToLower() == "datewithsection")
                {
                    spParamHomework.Add("@Action", DbType.String, ("DateWithSection"), ParameterDirection.Input);
                    spParamHomework.Add("@classId", DbType.Int32, objHomework1BO.ClassId, ParameterDirection.Input);
                    spParamHomework.Add("@BranchId", DbType.Int32, objHomework1BO.BranchId, ParameterDirection.Input);
                    spParamHomework.Add("@SectionId", DbType.Int32, objHomework1BO.SectionId, ParameterDirection.Input);

                    DateTime fromDate = DateTime.ParseExact(objHomework1BO.fromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime toDate = DateTime.ParseExact(objHomework1BO.toDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParamHomework.Add("@fromDate", DbType.String, fromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    spParamHomework.Add("@toDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }

                // The output parameters are added after the branch, so every view, including an
                // unmatched ActionResult, still declares them.
                spParamHomework.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamHomework.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.GetHomework", ds, strTableNames, spParamHomework);

                string statusCode = Convert.ToString(spParamHomework.GetOutputParamValue("@Rcode"));
                string statusMessage = Convert.ToString(spParamHomework.GetOutputParamValue("@Rmessage"));
                homeworkResponse.responseCode = statusCode;
                homeworkResponse.responseMessage = statusMessage;

                List<HomeworkMessageStudentList1> objectMessageResponseStudentList = new List<HomeworkMessageStudentList1>();

                if (ds != null)
                {
                    // Rows are mapped only when exactly one result table is returned. Otherwise
                    // the response keeps the procedure's code and message with no RecordCount or
                    // responseObject set here.
                    if (ds.Tables.Count == 1)
                    {
                        // Uses the same column-to-field mapping as SaveUploadHomework, so a column
                        // renamed in the procedure result must be changed in both places.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objectMessageResponseStudentList.Add(new HomeworkMessageStudentList1()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                fatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                message = Convert.ToString(dr["Message"]),
                                SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                                SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                SentSMS = Convert.ToString(dr["SentSMS"]),
                                SentNotification = Convert.ToString(dr["SentNotification"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                                uploadDate=Convert.ToString(dr["uploadDate"]),
                                Title = Convert.ToString(dr["Title"]),
                                HomeworkImage = Convert.ToString(dr["HomeworkImage"]),
                                audioPath = Convert.ToString(dr["audioPath"]),
                                videoPath = Convert.ToString(dr["videoPath"])
                            });
                        }
                        List<Homework1BO> lstmsp = new List<Homework1BO>();
                        lstmsp.Add(new Homework1BO()
                        {
                            HomeworkMessageStudentList = objectMessageResponseStudentList
                        });

                        homeworkResponse.RecordCount = ds.Tables[0].Rows.Count;
                        homeworkResponse.responseMessage = statusMessage;
                        homeworkResponse.responseCode = statusCode;
                        homeworkResponse.responseObject = lstmsp;
                    }
                }
                else
                {
                    homeworkResponse.responseCode = "0";
                    homeworkResponse.responseMessage = "Record Not Exist";
                    homeworkResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                homeworkResponse.RecordCount = 0;
                homeworkResponse.responseMessage = ex.Message;
                homeworkResponse.responseCode = "0";
            }
            return homeworkResponse;
        }
        #endregion


        

        public List<StudentSubjectListForHomeworkIncomplete> objectStudentSubjectList { get; set; }

        #region Homework Report
        /// <summary>
        /// Reports homework completion counts per student for a branch through
        /// examptc.HomeworkIncompleteCounter. It passes Action, StudentId and the from and to dates
        /// exactly as the request holds them, with no date reformatting. Two tables are read back:
        /// the counts, and a second table whose first row holds DashboardAccess.
        /// </summary>
        public ResponseHomework2BO HomeworkIncompleteCounter(Homework2BO objHomework1BO)
        {


            ResponseHomework2BO responseIncompleteCounter = new ResponseHomework2BO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable htsetting = new Hashtable();

                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);

                // Action is kept in a local because, after the call, it decides which columns are
                // read from each row. A null Action throws at ToLower below and is reported as
                // code "0".
                string pageAction = objHomework1BO.Action;

                String[] strTableNames = new String[] { "Student Master", "DashboardAccess" };
                SpParameters spParamMonthly = new SpParameters(RdbmsType.SqlServer);

                spParamMonthly.Add("@BranchId", DbType.Int32, objHomework1BO.BranchId, ParameterDirection.Input);
                spParamMonthly.Add("@Action", DbType.String, objHomework1BO.Action, ParameterDirection.Input);
                spParamMonthly.Add("@StudentId", DbType.Int32, objHomework1BO.StudentId, ParameterDirection.Input);
                spParamMonthly.Add("@FromDate", DbType.String, objHomework1BO.FromDate, ParameterDirection.Input);
                spParamMonthly.Add("@ToDate", DbType.String, objHomework1BO.ToDate, ParameterDirection.Input);
                spParamMonthly.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamMonthly.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.HomeworkIncompleteCounter", ds, strTableNames, spParamMonthly);

                string statusCode = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rcode"));
                string statusMessage = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rmessage"));

                responseIncompleteCounter.responseCode = statusCode;
                responseIncompleteCounter.responseMessage = statusMessage;

                List<StudentSubjectListForHomeworkIncomplete> objectStudentSubjectList = new List<StudentSubjectListForHomeworkIncomplete>();

                if (ds != null)
                {
                    // This check accepts any number of tables above zero, yet the DashboardAccess
                    // read below still needs a second table with at least one row. Without it, the
                    // index throws and the call returns code "0".
                    if (ds.Tables.Count > 0)
                    {
                        // "all" reads one count row per student, while "subjectwise" reads the
                        // same counts and adds SubjectName and SubjectId. Any other Action leaves
                        // the list empty but still reads DashboardAccess.
                        if (pageAction.ToLower() == "all")
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objectStudentSubjectList.Add(new StudentSubjectListForHomeworkIncomplete()
                                {
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    ClassId = Convert.ToInt32(dr["ClassId"]),
                                    SectionId = Convert.ToInt32(dr["SectionId"]),
                                    WorkingDaysOfSchool = Convert.ToInt32(dr["WorkingDaysOfSchool"]),
                                    HomeworkReceivedDays = Convert.ToInt32(dr["HomeworkReceivedDays"]),
                                    TotalCheckDays = Convert.ToInt32(dr["TotalCheckDays"]),
                                    CompletedDays = Convert.ToInt32(dr["CompletedDays"]),
                                    NotCompletedDays = Convert.ToInt32(dr["NotCompletedDays"])
                                });
                            }
                        }
                        if (pageAction.ToLower() == "subjectwise")
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objectStudentSubjectList.Add(new StudentSubjectListForHomeworkIncomplete()
                                {
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    ClassId = Convert.ToInt32(dr["ClassId"]),
                                    SectionId = Convert.ToInt32(dr["SectionId"]),
                                    SubjectName=Convert.ToString(dr["SubjectName"]),
                                    SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                    WorkingDaysOfSchool = Convert.ToInt32(dr["WorkingDaysOfSchool"]),
                                    HomeworkReceivedDays = Convert.ToInt32(dr["HomeworkReceivedDays"]),
                                    TotalCheckDays = Convert.ToInt32(dr["TotalCheckDays"]),
                                    CompletedDays = Convert.ToInt32(dr["CompletedDays"]),
                                    NotCompletedDays = Convert.ToInt32(dr["NotCompletedDays"])
                                });
                            }
                        }

                        // The list and the DashboardAccess value travel together in one
                        // Homework2BO. DashboardAccess is taken from the first row of the second
                        // table and converted to text.
                        List<Homework2BO> lstmsp = new List<Homework2BO>();
                        lstmsp.Add(new Homework2BO()
                        {
                            StudentSubjectListHomework = objectStudentSubjectList,
                            DashboardAccess=Convert.ToString(ds.Tables[1].Rows[0]["DashboardAccess"])
                        });

                        // RecordCount counts rows of the first table. For "subjectwise", if each
                        // of 10 students has 6 subject rows, RecordCount is 60.
                        responseIncompleteCounter.RecordCount = ds.Tables[0].Rows.Count;
                        responseIncompleteCounter.responseMessage = statusMessage;
                        responseIncompleteCounter.responseCode = statusCode;
                        responseIncompleteCounter.responseObject = lstmsp;
                    }
                }
                else
                {
                    responseIncompleteCounter.responseCode = "0";
                    responseIncompleteCounter.responseMessage = "Record Not Exist";
                    responseIncompleteCounter.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                responseIncompleteCounter.RecordCount = 0;
                responseIncompleteCounter.responseMessage = ex.Message;
                responseIncompleteCounter.responseCode = "0";
            }
            return responseIncompleteCounter;
        }
        /// <summary>
        /// Lists the class, section and subject rows tied to one staff member in a branch through
        /// examptc.SubjectNameByStaffId. Each row becomes one
        /// StudentSubjectListForHomeworkIncomplete with only the class, section, subject and staff
        /// fields filled; the student fields stay unset. Rows are mapped only when exactly one
        /// table comes back.
        /// </summary>
        public ResponseHomework2BO SubjectNameByStaffId(Homework2BO objHomework1BO)
        {


            ResponseHomework2BO responseIncompleteCounter = new ResponseHomework2BO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable htsetting = new Hashtable();

                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);

                String[] strTableNames = new String[] { "Student Master" };
                SpParameters spParamMonthly = new SpParameters(RdbmsType.SqlServer);

                spParamMonthly.Add("@BranchId", DbType.Int32, objHomework1BO.BranchId, ParameterDirection.Input);
                spParamMonthly.Add("@StaffId", DbType.Int32, objHomework1BO.StaffId, ParameterDirection.Input);
                spParamMonthly.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamMonthly.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[SubjectNameByStaffId]", ds, strTableNames, spParamMonthly);

                string statusCode = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rcode"));
                string statusMessage = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rmessage"));

                responseIncompleteCounter.responseCode = statusCode;
                responseIncompleteCounter.responseMessage = statusMessage;

                List<StudentSubjectListForHomeworkIncomplete> objectStudentSubjectList = new List<StudentSubjectListForHomeworkIncomplete>();

                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objectStudentSubjectList.Add(new StudentSubjectListForHomeworkIncomplete()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SubjectName=Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                StaffName=Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"])
                            });
                        }

                        List<Homework2BO> lstmsp = new List<Homework2BO>();
                        lstmsp.Add(new Homework2BO()
                        {
                            StudentSubjectListHomework = objectStudentSubjectList
                        });

                        responseIncompleteCounter.RecordCount = ds.Tables[0].Rows.Count;
                        responseIncompleteCounter.responseMessage = statusMessage;
                        responseIncompleteCounter.responseCode = statusCode;
                        responseIncompleteCounter.responseObject = lstmsp;
                    }
                }
                else
                {
                    responseIncompleteCounter.responseCode = "0";
                    responseIncompleteCounter.responseMessage = "Record Not Exist";
                    responseIncompleteCounter.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                responseIncompleteCounter.RecordCount = 0;
                responseIncompleteCounter.responseMessage = ex.Message;
                responseIncompleteCounter.responseCode = "0";
            }
            return responseIncompleteCounter;
        }

        public List<HomeworkStatusList> HomeworkStatusList { get; set; }
        public List<HomeworkStatusList> objectHomeworkStatusList { get; set; }
        
        /// <summary>
        /// Lists the students for one subject and one staff member in a branch, from
        /// examptc.StudentSubjectListForHomeworkIncompleteSubjectWise. Each row carries student
        /// identity, parents' names, class, section, subject and staff, plus IsCompulsory,
        /// IsAdditional and IsOptional as integers. A DBNull in any integer column throws and ends
        /// the call with code "0".
        /// </summary>
        public ResponseHomework2BO StudentSubjectListForHomeworkIncompleteSubjectWise(Homework2BO objHomework1BO)
        {


            ResponseHomework2BO responseIncompleteCounter = new ResponseHomework2BO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable htsetting = new Hashtable();

                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);

                String[] strTableNames = new String[] { "Student Master" };
                SpParameters spParamMonthly = new SpParameters(RdbmsType.SqlServer);

                spParamMonthly.Add("@BranchId", DbType.Int32, objHomework1BO.BranchId, ParameterDirection.Input);
                spParamMonthly.Add("@SubjectId", DbType.Int32, objHomework1BO.SubjectId, ParameterDirection.Input);
                spParamMonthly.Add("@StaffId", DbType.Int32, objHomework1BO.StaffId, ParameterDirection.Input);
                spParamMonthly.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamMonthly.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[StudentSubjectListForHomeworkIncompleteSubjectWise]", ds, strTableNames, spParamMonthly);

                string statusCode = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rcode"));
                string statusMessage = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rmessage"));

                responseIncompleteCounter.responseCode = statusCode;
                responseIncompleteCounter.responseMessage = statusMessage;

                List<StudentSubjectListForHomeworkIncomplete> objectStudentSubjectList = new List<StudentSubjectListForHomeworkIncomplete>();

                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objectStudentSubjectList.Add(new StudentSubjectListForHomeworkIncomplete()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                RollNo=Convert.ToInt32(dr["RollNo"]),
                                AdmissionNumber=Convert.ToString(dr["AdmissionNumber"]),
                                Fathername=Convert.ToString(dr["Fathername"]),
                                Mothername=Convert.ToString(dr["Mothername"]),

                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                IsCompulsory=Convert.ToInt32(dr["IsCompulsory"]),
                                IsAdditional=Convert.ToInt32(dr["IsAdditional"]),
                                IsOptional=Convert.ToInt32(dr["IsOptional"]),
                            });
                        }

                        List<Homework2BO> lstmsp = new List<Homework2BO>();
                        lstmsp.Add(new Homework2BO()
                        {
                            StudentSubjectListHomework = objectStudentSubjectList
                        });

                        responseIncompleteCounter.RecordCount = ds.Tables[0].Rows.Count;
                        responseIncompleteCounter.responseMessage = statusMessage;
                        responseIncompleteCounter.responseCode = statusCode;
                        responseIncompleteCounter.responseObject = lstmsp;
                    }
                }
                else
                {
                    responseIncompleteCounter.responseCode = "0";
                    responseIncompleteCounter.responseMessage = "Record Not Exist";
                    responseIncompleteCounter.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                responseIncompleteCounter.RecordCount = 0;
                responseIncompleteCounter.responseMessage = ex.Message;
                responseIncompleteCounter.responseCode = "0";
            }
            return responseIncompleteCounter;
        }

        /// <summary>
        /// Uses the same row mapping as StudentSubjectListForHomeworkIncompleteSubjectWise, but the
        /// procedure is filtered by class, section, branch and staff instead of by subject.
        /// </summary>
        public ResponseHomework2BO StudentSubjectListForHomeworkIncomplete(Homework2BO objHomework1BO)
        {


            ResponseHomework2BO responseIncompleteCounter = new ResponseHomework2BO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable htsetting = new Hashtable();

                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);

                String[] strTableNames = new String[] { "Student Master" };
                SpParameters spParamMonthly = new SpParameters(RdbmsType.SqlServer);

                spParamMonthly.Add("@BranchId", DbType.Int32, objHomework1BO.BranchId, ParameterDirection.Input);
                spParamMonthly.Add("@ClassId", DbType.Int32, objHomework1BO.ClassId, ParameterDirection.Input);
                spParamMonthly.Add("@SectionId", DbType.Int32, objHomework1BO.SectionId, ParameterDirection.Input);
                spParamMonthly.Add("@StaffId", DbType.Int32, objHomework1BO.StaffId, ParameterDirection.Input);
                spParamMonthly.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamMonthly.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[StudentSubjectListForHomeworkIncomplete]", ds, strTableNames, spParamMonthly);

                string statusCode = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rcode"));
                string statusMessage = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rmessage"));

                responseIncompleteCounter.responseCode = statusCode;
                responseIncompleteCounter.responseMessage = statusMessage;

                List<StudentSubjectListForHomeworkIncomplete> objectStudentSubjectList = new List<StudentSubjectListForHomeworkIncomplete>();

                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objectStudentSubjectList.Add(new StudentSubjectListForHomeworkIncomplete()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                RollNo = Convert.ToInt32(dr["RollNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                Fathername = Convert.ToString(dr["Fathername"]),
                                Mothername = Convert.ToString(dr["Mothername"]),

                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                IsCompulsory = Convert.ToInt32(dr["IsCompulsory"]),
                                IsAdditional = Convert.ToInt32(dr["IsAdditional"]),
                                IsOptional = Convert.ToInt32(dr["IsOptional"]),
                            });
                        }

                        List<Homework2BO> lstmsp = new List<Homework2BO>();
                        lstmsp.Add(new Homework2BO()
                        {
                            StudentSubjectListHomework = objectStudentSubjectList
                        });

                        responseIncompleteCounter.RecordCount = ds.Tables[0].Rows.Count;
                        responseIncompleteCounter.responseMessage = statusMessage;
                        responseIncompleteCounter.responseCode = statusCode;
                        responseIncompleteCounter.responseObject = lstmsp;
                    }
                }
                else
                {
                    responseIncompleteCounter.responseCode = "0";
                    responseIncompleteCounter.responseMessage = "Record Not Exist";
                    responseIncompleteCounter.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                responseIncompleteCounter.RecordCount = 0;
                responseIncompleteCounter.responseMessage = ex.Message;
                responseIncompleteCounter.responseCode = "0";
            }
            return responseIncompleteCounter;
        }


        public ResponseHomework1BO HomeworkIncomplete(Homework1BO objHomework1BO)
        {
            ResponseHomework1BO responseIncomplete = new ResponseHomework1BO();

            try
            {
                DataSet ds = new DataSet();
                Hashtable htsetting = new Hashtable();

                htsetting = HttpContext.Current.Application["Setting"] as Hashtable;

                CommandExecutor objCommandExecutor = new CommandExecutor((htsetting["ConnectionString"].ToString()), true);

                String[] strTableNames = new String[] { "Student Master" };
                SpParameters spParamMonthly = new SpParameters(RdbmsType.SqlServer);

                // The column order BranchId, SubjectId, StudentId, HomeworkStatus, Date, StaffId
                // is the order the table-valued parameter receives, since SQL Server matches
                // DataTable columns to it by position.
                DataTable tblHomework = new DataTable();
                tblHomework.Columns.Add("BranchId");
                tblHomework.Columns.Add("SubjectId");
                tblHomework.Columns.Add("StudentId");
                tblHomework.Columns.Add("HomeworkStatus");
                tblHomework.Columns.Add("Date");
                tblHomework.Columns.Add("StaffId");

                // Each HomeworkStatusList entry becomes one row, with Date passed exactly as the
                // request holds it and no parsing or reformatting. Two entries for the same
                // student become two rows.
                foreach (HomeworkStatusList objhomworklist in objHomework1BO.HomeworkStatusList)
                {
                        tblHomework.Rows.Add(new object[] {
                            objhomworklist.BranchId, objhomworklist.SubjectId, objhomworklist.StudentId, objhomworklist.HomeworkStatus, objhomworklist.Date,objhomworklist.StaffId
                        });
                }

                if (objHomework1BO.ActionResult.ToLower() == "new")
                {
                    // Passes ActionResult with its original casing, so "New" reaches the procedure
                    // as "New", while the update branch below always sends the lowercase literal.
                    spParamMonthly.Add("@Action", DbType.String, objHomework1BO.ActionResult, ParameterDirection.Input);
                    spParamMonthly.AddSQL("@Homework", SqlDbType.Structured, tblHomework, ParameterDirection.Input);
                }
                else if (objHomework1BO.ActionResult == "Get")
                {
                    spParamMonthly.Add("@Action", DbType.String, objHomework1BO.ActionResult, ParameterDirection.Input);
                    spParamMonthly.AddSQL("@Homework", SqlDbType.Structured, tblHomework, ParameterDirection.Input);
                }
                else if (objHomework1BO.ActionResult.ToLower() == "update")
                {
                    spParamMonthly.Add("@Action", DbType.String, "update", ParameterDirection.Input);
                    spParamMonthly.AddSQL("@Homework", SqlDbType.Structured, tblHomework, ParameterDirection.Input);
                }

                spParamMonthly.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParamMonthly.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "examptc.HomeworkIncomplete", ds, strTableNames, spParamMonthly);

                string statusCode = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rcode"));
                string statusMessage = Convert.ToString(spParamMonthly.GetOutputParamValue("@Rmessage"));

                responseIncomplete.responseCode = statusCode;
                responseIncomplete.responseMessage = statusMessage;

                List<HomeworkStatusList> objectHomeworkStatusList = new List<HomeworkStatusList>();

                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // Get rows also carry ClassId and SectionId. For new and update, the
                        // result rows are read without them, so those two columns need not be
                        // present in that result.
                        if (objHomework1BO.ActionResult == "Get")
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objectHomeworkStatusList.Add(new HomeworkStatusList()
                                {
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                    HomeworkStatus = Convert.ToInt32(dr["HomeworkStatus"]),
                                    Date = Convert.ToString(dr["Date"]),
                                    CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                    CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                    UpdatedBy = Convert.ToString(dr["UpdatedBy"]),
                                    UpdatedOn = Convert.ToString(dr["UpdatedOn"]),
                                    ClassId = Convert.ToInt32(dr["ClassId"]),
                                    SectionId = Convert.ToInt32(dr["SectionId"])
                                });
                            }
                        }
                        else
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objectHomeworkStatusList.Add(new HomeworkStatusList()
                                {
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    SubjectId = Convert.ToInt32(dr["SubjectId"]),
                                    HomeworkStatus = Convert.ToInt32(dr["HomeworkStatus"]),
                                    Date = Convert.ToString(dr["Date"]),
                                    CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                    CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                    UpdatedBy = Convert.ToString(dr["UpdatedBy"]),
                                    UpdatedOn = Convert.ToString(dr["UpdatedOn"])
                                });
                            }
                        }
                    }

                    // The wrapper is built whenever ds is not null, even when the table-count
                    // check failed. With more than one result table, the caller gets an empty
                    // HomeworkStatusList while RecordCount still counts the first table's rows.
                    List<Homework1BO> lstmsp = new List<Homework1BO>();
                    lstmsp.Add(new Homework1BO()
                    {
                        HomeworkStatusList = objectHomeworkStatusList
                    });

                    responseIncomplete.RecordCount = ds.Tables[0].Rows.Count;
                    responseIncomplete.responseMessage = statusMessage;
                    responseIncomplete.responseCode = statusCode;
                    responseIncomplete.responseObject = lstmsp;
                }
                else
                {
                    responseIncomplete.responseCode = "0";
                    responseIncomplete.responseMessage = "Record Not Exist";
                    responseIncomplete.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                responseIncomplete.RecordCount = 0;
                responseIncomplete.responseMessage = ex.Message;
                responseIncomplete.responseCode = "0";
            }
            return responseIncomplete;
        }
        #endregion
    }
}
