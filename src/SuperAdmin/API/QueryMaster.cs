/*
 * Calls SQL Server stored procedures for queries and their replies, and reads the connection
 * string on each call from a settings Hashtable held in application state of the current HTTP
 * context. Two methods pick a parameter set by a lowercased Action string, run a procedure that
 * returns rows, and map each row of the first result table into a QueryMasterBO list. Two others
 * pack a list of items into a DataTable, send it as a table-valued parameter, and run a procedure
 * without collecting a DataSet. Every method copies the @Rcode and @Rmessage output parameters
 * into a ResponseQueryMasterBO, and any exception becomes a response with code "0" and the
 * exception message rather than being rethrown. The methods touch no instance state, so they can
 * be called in any order on the shared instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BusinessLayer.SuperAdmin.BO;
using System.Web;
using dal;
using System.Collections;
using BusinessLayer.CommonClass;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace BusinessLayer.SuperAdmin.API
{
    /// <summary>
    /// Each method builds its own settings lookup, executor, parameter list and result list on
    /// every call, so nothing from one call carries into the next.
    /// </summary>
    public class QueryMaster
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read, and after that the
        /// same instance is handed to every caller.
        /// </summary>
        private static QueryMaster queryMaster;
        /// <summary>
        /// Anything stored on the instance is visible to every caller of this property; each
        /// method keeps its result list in a local.
        /// </summary>
        public static QueryMaster _getInstance
        {
            get
            {
                if (queryMaster == null)
                {
                    queryMaster = new QueryMaster();
                }
                return queryMaster;
            }
        }

        /// <summary>
        /// Not filled; each method builds its own list on every call.
        /// </summary>
        public List<QueryMasterBO> objQueryMasterBOList { get; set; }

        /// <summary>
        /// Runs [Greeting].[SaveGreetingQuery] for the actions save, savereply, update and
        /// getdashboard, plus a fallback for any other action, and returns the rows of the first
        /// result table as QueryMasterBO items. Action is matched through ToLower, so "SaveReply"
        /// takes the savereply branch. A null Action throws inside the try and comes back as code
        /// "0" with the exception message.
        /// </summary>
        public ResponseQueryMasterBO AddUpdateGetQueryMaster(QueryMasterBO objQueryMasterBO)
        {
            ResponseQueryMasterBO objResponseQueryMasterBO = new ResponseQueryMasterBO();
            try
            {
                Hashtable htsettings = new Hashtable();
                // The settings table comes from application state on every call, so a live
                // HttpContext is required. With no current request the lookup fails inside the
                // try, and the caller gets code "0" with the exception message.
                htsettings = (Hashtable)HttpContext.Current.Application["Setting"];

                string connectionString = Convert.ToString(htsettings["ConnectionString"]);
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                DataSet dsdata = new DataSet();
                string[] tablenames = { "QueryMaster" };


                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // @Action goes to the procedure in the caller's original casing; only the branch
                // choice below uses the lowercased copy.
                objSpParameters.Add("@Action", DbType.String, objQueryMasterBO.Action, ParameterDirection.Input);
                // Every branch below adds the same twelve input names, from @QueryId to
                // @CreatedOn, and fills whatever the action does not use with DBNull.Value, so the
                // procedure always receives the full parameter list.
                if (objQueryMasterBO.Action.ToLower() == "save" || objQueryMasterBO.Action.ToLower() == "savereply")
                {

                    // save and savereply share one parameter set and differ only in @QueryId: save
                    // sends DBNull, while savereply passes the caller's QueryId.
                    if (objQueryMasterBO.Action.ToLower() == "save")
                    {
                        objSpParameters.Add("@QueryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@QueryId", DbType.Int32, objQueryMasterBO.QueryId, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@SchoolId", DbType.Int32, objQueryMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objQueryMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, objQueryMasterBO.StudentId, ParameterDirection.Input);

                    objSpParameters.Add("@FileType", DbType.String, objQueryMasterBO.FileType, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, objQueryMasterBO.Query, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, objQueryMasterBO.AppAccessIdFrom, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, objQueryMasterBO.AppAccessIdTo, ParameterDirection.Input);
                    // SentMessageTime, IsActive and CreatedOn are never taken from the caller in
                    // any branch of this method; they are DBNull in all four sets.
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objQueryMasterBO.Action.ToLower() == "update")
                {
                    // update passes only QueryId, Query and CreatedBy; the other nine inputs are
                    // DBNull.
                    objSpParameters.Add("@QueryId", DbType.Int32, objQueryMasterBO.QueryId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, objQueryMasterBO.Query, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                else if (objQueryMasterBO.Action.ToLower() == "getdashboard")
                {
                    // getdashboard carries only SchoolId and BranchId. CreatedBy is DBNull here,
                    // while every other branch of this method sends the caller's value.
                    objSpParameters.Add("@QueryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, objQueryMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objQueryMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);

                    objSpParameters.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                else
                {
                    // Fallback for any Action string not matched above: only CreatedBy carries a
                    // value. Because this is a plain else, an unrecognised action still reaches
                    // the procedure with this set.
                    objSpParameters.Add("@QueryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // These four are added after the branch, so each action sends them: the caller's
                // IP from CommonMethods.GetIPAddress, and two output slots the procedure fills.
                // @Rcode is declared as a 16-bit integer and converted to a string after the call,
                // so a returned 1 becomes "1".
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The output values are read from objSpParameters only after ExecuteDataSet
                // returns, because the procedure fills them during execution.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[SaveGreetingQuery]", dsdata, tablenames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<QueryMasterBO> objQueryMasterBOList = new List<QueryMasterBO>();

                if (dsdata != null)
                {
                    // Only the first result table is read. With zero rows, the response carries
                    // Rcode, Rmessage and a RecordCount of 0, and responseObject is left
                    // unassigned.
                    if (dsdata.Tables[0].Rows.Count > 0)
                    {

                        // Every column named in the initializer must exist in the result table, or
                        // the DataRow indexer throws and the whole call returns code "0".
                        // Convert.ToInt32 throws on a DBNull in QueryId, SchoolId, BranchId,
                        // AppAccessIdFrom, AppAccessIdTo or IsActive, while Convert.ToString turns
                        // a DBNull in a text column into an empty string. StudentId is sent as a
                        // parameter but is not read back from the row.
                        foreach (DataRow dr in dsdata.Tables[0].Rows)
                        {
                            objQueryMasterBOList.Add(new QueryMasterBO()
                            {
                                QueryId = Convert.ToInt32(dr["QueryId"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Time = Convert.ToString(dr["Time"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                Query = Convert.ToString(dr["Query"]),
                                AppAccessIdFrom = Convert.ToInt32(dr["AppAccessIdFrom"]),
                                AppAccessIdTo = Convert.ToInt32(dr["AppAccessIdTo"]),
                                SentMessageTime = Convert.ToString(dr["SentMessageTime"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                Reply = Convert.ToString(dr["Reply"])

                            }
                            );
                        }
                        objResponseQueryMasterBO.responseObject = objQueryMasterBOList;
                        objResponseQueryMasterBO.responseCode = Rcode;
                        // RecordCount matches the number of mapped rows; three rows give a list of
                        // three items and a RecordCount of 3.
                        objResponseQueryMasterBO.RecordCount = dsdata.Tables[0].Rows.Count;
                        objResponseQueryMasterBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        objResponseQueryMasterBO.responseCode = Rcode;
                        objResponseQueryMasterBO.responseMessage = Rmessage;
                        objResponseQueryMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the settings lookup, the database call or the row mapping ends
                // here. Rows mapped before a failure are discarded, because responseObject is
                // assigned only after the loop completes.
                objResponseQueryMasterBO.responseCode = "0";
                objResponseQueryMasterBO.RecordCount = 0;
                objResponseQueryMasterBO.responseMessage = ex.Message;
            }
            return objResponseQueryMasterBO;
        }


        public ResponseQueryMasterBO AddUpdateGetQueryMasterNew(QueryMasterBO objQueryMasterBO)
        {
            ResponseQueryMasterBO objResponseQueryMasterBO = new ResponseQueryMasterBO();
            try
            {
                Hashtable htsettings = new Hashtable();
                htsettings = (Hashtable)HttpContext.Current.Application["Setting"];

                string connectionString = Convert.ToString(htsettings["ConnectionString"]);
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                DataSet dsdata = new DataSet();
                string[] tablenames = { "QueryMaster" };


                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objQueryMasterBO.Action, ParameterDirection.Input);
                // Each recognised branch adds the same fifteen inputs, @QueryId through @ToDate.
                // savereply passes the reply's identifiers, text, FileType and both AppAccessIds,
                // and leaves class, section and both dates DBNull.
                if (objQueryMasterBO.Action.ToLower() == "savereply")
                {
                    objSpParameters.Add("@QueryId", DbType.Int32, objQueryMasterBO.QueryId, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, objQueryMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objQueryMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Class", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Section", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FileType", DbType.String, objQueryMasterBO.FileType, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, objQueryMasterBO.Query, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, objQueryMasterBO.AppAccessIdFrom, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, objQueryMasterBO.AppAccessIdTo, ParameterDirection.Input);
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objQueryMasterBO.Action.ToLower() == "getbyweb")
                {
                    // getbyweb sends only CreatedBy; school, branch, class, section and the date
                    // range are all DBNull.
                    objSpParameters.Add("@QueryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Class", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Section", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                else if (objQueryMasterBO.Action.ToLower() == "getdashboard")
                {
                    // getdashboard takes school, branch, ClassId and SectionId (sent as @Class and
                    // @Section) and an optional date range. CreatedBy is DBNull in this branch.
                    objSpParameters.Add("@QueryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, objQueryMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objQueryMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Class", DbType.Int32, objQueryMasterBO.ClassId, ParameterDirection.Input);
                    objSpParameters.Add("@Section", DbType.Int32, objQueryMasterBO.SectionId, ParameterDirection.Input);
                    objSpParameters.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // The range is dropped only when both dates are null or empty. If only one is
                    // given, ParseExact receives the other as null or empty and throws, so a
                    // one-sided range returns code "0" with the parse error.
                    if (string.IsNullOrEmpty(objQueryMasterBO.FromDate) && string.IsNullOrEmpty(objQueryMasterBO.ToDate))
                    {
                        objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {

                        // Input must match dd-MM-yyyy exactly, with two-digit day and month
                        // separated by dashes, and the invariant culture keeps the parse
                        // independent of server locale. Each value is re-sent as a yyyy-MM-dd
                        // string, the same day, month and year reordered with the year first. The
                        // two dates are passed on in whatever order the caller supplied.
                        DateTime selectedDateStart = DateTime.ParseExact(objQueryMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime selectedDateEnd = DateTime.ParseExact(objQueryMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objSpParameters.Add("@FromDate", DbType.String, selectedDateStart.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        objSpParameters.Add("@ToDate", DbType.String, selectedDateEnd.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                }
                else if (objQueryMasterBO.Action.ToLower() == "getunrepliedqueryfilter")
                {
                    // getunrepliedqueryfilter filters by school, branch and CreatedBy with the
                    // same optional date range as getdashboard, but leaves class and section
                    // DBNull.
                    objSpParameters.Add("@QueryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SchoolId", DbType.Int32, objQueryMasterBO.SchoolId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objQueryMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Class", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Section", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FileType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Query", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdFrom", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@AppAccessIdTo", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SentMessageTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedOn", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Same both-or-neither rule for the dates as in the getdashboard branch; a
                    // single date throws during parsing.
                    if (string.IsNullOrEmpty(objQueryMasterBO.FromDate) && string.IsNullOrEmpty(objQueryMasterBO.ToDate))
                    {
                        objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                        objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {

                        DateTime selectedDateStart = DateTime.ParseExact(objQueryMasterBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime selectedDateEnd = DateTime.ParseExact(objQueryMasterBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objSpParameters.Add("@FromDate", DbType.String, selectedDateStart.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                        objSpParameters.Add("@ToDate", DbType.String, selectedDateEnd.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                }

                // Added after the branches, so these go out for every action, recognised or not.
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Greeting].[SaveGreetingQueryNew]", dsdata, tablenames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<QueryMasterBO> objQueryMasterBOList = new List<QueryMasterBO>();


                if (dsdata != null)
                {
                    if (dsdata.Tables[0].Rows.Count > 0)
                    {

                        // Besides the columns read by AddUpdateGetQueryMaster, this mapping also
                        // reads AppType, BranchName, StudentName, Class and Section, so this
                        // procedure's result table must carry those columns as well. Class and
                        // Section come back as text, although they are sent as Int32 parameters.
                        foreach (DataRow dr in dsdata.Tables[0].Rows)
                        {
                            objQueryMasterBOList.Add(new QueryMasterBO()
                            {
                                QueryId = Convert.ToInt32(dr["QueryId"]),
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                Time = Convert.ToString(dr["Time"]),
                                FileType = Convert.ToString(dr["FileType"]),
                                Query = Convert.ToString(dr["Query"]),
                                AppAccessIdFrom = Convert.ToInt32(dr["AppAccessIdFrom"]),
                                AppAccessIdTo = Convert.ToInt32(dr["AppAccessIdTo"]),
                                SentMessageTime = Convert.ToString(dr["SentMessageTime"]),
                                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),

                                IpAddress = Convert.ToString(dr["IpAddress"]),
                                Reply = Convert.ToString(dr["Reply"]),

                                AppType = Convert.ToString(dr["AppType"]),

                                BranchName = Convert.ToString(dr["BranchName"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),

                            }
                            );
                        }
                        objResponseQueryMasterBO.responseObject = objQueryMasterBOList;
                        objResponseQueryMasterBO.responseCode = Rcode;
                        objResponseQueryMasterBO.RecordCount = dsdata.Tables[0].Rows.Count;
                        objResponseQueryMasterBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        objResponseQueryMasterBO.responseCode = Rcode;
                        objResponseQueryMasterBO.responseMessage = Rmessage;
                        objResponseQueryMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the older method, a failure during mapping discards the partial list and
                // returns code "0" with the exception message.
                objResponseQueryMasterBO.responseCode = "0";
                objResponseQueryMasterBO.RecordCount = 0;
                objResponseQueryMasterBO.responseMessage = ex.Message;
            }
            return objResponseQueryMasterBO;
        }

        /// <summary>
        /// Sends one reply text to many queries at once through [dbo].[SendCommonReplyOfQuery] and
        /// returns only a status with an empty list. The QueryList items supply the query ids, and
        /// objQueryMasterBO.Query is the message shared by all of them.
        /// </summary>
        public ResponseQueryMasterBO SaveCommonReplyOfQuery(QueryMasterBO objQueryMasterBO)
        {
            ResponseQueryMasterBO objResponseQueryMasterBO = new ResponseQueryMasterBO();
            try
            {

                // The columns are added without a type, so each is a string column. A table-valued
                // parameter is matched to its table type by column position, so SrNo, QueryId and
                // Message must stay in this order.
                DataTable dt = new DataTable();
                dt.Columns.Add("SrNo");
                dt.Columns.Add("QueryId");
                dt.Columns.Add("Message");
                int Count = 1;
                // SrNo numbers the rows from 1 in list order, and every row repeats the same
                // message. For example, a QueryList with ids 7, 9 and 12 and Query "Noted" yields
                // rows (1, 7, Noted), (2, 9, Noted) and (3, 12, Noted). A null QueryList throws
                // here before any database work, and an empty list sends a table with no rows.
                foreach (var item in objQueryMasterBO.QueryList)
                {
                    dt.Rows.Add(Count, item.QueryId, objQueryMasterBO.Query);

                    Count = Count + 1;
                }
                Hashtable htsettings = new Hashtable();
                htsettings = (Hashtable)HttpContext.Current.Application["Setting"];

                string connectionString = Convert.ToString(htsettings["ConnectionString"]);
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                DataSet dsdata = new DataSet();
                string[] tablenames = { "QueryMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.AddSQL("@ReplyList", System.Data.SqlDbType.Structured, dt, ParameterDirection.Input);
                // CreatedBy is declared Int64 here, while the two action-driven methods declare it
                // as a string.
                objSpParameters.Add("@CreatedBy", DbType.Int64, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // No DataSet is passed to ExecuteDBQuery, so the outcome is known only through the
                // two output parameters read next.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SendCommonReplyOfQuery]", objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<QueryMasterBO> objQueryMasterBOList = new List<QueryMasterBO>();

                objResponseQueryMasterBO.responseMessage = Rmessage;
                objResponseQueryMasterBO.responseCode = Rcode;

                // Only an Rcode of exactly "1" keeps the procedure's message. Any other code,
                // including a failure message from the procedure, is replaced by code "0" and "No
                // Record Found!!!". In both cases responseObject is an empty list and RecordCount
                // is 0.
                if (objResponseQueryMasterBO.responseCode == "1")
                {
                    objResponseQueryMasterBO.responseCode = Rcode;
                    objResponseQueryMasterBO.RecordCount = 0;
                    objResponseQueryMasterBO.responseObject = objQueryMasterBOList;
                    objResponseQueryMasterBO.responseMessage = Rmessage;
                }
                else
                {
                    objResponseQueryMasterBO.responseObject = objQueryMasterBOList;
                    objResponseQueryMasterBO.responseCode = "0";
                    objResponseQueryMasterBO.RecordCount = 0;
                    objResponseQueryMasterBO.responseMessage = "No Record Found!!!";
                }

            }
            catch (Exception ex)
            {
                // Exceptions, including a null QueryList or a missing HTTP context, leave
                // responseObject unassigned, unlike the two status branches above.
                objResponseQueryMasterBO.responseCode = "0";
                objResponseQueryMasterBO.RecordCount = 0;
                objResponseQueryMasterBO.responseMessage = ex.Message;
            }
            return objResponseQueryMasterBO;
        }

        /// <summary>
        /// Sends one help message to a list of recipients through [dbo].[SendCommonMessageForHelp].
        /// The call is scoped by SchoolId and BranchId and tagged with Module, and it returns only
        /// a status with an empty list.
        /// </summary>
        public ResponseQueryMasterBO SaveCommonMessageForHelp(QueryMasterBO objQueryMasterBO)
        {
            ResponseQueryMasterBO objResponseQueryMasterBO = new ResponseQueryMasterBO();
            try
            {

                // The table-valued parameter is matched on the column order SrNo, StuId,
                // AppAccessId, and all three columns are untyped string columns.
                DataTable dt = new DataTable();
                dt.Columns.Add("SrNo");
                dt.Columns.Add("StuId");
                dt.Columns.Add("AppAccessId");
                int Count = 1;
                foreach (var item in objQueryMasterBO.QueryList)
                {
                    // The StuId column is filled from each item's QueryId, and the AppAccessId
                    // column from the item's AppAccessId. SrNo counts from 1 as in
                    // SaveCommonReplyOfQuery, and a null QueryList throws before the database is
                    // reached.
                    dt.Rows.Add(Count, item.QueryId, item.AppAccessId);
                    Count = Count + 1;
                }

                Hashtable htsettings = new Hashtable();
                htsettings = (Hashtable)HttpContext.Current.Application["Setting"];

                string connectionString = Convert.ToString(htsettings["ConnectionString"]);
                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                DataSet dsdata = new DataSet();
                string[] tablenames = { "QueryMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.AddSQL("@StudentList", System.Data.SqlDbType.Structured, dt, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objQueryMasterBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objQueryMasterBO.BranchId, ParameterDirection.Input);

                // The message text comes from the Query property, the same field that carries
                // query or reply text in the other methods.
                objSpParameters.Add("@Message", DbType.String, objQueryMasterBO.Query, ParameterDirection.Input);
                objSpParameters.Add("@Module", DbType.String, objQueryMasterBO.Module, ParameterDirection.Input);
                // CreatedBy is declared Int64 here as well, matching SaveCommonReplyOfQuery.
                objSpParameters.Add("@CreatedBy", DbType.Int64, objQueryMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SendCommonMessageForHelp]", objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<QueryMasterBO> objQueryMasterBOList = new List<QueryMasterBO>();

                objResponseQueryMasterBO.responseMessage = Rmessage;
                objResponseQueryMasterBO.responseCode = Rcode;

                // Same status rule as SaveCommonReplyOfQuery: only "1" keeps the procedure's
                // message, and any other code becomes "0" with "No Record Found!!!".
                if (objResponseQueryMasterBO.responseCode == "1")
                {
                    objResponseQueryMasterBO.responseCode = Rcode;
                    objResponseQueryMasterBO.RecordCount = 0;
                    objResponseQueryMasterBO.responseObject = objQueryMasterBOList;
                    objResponseQueryMasterBO.responseMessage = Rmessage;
                }
                else
                {
                    objResponseQueryMasterBO.responseObject = objQueryMasterBOList;
                    objResponseQueryMasterBO.responseCode = "0";
                    objResponseQueryMasterBO.RecordCount = 0;
                    objResponseQueryMasterBO.responseMessage = "No Record Found!!!";
                }

            }
            catch (Exception ex)
            {
                // Any exception from building the table, reading settings or running the procedure
                // ends here as code "0" with the exception message.
                objResponseQueryMasterBO.responseCode = "0";
                objResponseQueryMasterBO.RecordCount = 0;
                objResponseQueryMasterBO.responseMessage = ex.Message;
            }
            return objResponseQueryMasterBO;
        }
    }
}
