/*
 * Records a multi-file upload aimed at a school-wide, branch, class, section or subject audience,
 * sends the per-student SMS and notification messages, and returns the updated student list.
 * SaveMultipleTypeFile turns the comma-separated class, student and file lists into table-valued
 * parameters and calls RALVINEX.AddmultipleFileDetailsNew1, which returns one row per recipient.
 * Those rows become a twelve-column message table that goes to sendSMSandNotification together
 * with a category label and table name. The reduced result of returndbExecutableColumnOnly is
 * written back through RALVINEX.UpdateresponseofMultipleFileUpload, whose rows fill the response.
 * Both database calls read the connection string from the current HTTP application's "Setting"
 * hashtable, and any exception becomes responseCode "0" with the exception message.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using BusinessLayer.RALVINEX.BO;
using BusinessLayer.CommonClass;
using System.Net.Http;
using System.Collections.Generic;
using System.Configuration;
using dal;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        /// <summary>
        /// Always returns a response object rather than throwing. responseCode and responseMessage
        /// are set only on the error paths or after the second stored procedure runs, so a run
        /// whose trimmed message table has no rows returns the object with those fields unset.
        /// </summary>
        public ResponseMultiTypeFileBO SaveMultipleTypeFile(MultiTypeFileBO objMultiTypeFileBO)
        {
            ResponseMultiTypeFileBO objRes = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds;
                DataTable dt = new DataTable();
                // A null ActionResult throws here, before any database work, and ends in the catch
                // block with responseCode "0".
                string ActionResultName = objMultiTypeFileBO.ActionResult.ToLower();
                // Single-column table sent as the structured @ClassIdList parameter. It stays
                // empty, but is still sent, when ClassListId is empty.
                DataTable dtClassIds = new DataTable();
                dtClassIds.Columns.Add("ClassId");

                // Rows are added positionally, so the column order here must match the table type
                // the procedure expects for @FileList.
                DataTable dtFileList = new DataTable();
                dtFileList.Columns.Add("itemNo");
                dtFileList.Columns.Add("FilePath");
                dtFileList.Columns.Add("FileType");
                dtFileList.Columns.Add("FileThumbPath");

                DataTable dtStudentIdsList = new DataTable();
                dtStudentIdsList.Columns.Add("StudentId");
                // Only the empty string skips the split: a null list throws and lands in the catch
                // block. Parts are not trimmed, so "3,5,7" gives rows "3", "5" and "7", but "3, 5"
                // gives "3" and " 5".
                if (objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] arrClassIds = objMultiTypeFileBO.ClassListId.Split(',');
                    for (int i = 0; i < arrClassIds.Length; i++)
                    {
                        dtClassIds.Rows.Add(arrClassIds[i]);
                    }
                }
                // Same splitting rule as the class list. Each student id becomes one row of
                // @StudentIdList.
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] arrStudentIds = objMultiTypeFileBO.StudentIdList.Split(',');
                    for (int j = 0; j < arrStudentIds.Length; j++)
                    {
                        dtStudentIdsList.Rows.Add(arrStudentIds[j]);
                    }
                }
                // Each comma-separated path becomes one row. The same path fills both FilePath and
                // FileType, and FileThumbPath is left without a value because only three values
                // are supplied.
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    string[] arrFileList = objMultiTypeFileBO.filePathList.Split(',');
                    // Numbering starts at 1, so "a.pdf,b.jpg" yields rows (1, a.pdf, a.pdf) and
                    // (2, b.jpg, b.jpg).
                    int itemNo = 1;
                    for (int k = 0; k < arrFileList.Length; k++)
                    {
                        var item = arrFileList[k];
                        dtFileList.Rows.Add(itemNo, item, item);
                        itemNo++;
                    }
                }

                CommandExecutor cmdEx;
                string[] Tables;
                SpParameters spParams;
                string ResponseCode;
                string ResponseMessage;

                Hashtable hsTemp = new Hashtable();

                // Needs HttpContext.Current and an Application["Setting"] hashtable with a
                // ConnectionString entry. Outside a request this throws and the catch block
                // reports the message.
                cmdEx = new CommandExecutor(Convert.ToString((((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"])), true);

                //Database name 
                Tables = new string[1] { "Student Master" };
                //Parameters setup

                spParams = new SpParameters(RdbmsType.SqlServer);

                // The three table-valued parameters use AddSQL with SqlDbType.Structured, while
                // the scalar values below use Add with a DbType.
                spParams.AddSQL("@ClassIdList", SqlDbType.Structured, dtClassIds, ParameterDirection.Input);
                spParams.AddSQL("@StudentIdList", SqlDbType.Structured, dtStudentIdsList, ParameterDirection.Input);
                spParams.AddSQL("@FileList", SqlDbType.Structured, dtFileList, ParameterDirection.Input);
                // Sent lowercased, the same form the scope branches below compare against.
                spParams.Add("@Action", DbType.String, objMultiTypeFileBO.ActionResult.ToLower(), ParameterDirection.Input);
                spParams.Add("@FileTitle", DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                spParams.Add("@FileType", DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                spParams.Add("@FileDescription", DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);
                spParams.Add("@MagazinePath", DbType.String, objMultiTypeFileBO.MagazinePath, ParameterDirection.Input);
                spParams.Add("@UploadDate", DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                // CategoryCode is sent as Int32 here but compared as a string such as "101"
                // further down.
                spParams.Add("@FileCategoryCode", DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                spParams.Add("@CreatedBy", DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                spParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // A null or empty SentTo is passed as DBNull rather than as an empty string.
                if (string.IsNullOrEmpty(objMultiTypeFileBO.SentTo) == true ) 
                {
                    spParams.Add("@SentTo", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                else {
                    spParams.Add("@SentTo", DbType.String, objMultiTypeFileBO.SentTo, ParameterDirection.Input);
                }

                // Output parameters. Their values are read right after each ExecuteDataSet call
                // through GetOutputParamValue.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                // Scope chooses which ids are passed. "all school" passes none; "branch" and
                // "classlist" pass only BranchId; "class" adds ClassId; "section" adds SectionId.
                // Any other value passes all three plus @SubjectId, which is added only in that
                // last branch.
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    spParams.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    spParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    spParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    spParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }
                else
                {
                    spParams.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spParams.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spParams.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                    spParams.Add("@SubjectId", DbType.Int32, objMultiTypeFileBO.SubjectId, ParameterDirection.Input);
                }

                ds = new DataSet();
                // Fills ds with the procedure's result. The code below expects its first table to
                // hold one row per recipient.
                cmdEx.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.AddmultipleFileDetailsNew1", ds, Tables, spParams);
                ResponseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                ResponseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                // If the procedure returns no table at all, this indexing throws and the catch
                // block handles it. An empty first table leads to the error response in the else
                // branch.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The message table goes to sendSMSandNotification. Rows below add values in
                    // exactly this column order, and the last four columns start as empty strings.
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
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Homework (101), Assignment (104), Syllabus (107) and Datasheet (108) get
                        // a templated message from StudentName, ClassName and SectionName. For a
                        // student "A" in class "5" section "B", the homework text reads "Your
                        // ward's A, Class 5-B, Homework has been published." Every other code uses
                        // FileTitle as the message.
                        if (objMultiTypeFileBO.CategoryCode == "101")
                        {//Homework
                            // PTCSMS is filled from the source column named "RALVINEX", and Title
                            // comes from FileCategoryName rather than FileTitle.
                            dt.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], $"Dear Parents/Guardian, Your ward's {dr["StudentName"].ToString()}, Class {dr["ClassName"].ToString()}-{dr["SectionName"].ToString()}, Homework has been published. Please check.", objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["RALVINEX"].ToString(), "", "", "", "");
                        }
                        else if (objMultiTypeFileBO.CategoryCode == "104")
                        {//Assignment
                            dt.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], $"Dear Parents/Guardian, Your ward's {dr["StudentName"].ToString()}, Class {dr["ClassName"].ToString()}-{dr["SectionName"].ToString()}, Assignment has been updated. Please check.", objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["RALVINEX"].ToString(), "", "", "", "");
                        }
                        else if (objMultiTypeFileBO.CategoryCode == "107")
                        {//Syllabus
                            dt.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], $"Dear Parents/Guardian, Your ward's {dr["StudentName"].ToString()}, Class {dr["ClassName"].ToString()}-{dr["SectionName"].ToString()}, Syllabus has been updated. Please check.", objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["RALVINEX"].ToString(), "", "", "", "");
                        }
                        else if (objMultiTypeFileBO.CategoryCode == "108")
                        {//Datasheet
                            dt.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], $"Dear Parents/Guardian, Your ward's {dr["StudentName"].ToString()}, Class {dr["ClassName"].ToString()}-{dr["SectionName"].ToString()}, Datasheet has been updated. Please check.", objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["RALVINEX"].ToString(), "", "", "", "");
                        }
                        else
                        {
                            // Fallback for every category without a template, including any code
                            // not listed above.
                            dt.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], objMultiTypeFileBO.FileTitle, objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["RALVINEX"].ToString(), "", "", "", "");
                        }
                    }

                    // Maps the category code to a label and a table name for
                    // sendSMSandNotification. Codes 106, 112 and 113, and any unlisted code, leave
                    // both empty.
                    string MatchedDate = "";
                    string TableName = "";
                    if (objMultiTypeFileBO.CategoryCode == "101")//Homework
                    {
                        MatchedDate = "Homework";
                        TableName = "Homework_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "102")//Notice
                    {
                        MatchedDate = "Circular/Notice";
                        TableName = "Circular_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "103")//Indiscipline
                    {
                        MatchedDate = "Indiscipline";
                        TableName = "Indicipline_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "104")//Assignments
                    {
                        MatchedDate = "Assignments";
                        TableName = "Assignments";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "105")//Videos
                    {
                        MatchedDate = "Video Gallery";
                        TableName = "Videos";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "106")//eMagazine
                    {
                        MatchedDate = "";
                        TableName = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "107")//Syllabus
                    {
                        MatchedDate = "Syllabus";
                        TableName = "syllabys_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "108")//Datasheet
                    {
                        MatchedDate = "Datasheet";
                        TableName = "DateSheet";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "109")//Result
                    {
                        MatchedDate = "Result";
                        TableName = "Result";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "110")//Image Gallery
                    {
                        MatchedDate = "Image Gallery";
                        TableName = "Image_Gallery";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "111")//111 - Online Study
                    {
                        MatchedDate = "Online Study";
                        TableName = "Online_Study";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "112")//112 - SP Upload (Staff Particulars)
                    {
                        MatchedDate = "";
                        TableName = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "113")//113 - Study Material
                    {
                        MatchedDate = "";
                        TableName = "";
                    }

                    // ds is replaced by the send result. A null result falls back to the locally
                    // built message table on the next line.
                    ds = sendSMSandNotification(dt, objMultiTypeFileBO.composeSMSOption, objMultiTypeFileBO.pageName, objMultiTypeFileBO.SentType, objMultiTypeFileBO.BranchId, MatchedDate, TableName);
                    // Whichever table is chosen is reduced by returndbExecutableColumnOnly before
                    // being passed as @NotificationSentHistory.
                    DataTable dgResposeUpdate = returndbExecutableColumnOnly(ds != null ? ds.Tables[0] : dt);

                    // With no rows left, the second procedure is skipped and the response keeps
                    // only its defaults.
                    if (dgResposeUpdate.Rows.Count > 0)
                    {
                        hsTemp = new Hashtable();

                        // A new executor and a new SpParameters mean none of the first call's
                        // parameters are sent with the second call.
                        cmdEx = new CommandExecutor(Convert.ToString((((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"])), true);

                        //Database name 
                        Tables = new string[1] { "Student Master" };
                        //Parameters setup

                        spParams = new SpParameters(RdbmsType.SqlServer);

                        // The only input of the update procedure is this table; Rcode and Rmessage
                        // again come back as outputs.
                        spParams.AddSQL("@NotificationSentHistory", SqlDbType.Structured, dgResposeUpdate, ParameterDirection.Input);
                        spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        spParams.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);

                        ds = new DataSet();
                        // The update procedure's first result table is what the response's student
                        // list is built from.
                        cmdEx.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.UpdateresponseofMultipleFileUpload", ds, Tables, spParams);

                        ResponseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                        ResponseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                        // The response code and message always come from this second call, never
                        // from the first procedure's outputs.
                        objRes.responseCode = ResponseCode;
                        objRes.responseMessage = ResponseMessage;

                        // The null check guards a replaced ds, and indexing Tables[0] assumes at
                        // least one result table exists.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            List<FileStudentList> fileStudentList = new List<FileStudentList>();
                                // Convert.ToInt32 throws on DBNull in studentFileHistoryId,
                                // StudentId or RollNo, which aborts the whole method into the
                                // catch block. Convert.ToString turns a DBNull text column into an
                                // empty string.
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    fileStudentList.Add
                                                        (
                                                            new FileStudentList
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
                                                            }
                                                        );
                                }
                            // The student list is wrapped in a single MultiTypeFileBO, whose other
                            // properties stay at their defaults.
                            List<MultiTypeFileBO> lstMultiTypeFileBO = new List<MultiTypeFileBO>();
                            lstMultiTypeFileBO.Add(new MultiTypeFileBO
                            {
                                studentList = fileStudentList,
                            });
                            // Equals fileStudentList.Count, because every row of the table was
                            // added to the list.
                            objRes.RecordCount = ds.Tables[0].Rows.Count;
                            objRes.responseObject = lstMultiTypeFileBO;
                        }

                    }

                }
                else
                {
                    // Reached when the first procedure returns no recipient rows. The message
                    // names the category from FileCategoryName.
                    objRes.responseCode = "0";
                    objRes.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                    objRes.RecordCount = 0;
                }
            }
            catch (Exception excep)
            {
                // Every exception, from parsing, configuration, database or conversion, ends here.
                // The caller receives responseCode "0" and the exception text instead of a thrown
                // error.
                objRes.responseCode = "0";
                objRes.responseMessage = excep.Message;
                objRes.RecordCount = 0;
            }
            return objRes;
        }
    }
}
