/*
 * Handles student leave requests through SQL Server stored procedures: applying for leave,
 * cancelling it, approving it, and listing it for a student or for staff. Each public method reads
 * the connection string from the application-wide "Setting" hashtable and builds an SpParameters
 * set that includes @Rcode and @Rmessage outputs. It then runs its procedure and copies those
 * outputs into a ResponseStudentLeaveBO. Write operations take their leave fields from the first
 * entry of StudentLeaveList, while cancel and the list queries also read fields on the request
 * object itself. After a successful application, SaveStudentLeaveNew looks up the student through
 * returnStudentDetail and pushes an app notification to the chosen staff member. Every public
 * method catches all exceptions and returns them as response code "0" with the exception message
 * instead of throwing.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Parent.BO;
using BusinessLayer.RALVINEX.API;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace BusinessLayer.Parent.API
{
    /// <summary>
    /// Each method creates its own CommandExecutor and SpParameters per call and reads nothing from
    /// instance fields, so the methods can be called in any order on the shared instance.
    /// </summary>
    public class StudentLeave
    {

        /// <summary>
        /// Holds the single instance handed out by _getInstance; it stays null until that property
        /// is first read.
        /// </summary>
        private static StudentLeave objStudentLeave;

        public static StudentLeave _getInstance
        {
            get
            {
                // The first caller constructs the instance and every later caller gets the same
                // object back.
                if (objStudentLeave == null)
                {
                    objStudentLeave = new StudentLeave();
                }
                return objStudentLeave;
            }
        }

        /// <summary>
        /// A value set here on the instance from _getInstance is visible to every caller that uses
        /// that property. The query methods below declare a local list with the same name and leave
        /// this property untouched.
        /// </summary>
        public List<StudentLeaveList> objStudentLeaveList { get; set; }
        public ResponseStudentLeaveBO SaveStudentLeave(StudentLeaveBO objStudentLeaveBO)
        {
            ResponseStudentLeaveBO objResponse = new ResponseStudentLeaveBO();
            try
            {


                // Settings live in a Hashtable under the application key "Setting". If that entry
                // or its "ConnectionString" key is absent, or there is no current HTTP context,
                // the cast or ToString throws and the catch turns it into a "0" response.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);

                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);


                objSPParameters.Add("@StudentId", DbType.String, objStudentLeaveBO.StudentLeaveList[0].StudentId, ParameterDirection.Input);
                objSPParameters.Add("@BranchId", DbType.Int32, objStudentLeaveBO.StudentLeaveList[0].BranchId, ParameterDirection.Input);
                objSPParameters.Add("@CreatedBy", DbType.Int32, objStudentLeaveBO.CreatedBy, ParameterDirection.Input);
                objSPParameters.Add("@Session", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Session, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objStudentLeaveBO.StudentLeaveList[0].FromDate, ParameterDirection.Input);
                objSPParameters.Add("@Todate", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Todate, ParameterDirection.Input);
                objSPParameters.Add("@Daytype", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Daytype, ParameterDirection.Input);
                objSPParameters.Add("@LeaveDuration", DbType.Int32, objStudentLeaveBO.StudentLeaveList[0].LeaveDuration, ParameterDirection.Input);
                objSPParameters.Add("@Remarks", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Remarks, ParameterDirection.Input);
                objSPParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output parameters are seeded with 0 and an empty string; the procedure sets
                // them, and they are read back after ExecuteDBQuery returns.
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DataSet objDataSet = new DataSet();
                objCmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStudentLeave", objSPParameters);
                // Rcode is turned into text, so an Int16 result of 1 becomes "1", which is the
                // form SaveStudentLeaveNew compares against.
                string Rcode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));



                // The procedure's own code and message pass straight through; RecordCount is 0
                // because the write returns no rows to count.
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.RecordCount = 0;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing setting or an empty StudentLeaveList, is
                // reported as code "0". A caller can therefore tell it apart from a
                // procedure-returned "0" only by the message.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }
        
        
        /// <summary>
        /// Fetches the student's record with GETStudentClassSectionbyStudentId for one branch and
        /// student and returns the filled DataSet. It has no try block, so any database error
        /// surfaces in the calling method's catch.
        /// </summary>
        private DataSet returnStudentDetail(int branchId,int studentId)
        {
            Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

            CommandExecutor objCmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);
            DataSet objDataSet = new DataSet();
            string[] tableRefrences = { "Student Master" };

            SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);


            objSPParameters.Add("@BranchId", DbType.Int32, branchId, ParameterDirection.Input);
            objSPParameters.Add("@StudentId", DbType.Int32, studentId, ParameterDirection.Input);
            objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


            // objDataSet is filled by ExecuteDataSet and is the value this method returns; the
            // caller inspects only its first table.
            objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GETStudentClassSectionbyStudentId]", objDataSet, tableRefrences, objSPParameters);
            string Rcode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
            string Rmessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));

            return objDataSet;
        }
        public ResponseStudentLeaveBO SaveStudentLeaveNew(StudentLeaveBO objStudentLeaveBO)
        {
            ResponseStudentLeaveBO objResponse = new ResponseStudentLeaveBO();
            try
            {
                DataSet objDataSet = new DataSet();
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);

                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);


                objSPParameters.Add("@StudentId", DbType.String, objStudentLeaveBO.StudentLeaveList[0].StudentId, ParameterDirection.Input);
                objSPParameters.Add("@BranchId", DbType.Int32, objStudentLeaveBO.StudentLeaveList[0].BranchId, ParameterDirection.Input);
                objSPParameters.Add("@CreatedBy", DbType.Int32, objStudentLeaveBO.CreatedBy, ParameterDirection.Input);
                objSPParameters.Add("@Session", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Session, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, objStudentLeaveBO.StudentLeaveList[0].FromDate, ParameterDirection.Input);
                objSPParameters.Add("@Todate", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Todate, ParameterDirection.Input);
                objSPParameters.Add("@Daytype", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Daytype, ParameterDirection.Input);
                objSPParameters.Add("@LeaveDuration", DbType.Int32, objStudentLeaveBO.StudentLeaveList[0].LeaveDuration, ParameterDirection.Input);
                objSPParameters.Add("@Remarks", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Remarks, ParameterDirection.Input);
                objSPParameters.Add("@StaffId", DbType.String, objStudentLeaveBO.StudentLeaveList[0].StaffId, ParameterDirection.Input);
                objSPParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objCmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStudentLeaveNew", objSPParameters);
                string Rcode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));



                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.RecordCount = 0;

                // Only a procedure result of exactly "1" triggers the notification. Any other
                // code, such as "0" or "2", returns the procedure's message without contacting
                // staff.
                if (Rcode == "1")
                {
                    DataSet dtStudentDetails =new DataSet();
                    DataSet X = new DataSet();
                    // The lookup uses the same first-entry BranchId and StudentId that were just
                    // saved; StudentId is passed here as an integer.
                    X =this.returnStudentDetail(objStudentLeaveBO.StudentLeaveList[0].BranchId, objStudentLeaveBO.StudentLeaveList[0].StudentId);

                    DataTable dt = new DataTable();
                    dt = X.Tables[0];
                    // The default text covers a lookup with no rows. Otherwise the first cell of
                    // the first row is appended, so a cell of "Student A" gives "Student Leave
                    // Applied By Student A". If the DataSet has no table at all, Tables[0] throws
                    // and the outer catch handles it.
                    string Notification="Student Leave Applied";
                    if (dt.Rows.Count > 0)
                    {
                        Notification = "Student Leave Applied By " + dt.Rows[0][0].ToString();
                    }

                    // Column order here matches the positional values in Rows.Add below: staff id,
                    // name, UsedApp, SentNotification, NotificationResponse, message and title.
                    DataTable staffDetailsByIds = new DataTable();
                    staffDetailsByIds.Columns.Add("StaffId");
                    staffDetailsByIds.Columns.Add("StaffName");
                    staffDetailsByIds.Columns.Add("UsedApp");
                    staffDetailsByIds.Columns.Add("SentNotification");
                    staffDetailsByIds.Columns.Add("NotificationResponse");
                    staffDetailsByIds.Columns.Add("message");
                    staffDetailsByIds.Columns.Add("Title");

                    // The single row targets the StaffId from the request with an empty name and
                    // "Y" in UsedApp. It starts as "0" and "Not Sent" and carries the built
                    // message under the title "Student Leave".
                    staffDetailsByIds.Rows.Add(objStudentLeaveBO.StudentLeaveList[0].StaffId, "", "Y", "0", "Not Sent", Notification, "Student Leave");
                    // The table holds the row added just above, so this check passes whenever
                    // execution reaches it.
                    if (staffDetailsByIds.Rows.Count > 0)
                    {
                        CommonSMSFunction objCommonSMSFunction = new CommonSMSFunction();
                        // The "StudentLeave" identifiers, the "app" channel and the first entry's
                        // branch are handed to CommonSMSFunction, which decides how the
                        // notification is delivered.
                        objCommonSMSFunction.SendStaffNotificationOnSchoolAppPro(staffDetailsByIds, "StudentLeave", "app", objStudentLeaveBO.StudentLeaveList[0].BranchId,"StudentLeave");
                    }
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

        public ResponseStudentLeaveBO CancelStudentLeave(StudentLeaveBO objStudentLeaveBO)
        {
            ResponseStudentLeaveBO objResponse = new ResponseStudentLeaveBO();
            try
            {


                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);

                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);

                objSPParameters.Add("@Action", DbType.String, objStudentLeaveBO.Action, ParameterDirection.Input);
                objSPParameters.Add("@StudentId", DbType.String, objStudentLeaveBO.StudentId, ParameterDirection.Input);
                objSPParameters.Add("@LeaveId", DbType.Int32, objStudentLeaveBO.LeaveId, ParameterDirection.Input);
                objSPParameters.Add("@BranchId", DbType.Int32, objStudentLeaveBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@CancelBy", DbType.Int32, objStudentLeaveBO.CancelBy, ParameterDirection.Input);
                // DBNull.Value, not a C# null, is what reaches SQL Server as NULL for each of
                // these application-only slots.
                objSPParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@Session", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@Daytype", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@LeaveDuration", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@StaffId", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSPParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DataSet objDataSet = new DataSet();
                objCmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStudentLeaveNew", objSPParameters);
                string Rcode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));



                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.RecordCount = 0;
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

        /// <summary>
        /// Posts a staff notification as JSON to the SendStaffNotification endpoint under the given
        /// host and reads the reply to its end without using it. It has no try block, so network or
        /// HTTP errors from GetRequestStream or GetResponse propagate to the caller.
        /// </summary>
        private void sendCustomNotification(string ApiHostUrl, string BranchId, string PageUrl, string StudentId, string Title, string Message)
        {
            WebRequest request = WebRequest.Create(ApiHostUrl + "/Examinsider/EIService.svc/SendStaffNotification");
            request.Method = "post";
            request.ContentType = "application/json";
            // The body is assembled by string concatenation. BranchId and StudentId go in unquoted
            // and so must be numeric text, while PageUrl, Message and Title are placed between
            // quotes as given. For BranchId "12" and StudentId "345", the body starts
            // {"objNotificationMessageBO":{"BranchId":12, and holds one detail entry with
            // "StudentId":345.
            string requestBody = "{\"objNotificationMessageBO\":{\"BranchId\":" + BranchId + ",\"PageUrl\":\"" + PageUrl + "\",\"StudentNotificationDetails\":[{\"Message\":\"" + Message + "\",\"StudentId\":" + StudentId + ",\"Title\":\"" + Title + "\"}]}}";
            // ContentLength must be the UTF-8 byte count, not the character count, so a message
            // with non-ASCII letters still matches the bytes written.
            byte[] reqBytes = Encoding.UTF8.GetBytes(requestBody);
            request.ContentLength = reqBytes.Length;  // set the stream length
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(reqBytes, 0, reqBytes.Length);
                // GetResponse sends the request and waits for the reply; the response body is
                // drained and every stream disposed before the method returns.
                using (WebResponse respo = request.GetResponse())
                {
                    using (Stream s = respo.GetResponseStream())
                    {
                        if (s != null)
                        {
                            using (StreamReader sr = new StreamReader(s))
                            {
                                sr.ReadToEnd();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists every leave for one student and branch through getStudentLeaveByStudentId, reading
        /// StudentId and BranchId from the request object itself. Each row becomes a
        /// StudentLeaveList item, and all items are wrapped in a single StudentLeaveBO inside
        /// responseObject. So three rows give RecordCount 3 and one wrapper holding three entries.
        /// </summary>
        public ResponseStudentLeaveBO getStudentLeaveByStudentId(StudentLeaveBO objStudentLeaveBO)
        {
            ResponseStudentLeaveBO objResponse = new ResponseStudentLeaveBO();
            try
            {


                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);

                DataSet objDataSet = new DataSet();
                string[] tableRefrences = { "StudentMaster" };

                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);


                objSPParameters.Add("@StudentId", DbType.Int32, objStudentLeaveBO.StudentId, ParameterDirection.Input);
                objSPParameters.Add("@BranchId", DbType.Int32, objStudentLeaveBO.BranchId, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "getStudentLeaveByStudentId", objDataSet, tableRefrences, objSPParameters);
                string Rcode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));

                List<StudentLeaveList> objStudentLeaveList = new List<StudentLeaveList>();

                if (objDataSet != null)
                {
                    // An empty result ignores the procedure's code and message and reports "0"
                    // with a fixed not-found message and a null responseObject.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow DR in objDataSet.Tables[0].Rows)
                        {
                            // LeaveId, StudentId and BranchId go through Convert.ToInt32, so a
                            // NULL in any row throws and the whole call returns "0". The other
                            // columns use Convert.ToString, which turns NULL into an empty string;
                            // a column missing from the result also throws.
                            objStudentLeaveList.Add(new StudentLeaveList()
                            {

                                LeaveId = Convert.ToInt32(DR["LeaveId"]),
                                StudentId = Convert.ToInt32(DR["StudentId"]),
                                BranchId = Convert.ToInt32(DR["BranchId"]),
                                Session = Convert.ToString(DR["Session"]),
                                FromDate = Convert.ToString(DR["FromDate"]),
                                Todate = Convert.ToString(DR["Todate"]),
                                Daytype = Convert.ToString(DR["Daytype"]),
                                LeaveDuration = Convert.ToString(DR["LeaveDuration"]),
                                LeaveStatus = Convert.ToString(DR["LeaveStatus"]),
                                Remarks = Convert.ToString(DR["Remarks"]),
                                ApprovedBy = Convert.ToString(DR["ApprovedBy"]),
                                ApprovedRemarks = Convert.ToString(DR["ApprovedRemarks"]),
                                ApprovedDate = Convert.ToString(DR["ApprovedDate"]),

                                StaffId = Convert.ToString(DR["StaffId"]),
                                StaffName = Convert.ToString(DR["StaffName"]),
                                CancelDate = Convert.ToString(DR["CancelDate"]),
                                CancelBy = Convert.ToString(DR["CancelBy"]),
                                ApplyDate = Convert.ToString(DR["ApplyDate"])

                            });
                        }



                        List<StudentLeaveBO> objList = new List<StudentLeaveBO>();
                        objList.Add(new StudentLeaveBO()
                        {
                            StudentLeaveList = objStudentLeaveList
                        });


                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        // RecordCount counts source rows, which equals the number of entries
                        // inside the single wrapper.
                        objResponse.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace();

                // On failure, responseObject is not assigned here, and the code "0" with the
                // exception text is all the caller gets.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists leaves for a staff or admin view, filtered by staff, student, branch, status and
        /// an optional date range. It also maps student columns (name, father, mobile, admission
        /// number, roll, class, section) that getStudentLeaveByStudentId does not read, but not
        /// CancelDate or CancelBy. Results are wrapped the same way, one StudentLeaveBO holding
        /// every row.
        /// </summary>
        public ResponseStudentLeaveBO getStudentLeaveListForAdmin(StudentLeaveBO objStudentLeaveBO)
        {
            ResponseStudentLeaveBO objResponse = new ResponseStudentLeaveBO();
            try
            {


                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);

                DataSet objDataSet = new DataSet();
                string[] tableRefrences = { "StudentMaster" };

                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);


                objSPParameters.Add("@StaffId", DbType.Int32, objStudentLeaveBO.StaffId, ParameterDirection.Input);
                objSPParameters.Add("@StudentId", DbType.Int32, objStudentLeaveBO.StudentId, ParameterDirection.Input);
                objSPParameters.Add("@BranchId", DbType.Int32, objStudentLeaveBO.BranchId, ParameterDirection.Input);
                // The date filter is dropped only when both dates are empty strings: FromDate ""
                // with Todate "" sends NULL for both. FromDate "" with a non-empty Todate sends
                // both strings unchanged, including the empty one. A null date is not equal to ""
                // and also takes the else branch. StudentLeaveList must hold at least one entry,
                // or this index throws and the call returns "0".
                if (objStudentLeaveBO.StudentLeaveList[0].FromDate == "" && objStudentLeaveBO.StudentLeaveList[0].Todate == "")
                {
                    objSPParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSPParameters.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    objSPParameters.Add("@FromDate", DbType.String, objStudentLeaveBO.StudentLeaveList[0].FromDate, ParameterDirection.Input);
                    objSPParameters.Add("@Todate", DbType.String, objStudentLeaveBO.StudentLeaveList[0].Todate, ParameterDirection.Input);
                }
                // The status filter comes from the same first list entry as the dates and is sent
                // as given.
                objSPParameters.Add("@LeaveStatus", DbType.String, objStudentLeaveBO.StudentLeaveList[0].LeaveStatus, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "getStudentLeaveListForAdmin", objDataSet, tableRefrences, objSPParameters);
                string Rcode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));

                List<StudentLeaveList> objStudentLeaveList = new List<StudentLeaveList>();

                if (objDataSet != null)
                {
                    // As in the per-student query, an empty result reports "0" with a null
                    // responseObject, whatever code the procedure returned.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow DR in objDataSet.Tables[0].Rows)
                        {
                            // Integer columns throw on NULL and string columns become empty, so a
                            // NULL LeaveId, StudentId or BranchId in any row fails the whole call
                            // with "0".
                            objStudentLeaveList.Add(new StudentLeaveList()
                            {

                                LeaveId = Convert.ToInt32(DR["LeaveId"]),
                                StudentId = Convert.ToInt32(DR["StudentId"]),
                                BranchId = Convert.ToInt32(DR["BranchId"]),
                                Session = Convert.ToString(DR["Session"]),
                                FromDate = Convert.ToString(DR["FromDate"]),
                                Todate = Convert.ToString(DR["Todate"]),
                                Daytype = Convert.ToString(DR["Daytype"]),
                                LeaveDuration = Convert.ToString(DR["LeaveDuration"]),
                                LeaveStatus = Convert.ToString(DR["LeaveStatus"]),
                                Remarks = Convert.ToString(DR["Remarks"]),
                                ApprovedBy = Convert.ToString(DR["ApprovedBy"]),
                                ApprovedRemarks = Convert.ToString(DR["ApprovedRemarks"]),
                                ApprovedDate = Convert.ToString(DR["ApprovedDate"]),

                                StudentName = Convert.ToString(DR["StudentName"]),
                                FatherName = Convert.ToString(DR["FatherName"]),
                                MobileNo1 = Convert.ToString(DR["MobileNo1"]),
                                AdmissionNumber = Convert.ToString(DR["AdmissionNumber"]),
                                RollNo = Convert.ToString(DR["RollNo"]),
                                ClassName = Convert.ToString(DR["ClassName"]),
                                SectionName = Convert.ToString(DR["SectionName"]),


                                StaffId = Convert.ToString(DR["StaffId"]),
                                StaffName = Convert.ToString(DR["StaffName"]),
                                ApplyDate = Convert.ToString(DR["ApplyDate"])

                            });
                        }



                        List<StudentLeaveBO> objList = new List<StudentLeaveBO>();
                        objList.Add(new StudentLeaveBO()
                        {
                            StudentLeaveList = objStudentLeaveList
                        });


                        // On success the procedure's code and message pass through, and
                        // RecordCount equals the rows mapped into the wrapper.
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.RecordCount = objDataSet.Tables[0].Rows.Count;
                        objResponse.responseObject = objList;
                    }
                    else
                    {

                        List<StudentLeaveBO> objList = new List<StudentLeaveBO>();
                        objList.Add(new StudentLeaveBO()
                        {
                            StudentLeaveList = objStudentLeaveList
                        });

                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace();

                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }



        /// <summary>
        /// Records an approval decision on one leave through ApproveStudentLeave. The approver id
        /// is taken from the top-level CreatedBy, while LeaveStatus, LeaveId and ApprovedRemarks
        /// come from the first StudentLeaveList entry. Which status values are accepted is decided
        /// by the procedure, and no notification is sent.
        /// </summary>
        public ResponseStudentLeaveBO ApproveStudentLeave(StudentLeaveBO objStudentLeaveBO)
        {
            ResponseStudentLeaveBO objResponse = new ResponseStudentLeaveBO();
            try
            {


                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];

                CommandExecutor objCmdExecutor = new CommandExecutor(htSetting["ConnectionString"].ToString(), true);

                SpParameters objSPParameters = new SpParameters(RdbmsType.SqlServer);


                objSPParameters.Add("@ApprovedBy", DbType.Int32, objStudentLeaveBO.CreatedBy, ParameterDirection.Input);
                objSPParameters.Add("@LeaveStatus", DbType.String, objStudentLeaveBO.StudentLeaveList[0].LeaveStatus, ParameterDirection.Input);
                objSPParameters.Add("@LeaveId", DbType.Int32, objStudentLeaveBO.StudentLeaveList[0].LeaveId, ParameterDirection.Input);
                objSPParameters.Add("@ApprovedRemarks", DbType.String, objStudentLeaveBO.StudentLeaveList[0].ApprovedRemarks, ParameterDirection.Input);
                objSPParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSPParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DataSet objDataSet = new DataSet();
                objCmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "ApproveStudentLeave", objSPParameters);
                string Rcode = Convert.ToString(objSPParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPParameters.GetOutputParamValue("@Rmessage"));



                // As with the other writes, the outcome is carried only by the procedure's code
                // and message, and RecordCount stays 0.
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.RecordCount = 0;
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

    }
}
