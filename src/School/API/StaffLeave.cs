/*
 * Wraps each staff-leave operation in a call to a SQL Server stored procedure in the SchoolApp
 * schema, using the dal command executor and parameter builder. Each public method follows the
 * same path: it reads the connection string from ASP.NET application state, builds input
 * parameters from a StaffLeaveBO, adds the @Rcode and @Rmessage outputs, runs the procedure, and
 * copies those outputs into a new ResponseStaffLeaveBO. The write methods (save, cancel, single
 * approve, bulk approve or cancel) run a non-query. The three list methods fill a DataSet and map
 * each row of its first table into StaffLeaveList items, returned inside a single StaffLeaveBO.
 * Exceptions raised inside each method's try block are caught and returned as responseCode "0"
 * with the exception message, and callers reach the methods through the lazily created shared
 * instance in _getInstance.
 */
using BusinessLayer.School.BO;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using BusinessLayer.School.API;
using BusinessLayer.CommonClass;
using System.Diagnostics;
using System.Collections;
using System.Web;
namespace BusinessLayer.School.API
{
    /// <summary>
    /// Each method works only on its own locals (executor, parameters, data set), so calls made
    /// through the shared instance do not pass data to each other through fields of this class.
    /// </summary>
    public class StaffLeave
    {
        /// <summary>
        /// Backing field for _getInstance. It is null until the first access creates the instance,
        /// and as a static field it then holds that same object for the life of the application
        /// domain.
        /// </summary>
        private static StaffLeave objStaffLeave;
        /// <summary>
        /// Lazy accessor: the first read creates a StaffLeave and every later read returns that
        /// same object. The null check and the assignment live only in this getter, and there is no
        /// other initialisation path.
        /// </summary>
        public static StaffLeave _getInstance
        {
            get
            {
                if (objStaffLeave == null)
                {
                    objStaffLeave = new StaffLeave();
                }
                return objStaffLeave;
            }
        }
        /// <summary>
        /// An instance property on the shared object, so a value assigned through _getInstance is
        /// visible to every caller of the accessor. The methods below build their own local lists
        /// of the same name instead of filling this property.
        /// </summary>
        public List<StaffLeaveList> objStaffLeaveList { get; set; }
        #region SaveStaffLeave
        /// <summary>
        /// Saves one leave application. Only the first entry of StaffLeaveList is read, so any
        /// further entries are ignored, and CreatedBy is taken from the outer BO. An empty or null
        /// list makes the [0] index throw, and the catch turns that into responseCode "0" with the
        /// exception's message.
        /// </summary>
        public ResponseStaffLeaveBO SaveStaffLeave(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                // The connection string is looked up on every call from the "Setting" Hashtable in
                // application state. This needs HttpContext.Current, so outside an HTTP request
                // the lookup throws and the method returns its error response.
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                // A new executor is created for each call from that connection string; none is
                // cached on the shared instance.
                comExec = new dal.CommandExecutor(ConnectionString, true);

                // //set sp parameter
                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // @StaffId is sent as a string here, while the list methods send StaffId as Int32.
                objSparametrs.Add("@StaffId", DbType.String, objStaffLeaveBO.StaffLeaveList[0].StaffId, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.StaffLeaveList[0].BranchId, ParameterDirection.Input);
                objSparametrs.Add("@CreatedBy", DbType.Int32, objStaffLeaveBO.CreatedBy, ParameterDirection.Input);
                objSparametrs.Add("@Session", DbType.String, objStaffLeaveBO.StaffLeaveList[0].Session, ParameterDirection.Input);
                // Input dates must match dd-MM-yyyy exactly, with two-digit day and month, hyphens
                // and a four-digit year. Any other shape, or null, makes ParseExact throw, and the
                // procedure is never called. InvariantCulture keeps the parsing independent of the
                // server's regional settings.
                DateTime parsedDatefrom = DateTime.ParseExact(objStaffLeaveBO.StaffLeaveList[0].FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                // Format the DateTime to 'yyyy-MM-dd'
                string formattedFromDate = parsedDatefrom.ToString("yyyy-MM-dd");

                // Both dates are passed on as yyyy-MM-dd text. A value typed with day 07 and month
                // 03 therefore reaches the procedure with the year first, then 03, then 07, and
                // the procedure receives a string rather than a DateTime.
                DateTime parsedDateTo = DateTime.ParseExact(objStaffLeaveBO.StaffLeaveList[0].Todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                string formattedToDate = parsedDateTo.ToString("yyyy-MM-dd");

                objSparametrs.Add("@FromDate", DbType.String, formattedFromDate, ParameterDirection.Input);
                objSparametrs.Add("@Todate", DbType.String, formattedToDate, ParameterDirection.Input);
                objSparametrs.Add("@Daytype", DbType.String, objStaffLeaveBO.StaffLeaveList[0].Daytype, ParameterDirection.Input);
                objSparametrs.Add("@Attachment", DbType.String, objStaffLeaveBO.StaffLeaveList[0].Attachment, ParameterDirection.Input);
                objSparametrs.Add("@AttachmentType", DbType.String, objStaffLeaveBO.StaffLeaveList[0].AttachmentType, ParameterDirection.Input);
                objSparametrs.Add("@LeaveDuration", DbType.Int32, objStaffLeaveBO.StaffLeaveList[0].LeaveDuration, ParameterDirection.Input);
                objSparametrs.Add("@Remarks", DbType.String, objStaffLeaveBO.StaffLeaveList[0].Remarks, ParameterDirection.Input);
                objSparametrs.Add("@AdminId", DbType.String, objStaffLeaveBO.StaffLeaveList[0].AdminId, ParameterDirection.Input);
                // The value returned by CommonMethods.GetIPAddress() at call time is stored
                // through @ipAddress.
                objSparametrs.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters seeded with 0 and an empty string.
                // The procedure's values are read back after execution and become the response
                // code and message.
                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs as a non-query, so no result set is read; the outcome is known only from
                // the two output parameters.
                comExec.ExecuteDBQuery(CommandType.StoredProcedure, "[SchoolApp].[SaveStaffLeave]", objSparametrs);

                // Convert.ToString turns the Int16 output into its decimal text, so 1 becomes "1".
                // A null or DBNull output becomes an empty string.
                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                objResponseStaffLeaveBO.responseCode = Rcode;
                objResponseStaffLeaveBO.responseMessage = Rmessage;
                // RecordCount is fixed at 1 whenever the procedure completes, whatever Rcode it
                // returned, so success has to be judged from responseCode.
                objResponseStaffLeaveBO.RecordCount = 1;

            }

            catch (Exception ex)
            {
                // Catch path: responseCode "0", RecordCount 0 and the exception text as the
                // message. responseObject is not set here.
                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.RecordCount = 0;
                objResponseStaffLeaveBO.responseMessage = ex.Message;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
        #region getStaffLeaveByStaffId
        /// <summary>
        /// Lists the leaves of one staff member in one branch. StaffId and BranchId come from the
        /// outer BO, not from StaffLeaveList, so the list may be empty or null for this call.
        /// </summary>
        public ResponseStaffLeaveBO getStaffLeaveByStaffId(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                comExec = new dal.CommandExecutor(ConnectionString, true);



                DataSet dsOutput = new DataSet();
                // TableNames supplies the name of the first result table in dsOutput. Rows are
                // read back by index 0, not by this name.
                string[] TableNames = new string[] { "StudentMaster" };
                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSparametrs.Add("@StaffId", DbType.Int32, objStaffLeaveBO.StaffId, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.BranchId, ParameterDirection.Input);

                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // Fills dsOutput from the procedure's result sets. The output parameters are read
                // only after this call returns.
                comExec.ExecuteDataSet(CommandType.StoredProcedure, "[SchoolApp].[GetStaffLeaveByStaffId]", dsOutput, TableNames, objSparametrs);


                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsOutput != null)
                {
                    // Tables[0] is read without checking the table count. If the DataSet holds no
                    // table, the indexer throws and the catch returns the error response.
                    if (dsOutput.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one StaffLeaveList, and every listed column must exist
                        // in the result or the row indexer throws. Convert.ToInt32 throws on
                        // DBNull in LeaveId, StaffId or BranchId. Convert.ToString turns DBNull
                        // into "", so empty approval or cancel columns arrive as empty strings,
                        // and date-typed columns are rendered as text in the server's current
                        // culture.
                        foreach (DataRow row in dsOutput.Tables[0].Rows)
                        {
                            objStaffLeaveList.Add(new StaffLeaveList()
                            {

                                LeaveId = Convert.ToInt32(row["LeaveId"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                Session = Convert.ToString(row["Session"]),
                                FromDate = Convert.ToString(row["FromDate"]),
                                Todate = Convert.ToString(row["Todate"]),
                                Daytype = Convert.ToString(row["Daytype"]),
                                Attachment = Convert.ToString(row["Attachment"]),
                                AttachmentType = Convert.ToString(row["AttachmentType"]),
                                LeaveDuration = Convert.ToString(row["LeaveDuration"]),
                                LeaveStatus = Convert.ToString(row["LeaveStatus"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                ApprovedBy = Convert.ToString(row["ApprovedBy"]),
                                ApprovedRemarks = Convert.ToString(row["ApprovedRemarks"]),
                                ApprovedDate = Convert.ToString(row["ApprovedDate"]),
                                AdminId = Convert.ToString(row["AdminId"]),
                                AdminName = Convert.ToString(row["AdminName"]),
                                CancelDate = Convert.ToString(row["CancelDate"]),
                                CancelBy = Convert.ToString(row["CancelBy"]),
                                ApplyDate = Convert.ToString(row["ApplyDate"])
                            });
                        }
                        // All rows go inside one StaffLeaveBO, so responseObject is a list with
                        // exactly one element whose StaffLeaveList carries the rows.
                        List<StaffLeaveBO> lstStaffLeaveBO = new List<StaffLeaveBO>();
                        lstStaffLeaveBO.Add(new StaffLeaveBO()
                        { StaffLeaveList = objStaffLeaveList });
                        objResponseStaffLeaveBO.responseCode = Rcode;
                        objResponseStaffLeaveBO.responseMessage = Rmessage;
                        // RecordCount is the number of rows mapped: a result of 3 rows gives
                        // RecordCount 3 and three list items.
                        objResponseStaffLeaveBO.RecordCount = dsOutput.Tables[0].Rows.Count;
                        objResponseStaffLeaveBO.responseObject = lstStaffLeaveBO;
                    }
                    else
                    {
                        // An empty result does not use the procedure's outputs. It returns code
                        // "0" with a fixed message and a null responseObject.
                        objResponseStaffLeaveBO.responseCode = "0";
                        objResponseStaffLeaveBO.responseMessage = "record not exist in database";
                        objResponseStaffLeaveBO.RecordCount = 0;
                        objResponseStaffLeaveBO.responseObject = null;
                    }

                }

            }

            catch (Exception ex)
            {
                var st = new StackTrace(ex, true);

                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.RecordCount = 0;
                objResponseStaffLeaveBO.responseMessage = ex.Message;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
        #region CancelStaffLeaveByStaff
        public ResponseStaffLeaveBO CancelStaffLeaveByStaff(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                comExec = new dal.CommandExecutor(ConnectionString, true);

                // //set sp parameter
                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // @Action, @LeaveId and @CancelBy are sent only by this method, not by
                // SaveStaffLeave, and @Attachment and @AttachmentType are not sent here.
                objSparametrs.Add("@Action", DbType.String, objStaffLeaveBO.Action, ParameterDirection.Input);
                objSparametrs.Add("@StaffId", DbType.String, objStaffLeaveBO.StaffId, ParameterDirection.Input);
                objSparametrs.Add("@LeaveId", DbType.Int32, objStaffLeaveBO.LeaveId, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.BranchId, ParameterDirection.Input);
                objSparametrs.Add("@CancelBy", DbType.Int32, objStaffLeaveBO.CancelBy, ParameterDirection.Input);
                // DBNull.Value, rather than a C# null, is used for the inputs a cancellation does
                // not fill, so each parameter is still present and goes to the database as SQL
                // NULL.
                objSparametrs.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@Session", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@Daytype", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@LeaveDuration", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@AdminId", DbType.String, DBNull.Value, ParameterDirection.Input);
                objSparametrs.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // A non-query, like the save: the result is read only from @Rcode and @Rmessage.
                comExec.ExecuteDBQuery(CommandType.StoredProcedure, "[SchoolApp].[SaveStaffLeave]", objSparametrs);

                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                objResponseStaffLeaveBO.responseCode = Rcode;
                objResponseStaffLeaveBO.responseMessage = Rmessage;
                objResponseStaffLeaveBO.RecordCount = 1;


            }

            catch (Exception ex)
            {
                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.RecordCount = 0;
                objResponseStaffLeaveBO.responseMessage = ex.Message;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
        #region GetStaffLeaveListForSchoolAdmin
        /// <summary>
        /// Lists leaves for an admin view. AdminId, StaffId and BranchId come from the outer BO,
        /// while the date range and LeaveStatus come from the first StaffLeaveList entry. That list
        /// must therefore hold at least one item even when no dates are given, or the [0] index
        /// throws.
        /// </summary>
        public ResponseStaffLeaveBO GetStaffLeaveListForSchoolAdmin(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                comExec = new dal.CommandExecutor(ConnectionString, true);



                DataSet dsOutput = new DataSet();
                string[] TableNames = new string[] { "StaffDetail" };
                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSparametrs.Add("@AdminId", DbType.Int32, objStaffLeaveBO.AdminId, ParameterDirection.Input);
                objSparametrs.Add("@StaffId", DbType.Int32, objStaffLeaveBO.StaffId, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.BranchId, ParameterDirection.Input);
                // The date filter is dropped only when both dates are exactly empty strings, and
                // then both go as DBNull. If just one is empty, or either is null, the else branch
                // runs and ParseExact throws, ending in the error response.
                if (objStaffLeaveBO.StaffLeaveList[0].FromDate == "" && objStaffLeaveBO.StaffLeaveList[0].Todate == "")
                {
                    objSparametrs.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSparametrs.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    // Both dates are reformatted from dd-MM-yyyy into yyyy-MM-dd text before being
                    // added.
                    DateTime parsedDateFrom = DateTime.ParseExact(objStaffLeaveBO.StaffLeaveList[0].FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime parsedDateTo = DateTime.ParseExact(objStaffLeaveBO.StaffLeaveList[0].Todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objSparametrs.Add("@FromDate", DbType.String, parsedDateFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSparametrs.Add("@Todate", DbType.String, parsedDateTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                // LeaveStatus from the first list entry is passed as given, without substitution.
                objSparametrs.Add("@LeaveStatus", DbType.String, objStaffLeaveBO.StaffLeaveList[0].LeaveStatus, ParameterDirection.Input);
                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // Runs [SchoolApp].[GetStaffLeaveByAdmin]. Its rows must carry the staff columns
                // mapped below (StaffName, FatherName, MobileNo1, DesignationName, StaffCategory),
                // but no cancel columns are read.
                comExec.ExecuteDataSet(CommandType.StoredProcedure, "[SchoolApp].[GetStaffLeaveByAdmin]", dsOutput, TableNames, objSparametrs);


                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsOutput != null)
                {
                    if (dsOutput.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dsOutput.Tables[0].Rows)
                        {
                            // Compared with the per-staff list, this mapping adds the staff detail
                            // fields and leaves out CancelDate and CancelBy. The same DBNull rules
                            // apply: integer columns throw on DBNull and string fields become "".
                            objStaffLeaveList.Add(new StaffLeaveList()
                            {

                                LeaveId = Convert.ToInt32(row["LeaveId"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                Session = Convert.ToString(row["Session"]),
                                FromDate = Convert.ToString(row["FromDate"]),
                                Todate = Convert.ToString(row["Todate"]),
                                Daytype = Convert.ToString(row["Daytype"]),
                                Attachment = Convert.ToString(row["Attachment"]),
                                AttachmentType = Convert.ToString(row["AttachmentType"]),
                                LeaveDuration = Convert.ToString(row["LeaveDuration"]),
                                LeaveStatus = Convert.ToString(row["LeaveStatus"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                ApprovedBy = Convert.ToString(row["ApprovedBy"]),
                                ApprovedRemarks = Convert.ToString(row["ApprovedRemarks"]),
                                ApprovedDate = Convert.ToString(row["ApprovedDate"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                StaffCategory = Convert.ToString(row["StaffCategory"]),
                                AdminId = Convert.ToString(row["AdminId"]),
                                AdminName = Convert.ToString(row["AdminName"]),
                                ApplyDate = Convert.ToString(row["ApplyDate"])
                            });
                        }
                        // Rows are wrapped in one StaffLeaveBO, giving responseObject a single
                        // element.
                        List<StaffLeaveBO> lstStaffLeaveBO = new List<StaffLeaveBO>();
                        lstStaffLeaveBO.Add(new StaffLeaveBO()
                        { StaffLeaveList = objStaffLeaveList });
                        objResponseStaffLeaveBO.responseCode = Rcode;
                        objResponseStaffLeaveBO.responseMessage = Rmessage;
                        objResponseStaffLeaveBO.RecordCount = dsOutput.Tables[0].Rows.Count;
                        objResponseStaffLeaveBO.responseObject = lstStaffLeaveBO;
                    }
                    else
                    {
                        List<StaffLeaveBO> lstStaffLeaveBO = new List<StaffLeaveBO>();
                        lstStaffLeaveBO.Add(new StaffLeaveBO()
                        { StaffLeaveList = objStaffLeaveList });
                        // An empty result keeps the procedure's own Rcode and Rmessage, sets
                        // RecordCount to 0 and leaves responseObject null. getStaffLeaveByStaffId
                        // instead substitutes a fixed code "0" and its own message.
                        objResponseStaffLeaveBO.responseCode = Rcode;
                        objResponseStaffLeaveBO.responseMessage = Rmessage;
                        objResponseStaffLeaveBO.RecordCount = 0;
                        objResponseStaffLeaveBO.responseObject = null;
                    }

                }

            }

            catch (Exception ex)
            {
                var st = new StackTrace(ex, true);

                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.RecordCount = 0;
                objResponseStaffLeaveBO.responseMessage = ex.Message;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
        #region ApproveStaffLeaveByLeaveAdmin
        /// <summary>
        /// Sets the status of a single leave. LeaveId, LeaveStatus and ApprovedRemarks come from
        /// the first StaffLeaveList entry, so an empty list throws before the call.
        /// </summary>
        public ResponseStaffLeaveBO ApproveStaffLeaveByLeaveAdmin(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                comExec = new dal.CommandExecutor(ConnectionString, true);

                // //set sp parameter
                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // @ApprovedBy is filled from the outer CreatedBy; no separate approver field is
                // read.
                objSparametrs.Add("@ApprovedBy", DbType.Int32, objStaffLeaveBO.CreatedBy, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.BranchId, ParameterDirection.Input);
                objSparametrs.Add("@LeaveStatus", DbType.String, objStaffLeaveBO.StaffLeaveList[0].LeaveStatus, ParameterDirection.Input);
                objSparametrs.Add("@LeaveId", DbType.Int32, objStaffLeaveBO.StaffLeaveList[0].LeaveId, ParameterDirection.Input);
                objSparametrs.Add("@ApprovedRemarks", DbType.String, objStaffLeaveBO.StaffLeaveList[0].ApprovedRemarks, ParameterDirection.Input);
                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // Runs [SchoolApp].[ApproveStaffLeave] as a non-query, so @Rcode and @Rmessage are
                // the only result.
                comExec.ExecuteDBQuery(CommandType.StoredProcedure, "[SchoolApp].[ApproveStaffLeave]", objSparametrs);

                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                objResponseStaffLeaveBO.responseCode = Rcode;
                objResponseStaffLeaveBO.responseMessage = Rmessage;
                objResponseStaffLeaveBO.RecordCount = 1;


            }

            catch (Exception ex)
            {
                // This catch sets RecordCount to 1, as the success path does, so for this method
                // only responseCode and responseMessage distinguish a failure.
                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.responseMessage = ex.Message;
                objResponseStaffLeaveBO.RecordCount = 1;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
        #region GetStaffLeaveListForSchoolAdminForWeb
        /// <summary>
        /// Uses the same request shape, date rule and row mapping as
        /// GetStaffLeaveListForSchoolAdmin, but runs [SchoolApp].[GetStaffLeaveByAdminForWeb].
        /// Which rows come back is decided by that procedure.
        /// </summary>
        public ResponseStaffLeaveBO GetStaffLeaveListForSchoolAdminForWeb(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                comExec = new dal.CommandExecutor(ConnectionString, true);



                DataSet dsOutput = new DataSet();
                string[] TableNames = new string[] { "StaffDetail" };
                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSparametrs.Add("@AdminId", DbType.Int32, objStaffLeaveBO.AdminId, ParameterDirection.Input);
                objSparametrs.Add("@StaffId", DbType.Int32, objStaffLeaveBO.StaffId, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.BranchId, ParameterDirection.Input);
                // Same rule as the admin list: two empty dates send NULLs, and otherwise both
                // dates must parse as dd-MM-yyyy.
                if (objStaffLeaveBO.StaffLeaveList[0].FromDate == "" && objStaffLeaveBO.StaffLeaveList[0].Todate == "")
                {
                    objSparametrs.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSparametrs.Add("@Todate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else
                {
                    DateTime parsedDateFrom = DateTime.ParseExact(objStaffLeaveBO.StaffLeaveList[0].FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime parsedDateTo = DateTime.ParseExact(objStaffLeaveBO.StaffLeaveList[0].Todate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objSparametrs.Add("@FromDate", DbType.String, parsedDateFrom.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSparametrs.Add("@Todate", DbType.String, parsedDateTo.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                objSparametrs.Add("@LeaveStatus", DbType.String, objStaffLeaveBO.StaffLeaveList[0].LeaveStatus, ParameterDirection.Input);
                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                comExec.ExecuteDataSet(CommandType.StoredProcedure, "[SchoolApp].[GetStaffLeaveByAdminForWeb]", dsOutput, TableNames, objSparametrs);

                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsOutput != null)
                {
                    if (dsOutput.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dsOutput.Tables[0].Rows)
                        {
                            // The column set matches GetStaffLeaveListForSchoolAdmin, so both
                            // procedures must return the same column names.
                            objStaffLeaveList.Add(new StaffLeaveList()
                            {

                                LeaveId = Convert.ToInt32(row["LeaveId"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                Session = Convert.ToString(row["Session"]),
                                FromDate = Convert.ToString(row["FromDate"]),
                                Todate = Convert.ToString(row["Todate"]),
                                Daytype = Convert.ToString(row["Daytype"]),
                                Attachment = Convert.ToString(row["Attachment"]),
                                AttachmentType = Convert.ToString(row["AttachmentType"]),
                                LeaveDuration = Convert.ToString(row["LeaveDuration"]),
                                LeaveStatus = Convert.ToString(row["LeaveStatus"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                ApprovedBy = Convert.ToString(row["ApprovedBy"]),
                                ApprovedRemarks = Convert.ToString(row["ApprovedRemarks"]),
                                ApprovedDate = Convert.ToString(row["ApprovedDate"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                StaffCategory = Convert.ToString(row["StaffCategory"]),
                                AdminId = Convert.ToString(row["AdminId"]),
                                AdminName = Convert.ToString(row["AdminName"]),
                                ApplyDate = Convert.ToString(row["ApplyDate"])
                            });
                        }
                        List<StaffLeaveBO> lstStaffLeaveBO = new List<StaffLeaveBO>();
                        lstStaffLeaveBO.Add(new StaffLeaveBO()
                        { StaffLeaveList = objStaffLeaveList });
                        objResponseStaffLeaveBO.responseCode = Rcode;
                        objResponseStaffLeaveBO.responseMessage = Rmessage;
                        // RecordCount equals the row count of the first table.
                        objResponseStaffLeaveBO.RecordCount = dsOutput.Tables[0].Rows.Count;
                        objResponseStaffLeaveBO.responseObject = lstStaffLeaveBO;
                    }
                    else
                    {
                        List<StaffLeaveBO> lstStaffLeaveBO = new List<StaffLeaveBO>();
                        lstStaffLeaveBO.Add(new StaffLeaveBO()
                        { StaffLeaveList = objStaffLeaveList });
                        // As in the other admin list, an empty result returns the procedure's
                        // outputs, RecordCount 0 and a null responseObject.
                        objResponseStaffLeaveBO.responseCode = Rcode;
                        objResponseStaffLeaveBO.responseMessage = Rmessage;
                        objResponseStaffLeaveBO.RecordCount = 0;
                        objResponseStaffLeaveBO.responseObject = null;
                    }

                }

            }

            catch (Exception ex)
            {
                var st = new StackTrace(ex, true);

                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.RecordCount = 0;
                objResponseStaffLeaveBO.responseMessage = ex.Message;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
        #region ApproveOrCancelLeaveOfStaff
        /// <summary>
        /// Applies one status to many leaves in a single procedure call. Every LeaveId in
        /// StaffLeaveList goes into a one-column table sent as a structured parameter. The status,
        /// remarks, approver and branch come from the outer BO's Status, LeaveStatusRemarks,
        /// CreatedBy and BranchId.
        /// </summary>
        public ResponseStaffLeaveBO ApproveOrCancelLeaveOfStaff(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                comExec = new dal.CommandExecutor(ConnectionString, true);
                // Columns.Add with only a name creates a string column, so each integer LeaveId is
                // stored as text, with 42 becoming "42". The column count and order must match the
                // table type the procedure expects.
                DataTable leaveIdTable = new DataTable();
                leaveIdTable.Columns.Add("LeaveId");

                // Each list item adds one row, duplicates included and in list order. An empty
                // list sends a table with no rows, and a null list throws here and ends in the
                // error response.
                foreach (var list in objStaffLeaveBO.StaffLeaveList)
                {
                    leaveIdTable.Rows.Add(list.LeaveId);
                }


                // //set sp parameter
                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSparametrs.Add("@ApprovedBy", DbType.Int32, objStaffLeaveBO.CreatedBy, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.BranchId, ParameterDirection.Input);
                objSparametrs.Add("@LeaveStatus", DbType.String, objStaffLeaveBO.Status, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured sends the DataTable as a table-valued
                // parameter. DbType has no structured member, so the ordinary Add cannot carry it.
                objSparametrs.AddSQL("@LeaveId", SqlDbType.Structured, leaveIdTable, ParameterDirection.Input);
                objSparametrs.Add("@ApprovedRemarks", DbType.String, objStaffLeaveBO.LeaveStatusRemarks, ParameterDirection.Input);
                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);



                // One call covers every row of the table, so the two outputs describe the whole
                // batch rather than each leave.
                comExec.ExecuteDBQuery(CommandType.StoredProcedure, "[SchoolApp].[ApproveOrCancelLeaveOfStaff]", objSparametrs);
                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                objResponseStaffLeaveBO.responseCode = Rcode;
                objResponseStaffLeaveBO.responseMessage = Rmessage;
                // RecordCount is 1 for the call, not the number of LeaveIds sent: three ids still
                // give 1.
                objResponseStaffLeaveBO.RecordCount = 1;


            }

            catch (Exception ex)
            {
                // As in ApproveStaffLeaveByLeaveAdmin, the catch sets RecordCount to 1, so only
                // responseCode and the message show the failure.
                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.responseMessage = ex.Message;
                objResponseStaffLeaveBO.RecordCount = 1;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
        #region ApproveOrCancelLeaveOfStaffByAdmin
        /// <summary>
        /// Builds the same LeaveId table and parameters as ApproveOrCancelLeaveOfStaff and differs
        /// only in calling [SchoolApp].[ApproveOrCancelLeaveOfStaffByAdmin].
        /// </summary>
        public ResponseStaffLeaveBO ApproveOrCancelLeaveOfStaffByAdmin(StaffLeaveBO objStaffLeaveBO)
        {

            ResponseStaffLeaveBO objResponseStaffLeaveBO = new ResponseStaffLeaveBO();


            try
            {
                Hashtable hshOutput = new Hashtable();
                dal.CommandExecutor comExec = null;
                string ConnectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];

                comExec = new dal.CommandExecutor(ConnectionString, true);
                // The table is rebuilt on each call with the same single LeaveId column added by
                // name only, so the string-column and matching-order rules above apply here too.
                DataTable leaveIdTable = new DataTable();
                leaveIdTable.Columns.Add("LeaveId");

                // Each StaffLeaveList item contributes one row, so an empty list sends an empty
                // table and a null list throws into the catch.
                foreach (var list in objStaffLeaveBO.StaffLeaveList)
                {
                    leaveIdTable.Rows.Add(list.LeaveId);
                }


                // //set sp parameter

                dal.SpParameters objSparametrs = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSparametrs.Add("@ApprovedBy", DbType.Int32, objStaffLeaveBO.CreatedBy, ParameterDirection.Input);
                objSparametrs.Add("@BranchId", DbType.Int32, objStaffLeaveBO.BranchId, ParameterDirection.Input);
                objSparametrs.Add("@LeaveStatus", DbType.String, objStaffLeaveBO.Status, ParameterDirection.Input);
                objSparametrs.AddSQL("@LeaveId", SqlDbType.Structured, leaveIdTable, ParameterDirection.Input);
                objSparametrs.Add("@ApprovedRemarks", DbType.String, objStaffLeaveBO.LeaveStatusRemarks, ParameterDirection.Input);
                objSparametrs.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSparametrs.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Outputs are read back after this non-query the same way as in the other write
                // methods.
                comExec.ExecuteDBQuery(CommandType.StoredProcedure, "[SchoolApp].[ApproveOrCancelLeaveOfStaffByAdmin]", objSparametrs);

                string Rcode = Convert.ToString(objSparametrs.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSparametrs.GetOutputParamValue("@Rmessage"));
                objResponseStaffLeaveBO.responseCode = Rcode;
                objResponseStaffLeaveBO.responseMessage = Rmessage;
                // RecordCount stays 1 however many LeaveIds were sent.
                objResponseStaffLeaveBO.RecordCount = 1;


            }

            catch (Exception ex)
            {
                // This catch also sets RecordCount to 1, so callers must check responseCode.
                objResponseStaffLeaveBO.responseCode = "0";
                objResponseStaffLeaveBO.responseMessage = ex.Message;
                objResponseStaffLeaveBO.RecordCount = 1;
            }

            return objResponseStaffLeaveBO;
        }
        #endregion
    }
}
