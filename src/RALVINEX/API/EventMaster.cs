/*
 * Stores and reads school event records through SQL Server stored procedures, and sends SMS and
 * app notifications about events to students. Each public method follows the same path: it reads
 * the connection string from the web application's "Setting" hashtable, builds SpParameters, runs
 * one procedure through CommandExecutor, reads the @Rcode and @Rmessage outputs, and maps rows of
 * the first result table into business objects wrapped in a response. SaveUpdateDeleteEventMaster
 * returns per-student notification rows of the same type that SaveEventSentToStudentNotification
 * takes as input; that method sends through CommonSMSFunction and then saves the send results.
 * Exceptions are caught in each public method and returned as responseCode "0" with the exception
 * message. Callers reach the class through the shared _getInstance property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using BusinessLayer.RALVINEX.API;

namespace BusinessLayer.RALVINEX.API
{
    public class EventMaster
    {
        #region Singleton Class

        /// <summary>
        /// Backing field for the shared instance; it is null until _getInstance is first read.
        /// </summary>
        private static EventMaster objectEventMaster;
        /// <summary>
        /// The first read creates the instance and later reads return that same object, so the
        /// public list fields below belong to one object shared by every caller of this property.
        /// </summary>
        public static EventMaster _getInstance
        {
            get
            {
                if (objectEventMaster == null)
                {
                    objectEventMaster = new EventMaster();
                }

                return objectEventMaster;
            }
        }
        #endregion


        #region SERVICE
        /// <summary>
        /// Inserts, updates or deletes an event in one procedure call chosen by Action ("save",
        /// "update" or "delete", compared after ToLower). The four list properties become
        /// table-valued parameters, and which scalar parameters carry values depends on the action.
        /// When the procedure returns exactly one result table, each row becomes a
        /// StudentEventNotificationList inside a single EventMasterBO in responseObject. A null
        /// Action or a null list property throws, and the catch turns that into responseCode "0"
        /// with the exception message.
        /// </summary>
        public ResponseEventMasterBO SaveUpdateDeleteEventMaster(EventMasterBO objEventMasterBO)
        {
            ResponseEventMasterBO response = null;
            try
            {
                // These columns are added without a type, so they default to string. Their names
                // and order must match the table types the procedure expects for its structured
                // parameters, because rows below are filled by position.
                DataTable dtEventFilePath = new DataTable();
                dtEventFilePath.Columns.Add("FilePath");
                dtEventFilePath.Columns.Add("FileType");

                DataTable dtClass = new DataTable();
                dtClass.Columns.Add("ClassId");

                DataTable dtHouseName = new DataTable();
                dtHouseName.Columns.Add("IndexNo");
                dtHouseName.Columns.Add("HouseName");

                DataTable dtStudent = new DataTable();
                dtStudent.Columns.Add("StudentId");

                Hashtable ht = new Hashtable();
                // HttpContext.Current must be set, so this only works inside a web request;
                // without it, or without the "Setting" entry, this line throws and the catch
                // returns code "0".
                string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();

                // Names the first result table filled into ds; the mapping below reads that table
                // by index, not by this name.
                string[] tableName = { "StudentMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

              
                // Each file becomes one (FilePath, FileType) row; an empty list still sends an
                // empty table.
                foreach (EventFilePathList itemF in objEventMasterBO.EventFilePathList)
                {
                    dtEventFilePath.Rows.Add(itemF.FilePath, itemF.FileType);
                }

                // House rows get a 1-based running IndexNo in list order, e.g. houses [A, B, C]
                // become rows (1, A), (2, B), (3, C).
                int classinedx = 1;
                foreach (HouseNameList itemH in objEventMasterBO.HouseNameList)
                {
                    dtHouseName.Rows.Add(classinedx,itemH.HouseName);
                    classinedx++;
                }

                // Class ids and, below, student ids each become one single-column row; duplicates
                // are kept as given.
                foreach (ClassIdList1 itemC in objEventMasterBO.ClassIdList)
                {
                    dtClass.Rows.Add(itemC.ClassId);
                }

                foreach (StudentIdList itemS in objEventMasterBO.StudentIdList)
                {
                    dtStudent.Rows.Add(itemS.StudentId);
                }

                // @Action and the four tables are sent for every action, before the branch, so the
                // list tables reach the procedure even on delete.
                spParameters.Add("@Action", DbType.String, objEventMasterBO.Action, ParameterDirection.Input);
                // Structured parameters carry the DataTables as table-valued parameters, which is
                // why they go through AddSQL with SqlDbType.Structured instead of a DbType.
                spParameters.AddSQL("@EventFilePath", SqlDbType.Structured, dtEventFilePath, ParameterDirection.Input);
                spParameters.AddSQL("@ClassIdList", SqlDbType.Structured, dtClass, ParameterDirection.Input);
                spParameters.AddSQL("@StudentIdList", SqlDbType.Structured, dtStudent, ParameterDirection.Input);
                spParameters.AddSQL("@HouseNameList", SqlDbType.Structured, dtHouseName, ParameterDirection.Input);
               



                // Action is lowered before each comparison, so "Save" and "SAVE" both select this
                // branch.
                if (objEventMasterBO.Action.ToLower() == "save")
                {
                    spParameters.Add("@Location", DbType.String, objEventMasterBO.Location, ParameterDirection.Input);
                    // On save @Id is DBNull; the update and delete branches pass
                    // objEventMasterBO.Id instead.
                    spParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objEventMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objEventMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@EventCategoryId", DbType.Int32, objEventMasterBO.EventCategoryId, ParameterDirection.Input);
                    spParameters.Add("@EventName", DbType.String, objEventMasterBO.EventName, ParameterDirection.Input);
                    spParameters.Add("@Description", DbType.String, objEventMasterBO.Description, ParameterDirection.Input);
                    spParameters.Add("@SentTo", DbType.String, objEventMasterBO.SentTo, ParameterDirection.Input);
                    
                    // Dates and times are sent as strings, so their format is whatever the caller
                    // put in the BO; nothing here parses them.
                    spParameters.Add("@FromDate", DbType.String, objEventMasterBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objEventMasterBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@StartTime", DbType.String, objEventMasterBO.StartTime, ParameterDirection.Input);
                    spParameters.Add("@EndTime", DbType.String, objEventMasterBO.EndTime, ParameterDirection.Input);
                    spParameters.Add("@CommonMasterValueCode", DbType.String, objEventMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                    
                }
                else if (objEventMasterBO.Action.ToLower() == "update")
                {
                    // Same parameter set as save, except that @Id carries the existing event's Id.
                    spParameters.Add("@Location", DbType.String, objEventMasterBO.Location, ParameterDirection.Input);
                    spParameters.Add("@Id", DbType.Int32, objEventMasterBO.Id, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objEventMasterBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, objEventMasterBO.CreatedBy, ParameterDirection.Input);
                    spParameters.Add("@EventCategoryId", DbType.Int32, objEventMasterBO.EventCategoryId, ParameterDirection.Input);
                    spParameters.Add("@EventName", DbType.String, objEventMasterBO.EventName, ParameterDirection.Input);
                    spParameters.Add("@Description", DbType.String, objEventMasterBO.Description, ParameterDirection.Input);
                    spParameters.Add("@SentTo", DbType.String, objEventMasterBO.SentTo, ParameterDirection.Input);
                   
                    spParameters.Add("@FromDate", DbType.String, objEventMasterBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objEventMasterBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@StartTime", DbType.String, objEventMasterBO.StartTime, ParameterDirection.Input);
                    spParameters.Add("@EndTime", DbType.String, objEventMasterBO.EndTime, ParameterDirection.Input);
                    spParameters.Add("@CommonMasterValueCode", DbType.String, objEventMasterBO.CommonMasterValueCode, ParameterDirection.Input);
                }
                else if (objEventMasterBO.Action.ToLower() == "delete")
                {
                    // On delete @Id is the only event field with a value; every other field added
                    // in this branch is DBNull.
                    spParameters.Add("@Location", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Id", DbType.Int32, objEventMasterBO.Id, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@EventCategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@EventName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@Description", DbType.String, DBNull.Value, ParameterDirection.Input);
                   
                    spParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@StartTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@EndTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@CommonMasterValueCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Added after the branch for every action; if Action matched none of the three
                // branches, only @Action, the four tables and these three parameters reach the
                // procedure.
                spParameters.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are outputs; after execution their values become the
                // response code and message.
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateDeleteEventMaster", ds, tableName, spParameters);
                // Convert.ToString turns a null or DBNull output into an empty string.
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<StudentEventNotificationList> objStudentNotificationList = new List<StudentEventNotificationList>();

                if (ds != null)
                {
                    // Rows are mapped only when there is exactly one result table; zero or several
                    // tables fall to the else branch, which returns the procedure's code and
                    // message with RecordCount 0 and no object.
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Columns are read by name, so a missing column throws
                            // ArgumentException, and Convert.ToInt32 on a DBNull EventId or
                            // StudentId throws InvalidCastException; either way the whole call
                            // reports code "0".
                            objStudentNotificationList.Add(new StudentEventNotificationList
                            {
                                EventId = Convert.ToInt32(item["EventId"]),
                                StudentId = Convert.ToInt32(item["StudentId"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                SentMessageTemplate = Convert.ToString(item["SentMessageTemplate"]),
                                Title = Convert.ToString(item["Title"]),
                                UsedApp = Convert.ToString(item["UsedApp"]),
                                UsedSMS = Convert.ToString(item["UsedSMS"]),
                                RALVINEX = Convert.ToString(item["RALVINEX"]),
                                SentSMS = Convert.ToString(item["SentSMS"]),
                                SMSResponse = Convert.ToString(item["SMSResponse"]),
                                SentNotification = Convert.ToString(item["SentNotification"]),
                                NotificationResponse = Convert.ToString(item["NotificationResponse"])
                            });
                        }

                        // The notification rows are wrapped in one EventMasterBO inside a list,
                        // e.g. three returned rows give responseObject = [one BO holding three
                        // notifications] and RecordCount 3.
                        response = new ResponseEventMasterBO();
                        List<EventMasterBO> obj = new List<EventMasterBO>();
                        obj.Add(new EventMasterBO
                        {
                            StudentEventNotificationList = objStudentNotificationList
                        });

                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        // Equals the number of notification entries, since one entry is made per
                        // result row.
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = obj;
                    }
                    else
                    {
                        response = new ResponseEventMasterBO();
                        response.responseCode = responseCode;
                        response.responseMessage = responseMessage;
                        response.RecordCount = 0;
                        response.responseObject = null;
                    }
                }


            }
            catch (Exception ex)
            {
                // Any exception discards the partial results; RecordCount keeps its default here.
                response = new ResponseEventMasterBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }


        /// <summary>
        /// Each method declares a local with this same name, which hides the field; the methods
        /// fill and return the local, so this list stays as created unless outside code changes it.
        /// </summary>
        public List<StudentEventNotificationList> objStudentNotificationList = new List<StudentEventNotificationList>();

        public ResponseEventMasterBO GetEventMaster(EventMasterBO objEventMasterBO)
        {
            ResponseEventMasterBO response = null;
            try
            {
                Hashtable ht = new Hashtable();
                string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();

                string[] tableName = { "CategoryList" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objEventMasterBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@EventCategoryId", DbType.Int32, objEventMasterBO.EventCategoryId, ParameterDirection.Input);
                spParameters.Add("@FromDate", DbType.String, objEventMasterBO.FromDate, ParameterDirection.Input);
                spParameters.Add("@ToDate", DbType.String, objEventMasterBO.ToDate, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objEventMasterBO.Action, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);



                commExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetEventMaster", ds, tableName, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<EventMasterBO> objEventMasterList = new List<EventMasterBO>();

                if (ds != null)
                {
                    // Tables[0] is read without checking Tables.Count, so a procedure that returns
                    // no result set throws here and the catch reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Id, BranchId, EventCategoryId and CommonMasterValueCode go through
                            // Convert.ToInt32, so a DBNull or non-numeric value in any of them
                            // throws and fails the whole call; the string columns turn DBNull into
                            // an empty string.
                            objEventMasterList.Add(new EventMasterBO
                            {
                                Id = Convert.ToInt32(item["Id"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                CategoryName = Convert.ToString(item["CategoryName"]),
                                UploadDate = Convert.ToString(item["UploadDate"]),
                                EventCategoryId = Convert.ToInt32(item["EventCategoryId"]),
                                EventName = Convert.ToString(item["EventName"]),
                                Description = Convert.ToString(item["Description"]),
                                FromDate = Convert.ToString(item["FromDate"]),
                                ToDate = Convert.ToString(item["ToDate"]),
                                StartTime = Convert.ToString(item["StartTime"]),
                                EndTime = Convert.ToString(item["EndTime"]),
                                SentTo = Convert.ToString(item["SentTo"]),
                                FileCount = Convert.ToString(item["FileCount"]),
                                StudentCount = Convert.ToString(item["StudentCount"]),
                                CommonMasterValueCode = Convert.ToInt32(item["CommonMasterValueCode"]),
                                EventType = Convert.ToString(item["EventType"]),
								EventLocation = Convert.ToString(item["EventLocation"])


                            });
                        }
                    }
                    // responseObject is set before the row-count check, so with no rows the caller
                    // gets an empty list rather than null.
                    response = new ResponseEventMasterBO();
                    response.responseObject = objEventMasterList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        response.responseCode = "1";
                        response.responseMessage = "Show Record";
                        response.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record not found";
                        response.RecordCount = 0;
                    }

                }
                else
                {
                    response = new ResponseEventMasterBO();
                    response.responseCode = "0";
                    response.responseMessage = "Returning value is null";
                    response.responseObject = null;
                    return response;
                }

            }
            catch (Exception ex)
            {
                response = new ResponseEventMasterBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }

        /// <summary>
        /// Sends SMS and app notifications for the given student rows and then records the outcome.
        /// The rows are copied into dtRecord and handed to CommonSMSFunction.SendSMSAndNotification
        /// with page name "Event" and URL "Event_List". The send columns of its first result table
        /// are then saved through the SaveEventSentToStudentNotification procedure.
        /// </summary>
        public ResponseEventMasterBO SaveEventSentToStudentNotification(EventMasterBO objEventMasterBO)
        {
            // Created up front so both the catch and the no-rows path return an object; when
            // nothing is saved, its code and message keep their defaults.
            ResponseEventMasterBO response = new ResponseEventMasterBO();
            try
            {
                var ds = new DataSet();

                // Rows below are added by position, so the Nth value lands in the Nth column
                // declared here.
                var dtRecord = new DataTable();
                dtRecord.Columns.Add("studentFileHistoryId");
                dtRecord.Columns.Add("StudentId");
                dtRecord.Columns.Add("MobileNo1");
                dtRecord.Columns.Add("SentMessageTemplate");
                dtRecord.Columns.Add("Title");
                dtRecord.Columns.Add("UsedApp");
                dtRecord.Columns.Add("UsedSMS");
                dtRecord.Columns.Add("PTCSMS");
                dtRecord.Columns.Add("SentSMS");
                dtRecord.Columns.Add("SMSResponse");
                dtRecord.Columns.Add("SentNotification");
                dtRecord.Columns.Add("NotificationResponse");

                foreach (StudentEventNotificationList item in objEventMasterBO.StudentEventNotificationList)
                {
                    // The studentFileHistoryId column receives EventId and the PTCSMS column
                    // receives the RALVINEX value; the last four columns start as empty strings.
                    dtRecord.Rows.Add(item.EventId, item.StudentId, item.MobileNo1, item.SentMessageTemplate,
                        item.Title,  item.UsedApp, item.UsedSMS, item.RALVINEX,
                      "", "", "", "");
                }


                var pName = "";
                var pURL = "";

               
                    // These values are the same on every call and are independent of
                    // objEventMasterBO.pageName, which is passed to the send step separately.
                    pName = "Event";
                    pURL = "Event_List";
                

                // If the send throws, sendSMSandNotification returns null, the ds.Tables[0] read
                // below then throws, and the catch reports code "0" with that exception's message.
                ds = sendSMSandNotification(dtRecord, objEventMasterBO.composeSMSOption,
                     objEventMasterBO.pageName, objEventMasterBO.SentType,
                    objEventMasterBO.BranchId, pName, pURL);



                // Keeps only the six columns the save procedure takes; the send result must
                // contain each of them by name, or this step throws.
                var record = returndbExecutableColumnOnly(ds.Tables[0]);



                // With no rows the database is not called and the response keeps its defaults.
                if (record.Rows.Count > 0)
                {
                    Hashtable ht = new Hashtable();
                    string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                    CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                    string[] tableName = { "Student Master" };
                    SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                    // The trimmed table goes as a table-valued parameter, so its column order must
                    // match the procedure's table type.
                    spParameters.AddSQL("@EventStudentList", SqlDbType.Structured, record, ParameterDirection.Input);
                    spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                    ds = new DataSet();
                    // No DataSet is passed here, so only the output parameters are read back.
                    commExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveEventSentToStudentNotification", spParameters);
                    string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                    response.responseCode = responseCode;
                    response.responseMessage = responseMessage;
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
        /// Passes every argument through, in order, to CommonSMSFunction.SendSMSAndNotification and
        /// turns any exception into a null return, so the caller must cope with null. pageName and
        /// PageName are separate parameters that differ only in case.
        /// </summary>
        private DataSet sendSMSandNotification(DataTable studentRecord,
      string composeSMSOption,string pageName, string SentType, int BranchId, string PageName, string PageURL)
        {
            var ds = new DataSet();
            var dt = new DataTable();
            var tableSkeleton = studentRecord.Clone();
            try
            {
                // A new CommonSMSFunction is created for each call.
                var com = new CommonSMSFunction();
                ds = com.SendSMSAndNotification(studentRecord, composeSMSOption, pageName, SentType, BranchId, PageName, PageURL);
            }
            catch (Exception ex)
            {
                // The exception is dropped here; the caller sees only a null DataSet.
                ds = null;
            }

            return ds;
        }

        /// <summary>
        /// Projects a send result onto the six columns the save procedure takes, copying each value
        /// as text, e.g. a row with studentFileHistoryId 12, StudentId 40 and empty SMS fields
        /// becomes ("12", "40", "", "", "", ""). DBNull.ToString gives "", and a missing column
        /// throws. SMSResponse comes before SentSMS here, unlike in dtRecord, so the procedure's
        /// table type has to follow this order.
        /// </summary>
        public DataTable returndbExecutableColumnOnly(DataTable dt)
        {
            var dt1 = new DataTable();
            dt1.Columns.Add("studentFileHistoryId");
            dt1.Columns.Add("StudentId");
            dt1.Columns.Add("SMSResponse");
            dt1.Columns.Add("SentSMS");
            dt1.Columns.Add("SentNotification");
            dt1.Columns.Add("NotificationResponse");

            foreach (DataRow item in dt.Rows)
            {
                dt1.Rows.Add(item["studentFileHistoryId"].ToString(), item["StudentId"].ToString(),
                    item["SMSResponse"].ToString(), item["SentSMS"].ToString(),
                    item["SentNotification"].ToString(), item["NotificationResponse"].ToString());
            }
            return dt1;
        }

        /// <summary>
        /// Hidden by the method locals of the same name, in the same way as
        /// objStudentNotificationList above.
        /// </summary>
        public List<EventMasterBO> objEventMasterList = new List<EventMasterBO>();

        /// <summary>
        /// Loads the files attached to one event, identified by objEventMasterBO.Id, and returns
        /// them as EventFilePathList entries inside a single EventMasterBO. As in GetEventMaster,
        /// the code and message come from the row count, and the wrapper object is returned even
        /// when its list is empty.
        /// </summary>
        public ResponseEventMasterBO GetEventFileByEventId(EventMasterBO objEventMasterBO)
        {
            ResponseEventMasterBO response = null;
            try
            {
                Hashtable ht = new Hashtable();
                string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();

                string[] tableName = { "FileList" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@EventId", DbType.Int32, objEventMasterBO.Id, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // The result table is named "FileList" in ds, but the mapping below reads it by
                // index.
                commExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetEventFileByEventId", ds, tableName, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<EventFilePathList> objEventFilePathList = new List<EventFilePathList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Id and EventMasterId must be numeric and non-null, or
                            // Convert.ToInt32 throws and the call reports code "0".
                            objEventFilePathList.Add(new EventFilePathList
                            {
                                Id = Convert.ToInt32(item["Id"]),
                                EventMasterId = Convert.ToInt32(item["EventMasterId"]),
                                FilePath = Convert.ToString(item["FilePath"]),
                                FileType = Convert.ToString(item["FileType"])
                                
                            });
                        }
                    }

                    // Files are returned inside one wrapper BO, e.g. two file rows give
                    // responseObject = [one BO with two files] and RecordCount 2.
                    List<EventMasterBO> obj = new List<EventMasterBO>();
                    obj.Add(new EventMasterBO
                    {
                        EventFilePathList = objEventFilePathList
                    });

                    response = new ResponseEventMasterBO();
                    response.responseObject = obj;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        response.responseCode = "1";
                        response.responseMessage = "Show Record";
                        response.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record not found";
                        response.RecordCount = 0;
                    }

                }
                else
                {
                    response = new ResponseEventMasterBO();
                    response.responseCode = "0";
                    response.responseMessage = "Returning value is null";
                    response.responseObject = null;
                    return response;
                }

            }
            catch (Exception ex)
            {
                response = new ResponseEventMasterBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }

        /// <summary>
        /// Hidden by the method local of the same name, like the other public list fields.
        /// </summary>
        public List<EventFilePathList> objEventFilePathList = new List<EventFilePathList>();

        /// <summary>
        /// Lists the students an event was sent to, looked up by the event's Id, with class,
        /// section, house and result details, wrapped in one EventMasterBO. Only the Id of the
        /// argument is used; the code and message again come from the row count.
        /// </summary>
        public ResponseEventMasterBO GetStudentRecordSentEvent(EventMasterBO objEventMasterBO)
        {
            ResponseEventMasterBO response = null;
            try
            {
                Hashtable ht = new Hashtable();
                string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();

                string[] tableName = { "StudentList" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@EventId", DbType.Int32, objEventMasterBO.Id, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                commExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentRecordSentEvent", ds, tableName, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<EventStudentList> objEventStudentList = new List<EventStudentList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Only Id is parsed as Int32; StudentId and the other columns are kept
                            // as strings, so only a bad Id value can make this mapping throw on
                            // conversion.
                            objEventStudentList.Add(new EventStudentList
                            {
                                Id = Convert.ToInt32(item["Id"]),
                                StudentId = Convert.ToString(item["StudentId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                AdmissionNumber = Convert.ToString(item["AdmissionNumber"]),
                                RollNo = Convert.ToString(item["RollNo"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                ClassName = Convert.ToString(item["ClassName"]),
								SectionName = Convert.ToString(item["SectionName"]),
                                HouseName = Convert.ToString(item["HouseName"]),
                                StudentResult = Convert.ToString(item["StudentResult"]),
                                OverAllResult = Convert.ToString(item["OverAllResult"])

                            });
                        }
                    }

                    List<EventMasterBO> obj = new List<EventMasterBO>();
                    obj.Add(new EventMasterBO
                    {
                        EventStudentList = objEventStudentList
                    });

                    response = new ResponseEventMasterBO();
                    response.responseObject = obj;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        response.responseCode = "1";
                        response.responseMessage = "Show Record";
                        response.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record not found";
                        response.RecordCount = 0;
                    }

                }
                else
                {
                    response = new ResponseEventMasterBO();
                    response.responseCode = "0";
                    response.responseMessage = "Returning value is null";
                    response.responseObject = null;
                    return response;
                }

            }
            catch (Exception ex)
            {
                response = new ResponseEventMasterBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }

        /// <summary>
        /// Hidden by the method locals of the same name, like the other public list fields.
        /// </summary>
        public List<EventStudentList> objEventStudentList = new List<EventStudentList>();

        /// <summary>
        /// Lists events for one student in a branch, further filtered by Action, through the
        /// procedure in the examptc schema. Rows reuse EventStudentList, so event fields such as
        /// dates and location sit beside the student's message, SMS and result fields, and every
        /// field except Id is kept as a string.
        /// </summary>
        public ResponseEventMasterBO ViewEventsforStudentId(EventMasterBO objEventMasterBO)
        {
            ResponseEventMasterBO response = null;
            try
            {
                Hashtable ht = new Hashtable();
                string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();

                string[] tableName = { "StudentList" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objEventMasterBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@StudentId", DbType.Int32, objEventMasterBO.StudentId, ParameterDirection.Input);
                spParameters.Add("@Action", DbType.String, objEventMasterBO.Action, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // The schema-qualified, bracketed name is passed as the command text as it is.
                commExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[ViewEventsforStudentId]", ds, tableName, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<EventStudentList> objEventStudentList = new List<EventStudentList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            objEventStudentList.Add(new EventStudentList
                            {
                                Id = Convert.ToInt32(item["Id"]),
                                BranchId = Convert.ToString(item["BranchId"]),
                                CategoryName = Convert.ToString(item["CategoryName"]),
                                EventCategoryId = Convert.ToString(item["EventCategoryId"]),
                                EventName = Convert.ToString(item["EventName"]),
                                Description = Convert.ToString(item["Description"]),
                                FromDate = Convert.ToString(item["FromDate"]),
                                ToDate = Convert.ToString(item["ToDate"]),
                                StartTime = Convert.ToString(item["StartTime"]),
                                EndTime = Convert.ToString(item["EndTime"]),
                                EventLocation = Convert.ToString(item["EventLocation"]),
                                SentTo = Convert.ToString(item["SentTo"]),

                                StudentId = Convert.ToString(item["StudentId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                Title = Convert.ToString(item["Title"]),
                                MessageDetail = Convert.ToString(item["MessageDetail"]),
                                SentSMS = Convert.ToString(item["SentSMS"]),
                                SMSResponse = Convert.ToString(item["SMSResponse"]),
                                StudentResult = Convert.ToString(item["StudentResult"]),
                                OverAllResult = Convert.ToString(item["OverAllResult"])
                            });
                        }
                    }

                    List<EventMasterBO> obj = new List<EventMasterBO>();
                    obj.Add(new EventMasterBO
                    {
                        EventStudentList = objEventStudentList
                    });

                    response = new ResponseEventMasterBO();
                    response.responseObject = obj;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        response.responseCode = "1";
                        response.responseMessage = "Show Record";
                        response.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record not found";
                        response.RecordCount = 0;
                    }

                }
                else
                {
                    response = new ResponseEventMasterBO();
                    response.responseCode = "0";
                    response.responseMessage = "Returning value is null";
                    response.responseObject = null;
                    return response;
                }

            }
            catch (Exception ex)
            {
                response = new ResponseEventMasterBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }

        public ResponseClass<EventStudentList> GetStudentRecordSentEventByBranchId(EventMasterBO objEventMasterBO)
        {
            // Created up front, so every path, the catch included, fills this same object; this
            // response type names its count recordCount.
            ResponseClass<EventStudentList> response = new ResponseClass<EventStudentList>();
            try
            {
                Hashtable ht = new Hashtable();
                string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();

                string[] tableName = { "StudentList" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objEventMasterBO.BranchId, ParameterDirection.Input);
                // The argument's Id is sent as @EventId.
                spParameters.Add("@EventId", DbType.Int32, objEventMasterBO.Id, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                commExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentRecordSentEvent", ds, tableName, spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<EventStudentList> objEventStudentList = new List<EventStudentList>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            objEventStudentList.Add(new EventStudentList
                            {
                                Id = Convert.ToInt32(item["Id"]),

                                EventName = Convert.ToString(item["EventName"]),
                                Date = Convert.ToString(item["Date"]),

                                StudentId = Convert.ToString(item["StudentId"]),
                                StudentName = Convert.ToString(item["StudentName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                AdmissionNumber = Convert.ToString(item["AdmissionNumber"]),
                                RollNo = Convert.ToString(item["RollNo"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                ClassName = Convert.ToString(item["ClassName"]),

                                SectionName = Convert.ToString(item["SectionName"]),
                                HouseName = Convert.ToString(item["HouseName"]),
                                StudentResult = Convert.ToString(item["StudentResult"]),
                                OverAllResult = Convert.ToString(item["OverAllResult"])

                            });
                        }
                    }
                    // The rows are returned directly as the list, with no wrapper object, and the
                    // list is empty when nothing came back.
                    response.responseObject = objEventStudentList;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        response.responseCode = "1";
                        response.responseMessage = "Show Record";
                        response.recordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record not found";
                        response.recordCount = 0;
                    }

                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Returning value is null";
                    response.responseObject = null;
                    return response;
                }

            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }

        public ResponseEventMasterBO UpdateEventMaster(EventMasterBO objEventMasterBO)
        {
            try
            {
                Hashtable ht = new Hashtable();
                string ConnectionString = (string)((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor commExecutor = new CommandExecutor(ConnectionString, true);
                DataSet ds = new DataSet();

                string[] tableName = { "StudentMaster" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Sent on every call, before the update check.
                spParameters.Add("@Action", DbType.String, objEventMasterBO.Action, ParameterDirection.Input);
               
               
                if (objEventMasterBO.Action.ToLower() == "update")
                {
                    spParameters.Add("@Id", DbType.Int32, objEventMasterBO.Id, ParameterDirection.Input);
                    spParameters.Add("@EventName", DbType.String, objEventMasterBO.EventName, ParameterDirection.Input);


                    spParameters.Add("@FromDate", DbType.String, objEventMasterBO.FromDate, ParameterDirection.Input);
                    spParameters.Add("@ToDate", DbType.String, objEventMasterBO.ToDate, ParameterDirection.Input);
                    spParameters.Add("@Location", DbType.String, objEventMasterBO.Location, ParameterDirection.Input);
                    spParameters.Add("@StartTime", DbType.String, objEventMasterBO.StartTime, ParameterDirection.Input);
                    spParameters.Add("@EndTime", DbType.String, objEventMasterBO.EndTime, ParameterDirection.Input);

                    spParameters.Add("@Description", DbType.String, objEventMasterBO.Description, ParameterDirection.Input);
                    spParameters.Add("@BranchId", DbType.Int32, objEventMasterBO.BranchId, ParameterDirection.Input);
                    // Records the editor as @UpdatedBy, where SaveUpdateDeleteEventMaster sends
                    // @CreatedBy.
                    spParameters.Add("@UpdatedBy", DbType.Int32, objEventMasterBO.UpdatedBy, ParameterDirection.Input);

                    spParameters.Add("@EventCategoryId", DbType.Int32, objEventMasterBO.EventCategoryId, ParameterDirection.Input);
                }

                // The client address from CommonMethods.GetIPAddress goes with every call, as in
                // SaveUpdateDeleteEventMaster.
                spParameters.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // No result set is read; only the output parameters come back from this call.
                commExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "Dbo.UpdateEventMaster", spParameters);
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<StudentEventNotificationList> objStudentNotificationList = new List<StudentEventNotificationList>();
               

                // The caller gets only the procedure's code and message, with RecordCount 0 and no
                // object.
                return new ResponseEventMasterBO { responseCode = responseCode, responseMessage = responseMessage, RecordCount = 0, responseObject = null };
            }
            catch (Exception ex)
            {
                // A null Action fails at ToLower and ends here with code "0" and the exception
                // message.
                return new ResponseEventMasterBO { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        #endregion
    }
}
