/*
 * Records multi-file uploads and their per-student notifications in SQL Server through stored
 * procedures. Comma-separated id and path lists become single-column or four-column DataTables,
 * which are passed as structured parameters. The two save methods store a file set for a recipient
 * scope and return one StudentNotificationRecord per recipient row. Those records carry the same
 * fields that SendMultiFileNotification reads from its input, tags with a category heading and
 * list table name, hands to sendSMSandNotification and writes back. Each public method reads the
 * connection string from the application-level "Setting" Hashtable on every call and turns any
 * exception into responseCode "0" with the exception message.
 */
using BusinessLayer.RALVINEX.BO;
using BusinessLayer.RALVINEX.API;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using BusinessLayer.CommonClass;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public partial class MultipleTypeFile
    {
        /// <summary>
        /// Sends FileId, IsActive and a list of history ids to proc_UpdateStudentFIleHistoryStatus
        /// and returns the procedure's code and message. The student list and RecordCount are
        /// filled only when the code is "1" and the first result table has rows; otherwise they
        /// stay as the new response object holds them.
        /// </summary>
        public ResponseMultiTypeFileBO UpdateFileStudentHistoryActiveStatus(MultiTypeFileBO objMTF)
        {
            ResponseMultiTypeFileBO objResponseMultiTypeFileBO = new ResponseMultiTypeFileBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable settings = new Hashtable();
                // Needs a live HttpContext and an Application["Setting"] Hashtable with a
                // "ConnectionString" entry. A missing context or key throws here and, because this
                // is inside the try, ends as responseCode "0".
                settings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string dbConString = settings["ConnectionString"].ToString();
                DataTable studentFileHistoryDT = new DataTable();
                // The single column is named StudentId but carries the history ids. A structured
                // parameter is matched to its SQL table type by column position, so this shape
                // must keep matching what the procedure declares.
                studentFileHistoryDT.Columns.Add("StudentId");
                // Only the exact empty string skips the split, and an empty table is then still
                // sent; a null list makes Split throw and the method returns code "0". For
                // "12,,15" three rows are added: "12", "" and "15", since empty entries are not
                // removed.
                if (objMTF.studentFileHistoryIdList != string.Empty)
                {
                    string[] studentFileHistoryId = objMTF.studentFileHistoryIdList.Split(',');
                    for (int i = 0; i < studentFileHistoryId.Length; i++)
                    {
                        studentFileHistoryDT.Rows.Add(studentFileHistoryId[i]);
                    }
                }
                // The result tables are read by index below, so this method does not rely on the
                // "Student Master" name given to ExecuteDataSet.
                CommandExecutor ce = new CommandExecutor(dbConString, true);
                String[] sqlTables = { "Student Master" };

                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@FileId", DbType.String, objMTF.FileId, ParameterDirection.Input);
                spPara.Add("@IsActive", DbType.String, objMTF.IsActive, ParameterDirection.Input);
                spPara.AddSQL("@StudentFileHistoryIdList", SqlDbType.Structured, studentFileHistoryDT, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters; their values can only be read from
                // spPara after ExecuteDataSet has run.
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.proc_UpdateStudentFIleHistoryStatus", ds, sqlTables, spPara);

                // Convert.ToString turns the Int16 code into text such as "1", which is what the
                // comparison below tests; a null output becomes an empty string.
                string ReturnCode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string ReturnMessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));


                objResponseMultiTypeFileBO.responseCode = ReturnCode;
                objResponseMultiTypeFileBO.responseMessage = ReturnMessage;

                if (ReturnCode == "1")
                {
                    // If the procedure returns no result set, Tables[0] throws and the catch
                    // replaces the procedure's code and message with "0" and the exception text.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        List<FileStudentList> fileStudentList = new List<FileStudentList>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each column named here must exist in the result. Convert.ToString
                            // maps DBNull to an empty string, but Convert.ToInt32 throws on
                            // DBNull, so a null FileId, studentFileHistoryId, StudentId or RollNo
                            // sends the whole call into the catch.
                            fileStudentList.Add(new FileStudentList
                            {
                                FileId = Convert.ToInt32(dr["FileId"]),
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
                                StudentFileStatus = Convert.ToString(dr["StudentFileStatus"]),
                                NotificationResponse = Convert.ToString(dr["NotificationResponse"]),
                            });
                        }
                        // The students are wrapped in a one-element list of MultiTypeFileBO so
                        // responseObject has the list shape the other methods return.
                        List<MultiTypeFileBO> objOMultiTypeFileBO = new List<MultiTypeFileBO>();
                        objOMultiTypeFileBO.Add(new MultiTypeFileBO
                        {
                            studentList = fileStudentList
                        });
                        objResponseMultiTypeFileBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseMultiTypeFileBO.responseObject = objOMultiTypeFileBO;

                    }
                }




            }
            catch (Exception ex)
            {
                // responseObject is not reset here; it is only assigned as the try block's final
                // step, so after an exception it is still whatever the new response held.
                objResponseMultiTypeFileBO.responseCode = "0";
                objResponseMultiTypeFileBO.responseMessage = ex.Message;
                objResponseMultiTypeFileBO.RecordCount = 0;
            }

            return objResponseMultiTypeFileBO;
        }
        public List<StudentNotificationRecord> objStudentNotificationRecord { get; set; }
        /// <summary>
        /// Saves one file set for a recipient scope via AddmultipleFileDetails and returns one
        /// StudentNotificationRecord per row of the first result table. ClassListId, filePathList
        /// and StudentIdList are comma-separated, and each becomes a structured parameter.
        /// ActionResult selects which of BranchId, ClassId and SectionId are sent as values and
        /// which as DBNull.
        /// </summary>
        public ResponseMultiTypeFileBO SaveMultipleTypeFile1(MultiTypeFileBO objMultiTypeFileBO)
        {
            ResponseMultiTypeFileBO objResponseMultiTypeFileBO = new ResponseMultiTypeFileBO();
            try
            {
                DataTable dtMenu = new DataTable();
                var jsonStr = Convert.ToString(objMultiTypeFileBO.ActionResult);
                //class list

                DataTable classIdDT = new DataTable();
                classIdDT.Columns.Add("ClassId");
                // As with the other lists, only "" skips the split, so an empty table is still
                // passed; a null list throws into the catch.
                if (objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] classid = objMultiTypeFileBO.ClassListId.Split(',');

                    for (int i = 0; i < classid.Length; i++)
                    {
                        classIdDT.Rows.Add(classid[i]);
                    }
                }

                DataTable dtFileList = new DataTable();
                // Rows are added with three values into four columns. For filePathList
                // "a.pdf,b.jpg" the rows are (1, a.pdf, a.pdf) and (2, b.jpg, b.jpg): the path
                // fills both FilePath and FileType, and FileThumbPath is left unset.
                dtFileList.Columns.Add("itemNo");
                dtFileList.Columns.Add("FilePath");
                dtFileList.Columns.Add("FileType");
                dtFileList.Columns.Add("FileThumbPath");
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    
                    string[] file = objMultiTypeFileBO.filePathList.Split(',');
                    // itemNo counts from 1 in list order, giving each file its position within
                    // this upload.
                    int itemNo = 1;
                    for (int i = 0; i < file.Length; i++)
                    {
                        var path = file[i];
                        dtFileList.Rows.Add(itemNo, path, path);
                        itemNo++;
                    }
                }

                DataTable dtStudentId = new DataTable();
                dtStudentId.Columns.Add("StudentId");
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] studentId = objMultiTypeFileBO.StudentIdList.Split(',');

                    for (int i = 0; i < studentId.Length; i++)
                    {
                        dtStudentId.Rows.Add(studentId[i]);
                    }
                }

                Hashtable settings = new Hashtable();
                // Same settings lookup as the update method: this needs the current request's
                // HttpContext and throws into the catch when it or the key is missing.
                settings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string dbConString = settings["ConnectionString"].ToString();
                CommandExecutor ce = new CommandExecutor(dbConString, true);
                String[] sqlTables = { "Student Master" };
                DataSet objds = new DataSet();
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                // All three table-valued parameters are passed even when empty, so the procedure
                // always receives ClassIdList, StudentIdList and FileList.
                spPara.AddSQL("@ClassIdList", SqlDbType.Structured, classIdDT, ParameterDirection.Input);
                spPara.AddSQL("@StudentIdList", SqlDbType.Structured, dtStudentId, ParameterDirection.Input);
                spPara.AddSQL("@FileList", SqlDbType.Structured, dtFileList, ParameterDirection.Input);
                // ActionResult is sent unchanged as @Action, while the branch below compares its
                // lower-cased form. A null ActionResult throws at the first ToLower, and the
                // method returns code "0".
                spPara.Add("@Action", DbType.String, objMultiTypeFileBO.ActionResult, ParameterDirection.Input);
                spPara.Add("@FileTitle", DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                spPara.Add("@FileType", DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                spPara.Add("@FileDescription", DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);
                spPara.Add("@UploadDate", DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                spPara.Add("@FileCategoryCode", DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                spPara.Add("@CreatedBy", DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                // The caller's address from CommonMethods.GetIPAddress is passed alongside
                // CreatedBy.
                spPara.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Scope is chosen case-insensitively. "All School" sends all three ids as DBNull,
                // "branch" or "classlist" sends only BranchId, "class" adds ClassId, and "section"
                // sends all three. For example, ActionResult "Class" with BranchId 4 and ClassId 9
                // sends 4, 9 and DBNull.
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    spPara.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }
                else
                {
                    // Any other ActionResult, including an empty one, sends all three ids exactly
                    // as the "section" case does.
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }


                // Both the output parameters and the first result table are read after this call;
                // the @Rcode value is used only when that table has rows.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddmultipleFileDetails", objds, sqlTables, spPara);

                string ReturnCode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string ReturnMessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                // This list is local to the method, so the records reach the caller only through
                // responseObject.
                List<StudentNotificationRecord> objStudentNotificationRecord = new List<StudentNotificationRecord>();
                // An empty first table is treated as failure whatever @Rcode says: the else branch
                // reports code "0" and a message built from FileCategoryName.
                if (objds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objds.Tables[0].Rows)
                    {
                        // Every value is kept as text through Convert.ToString, so DBNull columns
                        // become empty strings rather than throwing; a missing column name still
                        // throws into the catch. The MobileNo1 column is read into Mobile1.
                        objStudentNotificationRecord.Add(new StudentNotificationRecord
                        {
                            studentFileHistoryId = Convert.ToString(dr["studentFileHistoryId"]),
                            StudentId = Convert.ToString(dr["StudentId"]),
                            Mobile1 = Convert.ToString(dr["MobileNo1"]),
                            SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                            Title = Convert.ToString(dr["Title"]),
                            UsedApp = Convert.ToString(dr["UsedApp"]),
                            UsedSMS = Convert.ToString(dr["UsedSMS"]),
                            PTCSMS = Convert.ToString(dr["PTCSMS"])
                        });
                    }

                    List<MultiTypeFileBO> objOMultiTypeFileBO = new List<MultiTypeFileBO>();
                    objOMultiTypeFileBO.Add(new MultiTypeFileBO
                    {
                        StudentNotificationRecord = objStudentNotificationRecord

                    });

                    // responseCode and responseMessage come from the procedure only on this path.
                    objResponseMultiTypeFileBO.responseCode = ReturnCode; ;
                    objResponseMultiTypeFileBO.RecordCount = objds.Tables[0].Rows.Count;
                    objResponseMultiTypeFileBO.responseObject = objOMultiTypeFileBO;
                    objResponseMultiTypeFileBO.responseMessage = ReturnMessage;

                }
                else
                {
                    // The procedure's @Rmessage is discarded here. The caller sees a fixed message
                    // ending in FileCategoryName, and a null FileCategoryName adds nothing to that
                    // message.
                    objResponseMultiTypeFileBO.responseCode = "0";
                    objResponseMultiTypeFileBO.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                    objResponseMultiTypeFileBO.RecordCount = 0;
                    objResponseMultiTypeFileBO.responseObject = null;
                }

            }
            catch (Exception ex)
            {
                // Unlike the update method, this catch also clears responseObject and RecordCount,
                // so no partial record list is returned after an error.
                objResponseMultiTypeFileBO.responseCode = "0";
                objResponseMultiTypeFileBO.responseMessage = ex.Message;
                objResponseMultiTypeFileBO.RecordCount = 0;
                objResponseMultiTypeFileBO.responseObject = null;
            }

            return objResponseMultiTypeFileBO;

        }

        public ResponseMultiTypeFileBO SaveMultipleTypeFileNew1(MultiTypeFileBO objMultiTypeFileBO)
        {
            ResponseMultiTypeFileBO objResponseMultiTypeFileBO = new ResponseMultiTypeFileBO();
            try
            {
                DataTable dtMenu = new DataTable();
                //class list

                DataTable classIdDT = new DataTable();
                classIdDT.Columns.Add("ClassId");
                if (objMultiTypeFileBO.ClassListId != string.Empty)
                {
                    string[] classid = objMultiTypeFileBO.ClassListId.Split(',');

                    for (int i = 0; i < classid.Length; i++)
                    {
                        classIdDT.Rows.Add(classid[i]);
                    }
                }

                DataTable dtFileList = new DataTable();
                dtFileList.Columns.Add("itemNo");
                dtFileList.Columns.Add("FilePath");
                dtFileList.Columns.Add("FileType");
                dtFileList.Columns.Add("FileThumbPath");
                if (objMultiTypeFileBO.filePathList != string.Empty)
                {
                    
                    string[] file = objMultiTypeFileBO.filePathList.Split(',');
                    int itemNo = 1;
                    for (int i = 0; i < file.Length; i++)
                    {
                        var path = file[i];
                        // Same three-value row as in SaveMultipleTypeFile1: itemNo, then the path
                        // in both FilePath and FileType, with FileThumbPath unset.
                        dtFileList.Rows.Add(itemNo, path, path);
                        itemNo++;
                    }
                }

                DataTable dtStudentId = new DataTable();
                dtStudentId.Columns.Add("StudentId");
                if (objMultiTypeFileBO.StudentIdList != string.Empty)
                {
                    string[] studentId = objMultiTypeFileBO.StudentIdList.Split(',');

                    for (int i = 0; i < studentId.Length; i++)
                    {
                        dtStudentId.Rows.Add(studentId[i]);
                    }
                }

                Hashtable settings = new Hashtable();
                settings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string dbConString = settings["ConnectionString"].ToString();
                CommandExecutor ce = new CommandExecutor(dbConString, true);
                String[] sqlTables = { "Student Master" };
                DataSet objds = new DataSet();
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.AddSQL("@ClassIdList", SqlDbType.Structured, classIdDT, ParameterDirection.Input);
                spPara.AddSQL("@StudentIdList", SqlDbType.Structured, dtStudentId, ParameterDirection.Input);
                spPara.AddSQL("@FileList", SqlDbType.Structured, dtFileList, ParameterDirection.Input);
                spPara.Add("@Action", DbType.String, objMultiTypeFileBO.ActionResult, ParameterDirection.Input);
                spPara.Add("@FileTitle", DbType.String, objMultiTypeFileBO.FileTitle, ParameterDirection.Input);
                spPara.Add("@FileType", DbType.String, objMultiTypeFileBO.FileType, ParameterDirection.Input);
                spPara.Add("@FileDescription", DbType.String, objMultiTypeFileBO.FileDescription, ParameterDirection.Input);
                // MagazinePath, and SentTo further down, are inputs that this variant passes and
                // SaveMultipleTypeFile1 does not.
                spPara.Add("@MagazinePath", DbType.String, objMultiTypeFileBO.MagazinePath, ParameterDirection.Input);
                spPara.Add("@UploadDate", DbType.String, objMultiTypeFileBO.UploadDate, ParameterDirection.Input);
                spPara.Add("@FileCategoryCode", DbType.Int32, objMultiTypeFileBO.CategoryCode, ParameterDirection.Input);
                spPara.Add("@CreatedBy", DbType.Int32, objMultiTypeFileBO.CreatedBy, ParameterDirection.Input);
                spPara.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spPara.Add("@SentTo", DbType.String, objMultiTypeFileBO.SentTo, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The scope rules match SaveMultipleTypeFile1 for "all school",
                // "branch"/"classlist", "class" and "section"; none of these cases adds
                // @SubjectId.
                if (objMultiTypeFileBO.ActionResult.ToLower() == "all school")
                {
                    spPara.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "branch" || objMultiTypeFileBO.ActionResult.ToLower() == "classlist")
                {
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "class")
                {
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objMultiTypeFileBO.ActionResult.ToLower() == "section")
                {
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                }
                else
                {
                    spPara.Add("@BranchId", DbType.Int32, objMultiTypeFileBO.BranchId, ParameterDirection.Input);
                    spPara.Add("@ClassId", DbType.Int32, objMultiTypeFileBO.ClassId, ParameterDirection.Input);
                    spPara.Add("@SectionId", DbType.Int32, objMultiTypeFileBO.SectionId, ParameterDirection.Input);
                    // @SubjectId is added only in this fallback, so for the four named actions the
                    // procedure receives no @SubjectId parameter at all.
                    spPara.Add("@SubjectId", DbType.Int32, objMultiTypeFileBO.SubjectId, ParameterDirection.Input);
                }

                // Output values are read straight after the call, before the first result table is
                // checked.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AddmultipleFileDetailsNew1working", objds, sqlTables, spPara);
                string ReturnCode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string ReturnMessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                List<StudentNotificationRecord> objStudentNotificationRecord = new List<StudentNotificationRecord>();
                if (objds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in objds.Tables[0].Rows)
                    {
                        // Besides the fields SaveMultipleTypeFile1 maps, Subjectname is taken from
                        // a column named subjectname. The procedure's first table must include
                        // that column, or the mapping throws into the catch.
                        objStudentNotificationRecord.Add(new StudentNotificationRecord
                        {
                            studentFileHistoryId = Convert.ToString(dr["studentFileHistoryId"]),
                            StudentId = Convert.ToString(dr["StudentId"]),
                            Mobile1 = Convert.ToString(dr["MobileNo1"]),
                            SentMessageTemplate = Convert.ToString(dr["SentMessageTemplate"]),
                            Title = Convert.ToString(dr["Title"]),
                            UsedApp = Convert.ToString(dr["UsedApp"]),
                            UsedSMS = Convert.ToString(dr["UsedSMS"]),
                            PTCSMS = Convert.ToString(dr["PTCSMS"]),
                            Subjectname = Convert.ToString(dr["subjectname"])
                        });
                    }

                    List<MultiTypeFileBO> objOMultiTypeFileBO = new List<MultiTypeFileBO>();
                    objOMultiTypeFileBO.Add(new MultiTypeFileBO
                    {
                        StudentNotificationRecord = objStudentNotificationRecord

                    });

                    objResponseMultiTypeFileBO.responseCode = ReturnCode; ;
                    objResponseMultiTypeFileBO.RecordCount = objds.Tables[0].Rows.Count;
                    objResponseMultiTypeFileBO.responseObject = objOMultiTypeFileBO;
                    objResponseMultiTypeFileBO.responseMessage = ReturnMessage;

                }
                else
                {
                    // As in SaveMultipleTypeFile1, no rows means code "0" and a fixed message,
                    // regardless of the procedure's outputs.
                    objResponseMultiTypeFileBO.responseCode = "0";
                    objResponseMultiTypeFileBO.responseMessage = "Something bad happend while submitting " + objMultiTypeFileBO.FileCategoryName;
                    objResponseMultiTypeFileBO.RecordCount = 0;
                    objResponseMultiTypeFileBO.responseObject = null;
                }

            }
            catch (Exception ex)
            {
                // Errors clear responseObject and RecordCount before returning.
                objResponseMultiTypeFileBO.responseCode = "0";
                objResponseMultiTypeFileBO.responseMessage = ex.Message;
                objResponseMultiTypeFileBO.RecordCount = 0;
                objResponseMultiTypeFileBO.responseObject = null;
            }

            return objResponseMultiTypeFileBO;

        }
        /// <summary>
        /// Turns the caller's StudentNotificationRecord list into a bulk table and passes it, with
        /// a category heading and list table name, to sendSMSandNotification. The first table of
        /// that result goes through returndbExecutableColumnOnly and is then sent to
        /// UpdateresponseofMultipleFileUpload, whose student rows are returned. If that table is
        /// empty, no database call is made and nothing is assigned to the response.
        /// </summary>
        public ResponseMultiTypeFileBO SendMultiFileNotification(MultiTypeFileBO objMultiTypeFileBO)
        {
            ResponseMultiTypeFileBO objResponseMultiTypeFileBO = new ResponseMultiTypeFileBO();
            try
            {
                

                DataSet ds = new DataSet();
                // Columns are filled by position in Rows.Add below, so the order here and the
                // order of values there must stay aligned; the last four columns start as empty
                // strings.
                DataTable BulkdataTable = new DataTable();
                BulkdataTable.Columns.Add("studentFileHistoryId");
                BulkdataTable.Columns.Add("StudentId");
                BulkdataTable.Columns.Add("MobileNo1");
                BulkdataTable.Columns.Add("SentMessageTemplate");
                BulkdataTable.Columns.Add("Title");
                BulkdataTable.Columns.Add("UsedApp");
                BulkdataTable.Columns.Add("UsedSMS");
                BulkdataTable.Columns.Add("PTCSMS");
                BulkdataTable.Columns.Add("SentSMS");
                BulkdataTable.Columns.Add("SMSResponse");
                BulkdataTable.Columns.Add("SentNotification");
                BulkdataTable.Columns.Add("NotificationResponse");

                // A null StudentNotificationRecord list throws here and ends as code "0"; an empty
                // list produces an empty bulk table.
                foreach (StudentNotificationRecord notition in objMultiTypeFileBO.StudentNotificationRecord)
                {
                    var Title = "";
                    // A non-empty FileCategoryName overrides every record's own Title. Only the
                    // exact empty string falls back to each record's Title, so a null
                    // FileCategoryName gives every row a null Title.
                    if (objMultiTypeFileBO.FileCategoryName == "")
                    {
                        Title = notition.Title;
                    }
                    else
                    {
                        Title = objMultiTypeFileBO.FileCategoryName;
                    }

                    BulkdataTable.Rows.Add(
                   notition.studentFileHistoryId,
                   notition.StudentId,
                   notition.Mobile1,
                   notition.SentMessageTemplate,
                   Title,
                   notition.UsedApp,
                   notition.UsedSMS,
                   notition.PTCSMS,
                   "",
                   "",
                   "",
                   "");
                }


                // head and table depend only on CategoryCode, compared as an exact string; for
                // example, "102" yields head "Circular/Notice" and table "Circular_List".
                string head = "";
                string table = "";
                if (objMultiTypeFileBO.CategoryCode == "101")
                {
                    head = "Homework";
                    table = "Homework_List";
                }
                else if (objMultiTypeFileBO.CategoryCode == "102")
                {
                    head = "Circular/Notice";
                    table = "Circular_List";
                }
                else if (objMultiTypeFileBO.CategoryCode == "103")
                {
                    head = "Indiscipline";
                    table = "Indicipline_List";
                }
                else if (objMultiTypeFileBO.CategoryCode == "104")
                {
                    head = "Assignments";
                    table = "Assignments";
                }
                else if (objMultiTypeFileBO.CategoryCode == "105")
                {
                    head = "Video Gallery";
                    table = "Videos";
                }
                else if (objMultiTypeFileBO.CategoryCode == "106")
                {
                    // Codes "106", "112" and "113", and any code not listed, leave head and table
                    // as empty strings.
                    head = "";
                    table = "";
                }
                else if (objMultiTypeFileBO.CategoryCode == "107")
                {
                    head = "Syllabus";
                    table = "syllabys_List";
                }
                else if (objMultiTypeFileBO.CategoryCode == "108")
                {
                    head = "Datasheet";
                    table = "DateSheet";
                }
                else if (objMultiTypeFileBO.CategoryCode == "109")
                {
                    head = "Result";
                    table = "Result";
                }
                else if (objMultiTypeFileBO.CategoryCode == "110")
                {
                    head = "Image Gallery";
                    table = "Image_Gallery";
                }
                else if (objMultiTypeFileBO.CategoryCode == "111")
                {
                    head = "Online Study";
                    table = "Online_Study";
                }
                else if (objMultiTypeFileBO.CategoryCode == "112")
                {
                    head = "";
                    table = "";
                }
                else if (objMultiTypeFileBO.CategoryCode == "113")
                {
                    head = "";
                    table = "";
                }


                // The compose-SMS option, page name, send type and BranchId are passed through
                // unchanged with the bulk table, and the returned DataSet replaces ds.
                ds = sendSMSandNotification(BulkdataTable, objMultiTypeFileBO.composeSMSOption, objMultiTypeFileBO.pageName, objMultiTypeFileBO.SentType, objMultiTypeFileBO.BranchId, head, table);



                // Only the first table of that DataSet is used; a DataSet with no tables throws
                // here into the catch.
                DataTable dbexecutableDT = returndbExecutableColumnOnly(ds.Tables[0]);

                // When no rows remain, the method returns without setting responseCode,
                // responseMessage or RecordCount.
                if (dbexecutableDT.Rows.Count > 0)
                {
                    Hashtable settings = new Hashtable();
                    settings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                    string dbConString = settings["ConnectionString"].ToString();
                    CommandExecutor ce = new CommandExecutor(dbConString, true);
                    String[] sqlTables = { "Student Master" };

                    SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                    // The table from returndbExecutableColumnOnly is sent as a single structured
                    // parameter, so its columns must keep the order and types of the procedure's
                    // table type.
                    spPara.AddSQL("@NotificationSentHistory", SqlDbType.Structured, dbexecutableDT, ParameterDirection.Input);
                    spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    // A fresh DataSet is used so the update procedure's results are not mixed with
                    // the tables returned by sendSMSandNotification.
                    ds = new DataSet();
                    ce.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.UpdateresponseofMultipleFileUpload", ds, sqlTables, spPara);

                    string ReturnCode = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                    string ReturnMessage = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                    // The procedure's code and message are returned as they are. Unlike
                    // UpdateFileStudentHistoryActiveStatus, the student rows below are mapped
                    // whatever the code is.
                    objResponseMultiTypeFileBO.responseCode = ReturnCode;
                    objResponseMultiTypeFileBO.responseMessage = ReturnMessage;


                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        List<FileStudentList> fileStudentList = new List<FileStudentList>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // This mapping reads neither FileId nor StudentFileStatus, so those
                            // FileStudentList fields are left unset. A DBNull in any of the three
                            // integer columns throws into the catch.
                            fileStudentList.Add(new FileStudentList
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
                        List<MultiTypeFileBO> objOMultiTypeFileBO = new List<MultiTypeFileBO>();
                        objOMultiTypeFileBO.Add(new MultiTypeFileBO
                        {
                            studentList = fileStudentList
                        });
                        objResponseMultiTypeFileBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseMultiTypeFileBO.responseObject = objOMultiTypeFileBO;
                    }



                }

            }
            catch (Exception ex)
            {
                // responseObject is assigned only as the last step in the try block, so an
                // exception leaves it unset.
                objResponseMultiTypeFileBO.responseCode = "0";
                objResponseMultiTypeFileBO.responseMessage = ex.Message;
                objResponseMultiTypeFileBO.RecordCount = 0;
            }
            return objResponseMultiTypeFileBO;
         }
        private int returnEditHomeworkPermission(int BranchId)
        {
            Hashtable settings = new Hashtable();
            settings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
            string dbConString = settings["ConnectionString"].ToString();
            CommandExecutor ce = new CommandExecutor(dbConString, true);
            DataSet ds = new DataSet();
            String[] sqlTables = { "Quiz Students" };

            SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
            spPara.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
            spPara.Add("@EditTime", DbType.Int16, 0, ParameterDirection.Output);
            // ExecuteDBQuery is used because only the output parameter is needed; no result set is
            // read.
            ce.ExecuteDBQuery(CommandType.StoredProcedure, "[PTCSMS].[GetHomeworkEditableTime]", spPara);
            // The Int16 output value is converted with Convert.ToInt16 and widened to the method's
            // int return type.
            return Convert.ToInt16(spPara.GetOutputParamValue("@EditTime"));
        }
    }
}
