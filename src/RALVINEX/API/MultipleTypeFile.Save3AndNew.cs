/*
 * Passes an uploaded file list and its audience to a stored procedure, hands the per-recipient
 * rows it returns to sendSMSandNotification, and saves what comes back through a second procedure.
 * Two near-identical methods do this. They differ only in the first procedure they call and in the
 * extra parameters they send. Each builds class, student and file tables from comma-separated
 * input and sends them as table-valued parameters. It copies the first result's rows into a
 * message table whose response columns start empty, and passes that table on with a title and name
 * picked by category code. The returned table is reduced by returndbExecutableColumnOnly and, if
 * it has rows, saved through RALVINEX.UpdateresponseofMultipleFileUpload, whose result rows become
 * the response's student list; an exception inside the try block is reported as code "0" with its
 * message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        /// <summary>
        /// Runs the two-stage save using RALVINEX.AddmultipleFileDetailsNew2 first, with an
        /// admission status and an optional SentTo. The returned object is the one created just
        /// below, filled by whichever path finishes. A successful update fills the student list. No
        /// rows from the first procedure, or an exception, gives code "0". An empty table after the
        /// notification step leaves code, message and list unset.
        /// </summary>
        public ResponseMultiTypeFileBO SaveMultipleTypeFile3(MultiTypeFileBO objMultiTypeFileBO)
        {
            // Created before the try block so the catch can still fill it and the final return
            // never has to handle a missing object.
            ResponseMultiTypeFileBO objMultiTypeFileBOResponse = new ResponseMultiTypeFileBO();
            try
            {
                // ds is reassigned three times: to the first procedure's results, to whatever
                // sendSMSandNotification returns, and to the update procedure's results, so each
                // read of ds.Tables[0] refers to the latest stage.
                DataSet ds = new DataSet();
                // Gets its columns only after the first procedure returns rows; their order must
                // match the positional Rows.Add in the copy loop.
                DataTable dtMessageTemplate = new DataTable();
                string actionresult = objMultiTypeFileBO.ActionResult;

                // create class list
                DataTable dtClassId = new DataTable();
                // A column added with only a name is typed as string, so every id in this and the
                // other two tables travels as text.
                dtClassId.Columns.Add("ClassId");

                // create filepath list
                DataTable dtFile = new DataTable();
                // Four columns are declared, but the fill loop supplies only three values per row.
                dtFile.Columns.Add("itemNo");
                dtFile.Columns.Add("FilePath");
                dtFile.Columns.Add("FileType");
                dtFile.Columns.Add("FileThumbPath");

                // create studentid list
                DataTable dtStudentId = new DataTable();
                dtStudentId.Columns.Add("StudentId");

                // Only an exact empty string skips the split, because Split(',') on "" returns one
                // empty element and would add a single blank row. A trailing comma, as in "4,5,",
                // still adds a blank third row.
                if (objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] ArrOpts = objMultiTypeFileBO.ClassListId.Split(',');
                    for (int i = 0; i < ArrOpts.Length; i++)
                    {
                        dtClassId.Rows.Add(ArrOpts[i]);
                    }
                }

                // Same splitting rule as the class list. "12,15" gives rows "12" and "15", and
                // nothing is trimmed, so "12, 15" sends " 15" as the second id.
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] ArrOpts = objMultiTypeFileBO.StudentIdList.Split(',');
                    for (int i = 0; i < ArrOpts.Length; i++)
                    {
                        dtStudentId.Rows.Add(ArrOpts[i]);
                    }
                }

                // An empty file list leaves dtFile with no rows, but it is still sent as
                // @FileList.
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    string[] ArrOpts = objMultiTypeFileBO.filePathList.Split(',');
                    // Numbering starts at 1 and follows the order of the paths in the input
                    // string.
                    int itemNo = 1;
                    for (int i = 0; i < ArrOpts.Length; i++)
                    {
                        var item = ArrOpts[i];
                        // Rows.Add with three values fills the first three columns in order, so
                        // each path goes into both FilePath and FileType and FileThumbPath stays
                        // DBNull. For "a.pdf,b.jpg" the rows are (1, a.pdf, a.pdf) and (2, b.jpg,
                        // b.jpg).
                        dtFile.Rows.Add(itemNo, item, item);
                        itemNo = itemNo + 1;
                    }
                }

                Hashtable ExceptionalData = new Hashtable();
                // The connection string comes from a Hashtable stored in application state under
                // "Setting". Outside an HTTP request HttpContext.Current is null, and the
                // resulting exception ends in the catch block.
                string mySqlBranch = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommandExecutor_School = new CommandExecutor(mySqlBranch, true);
                string[] tables_School = { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The three tables go as structured (table-valued) parameters, so their column
                // layout must match the table types the procedure declares.
                objSpParameters.AddSQL("@ClassIdList", SqlDbType.Structured, dtClassId, ParameterDirection.Input);
                objSpParameters.AddSQL("@StudentIdList", SqlDbType.Structured, dtStudentId, ParameterDirection.Input);
                objSpParameters.AddSQL("@FileList", SqlDbType.Structured, dtFile, ParameterDirection.Input);
                objSpParameters.Add("@AdmissionStatus", DbType.String, objMultiTypeFileBO.AdmissionStatus, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objMultiTypeFileBO.ActionResult, ParameterDirection.Input);
                objSpParameters.Add("@FileTitle", DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                objSpParameters.Add("@FileType", DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                objSpParameters.Add("@FileDescription", DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);
                objSpParameters.Add("@UploadDate", DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                // The same CategoryCode string is sent as Int32 here and compared as text against
                // codes such as "101" further down, so a padded value like " 101" matches no
                // branch there.
                objSpParameters.Add("@FileCategoryCode", DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Null and empty SentTo both become DBNull, so the procedure cannot tell them
                // apart.
                if (string.IsNullOrEmpty(objMultiTypeFileBO.SentTo))
                {
                    objSpParameters.Add("@SentTo", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@SentTo", DbType.String, objMultiTypeFileBO.SentTo, ParameterDirection.Input);
                      
                }
                // These outputs are read after the first procedure, but on success they are
                // overwritten by the update procedure's outputs before reaching the response.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // for school
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    // ActionResult is lower-cased before every comparison, so "All School" also
                    // lands here, and this scope sends all three ids as DBNull. A null
                    // ActionResult throws at the first ToLower and ends in the catch.
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    // "branch" and "classlist" send only BranchId. With classlist, the chosen
                    // classes travel in the @ClassIdList table instead of @ClassId.
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    // Class scope narrows by branch and class and leaves the section open.
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    // Section scope sends all three ids.
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }
                else
                {
                    // Any other ActionResult, including an empty string, sends the same three ids
                    // as the section scope.
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }


                // A fresh DataSet is handed to ExecuteDataSet. If no table is added to it,
                // ds.Tables[0] below throws IndexOutOfRangeException into the catch.
                ds = new DataSet();
                // The first result table must hold one row per recipient with
                // studentFileHistoryId, StudentId, MobileNo1, UsedApp, UsedSMS and RALVINEX,
                // because the loop below reads those columns by name.
                objCommandExecutor_School.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.AddmultipleFileDetailsNew2", ds, tables_School, objSpParameters);
                // Convert.ToString turns a null or DBNull output into an empty string rather than
                // throwing.
                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // The row count, not @Rcode, decides the path: any rows go on to the notification
                // step, and none gives the failure response below.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Twelve columns. The first eight are filled from each result row and the
                    // request; the last four start empty.
                    dtMessageTemplate.Columns.Add("studentFileHistoryId");
                    dtMessageTemplate.Columns.Add("StudentId");
                    dtMessageTemplate.Columns.Add("MobileNo1");
                    dtMessageTemplate.Columns.Add("SentMessageTemplate");
                    dtMessageTemplate.Columns.Add("Title");
                    dtMessageTemplate.Columns.Add("UsedApp");
                    dtMessageTemplate.Columns.Add("UsedSMS");
                    dtMessageTemplate.Columns.Add("PTCSMS");
                    dtMessageTemplate.Columns.Add("SentSMS");
                    dtMessageTemplate.Columns.Add("SMSResponse");
                    dtMessageTemplate.Columns.Add("SentNotification");
                    dtMessageTemplate.Columns.Add("NotificationResponse");

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Values are placed by position. The file title goes into
                        // SentMessageTemplate, the category name into Title and the result's
                        // RALVINEX column into PTCSMS. SentSMS, SMSResponse, SentNotification and
                        // NotificationResponse start as empty strings. MobileNo1 is copied as the
                        // raw object, so a DBNull number stays DBNull instead of becoming "".
                        dtMessageTemplate.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], objMultiTypeFileBO.FileTitle, objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["RALVINEX"].ToString(), "",
                          "",
                          "",
                          "");
                    }
                    // The category code picks the title and name passed to sendSMSandNotification.
                    // For example, "102" gives "Circular/Notice" and "Circular_List". Codes "106",
                    // "112" and "113", and any code not listed, leave both as "".
                    string notiTitle = "";
                    string storeProc = "";
                    if (objMultiTypeFileBO.CategoryCode == "101")
                    {
                        notiTitle = "Homework";
                        storeProc = "Homework_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "102")
                    {
                        notiTitle = "Circular/Notice";
                        storeProc = "Circular_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "103")
                    {
                        notiTitle = "Indiscipline";
                        storeProc = "Indicipline_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "104")
                    {
                        notiTitle = "Assignments";
                        storeProc = "Assignments";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "105")
                    {
                        notiTitle = "Video Gallery";
                        storeProc = "Videos";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "106")
                    {
                        notiTitle = "";
                        storeProc = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "107")
                    {
                        notiTitle = "Syllabus";
                        storeProc = "syllabys_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "108")
                    {
                        notiTitle = "Datasheet";
                        storeProc = "DateSheet";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "109")
                    {
                        notiTitle = "Result";
                        storeProc = "Result";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "110")
                    {
                        notiTitle = "Image Gallery";
                        storeProc = "Image_Gallery";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "111")
                    {
                        notiTitle = "Online Study";
                        storeProc = "Online_Study";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "112")
                    {
                        notiTitle = "";
                        storeProc = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "113")
                    {
                        notiTitle = "";
                        storeProc = "";
                    }

                    // The request's composeSMSOption, pageName, SentType and BranchId are passed
                    // through unchanged with the title and name chosen above.
                    ds = sendSMSandNotification(dtMessageTemplate, objMultiTypeFileBO.composeSMSOption, objMultiTypeFileBO.pageName, objMultiTypeFileBO.SentType, objMultiTypeFileBO.BranchId,notiTitle,storeProc);
                    // A null result falls back to the template, whose response columns are still
                    // empty. A non-null DataSet with no tables makes Tables[0] throw into the
                    // catch.
                    DataTable dtnew = returndbExecutableColumnOnly(ds != null ? ds.Tables[0] : dtMessageTemplate);
                    // An empty table skips the update entirely, so the response's code, message
                    // and list stay at their defaults even though the first procedure has already
                    // run.
                    if (dtnew.Rows.Count > 0)
                    {
                        Hashtable ExceptionalData1 = new Hashtable();
                        // Same application-state lookup as before the first procedure, repeated
                        // for the second connection.
                        string mySqlBranch1 = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                        CommandExecutor objCommandExecutor = new CommandExecutor(mySqlBranch1, true);
                        string[] tables = { "Student Master" };
                        SpParameters objSpParameters2 = new SpParameters(RdbmsType.SqlServer);
                        // The whole table is sent as one structured parameter; its columns must
                        // match the table type the update procedure declares.
                        objSpParameters2.AddSQL("@NotificationSentHistory", SqlDbType.Structured, dtnew, ParameterDirection.Input);
                        objSpParameters2.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        objSpParameters2.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                        ds = new DataSet();
                        objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.UpdateresponseofMultipleFileUpload", ds, tables, objSpParameters2);
                        // rCode and rMsg now hold the update procedure's outputs, replacing the
                        // first procedure's, and these are what the caller receives.
                        rCode = Convert.ToString(objSpParameters2.GetOutputParamValue("@Rcode"));
                        rMsg = Convert.ToString(objSpParameters2.GetOutputParamValue("@Rmessage"));

                        objMultiTypeFileBOResponse.responseCode = rCode;
                        objMultiTypeFileBOResponse.responseMessage = rMsg;

                        if (ds != null)
                        {
                            // Only a non-empty first result table produces a student list.
                            // Otherwise the response carries the code and message with no
                            // responseObject, and RecordCount keeps its default.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                List<FileStudentList> fileStudentList = new List<FileStudentList>();
                                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Convert.ToInt32 on DBNull in studentFileHistoryId, StudentId
                                    // or RollNo throws InvalidCastException. The catch then
                                    // reports code "0" even though both procedures have already
                                    // run. The Convert.ToString fields turn DBNull into "".
                                    fileStudentList.Add(new FileStudentList()
                                    {
                                        studentFileHistoryId = Convert.ToInt32(dr["studentFileHistoryId"]),
                                        CategoryName = Convert.ToString(dr["CategoryName"]),
                                        StudentId = Convert.ToInt32(dr["StudentId"]),
                                        RollNo = Convert.ToInt32(dr["RollNo"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        ImagePath = Convert.ToString(dr["ImagePath"]),
                                        ClassName = Convert.ToString(dr["ClassName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        FilePath = Convert.ToString(dr["FilePath"]),
                                        FileType = Convert.ToString(dr["FileType"]),
                                        FileTitle = Convert.ToString(dr["FileTitle"]),
                                        FileDescription = Convert.ToString(dr["FileDescription"]),
                                        uploadDate = Convert.ToString(dr["uploadDate"]),
                                        NotificationResponse = Convert.ToString(dr["NotificationResponse"])
                                    });
                                }
                                {
                                    // All rows are wrapped in one MultiTypeFileBO whose
                                    // studentList holds them. When set, responseObject has a
                                    // single element, and RecordCount gives the number of student
                                    // rows, not that list's length.
                                    List<MultiTypeFileBO> objreadTView = new List<MultiTypeFileBO>() { new MultiTypeFileBO { studentList = fileStudentList } };
                                    objMultiTypeFileBOResponse.RecordCount = ds.Tables[0].Rows.Count;
                                    objMultiTypeFileBOResponse.responseObject = objreadTView;
                                }
                            }
                        }

                    
                    }
                }
                else
                {
                    // Reached when the first procedure returns no rows. Its @Rcode and @Rmessage
                    // are not used, and the message names the category instead.
                    objMultiTypeFileBOResponse.responseCode = "0";
                    objMultiTypeFileBOResponse.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                    objMultiTypeFileBOResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block, including one raised after data was saved,
                // replaces the code and message with "0" and the exception text and resets
                // RecordCount to 0.
                objMultiTypeFileBOResponse.responseCode = "0";
                objMultiTypeFileBOResponse.responseMessage = ex.Message;
                objMultiTypeFileBOResponse.RecordCount = 0;
            }

            return objMultiTypeFileBOResponse;
        }
        public ResponseMultiTypeFileBO SaveMultipleTypeFileNew(MultiTypeFileBO objMultiTypeFileBO)
        {
            // Created outside the try block so the catch and the final return always have an
            // object to work with.
            ResponseMultiTypeFileBO objMultiTypeFileBOResponse = new ResponseMultiTypeFileBO();
            try
            {
                // As in the other method, ds is reused for the first result, the notification
                // result and the update result in turn.
                DataSet ds = new DataSet();
                DataTable dtMessageTemplate = new DataTable();
                string actionresult = objMultiTypeFileBO.ActionResult;

                // create class list
                DataTable dtClassId = new DataTable();
                dtClassId.Columns.Add("ClassId");

                // create filepath list
                DataTable dtFile = new DataTable();
                dtFile.Columns.Add("itemNo");
                dtFile.Columns.Add("FilePath");
                dtFile.Columns.Add("FileType");
                dtFile.Columns.Add("FileThumbPath");

                // create studentid list
                DataTable dtStudentId = new DataTable();
                dtStudentId.Columns.Add("StudentId");

                // An exact empty string skips the split; otherwise every comma-separated piece,
                // blanks included, becomes a text row.
                if (objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] ArrOpts = objMultiTypeFileBO.ClassListId.Split(',');
                    for (int i = 0; i < ArrOpts.Length; i++)
                    {
                        dtClassId.Rows.Add(ArrOpts[i]);
                    }
                }

                // No trimming is done, so spaces around ids reach the procedure as part of the
                // value.
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] ArrOpts = objMultiTypeFileBO.StudentIdList.Split(',');
                    for (int i = 0; i < ArrOpts.Length; i++)
                    {
                        dtStudentId.Rows.Add(ArrOpts[i]);
                    }
                }

                // Each path yields a row numbered from 1.
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    string[] ArrOpts = objMultiTypeFileBO.filePathList.Split(',');
                    int itemNo = 1;
                    for (int i = 0; i < ArrOpts.Length; i++)
                    {
                        var item = ArrOpts[i];
                        // The path fills both FilePath and FileType, and FileThumbPath is left
                        // DBNull, as in the other method.
                        dtFile.Rows.Add(itemNo, item, item);
                        itemNo = itemNo + 1;
                    }
                }

                Hashtable ExceptionalData = new Hashtable();
                // Requires an active HTTP request, since the connection string is read from
                // application state.
                string mySqlBranch = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor objCommandExecutor_School = new CommandExecutor(mySqlBranch, true);
                string[] tables_School = { "Student Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The three tables go as table-valued parameters even when empty.
                objSpParameters.AddSQL("@ClassIdList", SqlDbType.Structured, dtClassId, ParameterDirection.Input);
                objSpParameters.AddSQL("@StudentIdList", SqlDbType.Structured, dtStudentId, ParameterDirection.Input);
                objSpParameters.AddSQL("@FileList", SqlDbType.Structured, dtFile, ParameterDirection.Input);
            
                objSpParameters.Add("@Action", DbType.String, objMultiTypeFileBO.ActionResult, ParameterDirection.Input);
                objSpParameters.Add("@FileTitle", DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                objSpParameters.Add("@FileType", DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                objSpParameters.Add("@FileDescription", DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);

                // The window is sent only when EndDate or EndTime is not "", and then all four
                // values go as given, empty strings included. For EndDate "" and EndTime "17:00"
                // the procedure gets StartDate, StartTime, "" and "17:00". The check compares with
                // "" and does not test for null, so a null EndDate also takes this branch.
                if (objMultiTypeFileBO.EndDate != "" || objMultiTypeFileBO.EndTime != "")
                {
                    objSpParameters.Add("@StartDate", DbType.String, objMultiTypeFileBO.StartDate, ParameterDirection.Input);
                    objSpParameters.Add("@StartTime", DbType.String, objMultiTypeFileBO.StartTime, ParameterDirection.Input);
                    objSpParameters.Add("@EndDate", DbType.String, objMultiTypeFileBO.EndDate, ParameterDirection.Input);

                    objSpParameters.Add("@EndTime", DbType.String, objMultiTypeFileBO.EndTime, ParameterDirection.Input);
                }
                else
                {
                    // With both end values empty, the whole window goes as DBNull, even if
                    // StartDate or StartTime were supplied.
                    objSpParameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StartTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                objSpParameters.Add("@UploadDate", DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                // CategoryCode is sent as Int32 here and matched as text in the category switch
                // below.
                objSpParameters.Add("@FileCategoryCode", DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
               
                // These outputs are overwritten by the update procedure's outputs on the success
                // path.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // for school
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    // ActionResult is lower-cased for each comparison; this scope sends all three
                    // ids as DBNull, and a null ActionResult throws into the catch.
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    // Only BranchId is sent; for classlist the classes arrive through
                    // @ClassIdList.
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }
                else
                {
                    // Unmatched ActionResult values send all three ids, as the section scope does.
                    objSpParameters.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }


                ds = new DataSet();
                // If the procedure adds no table to ds, ds.Tables[0] below throws into the catch.
                objCommandExecutor_School.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.AddmultipleFileDetailsNew", ds, tables_School, objSpParameters);
                string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Rows, not @Rcode, decide whether the notification step runs.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    dtMessageTemplate.Columns.Add("studentFileHistoryId");
                    dtMessageTemplate.Columns.Add("StudentId");
                    dtMessageTemplate.Columns.Add("MobileNo1");
                    dtMessageTemplate.Columns.Add("SentMessageTemplate");
                    dtMessageTemplate.Columns.Add("Title");
                    dtMessageTemplate.Columns.Add("UsedApp");
                    dtMessageTemplate.Columns.Add("UsedSMS");
                    dtMessageTemplate.Columns.Add("PTCSMS");
                    dtMessageTemplate.Columns.Add("SentSMS");
                    dtMessageTemplate.Columns.Add("SMSResponse");
                    dtMessageTemplate.Columns.Add("SentNotification");
                    dtMessageTemplate.Columns.Add("NotificationResponse");

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Positional fill: file title into SentMessageTemplate, category name into
                        // Title and RALVINEX into PTCSMS, with the four response columns set to
                        // "".
                        dtMessageTemplate.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], objMultiTypeFileBO.FileTitle, objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["RALVINEX"].ToString(), "",
                          "",
                          "",
                          "");
                    }
                    string notiTitle = "";
                    string storeProc = "";
                    // Same category table as the other method. Unlisted codes and "106", "112" and
                    // "113" pass empty title and name.
                    if (objMultiTypeFileBO.CategoryCode == "101")
                    {
                        notiTitle = "Homework";
                        storeProc = "Homework_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "102")
                    {
                        notiTitle = "Circular/Notice";
                        storeProc = "Circular_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "103")
                    {
                        notiTitle = "Indiscipline";
                        storeProc = "Indicipline_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "104")
                    {
                        notiTitle = "Assignments";
                        storeProc = "Assignments";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "105")
                    {
                        notiTitle = "Video Gallery";
                        storeProc = "Videos";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "106")
                    {
                        notiTitle = "";
                        storeProc = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "107")
                    {
                        notiTitle = "Syllabus";
                        storeProc = "syllabys_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "108")
                    {
                        notiTitle = "Datasheet";
                        storeProc = "DateSheet";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "109")
                    {
                        notiTitle = "Result";
                        storeProc = "Result";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "110")
                    {
                        notiTitle = "Image Gallery";
                        storeProc = "Image_Gallery";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "111")
                    {
                        notiTitle = "Online Study";
                        storeProc = "Online_Study";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "112")
                    {
                        notiTitle = "";
                        storeProc = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "113")
                    {
                        notiTitle = "";
                        storeProc = "";
                    }

                    // The passed values are the same as in the other method: message table,
                    // request options, branch, and the title and name just chosen.
                    ds = sendSMSandNotification(dtMessageTemplate, objMultiTypeFileBO.composeSMSOption, objMultiTypeFileBO.pageName, objMultiTypeFileBO.SentType, objMultiTypeFileBO.BranchId,notiTitle,storeProc);
                    // A null result falls back to the template with empty response columns.
                    DataTable dtnew = returndbExecutableColumnOnly(ds != null ? ds.Tables[0] : dtMessageTemplate);
                    // An empty table skips the update and leaves the response's code, message and
                    // list unset.
                    if (dtnew.Rows.Count > 0)
                    {
                        Hashtable ExceptionalData1 = new Hashtable();
                        string mySqlBranch1 = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                        CommandExecutor objCommandExecutor = new CommandExecutor(mySqlBranch1, true);
                        string[] tables = { "Student Master" };
                        SpParameters objSpParameters2 = new SpParameters(RdbmsType.SqlServer);
                        objSpParameters2.AddSQL("@NotificationSentHistory", SqlDbType.Structured, dtnew, ParameterDirection.Input);
                        objSpParameters2.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        objSpParameters2.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                        ds = new DataSet();
                        objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.UpdateresponseofMultipleFileUpload", ds, tables, objSpParameters2);
                        rCode = Convert.ToString(objSpParameters2.GetOutputParamValue("@Rcode"));
                        // The update procedure's outputs replace those of the first procedure and
                        // go to the caller.
                        rMsg = Convert.ToString(objSpParameters2.GetOutputParamValue("@Rmessage"));

                        objMultiTypeFileBOResponse.responseCode = rCode;
                        objMultiTypeFileBOResponse.responseMessage = rMsg;

                        if (ds != null)
                        {
                            // An empty result leaves responseObject unset and RecordCount at its
                            // default.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                List<FileStudentList> fileStudentList = new List<FileStudentList>();
                                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                                {
                                    // A DBNull in any of the three integer fields throws
                                    // InvalidCastException after both procedures have run; the
                                    // string fields turn DBNull into "".
                                    fileStudentList.Add(new FileStudentList()
                                    {
                                        studentFileHistoryId = Convert.ToInt32(dr["studentFileHistoryId"]),
                                        CategoryName = Convert.ToString(dr["CategoryName"]),
                                        StudentId = Convert.ToInt32(dr["StudentId"]),
                                        RollNo = Convert.ToInt32(dr["RollNo"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        ImagePath = Convert.ToString(dr["ImagePath"]),
                                        ClassName = Convert.ToString(dr["ClassName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        FilePath = Convert.ToString(dr["FilePath"]),
                                        FileType = Convert.ToString(dr["FileType"]),
                                        FileTitle = Convert.ToString(dr["FileTitle"]),
                                        FileDescription = Convert.ToString(dr["FileDescription"]),
                                        uploadDate = Convert.ToString(dr["uploadDate"]),
                                        NotificationResponse = Convert.ToString(dr["NotificationResponse"])
                                    });
                                }
                                {
                                    // One wrapper object holds every student row, and RecordCount
                                    // counts those rows.
                                    List<MultiTypeFileBO> objreadTView = new List<MultiTypeFileBO>() { new MultiTypeFileBO { studentList = fileStudentList } };
                                    objMultiTypeFileBOResponse.RecordCount = ds.Tables[0].Rows.Count;
                                    objMultiTypeFileBOResponse.responseObject = objreadTView;
                                }
                            }
                        }


                    }
                }
                else
                {
                    // The first procedure's @Rcode and @Rmessage are not used here; the message
                    // names the category.
                    objMultiTypeFileBOResponse.responseCode = "0";
                    objMultiTypeFileBOResponse.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                    objMultiTypeFileBOResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // The exception text replaces any code and message set earlier in the try block,
                // and RecordCount is reset to 0.
                objMultiTypeFileBOResponse.responseCode = "0";
                objMultiTypeFileBOResponse.responseMessage = ex.Message;
                objMultiTypeFileBOResponse.RecordCount = 0;
            }

            return objMultiTypeFileBOResponse;
        }
    }
}
