/*
 * Saves one uploaded file entry for a chosen audience of classes or students, sends SMS and app
 * notifications to the recipients found, and stores each send outcome; it also lists uploaded
 * files for a scope and date range. SaveMultipleTypeFile2 turns comma-separated id and path lists
 * into table-valued parameters and runs a first procedure that returns one row per recipient. It
 * passes those rows through sendSMSandNotification, cuts them down with
 * returndbExecutableColumnOnly and writes them back with a second procedure, whose rows become the
 * response. GetFileinGroup stands apart: it maps the requested scope to branch, class, section,
 * category and date parameters for one query procedure. Both public methods read the connection
 * string from the current ASP.NET request's application state and turn any exception into
 * responseCode "0" with the exception message instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using BusinessLayer.RALVINEX.BO;
using BusinessLayer.CommonClass;
using dal;

namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        /// <summary>
        /// Runs two database steps with the send between them. The first procedure saves the file
        /// for the audience picked by ActionResult and returns recipient rows. Only when it returns
        /// rows are messages sent and their outcomes stored by the second procedure. The response
        /// code and message come from that second procedure, or are "0" with a fixed text when the
        /// first returns no rows.
        /// </summary>
        public ResponseMultiTypeFileBO SaveMultipleTypeFile2(MultiTypeFileBO objMultiTypeFileBO)
        {
            ResponseMultiTypeFileBO res = new ResponseMultiTypeFileBO();
            try
            {
                // sendSMS and send notification.
                DataSet ds;
                // Columns are added only after the first procedure has returned recipient rows, so
                // on the no-rows path this table stays without a schema.
                DataTable dtNotificationsent = new DataTable();
                string status = objMultiTypeFileBO.ActionResult;

                // A single-column table in the shape of the @ClassIdList structured parameter; it
                // has no rows when ClassListId is empty.
                DataTable dtClassIdList = new DataTable();
                dtClassIdList.Columns.Add("ClassId");

                // These four columns, in this order, make up each @FileList row; a DataTable sent
                // as a structured SQL Server parameter is matched to the table type by column
                // position, not by name.
                DataTable dtFileList = new DataTable();
                dtFileList.Columns.Add("itemNo");
                dtFileList.Columns.Add("FilePath");
                dtFileList.Columns.Add("FileType");
                dtFileList.Columns.Add("FileThumbPath");

                DataTable dtStudentIdList = new DataTable();
                dtStudentIdList.Columns.Add("StudentId");

                // Only the empty string skips the split. A null list reaches Split, throws, and
                // the request ends in the catch block. Entries are not trimmed, so "3, 4" adds the
                // rows "3" and " 4".
                if(objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] classIDs = objMultiTypeFileBO.ClassListId.Split(',');
                    for (int i = 0; i < classIDs.Length; i++)
                    {
                        dtClassIdList.Rows.Add(classIDs[i]);
                    }
                }
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] studentIds = objMultiTypeFileBO.StudentIdList.Split(',');
                    for (int i = 0; i < studentIds.Length; i++)
                    {
                        dtStudentIdList.Rows.Add(studentIds[i]);
                    }
                }
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    string[] arrPathList = objMultiTypeFileBO.filePathList.Split(',');
                    // itemNo numbers the files from 1 in the order they appear in filePathList, so
                    // "a.pdf,b.jpg" gives the rows 1 and 2.
                    int itemno = 1;
                    for (int i = 0; i < arrPathList.Length; i++)
                    {
                        string url = arrPathList[i];
                        dtFileList.Rows.Add(itemno, url, url);
                        itemno = itemno + 1;
                    }
                }

                Hashtable objHstCommandText = new Hashtable();
                // Requires HttpContext.Current and an application-state entry "Setting" that holds
                // a Hashtable with a "ConnectionString" key; without them the cast or lookup
                // throws into the catch block.
                CommandExecutor objCmdExe = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);
                string[] sCacheDependancyTable = new string[1] { "Student Master" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.AddSQL("@ClassIdList", SqlDbType.Structured, dtClassIdList, ParameterDirection.Input);
                objSpParams.AddSQL("@StudentIdList", SqlDbType.Structured, dtStudentIdList, ParameterDirection.Input);
                objSpParams.AddSQL("@FileList", SqlDbType.Structured, dtFileList, ParameterDirection.Input);
                // @Action receives ActionResult exactly as sent, while the scope checks below
                // compare it only in lower case.
                objSpParams.Add("@Action", DbType.String, objMultiTypeFileBO.ActionResult, ParameterDirection.Input);
                objSpParams.Add("@FileTitle", DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                objSpParams.Add("@FileType", DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                objSpParams.Add("@FileDescription", DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);
                objSpParams.Add("@UploadDate", DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                // The same CategoryCode string later picks the page name and link that go out with
                // the notifications.
                objSpParams.Add("@FileCategoryCode", DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                objSpParams.Add("@CreatedBy", DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                objSpParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParams.Add("@StartDate", DbType.String, objMultiTypeFileBO.StartDate, ParameterDirection.Input);
                objSpParams.Add("@EndDate", DbType.String, objMultiTypeFileBO.EndDate, ParameterDirection.Input);
                objSpParams.Add("@StartTime", DbType.String, objMultiTypeFileBO.StartTime, ParameterDirection.Input);
                objSpParams.Add("@EndTime", DbType.String, objMultiTypeFileBO.EndTime, ParameterDirection.Input);
                
                // Output placeholders; their values are read back with GetOutputParamValue only
                // after ExecuteDataSet has run.
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Matching ignores case, so "All School" selects this branch. "all school" sends
                // null for branch, class and section; "branch" and "classlist" send only the
                // branch; "class" adds the class; "section" and any other value send all three
                // ids.
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    objSpParams.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    objSpParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    objSpParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    objSpParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }
                else
                {
                    objSpParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }

                ds = new DataSet();
                // Its first table must hold studentFileHistoryId, StudentId, MobileNo1, UsedApp,
                // UsedSMS and PTCSMS, because the loop below reads those columns by name.
                objCmdExe.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddmultipleFileDetails1", ds, sCacheDependancyTable, objSpParams);
                string strStatusCode;
                // These status values stay in locals; the second step overwrites them before
                // anything is copied into the response.
                strStatusCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strStatusMsg;
                strStatusMsg = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                /* insertion done  */

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Rows are added by position, so this column order must match the Rows.Add
                    // call below; the four send-result columns start as empty strings.
                    dtNotificationsent.Columns.Add("studentFileHistoryId");
                    dtNotificationsent.Columns.Add("StudentId");
                    dtNotificationsent.Columns.Add("MobileNo1");
                    dtNotificationsent.Columns.Add("SentMessageTemplate");
                    dtNotificationsent.Columns.Add("Title");
                    dtNotificationsent.Columns.Add("UsedApp");
                    dtNotificationsent.Columns.Add("UsedSMS");
                    dtNotificationsent.Columns.Add("PTCSMS");
                    dtNotificationsent.Columns.Add("SentSMS");
                    dtNotificationsent.Columns.Add("SMSResponse");
                    dtNotificationsent.Columns.Add("SentNotification");
                    dtNotificationsent.Columns.Add("NotificationResponse");
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // By position, FileTitle goes into SentMessageTemplate and
                        // FileCategoryName into Title. The ToString calls turn database nulls into
                        // "", but MobileNo1 is passed as the raw value, so a null number stays
                        // DBNull.
                        dtNotificationsent.Rows.Add(row["studentFileHistoryId"].ToString(), row["StudentId"].ToString(), row["MobileNo1"], objMultiTypeFileBO.FileTitle, objMultiTypeFileBO.FileCategoryName, row["UsedApp"].ToString(), row["UsedSMS"].ToString(), row["PTCSMS"].ToString(), "", "", "", "");
                    }

                    // The category code picks the screen name and link sent with each
                    // notification. For example, "101" gives "Homework" and "Homework_List". Codes
                    // "106", "112", "113" and any code not listed leave both empty.
                    string PageName = ""; string PageURL = "";
                    if (objMultiTypeFileBO.CategoryCode == "101")
                    {
                        PageName = "Homework";
                        PageURL = "Homework_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "102")
                    {
                        PageName = "Circular/Notice";
                        PageURL = "Circular_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "103")
                    {
                        PageName = "Indiscipline";
                        PageURL = "Indicipline_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "104")
                    {
                        PageName = "Assignments";
                        PageURL = "Assignments";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "105")
                    {
                        PageName = "Video Gallery";
                        PageURL = "Videos";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "106")
                    {
                        PageName = "";
                        PageURL = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "107")
                    {
                        PageName = "Syllabus";
                        PageURL = "syllabys_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "108")
                    {
                        PageName = "Datasheet";
                        PageURL = "DateSheet";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "109")
                    {
                        PageName = "Result";
                        PageURL = "Result";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "110")
                    {
                        PageName = "Image Gallery";
                        PageURL = "Image_Gallery";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "111")
                    {
                        PageName = "Online Study";
                        PageURL = "Online_Study";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "112")
                    {
                        PageName = "";
                        PageURL = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "113")
                    {
                        PageName = "";
                        PageURL = "";
                    }

                    // When sendSMSandNotification swallows an exception and returns null, the
                    // recipient rows are passed on with their send columns left empty, so the
                    // file rows already saved by the first procedure still get their history.
                    ds = this.sendSMSandNotification(dtNotificationsent, objMultiTypeFileBO.composeSMSOption,  objMultiTypeFileBO.pageName, objMultiTypeFileBO.SentType, objMultiTypeFileBO.BranchId, PageName, PageURL);

                    // Either table is cut down to the five columns the second procedure's table
                    // type takes. If the table lacks one of those columns, the projection throws
                    // and the catch block answers.
                    DataTable  finalDT = returndbExecutableColumnOnly(ds != null ? ds.Tables[0] : dtNotificationsent);
                    // When there are no rows, this path leaves res without any code, message or
                    // records set in this method.
                    if (finalDT.Rows.Count > 0)
                    {
                        // The second step uses its own executor and parameter set, so nothing from
                        // the first call's parameters is reused.
                        Hashtable objHstCommandTextSecondStep = new Hashtable();
                        CommandExecutor objCmdExeSecondStep = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);
                        string[] sCacheDependancyTableSecondStep = new string[1] { "Student Master" };
                        SpParameters objSpParamsSecondStep = new SpParameters(RdbmsType.SqlServer);
                        // One row per recipient, keyed by studentFileHistoryId and carrying the
                        // SMS and notification outcome strings.
                        objSpParamsSecondStep.AddSQL("@NotificationSentHistory", SqlDbType.Structured, finalDT, ParameterDirection.Input);
                        objSpParamsSecondStep.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        objSpParamsSecondStep.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                        ds = new DataSet();
                        objCmdExeSecondStep.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.UpdateresponseofMultipleFileUpload", ds, sCacheDependancyTableSecondStep, objSpParamsSecondStep);
                        strStatusCode = Convert.ToString(objSpParamsSecondStep.GetOutputParamValue("@Rcode"));
                        strStatusMsg = Convert.ToString(objSpParamsSecondStep.GetOutputParamValue("@Rmessage"));

                        // The response reports the second procedure's status, so a failure in that
                        // write shows here even though the file rows were saved by the first call.
                        res.responseCode = strStatusCode;
                        res.responseMessage = strStatusMsg;
                        // Each returned row becomes a FileStudentList. Convert.ToString turns a
                        // database null into "", but a null studentFileHistoryId, StudentId or
                        // RollNo makes Convert.ToInt32 throw into the catch block.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            List<FileStudentList> fileStudentList = new List<FileStudentList>();
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {

                                fileStudentList.Add(
                            new FileStudentList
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
                        }
                            );

                            }
                            {
                                // Every student goes into the studentList of a single
                                // MultiTypeFileBO in a one-element list, so RecordCount counts
                                // student rows, not list entries.
                                List<MultiTypeFileBO> lstCM = new List<MultiTypeFileBO>();
                                lstCM.Add(new MultiTypeFileBO { studentList = fileStudentList });
                                res.RecordCount = ds.Tables[0].Rows.Count;
                                res.responseObject = lstCM;

                            }

                        }
                    }

                }
                else
                {
                    // Reached when the first procedure finds no recipients; the message names the
                    // category given in the request.
                    res.responseCode = "0";
                    res.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                    res.RecordCount = 0;
                }

            }
            catch (Exception ex)
            {
                // Every exception becomes responseCode "0" with the exception text. This includes
                // date parsing and database errors, and it can
                // happen after rows have already been written.
                res.responseCode = "0";
                res.responseMessage = ex.Message;
                res.RecordCount = 0;
            }


            return res;

           
        }
        /// <summary>
        /// Passes the recipient table, the compose option, both page names and the derived link to
        /// CommonSMSFunction.SendSMSAndNotification unchanged, and returns whatever DataSet it
        /// produces. The empty DataSet created first is replaced by either that result or null.
        /// </summary>
        private System.Data.DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId, string PageName, string PageURL)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            DataTable dt = new DataTable();
            DataTable dtResponse = studentRecord.Clone();
            try
            {
                CommonSMSFunction csf = new CommonSMSFunction();

                ds = csf.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, PageName, PageURL);
            }
            catch (Exception)
            {
                ds = null;
            }
            return ds;

        }
        /// <summary>
        /// Copies the five columns the update procedure takes, in the order its table type expects,
        /// into a new table. Values are converted with ToString, so database nulls become "". A
        /// source table missing any of these columns throws ArgumentException, and an empty source
        /// gives an empty table that still has the five columns.
        /// </summary>
        public System.Data.DataTable returndbExecutableColumnOnly(DataTable dt)
        {
            System.Data.DataTable finalData = new System.Data.DataTable();

            finalData.Columns.Add("studentFileHistoryId");
            finalData.Columns.Add("SMSResponse");
            finalData.Columns.Add("SentSMS");
            finalData.Columns.Add("SentNotification");
            finalData.Columns.Add("NotificationResponse");
            
            // Rows are copied in source order, one output row per input row, with no filtering or
            // removal of duplicates.
            foreach (DataRow row in dt.Rows)
            {
                finalData.Rows.Add(
                    row["studentFileHistoryId"].ToString(),
                    row["SMSResponse"].ToString(),
                    row["SentSMS"].ToString(),
                    row["SentNotification"].ToString(),
                    row["NotificationResponse"].ToString());
            }
            return finalData;
        }



        /// <summary>
        /// Lists uploaded files through one query procedure. ActionResult, compared in lower case,
        /// decides which ids, category and date range are sent. Records are filled only when the
        /// procedure reports "1" and returns rows.
        /// </summary>
        public ResponseMultiTypeFileBO GetFileinGroup(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO res = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable objHstCommandText = new Hashtable();
                CommandExecutor objCmdExe = new CommandExecutor((string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"], true);
                string[] sCacheDependancyTable = new string[1] { "Student Master" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // The action text goes to the procedure as sent, so its own matching decides how
                // the ids below are used.
                objSpParams.Add("@Action", DbType.String, objMTF.ActionResult, ParameterDirection.Input);
                // "betweendate" filters by branch and dates only and sends category code 0 rather
                // than the request's category.
                if (objMTF.ActionResult.ToLower() == "betweendate")
                {
                    objSpParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@CategoryCode", DbType.Int32, 0, ParameterDirection.Input);
                    // Each date must match dd-MM-yyyy exactly under the invariant culture, or
                    // ParseExact throws FormatException into the catch block. It is then sent as a
                    // year-month-day string, so the server culture does not change how it reads.
                    DateTime dtFromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime dtToDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParams.Add("@FromDate", DbType.String, dtFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, dtToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "branch")
                {
                    // "branch" uses the request's category and dates but no class or section.
                    objSpParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime dtFromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime dtToDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParams.Add("@FromDate", DbType.String, dtFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, dtToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "class")
                {
                    // "class" narrows to one class of the branch, still sending a null section.
                    objSpParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime dtFromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime dtToDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParams.Add("@FromDate", DbType.String, dtFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, dtToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objMTF.ActionResult.ToLower() == "section")
                {
                    // "section" sends branch, class and section together with the category and
                    // dates.
                    objSpParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, objMTF.ClassId, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, objMTF.SectionId, ParameterDirection.Input);
                    objSpParams.Add("@CategoryCode", DbType.Int32, objMTF.CategoryCode, ParameterDirection.Input);
                    DateTime dtFromDate = DateTime.ParseExact(objMTF.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime dtToDate = DateTime.ParseExact(objMTF.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParams.Add("@FromDate", DbType.String, dtFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, dtToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // Any other action sends only the branch, category 0 and null dates, and
                    // FromDate and ToDate are never parsed, so their format does not matter here.
                    objSpParams.Add("@BranchId", DbType.Int32, objMTF.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@CategoryCode", DbType.Int32, 0, ParameterDirection.Input);
                    objSpParams.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure's first table is read below; the output parameters decide whether
                // it is used at all.
                objCmdExe.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.proc_GetUploadedFileDetails", ds, sCacheDependancyTable, objSpParams);
                string strStatusCode;
                strStatusCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string strStatusMsg;
                strStatusMsg = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                res.responseCode = strStatusCode;
                res.responseMessage = strStatusMsg;
                // Rows are read only when @Rcode comes back as the string "1". Any other code
                // passes the procedure's code and message through with no responseObject and no
                // RecordCount set here.
                if (strStatusCode == "1" && ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    List<FileGroupList> fileGrupList = new List<FileGroupList>();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // String fields turn database nulls into "", but a null FileId makes
                        // Convert.ToInt32 throw, and the whole request then answers through the
                        // catch block.
                        fileGrupList.Add(
                        new FileGroupList
                        {
                            FileCount = Convert.ToString(dr["FileCount"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            totlaStudent = Convert.ToString(dr["totlaStudent"]),
                            fileCategoryCode = Convert.ToString(dr["fileCategoryCode"]),
                            FilePath=Convert.ToString(dr["FilePath"]),
                            FileTitle= Convert.ToString(dr["FileTitle"]),
                            FileDescription = Convert.ToString(dr["FileDescription"]),
                            UploadDate = Convert.ToString(dr["uploadDate"]),
                            FileId= Convert.ToInt32(dr["FileId"]),
                            SentBy = Convert.ToString(dr["SentBy"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            

                        }
                    );
                    }
                    // All groups go into the filegrouplist of one MultiTypeFileBO, and RecordCount
                    // equals the number of rows the procedure returned.
                    List<MultiTypeFileBO> lstCM4 = new List<MultiTypeFileBO>();
                    lstCM4.Add(new MultiTypeFileBO { filegrouplist = fileGrupList });
                    res.RecordCount = ds.Tables[0].Rows.Count;
                    res.responseObject = lstCM4;

                    
                }
               
            }
            catch (Exception ex)
            {
                // Parsing, cast and database errors all end here, so callers see only responseCode
                // "0" and the exception text.
                res.responseCode = "0";
                res.responseMessage = ex.Message;
                res.RecordCount = 0;
            }
            return res;
        }
    }

    
}
