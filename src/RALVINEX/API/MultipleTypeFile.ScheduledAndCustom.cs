/*
 * Saves a multi-type file record and sends its parent notifications, either at once or later from
 * a pending schedule. SaveScheduleWiseMultipleTypeFile turns comma-separated class, student and
 * file lists into table-valued parameters and calls the add procedure; on an immediate send it
 * builds one message row per student returned, passes them to sendSMSandNotification, and stores
 * the send results through UpdateResponseOfScheduledMessage. CheckAndSendScheduledMessage reads
 * pending rows, splits them into groups by branch and category, sends each group, merges the
 * results and stores them with the same update procedure. SaveCustomNotificationMultipleTypeFile
 * calls SaveMultipleTypeFile once per student with fixed result-category settings. Each method
 * reads its connection string from the application-level "Setting" hashtable and turns any
 * exception into the response message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using dal;
using BusinessLayer.CommonClass;
using Newtonsoft.Json;

  
namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        //SaveScheduleWiseMultipleTypeFile
        public BO.ResponseMultiTypeFileBO SaveScheduleWiseMultipleTypeFile(BO.MultiTypeFileBO objMultiTypeFileBO)
        {
            // Every path, the catch included, writes into this one response object, which is
            // returned at the end.
            BO.ResponseMultiTypeFileBO responsefileMultiTypeBO = new BO.ResponseMultiTypeFileBO();
            try
            {
                // ds is reused: it first holds the add procedure's result, then the send result,
                // then the update procedure's result, so each later step reads only the newest
                // content.
                DataSet ds;
                // dt gets columns and rows only on the immediate-send path, where it becomes the
                // per-student message table handed to the sender.
                DataTable dt = new DataTable();
                string Action = objMultiTypeFileBO.ActionResult.ToLower();
                // A one-column table sent as the structured @ClassIdList parameter; its values
                // stay strings because the column has no type set.
                DataTable ClassList = new DataTable();
                ClassList.Columns.Add("ClassId");

                // Rows of this table go out as @FileList, one per path in filePathList.
                DataTable fileDt = new DataTable();
                fileDt.Columns.Add("itemNo");
                fileDt.Columns.Add("FilePath");
                fileDt.Columns.Add("FileType");
                fileDt.Columns.Add("FileThumbPath");

                DataTable StudentIdList = new DataTable();
                StudentIdList.Columns.Add("StudentId");

                // Each comma-separated piece becomes one row, so "4,7,9" gives three rows; an
                // empty string skips the split and sends an empty table.
                if (objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] ClassListID = objMultiTypeFileBO.ClassListId.Split(',');
                    for (int j = 0; j < ClassListID.Length; j++)
                    {
                        ClassList.Rows.Add(ClassListID[j]);
                    }
                }
                // Same splitting as the class list: "12,15" gives rows "12" and "15" in
                // @StudentIdList.
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] StudentId = objMultiTypeFileBO.StudentIdList.Split(',');
                    for (int j = 0; j < StudentId.Length; j++)
                    {
                        StudentIdList.Rows.Add(StudentId[j]);
                    }
                }

                // cnt numbers the files from 1 in list order, so "a.pdf,b.jpg" gives itemNo 1 for
                // a.pdf and 2 for b.jpg.
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    string[] filePathArr = objMultiTypeFileBO.filePathList.Split(',');
                    int cnt = 1;
                    for (int j = 0; j < filePathArr.Length; j++)
                    {
                        string path = filePathArr[j];
                        fileDt.Rows.Add(cnt, path, path);
                        cnt += 1;
                    }
                }
                // The application "Setting" hashtable supplies the connection string; a fresh
                // executor is built for each procedure call in this file.
                Hashtable hsAppSettings = new Hashtable();
                hsAppSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CmdEx = new CommandExecutor((string)hsAppSettings["ConnectionString"], true);
                string[] TableNames = { "Student Master" };
                SpParameters pr = new SpParameters(RdbmsType.SqlServer); // use RdbmsType.SqlServer instead for MySql
                pr.AddSQL("@ClassIdList", SqlDbType.Structured, ClassList, ParameterDirection.Input);
                pr.AddSQL("@StudentIdList", SqlDbType.Structured, StudentIdList, ParameterDirection.Input);
                pr.AddSQL("@FileList", SqlDbType.Structured, fileDt, ParameterDirection.Input);
                pr.Add("@Action", DbType.String, objMultiTypeFileBO.ActionResult.ToLower(), ParameterDirection.Input);
                pr.Add("@FileTitle", DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                pr.Add("@FileType", DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                pr.Add("@FileDescription", DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);
                pr.Add("@MagazinePath", DbType.String, objMultiTypeFileBO.MagazinePath, ParameterDirection.Input);
                pr.Add("@FeeGroupId", DbType.Int32, objMultiTypeFileBO.FeeGroupId, ParameterDirection.Input);
                pr.Add("@UploadDate", DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                pr.Add("@FileCategoryCode", DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                pr.Add("@CreatedBy", DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                // The caller's IP address from CommonMethods is stored with the record.
                pr.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Null and empty SentTo are both sent as DBNull, so the procedure sees no value
                // instead of an empty string.
                if (string.IsNullOrEmpty(objMultiTypeFileBO.SentTo)) { pr.Add("@SentTo", DbType.String, DBNull.Value, ParameterDirection.Input); }
                else { pr.Add("@SentTo", DbType.String, objMultiTypeFileBO.SentTo, ParameterDirection.Input); }
                // RoundtripKind keeps the parsed value's kind, so a string ending in "Z" is
                // formatted in UTC clock time and one without an offset as written; the format
                // drops seconds and sends minutes only.
                if (objMultiTypeFileBO.ScheduleTime != string.Empty)
                {
                    DateTime scheduleTime = DateTime.Parse(objMultiTypeFileBO.ScheduleTime, null, System.Globalization.DateTimeStyles.RoundtripKind);
                    pr.Add("@ScheduleTime", DbType.String, scheduleTime.ToString("yyyy-MM-dd HH:mm"), ParameterDirection.Input);
                }
                else { pr.Add("@ScheduleTime", DbType.String, DBNull.Value, ParameterDirection.Input); }
                // This flag picks the path after the call: false sends messages here and now, true
                // returns just the procedure's code and message.
                pr.Add("@IsScheduleWise", DbType.Boolean, objMultiTypeFileBO.IsScheduleWise, ParameterDirection.Input);
                // Both output values are read back only after ExecuteDataSet returns.
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The lower-cased action sets the target scope: "all school" sends no branch,
                // class or section; "branch" and "classlist" send the branch only; "class" adds
                // the class; "section" adds the section.
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    pr.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    pr.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    pr.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    pr.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    pr.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    pr.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    pr.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    pr.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    pr.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    pr.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    pr.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    pr.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }
                else 
                {
                    // Any other action, such as "student", sends branch, class and section, and is
                    // the only case that also adds @SubjectId.
                    pr.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    pr.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    pr.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                    pr.Add("@SubjectId", DbType.Int32, objMultiTypeFileBO.SubjectId, ParameterDirection.Input);
                }

                ds = new DataSet();
                // The add procedure stores the file details for the chosen scope; its first result
                // table holds the student rows used below for messages.
                CmdEx.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "RALVINEX.AddmultipleFileDetailsScheduleWise", ds, TableNames, pr);
                
                // These start as the procedure's own code and message and are replaced by the
                // update procedure's values if that call runs.
                string ResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));
                // The scheduled path sends nothing here; only the immediate path goes on to build
                // and send messages.
                if (objMultiTypeFileBO.IsScheduleWise == false)
                {
                    // With no student rows back, the else branch reports a failure naming the file
                    // category.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        #region Send SMS Or Notification

                        // The twelve columns are filled by position in each Rows.Add call below,
                        // so the value order there must follow this column order.
                        dt.Columns.Add("studentFileHistoryId");
                        dt.Columns.Add("StudentId");
                        dt.Columns.Add("MobileNo1");
                        dt.Columns.Add("SentMessageTemplate");
                        dt.Columns.Add("Title");
                        dt.Columns.Add("UsedApp");
                        dt.Columns.Add("UsedSMS");
                        dt.Columns.Add("PTCSMS");
                        dt.Columns.Add("SentSMS");
                        dt.Columns.Add("SMSResponse");
                        dt.Columns.Add("SentNotification");
                        dt.Columns.Add("NotificationResponse");

                        string referenceTableName = "", referenceTablePrimaryKeyName = "";
                         
                        // Each student row from the add procedure becomes one message row, with
                        // the four send-result columns left empty for the sender to fill.
                        foreach (DataRow drdr in ds.Tables[0].Rows)
                        {
                            // Codes 101, 104, 107 and 108 get a built sentence; for example
                            // StudentName "A", ClassName "5" and SectionName "B" under 101 gives
                            // "Dear Parents/Guardian, Your ward's A, Class 5-B, Homework has been
                            // published. Please check.".
                            switch (objMultiTypeFileBO.CategoryCode)
                            {
                                case "101"://Homework
                                    dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Homework has been published. Please check.", objMultiTypeFileBO.FileCategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                    break;
                                case "104"://Assignments
                                    dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Assignment has been updated. Please check.", objMultiTypeFileBO.FileCategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                    break;
                                case "107"://Syllabus
                                    dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Syllabus has been updated. Please check.", objMultiTypeFileBO.FileCategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                    break;
                                case "108"://Datasheet
                                    dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Datasheet has been updated. Please check.", objMultiTypeFileBO.FileCategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                    break;
                                default:
                                    // Every other category sends the file title as the message
                                    // text.
                                    dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], objMultiTypeFileBO.FileTitle, objMultiTypeFileBO.FileCategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                    break;
                            }
                        }
                        
                        // The category code picks the reference table name and key name passed to
                        // the sender; 106, 112, 113 and unknown codes pass empty strings for both.
                        switch (objMultiTypeFileBO.CategoryCode)
                        {
                            case "101"://Homework
                                referenceTableName = "Homework";
                                referenceTablePrimaryKeyName = "Homework_List";
                                break;
                            case "102"://Circular/Notice
                                referenceTableName = "Circular/Notice";
                                referenceTablePrimaryKeyName = "Circular_List";
                                break;
                            case "103"://Indiscipline
                                referenceTableName = "Indiscipline";
                                referenceTablePrimaryKeyName = "Indicipline_List";
                                break;
                            case "104"://Assignments
                                referenceTableName = "Assignments";
                                referenceTablePrimaryKeyName = "Assignments";
                                break;
                            case "105"://Video Gallary
                                referenceTableName = "Video Gallery";
                                referenceTablePrimaryKeyName = "Videos";
                                break;
                            case "106"://Fee Head
                                referenceTableName = "";
                                referenceTablePrimaryKeyName = "";
                                break;
                            case "107"://Syllabus
                                referenceTableName = "Syllabus";
                                referenceTablePrimaryKeyName = "syllabys_List";
                                break;
                            case "108"://Datasheet
                                referenceTableName = "Datasheet";
                                referenceTablePrimaryKeyName = "DateSheet";
                                break;
                            case "109"://Result
                                referenceTableName = "Result";
                                referenceTablePrimaryKeyName = "Result";
                                break;
                            case "110"://Image Gallery
                                referenceTableName = "Image Gallery";
                                referenceTablePrimaryKeyName = "Image_Gallery";
                                break;
                            case "111"://Online Study
                                referenceTableName = "Online Study";
                                referenceTablePrimaryKeyName = "Online_Study";
                                break;
                            case "112"://Magazine
                                referenceTableName = "";
                                referenceTablePrimaryKeyName = "";
                                break;
                            case "113"://DateSheet
                                referenceTableName = "";
                                referenceTablePrimaryKeyName = "";
                                break;
                            default:
                                referenceTableName = "";
                                referenceTablePrimaryKeyName = "";
                                break;
                        }


                        // The sender receives the message table with the caller's compose option,
                        // page name, send type and branch, and its result replaces ds.
                        ds = sendSMSandNotification(dt, objMultiTypeFileBO.composeSMSOption, objMultiTypeFileBO.pageName, objMultiTypeFileBO.SentType, objMultiTypeFileBO.BranchId, referenceTableName, referenceTablePrimaryKeyName);
                        // If the sender returns null, the unsent message table is used instead, so
                        // the update still receives a row per student.
                        DataTable dtUpdate = returndbExecutableColumnOnly(ds != null ? ds.Tables[0] : dt);
                        // The update procedure runs only when the column-trimmed table has rows.
                        if (dtUpdate.Rows.Count > 0)
                        {

                            Hashtable hsAppSettings13 = new Hashtable();
                            hsAppSettings13 = (Hashtable)HttpContext.Current.Application["Setting"];
                            CommandExecutor CmdEx1 = new CommandExecutor((string)hsAppSettings13["ConnectionString"], true);
                            string[] TableNames1 = { "Student Master" };
                            SpParameters pr1 = new SpParameters(RdbmsType.SqlServer); // use RdbmsType.SqlServer instead for MySql 
                            // The trimmed send results are passed as one structured parameter, so
                            // all students are updated in a single call.
                            pr1.AddSQL("@NotificationSentHistory", SqlDbType.Structured, dtUpdate, ParameterDirection.Input);
                            pr1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                            pr1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                            ds = new DataSet();
                            CmdEx1.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "RALVINEX.UpdateResponseOfScheduledMessage", ds, TableNames1, pr1);
                            // The response reports the update procedure's code and message, not
                            // the add procedure's.
                            ResponseCode = Convert.ToString(pr1.GetOutputParamValue("@Rcode"));
                            ResponseMessage = Convert.ToString(pr1.GetOutputParamValue("@Rmessage"));
                            responsefileMultiTypeBO.responseCode = ResponseCode;
                            responsefileMultiTypeBO.responseMessage = ResponseMessage;

                            // The update's first result table, when it has rows, is mapped into
                            // the per-student list returned to the caller.
                            if (ds != null && ds.Tables[0].Rows.Count > 0)
                            {
                                // OutPut Record in Required Format
                                List<BO.FileStudentList> fileStudentList = new List<BO.FileStudentList>();
                                // Each row needs every column named below; the Int32 conversions
                                // require studentFileHistoryId, StudentId and RollNo to hold
                                // numbers.
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    fileStudentList.Add(new BO.FileStudentList
                                    {
                                        studentFileHistoryId = Convert.ToInt32(row["studentFileHistoryId"]),
                                        CategoryName = Convert.ToString(row["CategoryName"]),
                                        StudentId = Convert.ToInt32(row["StudentId"]),
                                        RollNo = Convert.ToInt32(row["RollNo"]),
                                        StudentName = Convert.ToString(row["StudentName"]),
                                        FatherName = Convert.ToString(row["FatherName"]),
                                        MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                        EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                        ImagePath = Convert.ToString(row["ImagePath"]),
                                        ClassName = Convert.ToString(row["ClassName"]),
                                        SectionName = Convert.ToString(row["SectionName"]),
                                        FilePath = Convert.ToString(row["FilePath"]),
                                        FileType = Convert.ToString(row["FileType"]),
                                        FileTitle = Convert.ToString(row["FileTitle"]),
                                        FileDescription = Convert.ToString(row["FileDescription"]),
                                        uploadDate = Convert.ToString(row["uploadDate"]),
                                        NotificationResponse = Convert.ToString(row["NotificationResponse"]),
                                        MagazinePath = Convert.ToString(row["MagazinePath"])
                                    });
                                }
 
                                // The student list is wrapped in a single MultiTypeFileBO so the
                                // response object is a one-item list.
                                List<BO.MultiTypeFileBO> studentRecord = new List<BO.MultiTypeFileBO>
                                {
                                    new BO.MultiTypeFileBO
                                    {
                                        studentList = fileStudentList,
                                    }
                                };
                                // RecordCount is the number of rows from the update procedure,
                                // which matches the length of studentList.
                                responsefileMultiTypeBO.RecordCount = ds.Tables[0].Rows.Count;
                                responsefileMultiTypeBO.responseObject = studentRecord;
                            }
                        }

                        #endregion
                    }
                    else
                    {
                        // Code "0" with a message built from the category name, for example
                        // "Something bad happend while submitting Homework".
                        responsefileMultiTypeBO.responseCode = "0";
                        responsefileMultiTypeBO.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                        responsefileMultiTypeBO.RecordCount = 0;
                    }
                }
                else
                {
                    // On the scheduled path the add procedure's own code and message are returned
                    // unchanged.
                    responsefileMultiTypeBO.responseMessage = ResponseMessage;
                    responsefileMultiTypeBO.responseCode = ResponseCode;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the method with code "0", the exception text and a record
                // count of 0.
                responsefileMultiTypeBO.responseCode = "0";
                responsefileMultiTypeBO.responseMessage = ex.Message;
                responsefileMultiTypeBO.RecordCount = 0;
            }
            return responsefileMultiTypeBO;

        }
        //End


        //CheckAndSendScheduledMessage
        public BO.ResponseMultiTypeFileBO CheckAndSendScheduledMessage(BO.MultiTypeFileBO objMultiTypeFileBO)
        {
            // Only the update procedure's code and message or an exception message are ever
            // written into this response.
            BO.ResponseMultiTypeFileBO responsefileMultiTypeBO = new BO.ResponseMultiTypeFileBO();
            try
            {
                // ds is filled by the pending-check procedure first and replaced later by each
                // group's send result and then by the update result.
                DataSet ds= new DataSet();
                DataTable dt= new DataTable();

                Hashtable hsAppSettings3 = new Hashtable();
                hsAppSettings3 = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor CmdEx3 = new CommandExecutor((string)hsAppSettings3["ConnectionString"], true);
                string[] TableNames3 = { "Student Master" };
                SpParameters pr3 = new SpParameters(RdbmsType.SqlServer); // use RdbmsType.SqlServer instead for MySql
                pr3.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr3.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The pending-check procedure takes no inputs besides the two outputs and returns
                // its rows as the first table.
                CmdEx3.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[RALVINEX].[CheckScheduleWisePending]", ds, TableNames3, pr3);

                string ResponseCode = Convert.ToString(pr3.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(pr3.GetOutputParamValue("@Rmessage"));
                // Messages go out only when the procedure returns code "1" together with at least
                // one row; otherwise the response comes back with nothing set here.
                if (ResponseCode == "1" && ds.Tables[0].Rows.Count > 0)
                {
                    #region Send SMS Or Notification

                    // Same twelve columns as the immediate path, filled by position below, so the
                    // Rows.Add value order must follow this list.
                    dt.Columns.Add("studentFileHistoryId");
                    dt.Columns.Add("StudentId");
                    dt.Columns.Add("MobileNo1");
                    dt.Columns.Add("SentMessageTemplate");
                    dt.Columns.Add("Title");
                    dt.Columns.Add("UsedApp");
                    dt.Columns.Add("UsedSMS");
                    dt.Columns.Add("RALVINEX");
                    dt.Columns.Add("SentSMS");
                    dt.Columns.Add("SMSResponse");
                    dt.Columns.Add("SentNotification");
                    dt.Columns.Add("NotificationResponse");

                    // These locals are overwritten on each row and then again per group, so their
                    // last values have no meaning after the loops.
                    string referenceTableName = "", referenceTablePrimaryKeyName = "", CategoryName = "", FileTitle="";
                    string fileCategoryCode = "";
                    int BranchId = 0;
                    // Maps a "branch|category" key to a table holding only that group's message
                    // rows.
                    Dictionary<string, DataTable> sendGroups = new Dictionary<string, DataTable>();

                    foreach (DataRow drdr in ds.Tables[0].Rows)
                    {
                        // index is drdr's own position, so these reads come from the same row as
                        // drdr. Each row is also copied into the group for its branch and category,
                        // and each group is sent with its own settings.
                        int index = ds.Tables[0].Rows.IndexOf(drdr);
                        fileCategoryCode = ds.Tables[0].Rows[index]["fileCategoryCode"].ToString();
                        CategoryName = ds.Tables[0].Rows[index]["CategoryName"].ToString();
                        FileTitle = ds.Tables[0].Rows[index]["Title"].ToString();
                        // BranchId is read per row and, with the category, picks the send group.
                        BranchId = Convert.ToInt32(ds.Tables[0].Rows[index]["BranchId"]);
                        // The same four categories get built sentences as on the immediate path;
                        // here the title and category name come from each pending row.
                        switch (fileCategoryCode)
                        {
                            case "101"://Homework
                                dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Homework has been published. Please check.", CategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                break;
                            case "104"://Assignments
                                dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Assignment has been updated. Please check.", CategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                break;
                            case "107"://Syllabus
                                dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Syllabus has been updated. Please check.", CategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                break;
                            case "108"://Datasheet
                                dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], "Dear Parents/Guardian, Your ward's " + drdr["StudentName"].ToString() + ", Class " + drdr["ClassName"].ToString() + "-" + drdr["SectionName"].ToString() + ", Datasheet has been updated. Please check.", CategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                break;
                            default:
                                // Other categories send the row's Title column as the message
                                // text.
                                dt.Rows.Add(drdr["studentFileHistoryId"].ToString(), drdr["StudentId"].ToString(), drdr["MobileNo1"], FileTitle, CategoryName, drdr["UsedApp"].ToString(), drdr["UsedSMS"].ToString(), drdr["RALVINEX"].ToString(), "", "", "", "");
                                break;
                        }
                        // A row with BranchId 3 and category "101" lands in group "3|101"; rows
                        // from branch 3 under "109" form a separate group.
                        string groupKey = BranchId + "|" + fileCategoryCode;
                        // Clone copies the column layout without rows, so each new group starts
                        // empty with the same twelve columns.
                        if (!sendGroups.ContainsKey(groupKey)) { sendGroups[groupKey] = dt.Clone(); }
                        // The row just added to dt is the last one, and ImportRow copies it into
                        // the group, leaving dt holding every row.
                        sendGroups[groupKey].ImportRow(dt.Rows[dt.Rows.Count - 1]);
                    }

                    // Because the loop above only runs with at least one row, at least one group
                    // exists and dtUpdate is set before its Rows.Count is read.
                    DataTable dtUpdate = null;
                    // Each group is sent separately so that it carries its own branch and
                    // reference table.
                    foreach (KeyValuePair<string, DataTable> sendGroup in sendGroups)
                    {
                    // The key is split back into its branch number and category code, reversing
                    // the "branch|category" format built above.
                    BranchId = Convert.ToInt32(sendGroup.Key.Split('|')[0]);
                    fileCategoryCode = sendGroup.Key.Split('|')[1];
                    // The reference table and key are chosen for each group from its own category.
                    switch (fileCategoryCode)
                    {
                        case "101"://Homework
                            referenceTableName = "Homework";
                            referenceTablePrimaryKeyName = "Homework_List";
                            break;
                        case "102"://Circular/Notice
                            referenceTableName = "Circular/Notice";
                            referenceTablePrimaryKeyName = "Circular_List";
                            break;
                        case "103"://Indiscipline
                            referenceTableName = "Indiscipline";
                            referenceTablePrimaryKeyName = "Indicipline_List";
                            break;
                        case "104"://Assignments
                            referenceTableName = "Assignments";
                            referenceTablePrimaryKeyName = "Assignments";
                            break;
                        case "105"://Video Gallary
                            referenceTableName = "Video Gallery";
                            referenceTablePrimaryKeyName = "Videos";
                            break;
                        case "106"://Fee Head
                            referenceTableName = "";
                            referenceTablePrimaryKeyName = "";
                            break;
                        case "107"://Syllabus
                            referenceTableName = "Syllabus";
                            referenceTablePrimaryKeyName = "syllabys_List";
                            break;
                        case "108"://Datasheet
                            referenceTableName = "Datasheet";
                            referenceTablePrimaryKeyName = "DateSheet";
                            break;
                        case "109"://Result
                            referenceTableName = "Result";
                            referenceTablePrimaryKeyName = "Result";
                            break;
                        case "110"://Image Gallery
                            referenceTableName = "Image Gallery";
                            referenceTablePrimaryKeyName = "Image_Gallery";
                            break;
                        case "111"://Online Study
                            referenceTableName = "Online Study";
                            referenceTablePrimaryKeyName = "Online_Study";
                            break;
                        case "112"://Magazine
                            referenceTableName = "";
                            referenceTablePrimaryKeyName = "";
                            break;
                        case "113"://DateSheet
                            referenceTableName = "";
                            referenceTablePrimaryKeyName = "";
                            break;
                        default:
                            referenceTableName = "";
                            referenceTablePrimaryKeyName = "";
                            break;
                    }
                    // Pending messages always go out with compose option "Primary", page
                    // "Multimedia File" and send type "APP".
                    ds = sendSMSandNotification(sendGroup.Value, "Primary", "Multimedia File", "APP", BranchId, referenceTableName, referenceTablePrimaryKeyName);
                    // Each group's send result is trimmed to the update columns before it is
                    // merged.
                    DataTable groupUpdate = returndbExecutableColumnOnly(ds.Tables[0]);
                    // The first group's table becomes the accumulator, and later groups are merged
                    // into it so one update call covers all groups.
                    if (dtUpdate == null) { dtUpdate = groupUpdate; } else { dtUpdate.Merge(groupUpdate); }
                    }
                    // A single update call stores the send results of every group together.
                    if (dtUpdate.Rows.Count > 0)
                    {

                        Hashtable hsAppSettings13 = new Hashtable();
                        hsAppSettings13 = (Hashtable)HttpContext.Current.Application["Setting"];
                        CommandExecutor CmdEx1 = new CommandExecutor((string)hsAppSettings13["ConnectionString"], true);
                        string[] TableNames1 = { "Student Master" };
                        SpParameters pr1 = new SpParameters(RdbmsType.SqlServer); // use RdbmsType.SqlServer instead for MySql 
                        pr1.AddSQL("@NotificationSentHistory", SqlDbType.Structured, dtUpdate, ParameterDirection.Input);
                        pr1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        pr1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        ds = new DataSet();
                        CmdEx1.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "RALVINEX.UpdateResponseOfScheduledMessage", ds, TableNames1, pr1);
                        ResponseCode = Convert.ToString(pr1.GetOutputParamValue("@Rcode"));
                        ResponseMessage = Convert.ToString(pr1.GetOutputParamValue("@Rmessage"));
                        
                        // The response carries the update procedure's code and message; no record
                        // list or count is set on this path.
                        responsefileMultiTypeBO.responseCode = ResponseCode;
                        responsefileMultiTypeBO.responseMessage = ResponseMessage;

                     
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // On an exception only the message is set; the code and count keep whatever values
                // the response object was given at creation.
                responsefileMultiTypeBO.responseMessage = ex.Message;
            }
            return responsefileMultiTypeBO;

        }
        //End

        public BO.ResponseMultiTypeFileBO SaveCustomNotificationMultipleTypeFile(BO.MultiTypeFileBO objMultiTypeFileBO)
        {
            // If studentList is empty, the loop doesn't run and this fresh response is returned
            // unchanged.
            BO.ResponseMultiTypeFileBO responsefileMultiTypeBO = new BO.ResponseMultiTypeFileBO();
            try
            {

                // One object is reused for every student, and each pass overwrites all the fields
                // set below before the call.
                BO.MultiTypeFileBO obj = new BO.MultiTypeFileBO();
                // Each student gets its own SaveMultipleTypeFile call, and the response from the
                // last call is the one returned.
                foreach (BO.FileStudentList item in objMultiTypeFileBO.studentList)
                {
                    // The "student" action targets one student, so class and section are sent as 0
                    // and the class list as empty.
                    obj.ActionResult = "student";
                    obj.ClassId = 0;
                    obj.CreatedBy = item.CreatedBy;
                    obj.BranchId = item.BranchId;
                    obj.SectionId = 0;
                    obj.ClassListId = "";
                    // Category "109" with name "Result" and type "Text" marks each entry as a
                    // result notice with no attached files, since filePathList is empty.
                    obj.CategoryCode = "109";
                    obj.FileCategoryName = "Result";
                    // The title comes from the outer request, while the description, branch and
                    // creator come from each student item.
                    obj.FileTitle = objMultiTypeFileBO.Title;
                    obj.FileType = "Text";
                    obj.FileDescription = item.FileDescription;
                    // Upload time is the server's local clock in month/day/year 24-hour form,
                    // taken fresh for each student.
                    obj.UploadDate = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
                    obj.filePathList = "";
                    // A single student id, so the student table sent by SaveMultipleTypeFile has
                    // one row.
                    obj.StudentIdList = item.StudentId.ToString();
                    obj.pageName = "Multimedia File";
                    // Compose option, page name and send type match the fixed values used for
                    // scheduled sends.
                    obj.composeSMSOption = "Primary";
                    obj.SentType = "APP";
                    obj.MagazinePath = "All School";
                    // The response is overwritten on every pass, so earlier students' results are
                    // not kept.
                    responsefileMultiTypeBO = SaveMultipleTypeFile(obj);
                }
              
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so later students are not processed, and the
                // response reports code "0" with the exception text.
                responsefileMultiTypeBO.responseCode = "0";
                responsefileMultiTypeBO.responseMessage = ex.Message;
                responsefileMultiTypeBO.RecordCount = 0;
            }
            return responsefileMultiTypeBO;

        }
    }
}
