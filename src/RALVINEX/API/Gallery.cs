/*
 * Saves an image or video gallery entry for a branch and sends SMS and app notifications about it.
 * Each save first builds a recipient table, either from a stored-procedure lookup of the branch's
 * students or from the student list on the request. It hands that table to the shared send
 * routine, passes the per-student send results to a save procedure as a table-valued parameter,
 * and maps the rows it returns into the response. The image and video saves run the same steps and
 * differ in path parameters, page labels, procedure name and two mapped columns. Every database
 * call reads its connection string from the application's "Setting" hashtable, so it needs a live
 * HttpContext.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class Gallery
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static Gallery objectGallery;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read,
        /// so the GalleryList property is shared by all callers of this accessor.
        /// </summary>
        public static Gallery _getInstance
        {
            get
            {
                if (objectGallery == null)
                {
                    objectGallery = new Gallery();
                }
                return objectGallery;
            }
        }
        /// <summary>
        /// Not filled by the saves, which build their own recipient lists on each call.
        /// </summary>
        public List<GalleryList> GalleryList { get; set; }

        /// <summary>
        /// Loads the students to message for a branch, optionally narrowed by class and section,
        /// and appends a one-row status table so callers can read the procedure's result code next
        /// to the student rows.
        /// </summary>
        private DataSet returnStudentRecord(int? branchId, int? classId, int? sectionId)
        {
            dal.CommandExecutor objExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

            DataSet dsDashBoard = new DataSet();

            String[] Tables = { "Student Master" };

            SpParameters sp = new SpParameters(dal.RdbmsType.SqlServer);

            // A null class id is sent as DBNull, so the procedure gets no class value; the
            // branch-wide save passes null here and for the section.
            if (classId != null || classId == 0)
            {
                sp.Add("@ClassId", DbType.Int32, classId, ParameterDirection.Input);
            }
            else
            {
                sp.Add("@ClassId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            if (sectionId != null || sectionId == 0)
            {
                sp.Add("@SectionId", DbType.Int32, sectionId, ParameterDirection.Input);
            }
            else
            {
                sp.Add("@SectionId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
            }
            sp.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            // ActionResult is always sent as an empty string from this method, whatever the
            // caller's mode.
            sp.Add("@ActionResult", DbType.String, "", ParameterDirection.Input);
            sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

            // The set is filled in place, so Tables[0] holds the student rows that
            // returnSMSStudentRecord reads afterwards.
            objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.getStudentlistForCircular", dsDashBoard, Tables, sp);

            // Output values are read only after the call returns; Convert.ToString turns a null
            // output into an empty string rather than throwing.
            string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
            string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
            DataTable dtResponse = new DataTable();
            dtResponse.Columns.Add("Rcode");
            dtResponse.Columns.Add("Rmessage");
            dtResponse.Rows.Add(code, message);
            // The status table is added after the result tables, so it is always the last table
            // and never Tables[0].
            dsDashBoard.Tables.Add(dtResponse);
            return dsDashBoard;
        }

        /// <summary>
        /// Builds recipients, sends the messages, then records the image and one history row per
        /// student, returning the rows the save procedure sends back. On any exception the response
        /// gets code "0", the exception text and a count of zero.
        /// </summary>
        public ResponseGalleryBO SaveGetGalleryImage(GalleryBO objG)
        {
            ResponseGalleryBO response = new ResponseGalleryBO();
            try
            {
                DataSet studentRecord;
                DataTable dt = new DataTable();
                // ToLower throws if ActionResult is null, which lands in the catch block. A value
                // other than "branch" or "student" leaves dt with no columns or rows, and that
                // empty table still goes to the send step.
                if (objG.ActionResult.ToLower() == "branch")
                {
                    studentRecord = new DataSet();
                    studentRecord = returnStudentRecord(objG.BranchId, null, null);
                    // The branch case ignores galleryStudentList and messages every student the
                    // procedure returns for the branch.
                    dt = returnSMSStudentRecord(studentRecord.Tables[0], objG.Message, objG.Title);
                }
                else if (objG.ActionResult.ToLower() == "student")
                {
                    // These eleven columns mirror returnSMSStudentRecord in name and order, so
                    // both branches hand the send routine the same layout.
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

                    foreach (var item in objG.galleryStudentList)
                    {
                        // The PTCSMS column takes item.RALVINEX. The last four status columns
                        // start empty; they are read back from the table the send step returns.
                        dt.Rows.Add(item.StudentId, item.MobileNo1, objG.Message, objG.Title, item.UsedApp, item.UsedSMS, item.RALVINEX, "", "", "", "");
                    }
                }
                // If the send step throws, the exception reaches the catch block below, so nothing
                // is saved and the response carries code "0" with the exception text.
                studentRecord = sendSMSandNotification(dt, objG.composeSMSOption, objG.pageName, objG.SentType, objG.BranchId, "Image Gallery", "Image_Gallery");
                DataTable dtCopy = new DataTable();
                // If the send step returns no rows, nothing is saved and the response's code,
                // message and object are never set here.
                if (studentRecord != null)
                {
                    if (studentRecord.Tables[0].Rows.Count > 0)
                    {
                        // Only six columns go to the database. A structured parameter binds its
                        // columns by position, so the order set in returndbExecutableColumnOnly
                        // must match the table type the procedure expects.
                        dtCopy = returndbExecutableColumnOnly(studentRecord.Tables[0]);

                        dal.CommandExecutor objExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                        String[] Tables = { "Student Master" };
                        SpParameters objSqlParameter = new SpParameters(dal.RdbmsType.SqlServer);
                        objSqlParameter.Add("@ImagePath", DbType.String, objG.ImagePath, ParameterDirection.Input);
                        objSqlParameter.Add("@ImageThumbPath", DbType.String, objG.ImageThumbPath, ParameterDirection.Input);
                        objSqlParameter.Add("@Title", DbType.String, objG.Title, ParameterDirection.Input);
                        objSqlParameter.Add("@CreatedBy", DbType.Int32, objG.CreatedBy, ParameterDirection.Input);
                        // The IP address is looked up at save time, not taken from the request
                        // object.
                        objSqlParameter.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                        objSqlParameter.AddSQL("@StudentHistory", SqlDbType.Structured, dtCopy, ParameterDirection.Input);
                        objSqlParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        objSqlParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                        // A fresh set replaces the send result, so the rows mapped below come from
                        // the save procedure and not from the send step.
                        studentRecord = new DataSet();
                        objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.AddImageGallery", studentRecord, Tables, objSqlParameter);


                        string responseCode = Convert.ToString(objSqlParameter.GetOutputParamValue("@Rcode"));
                        string responseMessage = Convert.ToString(objSqlParameter.GetOutputParamValue("@Rmessage"));
                        // Code and message are set before the rows are mapped. If mapping then
                        // throws, the catch block overwrites them with "0" and the exception text.
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        if (studentRecord != null)
                        {
                            if (studentRecord.Tables[0].Rows.Count > 0)
                            {
                                List<RALVINEX.BO.GalleryList> GalleryList = new List<RALVINEX.BO.GalleryList>();
                                foreach (DataRow dr in studentRecord.Tables[0].Rows)
                                {
                                    // Convert.ToInt32 throws InvalidCastException on a DBNull
                                    // ImageId, StudentId or RollNo, and that sends the whole call
                                    // to the catch path. Convert.ToString turns DBNull into an
                                    // empty string instead.
                                    GalleryList.Add(new RALVINEX.BO.GalleryList()
                                    {
                                        ImageId = Convert.ToInt32(dr["ImageId"]),
                                        StudentId = Convert.ToInt32(dr["StudentId"]),
                                        RollNo = Convert.ToInt32(dr["RollNo"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        ImagePath = Convert.ToString(dr["ImagePath"]),
                                        ClassName = Convert.ToString(dr["ClassName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        GalleryImagePath = Convert.ToString(dr["GalleryImagePath"]),
                                        ImageThumbPath = Convert.ToString(dr["ImageThumbPath"]),
                                        Title = Convert.ToString(dr["Title"]),
                                        SentSMS = Convert.ToString(dr["SentSMS"]),
                                        SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                        SentNotification = Convert.ToString(dr["SentNotification"]),
                                        NotificationResponse = Convert.ToString(dr["NotificationResponse"])
                                    });
                                }
                                // All returned rows go into one GalleryBO inside a one-item list.
                                // For example, 25 rows give RecordCount 25 and one object whose
                                // galleryStudentList holds 25 entries.
                                List<GalleryBO> gallery = new List<GalleryBO>();
                                gallery.Add(new GalleryBO()
                                {
                                    galleryStudentList = GalleryList
                                });
                                response.RecordCount = studentRecord.Tables[0].Rows.Count;
                                response.responseObject = gallery;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                // responseObject is only assigned at the end of the success path, so an exception
                // leaves it at its default.
                response.RecordCount = 0;
            }
            return response;
        }
        /// <summary>
        /// Same flow as the image save, but it sends VideoPath and VideoThumbPath and calls
        /// RALVINEX.AddVideoGallery. The send step is labelled "Video Gallery" with page "Videos".
        /// </summary>
        public ResponseGalleryBO SaveGetGalleryVideo(GalleryBO objG)
        {
            ResponseGalleryBO response = new ResponseGalleryBO();
            try
            {
                DataSet studentRecord;
                DataTable dt = new DataTable();
                if (objG.ActionResult.ToLower() == "branch")
                {
                    studentRecord = new DataSet();
                    studentRecord = returnStudentRecord(objG.BranchId, null, null);
                    dt = returnSMSStudentRecord(studentRecord.Tables[0], objG.Message, objG.Title);
                }
                else if (objG.ActionResult.ToLower() == "student")
                {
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

                    foreach (var item in objG.galleryStudentList)
                    {
                        // As in the image save, PTCSMS takes item.RALVINEX and the four status
                        // columns start empty.
                        dt.Rows.Add(item.StudentId, item.MobileNo1, objG.Message, objG.Title, item.UsedApp, item.UsedSMS, item.RALVINEX, "", "", "", "");
                    }
                }
                // An exception from the send step skips the save entirely and returns code "0"
                // with its message.
                studentRecord = sendSMSandNotification(dt, objG.composeSMSOption, objG.pageName, objG.SentType, objG.BranchId, "Video Gallery", "Videos");
                DataTable dtCopy = new DataTable();
                if (studentRecord != null)
                {
                    if (studentRecord.Tables[0].Rows.Count > 0)
                    {
                        dtCopy = returndbExecutableColumnOnly(studentRecord.Tables[0]);

                        dal.CommandExecutor objExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                        String[] Tables = { "Student Master" };
                        SpParameters objSqlParameter = new SpParameters(dal.RdbmsType.SqlServer);
                        objSqlParameter.Add("@VideoPath", DbType.String, objG.VideoPath, ParameterDirection.Input);
                        objSqlParameter.Add("@VideoThumbPath", DbType.String, objG.VideoThumbPath, ParameterDirection.Input);
                        objSqlParameter.Add("@Title", DbType.String, objG.Title, ParameterDirection.Input);
                        objSqlParameter.Add("@CreatedBy", DbType.Int32, objG.CreatedBy, ParameterDirection.Input);
                        objSqlParameter.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                        objSqlParameter.AddSQL("@StudentHistory", SqlDbType.Structured, dtCopy, ParameterDirection.Input);
                        objSqlParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                        objSqlParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                        studentRecord = new DataSet();
                        objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "RALVINEX.AddVideoGallery", studentRecord, Tables, objSqlParameter);


                        string responseCode = Convert.ToString(objSqlParameter.GetOutputParamValue("@Rcode"));
                        string responseMessage = Convert.ToString(objSqlParameter.GetOutputParamValue("@Rmessage"));
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        if (studentRecord != null)
                        {
                            if (studentRecord.Tables[0].Rows.Count > 0)
                            {
                                List<RALVINEX.BO.GalleryList> GalleryList = new List<RALVINEX.BO.GalleryList>();
                                foreach (DataRow dr in studentRecord.Tables[0].Rows)
                                {
                                    // Rows are read with the same ImageId key as the image save.
                                    // VideoPath and VideoThumbPath replace the image path columns.
                                    GalleryList.Add(new RALVINEX.BO.GalleryList()
                                    {
                                        ImageId = Convert.ToInt32(dr["ImageId"]),
                                        StudentId = Convert.ToInt32(dr["StudentId"]),
                                        RollNo = Convert.ToInt32(dr["RollNo"]),
                                        StudentName = Convert.ToString(dr["StudentName"]),
                                        FatherName = Convert.ToString(dr["FatherName"]),
                                        MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                        EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                        ImagePath = Convert.ToString(dr["ImagePath"]),
                                        ClassName = Convert.ToString(dr["ClassName"]),
                                        SectionName = Convert.ToString(dr["SectionName"]),
                                        VideoPath = Convert.ToString(dr["VideoPath"]),
                                        VideoThumbPath = Convert.ToString(dr["VideoThumbPath"]),
                                        Title = Convert.ToString(dr["Title"]),
                                        SentSMS = Convert.ToString(dr["SentSMS"]),
                                        SMSResponse = Convert.ToString(dr["SMSResponse"]),
                                        SentNotification = Convert.ToString(dr["SentNotification"]),
                                        NotificationResponse = Convert.ToString(dr["NotificationResponse"])
                                    });
                                }
                                List<GalleryBO> gallery = new List<GalleryBO>();
                                gallery.Add(new GalleryBO()
                                {
                                    galleryStudentList = GalleryList
                                });
                                response.RecordCount = studentRecord.Tables[0].Rows.Count;
                                response.responseObject = gallery;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }
            return response;
        }
        /// <summary>
        /// Projects the send result down to the six columns the save procedures take. Every value
        /// goes through ToString, so DBNull becomes an empty string. An input missing any of these
        /// columns makes the indexer throw, and an empty input gives an empty table that still has
        /// the columns.
        /// </summary>
        public DataTable returndbExecutableColumnOnly(DataTable dt)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("StudentId");
            dtResult.Columns.Add("SMSResponse");
            dtResult.Columns.Add("SentSMS");
            dtResult.Columns.Add("SentNotification");
            dtResult.Columns.Add("NotificationResponse");
            dtResult.Columns.Add("SentMessageTemplate");
            foreach (DataRow dr in dt.Rows)
            {
                // The values are added in column order, so reordering the Columns.Add calls above
                // without changing this list would shift data into the wrong columns.
                dtResult.Rows.Add(dr["StudentId"].ToString(),
                       dr["SMSResponse"].ToString(),
                        dr["SentSMS"].ToString(),
                        dr["SentNotification"].ToString(),
                        dr["NotificationResponse"].ToString(),
                        dr["SentMessageTemplate"].ToString());
            }
            return dtResult;
        }
        /// <summary>
        /// Turns the branch lookup's rows into the eleven-column recipient layout. Every row gets
        /// the same message and title, and the source must have StudentId, MobileNo1, UsedApp,
        /// UsedSMS and RALVINEX columns.
        /// </summary>
        public DataTable returnSMSStudentRecord(DataTable dt, string message, string title)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("StudentId");
            dtResult.Columns.Add("MobileNo1");
            dtResult.Columns.Add("SentMessageTemplate");
            dtResult.Columns.Add("Title");
            dtResult.Columns.Add("UsedApp");
            dtResult.Columns.Add("UsedSMS");
            dtResult.Columns.Add("PTCSMS");
            dtResult.Columns.Add("SentSMS");
            dtResult.Columns.Add("SMSResponse");
            dtResult.Columns.Add("SentNotification");
            dtResult.Columns.Add("NotificationResponse");
            foreach (DataRow dr in dt.Rows)
            {
                // MobileNo1 is added without ToString, so a DBNull number stays DBNull, while the
                // other source fields become strings. The RALVINEX field fills PTCSMS, and the
                // four trailing status columns start empty.
                dtResult.Rows.Add(dr["StudentId"].ToString(),
                        dr["MobileNo1"],
                         message,
                         title,
                         dr["UsedApp"].ToString(),
                         dr["UsedSMS"].ToString(),
                         dr["RALVINEX"].ToString(),
                         "",
                         "",
                         "",
                         "");
            }
            return dtResult;
        }
        /// <summary>
        /// Wraps the shared send routine. Any exception is passed on to the caller.
        /// </summary>
        DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId, string PageName, string PageURL)
        {
            DataSet studentRecord1 = new DataSet();
            try
            {
                CommonSMSFunction commonSMSFunction = new CommonSMSFunction();
                // A new CommonSMSFunction is made on each call, so no send state carries over
                // between saves.
                studentRecord1 = commonSMSFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, PageName, PageURL);
            }
            catch (Exception)
            {
                studentRecord1 = null;
                throw;
            }
            return studentRecord1;
        }
    }
}
