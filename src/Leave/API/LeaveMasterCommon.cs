/*
 * Reads leave types and a leave count for a date range, and saves a staff leave application, each
 * through one stored procedure run by the data-access command executor. Every method reads the
 * connection string from the application-wide Setting hashtable in the current HTTP context, so
 * calls need a live request. Each method adds its input parameters plus the @Rcode and @Rmessage
 * output parameters, runs the procedure, and then copies the outputs and any rows into a
 * ResponseClass. Incoming dates arrive as day-month-year text and are rewritten as year-month-day
 * before they are sent. Any exception is caught and returned as response code "0" with the
 * exception message.
 */
using BusinessLayer.Leave.BO;
using BusinessLayer.CommonClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using CommandExecutor = dal.CommandExecutor;


namespace BusinessLayer.Leave.API
{

    public class LeaveMasterCommon
    {

        #region Instance
        /// <summary>
        /// The single shared instance, kept in a static field once it is first created.
        /// </summary>
        private static LeaveMasterCommon objLeaveMaster;
        public static LeaveMasterCommon _getInstance
        {
            get
            {
                // Lazy creation: the first read builds the object and later reads return the same
                // one. This works because every method keeps its working data in locals, so the
                // instance holds no per-call state.
                if (objLeaveMaster == null)
                {
                    objLeaveMaster = new LeaveMasterCommon();
                }
                return objLeaveMaster;
            }

            #endregion
        }
        #region GetLeaveType
        public ResponseClass<LeaveTypeList> GetLeaveTypeNew(LeaveMasterCommonBO objLeaveMasterBO)
        {
            ResponseClass<LeaveTypeList> ResultObjBO = new ResponseClass<LeaveTypeList>();

            try
            {
                // Setting comes from application state through HttpContext.Current. With no
                // current request that is null, and the call drops into the catch block.
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmDB = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The name for the single result table the procedure is expected to return; its
                // rows are read back by position through Tables[0].
                string[] tableNames = { "Leave Type List" };
                dal.SpParameters pList = new dal.SpParameters(dal.RdbmsType.SqlServer);

                //ID Param
                pList.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);

                //Errer Ouput Param
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills ds with the procedure's result set. The @Rcode and @Rmessage values can be
                // read from pList only after this call returns.
                cmDB.ExecuteDataSet(CommandType.StoredProcedure, "[Quaretia].[GetLeaveTypeNew]", ds, tableNames, pList);

                //Output Param Values
                string Rcode = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                // Created before the row check so that the empty-result branches still return an
                // empty list rather than null.
                List<LeaveTypeList> List = new List<LeaveTypeList>();
                if (ds != null)
                {
                    // The procedure's Rcode is not checked here; a non-empty first table alone
                    // counts as success.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtrow in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull Id, which ends in the catch.
                            // Convert.ToString turns a DBNull name into an empty string.
                            List.Add(new LeaveTypeList
                            {
                                Id = Convert.ToInt32(dtrow["Id"]),
                                LeaveTypeName = Convert.ToString(dtrow["LeaveTypeName"]),
                            });


                        }
                        ResultObjBO.responseCode = Rcode;
                        ResultObjBO.responseMessage = Rmessage;
                        ResultObjBO.recordCount = List.Count;
                        ResultObjBO.responseObject = List;
                    }
                    else
                    {
                        ResultObjBO.responseCode = "0";
                        ResultObjBO.responseMessage = "Record not found";
                        ResultObjBO.recordCount = 0;
                        ResultObjBO.responseObject = List;
                    }
                }
                else
                {
                    ResultObjBO.responseCode = "0";
                    ResultObjBO.responseMessage = "Record not found";
                    ResultObjBO.recordCount = 0;
                    ResultObjBO.responseObject = List;
                }
            }
            catch (Exception ex)
            {
                // On failure, responseObject is null rather than an empty list and recordCount is
                // not set, so callers must handle a null list.
                ResultObjBO.responseCode = "0";
                ResultObjBO.responseMessage = ex.Message;
                ResultObjBO.responseObject = null;
                return ResultObjBO;
            }

            return ResultObjBO;
        }
        #endregion
        #region GetCheckLeaveStatusForAppliedDate
        public ResponseClass<LeaveApplyCount> GetCheckLeaveStatusForAppliedDate(LeaveMasterCommonBO objLeaveMasterBO)
        {
            ResponseClass<LeaveApplyCount> ResultObjBO = new ResponseClass<LeaveApplyCount>();

            try
            {
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmDB = new CommandExecutor((string)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "Leave Count List" };
                dal.SpParameters pList = new dal.SpParameters(dal.RdbmsType.SqlServer);

                //ID Param
                pList.Add("@BranchId", DbType.Int32, objLeaveMasterBO.BranchId, ParameterDirection.Input);
                pList.Add("@StaffId", DbType.Int32, objLeaveMasterBO.StaffId, ParameterDirection.Input);
                pList.Add("@LeaveTypeId", DbType.Int32, objLeaveMasterBO.LeaveTypeId, ParameterDirection.Input);
               
                // ParseExact accepts only a two-digit day, two-digit month and four-digit year
                // joined by hyphens. Any other shape, or a null string, throws, and the catch
                // reports it as code "0" with the exception text.
                DateTime FromDate = DateTime.ParseExact(objLeaveMasterBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime ToDate = DateTime.ParseExact(objLeaveMasterBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);

                // Dates are sent as yyyy-MM-dd strings rather than date parameters, so the
                // day-month-year input is reordered to year-month-day before it reaches the
                // procedure.
                pList.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                pList.Add("@FromDateStatus", DbType.String, objLeaveMasterBO.FromDateStatus, ParameterDirection.Input);
                pList.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                pList.Add("@ToDateStatus", DbType.String, objLeaveMasterBO.ToDateStatus, ParameterDirection.Input);

                //Errer Ouput Param
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmDB.ExecuteDataSet(CommandType.StoredProcedure, "[Quaretia].[GetCheckLeaveStatusForAppliedDate]", ds, tableNames, pList);

                //Output Param Values
                string Rcode = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                List<LeaveApplyCount> List = new List<LeaveApplyCount>();
                // Unlike GetLeaveTypeNew, this method checks @Rcode. The Int16 output converts to
                // text such as "1", and any other value returns code "0" with the procedure's own
                // message and an empty list.
                if (Rcode == "1")
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                            // Only the first row is read, even if more come back. Math.Round on a
                            // decimal rounds halves to even, so 2.75 becomes 2.8 and 2.65 becomes
                            // 2.6. A DBNull count throws and goes to the catch.
                            List.Add(new LeaveApplyCount
                            {
                                LeaveCount = Math.Round(Convert.ToDecimal(ds.Tables[0].Rows[0]["LeaveCount"]), 1),
                            });


                        ResultObjBO.responseCode = Rcode;
                        ResultObjBO.responseMessage = Rmessage;
                        ResultObjBO.recordCount = 1;
                        ResultObjBO.responseObject = List;
                    }
                    else
                    {
                        ResultObjBO.responseCode = "0";
                        ResultObjBO.responseMessage = "Record not found";
                        ResultObjBO.recordCount = 0;
                        ResultObjBO.responseObject = List;
                    }
                }
                else
                {
                    ResultObjBO.responseCode = "0";
                    ResultObjBO.responseMessage = Rmessage;
                    ResultObjBO.recordCount = 0;
                    ResultObjBO.responseObject = List;
                }
            }
            catch (Exception ex)
            {
                // As in GetLeaveTypeNew, a failure returns a null responseObject and leaves
                // recordCount unset.
                ResultObjBO.responseCode = "0";
                ResultObjBO.responseMessage = ex.Message;
                ResultObjBO.responseObject = null;
                return ResultObjBO;
            }

            return ResultObjBO;
        }
        #endregion

        #region SaveCommonLeave
        public ResponseClass<StaffCommonLeaveBO> SaveCommonLeave(StaffCommonLeaveBO objStaffCommonLeave)
        {
            ResponseClass<StaffCommonLeaveBO> ResultObjBO = new ResponseClass<StaffCommonLeaveBO>();

            try
            {
                Hashtable Setting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmDB = new CommandExecutor((string)Setting["ConnectionString"], true);

                dal.SpParameters pList = new dal.SpParameters(dal.RdbmsType.SqlServer);

                pList.Add("@LeaveTypeId", DbType.Int32, objStaffCommonLeave.LeaveTypeId, ParameterDirection.Input);
                pList.Add("@BranchId", DbType.Int32, objStaffCommonLeave.BranchId, ParameterDirection.Input);
                pList.Add("@StaffId", DbType.Int32, objStaffCommonLeave.StaffId, ParameterDirection.Input);
                pList.Add("@Session", DbType.String, objStaffCommonLeave.Session, ParameterDirection.Input);
                
                // Both dates are parsed before the procedure runs, so a malformed date stops the
                // save before anything is sent to the database.
                DateTime FromDate = DateTime.ParseExact(objStaffCommonLeave.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime ToDate = DateTime.ParseExact(objStaffCommonLeave.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);


                pList.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                pList.Add("@FromDateStatus", DbType.String, objStaffCommonLeave.FromDateStatus, ParameterDirection.Input);
                pList.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                pList.Add("@ToDateStatus", DbType.String, objStaffCommonLeave.ToDateStatus, ParameterDirection.Input);
                pList.Add("@Attachment", DbType.String, objStaffCommonLeave.Attachment, ParameterDirection.Input);
                pList.Add("@AttachmentType", DbType.String, objStaffCommonLeave.AttachmentType, ParameterDirection.Input);
                pList.Add("@LeaveDuration", DbType.String, objStaffCommonLeave.LeaveDuration, ParameterDirection.Input);
                pList.Add("@Reason", DbType.String, objStaffCommonLeave.Reason, ParameterDirection.Input);
                pList.Add("@CreatedBy", DbType.Int32, objStaffCommonLeave.CreatedBy, ParameterDirection.Input);
                // The IP address is taken at call time from CommonMethods.GetIPAddress, not from
                // the input object.
                pList.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                //Errer Ouput Param
                pList.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pList.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without filling a DataSet; only the output
                // parameters come back.
                cmDB.ExecuteDBQuery(CommandType.StoredProcedure, "[SchoolApp].[SaveCommonStaffLeave]", pList);

                //Output Param Values
                string Rcode = Convert.ToString(pList.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(pList.GetOutputParamValue("@Rmessage"));
                ResultObjBO.responseMessage = Rmessage;
                ResultObjBO.responseCode = Rcode;
                var list = new List<StaffCommonLeaveBO>();
                // Rcode "1" sets recordCount to 1. Any other code from the procedure is passed on
                // as it is, not forced to "0", and recordCount is set to 0.
                if (Rcode == "1")
                {
                    ResultObjBO.responseCode = Rcode;
                    ResultObjBO.recordCount = 1;
                    ResultObjBO.responseObject = list;
                    ResultObjBO.responseMessage = Rmessage;

                   
                }
                else
                {
                    ResultObjBO.responseObject = list;
                    ResultObjBO.responseCode = Rcode;
                    ResultObjBO.recordCount = 0;
                    ResultObjBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace StackTrace = new System.Diagnostics.StackTrace();
                // Exceptions return code "0" and the exception message, but responseObject and
                // recordCount are not set on this path.
                ResultObjBO.responseCode = "0";
                ResultObjBO.responseMessage = ex.Message;
            }
            return ResultObjBO;
        }
        #endregion


    }
}
