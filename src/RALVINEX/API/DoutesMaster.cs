/*
 * Stores and lists doubts, complaints, their replies and their shares for students and teachers,
 * and sends notifications about them. Every public method follows the same path: it reads the
 * connection string from the application's Setting hashtable, fills an SpParameters set, runs one
 * SQL Server stored procedure through CommandExecutor, and copies the @Rcode and @Rmessage outputs
 * into a ResponseDoutesMasterBO. List methods turn the first result table into item objects
 * wrapped in a single DoutesMasterBO, while save methods return no object. Successful doubt saves
 * and replies then notify others, either by a JSON POST to a notification host or through
 * CommonSMSFunction. Exceptions never leave a public method; they come back as response code "0"
 * carrying the exception message.
 */
using dal;
using System;
using System.Web;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using BusinessLayer.RALVINEX.BO;
using System.IO;
using System.Net;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Methods share no per-call data through fields: each call builds its own executor, parameters
    /// and DataSet, so calls do not depend on one another or on their order.
    /// </summary>
    public class DoutesMaster
    {
        #region Instance
        /// <summary>
        /// Holds the shared instance for _getInstance; it stays null until that getter is first
        /// read.
        /// </summary>
        private static DoutesMaster objectDoutesMaster;

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// There is no explicit constructor, so creating it has no other effect.
        /// </summary>
        public static DoutesMaster _getInstance
        {
            get
            {
                if (objectDoutesMaster == null)
                {
                    objectDoutesMaster = new DoutesMaster();
                }
                return objectDoutesMaster;
            }
        }
        #endregion

        /// <summary>
        /// Saves one doubt through AddDoutes and, only when the procedure reports success, notifies
        /// the target teacher. The response has a null responseObject in every path. A notification
        /// failure is swallowed, so it cannot turn a stored doubt into a "0" response.
        /// </summary>
        public ResponseDoutesMasterBO SaveDoutes(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = null;
            try
            {
                // This local table is not passed to any call below.
                Hashtable HashTable = new Hashtable();

                // The settings live in HttpContext.Current.Application under "Setting" as a
                // Hashtable. Outside an HTTP request HttpContext.Current is null, and the
                // resulting exception lands in this method's catch, giving code "0". A missing
                // "ConnectionString" key yields an empty string, because Convert.ToString of null
                // returns an empty string.
                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                // Every parameter, inputs and outputs alike, goes into this one collection. Output
                // values can only be read from it after the execute call has returned.
                SpParameters spp = new SpParameters(RdbmsType.SqlServer);
                spp.Add("@FilePath", DbType.String, objDoutesMasterBO.FilePath, ParameterDirection.Input);
                spp.Add("@Title", DbType.String, objDoutesMasterBO.Title, ParameterDirection.Input);
                spp.Add("@TeacherId", DbType.Int32, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                spp.Add("@ActionFrom", DbType.String, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                spp.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                spp.Add("@Description", DbType.String, objDoutesMasterBO.Description, ParameterDirection.Input);
                spp.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                spp.Add("@CreateBy", DbType.Int32, objDoutesMasterBO.CreateBy, ParameterDirection.Input);
                // The address comes from CommonMethods.GetIPAddress and is sent to the procedure
                // along with the creator id.
                spp.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The output parameters start as 0 and an empty string. The procedure overwrites
                // them, and the code reads them back as strings.
                spp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used because AddDoutes is not expected to return rows; only
                // the output parameters are read afterwards.
                cmdobject.ExecuteDBQuery(CommandType.StoredProcedure, "AddDoutes", spp);

                // The Int16 output is turned into text, so a procedure value of 1 becomes "1",
                // which is the form tested below. A DBNull output becomes an empty string and
                // counts as failure.
                string Rcode = Convert.ToString(spp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spp.GetOutputParamValue("@Rmessage"));

                // The response object is created only after the procedure has run. An exception
                // before this point is answered by the catch block instead.
                objResponse = new ResponseDoutesMasterBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = null;

                // Reads the notification host from the same Setting table. When the key is missing
                // or its value is not a string, the "as" cast gives null and the fixed https host
                // is used instead.
                string domainName = ((Hashtable)HttpContext.Current.Application["Setting"])["NotificationApiHost"] as string ?? "https://api.notify-host.example";

                // Only an Rcode of exactly "1" triggers a notification. For example, "0", "2" or
                // an empty string all skip it but still return the procedure's own code and
                // message.
                if (Rcode == "1")
                {
                    try
                    {
                        // Arguments map as follows: BranchId becomes the payload's BranchId,
                        // "Doubts" the PageUrl, TeacherId the id field, and the last two strings
                        // the Title and Message. For BranchId 3 and TeacherId 12, the body names
                        // branch 3 and id 12.
                        sendCustomNotification(domainName, objDoutesMasterBO.BranchId.ToString(), "Doubts", objDoutesMasterBO.TeacherId.ToString(), "Student Doubts", "Student Doubts Received");
                    }
                    catch (System.Exception)
                    {
                        // the record is already stored; a failed notification does not change the result
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A new response replaces anything built in the try block, so a failure after the
                // procedure ran also reports "0" with the exception text.
                objResponse = new ResponseDoutesMasterBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;
        }

        /// <summary>
        /// Posts one JSON notification to the SendStaffNotification endpoint under the given host
        /// and waits for the reply. Nothing is returned. Any failure, including a non-success HTTP
        /// status (which HttpWebRequest raises as WebException), surfaces only as an exception, so
        /// callers must catch it.
        /// </summary>
        private void sendCustomNotification(string ApiHostUrl, string BranchId, string PageUrl, string StudentId, string Title, string Message)
        {
            // The path is appended directly to the host. A host setting ending in "/" therefore
            // produces a double slash in the URL.
            WebRequest request = WebRequest.Create(ApiHostUrl + "/Examinsider/EIService.svc/SendStaffNotification");
            // HttpWebRequest accepts the method name in lower case here, and a body can only be
            // written for a method such as POST, not GET.
            request.Method = "post";
            request.ContentType = "application/json";

            // Define payload...
            String model = "{\"objNotificationMessageBO\":" +
                       "{\"BranchId\":" + BranchId +
                       ",\"PageUrl\":\"" + PageUrl + "\"," +
                       "\"StudentNotificationDetails\":[" +
                           "{\"Message\":\"" + Message + "\"," +
                              "\"StudentId\":" + StudentId + "," +
                              "\"Title\":\"" + Title + "\"}]}}";

            // The length must count encoded bytes, not characters. For example, "é" is one char
            // but two UTF-8 bytes, so using model.Length would cut the body short.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(model);
            // ContentLength has to be set before GetRequestStream is called. Once the stream is
            // open, the request headers can no longer be changed.
            request.ContentLength = bytes.Length;

            // ============ send ============
            using (Stream requestStream = request.GetRequestStream())
            {
                // The whole body is written in one call, with exactly ContentLength bytes, before
                // the response is requested.
                requestStream.Write(bytes, 0, bytes.Length);
                // get response...
                using (WebResponse response = request.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                {
                    // The response body is read to its end and then left unused. Success is
                    // signalled only by GetResponse returning without an exception.
                    if (responseStream != null)
                        using (StreamReader myStreamReader = new StreamReader(responseStream))
                        {
                            string retString = myStreamReader.ReadToEnd();
                        }
                }
            }
        }


        /// <summary>
        /// The list methods fill a local variable of this same name, so this property keeps
        /// whatever a caller assigned to it.
        /// </summary>
        public List<DoutesMasterList> objDoutesMasterList { get; set; }

        /// <summary>
        /// Lists doubts through GetDoutes, filtered by teacher, student and branch and optionally
        /// by a date range. Each row of the first result table becomes one DoutesMasterList. The
        /// response always wraps the list in a one-element list of DoutesMasterBO, even when it has
        /// no rows.
        /// </summary>
        public ResponseDoutesMasterBO GetDoutesMasterList(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                // This uses the same settings lookup as SaveDoutes, so it also needs a live HTTP
                // request context.
                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                // This names the result table. The code below reads it by index 0, not by this
                // name.
                string[] strDataSetTablesName = { "DoutesMaster" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                SpParameters.Add("@TeacherId", DbType.Int32, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                // Both dates must be non-empty for either one to be sent. For example, a FromDate
                // with an empty ToDate sends DBNull for both, which leaves the date range unset.
                // The dates are passed on as strings with no parsing here.
                if (string.IsNullOrEmpty(objDoutesMasterBO.FromDate) || string.IsNullOrEmpty(objDoutesMasterBO.ToDate))
                {
                    SpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    SpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    SpParameters.Add("@FromDate", DbType.String, objDoutesMasterBO.FromDate, ParameterDirection.Input);
                    SpParameters.Add("@ToDate", DbType.String, objDoutesMasterBO.ToDate, ParameterDirection.Input);
                }

                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills DataSetResult with the procedure's rows. The outputs are
                // read only after this call returns.
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "GetDoutes", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                // This local list hides the property of the same name, so the property is never
                // written by this method.
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    // If the procedure returned no result set, Tables[0] throws. The catch then
                    // answers with code "0" and the exception message.
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull id or BranchId, which aborts the
                            // whole list and falls through to the catch. Convert.ToString turns a
                            // DBNull text column into an empty string. UploadDate is passed
                            // through as text, in whatever format the database value's ToString
                            // produces.
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                DoutesMasterId = Convert.ToInt32(item["DoutesMasterId"]),
                                Title = Convert.ToString(item["Title"]),
                                Description = Convert.ToString(item["Description"]),
                                FilePath = Convert.ToString(item["FilePath"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                SentBy = Convert.ToString(item["SentBy"]),
                                StudentImage = Convert.ToString(item["StudentImage"]),
                                SentTo = Convert.ToString(item["SentTo"]),
                                UploadDate = Convert.ToString(item["UploadDate"])

                            });
                        }
                    }
                    else
                    {
                        // With no rows, this message remains in the response. The code set here,
                        // however, is replaced by Rcode a few lines down, so the caller sees the
                        // procedure's code next to this message.
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                // The response shape is a list holding one DoutesMasterBO, whose DoutesMasterList
                // carries all the rows. Callers read responseObject[0].DoutesMasterList.
                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                // RecordCount equals the number of rows in the first table. For example, 5 rows
                // give 5, and an empty table gives 0.
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                // In the catch, responseObject and RecordCount are left as the fresh response
                // object had them. Only the code and message change.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Works like GetDoutesMasterList but calls GetDoutes_New and sends an Action string in
        /// place of the date range. The mapping and the response shape are the same.
        /// </summary>
        public ResponseDoutesMasterBO GetDoutesMasterList_New(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "DoutesMaster" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The Action value is forwarded unchanged. Any meaning it has is decided by
                // GetDoutes_New.
                SpParameters.Add("@Action", DbType.String, objDoutesMasterBO.Action, ParameterDirection.Input);
                SpParameters.Add("@TeacherId", DbType.Int32, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result is read by index 0, exactly as in the other list methods.
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "GetDoutes_New", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // These are the same nine columns GetDoutesMasterList expects. Any
                            // column missing from the result makes the DataRow indexer throw,
                            // ending in code "0".
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                DoutesMasterId = Convert.ToInt32(item["DoutesMasterId"]),
                                Title = Convert.ToString(item["Title"]),
                                Description = Convert.ToString(item["Description"]),
                                FilePath = Convert.ToString(item["FilePath"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                SentBy = Convert.ToString(item["SentBy"]),
                                StudentImage = Convert.ToString(item["StudentImage"]),
                                SentTo = Convert.ToString(item["SentTo"]),
                                UploadDate = Convert.ToString(item["UploadDate"])

                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists staff for one student through GetTeacherList_StudentIdWise. Each row fills only
        /// StaffId and StaffName of a DoutesMasterList, and the other fields keep their defaults.
        /// </summary>
        public ResponseDoutesMasterBO GetTeacherList_StudentIdWise(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "DoutesMaster" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The student id is the only input, so the procedure alone decides which staff
                // appear.
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "GetTeacherList_StudentIdWise", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // The rows must have StaffId and StaffName columns, and a DBNull
                            // StaffId throws during the conversion.
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"])
                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                // RecordCount counts staff rows here, not doubts.
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Saves a complaint through AddComplaints with the same inputs as SaveDoutes, but sends no
        /// notification afterwards. Unlike SaveDoutes, the response object exists from the start,
        /// and the catch still replaces it with a new one.
        /// </summary>
        public ResponseDoutesMasterBO SaveComplaints(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                SpParameters spp = new SpParameters(RdbmsType.SqlServer);
                // The parameter names and order match SaveDoutes, so the same DoutesMasterBO
                // fields feed both procedures.
                spp.Add("@FilePath", DbType.String, objDoutesMasterBO.FilePath, ParameterDirection.Input);
                spp.Add("@Title", DbType.String, objDoutesMasterBO.Title, ParameterDirection.Input);
                spp.Add("@TeacherId", DbType.Int32, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                spp.Add("@ActionFrom", DbType.String, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                spp.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                spp.Add("@Description", DbType.String, objDoutesMasterBO.Description, ParameterDirection.Input);
                spp.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                spp.Add("@CreateBy", DbType.Int32, objDoutesMasterBO.CreateBy, ParameterDirection.Input);
                spp.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is schema-qualified and bracketed. ExecuteDBQuery is used
                // because no rows are read back.
                cmdobject.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[AddComplaints]", spp);

                string Rcode = Convert.ToString(spp.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(spp.GetOutputParamValue("@Rmessage"));

                // The procedure's code and message pass through unchanged, and no success test is
                // made here.
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = null;

            }
            catch (System.Exception ex)
            {
                objResponse = new ResponseDoutesMasterBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;
        }

        /// <summary>
        /// Stores a reply to a complaint, with any attached files, through SaveComplaintsReply. The
        /// complaint id travels in DoutesMasterId, and the file list becomes a table-valued
        /// parameter. Only the output code and message are returned.
        /// </summary>
        public ResponseDoutesMasterBO SaveComplaintsReply(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = null;
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();


                // This table is sent as a SQL Server table-valued parameter. Such columns are
                // matched by position, so the order Description, FilePath, FileType must stay in
                // step with the database table type.
                DataTable dt = new DataTable();
                dt.Columns.Add("Description");
                dt.Columns.Add("FilePath");
                dt.Columns.Add("FileType");
                // A null DouteReplyFileList throws here, before any database call, and the method
                // returns code "0". An empty list sends an empty table.
                foreach (var item in objDoutesMasterBO.DouteReplyFileList)
                {
                    dt.Rows.Add(item.Description, item.FilePath, item.FileType);
                }


                string[] strDataSetTablesName = { "Complaint Detail" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The complaint id comes from the DoutesMasterId field, because the business
                // object has no separate complaint id.
                SpParameters.Add("@ComplaintMasterId", DbType.Int32, objDoutesMasterBO.DoutesMasterId, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured is the form needed for a table-valued
                // parameter; the DbType-based Add used elsewhere has no structured type.
                SpParameters.AddSQL("@FilePathList", SqlDbType.Structured, dt, ParameterDirection.Input);
                SpParameters.Add("@TeacherId", DbType.Int32, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@Description", DbType.String, objDoutesMasterBO.Description, ParameterDirection.Input);
                SpParameters.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet is called, but the returned rows are not read here; only the
                // output parameters are used.
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SaveComplaintsReply]", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseDoutesMasterBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = null;

            }
            catch (System.Exception ex)
            {
                objResponse = new ResponseDoutesMasterBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;
        }

        /// <summary>
        /// Lists the staff a student can address a complaint to, through GetStaffListForComplaint.
        /// Each row fills StaffId, StaffName and DesignationName.
        /// </summary>
        public ResponseDoutesMasterBO GetStaffListForComplaint(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "StaffList" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The only filter is the student id.
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStaffListForComplaint]", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // The id column here is StaffMasterId, not StaffId as in the other
                            // staff lists, yet it fills the same StaffId field.
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                StaffId = Convert.ToInt32(item["StaffMasterId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                DesignationName = Convert.ToString(item["DesignationName"])
                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists complaints through GetComplaintsList with the same inputs and date rule as
        /// GetDoutesMasterList, and maps them into the same DoutesMasterList fields.
        /// </summary>
        public ResponseDoutesMasterBO GetComplaintsList(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "ComplaintsList" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                SpParameters.Add("@TeacherId", DbType.Int32, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                // As with doubts, a complaint date range is sent only when both ends are
                // non-empty; otherwise both are DBNull.
                if (string.IsNullOrEmpty(objDoutesMasterBO.FromDate) || string.IsNullOrEmpty(objDoutesMasterBO.ToDate))
                {
                    SpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    SpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    SpParameters.Add("@FromDate", DbType.String, objDoutesMasterBO.FromDate, ParameterDirection.Input);
                    SpParameters.Add("@ToDate", DbType.String, objDoutesMasterBO.ToDate, ParameterDirection.Input);
                }


                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetComplaintsList]", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // Complaint rows must use doubt-style column names such as
                            // DoutesMasterId, because the mapping is shared with the doubt list.
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                DoutesMasterId = Convert.ToInt32(item["DoutesMasterId"]),
                                Title = Convert.ToString(item["Title"]),
                                Description = Convert.ToString(item["Description"]),
                                FilePath = Convert.ToString(item["FilePath"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                SentBy = Convert.ToString(item["SentBy"]),
                                StudentImage = Convert.ToString(item["StudentImage"]),
                                SentTo = Convert.ToString(item["SentTo"]),
                                UploadDate = Convert.ToString(item["UploadDate"])
                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists the replies for one complaint through GetComplaintsReplyByComplaintId. Each row
        /// becomes a DoutesReplyList, and the list is placed in DoutesReplyList rather than
        /// DoutesMasterList.
        /// </summary>
        public ResponseDoutesMasterBO GetComplaintsReplyList(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "DouteReply" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The complaint id is read from DoutesMasterId, matching how SaveComplaintsReply
                // sends it.
                SpParameters.Add("@ComplaintMasterId", DbType.Int32, objDoutesMasterBO.DoutesMasterId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetComplaintsReplyByComplaintId]", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesReplyList> objDoutesReplyList = new List<DoutesReplyList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // ComplaintMasterId from the row is stored in the DoutesMasterId
                            // field. Id and the complaint id must be non-null to convert, while
                            // text columns such as replyerImage turn DBNull into an empty string.
                            objDoutesReplyList.Add(new DoutesReplyList
                            {
                                Id = Convert.ToInt32(item["Id"]),
                                DoutesMasterId = Convert.ToInt32(item["ComplaintMasterId"]),
                                Description = Convert.ToString(item["Description"]),
                                FilePath = Convert.ToString(item["FilePath"]),
                                ReplyBy = Convert.ToString(item["ReplyBy"]),
                                replyerImage = Convert.ToString(item["replyerImage"]),
                                FileType = Convert.ToString(item["FileType"]),
                                UploadDate = Convert.ToString(item["UploadDate"]),
                                AskOrReply = Convert.ToString(item["AskOrReply"])

                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                // Only DoutesReplyList is set on the wrapper object, so its DoutesMasterList stays
                // at its default.
                objList.Add(new DoutesMasterBO { DoutesReplyList = objDoutesReplyList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists the complaint staff of one branch through GetBranchStaffForComplaint, filling
        /// StaffId, StaffName and DesignationName.
        /// </summary>
        public ResponseDoutesMasterBO GetStaffListForComplaintBranchWise(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "Complaint Staff" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The branch id is the only filter.
                SpParameters.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetBranchStaffForComplaint]", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                DesignationName = Convert.ToString(item["DesignationName"])
                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists the class teachers for one student through GetClassTeacherList_StudentIdWise. It
        /// has the same shape as GetTeacherList_StudentIdWise and fills only StaffId and StaffName.
        /// </summary>
        public ResponseDoutesMasterBO GetClassTeacherList_StudentIdWise(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "DoutesMaster" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "GetClassTeacherList_StudentIdWise", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // DesignationName is not read here, so it keeps its default in these
                            // items.
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"])
                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Lists branch staff for doubts through GetDouteTeacherList, filling StaffId, StaffName
        /// and DesignationName from each row.
        /// </summary>
        public ResponseDoutesMasterBO GetTeacherList_InDoutewithBranchIdWise(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "DoutesMasterStaff" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The branch id is the only input, and an unset BranchId is sent as its default
                // value.
                SpParameters.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "GetDouteTeacherList", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesMasterList> objDoutesMasterList = new List<DoutesMasterList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            objDoutesMasterList.Add(new DoutesMasterList
                            {
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                DesignationName = Convert.ToString(item["DesignationName"])
                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesMasterList = objDoutesMasterList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Stores a doubt reply with its files through SaveDoutesReply and, on success, notifies
        /// the other side. When StudentId is positive, one POST goes out through
        /// sendCustomNotification. Otherwise, the rows returned by the procedure are passed to
        /// CommonSMSFunction.CheckNotificationDetails. The response carries only the code and
        /// message.
        /// </summary>
        public ResponseDoutesMasterBO SaveDoutesReply(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = null;
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();


                // This has the same three-column table-valued layout as SaveComplaintsReply, and
                // the column order must match the database table type.
                DataTable dt = new DataTable();
                dt.Columns.Add("Description");
                dt.Columns.Add("FilePath");
                dt.Columns.Add("FileType");
                // A null DouteReplyFileList throws before the procedure runs, giving code "0". An
                // empty list sends an empty table.
                foreach (var item in objDoutesMasterBO.DouteReplyFileList)
                {
                    dt.Rows.Add(item.Description, item.FilePath, item.FileType);
                }


                string[] strDataSetTablesName = { "Doubt Detail" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                SpParameters.Add("@DoutesMasterId", DbType.Int32, objDoutesMasterBO.DoutesMasterId, ParameterDirection.Input);
                SpParameters.AddSQL("@FilePathList", SqlDbType.Structured, dt, ParameterDirection.Input);
                SpParameters.Add("@TeacherId", DbType.Int32, objDoutesMasterBO.TeacherId, ParameterDirection.Input);
                SpParameters.Add("@StudentId", DbType.Int32, objDoutesMasterBO.StudentId, ParameterDirection.Input);
                SpParameters.Add("@Description", DbType.String, objDoutesMasterBO.Description, ParameterDirection.Input);
                SpParameters.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Unlike SaveComplaintsReply, the returned rows are used later. For the
                // non-student branch, the first table must carry StudentId, StudentName and
                // ParentId.
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SaveDoutesReply]", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseDoutesMasterBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = null;

                // The fallback here is an http host, while SaveDoutes falls back to https. Either
                // one is used only when the NotificationApiHost setting is missing or not a
                // string.
                string domainName = ((Hashtable)HttpContext.Current.Application["Setting"])["NotificationApiHost"] as string ?? "http://api.notify-host.example";
                if (Rcode == "1")
                {
                    // A positive StudentId takes the single-POST path. Zero or a negative value
                    // takes the per-student table path.
                    if (objDoutesMasterBO.StudentId > 0)
                    {
                        try
                        {
                            // The POST carries the branch id, the page "Doubts", the TeacherId in
                            // the id field, the title "Doubts" and the message "Reply On Doubts".
                            // A failure is swallowed, so the stored reply still reports the
                            // procedure's code.
                            sendCustomNotification(domainName, objDoutesMasterBO.BranchId.ToString(), "Doubts", objDoutesMasterBO.TeacherId.ToString(), "Doubts", "Reply On Doubts");
                        }
                        catch (System.Exception)
                        {
                            // the reply is already stored; a failed notification does not change the result
                        }
                    }
                    else
                    {
                        // This table lists the recipients passed to CheckNotificationDetails. Its
                        // eight columns are filled by position in the Add call below, so their
                        // order matters.
                        DataTable studentRecord = new DataTable();
                        DataSet dsResult = new DataSet();
                        studentRecord.Columns.Add("StudentId");
                        studentRecord.Columns.Add("StudentName");
                        studentRecord.Columns.Add("PageUrl");
                        studentRecord.Columns.Add("SentNotification");
                        studentRecord.Columns.Add("NotificationResponse");
                        studentRecord.Columns.Add("message");
                        studentRecord.Columns.Add("Title");
                        studentRecord.Columns.Add("ParentId");
                        // If the procedure returned no result set, Tables[0] throws here. The
                        // outer catch then replaces the response with code "0", even though Rcode
                        // was "1" and the reply is already stored.
                        if (DataSetResult.Tables[0].Rows.Count > 0)
                        {
                            DataTable dataTable = new DataTable();
                            dataTable = DataSetResult.Tables[0];
                            for (int x = 0; x < dataTable.Rows.Count; x++)
                            {
                                // Each row copies StudentId, StudentName and ParentId from the
                                // result and fixes the rest. For example, a result row for student
                                // 7 becomes (7, name, "Doubts", "0", "Not Sent", "Reply On
                                // Doubts", "Doubts", parent id).
                                studentRecord.Rows.Add(dataTable.Rows[x]["StudentId"], dataTable.Rows[x]["StudentName"], "Doubts", "0", "Not Sent", "Reply On Doubts", "Doubts", dataTable.Rows[x]["ParentId"]);
                            }
                        }

                        // With no result rows, no notification call is made, and the response
                        // keeps the procedure's code.
                        if (studentRecord.Rows.Count > 0)
                        {
                            CommonSMSFunction obj = new CommonSMSFunction();
                            // The fixed strings name the parents app as the target and "Doubts" as
                            // the page. Unlike the single POST above, an exception here is not
                            // caught locally and ends in the outer catch.
                            obj.CheckNotificationDetails(studentRecord, "Parents App", "ParentApp", objDoutesMasterBO.BranchId, "Doubts");
                        }

                    }
                }

            }
            catch (System.Exception ex)
            {
                // Any failure in the try block, including in notification code that runs after the
                // procedure, produces code "0" with the exception message.
                objResponse = new ResponseDoutesMasterBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;
        }

        /// <summary>
        /// GetDoutesReplyList fills a local list of this name, so this property is not set by the
        /// method.
        /// </summary>
        public List<DoutesReplyList> objDoutesReplyList { get; set; }
        /// <summary>
        /// Lists the replies for one doubt through GetDoutesReplyByDoutesId. Each row becomes a
        /// DoutesReplyList placed in the wrapper's DoutesReplyList.
        /// </summary>
        public ResponseDoutesMasterBO GetDoutesReplyList(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "DouteReply" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                // The doubt id is the only input.
                SpParameters.Add("@DoutesMasterId", DbType.Int32, objDoutesMasterBO.DoutesMasterId, ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "GetDoutesReplyByDoutesId", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DoutesReplyList> objDoutesReplyList = new List<DoutesReplyList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // The row column here is DoutesMasterId, whereas the complaint reply
                            // list reads ComplaintMasterId. Otherwise the fields match
                            // GetComplaintsReplyList.
                            objDoutesReplyList.Add(new DoutesReplyList
                            {
                                Id = Convert.ToInt32(item["Id"]),
                                DoutesMasterId = Convert.ToInt32(item["DoutesMasterId"]),
                                Description = Convert.ToString(item["Description"]),
                                FilePath = Convert.ToString(item["FilePath"]),
                                ReplyBy = Convert.ToString(item["ReplyBy"]),
                                replyerImage = Convert.ToString(item["replyerImage"]),
                                FileType = Convert.ToString(item["FileType"]),
                                UploadDate = Convert.ToString(item["UploadDate"]),
                                AskOrReply = Convert.ToString(item["AskOrReply"])

                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DoutesReplyList = objDoutesReplyList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// SaveGetShareDoutes builds a local list of this name, so this property keeps only what a
        /// caller assigns.
        /// </summary>
        public List<DouteShareList> objDouteShareList { get; set; }
        /// <summary>
        /// Runs SaveGetShareDoutes either to save shares of a doubt or, for any other Action, to
        /// read them. The first result table is mapped into DouteShareList items in both cases.
        /// Save mode sends the student and teacher pairs, the branch and the creator, while other
        /// modes send an empty pair table and null branch and creator.
        /// </summary>
        public ResponseDoutesMasterBO SaveGetShareDoutes(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            try
            {
                Hashtable HashTable = new Hashtable();

                string connectionString = Convert.ToString(((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"]);
                // The pair table is created before the Action test, because both branches must
                // send @DouteShareList; the procedure receives a table parameter even when nothing
                // is shared.
                DataTable dt = new DataTable();
                dt.Columns.Add("StudentId");
                dt.Columns.Add("TeacherId");
                CommandExecutor cmdobject = new CommandExecutor(connectionString, true);

                DataSet DataSetResult = new DataSet();

                string[] strDataSetTablesName = { "ShareDouteList" };
                SpParameters SpParameters = new SpParameters(RdbmsType.SqlServer);
                SpParameters.Add("@Action", DbType.String, objDoutesMasterBO.Action, ParameterDirection.Input);
                SpParameters.Add("@DoutesMasterId", DbType.Int32, objDoutesMasterBO.DoutesMasterId, ParameterDirection.Input);
                // The comparison ignores case, so "Save" or "SAVE" also choose this branch. A null
                // Action throws here and ends in code "0".
                if (objDoutesMasterBO.Action.ToLower() == "save")
                {
                    // A null StudentTeacherIdList throws on Count. An empty list skips the loop
                    // and sends an empty table.
                    if (objDoutesMasterBO.StudentTeacherIdList.Count != 0)
                    {
                        foreach (var item in objDoutesMasterBO.StudentTeacherIdList)
                        {
                            // Each pair adds one row in StudentId, TeacherId order, which must
                            // match the column order of the table type.
                            dt.Rows.Add(item.StudentId, item.TeacherId);
                        }
                    }
                    SpParameters.AddSQL("@DouteShareList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    SpParameters.Add("@BranchId", DbType.Int32, objDoutesMasterBO.BranchId, ParameterDirection.Input);
                    SpParameters.Add("@CreatedBy", DbType.Int32, objDoutesMasterBO.CreateBy, ParameterDirection.Input);
                }
                else
                {
                    // In read mode, the empty table and the null branch and creator tell the
                    // procedure there is nothing to insert.
                    SpParameters.AddSQL("@DouteShareList", SqlDbType.Structured, dt, ParameterDirection.Input);
                    SpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    SpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                SpParameters.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                SpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                SpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The same call serves both modes. The rows returned, if any, are mapped below
                // whichever mode was used.
                cmdobject.ExecuteDataSet(CommandType.StoredProcedure, "SaveGetShareDoutes", DataSetResult, strDataSetTablesName, SpParameters);
                string Rcode = Convert.ToString(SpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(SpParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseMessage = Rmessage;
                objResponse.responseCode = Rcode;
                List<DouteShareList> objDouteShareList = new List<DouteShareList>();
                if (DataSetResult != null)
                {
                    if (DataSetResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in DataSetResult.Tables[0].Rows)
                        {
                            // Id and SharedPersonId must be non-null to convert. The text fields,
                            // such as RollNo or MobileNo1, become empty strings when null.
                            objDouteShareList.Add(new DouteShareList
                            {
                                Id = Convert.ToInt32(item["Id"]),
                                SharedPersonId = Convert.ToInt32(item["SharedPersonId"]),
                                SharedPersonName = Convert.ToString(item["SharedPersonName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                AdmissionNumber = Convert.ToString(item["AdmissionNumber"]),
                                RollNo = Convert.ToString(item["RollNo"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                ImagePath = Convert.ToString(item["ImagePath"]),
                                ClassName = Convert.ToString(item["ClassName"]),
                                SectionName = Convert.ToString(item["SectionName"]),
                                UserType = Convert.ToString(item["UserType"]),
                                UploadDate = Convert.ToString(item["UploadDate"])

                            });
                        }
                    }
                    else
                    {
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "Record not exist in database";
                    }

                }

                List<DoutesMasterBO> objList = new List<DoutesMasterBO>();
                objList.Add(new DoutesMasterBO { DouteShareList = objDouteShareList });
                objResponse.responseCode = Rcode;
                objResponse.RecordCount = DataSetResult.Tables[0].Rows.Count;
                objResponse.responseObject = objList;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();  // get call stack
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Sends app notifications to a list of students through CommonSMSFunction and reports
        /// success or failure. Each entry of studentNotificationList1 becomes one row of a
        /// recipient table. A null result from the helper is turned into an exception so that it
        /// reports code "0".
        /// </summary>
        public ResponseDoutesMasterBO SendDoutesNotificationToStudent(DoutesMasterBO objDoutesMasterBO)
        {
            ResponseDoutesMasterBO objResponse = new ResponseDoutesMasterBO();
            // The table is declared outside the try, but it is filled only inside it.
            DataTable studentRecord = new DataTable();
            try
            {
                // These eleven columns are filled by position in the Add call below, so this order
                // and that value list must change together.
                studentRecord.Columns.Add("StudentId");
                studentRecord.Columns.Add("MobileNo1");
                studentRecord.Columns.Add("SentMessageTemplate");
                studentRecord.Columns.Add("Title");
                studentRecord.Columns.Add("UsedApp");
                studentRecord.Columns.Add("UsedSMS");
                studentRecord.Columns.Add("PTCSMS");
                studentRecord.Columns.Add("SentSMS");
                studentRecord.Columns.Add("SMSResponse");

                studentRecord.Columns.Add("SentNotification");
                studentRecord.Columns.Add("NotificationResponse");


                // A null studentNotificationList1 throws here and is answered with code "0". An
                // empty list sends an empty table.
                foreach (var item in objDoutesMasterBO.studentNotificationList1)
                {
                    // For each student, MobileNo1 is "0", UsedApp is "Y", UsedSMS and PTCSMS are
                    // "N", and the four status columns are empty. For example, student 7 with
                    // template T and title X gives (7, "0", T, X, "Y", "N", "N", "", "", "", "").
                    studentRecord.Rows.Add(item.StudentId, "0", item.SentMessageTemplate, item.Title, "Y", "N", "N", "", "", "", "");
                }

                // The helper returns null when SendSMSAndNotification throws. Raising an exception
                // here turns that into code "0" with the message "Notification sending failed".
                if (sendSMSandNotification(studentRecord, objDoutesMasterBO.ComposeSMSOption, objDoutesMasterBO.PageName, objDoutesMasterBO.SentType, objDoutesMasterBO.BranchId) == null)
                    throw new Exception("Notification sending failed");

                // Success is fixed at code "1" with RecordCount 0, whatever the helper's DataSet
                // contains.
                objResponse.responseCode = "1";
                objResponse.RecordCount = 0;
                objResponse.responseObject = null;
                objResponse.responseMessage = "Notification Sent Successfully";
            }
            catch (Exception ex)
            {
                // responseObject is not set here, so it keeps the fresh response object's value.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }
        /// <summary>
        /// Wraps CommonSMSFunction.SendSMSAndNotification and returns its DataSet. Any exception
        /// becomes a null return, which the caller treats as failure.
        /// </summary>
        private System.Data.DataSet sendSMSandNotification(DataTable studentRecord, string composeSMSOption, string pageName, string SentType, int BranchId)
        {
            DataSet dsResult = new DataSet();
            DataTable dt = new DataTable();
            // Clone copies only the columns of studentRecord, with no rows.
            DataTable dtNew = studentRecord.Clone();
            try
            {
                CommonSMSFunction smsFunction = new CommonSMSFunction();
                // Both trailing strings are "Ask Doubts". They are passed to the shared SMS
                // function along with the caller's option, page, send type and branch.
                dsResult = smsFunction.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, "Ask Doubts", "Ask Doubts");


            }
            catch (Exception)
            {
                // The exception itself is discarded, so only the null result reaches the caller.
                dsResult = null;
            }
            return dsResult;
        }

    }
}
