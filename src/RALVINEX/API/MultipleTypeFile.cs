/*
 * Saves one upload of several files for a chosen audience, then records how students were notified
 * about it. The method turns comma-separated class, student and file lists into DataTables and
 * sends them, with the upload details, to one stored procedure. ActionResult decides which branch,
 * class, section and subject ids go along. The rows that procedure returns are widened into a
 * notification table and handed to sendSMSandNotification with a template picked from
 * CategoryCode. The result is reduced by returndbExecutableColumnOnly and written back through a
 * second procedure, whose rows become the FileStudentList entries of the response.
 */
using System;
using System.Collections.Generic;
using BusinessLayer.CommonClass;
using DataTable = System.Data.DataTable;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Collections;
using System.Security.Cryptography;
using System.Configuration;
using System.Web;
using System.Data.SqlTypes;
using BusinessLayer.RALVINEX.API;
using dal;
using System.Data;
using BusinessLayer.RALVINEX.BO;
using System.Data.SqlClient;


namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static MultipleTypeFile multipletypefile;

        public static MultipleTypeFile _getInstance
        {
            get
            {
                // Lazy creation: the first read builds the object and every later read returns
                // that same object.
                if (multipletypefile == null)
                {
                    multipletypefile = new MultipleTypeFile();
                }

                return multipletypefile;
            }
        }

        /// <summary>
        /// Not filled by the methods, which build their own lists on each call.
        /// </summary>
        public List<FileStudentList> fileStudentList { get; set; }

        public ResponseMultiTypeFileBO SaveMultipleTypeFileold31may2023(MultiTypeFileBO objMultiTypeFileBO)
        {
            // Filled in step by step and returned at the end even when an exception was caught, so
            // callers get a response object rather than an exception.
            ResponseMultiTypeFileBO objResponse = new ResponseMultiTypeFileBO();
            try
            {
                DataSet dsresult = new DataSet();
                DataTable dtresult = new DataTable();
                String ActionResult = objMultiTypeFileBO.ActionResult;

                // These three tables go out as structured parameters, and their rows are added by
                // position below, so the column order set here decides which value lands in which
                // column.
                DataTable dtAssesmentclass = new DataTable();
                dtAssesmentclass.Columns.Add("ClassId");
                DataTable lstFile = new DataTable();
                lstFile.Columns.Add("itemNo");
                lstFile.Columns.Add("FilePath");
                lstFile.Columns.Add("FileType");
                lstFile.Columns.Add("FileThumbPath");
                DataTable StudentList = new DataTable();
                StudentList.Columns.Add("StudentId");

                // Only an exactly empty string skips the split. "3,5," yields the rows "3", "5"
                // and "", so a trailing comma adds an empty row. A null list is not string.Empty,
                // so Split throws and the catch returns code "0".
                if (objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] ClassIdArray = objMultiTypeFileBO.ClassListId.Split(',');
                    for (int i = 0; i < ClassIdArray.Length; i++)
                    {
                        dtAssesmentclass.Rows.Add(ClassIdArray[i]);
                    }
                }
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] StudentListArray = objMultiTypeFileBO.StudentIdList.Split(',');
                    for (int i = 0; i < StudentListArray.Length; i++)
                    {
                        StudentList.Rows.Add(StudentListArray[i]);
                    }
                }
                // Each comma-separated entry becomes one file row, numbered from 1 in itemNo. For
                // example, "a.pdf,b.jpg" gives (1, a.pdf, a.pdf) and (2, b.jpg, b.jpg).
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    string[] FileArray = objMultiTypeFileBO.filePathList.Split(',');
                    int i = 1;
                    for (int p = 0; p < FileArray.Length; p++)
                    {
                        string file = FileArray[p];

                        // Rows.Add fills columns by position: i goes to itemNo, and the same path
                        // string goes to both FilePath and FileType. FileThumbPath gets no value
                        // and stays DBNull.
                        lstFile.Rows.Add(i, file, file);
                        i++;
                    }
                }
                Hashtable htSubjectCurriculums = new Hashtable();
                // The connection string is read from the "Setting" hashtable in application state
                // through HttpContext.Current. Outside a web request that lookup throws, and the
                // catch turns the failure into code "0".
                CommandExecutor cnAssessment = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                String[] TempAssessment = { "Student Master" };
                SpParameters objSpParamAssessment = new SpParameters(RdbmsType.SqlServer);
                dsresult = new DataSet();

                // The class, student and file tables are sent even when empty, for example when
                // ClassListId was an empty string.
                objSpParamAssessment.AddSQL("@ClassIdList", SqlDbType.Structured, dtAssesmentclass, ParameterDirection.Input);
                objSpParamAssessment.AddSQL("@StudentIdList", SqlDbType.Structured, StudentList, ParameterDirection.Input);
                objSpParamAssessment.AddSQL("@FileList", SqlDbType.Structured, lstFile, ParameterDirection.Input);
                objSpParamAssessment.Add("@Action", System.Data.DbType.String, objMultiTypeFileBO.ActionResult, ParameterDirection.Input);
                objSpParamAssessment.Add("@FileTitle", System.Data.DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                objSpParamAssessment.Add("@FileType", System.Data.DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                objSpParamAssessment.Add("@FileDescription", System.Data.DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);
                objSpParamAssessment.Add("@MagazinePath", System.Data.DbType.String, objMultiTypeFileBO.MagazinePath, ParameterDirection.Input);
                objSpParamAssessment.Add("@UploadDate", System.Data.DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                objSpParamAssessment.Add("@FileCategoryCode", System.Data.DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                objSpParamAssessment.Add("@CreatedBy", System.Data.DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                objSpParamAssessment.Add("@ipAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                // Null or empty SentTo is sent as DBNull rather than as an empty string.
                if (string.IsNullOrEmpty(objMultiTypeFileBO.SentTo))
                {
                    objSpParamAssessment.Add("@SentTo", DbType.String, System.DBNull.Value, System.Data.ParameterDirection.Input);
                }
                else
                {
                    objSpParamAssessment.Add("@SentTo", DbType.String, objMultiTypeFileBO.SentTo, System.Data.ParameterDirection.Input);
                }
                // Output parameters that the procedure fills; they are read back after
                // ExecuteDataSet returns.
                objSpParamAssessment.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParamAssessment.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                // The audience is matched case-insensitively. "all school" sends no ids, "branch"
                // and "classlist" send only BranchId, "class" adds ClassId, and "section" adds
                // SectionId. A null ActionResult makes ToLower throw before any database call.
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    objSpParamAssessment.Add("@BranchId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParamAssessment.Add("@ClassId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParamAssessment.Add("@SectionId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);

                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    objSpParamAssessment.Add("@BranchId", System.Data.DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@ClassId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);
                    objSpParamAssessment.Add("@SectionId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);

                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    objSpParamAssessment.Add("@BranchId", System.Data.DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@ClassId", System.Data.DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@SectionId", System.Data.DbType.Int32, System.DBNull.Value, ParameterDirection.Input);


                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    objSpParamAssessment.Add("@BranchId", System.Data.DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@ClassId", System.Data.DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@SectionId", System.Data.DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);

                }
                else  //for student and subject
                {
                    // Any value not matched above, such as "student" or "subject", lands here.
                    // This is the only branch that also adds @SubjectId; the other branches send
                    // no @SubjectId parameter at all.
                    objSpParamAssessment.Add("@BranchId", System.Data.DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@ClassId", System.Data.DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@SectionId", System.Data.DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                    objSpParamAssessment.Add("@SubjectId", System.Data.DbType.Int32, objMultiTypeFileBO.SubjectId, ParameterDirection.Input);

                }
                dsresult = new DataSet();
                // First procedure: it saves the upload and returns rows describing the students it
                // reached, read below by column name.
                cnAssessment.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddmultipleFileDetailsNew1", dsresult, TempAssessment, objSpParamAssessment);
                // These codes reach the response only if the second procedure is skipped and
                // nothing else overwrites them. On the normal path they are replaced by the second
                // procedure's output.
                String returnCode = Convert.ToString(objSpParamAssessment.GetOutputParamValue("@Rcode"));
                String returnMessage = Convert.ToString(objSpParamAssessment.GetOutputParamValue("@Rmessage"));

                // Tables[0] requires the procedure to return at least one result table. Zero rows
                // is treated as a failed save and goes to the else branch.
                if (dsresult.Tables[0].Rows.Count > 0)
                {
                    // Twelve columns, filled by position in the loop below; the blank SMS and
                    // notification columns are left for sendSMSandNotification.
                    dtresult.Columns.Add("studentFileHistoryId");
                    dtresult.Columns.Add("StudentId");

                    dtresult.Columns.Add("MobileNo1");
                    dtresult.Columns.Add("SentMessageTemplate");
                    dtresult.Columns.Add("Title");
                    dtresult.Columns.Add("UsedApp");
                    dtresult.Columns.Add("UsedSMS");
                    dtresult.Columns.Add("PTCSMS");
                    dtresult.Columns.Add("SentSMS");
                    dtresult.Columns.Add("SMSResponse");
                    dtresult.Columns.Add("SentNotification");
                    dtresult.Columns.Add("NotificationResponse");


                    foreach (DataRow dr in dsresult.Tables[0].Rows)
                    {
                        // Positional mapping: FileTitle lands in SentMessageTemplate and
                        // FileCategoryName lands in Title. The four trailing empty strings fill
                        // SentSMS, SMSResponse, SentNotification and NotificationResponse.
                        dtresult.Rows.Add(dr["studentFileHistoryId"].ToString(), dr["StudentId"].ToString(), dr["MobileNo1"], objMultiTypeFileBO.FileTitle, objMultiTypeFileBO.FileCategoryName, dr["UsedApp"].ToString(), dr["UsedSMS"].ToString(), dr["PTCSMS"].ToString(), "", "", "", "");
                    }

                    // CategoryCode is compared as a string, so "101" matches but " 101" or "0101"
                    // do not. Codes 106, 112 and 113 and any unknown code all give an empty
                    // template and title.
                    string SentMessageTemplate = "";
                    string Title = "";
                    if (objMultiTypeFileBO.CategoryCode == "101")
                    {
                        SentMessageTemplate = "Homework";
                        Title = "Homework_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "102")
                    {
                        SentMessageTemplate = "Circular/Notice";
                        Title = "Circular_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "103")
                    {
                        SentMessageTemplate = "Indiscipline";
                        Title = "Indicipline_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "104")
                    {
                        SentMessageTemplate = "Assignments";
                        Title = "Assignments";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "105")
                    {
                        SentMessageTemplate = "Video Gallery";
                        Title = "Videos";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "106")
                    {
                        SentMessageTemplate = "";
                        Title = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "107")
                    {
                        SentMessageTemplate = "Syllabus";
                        Title = "syllabys_List";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "108")
                    {
                        SentMessageTemplate = "Datasheet";
                        Title = "DateSheet";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "109")
                    {
                        SentMessageTemplate = "Result";
                        Title = "Result";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "110")
                    {
                        SentMessageTemplate = "Image Gallery";
                        Title = "Image_Gallery";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "111")
                    {
                        SentMessageTemplate = "Online Study";
                        Title = "Online_Study";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "112")
                    {
                        SentMessageTemplate = "";
                        Title = "";
                    }
                    else if (objMultiTypeFileBO.CategoryCode == "113")
                    {
                        SentMessageTemplate = "";
                        Title = "";
                    }
                    else
                    {
                        SentMessageTemplate = "";
                        Title = "";
                    }

                    // The table, the compose, page and sent-type options, the branch, and the
                    // template and title chosen above are passed on. The returned DataSet replaces
                    // the first procedure's result in dsresult.
                    dsresult = sendSMSandNotification(dtresult, objMultiTypeFileBO.composeSMSOption, objMultiTypeFileBO.pageName, objMultiTypeFileBO.SentType, objMultiTypeFileBO.BranchId, SentMessageTemplate, Title);


                    // If sendSMSandNotification returned null, the unsent table built above is
                    // used instead, so the second procedure still receives the student rows.
                    DataTable dbExcutableColumn = returndbExecutableColumnOnly(dsresult != null ? dsresult.Tables[0] : dtresult);

                    // With zero rows the second procedure is skipped. Nothing on that path assigns
                    // responseCode, responseMessage or RecordCount, so the response keeps whatever
                    // values it was created with.
                    if (dbExcutableColumn.Rows.Count > 0)
                    {
                        Hashtable htsStudentMaster = new Hashtable();
                        CommandExecutor cnSTM = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                        String[] TempSTM = { "Student Master" };
                        SpParameters objSpParamSTM = new SpParameters(RdbmsType.SqlServer);

                        objSpParamSTM.AddSQL("@NotificationSentHistory", SqlDbType.Structured, dbExcutableColumn, ParameterDirection.Input);
                        objSpParamSTM.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                        objSpParamSTM.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                        dsresult = new DataSet();
                        // Second procedure: it receives the reduced table as
                        // @NotificationSentHistory and returns the per-student rows used for the
                        // response list.
                        cnSTM.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.UpdateresponseofMultipleFileUpload", dsresult, TempSTM, objSpParamSTM);
                        returnCode = Convert.ToString(objSpParamSTM.GetOutputParamValue("@Rcode"));
                        returnMessage = Convert.ToString(objSpParamSTM.GetOutputParamValue("@Rmessage"));
                        // From here the response reports the second procedure's code and message,
                        // not the first one's.
                        objResponse.responseCode = returnCode;
                        objResponse.responseMessage = returnMessage;
                        if (dsresult != null && dsresult.Tables[0].Rows.Count > 0)
                        {
                            // Each call builds a fresh local list; this name hides the class
                            // property.
                            List<FileStudentList> fileStudentList = new List<FileStudentList>();

                            foreach (DataRow dr in dsresult.Tables[0].Rows)
                            {
                                FileStudentList AssessmentFile = new FileStudentList();
                                // Convert.ToInt32 throws on DBNull, so a null
                                // studentFileHistoryId, StudentId or RollNo fails the whole call
                                // with code "0" after both procedures have already run.
                                // Convert.ToString turns DBNull into "".
                                AssessmentFile.studentFileHistoryId = Convert.ToInt32(dr["studentFileHistoryId"]);
                                AssessmentFile.CategoryName = Convert.ToString(dr["CategoryName"]);
                                AssessmentFile.StudentId = Convert.ToInt32(dr["StudentId"]);
                                AssessmentFile.RollNo = Convert.ToInt32(dr["RollNo"]);
                                AssessmentFile.StudentName = Convert.ToString(dr["StudentName"]);
                                AssessmentFile.FatherName = Convert.ToString(dr["FatherName"]);
                                AssessmentFile.MobileNo1 = Convert.ToString(dr["MobileNo1"]);
                                AssessmentFile.EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]);
                                AssessmentFile.ImagePath = Convert.ToString(dr["ImagePath"]);
                                AssessmentFile.ClassName = Convert.ToString(dr["ClassName"]);
                                AssessmentFile.SectionName = Convert.ToString(dr["SectionName"]);
                                AssessmentFile.FilePath = Convert.ToString(dr["FilePath"]);
                                AssessmentFile.FileType = Convert.ToString(dr["FileType"]);
                                AssessmentFile.FileTitle = Convert.ToString(dr["FileTitle"]);
                                AssessmentFile.FileDescription = Convert.ToString(dr["FileDescription"]);
                                AssessmentFile.uploadDate = Convert.ToString(dr["uploadDate"]);
                                AssessmentFile.NotificationResponse = Convert.ToString(dr["NotificationResponse"]);
                                AssessmentFile.MagazinePath = Convert.ToString(dr["MagazinePath"]);
                                fileStudentList.Add(AssessmentFile);
                            }
                            {
                                // The student list is wrapped in a single MultiTypeFileBO, so
                                // responseObject always holds exactly one element on this path.
                                List<MultiTypeFileBO> mstFileMaster = new List<MultiTypeFileBO>();
                                MultiTypeFileBO objFileMasterBO = new MultiTypeFileBO();
                                objFileMasterBO.studentList = fileStudentList;
                                mstFileMaster.Add(objFileMasterBO);
                                // RecordCount counts the second procedure's rows, not the rows
                                // from the first save.
                                objResponse.RecordCount = dsresult.Tables[0].Rows.Count;
                                objResponse.responseObject = mstFileMaster;
                            }
                        }
                    }
                }
                else
                {
                    objResponse.responseCode = "0";
                    // The message names the category, for example "Something bad happend while
                    // submitting Homework" when FileCategoryName is "Homework".
                    objResponse.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including ones raised after the database writes, replaces the
                // response with code "0", the exception message and a count of 0.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }
    }
}
