/*
 * Fetches one student's circulars from the database and returns them in a response object for the
 * parent API. A shared instance, created on first read of _getInstance, exposes
 * GetCircularbyStudentId. That method reads the connection string from application settings,
 * builds stored-procedure parameters with an optional date range, and runs
 * Parent.GetCircularbyStudentId. It copies each returned row into a CircularList and wraps the
 * list with the procedure's output code and message. Any exception along the way becomes a
 * response with code "0" and the exception text rather than being thrown.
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
    public class CircularMessage
    {
        #region Singleton Class

        /// <summary>
        /// Holds the lazily created shared instance; it stays null until _getInstance is first
        /// read.
        /// </summary>
        static CircularMessage circularmessage;

        public static CircularMessage _getInstance
        {
            get
            {
                // The instance is created only on the first read, and every later read returns
                // that same object; GetCircularbyStudentId keeps its working data in locals.
                if (circularmessage == null)
                { circularmessage = new CircularMessage(); }
                return circularmessage;
            }
        }

        #endregion Singleton Class

        #region Properties

        public List<CircularList> objCircularList { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Action picks the filter mode and StudentId picks the student; FromDate and ToDate are
        /// read only when Action is "date" in any letter case.
        /// </summary>
        public ResponseCircularBO GetCircularbyStudentId(CircularBO objCircularBO)
        {
            ResponseCircularBO objResposne = new ResponseCircularBO();
            try
            {
                Hashtable hSettingTable = new Hashtable();
                // Needs a running ASP.NET request whose Application state holds a Hashtable under
                // "Setting". Without one, the lookup or the cast throws, and the catch returns
                // code "0".
                string conn = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                DateTime? FromDate = null;
                DateTime? ToDate = null;
                // Only the comparison is lowercased; the procedure receives the Action text as the
                // caller sent it. A null Action throws here and ends in the catch.
                string actiontype = objCircularBO.Action.ToLower();
                // Dates are parsed only when both strings are non-empty. Convert.ToDateTime uses
                // the current culture, so text it cannot read throws a FormatException, which the
                // catch reports.
                if (actiontype == "date" && objCircularBO.FromDate != "" && objCircularBO.ToDate != "")
                {
                    FromDate = Convert.ToDateTime(objCircularBO.FromDate);
                    ToDate = Convert.ToDateTime(objCircularBO.ToDate);
                }
                CommandExecutor cmdExec = new CommandExecutor(conn, true);
                DataSet dsRecords = new DataSet();
                string[] viewdetails = { "Student Master" };

                SpParameters objSpParam = new SpParameters(RdbmsType.SqlServer);
                objSpParam.Add("@Action", System.Data.DbType.String, objCircularBO.Action, System.Data.ParameterDirection.Input);
                objSpParam.Add("@StudentId", System.Data.DbType.Int32, objCircularBO.StudentId, System.Data.ParameterDirection.Input);
                // For example, Action "Date" with both dates empty still takes this branch and
                // passes the unset nullable values instead of DBNull.Value. Any other action
                // always sends DBNull.Value for both dates.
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
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "Parent.GetCircularbyStudentId", dsRecords, viewdetails, objSpParam);
                string responseCode = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string resposneMessage = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));

                List<CircularList> objCircularList = new List<CircularList>();

                // Tables[0] is read without checking the table count, so a result with no tables
                // throws and yields code "0". An empty first table just leaves the list empty.
                if (dsRecords != null && dsRecords.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in dsRecords.Tables[0].Rows)
                    {
                        // Columns are matched by name. Convert.ToString turns a DBNull cell into
                        // "", but a DBNull in StudentId, classId, sectionId or RollNo makes
                        // Convert.ToInt32 throw, and every row is lost.
                        objCircularList.Add(new CircularList()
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
                            CircularImagePath = Convert.ToString(item["CircularImagePath"])
                            ,
                            AudioPath=Convert.ToString(item["AudioPath"])
                            ,
                            VideoPath=Convert.ToString(item["VideoPath"])
                        });

                    }
                }
                // The rows sit one level down: responseObject is a one-element list whose single
                // CircularBO carries all rows in circularlist.
                List<CircularBO> objlist = new List<CircularBO>();
                objlist.Add(new CircularBO() { circularlist = objCircularList });
                objResposne.responseCode = responseCode;
                objResposne.responseMessage = resposneMessage;
                objResposne.responseObject = objlist;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // On failure, responseMessage holds the exception text and responseObject is left
                // unassigned.
                objResposne.responseCode = "0";
                objResposne.responseMessage = ex.Message;
            }
            return objResposne;
        }

        #endregion Functions
    }
}
