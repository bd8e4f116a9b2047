/*
 * Handles staff complaints for an API layer: saving a complaint, saving a reply with attached
 * files, listing complaints, listing the replies to one complaint, and listing the staff of a
 * branch returned for complaints. Each method builds a CommandExecutor on the connection string
 * kept in application state, fills SpParameters, runs one stored procedure and copies its @Rcode
 * and @Rmessage outputs into a ResponseStaffComplaintsBO. When @Rcode is "1", the two save methods
 * send an app notification through CommonSMSFunction. The three list methods map the first result
 * table into item objects wrapped in a one-element list. No method throws to its caller: any
 * exception becomes response code "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Every method builds its own executor, parameters and result lists as locals and returns a
    /// new or freshly filled response, so repeated calls through the shared instance do not pass
    /// data to each other.
    /// </summary>
    public class StaffComplaints
    {
        //******** Assigning Singleton Instances******//  
        private static StaffComplaints objectStaffComplaints;
        /// <summary>
        /// Returns the single object kept in objectStaffComplaints, creating it on the first read;
        /// every later read returns that same object.
        /// </summary>
        public static StaffComplaints _getInstance
        {
            get
            {
                if (objectStaffComplaints == null)
                {
                    objectStaffComplaints = new StaffComplaints();
                }
                return objectStaffComplaints;
            }
        }

        public List<StaffComplaintsList> objStaffComplaintsList { get; set; }
        public List<ComplaintsReplyList> objComplaintsReplyList { get; set; }

        #region SaveStaffComplaints
        /// <summary>
        /// Inserts one complaint through [dbo].[AddStaffComplaints] and, on success, sends one app
        /// notification. The code and message come straight from the procedure's output parameters,
        /// and responseObject is always null.
        /// </summary>
        public ResponseStaffComplaintsBO SaveStaffComplaints(StaffComplaintsBO objStaffComplaintsBO)
        {
            ResponseStaffComplaintsBO objApiResponse = new ResponseStaffComplaintsBO();
            try
            {
                Hashtable htVIP = new Hashtable();
                // The connection string is read from the "Setting" Hashtable in application state,
                // so this needs an active HTTP request. Outside one, HttpContext.Current is null,
                // and the exception is reported as code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsParams = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@FilePath", DbType.String, objStaffComplaintsBO.FilePath, ParameterDirection.Input);
                objSpParameters.Add("@Title", DbType.String, objStaffComplaintsBO.Title, ParameterDirection.Input);
                objSpParameters.Add("@AuthorizeUserId", DbType.Int32, objStaffComplaintsBO.AuthorizeUserId, ParameterDirection.Input);
                objSpParameters.Add("@ActionFrom", DbType.String, objStaffComplaintsBO.AuthorizeUserId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaffComplaintsBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Description", DbType.String, objStaffComplaintsBO.Description, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaffComplaintsBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CreateBy", DbType.Int32, objStaffComplaintsBO.CreateBy, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Both outputs are read back after the call. The values given here are only what
                // is sent in with them.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[AddStaffComplaints]", objSpParameters);

                // Convert.ToString turns an Int16 code of 1 into "1", which is what the success
                // check compares against. A null or DBNull output becomes an empty string and
                // fails that check.
                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objApiResponse.responseCode = ResponseCode;
                objApiResponse.responseMessage = ResponseMessage;
                objApiResponse.responseObject = null;

                // Only code "1" triggers a notification. Any other code returns the procedure's
                // own message and notifies no one.
                if(ResponseCode == "1")
                {
                    // The notification table has seven untyped columns added in this order, and
                    // the row below fills them by position. Adding or reordering a column means
                    // changing the Rows.Add arguments to match.
                    DataTable dt = new DataTable();
                    DataSet ds = new DataSet();
                    //Code to send notification to selected staff.
                    dt.Columns.Add("StaffId");
                    dt.Columns.Add("StaffName");
                    dt.Columns.Add("UsedApp");
                    dt.Columns.Add("SentNotification");
                    dt.Columns.Add("NotificationResponse");
                    dt.Columns.Add("message");
                    dt.Columns.Add("Title");

                    // The recipient put in the StaffId column is the request's AuthorizeUserId,
                    // not its StaffId. UsedApp "Y", SentNotification "0" and NotificationResponse
                    // "Not Sent" are the starting status values, the message is the complaint
                    // description, and the title is fixed.
                    dt.Rows.Add(objStaffComplaintsBO.AuthorizeUserId,"","Y","0","Not Sent",objStaffComplaintsBO.Description, "Staff Complaint");
                    CommonSMSFunction objStaffNotice = new CommonSMSFunction();
                    // If sending throws, the catch below replaces the response with code "0", even
                    // though the procedure has already run and reported success.
                    objStaffNotice.SendStaffNotificationOnSchoolAppPro(dt, "Staff_Complaint", "app", objStaffComplaintsBO.BranchId, "Staff_Complaint");
                }                               
            }
            catch (Exception ex)
            {
                // Any failure (settings lookup, database call or notification) yields a new
                // response with code "0", the exception's message and a null responseObject.
                objApiResponse = new ResponseStaffComplaintsBO();
                objApiResponse.responseCode = "0";
                objApiResponse.responseMessage = ex.Message;
                objApiResponse.responseObject = null;
                return objApiResponse;
            }
            return objApiResponse;
        }
        #endregion

        #region SaveStaffComplaintsReply
        /// <summary>
        /// Saves a reply to an existing ComplaintId, with its attached files, through
        /// [dbo].[SaveStaffComplaintsReply], then notifies on success. It returns the same response
        /// shape as SaveStaffComplaints.
        /// </summary>
        public ResponseStaffComplaintsBO SaveStaffComplaintsReply(StaffComplaintsBO objStaffComplaintsBO)
        {
            // The response is created only after the procedure returns, or in the catch, so every
            // path returns a non-null object.
            ResponseStaffComplaintsBO objApiResponse = null;
            try
            {
                Hashtable htVIP = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsParams = new DataSet();
                
                // The file rows go to the procedure as one table-valued parameter. SQL Server
                // matches such columns by position, so Description, FilePath and FileType must
                // stay in the order of the procedure's table type.
                DataTable dtFileList = new DataTable();
                dtFileList.Columns.Add("Description");
                dtFileList.Columns.Add("FilePath");
                dtFileList.Columns.Add("FileType");

                // A null ComplaintsReplyFileList throws here and is reported as code "0". An empty
                // list sends an empty table.
                foreach (var childitem in objStaffComplaintsBO.ComplaintsReplyFileList)
                {
                    dtFileList.Rows.Add(childitem.Description, childitem.FilePath, childitem.FileType);
                }

                // Names the result table that ExecuteDataSet loads into dsParams for this call.
                string[] arrTablesName = new string[] { "Notification Detail" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@ComplaintId", DbType.Int32, objStaffComplaintsBO.ComplaintId, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured is needed because DbType has no member for a
                // table-valued parameter.
                objSpParameters.AddSQL("@FilePathList", SqlDbType.Structured, dtFileList, ParameterDirection.Input);
                objSpParameters.Add("@AuthorizeUserId", DbType.Int32, objStaffComplaintsBO.AuthorizeUserId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaffComplaintsBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Description", DbType.String, objStaffComplaintsBO.Description, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SaveStaffComplaintsReply]", dsParams, arrTablesName, objSpParameters);

                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objApiResponse = new ResponseStaffComplaintsBO();
                objApiResponse.responseCode = ResponseCode;
                objApiResponse.responseMessage = ResponseMessage;
                objApiResponse.responseObject = null;

                // On success, the notification goes to the request's StaffId, whereas
                // SaveStaffComplaints sends it to AuthorizeUserId.
                if (ResponseCode == "1")
                {
                    DataTable dt = new DataTable();
                    DataSet ds = new DataSet();
                    //Code to send notification to selected staff.

                    dt.Columns.Add("StaffId");
                    dt.Columns.Add("StaffName");
                    dt.Columns.Add("UsedApp");
                    dt.Columns.Add("SentNotification");
                    dt.Columns.Add("NotificationResponse");
                    dt.Columns.Add("message");
                    dt.Columns.Add("Title");

                    // The values fill the seven columns in the order they were added. As in
                    // SaveStaffComplaints, the status values start as "Y", "0" and "Not Sent", and
                    // the description is the message.
                    dt.Rows.Add(objStaffComplaintsBO.StaffId,"", "Y", "0", "Not Sent", objStaffComplaintsBO.Description, "Staff Complaint");
                    CommonSMSFunction objStaffNotice = new CommonSMSFunction();
                    objStaffNotice.SendStaffNotificationOnSchoolAppPro(dt, "Staff_Complaint", "app", objStaffComplaintsBO.BranchId, "Staff_Complaint");
                }             
            }
            catch (Exception ex)
            {
                objApiResponse = new ResponseStaffComplaintsBO();
                objApiResponse.responseCode = "0";
                objApiResponse.responseMessage = ex.Message;
                objApiResponse.responseObject = null;
                return objApiResponse;
            }
            return objApiResponse;
        }
        #endregion

        #region GetComplaintsListByStaff
        //GetComplaintsListByStaff
        public ResponseStaffComplaintsBO GetComplaintsListByStaff(StaffComplaintsBO objStaffComplaintsBO)
        {
            // Lists the complaints returned by [dbo].[GetComplaintsListByStaff] for the given
            // user, staff and branch, optionally limited to a date range, mapping each row to a
            // StaffComplaintsList item.
            ResponseStaffComplaintsBO objApiResponse = new ResponseStaffComplaintsBO();
            try
            {
                Hashtable htVIP = new Hashtable();
                // Same application-state lookup as the save methods. A missing "Setting" entry or
                // key throws and is returned as code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsParams = new DataSet();

                string[] arrTablesName = new string[] { "ComplaintsList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@AuthorizeUserId", DbType.Int32, objStaffComplaintsBO.AuthorizeUserId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objStaffComplaintsBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStaffComplaintsBO.BranchId, ParameterDirection.Input);
                // The date filter is sent only as a pair. If either FromDate or ToDate is null or
                // empty, both go as DBNull, so a request with only FromDate set is treated as
                // having no range. Non-empty dates are passed through unchanged as strings.
                if (string.IsNullOrEmpty(objStaffComplaintsBO.FromDate) || string.IsNullOrEmpty(objStaffComplaintsBO.ToDate))
                {
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@FromDate", DbType.String, objStaffComplaintsBO.FromDate, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, objStaffComplaintsBO.ToDate, ParameterDirection.Input);
                }
              
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet fills dsParams with the result set under the name ComplaintsList.
                // The output parameters are read after it returns.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetComplaintsListByStaff]", dsParams, arrTablesName, objSpParameters);
                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objApiResponse.responseMessage = ResponseMessage;
                objApiResponse.responseCode = ResponseCode;
                List<StaffComplaintsList> objStaffComplaintsList = new List<StaffComplaintsList>();

                if (dsParams != null)
                {
                    // Tables[0] is the first result set. Every column named below must exist in
                    // it, and a DBNull in ComplaintId or BranchId makes Convert.ToInt32 throw.
                    // That sends the call to the catch with responseObject left unset.
                    if (dsParams.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsParams.Tables[0].Rows)
                        {
                            // String fields use Convert.ToString, so a DBNull in Title,
                            // Description, FilePath, SentBy, StaffImage, SentTo or UploadDate
                            // becomes an empty string rather than an error.
                            objStaffComplaintsList.Add(new StaffComplaintsList
                            {
                                ComplaintId = Convert.ToInt32(dr["ComplaintId"]),
                                Title = Convert.ToString(dr["Title"]),
                                Description = Convert.ToString(dr["Description"]),
                                FilePath = Convert.ToString(dr["FilePath"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                SentBy = Convert.ToString(dr["SentBy"]),
                                StaffImage = Convert.ToString(dr["StaffImage"]),
                                SentTo = Convert.ToString(dr["SentTo"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                            });
                        }
                    }
                    else // If no data found
                    {
                        objApiResponse.responseCode = "0";
                        objApiResponse.responseMessage = "Record not exist in database";
                    }
                }
                // The list is wrapped in a single StaffComplaintsBO inside a one-element list, so
                // callers read responseObject[0].StaffComplaintsList. RecordCount is the row count
                // of the first table; for example, three rows give RecordCount 3 and three items.
                List<StaffComplaintsBO> objlst = new List<StaffComplaintsBO>();
                objlst.Add(new StaffComplaintsBO { StaffComplaintsList = objStaffComplaintsList });
                objApiResponse.responseCode = ResponseCode;
                objApiResponse.RecordCount = dsParams.Tables[0].Rows.Count;
                objApiResponse.responseObject = objlst;

            }
            catch (Exception ex)
            {
                // This catch reuses the existing response rather than creating one. The code and
                // message are replaced, but responseObject keeps whatever was set before the
                // failure, which is null if the failure came before the wrap.
                StackTrace stackTrace = new StackTrace();
                objApiResponse.responseCode = "0";
                objApiResponse.responseMessage = ex.Message;
            }
            return objApiResponse;
        }
        #endregion

        #region GetComplaintsReplyListById
        //GetComplaintsReplyListById
        public ResponseStaffComplaintsBO GetComplaintsReplyListById(StaffComplaintsBO objStaffComplaintsBO)
        {
            // Loads every reply for one ComplaintId through
            // [dbo].[GetStaffComplaintsReplyByComplaintId] and maps them to ComplaintsReplyList
            // items in the order the procedure returns them.
            ResponseStaffComplaintsBO objApiResponse = new ResponseStaffComplaintsBO();
            try
            {
                Hashtable htVIP = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsParams = new DataSet();

                // Names the result table loaded into dsParams. Only its position, Tables[0], is
                // used when reading.
                string[] arrTablesName = new string[] { "Complaints Reply" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@ComplaintId", DbType.Int32, objStaffComplaintsBO.ComplaintId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only @ComplaintId is sent. Filtering and ordering of the replies are left
                // entirely to the procedure.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStaffComplaintsReplyByComplaintId]", dsParams, arrTablesName, objSpParameters);
                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objApiResponse.responseMessage = ResponseMessage;
                objApiResponse.responseCode = ResponseCode;
                List<ComplaintsReplyList> objComplaintsReplyList = new List<ComplaintsReplyList>();

                if (dsParams != null)
                {
                    if (dsParams.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsParams.Tables[0].Rows)
                        {
                            // Id and ComplaintId must be non-null or Convert.ToInt32 throws.
                            // AskOrReply, FileType and the other text fields are copied as strings
                            // with no check of their values, and DBNull becomes an empty string.
                            objComplaintsReplyList.Add(new ComplaintsReplyList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                ComplaintId = Convert.ToInt32(dr["ComplaintId"]),
                                Description = Convert.ToString(dr["Description"]),
                                FilePath = Convert.ToString(dr["FilePath"]),
                                ReplyBy = Convert.ToString(dr["ReplyBy"]),
                                replyerImage = Convert.ToString(dr["replyerImage"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                AskOrReply = Convert.ToString(dr["AskOrReply"])
                            });
                        }
                    }
                    else // If no data found
                    {
                        // Only reached when the first table exists but has no rows. In that case
                        // the item list stays empty and RecordCount is 0.
                        objApiResponse.responseCode = "0";
                        objApiResponse.responseMessage = "Record not exist in database";
                    }
                }
                List<StaffComplaintsBO> objlst = new List<StaffComplaintsBO>();
                // The wrapping matches the complaint list, but the items go into
                // ComplaintsReplyList, so callers read responseObject[0].ComplaintsReplyList.
                objlst.Add(new StaffComplaintsBO { ComplaintsReplyList = objComplaintsReplyList });
                objApiResponse.responseCode = ResponseCode;
                objApiResponse.RecordCount = dsParams.Tables[0].Rows.Count;
                objApiResponse.responseObject = objlst;

            }
            catch (Exception ex)
            {
                // As in the complaint list, the existing response is kept and only its code and
                // message are replaced by "0" and the exception text.
                StackTrace stackTrace = new StackTrace();
                objApiResponse.responseCode = "0";
                objApiResponse.responseMessage = ex.Message;
            }
            return objApiResponse;
        }
        #endregion

        #region GetAuthorizeUserListForComplaintBranchWise
        public ResponseStaffComplaintsBO GetAuthorizeUserListForComplaintBranchWise(StaffComplaintsBO objStaffComplaintsBO)
        {
            // Lists the staff rows returned by [dbo].[GetAuthorizeUserForStaffComplaint] for one
            // BranchId, reusing StaffComplaintsList as the item type.
            ResponseStaffComplaintsBO objApiResponse = new ResponseStaffComplaintsBO();
            try
            {
                Hashtable htVIP = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsParams = new DataSet();

                string[] arrTablesName = new string[] { "Complaint Staff" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // BranchId is the only input besides the two outputs. Its value is passed as is,
                // so a default of 0 is sent as 0.
                objSpParameters.Add("@BranchId", DbType.Int32, objStaffComplaintsBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetAuthorizeUserForStaffComplaint]", dsParams, arrTablesName, objSpParameters);
                string ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objApiResponse.responseMessage = ResponseMessage;
                objApiResponse.responseCode = ResponseCode;
                List<StaffComplaintsList> objStaffComplaintsList = new List<StaffComplaintsList>();

                if (dsParams != null)
                {
                    if (dsParams.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsParams.Tables[0].Rows)
                        {
                            // The procedure's StaffId, StaffName and DesignationName columns map
                            // into the three AuthorizeUser fields. Each item's complaint fields
                            // keep their default values.
                            objStaffComplaintsList.Add(new StaffComplaintsList
                            {
                                AuthorizeUserId = Convert.ToInt32(dr["StaffId"]),
                                AuthorizeUserName = Convert.ToString(dr["StaffName"]),
                                AuthorizeUserDesignation = Convert.ToString(dr["DesignationName"])
                            });
                        }
                    }
                    else // If no data found
                    {
                        objApiResponse.responseCode = "0";
                        objApiResponse.responseMessage = "Record not exist in database";
                    }
                }
                List<StaffComplaintsBO> objlst = new List<StaffComplaintsBO>();
                // Wrapped the same way as the complaint list, so callers read
                // responseObject[0].StaffComplaintsList whichever of the two methods filled it.
                objlst.Add(new StaffComplaintsBO { StaffComplaintsList = objStaffComplaintsList });
                objApiResponse.responseCode = ResponseCode;
                objApiResponse.RecordCount = dsParams.Tables[0].Rows.Count;
                objApiResponse.responseObject = objlst;

            }
            catch (Exception ex)
            {
                // As in the other list methods, the response object is reused and only its code
                // and message change.
                StackTrace stackTrace = new StackTrace();
                objApiResponse.responseCode = "0";
                objApiResponse.responseMessage = ex.Message;
            }
            return objApiResponse;
        }
        #endregion
    }
}
