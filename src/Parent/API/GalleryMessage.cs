/*
 * Loads a student's gallery entries from the database for the parent API, with one method for
 * images and one for videos. A shared instance is created on first read of _getInstance. Both
 * methods follow the same path: read the connection string from application settings, build the
 * same five input parameters and two output parameters, and run a stored procedure. They then turn
 * each row of the first result table into a GalleryList and return the list inside a
 * ResponseGalleryBO with the procedure's code and message. They differ only in the procedure they
 * call and in the media columns they read. Failures come back as code "0" with the exception
 * message.
 */
using BusinessLayer.Parent.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;

namespace BusinessLayer.Parent.API
{
    public class GalleryMessage
    {
        #region Singleton Class

        /// <summary>
        /// Backing field for the lazily created instance; it is null until _getInstance is first
        /// read.
        /// </summary>
        static GalleryMessage gallerymessage;

        public static GalleryMessage _getInstance
        {
            get
            {
                // The first read creates the instance and later reads reuse it. The two methods
                // keep all per-call data in locals, so the shared object carries none of it
                // between calls.
                if (gallerymessage == null)
                { gallerymessage = new GalleryMessage(); }
                return gallerymessage;
            }
        }

        #endregion Singleton Class

        #region Properties

        public List<GalleryList> objGalleryList { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Returns image entries for objGalleryBO.StudentId. Action chooses between date filtering
        /// and no filtering, and the dates are strings that are parsed only in date mode.
        /// </summary>
        public ResponseGalleryBO GetGalleryImageByStudentId(GalleryBO objGalleryBO)
        {
            ResponseGalleryBO objResposne = new ResponseGalleryBO();
            try
            {
                Hashtable hSettingTable = new Hashtable();
                // Reads the connection string from the Hashtable stored under "Setting" in
                // Application state. Outside a live ASP.NET request, or if that entry is missing,
                // this throws and the catch returns code "0".
                string conn = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                DateTime? FromDate = null;
                DateTime? ToDate = null;
                // The lowercased copy is used only for the two comparisons; @Action below still
                // receives the caller's original text, for example "Date" rather than "date".
                string actiontype = objGalleryBO.Action.ToLower();
                // Both date strings must be non-empty before either is parsed. Convert.ToDateTime
                // follows the current culture, and text it cannot parse throws into the catch.
                if (actiontype == "date" && objGalleryBO.FromDate != "" && objGalleryBO.ToDate != "")
                {
                    FromDate = Convert.ToDateTime(objGalleryBO.FromDate);
                    ToDate = Convert.ToDateTime(objGalleryBO.ToDate);
                }
                CommandExecutor cmdExec = new CommandExecutor(conn, true);
                DataSet dsRecords = new DataSet();
                string[] viewdetails = { "Student Master" };

                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", System.Data.DbType.String, objGalleryBO.Action, System.Data.ParameterDirection.Input);
                objSpParam.Add("@StudentId", System.Data.DbType.Int32, objGalleryBO.StudentId, System.Data.ParameterDirection.Input);
                // In date mode the nullable values are always sent, even when they were never
                // parsed because a date string was empty; they are then null rather than
                // DBNull.Value. In every other mode both dates go as DBNull.Value.
                if (actiontype == "date")
                {
                    objSpParam.Add("@FromDate", System.Data.DbType.DateTime, FromDate, System.Data.ParameterDirection.Input);
                    objSpParam.Add("@ToDate", System.Data.DbType.DateTime, ToDate, System.Data.ParameterDirection.Input);
                }
                else
                {
                    objSpParam.Add("@FromDate", System.Data.DbType.DateTime, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParam.Add("@ToDate", System.Data.DbType.DateTime, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                // @Rcode and @Rmessage are output parameters, read back through
                // GetOutputParamValue only after ExecuteDataSet returns.
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Parent.GetGalleryImageByStudentId", dsRecords, viewdetails, objSpParam);
                // The result code is turned into a string, so a procedure value of 1 becomes "1"
                // in the response.
                string responseCode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string resposneMessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));

                List<GalleryList> objGalleryList = new List<GalleryList>();

                // Tables[0] is read without checking the table count, so a result with no tables
                // throws into the catch. Zero rows give an empty list with the procedure's code
                // and message.
                if (dsRecords != null && dsRecords.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in dsRecords.Tables[0].Rows)
                    {
                        // Each row maps by column name. Text cells become "" when DBNull, while a
                        // DBNull in MessageId, StudentId, classId, sectionId or RollNo makes
                        // Convert.ToInt32 throw and drops the whole result. The image-specific
                        // columns are GalleryImagePath and ImageThumbPath.
                        objGalleryList.Add(new GalleryList()
                        {
                            MessageId = Convert.ToInt32(item["MessageId"])
                            ,
                            StudentId = Convert.ToInt32(item["StudentId"])
                            ,
                            StudentName = Convert.ToString(item["StudentName"])
                            ,
                            ImagePath = Convert.ToString(item["ImagePath"])
                            ,
                            FatherName = Convert.ToString(item["FatherName"])
                            ,
                            ClassName = Convert.ToString(item["ClassName"])
                            ,
                            ClassId = Convert.ToInt32(item["classId"])
                            ,
                            SectionName = Convert.ToString(item["SectionName"])
                            ,
                            SectionId = Convert.ToInt32(item["sectionId"])
                            ,
                            MobileNo = Convert.ToString(item["MobileNo"])
                            ,
                            Message = Convert.ToString(item["Message"])
                           ,
                            SMSResponse = Convert.ToString(item["SMSResponse"])
                            ,
                            RollNo = Convert.ToInt32(item["RollNo"])
                            ,
                            EnrollmentNo = Convert.ToString(item["EnrollmentNo"])
                            ,
                            SentSMS = Convert.ToString(item["SentSMS"])
                            ,
                            SentNotification = Convert.ToString(item["SentNotification"])
                            ,
                            NotificationResponse = Convert.ToString(item["NotificationResponse"])
                            ,
                            UploadDate = Convert.ToString(item["uploadDate"])
                            ,
                            IsRead = Convert.ToString(item["IsRead"])
                            ,
                            GalleryImagePath = Convert.ToString(item["GalleryImagePath"])
                            ,
                            ImageThumbPath=Convert.ToString(item["ImageThumbPath"])
                        });

                    }
                }
                // The rows are wrapped in a single GalleryBO inside a one-element list; callers
                // read responseObject[0].gallerylist.
                List<GalleryBO> objlist = new List<GalleryBO>();
                objlist.Add(new GalleryBO() { gallerylist = objGalleryList });
                objResposne.responseCode = responseCode;
                objResposne.responseMessage = resposneMessage;
                objResposne.responseObject = objlist;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Code "0" signals a caught exception and responseMessage carries its text;
                // responseObject is not set on this path.
                objResposne.responseCode = "0";
                objResposne.responseMessage = ex.Message;
            }
            return objResposne;
        }

        /// <summary>
        /// Same flow as GetGalleryImageByStudentId, but it calls Parent.GetGalleryVideoByStudentId
        /// and fills VideoPath and VideoThumbPath instead of the image path columns. Any change to
        /// parameters or to the shared columns should be made in both methods.
        /// </summary>
        public ResponseGalleryBO GetGalleryVideoByStudentId(GalleryBO objGalleryBO)
        {
            ResponseGalleryBO objResposne = new ResponseGalleryBO();
            try
            {
                Hashtable hSettingTable = new Hashtable();
                // Same settings lookup as the image method; a missing request context or settings
                // entry ends in the catch with code "0".
                string conn = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                DateTime? FromDate = null;
                DateTime? ToDate = null;
                // A null Action throws NullReferenceException here, before any database call, and
                // the response gets code "0".
                string actiontype = objGalleryBO.Action.ToLower();
                if (actiontype == "date" && objGalleryBO.FromDate != "" && objGalleryBO.ToDate != "")
                {
                    FromDate = Convert.ToDateTime(objGalleryBO.FromDate);
                    ToDate = Convert.ToDateTime(objGalleryBO.ToDate);
                }
                CommandExecutor cmdExec = new CommandExecutor(conn, true);
                DataSet dsRecords = new DataSet();
                string[] viewdetails = { "Student Master" };

                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", System.Data.DbType.String, objGalleryBO.Action, System.Data.ParameterDirection.Input);
                objSpParam.Add("@StudentId", System.Data.DbType.Int32, objGalleryBO.StudentId, System.Data.ParameterDirection.Input);
                // The date branch depends only on Action. For example, "date" with an empty ToDate
                // sends two unset nullable values, while "all" sends DBNull.Value for both.
                if (actiontype == "date")
                {
                    objSpParam.Add("@FromDate", System.Data.DbType.DateTime, FromDate, System.Data.ParameterDirection.Input);
                    objSpParam.Add("@ToDate", System.Data.DbType.DateTime, ToDate, System.Data.ParameterDirection.Input);
                }
                else
                {
                    objSpParam.Add("@FromDate", System.Data.DbType.DateTime, DBNull.Value, System.Data.ParameterDirection.Input);
                    objSpParam.Add("@ToDate", System.Data.DbType.DateTime, DBNull.Value, System.Data.ParameterDirection.Input);
                }
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Parent.GetGalleryVideoByStudentId", dsRecords, viewdetails, objSpParam);
                string responseCode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string resposneMessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));

                List<GalleryList> objGalleryList = new List<GalleryList>();

                // An empty first table returns an empty gallerylist together with the procedure's
                // own code and message, not code "0".
                if (dsRecords != null && dsRecords.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in dsRecords.Tables[0].Rows)
                    {
                        // Rows map exactly as in the image method except for the last two columns.
                        // A DBNull in any Int32 column throws and discards every row.
                        objGalleryList.Add(new GalleryList()
                        {
                            MessageId = Convert.ToInt32(item["MessageId"])
                            ,
                            StudentId = Convert.ToInt32(item["StudentId"])
                            ,
                            StudentName = Convert.ToString(item["StudentName"])
                            ,
                            ImagePath = Convert.ToString(item["ImagePath"])
                            ,
                            FatherName = Convert.ToString(item["FatherName"])
                            ,
                            ClassName = Convert.ToString(item["ClassName"])
                            ,
                            ClassId = Convert.ToInt32(item["classId"])
                            ,
                            SectionName = Convert.ToString(item["SectionName"])
                            ,
                            SectionId = Convert.ToInt32(item["sectionId"])
                            ,
                            MobileNo = Convert.ToString(item["MobileNo"])
                            ,
                            Message = Convert.ToString(item["Message"])
                           ,
                            SMSResponse = Convert.ToString(item["SMSResponse"])
                            ,
                            RollNo = Convert.ToInt32(item["RollNo"])
                            ,
                            EnrollmentNo = Convert.ToString(item["EnrollmentNo"])
                            ,
                            SentSMS = Convert.ToString(item["SentSMS"])
                            ,
                            SentNotification = Convert.ToString(item["SentNotification"])
                            ,
                            NotificationResponse = Convert.ToString(item["NotificationResponse"])
                            ,
                            UploadDate = Convert.ToString(item["uploadDate"])
                            ,
                            IsRead = Convert.ToString(item["IsRead"])
                            ,
                            VideoPath = Convert.ToString(item["VideoPath"])
                            ,
                            VideoThumbPath=Convert.ToString(item["VideoThumbPath"])
                        });

                    }
                }
                // The response shape matches the image method, so a caller can read both results
                // the same way.
                List<GalleryBO> objlist = new List<GalleryBO>();
                objlist.Add(new GalleryBO() { gallerylist = objGalleryList });
                objResposne.responseCode = responseCode;
                objResposne.responseMessage = resposneMessage;
                objResposne.responseObject = objlist;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // The exception text is returned in place of the procedure's message, and the
                // collected rows are dropped.
                objResposne.responseCode = "0";
                objResposne.responseMessage = ex.Message;
            }
            return objResposne;
        }

        #endregion Functions
    }
}
