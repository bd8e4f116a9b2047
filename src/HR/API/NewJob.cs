/*
 * Maps job-posting requests onto SQL Server stored procedures through CommandExecutor and
 * SpParameters, reading the connection string on each call from the application-level "Setting"
 * hashtable. The save methods send input parameters and return the procedure's @Rcode/@Rmessage
 * output values with a null responseObject. The read methods fill a DataSet, turn the rows of its
 * first table into list items, and wrap that list in a single NewJobBO inside responseObject.
 * Every public method catches any exception and returns responseCode "0" with the exception
 * message. One shared instance comes from _getInstance, and each read call replaces the list
 * properties it owns.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.HR.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;

namespace BusinessLayer.HR.API
{
    public class NewJob
    {
        /// <summary>
        /// Backing field for the single shared instance.
        /// </summary>
        private static NewJob objectNewJob;
        /// <summary>
        /// Creates the instance on the first read and returns that same object afterwards, so every
        /// caller shares it, including the list properties that the read methods overwrite.
        /// </summary>
        public static NewJob _getInstance
        {
            get
            {
                if (objectNewJob == null)
                {
                    objectNewJob = new NewJob();
                }
                return objectNewJob;
            }
        }

        public ResponseNewJobBO SaveUpdateNewJob(NewJobBO objNewJobBO)
        {
            ResponseNewJobBO objResponse = null;
            try
            {
                // The connection string comes from HttpContext.Current, so this needs an active
                // HTTP request; without one the null access throws, and the catch below returns
                // "0".
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                SpParameters ObjSpParameters = new SpParameters(RdbmsType.SqlServer);

                ObjSpParameters.Add("@BranchId", DbType.Int32, objNewJobBO.BranchId, ParameterDirection.Input);
                // Action is compared after ToLower, so "Update" and "update" both match. Only
                // update and changestatus pass the caller's Id, and every other action sends
                // DBNull. A null Action throws here, which the catch turns into code "0".
                if (objNewJobBO.Action.ToLower() == "update" || objNewJobBO.Action.ToLower() == "changestatus")
                {
                    ObjSpParameters.Add("@Id", DbType.Int32, objNewJobBO.Id, ParameterDirection.Input);
                }
                else
                {
                    ObjSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                ObjSpParameters.Add("@NoOfvacancies", DbType.Int32, objNewJobBO.NoOfvacancies, ParameterDirection.Input);
                ObjSpParameters.Add("@CreatedBy", DbType.Int32, objNewJobBO.CreatedBy, ParameterDirection.Input);
                ObjSpParameters.Add("@JobTitle", DbType.String, objNewJobBO.JobTitle, ParameterDirection.Input);
                ObjSpParameters.Add("@Description", DbType.String, objNewJobBO.Description, ParameterDirection.Input);
                ObjSpParameters.Add("@Experience", DbType.String, objNewJobBO.Experience, ParameterDirection.Input);
                ObjSpParameters.Add("@Salary", DbType.Double, objNewJobBO.Salary, ParameterDirection.Input);
                ObjSpParameters.Add("@InterViewTiming", DbType.String, objNewJobBO.InterViewTiming, ParameterDirection.Input);
                ObjSpParameters.Add("@Qualification", DbType.String, objNewJobBO.Qualification, ParameterDirection.Input);
                ObjSpParameters.Add("@Location", DbType.String, objNewJobBO.Location, ParameterDirection.Input);
                // A non-empty JobValidDate must be exactly dd-MM-yyyy. It is re-emitted as
                // yyyy-MM-dd text, and any other format makes ParseExact throw a FormatException
                // that ends in code "0". A null or empty value sends DBNull.
                if (!string.IsNullOrEmpty(objNewJobBO.JobValidDate))
                {
                    DateTime JobValidDateParse = DateTime.ParseExact(objNewJobBO.JobValidDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    ObjSpParameters.Add("@JobValidDate", DbType.String, JobValidDateParse.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    ObjSpParameters.Add("@JobValidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                ObjSpParameters.Add("@Action", DbType.String, objNewJobBO.Action, ParameterDirection.Input);
                // Only the exact string "1" becomes 1; any other text, including "true", becomes
                // 0. A null IsActive throws and is caught.
                if (objNewJobBO.IsActive.ToLower() == "1")
                {
                    ObjSpParameters.Add("@IsActive", DbType.String, 1, ParameterDirection.Input);
                }
                else
                {
                    ObjSpParameters.Add("@IsActive", DbType.String, 0, ParameterDirection.Input);
                }
                ObjSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The output parameters are registered with placeholder values and read back after
                // the procedure runs.
                ObjSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateNewJob", ObjSpParameters);

                string Rcode = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                // responseObject is left null, so callers of a save get only the code and message.
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Assigned by both job-list read methods; because the instance is shared, it points at the
        /// list from whichever of them ran last.
        /// </summary>
        public List<NewJobList> objNewJobList { get; set; }
        /// <summary>
        /// Lists jobs for a branch. Action "bybetweendate" (case-insensitive) requires FromDate and
        /// Todate in dd-MM-yyyy, and any other action sends DBNull for both so that the procedure
        /// can ignore the date range.
        /// </summary>
        public ResponseNewJobBO GetNewJob(NewJobBO objNewJobBO)
        {
            ResponseNewJobBO objResponse = null;
            try
            {
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsLogin = new DataSet();
                // The table name only labels the DataSet table; the rows are read back by index 0.
                string[] TableNames = { "StockList" };
                SpParameters ObjSpParameters = new SpParameters(RdbmsType.SqlServer);
                ObjSpParameters.Add("@BranchId", DbType.Int32, objNewJobBO.BranchId, ParameterDirection.Input);
                ObjSpParameters.Add("@Action", DbType.String, objNewJobBO.Action, ParameterDirection.Input);

                if (objNewJobBO.Action.ToLower() == "bybetweendate")
                {
                    // Both dates are parsed before the call, so one malformed date stops the whole
                    // request with code "0" before the database is reached.
                    DateTime fromDateParse = DateTime.ParseExact(objNewJobBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    ObjSpParameters.Add("@FromDate", DbType.String, fromDateParse.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    DateTime todateParse = DateTime.ParseExact(objNewJobBO.Todate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    ObjSpParameters.Add("@Todate", DbType.String, todateParse.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    ObjSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    ObjSpParameters.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                ObjSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills dsLogin from the GetNewJob procedure; the output parameters can only be
                // read after this call.
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GetNewJob", dsLogin, TableNames, ObjSpParameters);
                string Rcode = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rmessage"));

                // Built per call in a local list; the shared property only receives a reference
                // to the most recent one.
                List<NewJobList> objNewJobList = new List<NewJobList>();
                this.objNewJobList = objNewJobList;
                // With zero rows the list stays empty but is still wrapped and returned below.
                if (dsLogin != null && dsLogin.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow currentRowItem in dsLogin.Tables[0].Rows)
                    {
                        // A DBNull in an Int32 column makes Convert.ToInt32 throw, failing the
                        // whole call, while string columns turn DBNull into an empty string.
                        // JobValidDate keeps the database's text form, but JobValidDateForUpdate
                        // is reformatted to dd-MM-yyyy (the format SaveUpdateNewJob parses) and is
                        // null when the column is DBNull.
                        objNewJobList.Add(new NewJobList()
                        {
                            BranchId = Convert.ToInt32(currentRowItem["BranchId"]),
                            BranchName = Convert.ToString(currentRowItem["BranchName"]),
                            Id = Convert.ToInt32(currentRowItem["Id"]),
                            BranchJobId = Convert.ToInt32(currentRowItem["BranchJobId"]),
                            NoOfvacancies = Convert.ToInt32(currentRowItem["NoOfvacancies"]),
                            JobTitle = Convert.ToString(currentRowItem["JobTitle"]),
                            Description = Convert.ToString(currentRowItem["Description"]),
                            Experience = Convert.ToString(currentRowItem["Experience"]),
                            Salary = Convert.ToString(currentRowItem["Salary"]),
                            InterViewTiming = Convert.ToString(currentRowItem["InterViewTiming"]),
                            Qualification = Convert.ToString(currentRowItem["Qualification"]),
                            Location = Convert.ToString(currentRowItem["Location"]),
                            JobValidDate = Convert.ToString(currentRowItem["JobValidDate"]),
                            JobValidDateForUpdate = currentRowItem["JobValidDate"] == DBNull.Value || currentRowItem["JobValidDate"] == null
    ? null
    : Convert.ToDateTime(currentRowItem["JobValidDate"]).ToString("dd-MM-yyyy"),
                            UploadDate = Convert.ToString(currentRowItem["UploadDate"]),
                            IsActive = Convert.ToString(currentRowItem["IsActive"]),

                        });
                    }
                }
                // responseObject always holds exactly one NewJobBO on this path, even when the
                // list is empty.
                List<NewJobBO> objsatock = new List<NewJobBO>();
                objsatock.Add(new NewJobBO
                {
                    NewJobList = objNewJobList
                });

                objResponse = new ResponseNewJobBO();
                objResponse.responseObject = objsatock;
                // Zero rows gives "0" and "Record not found", the same code the exception path
                // uses, so only the message tells them apart. Otherwise RecordCount equals the
                // number of rows mapped.
                if (dsLogin.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsLogin.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Sends only BranchId, with no Action or dates, and maps each job together with its
        /// TotalAppler and TotalShortList counts. It reads no BranchName, IsActive or
        /// JobValidDateForUpdate, so those stay unset on these items.
        /// </summary>
        public ResponseNewJobBO GetJobListWithTotalJobSeekerandShortList(NewJobBO objNewJobBO)
        {
            ResponseNewJobBO objResponse = null;
            try
            {
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsLogin = new DataSet();
                string[] TableNames = { "JobList"};
                SpParameters ObjSpParameters = new SpParameters(RdbmsType.SqlServer);
                ObjSpParameters.Add("@BranchId", DbType.Int32, objNewJobBO.BranchId, ParameterDirection.Input);
                ObjSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GetJobListWithTotalJobSeekerandShortList", dsLogin, TableNames, ObjSpParameters);
                string Rcode = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rmessage"));

                // Also replaces the shared objNewJobList, overwriting what GetNewJob stored.
                List<NewJobList> objNewJobList = new List<NewJobList>();
                this.objNewJobList = objNewJobList;
                if (dsLogin != null && dsLogin.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow currentRowItem in dsLogin.Tables[0].Rows)
                    {
                        objNewJobList.Add(new NewJobList()
                        {
                            BranchId = Convert.ToInt32(currentRowItem["BranchId"]),
                            Id = Convert.ToInt32(currentRowItem["Id"]),
                            BranchJobId = Convert.ToInt32(currentRowItem["BranchJobId"]),
                            NoOfvacancies = Convert.ToInt32(currentRowItem["NoOfvacancies"]),
                            JobTitle = Convert.ToString(currentRowItem["JobTitle"]),
                            Description = Convert.ToString(currentRowItem["Description"]),
                            Experience = Convert.ToString(currentRowItem["Experience"]),
                            Salary = Convert.ToString(currentRowItem["Salary"]),
                            InterViewTiming = Convert.ToString(currentRowItem["InterViewTiming"]),
                            Qualification = Convert.ToString(currentRowItem["Qualification"]),
                            Location = Convert.ToString(currentRowItem["Location"]),
                            JobValidDate = Convert.ToString(currentRowItem["JobValidDate"]),
                            UploadDate = Convert.ToString(currentRowItem["UploadDate"]),
                            TotalAppler = Convert.ToString(currentRowItem["TotalAppler"]),
                            TotalShortList = Convert.ToString(currentRowItem["TotalShortList"]),

                        });
                    }
                }
                // The same single-wrapper shape as GetNewJob, so callers can read either result
                // the same way.
                List<NewJobBO> objsatock = new List<NewJobBO>();
                objsatock.Add(new NewJobBO
                {
                    NewJobList = objNewJobList
                });

                objResponse = new ResponseNewJobBO();
                objResponse.responseObject = objsatock;
                // The same code and message rules as GetNewJob: "1" with the row count, or "0"
                // when there are no rows.
                if (dsLogin.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsLogin.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Assigned only by GetApplyForJobUserandShortListUserDetails, with its most recent list.
        /// </summary>
        public List<ShortedUnShortedJobSeekerList> objShortedUnShortedJobSeekerList { get; set; }
        /// <summary>
        /// Calls the GetApplyForJobUserDetails procedure with JobId and Action. Action is passed as
        /// given, and this method does not branch on it, so any filtering by Action happens in the
        /// procedure.
        /// </summary>
        public ResponseNewJobBO GetApplyForJobUserandShortListUserDetails(NewJobBO objNewJobBO)
        {
            ResponseNewJobBO objResponse = null;
            try
            {
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsLogin = new DataSet();
                string[] TableNames = { "JobList" };
                SpParameters ObjSpParameters = new SpParameters(RdbmsType.SqlServer);
                ObjSpParameters.Add("@JobId", DbType.Int32, objNewJobBO.JobId, ParameterDirection.Input);
                ObjSpParameters.Add("@Action", DbType.String, objNewJobBO.Action, ParameterDirection.Input);

                ObjSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDataSet(CommandType.StoredProcedure, "GetApplyForJobUserDetails", dsLogin, TableNames, ObjSpParameters);
                string Rcode = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rmessage"));

                // Each call creates a fresh list, so results from earlier calls never build up in
                // it.
                List<ShortedUnShortedJobSeekerList> objShortedUnShortedJobSeekerList = new List<ShortedUnShortedJobSeekerList>();
                this.objShortedUnShortedJobSeekerList = objShortedUnShortedJobSeekerList;
                if (dsLogin != null && dsLogin.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow currentRowItem in dsLogin.Tables[0].Rows)
                    {
                        // Every Int32 column must be non-null, or the conversion throws and the
                        // whole result becomes code "0". ResumeFilePath is passed through as text
                        // and is not checked here.
                        objShortedUnShortedJobSeekerList.Add(new ShortedUnShortedJobSeekerList()
                        {
                            BranchId = Convert.ToInt32(currentRowItem["BranchId"]),
                            Id = Convert.ToInt32(currentRowItem["Id"]),
                            JobId = Convert.ToInt32(currentRowItem["JobId"]),
                            JobSeekerId = Convert.ToInt32(currentRowItem["JobSeekerId"]),
                            JobTitle = Convert.ToString(currentRowItem["JobTitle"]),
                            Name = Convert.ToString(currentRowItem["Name"]),
                            CurrentCity = Convert.ToString(currentRowItem["CurrentCity"]),
                            Email = Convert.ToString(currentRowItem["Email"]),
                            Gender = Convert.ToString(currentRowItem["Gender"]),
                            MobileNo = Convert.ToString(currentRowItem["MobileNo"]),
                            MobileNo2 = Convert.ToString(currentRowItem["MobileNo2"]),
                            ResumeFilePath = Convert.ToString(currentRowItem["ResumeFilePath"]),
                            Experience = Convert.ToString(currentRowItem["Experience"]),
                        });
                    }
                }
                // Placed in ShortedUnShortedJobSeekerList rather than NewJobList, so callers read
                // a different property of the wrapper than with the job-list methods.
                List<NewJobBO> objsatock = new List<NewJobBO>();
                objsatock.Add(new NewJobBO
                {
                    ShortedUnShortedJobSeekerList = objShortedUnShortedJobSeekerList
                });

                objResponse = new ResponseNewJobBO();
                objResponse.responseObject = objsatock;
                // Zero rows reports "0" and "Record not found", otherwise "1" with the count.
                if (dsLogin.Tables[0].Rows.Count > 0)
                {
                    objResponse.responseCode = "1";
                    objResponse.responseMessage = "Show Record";
                    objResponse.RecordCount = dsLogin.Tables[0].Rows.Count;
                }
                else
                {
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "Record not found";
                    objResponse.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// Sends every (JobId, JobSeekerId) pair from ShortListUser to the procedure in one call as
        /// a table-valued parameter, then returns the procedure's own code and message.
        /// </summary>
        public ResponseNewJobBO SaveShortListJobSeekerForJob(NewJobBO objNewJobBO)
        {
            ResponseNewJobBO objResponse = null;
            try
            {
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                // Columns added by name alone default to string type; SQL Server matches
                // table-valued parameter columns by position, so this column order has to follow
                // the table type's order.
                DataTable dtJobShortListUser = new DataTable();
                dtJobShortListUser.Columns.Add("JobId");
                dtJobShortListUser.Columns.Add("JobSeekerId");
                
                // A null ShortListUser throws and ends in code "0"; an empty list sends an empty
                // table.
                foreach (ShortListUser item in objNewJobBO.ShortListUser)
                {
                    dtJobShortListUser.Rows.Add(item.JobId, item.JobSeekerId);
                }
                SpParameters ObjSpParameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured passes the DataTable as a whole table rather
                // than as a scalar value.
                ObjSpParameters.AddSQL("@JobShortListUser", System.Data.SqlDbType.Structured, dtJobShortListUser, ParameterDirection.Input);
               
                ObjSpParameters.Add("@CreatedBy", DbType.Int32, objNewJobBO.CreatedBy, ParameterDirection.Input);
                ObjSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                ObjSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "SaveShortListJobSeekerForJob", ObjSpParameters);

                string Rcode = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
        /// <summary>
        /// The same table-valued pattern as SaveShortListJobSeekerForJob, with four columns per row
        /// (JobId, JobSeekerId, Title, MailMessage) sent to SaveMailHistoryOfJobSeeker.
        /// </summary>
        public ResponseNewJobBO SaveMailHistoryOfJobSeeker(NewJobBO objNewJobBO)
        {
            ResponseNewJobBO objResponse = null;
            try
            {
                CommandExecutor cmdExec = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);

                DataTable dtJobShortListUser = new DataTable();
                dtJobShortListUser.Columns.Add("JobId");
                dtJobShortListUser.Columns.Add("JobSeekerId");
                dtJobShortListUser.Columns.Add("Title");
                dtJobShortListUser.Columns.Add("MailMessage");
                // One row per ShortListUser entry, with values in the same order as the columns
                // above; a null list throws and returns code "0".
                foreach (ShortListUser item in objNewJobBO.ShortListUser)
                {
                    dtJobShortListUser.Rows.Add(item.JobId, item.JobSeekerId, item.Title, item.MailMessage);
                }
                SpParameters ObjSpParameters = new SpParameters(RdbmsType.SqlServer);
                ObjSpParameters.AddSQL("@JobSeekerMailHistory", System.Data.SqlDbType.Structured, dtJobShortListUser, ParameterDirection.Input);

                ObjSpParameters.Add("@CreatedBy", DbType.Int32, objNewJobBO.CreatedBy, ParameterDirection.Input);
                ObjSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                ObjSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ObjSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "SaveMailHistoryOfJobSeeker", ObjSpParameters);

                // The procedure's code and message are returned as they are, with no mapping to
                // "1" or "0".
                string Rcode = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(ObjSpParameters.GetOutputParamValue("@Rmessage"));

                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponse = new ResponseNewJobBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

    }
}
