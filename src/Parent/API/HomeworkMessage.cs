/*
 * Fetches homework messages for one student from the database and returns them to the parent API
 * as a ResponseHomeworkBO. The class is used through a single lazily created instance. Its one
 * method reads the connection string from application settings and sends Action, StudentId and an
 * optional date range to Parent.GetHomeworkByStudentId. It maps the first result table into
 * HomeworkList items, including image, audio and video paths, and attaches the output code and
 * message. Exceptions are caught and returned as code "0".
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
    public class HomeworkMessage
    {
        #region Singleton Class

        /// <summary>
        /// Starts out null and is filled on the first read of _getInstance.
        /// </summary>
        static HomeworkMessage homeworkmessage;

        public static HomeworkMessage _getInstance
        {
            get
            {
                // The first read allocates the instance and every later read returns it.
                // GetHomeworkByStudentId keeps its state in locals.
                if (homeworkmessage == null)
                { homeworkmessage = new HomeworkMessage(); }
                return homeworkmessage;
            }
        }

        #endregion Singleton Class

        #region Properties

        public List<HomeworkList> objHomeworkList { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Action "date" in any letter case turns on date filtering, using the FromDate and ToDate
        /// strings; any other Action sends no dates.
        /// </summary>
        public ResponseHomeworkBO GetHomeworkByStudentId(HomeworkBO objHomeworkBO)
        {
            ResponseHomeworkBO objResposne = new ResponseHomeworkBO();
            try
            {
                Hashtable hSettingTable = new Hashtable();
                // Requires HttpContext.Current and a "Setting" Hashtable in Application state
                // containing "ConnectionString". If either is missing, the call throws and the
                // catch returns code "0".
                string conn = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                DateTime? FromDate = null;
                DateTime? ToDate = null;
                string actiontype = objHomeworkBO.Action.ToLower();
                // Parsing happens only when both date strings are non-empty. A culture-mismatched
                // or malformed date throws FormatException and ends the call with code "0".
                if (actiontype == "date" && objHomeworkBO.FromDate != "" && objHomeworkBO.ToDate != "")
                {
                    FromDate = Convert.ToDateTime(objHomeworkBO.FromDate);
                    ToDate = Convert.ToDateTime(objHomeworkBO.ToDate);
                }
                CommandExecutor cmdExec = new CommandExecutor(conn, true);
                DataSet dsRecords = new DataSet();
                string[] viewdetails = { "Student Master" };

                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", System.Data.DbType.String, objHomeworkBO.Action, System.Data.ParameterDirection.Input);
                objSpParam.Add("@StudentId", System.Data.DbType.Int32, objHomeworkBO.StudentId, System.Data.ParameterDirection.Input);
                // With Action "date" but a blank date, this branch still runs and passes the
                // unparsed null values rather than DBNull.Value.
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
                // Output parameters for the procedure's status; they are read after ExecuteDataSet
                // and converted to strings, so 1 becomes "1".
                objSpParam.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objSpParam.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Parent.GetHomeworkByStudentId", dsRecords, viewdetails, objSpParam);
                string responseCode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string resposneMessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));

                List<HomeworkList> objHomeworkList = new List<HomeworkList>();

                // Tables[0] must exist; a result with no tables throws into the catch. A table
                // with zero rows leaves homeworklist empty but keeps the procedure's code and
                // message.
                if (dsRecords != null && dsRecords.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in dsRecords.Tables[0].Rows)
                    {
                        // Each row becomes one HomeworkList. String columns turn DBNull into "",
                        // but a DBNull in StudentId, classId, sectionId or RollNo throws and loses
                        // all rows. HomeworkImage, AudioPath and VideoPath carry the media paths.
                        objHomeworkList.Add(new HomeworkList()
                        {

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
                            SentMessageTemplate = Convert.ToString(item["SentMessageTemplate"])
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
                            HomeworkImage = Convert.ToString(item["HomeworkImage"])
                            ,
                            AudioPath=Convert.ToString(item["AudioPath"])
                            ,
                            VideoPath=Convert.ToString(item["VideoPath"])
                        });

                    }
                }
                // All rows go into one HomeworkBO, wrapped in a one-element list as
                // responseObject.
                List<HomeworkBO> objlist = new List<HomeworkBO>();
                objlist.Add(new HomeworkBO() { homeworklist = objHomeworkList });
                objResposne.responseCode = responseCode;
                objResposne.responseMessage = resposneMessage;
                objResposne.responseObject = objlist;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Code "0" marks a caught exception, and responseMessage holds its text;
                // responseObject stays unassigned.
                objResposne.responseCode = "0";
                objResposne.responseMessage = ex.Message;
            }
            return objResposne;
        }

        #endregion Functions
    }
}
