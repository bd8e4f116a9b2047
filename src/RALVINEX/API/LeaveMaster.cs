/*
 * Wraps the stored procedures behind staff leave handling behind methods that each take one
 * LeaveMasterBO request and return a ResponseLeaveMasterBO. The procedures cover leave types and
 * settings, applying for leave, approving or cancelling it, balances, calendar days and several
 * leave reports. Every method opens a CommandExecutor on the connection string held in application
 * state, adds typed inputs plus the @Rcode and @Rmessage outputs, and runs one procedure. Write
 * methods copy those two outputs into the reply, while read methods turn result tables into typed
 * lists wrapped in a single LeaveMasterBO. Any exception inside a method's try block comes back as
 * code "0" with the exception text, and two report methods also compute a running remaining-leave
 * figure per staff member and leave type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Web;				

using System.Data;
using dal;

using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using Newtonsoft.Json;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Every method works only on locals it creates and stores nothing on the instance, so the one
    /// shared instance can serve concurrent calls without their results mixing.
    /// </summary>
    public class LeaveMaster

    {
        /// <summary>
        /// Backing field for the lazily created shared instance; it stays null until _getInstance
        /// is first read.
        /// </summary>
        private static LeaveMaster objLeaveMaster;
        /// <summary>
        /// Returns one shared LeaveMaster. The class also keeps its implicit public constructor, so
        /// a separate instance can still be made with new, and it behaves the same because no
        /// method depends on instance state.
        /// </summary>
        public static LeaveMaster _getInstance
        {
            get
            {
                // The first read finds the field null and creates the instance; later reads go
                // straight to the return.
                if (objLeaveMaster == null)
                {
                    objLeaveMaster = new LeaveMaster();
                }
                return objLeaveMaster;
            }
        }
        public List<LeaveTypeList> objLeaveTypeList { get; set; }
        /// <summary>
        /// Lists the leave types for one branch. BranchId goes to GetLeaveType, and each row of the
        /// first result table becomes a LeaveTypeList holding Id and LeaveTypeName. The list is
        /// returned as the LeaveTypeList of the first and only element of responseObject. With no
        /// rows that list is empty but still present, and the code is "0".
        /// </summary>
        public ResponseLeaveMasterBO GetLeaveType(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                // The connection string comes from a Hashtable stored under "Setting" in
                // HttpApplicationState, so this only works inside a request where
                // HttpContext.Current is set and that entry was loaded. A missing context or entry
                // raises a NullReferenceException, which the catch below returns as code "0" with
                // its message.
                CommandExecutor iCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                // The code below reads result tables by position through Tables[0], so this name
                // does not decide which data is read.
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Only the branch is sent; this call has no staff or leave type filter.
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                // @Rcode and @Rmessage are declared as outputs starting at 0 and ""; after
                // execution they are read back by name through GetOutputParamValue.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills dsEmployee with its result sets. If it returns no
                // result set at all, Tables[0] below throws IndexOutOfRangeException and the
                // caller gets code "0" with that message.
                iCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetLeaveType", dsEmployee, StrDescTablename, objSpParameters);
                // Convert.ToString turns the Int16 output into text, so 1 becomes "1" and a DBNull
                // output becomes "". In this method the reply code is decided by the row count
                // further down instead.
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // A fresh list local to this call, so concurrent calls through the shared instance
                // never add to each other's results.
                List<LeaveTypeList> objLeaveTypeList = new List<LeaveTypeList>();
                if (dsEmployee != null)
                {
                    // Rows are mapped only when present; with zero rows the loop is skipped and an
                    // empty list is still wrapped and returned.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // Id goes through Convert.ToInt32, so a NULL Id column throws
                            // InvalidCastException and fails the whole call, while a NULL
                            // LeaveTypeName simply becomes "".
                            objLeaveTypeList.Add(new LeaveTypeList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                            });
                        }
                    }
                    // Results are wrapped as a one-element list of LeaveMasterBO whose only filled
                    // property is LeaveTypeList. The other read methods use this same shape with a
                    // different property filled.
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { LeaveTypeList = objLeaveTypeList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // When at least one row came back, the reply is code "1", message "Show
                    // Record" and RecordCount equal to the row count, so 4 rows give RecordCount
                    // 4. Otherwise it is code "0", "Record not found" and RecordCount 0, but
                    // responseObject still carries the empty list.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    // In this branch responseObject is set to null, unlike the empty-rows case
                    // above where it holds an empty list.
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the connection lookup, the execution or a row conversion ends
                // here. The exception text is passed to the caller unchanged as responseMessage,
                // and responseObject is null.
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        public List<LeaveSettingList> objLeaveSettingList { get; set; }
        /// <summary>
        /// Reads the configured allowance for one leave type. LeaveTypeId goes to GetLeaveSetting,
        /// and each row becomes a LeaveSettingList with TotalLeave, FirstHalf and SecondHalf kept
        /// as text, so values such as 12 or 6.5 reach the caller as Convert.ToString renders them.
        /// </summary>
        public ResponseLeaveMasterBO GetLeaveSetting(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor iCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Only the leave type is sent; unlike GetLeaveType, this call has no branch
                // parameter.
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                iCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetLeaveSetting", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<LeaveSettingList> objLeaveSettingList = new List<LeaveSettingList>();
                if (dsEmployee != null)
                {                    
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                  
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // These three columns are read with Convert.ToString, so a NULL in any
                            // of them arrives as "" rather than "0". Callers that parse them as
                            // numbers must handle the empty case.
                            objLeaveSettingList.Add(new LeaveSettingList
                            {
                                TotalLeave = Convert.ToString(dr["TotalLeave"]),
                                FirstHalf = Convert.ToString(dr["FirstHalf"]),
                                SecondHalf = Convert.ToString(dr["SecondHalf"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    // The settings go into LeaveSettingList of the single wrapper object.
                    // GetCheckLeaveIsAvailableOrNot fills the same property with more columns per
                    // row.
                    lst.Add(new LeaveMasterBO() { LeaveSettingList = objLeaveSettingList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // Same row-count rule as GetLeaveType: "1" when rows exist, and "0" with
                    // "Record not found" otherwise.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }

        public ResponseLeaveMasterBO SaveApplyLeave(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // BranchId, CreatedBy, LeaveTypeId and StaffId go in as Int32, and the day type,
                // session and address go in as strings. SaveApplyLeave_Web and SaveApplyRestLeave
                // use the same set.
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDayType", DbType.String, objLeaveMasterBO.LeaveDayType, ParameterDirection.Input);
                objSpParameters.Add("@LeaveSession", DbType.String, objLeaveMasterBO.LeaveSession, ParameterDirection.Input);
                objSpParameters.Add("@LeaveAddress", DbType.String, objLeaveMasterBO.LeaveAddress, ParameterDirection.Input);
                // ParseExact with the invariant culture accepts only the exact dd-MM-yyyy layout:
                // two digits for day and month and four for year. A null string throws
                // ArgumentNullException and any other layout throws FormatException, and both end
                // in the catch with code "0". The variable named ToDate holds the parsed FromDate,
                // and endDate holds the parsed ToDate.
                DateTime ToDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                // Dates are sent as strings reordered to year-month-day. Input whose fields are
                // day 07, month 02 and a four-digit year goes out as that year followed by -02-07.
                objSpParameters.Add("@FromDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);

                objSpParameters.Add("@Remarks", DbType.String, objLeaveMasterBO.Remarks, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDuration", DbType.Int32, objLeaveMasterBO.LeaveDuration, ParameterDirection.Input);
                // The value from CommonMethods.GetIPAddress at the time of the call is passed to
                // the procedure with each save.
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without reading a result set; the outcome is
                // known only through the two output parameters read next.
                objCmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "SaveApplyLeaveNew1", objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                // The reply code and message are exactly what the procedure set, converted to
                // text, so the meaning of each code value is defined by SaveApplyLeaveNew1 and not
                // by this method.
                objResponseLeaveMasterBO.responseCode = Reccode;
                objResponseLeaveMasterBO.responseMessage = Retmessage;
                objResponseLeaveMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // On any exception the reply is code "0" with the exception message. A procedure
                // that itself returns 0 produces the same code, so only the message tells the two
                // apart.
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Same save as SaveApplyLeave, to the same SaveApplyLeaveNew1 procedure, except that
        /// FromDate and ToDate are passed on as supplied, without parsing or reordering. The caller
        /// must already send them in the layout the procedure accepts.
        /// </summary>
        public ResponseLeaveMasterBO SaveApplyLeave_Web(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDayType", DbType.String, objLeaveMasterBO.LeaveDayType, ParameterDirection.Input);
                objSpParameters.Add("@LeaveSession", DbType.String, objLeaveMasterBO.LeaveSession, ParameterDirection.Input);
                objSpParameters.Add("@LeaveAddress", DbType.String, objLeaveMasterBO.LeaveAddress, ParameterDirection.Input);
                // There is no ParseExact here, so a malformed or null date does not throw in this
                // method. Any rejection happens inside the procedure and comes back through @Rcode
                // and @Rmessage or as a database exception.
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@Remarks", DbType.String, objLeaveMasterBO.Remarks, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDuration", DbType.Int32, objLeaveMasterBO.LeaveDuration, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is the same procedure name as in SaveApplyLeave, so a change to its
                // parameter list affects both methods.
                objCmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "SaveApplyLeaveNew1", objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = Reccode;
                objResponseLeaveMasterBO.responseMessage = Retmessage;
                objResponseLeaveMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Saves a leave application through [AppDev].[SaveApplyLeaveNewForAll] with the same
        /// fields as SaveApplyLeave_Web, dates passed through unchanged. The reply carries only the
        /// procedure's code and message.
        /// </summary>
        public ResponseLeaveMasterBO SaveApplyLeave_WebForAll(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDayType", DbType.String, objLeaveMasterBO.LeaveDayType, ParameterDirection.Input);
                objSpParameters.Add("@LeaveSession", DbType.String, objLeaveMasterBO.LeaveSession, ParameterDirection.Input);
                objSpParameters.Add("@LeaveAddress", DbType.String, objLeaveMasterBO.LeaveAddress, ParameterDirection.Input);
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@Remarks", DbType.String, objLeaveMasterBO.Remarks, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDuration", DbType.Int32, objLeaveMasterBO.LeaveDuration, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is schema-qualified in square brackets, so SQL Server
                // resolves it in the AppDev schema rather than through the default-schema lookup
                // used for the unqualified names elsewhere in this class.
                objCmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "[AppDev].[SaveApplyLeaveNewForAll]", objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = Reccode;
                objResponseLeaveMasterBO.responseMessage = Retmessage;
                objResponseLeaveMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Builds a leave count report for a branch and staff category between two dates.
        /// GetStaffLeaveCountReport's first table is serialized whole to a JSON string placed in
        /// dtasstring of the single wrapper object. Unlike the typed readers, no column set is
        /// fixed here, so whatever columns the procedure returns reach the caller.
        /// </summary>
        public ResponseLeaveMasterBO GetLeaveSummary(LeaveMasterBO objLeaveMasterBO)
        {
            // The reply object exists before the try, so the catch only overwrites its fields and
            // the same object is returned on both paths.
            ResponseLeaveMasterBO objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
            // This stays the empty string when the table has no rows, so callers receive "" rather
            // than "[]" for an empty report.
            string dtasstring = string.Empty;
            try
            {
                DataSet dsdetails = new DataSet();
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTablename = new string[] { "LeaveReport" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                // The request property StaffCategoryid feeds @StaffCategoryId.
                objSpParameters.Add("@StaffCategoryId", DbType.Int32, objLeaveMasterBO.StaffCategoryid, ParameterDirection.Input);
                // Both dates are forwarded as text without parsing, in whatever layout the caller
                // used.
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffLeaveCountReport", dsdetails, strTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (dsdetails != null)
                {
                    if (dsdetails.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft's DataTable conversion writes a JSON array with one object
                        // per row, keyed by column name, such as [{"ColumnA":value,...}]. Numbers
                        // and dates keep their JSON types instead of becoming display text.
                        dtasstring = JsonConvert.SerializeObject(dsdetails.Tables[0]);
                    }
                    List<LeaveMasterBO> lstLeaveMasterBO = new List<LeaveMasterBO>();
                    lstLeaveMasterBO.Add(new LeaveMasterBO() { dtasstring = dtasstring });
                    // Unlike most typed readers, the code and message here are the procedure's own
                    // outputs, while RecordCount is the row count of the first table.
                    objResponseLeaveMasterBO.responseCode = Reccode;
                    objResponseLeaveMasterBO.RecordCount = dsdetails.Tables[0].Rows.Count;
                    objResponseLeaveMasterBO.responseObject = lstLeaveMasterBO;
                    objResponseLeaveMasterBO.responseMessage = Retmessage;
                }
            }
            catch (Exception ex)
            {
                // On failure RecordCount is reset to 0 and the exception message is returned;
                // responseObject is not touched by this block.
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.RecordCount = 0;
                objResponseLeaveMasterBO.responseMessage = ex.Message;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Saves a rest leave through SaveApplyRestLeave with the same field set as
        /// SaveApplyLeave_Web, dates forwarded unchanged. The reply carries only the procedure's
        /// code and message.
        /// </summary>
        public ResponseLeaveMasterBO SaveApplyRestLeave(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDayType", DbType.String, objLeaveMasterBO.LeaveDayType, ParameterDirection.Input);
                objSpParameters.Add("@LeaveSession", DbType.String, objLeaveMasterBO.LeaveSession, ParameterDirection.Input);
                objSpParameters.Add("@LeaveAddress", DbType.String, objLeaveMasterBO.LeaveAddress, ParameterDirection.Input);
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@Remarks", DbType.String, objLeaveMasterBO.Remarks, ParameterDirection.Input);
                objSpParameters.Add("@LeaveDuration", DbType.Int32, objLeaveMasterBO.LeaveDuration, ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is a separate procedure from the regular leave save, though the parameters
                // sent are identical.
                objCmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "SaveApplyRestLeave", objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = Reccode;
                objResponseLeaveMasterBO.responseMessage = Retmessage;
                objResponseLeaveMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        public List<ApplyLeaveList> objApplyLeaveList { get; set; }
        /// <summary>
        /// Lists applied leaves for one branch from GetApplyLeave, mapping each row to an
        /// ApplyLeaveList with 21 fields. The reply code comes from the row count: "1" with rows
        /// and "0" without.
        /// </summary>
        public ResponseLeaveMasterBO GetApplyLeave(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The branch is the only filter sent; any filtering by status or staff happens
                // inside the procedure.
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetApplyLeave", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<ApplyLeaveList> objApplyLeaveList = new List<ApplyLeaveList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // Id, LeaveTypeId and StaffId go through Convert.ToInt32 and must not
                            // be NULL. Every other column, dates included, is copied as text in
                            // whatever form Convert.ToString gives for its type, so a datetime
                            // column arrives formatted by the current culture of the running
                            // process.
                            objApplyLeaveList.Add(new ApplyLeaveList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                LeaveTypeId = Convert.ToInt32(dr["LeaveTypeId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                LeaveStatusRemarks = Convert.ToString(dr["LeaveStatusRemarks"]),
                                ApprovedDate = Convert.ToString(dr["ApprovedDate"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { ApplyLeaveList = objApplyLeaveList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Same mapping as GetApplyLeave, but filtered by StaffId alone through
        /// GetApplyLeaveByStaffId. The two mapping bodies must be changed together if
        /// ApplyLeaveList gains or loses columns.
        /// </summary>
        public ResponseLeaveMasterBO GetApplyLeaveByStaffId(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Only StaffId is sent; this call has no branch parameter.
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetApplyLeaveByStaffId", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<ApplyLeaveList> objApplyLeaveList = new List<ApplyLeaveList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objApplyLeaveList.Add(new ApplyLeaveList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                LeaveTypeId = Convert.ToInt32(dr["LeaveTypeId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                LeaveStatusRemarks = Convert.ToString(dr["LeaveStatusRemarks"]),
                                ApprovedDate = Convert.ToString(dr["ApprovedDate"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { ApplyLeaveList = objApplyLeaveList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }

        /// <summary>
        /// Sets the status of one leave application, identified by Id, through
        /// UpdateLeaveStatusByAdmin and returns the procedure's code and message.
        /// ApproveorCancelStaffLeave does the same for a list of ids.
        /// </summary>
        public ResponseLeaveMasterBO UpdateLeaveStatusByAdmin(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@Id", DbType.Int32, objLeaveMasterBO.Id, ParameterDirection.Input);
                // The request's Remarks property supplies the status remarks; no
                // LeaveStatusRemarks property is read here.
                objSpParameters.Add("@LeaveStatusRemarks", DbType.String, objLeaveMasterBO.Remarks, ParameterDirection.Input);
                // LeaveStatus is passed as free text, and the values the procedure accepts are
                // defined there.
                objSpParameters.Add("@LeaveStatus", DbType.String, objLeaveMasterBO.LeaveStatus, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "UpdateLeaveStatusByAdmin", objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = Reccode;
                objResponseLeaveMasterBO.responseMessage = Retmessage;
                objResponseLeaveMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        public List<SchoolCalanderList> objSchoolCalanderList { get; set; }
        /// <summary>
        /// Returns calendar days for a branch and staff member between FromDate and ToDate from
        /// GetSchoolCalender. Each day becomes a SchoolCalanderList with day name, status,
        /// description and in and out times as text.
        /// </summary>
        public ResponseLeaveMasterBO GetSchoolCalender(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                // Both dates go out as received, without parsing.
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetSchoolCalender", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<SchoolCalanderList> objSchoolCalanderList = new List<SchoolCalanderList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // Date is copied twice: once as Convert.ToString text, and once as
                            // Date2 reformatted to yyyy-MM-dd through Convert.ToDateTime. A NULL
                            // Date therefore throws and fails the whole call, and a text Date that
                            // cannot be read as a date under the current culture throws
                            // FormatException.
                            objSchoolCalanderList.Add(new SchoolCalanderList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                Date = Convert.ToString(dr["Date"]),
                                Day_name = Convert.ToString(dr["Day_name"]),
                                Day_Status = Convert.ToString(dr["Day_Status"]),
                                Description = Convert.ToString(dr["Description"]),
                                Intime = Convert.ToString(dr["Intime"]),
                                Outtime = Convert.ToString(dr["Outtime"]),
                                Date2= Convert.ToDateTime(dr["Date"]).ToString("yyyy-MM-dd"),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { SchoolCalanderList = objSchoolCalanderList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        public List<EmployeeLeaveRecord> objEmployeeLeaveRecord { get; set; }
        public List<LeaveRullList> objLeaveRullList { get; set; }
        public List<StafftakenLeave> objStafftakenLeave { get; set; }
        /// <summary>
        /// Gathers the data for checking whether a staff member can take a given leave type.
        /// GetCheckLeaveIsAvailableOrNotNew22 returns four tables read by position: settings,
        /// rules, the staff member's leave records and taken totals. Each is mapped to its own
        /// list, and all four lists are placed on one wrapper object. The method only collects the
        /// data; no availability decision is made in this code.
        /// </summary>
        public ResponseLeaveMasterBO GetCheckLeaveIsAvailableOrNot(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                // The names follow the positions read below: 0 settings, 1 rules, 2 employee
                // leave, 3 taken leave. All four are indexed, so a procedure that returns fewer
                // than four tables ends in IndexOutOfRangeException and code "0".
                string[] StrDescTablename = new string[] { "LeaveSetting", "LeaveRull", "EmployeeLeave", "StaffTakenLeave" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetCheckLeaveIsAvailableOrNotNew22", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Four local lists, one per result table; each stays empty when its table has no
                // rows.
                List<LeaveSettingList> objLeaveSettingList = new List<LeaveSettingList>();
                List<EmployeeLeaveRecord> objEmployeeLeaveRecord = new List<EmployeeLeaveRecord>();
                List<LeaveRullList> objLeaveRullList = new List<LeaveRullList>();
                List<StafftakenLeave> objStafftakenLeave = new List<StafftakenLeave>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // Settings rows here carry more columns than in GetLeaveSetting,
                            // including StaffType, Grade and IsDevidedInHalfSetting, and
                            // LeaveTypeId is kept as text.
                            objLeaveSettingList.Add(new LeaveSettingList
                            {
                                LeaveTypeId = Convert.ToString(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                TotalLeave = Convert.ToString(dr["TotalLeave"]),
                                FirstHalf = Convert.ToString(dr["FirstHalf"]),
                                SecondHalf = Convert.ToString(dr["SecondHalf"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                Grade = Convert.ToString(dr["Grade"]),
                                IsDevidedInHalfSetting = Convert.ToString(dr["IsDevidedInHalfSetting"])
                            });
                        }
                    }
                    if (dsEmployee.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[1].Rows)
                        {
                            // Each rule row is copied as text; TakeMaxLeaveOnetime,
                            // LeaveDaysDiffrence and DeductWichLeavetype are not interpreted in
                            // this method.
                            objLeaveRullList.Add(new LeaveRullList
                            {
                                LeaveTypeId = Convert.ToString(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                TakeMaxLeaveOnetime = Convert.ToString(dr["TakeMaxLeaveOnetime"]),
                                LeaveDaysDiffrence = Convert.ToString(dr["LeaveDaysDiffrence"]),
                                DeductWichLeavetype = Convert.ToString(dr["DeductWichLeavetype"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                            });
                        }
                    }
                    // Table 3 is mapped before table 2. Each table goes to its own list, so the
                    // order of these blocks does not change the result.
                    if (dsEmployee.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[3].Rows)
                        {
                            // Each taken count becomes "0" when the column is DBNull, so a leave
                            // type with no taken leave reads as "0" rather than "". LeaveTypeId,
                            // by contrast, goes through Convert.ToInt32 and must be present.
                            objStafftakenLeave.Add(new StafftakenLeave
                            {
                                LeaveTypeId = Convert.ToInt32(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                FirstHalfTaken = (dr["FirstHalfTaken"] == DBNull.Value || dr["FirstHalfTaken"] == null || dr["FirstHalfTaken"] == "") ? "0" : Convert.ToString(dr["FirstHalfTaken"].ToString()),
                                SecontHalfTaken= (dr["SecontHalfTaken"] == DBNull.Value || dr["SecontHalfTaken"] == null || dr["SecontHalfTaken"] == "") ? "0" : Convert.ToString(dr["SecontHalfTaken"].ToString()),
                                TotalLeaveTaken = (dr["TotalLeaveTaken"] == DBNull.Value || dr["TotalLeaveTaken"] == null || dr["TotalLeaveTaken"] == "") ? "0" : Convert.ToString(dr["TotalLeaveTaken"].ToString()),
                                FirstHalfTakenHalfDay = (dr["FirstHalfTakenHalfDay"] == DBNull.Value || dr["FirstHalfTakenHalfDay"] == null || dr["FirstHalfTakenHalfDay"] == "") ? "0" : Convert.ToString(dr["FirstHalfTakenHalfDay"].ToString()),
                                SecontHalfTakenHalfDay = (dr["SecontHalfTakenHalfDay"] == DBNull.Value || dr["SecontHalfTakenHalfDay"] == null || dr["SecontHalfTakenHalfDay"] == "") ? "0" : Convert.ToString(dr["SecontHalfTakenHalfDay"].ToString()),
                                TotalLeaveTakenHalfDay = (dr["TotalLeaveTakenHalfDay"] == DBNull.Value || dr["TotalLeaveTakenHalfDay"] == null || dr["TotalLeaveTakenHalfDay"] == "") ? "0" : Convert.ToString(dr["TotalLeaveTakenHalfDay"].ToString())
                            });
                        }
                    }
                    if (dsEmployee.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[2].Rows)
                        {
                            // FromDateAfterconvert holds only the month number of FromDate as text
                            // without a leading zero, such as "3" for March and "11" for November.
                            // A NULL FromDate throws InvalidCastException here and fails the call.
                            objEmployeeLeaveRecord.Add(new EmployeeLeaveRecord
                            {
                                LeaveTypeId = Convert.ToString(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                Id = Convert.ToString(dr["Id"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDateAfterconvert = Convert.ToDateTime(dr["FromDate"]).Month.ToString(),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    // All four lists go onto one LeaveMasterBO, so callers get them together as
                    // the single element of responseObject.
                    lst.Add(new LeaveMasterBO() { LeaveSettingList = objLeaveSettingList, LeaveRullList = objLeaveRullList, EmployeeLeaveRecord = objEmployeeLeaveRecord, StafftakenLeave = objStafftakenLeave });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // Unlike the single-table readers, this reports "1" and "Show Record" even
                    // when all four tables are empty, in which case RecordCount is 0.
                    if (dsEmployee != null)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        // RecordCount adds the rows of all four tables. For example, 3 settings, 2
                        // rules, 5 leave records and 3 taken rows give 13, so it is not the count
                        // of any one list.
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count+ dsEmployee.Tables[1].Rows.Count+ dsEmployee.Tables[2].Rows.Count+ dsEmployee.Tables[3].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Same gathering and mapping as GetCheckLeaveIsAvailableOrNot, but from
        /// [AppDev].[GetCheckLeaveIsAvailableOrNotForAllBranch]. The four tables must arrive in the
        /// same order, and both mapping bodies must change together if a column changes.
        /// </summary>
        public ResponseLeaveMasterBO GetCheckLeaveIsAvailableOrNotNewForAll(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "LeaveSetting", "LeaveRull", "EmployeeLeave", "StaffTakenLeave" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The schema-qualified name resolves in AppDev, as with the other ForAll
                // procedures.
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[AppDev].[GetCheckLeaveIsAvailableOrNotForAllBranch]", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<LeaveSettingList> objLeaveSettingList = new List<LeaveSettingList>();
                List<EmployeeLeaveRecord> objEmployeeLeaveRecord = new List<EmployeeLeaveRecord>();
                List<LeaveRullList> objLeaveRullList = new List<LeaveRullList>();
                List<StafftakenLeave> objStafftakenLeave = new List<StafftakenLeave>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objLeaveSettingList.Add(new LeaveSettingList
                            {
                                LeaveTypeId = Convert.ToString(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                TotalLeave = Convert.ToString(dr["TotalLeave"]),
                                FirstHalf = Convert.ToString(dr["FirstHalf"]),
                                SecondHalf = Convert.ToString(dr["SecondHalf"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                Grade = Convert.ToString(dr["Grade"]),
                                IsDevidedInHalfSetting = Convert.ToString(dr["IsDevidedInHalfSetting"])
                            });
                        }
                    }
                    if (dsEmployee.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[1].Rows)
                        {
                            objLeaveRullList.Add(new LeaveRullList
                            {
                                LeaveTypeId = Convert.ToString(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                TakeMaxLeaveOnetime = Convert.ToString(dr["TakeMaxLeaveOnetime"]),
                                LeaveDaysDiffrence = Convert.ToString(dr["LeaveDaysDiffrence"]),
                                DeductWichLeavetype = Convert.ToString(dr["DeductWichLeavetype"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                            });
                        }
                    }
                    if (dsEmployee.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[3].Rows)
                        {
                            objStafftakenLeave.Add(new StafftakenLeave
                            {
                                LeaveTypeId = Convert.ToInt32(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                FirstHalfTaken = (dr["FirstHalfTaken"] == DBNull.Value || dr["FirstHalfTaken"] == null || dr["FirstHalfTaken"] == "") ? "0" : Convert.ToString(dr["FirstHalfTaken"].ToString()),
                                SecontHalfTaken = (dr["SecontHalfTaken"] == DBNull.Value || dr["SecontHalfTaken"] == null || dr["SecontHalfTaken"] == "") ? "0" : Convert.ToString(dr["SecontHalfTaken"].ToString()),
                                TotalLeaveTaken = (dr["TotalLeaveTaken"] == DBNull.Value || dr["TotalLeaveTaken"] == null || dr["TotalLeaveTaken"] == "") ? "0" : Convert.ToString(dr["TotalLeaveTaken"].ToString()),
                                FirstHalfTakenHalfDay = (dr["FirstHalfTakenHalfDay"] == DBNull.Value || dr["FirstHalfTakenHalfDay"] == null || dr["FirstHalfTakenHalfDay"] == "") ? "0" : Convert.ToString(dr["FirstHalfTakenHalfDay"].ToString()),
                                SecontHalfTakenHalfDay = (dr["SecontHalfTakenHalfDay"] == DBNull.Value || dr["SecontHalfTakenHalfDay"] == null || dr["SecontHalfTakenHalfDay"] == "") ? "0" : Convert.ToString(dr["SecontHalfTakenHalfDay"].ToString()),
                                TotalLeaveTakenHalfDay = (dr["TotalLeaveTakenHalfDay"] == DBNull.Value || dr["TotalLeaveTakenHalfDay"] == null || dr["TotalLeaveTakenHalfDay"] == "") ? "0" : Convert.ToString(dr["TotalLeaveTakenHalfDay"].ToString())
                            });
                        }
                    }
                    if (dsEmployee.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[2].Rows)
                        {
                            objEmployeeLeaveRecord.Add(new EmployeeLeaveRecord
                            {
                                LeaveTypeId = Convert.ToString(dr["LeaveTypeId"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                Id = Convert.ToString(dr["Id"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                FromDateAfterconvert = Convert.ToDateTime(dr["FromDate"]).Month.ToString(),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { LeaveSettingList = objLeaveSettingList, LeaveRullList = objLeaveRullList, EmployeeLeaveRecord = objEmployeeLeaveRecord, StafftakenLeave = objStafftakenLeave });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee != null)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count + dsEmployee.Tables[1].Rows.Count + dsEmployee.Tables[2].Rows.Count + dsEmployee.Tables[3].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Returns casual and earned leave figures for one staff member in one branch from
        /// GetCasualLeaveEarnedLeaveStaffIdWiseNew. Each row becomes a StafftakenLeave with
        /// per-half casual allowance, taken and balance, plus earned total, taken and balance.
        /// </summary>
        public ResponseLeaveMasterBO GetCasualLeaveEarnedLeaveStaffIdWise(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                // The single name matches the single table read below.
                string[] StrDescTablename = new string[] { "LeaveDetail" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetCasualLeaveEarnedLeaveStaffIdWiseNew", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StafftakenLeave> objStafftakenLeave = new List<StafftakenLeave>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // All nine figures pass through the same DBNull guard, so a missing
                            // value reads as "0". The figures stay text and are not added up or
                            // checked against each other here.
                            objStafftakenLeave.Add(new StafftakenLeave
                            {
                                CasualFirstHalf= (dr["CasualFirstHalf"] == DBNull.Value || dr["CasualFirstHalf"] == null || dr["CasualFirstHalf"] == "") ? "0" : Convert.ToString(dr["CasualFirstHalf"].ToString()),
                                TotalCasualLeaveTaken_First = (dr["TotalCasualLeaveTaken_First"] == DBNull.Value || dr["TotalCasualLeaveTaken_First"] == null || dr["TotalCasualLeaveTaken_First"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_First"].ToString()),
                                TotalCasualLeaveTaken_First_Balance = (dr["TotalCasualLeaveTaken_First_Balance"] == DBNull.Value || dr["TotalCasualLeaveTaken_First_Balance"] == null || dr["TotalCasualLeaveTaken_First_Balance"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_First_Balance"].ToString()),
                                CasualSecondHalf = (dr["CasualSecondHalf"] == DBNull.Value || dr["CasualSecondHalf"] == null || dr["CasualSecondHalf"] == "") ? "0" : Convert.ToString(dr["CasualSecondHalf"].ToString()),
                                TotalCasualLeaveTaken_Second = (dr["TotalCasualLeaveTaken_Second"] == DBNull.Value || dr["TotalCasualLeaveTaken_Second"] == null || dr["TotalCasualLeaveTaken_Second"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_Second"].ToString()),
                                TotalCasualLeaveTaken_Second_Balance = (dr["TotalCasualLeaveTaken_Second_Balance"] == DBNull.Value || dr["TotalCasualLeaveTaken_Second_Balance"] == null || dr["TotalCasualLeaveTaken_Second_Balance"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_Second_Balance"].ToString()),
                                EarnedTotalLeave = (dr["EarnedTotalLeave"] == DBNull.Value || dr["EarnedTotalLeave"] == null || dr["EarnedTotalLeave"] == "") ? "0" : Convert.ToString(dr["EarnedTotalLeave"].ToString()),
                                EarnedTotalLeaveTaken = (dr["EarnedTotalLeaveTaken"] == DBNull.Value || dr["EarnedTotalLeaveTaken"] == null || dr["EarnedTotalLeaveTaken"] == "") ? "0" : Convert.ToString(dr["EarnedTotalLeaveTaken"].ToString()),
                                EarnedLeave_Balance = (dr["EarnedLeave_Balance"] == DBNull.Value || dr["EarnedLeave_Balance"] == null || dr["EarnedLeave_Balance"] == "") ? "0" : Convert.ToString(dr["EarnedLeave_Balance"].ToString()),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StafftakenLeave = objStafftakenLeave});
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // Code "1" and "Show Record" are returned whenever a data set exists, even
                    // when the table is empty and RecordCount is 0. Callers detect "no data"
                    // through RecordCount or the list length, not the code.
                    if (dsEmployee != null)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Same figures as GetCasualLeaveEarnedLeaveStaffIdWise, limited to a date range through
        /// GetCasualLeaveEarnedLeaveStaffIdWiseSlip, with FromDate and ToDate forwarded as
        /// received.
        /// </summary>
        public ResponseLeaveMasterBO GetCasualLeaveEarnedLeaveStaffIdWiseSlip(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "LeaveDetail" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                // Dates are sent untouched, so the caller must already use the layout the
                // procedure expects; GetCasualLeaveEarnedLeaveStaffIdWiseSlipDateFormat reformats
                // them instead.
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetCasualLeaveEarnedLeaveStaffIdWiseSlip", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StafftakenLeave> objStafftakenLeave = new List<StafftakenLeave>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objStafftakenLeave.Add(new StafftakenLeave
                            {
                                CasualFirstHalf = (dr["CasualFirstHalf"] == DBNull.Value || dr["CasualFirstHalf"] == null || dr["CasualFirstHalf"] == "") ? "0" : Convert.ToString(dr["CasualFirstHalf"].ToString()),
                                TotalCasualLeaveTaken_First = (dr["TotalCasualLeaveTaken_First"] == DBNull.Value || dr["TotalCasualLeaveTaken_First"] == null || dr["TotalCasualLeaveTaken_First"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_First"].ToString()),
                                TotalCasualLeaveTaken_First_Balance = (dr["TotalCasualLeaveTaken_First_Balance"] == DBNull.Value || dr["TotalCasualLeaveTaken_First_Balance"] == null || dr["TotalCasualLeaveTaken_First_Balance"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_First_Balance"].ToString()),
                                CasualSecondHalf = (dr["CasualSecondHalf"] == DBNull.Value || dr["CasualSecondHalf"] == null || dr["CasualSecondHalf"] == "") ? "0" : Convert.ToString(dr["CasualSecondHalf"].ToString()),
                                TotalCasualLeaveTaken_Second = (dr["TotalCasualLeaveTaken_Second"] == DBNull.Value || dr["TotalCasualLeaveTaken_Second"] == null || dr["TotalCasualLeaveTaken_Second"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_Second"].ToString()),
                                TotalCasualLeaveTaken_Second_Balance = (dr["TotalCasualLeaveTaken_Second_Balance"] == DBNull.Value || dr["TotalCasualLeaveTaken_Second_Balance"] == null || dr["TotalCasualLeaveTaken_Second_Balance"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_Second_Balance"].ToString()),
                                EarnedTotalLeave = (dr["EarnedTotalLeave"] == DBNull.Value || dr["EarnedTotalLeave"] == null || dr["EarnedTotalLeave"] == "") ? "0" : Convert.ToString(dr["EarnedTotalLeave"].ToString()),
                                EarnedTotalLeaveTaken = (dr["EarnedTotalLeaveTaken"] == DBNull.Value || dr["EarnedTotalLeaveTaken"] == null || dr["EarnedTotalLeaveTaken"] == "") ? "0" : Convert.ToString(dr["EarnedTotalLeaveTaken"].ToString()),
                                EarnedLeave_Balance = (dr["EarnedLeave_Balance"] == DBNull.Value || dr["EarnedLeave_Balance"] == null || dr["EarnedLeave_Balance"] == "") ? "0" : Convert.ToString(dr["EarnedLeave_Balance"].ToString()),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StafftakenLeave = objStafftakenLeave });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee != null)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Calls the same GetCasualLeaveEarnedLeaveStaffIdWiseSlip procedure as the method above.
        /// It accepts dd-MM-yyyy dates, reorders them to yyyy-MM-dd, and sends NULL for any date
        /// left null or empty.
        /// </summary>
        public ResponseLeaveMasterBO GetCasualLeaveEarnedLeaveStaffIdWiseSlipDateFormat(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "LeaveDetail" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                // A null or empty FromDate skips parsing, so only a non-empty value must match
                // dd-MM-yyyy exactly; a day or month written with a single digit fails ParseExact
                // with FormatException.
                if (!string.IsNullOrEmpty(objLeaveMasterBO.FromDate))
                {
                    DateTime FromDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The reordered year-month-day text is what the procedure receives from this
                    // path.
                    objSpParameters.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // DBNull.Value reaches the procedure for a missing start date, as opposed to
                    // an empty string.
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }                
                // ToDate is handled independently, so one date may be given while the other is
                // omitted.
                if (!string.IsNullOrEmpty(objLeaveMasterBO.ToDate))
                {
                    DateTime ToDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is the same procedure as the Slip method, so it receives yyyy-MM-dd text or
                // NULL from this path and the caller's raw text from the other.
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetCasualLeaveEarnedLeaveStaffIdWiseSlip", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StafftakenLeave> objStafftakenLeave = new List<StafftakenLeave>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objStafftakenLeave.Add(new StafftakenLeave
                            {
                                CasualFirstHalf = (dr["CasualFirstHalf"] == DBNull.Value || dr["CasualFirstHalf"] == null || dr["CasualFirstHalf"] == "") ? "0" : Convert.ToString(dr["CasualFirstHalf"].ToString()),
                                TotalCasualLeaveTaken_First = (dr["TotalCasualLeaveTaken_First"] == DBNull.Value || dr["TotalCasualLeaveTaken_First"] == null || dr["TotalCasualLeaveTaken_First"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_First"].ToString()),
                                TotalCasualLeaveTaken_First_Balance = (dr["TotalCasualLeaveTaken_First_Balance"] == DBNull.Value || dr["TotalCasualLeaveTaken_First_Balance"] == null || dr["TotalCasualLeaveTaken_First_Balance"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_First_Balance"].ToString()),
                                CasualSecondHalf = (dr["CasualSecondHalf"] == DBNull.Value || dr["CasualSecondHalf"] == null || dr["CasualSecondHalf"] == "") ? "0" : Convert.ToString(dr["CasualSecondHalf"].ToString()),
                                TotalCasualLeaveTaken_Second = (dr["TotalCasualLeaveTaken_Second"] == DBNull.Value || dr["TotalCasualLeaveTaken_Second"] == null || dr["TotalCasualLeaveTaken_Second"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_Second"].ToString()),
                                TotalCasualLeaveTaken_Second_Balance = (dr["TotalCasualLeaveTaken_Second_Balance"] == DBNull.Value || dr["TotalCasualLeaveTaken_Second_Balance"] == null || dr["TotalCasualLeaveTaken_Second_Balance"] == "") ? "0" : Convert.ToString(dr["TotalCasualLeaveTaken_Second_Balance"].ToString()),
                                EarnedTotalLeave = (dr["EarnedTotalLeave"] == DBNull.Value || dr["EarnedTotalLeave"] == null || dr["EarnedTotalLeave"] == "") ? "0" : Convert.ToString(dr["EarnedTotalLeave"].ToString()),
                                EarnedTotalLeaveTaken = (dr["EarnedTotalLeaveTaken"] == DBNull.Value || dr["EarnedTotalLeaveTaken"] == null || dr["EarnedTotalLeaveTaken"] == "") ? "0" : Convert.ToString(dr["EarnedTotalLeaveTaken"].ToString()),
                                EarnedLeave_Balance = (dr["EarnedLeave_Balance"] == DBNull.Value || dr["EarnedLeave_Balance"] == null || dr["EarnedLeave_Balance"] == "") ? "0" : Convert.ToString(dr["EarnedLeave_Balance"].ToString()),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StafftakenLeave = objStafftakenLeave });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee != null)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }


        public List<LeaveDiffrence> objLeaveDiffrence { get; set; }

        /// <summary>
        /// Returns, for one staff member and leave type from a start date, the day difference and
        /// applicable leave days computed by GetEarnedLeaveDaysDiffrence1. The method itself does
        /// no date arithmetic.
        /// </summary>
        public ResponseLeaveMasterBO GetEarnedLeaveDaysDiffrence(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name ends in 1 while the method name has no suffix;
                // GetEarnedLeaveDaysDiffrence2 calls a different procedure.
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetEarnedLeaveDaysDiffrence1", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<LeaveDiffrence> objLeaveDiffrence = new List<LeaveDiffrence>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // The column named Difference is copied into EarnedLeaveDayDifference,
                            // and both values become "0" when NULL.
                            objLeaveDiffrence.Add(new LeaveDiffrence
                            {
                                EarnedLeaveDayDifference = (dr["Difference"] == DBNull.Value || dr["Difference"] == null || dr["Difference"] == "") ? "0" : Convert.ToString(dr["Difference"].ToString()),
                                ApplicableLeavedays = (dr["ApplicableLeavedays"] == DBNull.Value || dr["ApplicableLeavedays"] == null || dr["ApplicableLeavedays"] == "") ? "0" : Convert.ToString(dr["ApplicableLeavedays"].ToString()),
                             
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { LeaveDiffrence = objLeaveDiffrence });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
       

        /// <summary>
        /// Same inputs as GetEarnedLeaveDaysDiffrence but sent to GetEarnedLeaveDaysDiffrence2. It
        /// returns applicable days together with total and taken leave rather than the day
        /// difference.
        /// </summary>
        public ResponseLeaveMasterBO GetEarnedLeaveDaysDiffrence2(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetEarnedLeaveDaysDiffrence2", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<LeaveDiffrence> objLeaveDiffrence = new List<LeaveDiffrence>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // Only ApplicableLeavedays has the DBNull guard. TotalLeave and
                            // totalTakenLeave go through plain string conversion, so a NULL in
                            // either arrives as "" rather than "0".
                            objLeaveDiffrence.Add(new LeaveDiffrence
                            {
                                ApplicableLeavedays = (dr["ApplicableLeavedays"] == DBNull.Value || dr["ApplicableLeavedays"] == null || dr["ApplicableLeavedays"] == "") ? "0" : Convert.ToString(dr["ApplicableLeavedays"].ToString()),
                                TotalLeave = Convert.ToString(dr["TotalLeave"].ToString()),
                                totalTakenLeave = Convert.ToString(dr["totalTakenLeave"])

                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { LeaveDiffrence = objLeaveDiffrence });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Checks whether the staff member already has leave in the given range through
        /// IsLeaveAlreadyApplyBetweenDate. Each returned row yields a LeaveDiffrence with only
        /// HowTakenLeave set. With rows, the reply carries the procedure's own code and message;
        /// with none, it is "0" and "Record not found".
        /// </summary>
        public ResponseLeaveMasterBO IsLeaveAlreadyApplyBetweenDate(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "IsLeaveAlreadyApplyBetweenDate", dsEmployee, StrDescTablename, objSpParameters);
                // The outputs are kept under different names here and reach the reply whenever
                // rows are returned.
                String outputCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String outputMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<LeaveDiffrence> objLeaveDiffrence = new List<LeaveDiffrence>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // HowTakenLeave falls back to "0" when the column is NULL.
                            objLeaveDiffrence.Add(new LeaveDiffrence
                            {
                                HowTakenLeave = (dr["HowTakenLeave"] == DBNull.Value || dr["HowTakenLeave"] == null || dr["HowTakenLeave"] == "") ? "0" : Convert.ToString(dr["HowTakenLeave"].ToString()),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { LeaveDiffrence = objLeaveDiffrence });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // A row-less result replaces the procedure's code with "0", so the @Rcode
                    // value is only seen when the procedure also returned rows.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = outputCode;
                        objResponseLeaveMasterBO.responseMessage = outputMessage;
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                // This catch does not return directly; it falls through to the final return, which
                // yields the same error object.
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Same check and mapping as IsLeaveAlreadyApplyBetweenDate, but through
        /// [AppDev].[IsLeaveAlreadyApplyBetweenDateForAll].
        /// </summary>
        public ResponseLeaveMasterBO IsLeaveAlreadyApplyBetweenDateForAll(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@FromDate", DbType.String, objLeaveMasterBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToDate", DbType.String, objLeaveMasterBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[AppDev].[IsLeaveAlreadyApplyBetweenDateForAll]", dsEmployee, StrDescTablename, objSpParameters);
                String outputCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String outputMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<LeaveDiffrence> objLeaveDiffrence = new List<LeaveDiffrence>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objLeaveDiffrence.Add(new LeaveDiffrence
                            {
                                HowTakenLeave = (dr["HowTakenLeave"] == DBNull.Value || dr["HowTakenLeave"] == null || dr["HowTakenLeave"] == "") ? "0" : Convert.ToString(dr["HowTakenLeave"].ToString()),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { LeaveDiffrence = objLeaveDiffrence });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = outputCode;
                        objResponseLeaveMasterBO.responseMessage = outputMessage;
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
            }
            return objResponseLeaveMasterBO;
        }
        public List<StaffLeaveList> objStaffLeaveList { get; set; }
        /// <summary>
        /// Lists staff leave applications through GetStaffLeaveList, filtered by Action and
        /// LeaveStatus, with Action choosing the other filters. "bystaff" adds the StaffId and
        /// "betweendate" adds a parsed date range. Every other value sends NULL for staff and both
        /// dates.
        /// </summary>
        public ResponseLeaveMasterBO GetStaffLeaveList(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is sent as given; only the checks below lower-case it, so the procedure
                // sees the caller's original casing.
                objSpParameters.Add("@Action", DbType.String, objLeaveMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@LeaveStatus", DbType.String, objLeaveMasterBO.LeaveStatus, ParameterDirection.Input);
                // The comparison lower-cases Action first, so "ByStaff" and "BYSTAFF" both match.
                // A null Action throws NullReferenceException, and the call returns code "0".
                if (objLeaveMasterBO.Action.ToLower() == "bystaff")
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                }
                else
                {
                    // For any action other than bystaff, @StaffId is sent as DBNull even if the
                    // request carries a staff id.
                    objSpParameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                // Only "betweendate" sends dates, and both are required there and must be
                // dd-MM-yyyy.
                if (objLeaveMasterBO.Action.ToLower() == "betweendate")
                {
                    // Each date is parsed and reordered to yyyy-MM-dd before sending; a missing or
                    // malformed one throws and returns code "0".
                    DateTime startDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // Non-betweendate actions send NULL dates, so the bystaff path here cannot be
                    // narrowed by date; the admin, secretary and report variants accept optional
                    // dates for it.
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffLeaveList", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // Id and StaffId must be non-NULL integers; the remaining 19 fields
                            // are text, with NULLs becoming "".
                            objStaffLeaveList.Add(new StaffLeaveList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                LeaveStatusRemarks = Convert.ToString(dr["LeaveStatusRemarks"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ApprovedDate = Convert.ToString(dr["ApprovedDate"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                ApprovedBy = Convert.ToString(dr["ApprovedBy"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StaffLeaveList = objStaffLeaveList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Admin-panel variant of GetStaffLeaveList through GetStaffLeaveList_AdminPanel, sending
        /// BranchId and LeaveTypeId on every call. Action again chooses the remaining filters. Here
        /// "bystaff" also sends an optional date range, and "betweendate" also sends the staff id.
        /// </summary>
        public ResponseLeaveMasterBO GetStaffLeaveList_AdminPanel(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objLeaveMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@LeaveStatus", DbType.String, objLeaveMasterBO.LeaveStatus, ParameterDirection.Input);
                // LeaveTypeId is always sent, whatever the action.
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                if (objLeaveMasterBO.Action.ToLower() == "bystaff")
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    // In the bystaff branch each date is optional: a null or empty value becomes
                    // DBNull, and a present value must parse as dd-MM-yyyy.
                    if (!string.IsNullOrEmpty(objLeaveMasterBO.FromDate))
                    {
                        DateTime startDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@FromDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objLeaveMasterBO.ToDate))
                    {
                        DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else if (objLeaveMasterBO.Action.ToLower() == "betweendate")
                {
                    // In betweendate both dates are required, unlike bystaff, and a missing one
                    // throws during ParseExact and returns code "0". The staff id from the request
                    // is sent as well.
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    DateTime startDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // Any other action, including an unrecognised one, sends NULL for staff and
                    // both dates, leaving branch, status and leave type as the filters.
                    objSpParameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
               
                // Rows map to the same StaffLeaveList shape as in GetStaffLeaveList, so the
                // procedure must return all 21 columns named there.
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffLeaveList_AdminPanel", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objStaffLeaveList.Add(new StaffLeaveList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                LeaveStatusRemarks = Convert.ToString(dr["LeaveStatusRemarks"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ApprovedDate = Convert.ToString(dr["ApprovedDate"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                StaffType = Convert.ToString(dr["StaffType"]), 
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]), 
                                ApprovedBy = Convert.ToString(dr["ApprovedBy"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StaffLeaveList = objStaffLeaveList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Secretary-panel variant built parameter for parameter like GetStaffLeaveList_AdminPanel,
        /// differing only in calling GetStaffLeaveList_SecretaryPanel. A change to the parameter
        /// block of one method is not picked up by the other.
        /// </summary>
        public ResponseLeaveMasterBO GetStaffLeaveList_SecretaryPanel(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objLeaveMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@LeaveStatus", DbType.String, objLeaveMasterBO.LeaveStatus, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                // Same action rules as the admin panel: bystaff with optional dates, betweendate
                // with required dates, and anything else with NULL staff and dates.
                if (objLeaveMasterBO.Action.ToLower() == "bystaff")
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    if (!string.IsNullOrEmpty(objLeaveMasterBO.FromDate))
                    {
                        DateTime startDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@FromDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objLeaveMasterBO.ToDate))
                    {
                        DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else if (objLeaveMasterBO.Action.ToLower() == "betweendate")
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    DateTime startDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Only the procedure name separates this call from the admin-panel method.
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffLeaveList_SecretaryPanel", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objStaffLeaveList.Add(new StaffLeaveList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                LeaveStatusRemarks = Convert.ToString(dr["LeaveStatusRemarks"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ApprovedDate = Convert.ToString(dr["ApprovedDate"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                ApprovedBy = Convert.ToString(dr["ApprovedBy"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StaffLeaveList = objStaffLeaveList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Report variant of the admin-panel leave list with the same Action rules, calling
        /// GetStaffLeaveReport_AdminUserPanelByAppDev. Each row also carries TotalLeave,
        /// TotalTakenLeave and the month of FromDate.
        /// </summary>
        public ResponseLeaveMasterBO GetStaffLeaveReport_AdminUserPanel(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Action", DbType.String, objLeaveMasterBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@LeaveStatus", DbType.String, objLeaveMasterBO.LeaveStatus, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                if (objLeaveMasterBO.Action.ToLower() == "bystaff")
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    if (!string.IsNullOrEmpty(objLeaveMasterBO.FromDate))
                    {
                        DateTime startDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@FromDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objLeaveMasterBO.ToDate))
                    {
                        DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                }
                else if (objLeaveMasterBO.Action.ToLower() == "betweendate")
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    DateTime startDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    DateTime endDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    objSpParameters.Add("@FromDate", DbType.String, startDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, endDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffLeaveReport_AdminUserPanelByAppDev", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // TotalLeave is read as an int through its text: a NULL gives 0, but
                            // text that is not a whole number, such as "6.5", throws
                            // FormatException. TotalTakenLeave stays text, with NULL as "0".
                            // FromDateAfterconvert is the month number and needs a non-NULL
                            // FromDate.
                            objStaffLeaveList.Add(new StaffLeaveList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                StaffCode = Convert.ToString(dr["StaffCode"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                LeaveAddress = Convert.ToString(dr["LeaveAddress"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                LeaveStatusRemarks = Convert.ToString(dr["LeaveStatusRemarks"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                ApprovedDate = Convert.ToString(dr["ApprovedDate"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                Remarks = Convert.ToString(dr["Remarks"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                ApprovedBy = Convert.ToString(dr["ApprovedBy"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                                TotalLeave = (dr["TotalLeave"] == DBNull.Value || dr["TotalLeave"] == null) ? 0 : Convert.ToInt32(dr["TotalLeave"].ToString()),
                                TotalTakenLeave = (dr["TotalTakenLeave"] == DBNull.Value || dr["TotalTakenLeave"] == null) ? "0" : Convert.ToString(dr["TotalTakenLeave"].ToString()),
                                FromDateAfterconvert = Convert.ToDateTime(dr["FromDate"]).Month.ToString(),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StaffLeaveList = objStaffLeaveList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Approves or cancels several leave applications in one call. The Id of each entry in the
        /// request's LeaveTypeList is packed into a one-column table and sent as a table-valued
        /// parameter to ApproveorCancelStaffLeave_BulkApprove, together with status, remarks and
        /// the acting user. The reply carries only the procedure's code and message.
        /// </summary>
        public ResponseLeaveMasterBO ApproveorCancelStaffLeave(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                // The table has a single column named LeaveId; since no type is given, DataTable
                // creates it as a string column.
                DataTable dtLeaveId = new DataTable();
                    dtLeaveId.Columns.Add("LeaveId");
                // Each entry's Id fills one LeaveId row. A null LeaveTypeList throws
                // NullReferenceException and returns code "0", while an empty list sends an empty
                // table.
                foreach (var item in objLeaveMasterBO.LeaveTypeList)
                {
                    // Rows.Add with one value fills the single column; a repeated Id is sent
                    // twice, because nothing here removes duplicates.
                    dtLeaveId.Rows.Add(item.Id);
                }
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured sends the DataTable as a table-valued
                // parameter, so its column layout must match the user-defined table type declared
                // for @lstLeaveId.
                objSpParameters.AddSQL("@lstLeaveId", SqlDbType.Structured, dtLeaveId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@LeaveStatusRemarks", DbType.String, objLeaveMasterBO.Remarks, ParameterDirection.Input);
                objSpParameters.Add("@LeaveStatus", DbType.String, objLeaveMasterBO.LeaveStatus, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the outputs are read; no rows come back from this call.
                objCmdExecuter.ExecuteDBQuery(CommandType.StoredProcedure, "ApproveorCancelStaffLeave_BulkApprove", objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = Reccode;
                objResponseLeaveMasterBO.responseMessage = Retmessage;
                objResponseLeaveMasterBO.responseObject = null;
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Saves, updates or reads a staff member's assigned leave balance through
        /// SP_GetUpdateSaveAssignLeave, with Action choosing the mode. Every mode runs the same
        /// procedure and maps any returned rows to StaffLeaveList. With rows, the reply carries the
        /// procedure's code and message; with none, it is "0" and "Record not found", even after a
        /// save or update.
        /// </summary>
        public ResponseLeaveMasterBO GetUpdateSaveAssignLeave(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                string[] StrDescTablename = new string[] { "CategoryList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is sent unchanged, and each branch below adds all nine other parameters
                // so the procedure receives every one in each mode. An action other than save,
                // update or get sends only @Action and the outputs.
                objSpParameters.Add("@Action", DbType.String, objLeaveMasterBO.Action, ParameterDirection.Input);
                // Lower-casing makes the match case-insensitive, and a null Action throws and
                // returns code "0".
                if (objLeaveMasterBO.Action.ToLower() == "save")
                {
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@LeaveBalance", DbType.Int32, objLeaveMasterBO.LeaveBalance, ParameterDirection.Input);
                    objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objLeaveMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // In save mode UpdatedBy, LastIpAddress and Id are sent as NULL, and CreatedBy
                    // with the GetIPAddress value identify the author.
                    objSpParameters.Add("@UpdatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LastIpAddress", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objLeaveMasterBO.Action.ToLower() == "update")
                {
                    // Update mode identifies the row by Id and records UpdatedBy, while IpAddress,
                    // LastIpAddress and CreatedBy go as NULL.
                    objSpParameters.Add("@LeaveBalance", DbType.Int32, objLeaveMasterBO.LeaveBalance, ParameterDirection.Input);
                    objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, objLeaveMasterBO.UpdatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.String, objLeaveMasterBO.Id, ParameterDirection.Input);
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LastIpAddress", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                }
                else if (objLeaveMasterBO.Action.ToLower() == "get")
                {
                    // Get mode sends only the staff, branch and leave type filters, with every
                    // write field NULL.
                    objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LastIpAddress", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LeaveBalance", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet is used in all three modes, so a save or update can also return
                // the resulting rows for mapping below.
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetUpdateSaveAssignLeave", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<StaffLeaveList> objStaffLeaveList = new List<StaffLeaveList>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            // Id, BranchId, StaffId, LeaveTypeId and LeaveBalance are read as
                            // integers and must be non-NULL; the names are text.
                            objStaffLeaveList.Add(new StaffLeaveList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                LeaveTypeId = Convert.ToInt32(dr["LeaveTypeId"]),
                                LeaveBalance = Convert.ToInt32(dr["LeaveBalance"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                            });
                        }
                    }
                    // In every mode, including save and update, the returned rows are wrapped as
                    // StaffLeaveList entries on the single LeaveMasterBO.
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { StaffLeaveList = objStaffLeaveList });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // With at least one row, the procedure's own code and message are passed on.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = Reccode;
                        objResponseLeaveMasterBO.responseMessage = Retmessage;
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        public List<LeaveReport> objLeaveReport { get; set; }
        public List<StaffList1> objStaffList1 { get; set; }
        /// <summary>
        /// Builds a per-staff leave ledger for a branch, staff member and leave type from
        /// GetStaffLeaveRecord1, where table 0 lists staff header details and table 1 lists leave
        /// rows. For each staff member and leave type name, the leave rows are walked in the order
        /// returned, and a running remaining balance is written into a new RemaingLeave column.
        /// Both tables are then mapped to LeaveReport and StaffList1 lists on one wrapper object.
        /// </summary>
        public ResponseLeaveMasterBO GetStaffLeaveRecord(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                // Table 0 is the staff list and table 1 the leave list here;
                // GetStaffLeaveEntitlementReport uses the opposite order.
                string[] StrDescTablename = new string[] { "StaffList", "LeaveList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffLeaveRecord1", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Running-balance state shared by the loops below. TotalLeave is the balance
                // before the current row, openingBalance the row's duration, consumeBalance the
                // balance after it, and dummyCount the position within the current staff and leave
                // type group.
                double TotalLeave = 0;
                double openingBalance = 0;
                double consumeBalance = 0;
                int dummyCount = 0;
                int dummyStaffId = 0;
                string dummyDayCompare = "";
                List<LeaveReport> objLeaveReport = new List<LeaveReport>();
                List<StaffList1> objStaffList1 = new List<StaffList1>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[1].Rows.Count > 0)
                    {
                        // The added column has no type given, so DataTable makes it a string
                        // column and every value written to it is text.
                        dsEmployee.Tables[1].Columns.Add("RemaingLeave");
                        // The outer loop takes each row in turn as the key of a group, made of its
                        // StaffId and LeaveTypeName.
                        foreach (DataRow orw in dsEmployee.Tables[1].Rows)
                        {
                            dummyStaffId = Convert.ToInt32(orw["StaffId"]);
                            // LeaveTypeName is compared with ordinal string equality, so names
                            // differing only in case or spacing form separate groups with separate
                            // balances.
                            dummyDayCompare = Convert.ToString(orw["LeaveTypeName"]);
                            // Resetting the counter makes the first matching row start from its
                            // own TotalLeave instead of the previous group's balance.
                            dummyCount = 0;
                            // The inner loop walks the whole table and processes only rows with
                            // the same staff and leave type name, in table order. Every outer row
                            // of the same group repeats the same walk and writes the same values,
                            // so the result equals one pass per group.
                            foreach (DataRow drw in dsEmployee.Tables[1].Rows)
                            {
                                if (dummyStaffId == Convert.ToInt32(drw["StaffId"]) && dummyDayCompare == Convert.ToString(drw["LeaveTypeName"]))
                                {
                                    // The first matching row starts from the entitlement in its
                                    // TotalLeave column; later rows start from the balance left by
                                    // the row before.
                                    if (dummyCount == 0)
                                    {
                                        TotalLeave = Convert.ToDouble(drw["TotalLeave"]);
                                    }
                                    else
                                    {
                                        // consumeBalance here is always the value just written for
                                        // the previous matching row of the same group, because
                                        // dummyCount is above zero only after that write.
                                        TotalLeave = consumeBalance;
                                    }
                                    openingBalance = Convert.ToDouble(drw["LeaveDuration"]);
                                    // For example, one staff member with type "CL", TotalLeave 12
                                    // and durations 2, 1.5 and 3 in table order gets remaining
                                    // values 10, 8.5 and 5.5. The balance can go below zero,
                                    // because no lower limit is applied.
                                    consumeBalance = TotalLeave - openingBalance;
                                    // The balance is written as text using the current culture, so
                                    // 8.5 appears as "8,5" under a culture with a comma decimal
                                    // separator.
                                    drw["RemaingLeave"] = Convert.ToString(consumeBalance);
                                    dummyCount = dummyCount + 1;
                                }
                            }
                        }
                        // Mapping runs after all balances are written, so every LeaveReport
                        // carries its final RemaingLeave.
                        foreach (DataRow dr in dsEmployee.Tables[1].Rows)
                        {
                            objLeaveReport.Add(new LeaveReport
                            {
                                StaffId = Convert.ToString(dr["StaffId"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                ApplyDate = Convert.ToString(dr["ApplyDate"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                                TotalLeave = Convert.ToString(dr["TotalLeave"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                RemaingLeave = Convert.ToString(dr["RemaingLeave"]),
                            });
                        }
                    }
                    // Staff header rows are mapped independently of the leave rows, so a staff
                    // member with no leave rows still appears in this list.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objStaffList1.Add(new StaffList1
                            {
                                StaffId = Convert.ToString(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                EmpId = Convert.ToString(dr["EmpId"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    // Both lists go onto one wrapper: the ledger in leaveReport and the headers in
                    // staffList1.
                    lst.Add(new LeaveMasterBO() { leaveReport = objLeaveReport, staffList1 = objStaffList1 });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // The code depends on table 0, the staff list. A staff row with no leave rows
                    // still gives "1", while leave rows without any staff row give "0", "Record
                    // not found" and RecordCount 0.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        // RecordCount is the sum of both tables, so 1 staff row and 6 leave rows
                        // give 7.
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count + dsEmployee.Tables[1].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
        /// <summary>
        /// Builds a leave entitlement report for several staff members at once. The requested staff
        /// ids go to GetStaffLeaveEntitlementReport as a table-valued parameter, along with branch,
        /// staff type, category and leave type. Leave rows in table 0 then get a running
        /// RemaingLeave per staff member and ShortLeaveName. "CL" starts from FirstHalf or
        /// SecondHalf, other names start from TotalLeave, and "LWP" rows always show "0".
        /// </summary>
        public ResponseLeaveMasterBO GetStaffLeaveEntitlementReport(LeaveMasterBO objLeaveMasterBO)
        {
            ResponseLeaveMasterBO objResponseLeaveMasterBO = null;
            try
            {
                // One-column table of staff ids; the column is string-typed because no type is
                // given, and each StaffIdList entry adds one row.
                DataTable dt = new DataTable();
                dt.Columns.Add("StaffId");
                // A null StaffIdList throws NullReferenceException and returns code "0"; an empty
                // list sends an empty table.
                foreach (var item in objLeaveMasterBO.StaffIdList)
                {
                    // Duplicate ids in StaffIdList are added as separate rows, since nothing here
                    // removes them.
                    dt.Rows.Add(item.StaffId);
                }
                Hashtable objHashTable = new Hashtable();
                CommandExecutor objCmdExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsEmployee = new DataSet();
                // Here the leave rows are table 0 and the staff headers are table 1, the reverse
                // of GetStaffLeaveRecord.
                string[] StrDescTablename = new string[] { "LeaveList", "StaffList" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                // Sent as a table-valued parameter named @StaffId, so the procedure receives a set
                // of ids rather than one.
                objSpParameters.AddSQL("@StaffId", SqlDbType.Structured, dt, ParameterDirection.Input);                
                objSpParameters.Add("@Stafftype", DbType.String, objLeaveMasterBO.Stafftype, ParameterDirection.Input);
                // StaffCategoryid feeds a parameter named @StaffCategory here, while
                // GetLeaveSummary sends it as @StaffCategoryId.
                objSpParameters.Add("@StaffCategory", DbType.Int32, objLeaveMasterBO.StaffCategoryid, ParameterDirection.Input);
                objSpParameters.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCmdExecuter.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffLeaveEntitlementReport", dsEmployee, StrDescTablename, objSpParameters);
                String Reccode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String Retmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Same running-balance state as in GetStaffLeaveRecord, grouped here by StaffId
                // and ShortLeaveName.
                double TotalLeave = 0;
                double openingBalance = 0;
                double consumeBalance = 0;
                int dummyCount = 0;
                int dummyStaffId = 0;
                string dummyDayCompare = "";
                List<LeaveReport> objLeaveReport = new List<LeaveReport>();
                List<StaffList1> objStaffList1 = new List<StaffList1>();
                if (dsEmployee != null)
                {
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        // RemaingLeave receives the computed balance and isChecked marks rows
                        // already processed. Both are string columns that start as DBNull, which
                        // Convert.ToString reads as "".
                        dsEmployee.Tables[0].Columns.Add("RemaingLeave");
                        dsEmployee.Tables[0].Columns.Add("isChecked");
                        foreach (DataRow orw in dsEmployee.Tables[0].Rows)
                        {
                            // The outer row fixes the group key. For CL it also fixes the
                            // allowance: its CurrentHalf decides which column every row in the
                            // group starts from.
                            dummyStaffId = Convert.ToInt32(orw["StaffId"]);
                            // ShortLeaveName is compared with exact, case-sensitive string
                            // equality, so only "CL" and "LWP" written exactly so take the special
                            // paths below.
                            dummyDayCompare = Convert.ToString(orw["ShortLeaveName"]);
                     
                            dummyCount = 0;
                            // Rows already marked by an earlier walk are skipped as outer rows, so
                            // each group is processed once, by its first row in table order.
                            if (Convert.ToString(orw["isChecked"]) != "y")
                            {
                                foreach (DataRow drw in dsEmployee.Tables[0].Rows)
                                {
                                    // A row joins the walk only if it matches the staff id and
                                    // ShortLeaveName and is not yet marked. The outer row matches
                                    // itself, so it is marked in the same walk.
                                    if (dummyStaffId == Convert.ToInt32(drw["StaffId"]) && dummyDayCompare == Convert.ToString(drw["ShortLeaveName"]) && Convert.ToString(drw["isChecked"]) == "")
                                    {
                                        // On the first row of the group the starting allowance is
                                        // chosen; later rows continue from the previous row's
                                        // balance.
                                        if (dummyCount == 0)
                                        {
                                            
                                            // The CL check and the CurrentHalf check read the
                                            // outer row, not the matching row. ShortLeaveName is
                                            // the same across the group anyway, but CurrentHalf is
                                            // taken only from the group's first row.
                                            if (Convert.ToString(orw["ShortLeaveName"]) == "CL")
                                            {
                                               
                                                // "FH" starts from the FirstHalf column, and any
                                                // other CurrentHalf value, including empty, starts
                                                // from SecondHalf. For example, CL with CurrentHalf
                                                // "FH", FirstHalf 6 and durations 1 and 2 gives
                                                // remaining values 5 and 3.
                                                if (Convert.ToString(orw["CurrentHalf"]) == "FH")
                                                {
                                                    TotalLeave = Convert.ToDouble(drw["FirstHalf"]);
                                                }
                                                else
                                                {
                                                    TotalLeave = Convert.ToDouble(drw["SecondHalf"]);
                                                }
                                            }
                                            else
                                            {
                                                // Any other short name starts from TotalLeave, so a
                                                // type with TotalLeave 15 and a single 3-day row
                                                // leaves 12.
                                                TotalLeave = Convert.ToDouble(drw["TotalLeave"]);                                                
                                            }

                                        }
                                        else
                                        {
                                            // Continuing from consumeBalance chains the rows of
                                            // one group; that value was set by the previous row of
                                            // this same walk.
                                            TotalLeave = consumeBalance;
                                        }
                                        // Durations are read as doubles, so a half day of 0.5
                                        // reduces the balance by exactly 0.5. A NULL duration
                                        // throws InvalidCastException and fails the whole call.
                                        openingBalance = Convert.ToDouble(drw["LeaveDuration"]);                                      
                                        consumeBalance = TotalLeave - openingBalance;
                                        // For LWP rows the displayed remainder is always "0",
                                        // though the running value is still computed and carried
                                        // to the next row of the group.
                                        if (Convert.ToString(orw["ShortLeaveName"]) == "LWP") {
                                            drw["RemaingLeave"] = "0";
                                        }
                                        else
							            {
                                            drw["RemaingLeave"] = Convert.ToString(consumeBalance);
                                        }
                                        // Marking the row keeps later outer rows of the same group
                                        // from walking it again.
                                        drw["isChecked"] = "y";
                                        dummyCount = dummyCount + 1;                                        
                                    }
                                }
                            }
                        }
                        // Mapping follows the walk, so each LeaveReport gets its final
                        // RemaingLeave together with the FirstHalf and SecondHalf allowances and
                        // the status remarks.
                        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
                        {
                            objLeaveReport.Add(new LeaveReport
                            {
                                StaffId = Convert.ToString(dr["StaffId"]),
                                LeaveStatus = Convert.ToString(dr["LeaveStatus"]),
                                LeaveStatusRemarks = Convert.ToString(dr["LeaveStatusRemarks"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                LeaveTypeName = Convert.ToString(dr["LeaveTypeName"]),
                                LeaveSession = Convert.ToString(dr["LeaveSession"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                ApplyDate = Convert.ToString(dr["ApplyDate"]),
                                LeaveDuration = Convert.ToString(dr["LeaveDuration"]),
                                TotalLeave = Convert.ToString(dr["TotalLeave"]),
                                LeaveDayType = Convert.ToString(dr["LeaveDayType"]),
                                RemaingLeave = Convert.ToString(dr["RemaingLeave"]),
                                FirstHalf  = Convert.ToString(dr["FirstHalf"]),
                                SecondHalf  = Convert.ToString(dr["SecondHalf"])
                            });
                        }
                    }
                    // Staff headers from table 1 are mapped independently and appear even for
                    // staff with no leave rows.
                    if (dsEmployee.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployee.Tables[1].Rows)
                        {
                            objStaffList1.Add(new StaffList1
                            {
                                StaffId = Convert.ToString(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                EmpId = Convert.ToString(dr["EmpId"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            });
                        }
                    }
                    List<LeaveMasterBO> lst = new List<LeaveMasterBO>();
                    lst.Add(new LeaveMasterBO() { leaveReport = objLeaveReport, staffList1 = objStaffList1 });
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseObject = lst;
                    // Unlike GetStaffLeaveRecord, the code and RecordCount depend only on the
                    // leave rows in table 0. Staff headers alone give code "0", an empty
                    // leaveReport and a filled staffList1.
                    if (dsEmployee.Tables[0].Rows.Count > 0)
                    {
                        objResponseLeaveMasterBO.responseCode = "1";
                        objResponseLeaveMasterBO.responseMessage = "Show Record";
                        objResponseLeaveMasterBO.RecordCount = dsEmployee.Tables[0].Rows.Count;
                    }
                    else
                    {
                        objResponseLeaveMasterBO.responseCode = "0";
                        objResponseLeaveMasterBO.responseMessage = "Record not found";
                        objResponseLeaveMasterBO.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                    objResponseLeaveMasterBO.responseCode = "0";
                    objResponseLeaveMasterBO.responseMessage = "Returning value is null";
                    objResponseLeaveMasterBO.responseObject = null;
                    return objResponseLeaveMasterBO;
                }
            }
            catch (Exception ex)
            {
                objResponseLeaveMasterBO = new ResponseLeaveMasterBO();
                objResponseLeaveMasterBO.responseCode = "0";
                objResponseLeaveMasterBO.responseMessage = ex.Message;
                objResponseLeaveMasterBO.responseObject = null;
                return objResponseLeaveMasterBO;
            }
            return objResponseLeaveMasterBO;
        }
    }
}
