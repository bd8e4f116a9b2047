/*
 * Wraps the mail and teacher-lookup stored procedures behind one shared MailBox instance handed
 * out by _getInstance. Each public method opens a CommandExecutor on the connection string kept in
 * the web application's "Setting" state. It binds input parameters plus the @Rcode and @Rmessage
 * outputs, runs one procedure, and copies those values into a ResponseMailBox. SaveMailBox sends
 * recipients and attachments as table-valued parameters and reads no rows. The read methods turn
 * result tables into lists wrapped in a single BO.MailBox. Each method catches every exception and
 * reports it as response code "0" with the exception message instead of throwing.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    public class MailBox
    {
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        static MailBox objectMailBox;
        public static MailBox _getInstance
        {
            get
            {
                // The instance is created on the first read and the same object is returned on
                // every later read.
                if (objectMailBox == null)
                    objectMailBox = new MailBox();
                return objectMailBox;
            }
        }

        /// <summary>
        /// SaveMailBox returns whatever this property holds as its responseObject; no method in
        /// this class assigns it.
        /// </summary>
        public List<BO.MailBox> objMailBoxList { get; set; }


        #region SaveMailBox

        public ResponseMailBox SaveMailBox(BO.MailBox objMailBox)
        {
            ResponseMailBox objresponse = null;
            try
            {
                Hashtable parameters = new Hashtable();
                // The connection string comes from HttpContext.Current application state, so this
                // only works inside a web request; outside one, the chain throws and the catch
                // turns that into code "0".
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objResultDataSet = new DataSet();
                string[] resultingDataTableName = new string[] { "MailBox" };

                //For Send Mail To 
                DataTable dtMailSentUserId = new DataTable();
                // The columns are added without a type, so they hold strings. Their order, UserId
                // then StudentId, is the column order sent in the table-valued parameter.
                dtMailSentUserId.Columns.Add("UserId");
                dtMailSentUserId.Columns.Add("StudentId");
                // A null MailSentUserIdList throws here and ends in the catch; an empty list sends
                // an empty table.
                foreach (MailSentUserId item in objMailBox.MailSentUserIdList)
                {
                    dtMailSentUserId.Rows.Add(item.UserId, item.StudentId);
                }


                //For Media attachments     
                DataTable dtMailBoxAttachmentFile = new DataTable();
                dtMailBoxAttachmentFile.Columns.Add("FilePath");
                // With no attachments the table is still sent, just empty. A null list throws on
                // Count and lands in the catch.
                if (objMailBox.MailBoxAttachmentFileList.Count > 0)
                {
                    foreach (BO.MailBoxAttachmentFile item in objMailBox.MailBoxAttachmentFileList)
                    {
                        dtMailBoxAttachmentFile.Rows.Add(item.FilePath);
                    }
                }

                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // SqlDbType.Structured passes each DataTable as a SQL Server table-valued
                // parameter.
                objParam.AddSQL("@mailSentUserId", SqlDbType.Structured, dtMailSentUserId, ParameterDirection.Input);
                objParam.AddSQL("@MailBoxAttachmentFile", SqlDbType.Structured, dtMailBoxAttachmentFile, ParameterDirection.Input);
                objParam.Add("@MailBoxMasterId", DbType.Int32, objMailBox.MailBoxMasterId, ParameterDirection.Input);
                objParam.Add("@Title", DbType.String, objMailBox.Title, ParameterDirection.Input);
                objParam.Add("@UserId", DbType.Int32, objMailBox.UserId, ParameterDirection.Input);
                objParam.Add("@StudentId", DbType.Int32, objMailBox.StudentId, ParameterDirection.Input);
                objParam.Add("@MailDetails", DbType.String, objMailBox.MailBoxDetail, ParameterDirection.Input);
                objParam.Add("@PriorityNo", DbType.Int32, objMailBox.PriorityNo, ParameterDirection.Input);
                objParam.Add("@MailType", DbType.String, objMailBox.MailType, ParameterDirection.Input);
                objParam.Add("@AppAccessType", DbType.Int32, objMailBox.AppAccessType, ParameterDirection.Input);
                // The sender's IP address is taken from CommonMethods.GetIPAddress, not from
                // objMailBox.
                objParam.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters whose values are read back after the
                // procedure has run.
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery fills no DataSet, so the output parameters are the only result of
                // the save.
                objCmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveMailInbox", objParam);

                // Convert.ToString turns a null output value into an empty string rather than
                // throwing.
                string ReturnCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string ReturnMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                objresponse = new ResponseMailBox();
                objresponse.responseCode = ReturnCode;
                objresponse.responseMessage = ReturnMessage;
                objresponse.responseObject = objMailBoxList;
            }
            catch (Exception ex)
            {
                // Any failure, including a null list or a missing application setting, becomes
                // code "0" with the exception text and no responseObject.
                objresponse = new ResponseMailBox();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
                objresponse.responseObject = null;
                return objresponse;
            }

            return objresponse;


        }
        #endregion SaveMailBox


        #region GetInboxOutbox Mail

        /// <summary>
        /// GetSentMailInboxMail declares locals with these same names, which hide both properties,
        /// so the method fills only the locals and leaves these untouched.
        /// </summary>
        public List<SentMail> objSentMailList { get; set; }
        public List<Inbox> objInboxMailList { get; set; }


        /// <summary>
        /// Loads a user's sent mail and inbox through GetMail and returns both lists inside one
        /// BO.MailBox.
        /// </summary>
        public ResponseMailBox GetSentMailInboxMail(BO.MailBox objMailBox)
        {

            ResponseMailBox objresponse = new ResponseMailBox();
            try
            {
                Hashtable parameters = new Hashtable();
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objResultDataSet = new DataSet();
                // The code reads Tables[0] as sent mail and Tables[1] as inbox, so GetMail has to
                // return its result sets in that order.
                string[] resultingDataTableName = new string[] { "SentMail", "InboxMail" };


                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@UserId", DbType.Int32, objMailBox.UserId, ParameterDirection.Input);
                objParam.Add("@StudentId", DbType.Int32, objMailBox.StudentId, ParameterDirection.Input);

                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetMail", objResultDataSet, resultingDataTableName, objParam);
                string ReturnCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string ReturnMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                // Rcode and Rmessage are copied first, so they are already on the response if a
                // later step throws.
                objresponse.responseMessage = ReturnMessage;
                objresponse.responseCode = ReturnCode;

                List<SentMail> objSentMailList = new List<SentMail>();
                List<Inbox> objInboxMailList = new List<Inbox>();

                if (objResultDataSet != null)
                {

                    //to bind Detail in Sent Mail

                    if (objResultDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow res in objResultDataSet.Tables[0].Rows)
                        {

                            // Convert.ToInt32 throws on a DBNull column and sends the whole call
                            // to the catch. Convert.ToString gives an empty string for DBNull, so
                            // text columns may come back blank.
                            objSentMailList.Add(new SentMail
                            {
                                MailBoxMasterId = Convert.ToInt32(res["MailBoxMasterId"]),
                                Title = Convert.ToString(res["Title"]),
                                AppAccessType = Convert.ToInt32(res["AppAccessType"]),
                                CreateOn = Convert.ToString(res["CreateOn"]),
                                MailDetailId = Convert.ToInt32(res["MailDetailId"]),
                                MailBoxDetail = Convert.ToString(res["MailDetails"]),
                                PriorityNo = Convert.ToInt32(res["PriorityNo"]),
                                StudentId = Convert.ToInt32(res["StudentId"]),
                                UserId = Convert.ToInt32(res["UserId"]),
                                IsActive = Convert.ToInt32(res["IsActive"]),
                                FilePath = Convert.ToString(res["FilePath"]),
                                MailSentTo = Convert.ToString(res["MailSentTo"])

                            });
                        }
                    }

                        // The inbox is read whether or not the user has sent mail.


                        if (objResultDataSet.Tables[1].Rows.Count > 0)
                        {
                            // If GetMail returns only one result set, reading Tables[1] throws and
                            // the call ends in the catch with code "0".
                            foreach (DataRow res in objResultDataSet.Tables[1].Rows)
                            {
                                objInboxMailList.Add(new Inbox
                                {
                                    MailBoxMasterId = Convert.ToInt32(res["MailBoxMasterId"]),
                                    Title = Convert.ToString(res["Title"]),
                                    AppAccessType = Convert.ToInt32(res["AppAccessType"]),
                                    CreateOn = Convert.ToString(res["CreateOn"]),
                                    MailDetailId = Convert.ToInt32(res["MailDetailId"]),
                                    MailBoxDetail = Convert.ToString(res["MailDetails"]),
                                    PriorityNo = Convert.ToInt32(res["PriorityNo"]),
                                    StudentId = Convert.ToInt32(res["StudentId"]),
                                    UserId = Convert.ToInt32(res["UserId"]),
                                    IsActive = Convert.ToInt32(res["IsActive"]),
                                    FilePath = Convert.ToString(res["FilePath"]),
                                    SendBy = Convert.ToString(res["SendBy"])

                                });
                            }

                        }
                        else
                        {
                            // The code set here is overwritten by ReturnCode further down, so only
                            // the message survives. With @Rcode 1 and no inbox rows, the response
                            // carries code "1" and message "Inbox Mail Not Found".
                            objresponse.responseCode = "0";
                            objresponse.responseMessage = "Inbox Mail Not Found";
                        }

                }

                List<BO.MailBox> objMailBox1 = new List<BO.MailBox>();
                // Both lists go into a single BO.MailBox inside a one-element list, which is what
                // responseObject carries; an empty result still yields that one element with empty
                // lists.
                objMailBox1.Add(new BO.MailBox
                {
                    SentMailList = objSentMailList,
                    InboxMailList = objInboxMailList

                });


                objresponse.responseCode = ReturnCode;
                // RecordCount counts sent-mail rows only. Three sent rows and five inbox rows give
                // RecordCount 3.
                objresponse.RecordCount = Convert.ToInt32(objResultDataSet.Tables[0].Rows.Count);
                objresponse.responseObject = objMailBox1;
            }
            catch (Exception ex)
            {
                // responseObject is assigned last, so it stays unset here. Any procedure message
                // already copied is replaced by the exception message.
                StackTrace st = new StackTrace();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
            }

            return objresponse;


        }
        #endregion GetInboxOutbox Mail



        /// <summary>
        /// Both teacher methods declare a local with this name that hides the property, so neither
        /// one assigns it.
        /// </summary>
        public List<TeacherList> objTeacherList { get; set; }



        #region GetTeacherList

        /// <summary>
        /// Looks up staff for a class and branch through the TeacherList procedure and returns them
        /// as TeacherList items inside one BO.MailBox.
        /// </summary>
        public ResponseMailBox GetTeacherList(BO.MailBox objMailBox)
        {

            ResponseMailBox objresponse = new ResponseMailBox();
            try
            {
                Hashtable parameters = new Hashtable();
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objResultDataSet = new DataSet();
                string[] resultingDataTableName = new string[] { "TeacherList" };


                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@ClassId", DbType.Int32, objMailBox.ClassId, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objMailBox.BranchId, ParameterDirection.Input);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The single result table is read as Tables[0]. A procedure that returns no result
                // set makes that read throw, and the catch reports code "0".
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "TeacherList", objResultDataSet, resultingDataTableName, objParam);
                string ReturnCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string ReturnMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                objresponse.responseMessage = ReturnMessage;
                objresponse.responseCode = ReturnCode;

                List<TeacherList> objTeacherList = new List<TeacherList>();
                if (objResultDataSet != null)
                {

                    if (objResultDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow res in objResultDataSet.Tables[0].Rows)
                        {

                            // Each row needs non-null StaffId and AppAccessId, because
                            // Convert.ToInt32 throws on DBNull and abandons the whole list.
                            objTeacherList.Add(new TeacherList
                            {
                                StaffId = Convert.ToInt32(res["StaffId"]),
                                StaffName = Convert.ToString(res["StaffName"]),
                                AppAccessId = Convert.ToInt32(res["AppAccessId"])

                            });
                        }


                    }
                    else
                    {

                        // As in the mail lookup, the "0" code is replaced by ReturnCode below, so
                        // only the "Teacher List Not Found" message is kept.
                        objresponse.responseCode = "0";
                        objresponse.responseMessage = "Teacher List Not Found";


                    }

                }

                List<BO.MailBox> objMailBox1 = new List<BO.MailBox>();
                // Only TeacherDetailList is filled; the other BO.MailBox lists keep whatever
                // defaults that type gives them.
                objMailBox1.Add(new BO.MailBox
                {
                    TeacherDetailList = objTeacherList
                

                });


                objresponse.responseCode = ReturnCode;
                // RecordCount equals the number of teacher rows, so an empty lookup reports 0.
                objresponse.RecordCount = Convert.ToInt32(objResultDataSet.Tables[0].Rows.Count);
                objresponse.responseObject = objMailBox1;
            }
            catch (Exception ex)
            {
                // On failure the response keeps any already-copied code until it is set to "0",
                // and responseObject is never assigned.
                StackTrace st = new StackTrace();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
            }

            return objresponse;


        }
        #endregion GetTeacherList

        #region GetTeacherListNew

        /// <summary>
        /// Same flow as GetTeacherList, but it finds staff by StudentId through TeacherListNew and
        /// also maps each row's ImagePath.
        /// </summary>
        public ResponseMailBox GetTeacherListNew(BO.MailBox objMailBox)
        {

            ResponseMailBox objresponse = new ResponseMailBox();
            try
            {
                Hashtable parameters = new Hashtable();
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objResultDataSet = new DataSet();
                string[] resultingDataTableName = new string[] { "TeacherList" };


                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@StudentId", DbType.Int32, objMailBox.StudentId, ParameterDirection.Input);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // TeacherListNew takes only @StudentId plus the two outputs, so ClassId and
                // BranchId on objMailBox play no part here.
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "TeacherListNew", objResultDataSet, resultingDataTableName, objParam);
                string ReturnCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string ReturnMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                objresponse.responseMessage = ReturnMessage;
                objresponse.responseCode = ReturnCode;

                List<TeacherList> objTeacherList = new List<TeacherList>();
                if (objResultDataSet != null)
                {

                    if (objResultDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow res in objResultDataSet.Tables[0].Rows)
                        {

                            // ImagePath goes through Convert.ToString, so a DBNull path becomes an
                            // empty string instead of failing the row.
                            objTeacherList.Add(new TeacherList
                            {
                                ImagePath = Convert.ToString(res["ImagePath"]),
                                StaffId = Convert.ToInt32(res["StaffId"]),
                                StaffName = Convert.ToString(res["StaffName"]),
                                AppAccessId = Convert.ToInt32(res["AppAccessId"])

                            });
                        }


                    }
                    else
                    {

                        // This code is overwritten by ReturnCode further down; only the message
                        // remains when no teacher rows come back.
                        objresponse.responseCode = "0";
                        objresponse.responseMessage = "Teacher List Not Found";


                    }

                }

                List<BO.MailBox> objMailBox1 = new List<BO.MailBox>();
                objMailBox1.Add(new BO.MailBox
                {
                    TeacherDetailList = objTeacherList


                });


                objresponse.responseCode = ReturnCode;
                // RecordCount is the teacher row count, for example 4 rows give 4.
                objresponse.RecordCount = Convert.ToInt32(objResultDataSet.Tables[0].Rows.Count);
                objresponse.responseObject = objMailBox1;
            }
            catch (Exception ex)
            {
                // Errors here are reported just as in GetTeacherList: code "0", the exception
                // text, and no responseObject.
                StackTrace st = new StackTrace();
                objresponse.responseCode = "0";
                objresponse.responseMessage = ex.Message;
            }

            return objresponse;


        }
        #endregion GetTeacherListNew
    }
}
