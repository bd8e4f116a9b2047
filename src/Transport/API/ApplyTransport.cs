/*
 * Saves, reads, lists, deletes or updates the status of transport applications through a single
 * stored procedure chosen by an action string. The requested action decides which input parameters
 * carry values taken from the request's list and which are sent as DBNull, and the status code and
 * message output parameters are appended for every action. Rows returned by the procedure become
 * ApplyTransportList entries, wrapped in a single ApplyTransportBO in the response. Errors are
 * caught and reported as response code "0" with the exception message, so callers always receive a
 * response object.
 */
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class ApplyTransport
    {
        /// <summary>
        /// Single shared instance, created lazily by the property below.
        /// </summary>
        private static ApplyTransport applyTransport;

        /// <summary>
        /// Builds the instance on first access and returns that same object afterwards.
        /// </summary>
        public static ApplyTransport _getInstance
        {
            get
            {
                if (applyTransport == null)
                {

                    applyTransport = new ApplyTransport();


                }
                return applyTransport;
            }
        }

        //--Propertise-------------------
        public List<ApplyTransportList> objApplyTransportList { get; set; }
        //--Method for Save-------------------
        public ResponseApplyTransportBO AddGetApplyTransport(ApplyTransportBO objApplyTransportBO)
        {

            // Created before the try block, so the catch block and the final return work with this
            // same object.
            ResponseApplyTransportBO objResponse = new ResponseApplyTransportBO();
            try
            {
                DataSet dsResult = new DataSet();
                DataTable dtResult = new DataTable();
                Hashtable htEval = new Hashtable();
                // Requires HttpContext.Current and an application "Setting" Hashtable holding
                // "ConnectionString"; a missing entry throws and is reported through the catch
                // block.
                var dbConnectionStrings = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor dbCmdExecutor = new CommandExecutor(dbConnectionStrings, true);
                DataSet dsApplyTransport = new DataSet();
                string[] TableName = new string[1];
                // One name is supplied because a single result set is read back.
                TableName[0] = "ApplyTransport";
                SpParameters oParam = new SpParameters(RdbmsType.SqlServer);
                // The action is sent as given, while the branches below compare it in lower case,
                // so "Save" and "save" take the same path.
                oParam.Add("@Action", DbType.String, objApplyTransportBO.Action, ParameterDirection.Input);

                // These defaults are what the procedure receives when applyTransportList is empty,
                // e.g. BranchId 0 and an empty status.
                string strStatus = ""; string strApplyDate = "";
                int iBranchId = 0; int iApplyId = 0; int iStudentId = 0; int iTransportId = 0;
                // A null Action makes ToLower throw, which ends in the catch block with code "0";
                // an unrecognised action adds no input parameters except @Action.
                if (objApplyTransportBO.Action.ToLower() == "save")
                {
                    // The loop keeps overwriting the locals, so with several entries only the last
                    // one's values reach the procedure.
                    foreach (var v in objApplyTransportBO.applyTransportList)
                    {
                        iBranchId = v.BranchId;
                        iApplyId = v.ApplyId;
                        iStudentId = v.StudentId;
                        iTransportId = v.TransportId;
                        strStatus = v.Status;
                        strApplyDate = v.ApplyDate;
                    }
                    oParam.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    // Save always sends a null ApplyId while passing branch, student, transport,
                    // status and date.
                    oParam.Add("@ApplyId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@StudentId", DbType.Int32, iStudentId, ParameterDirection.Input);
                    oParam.Add("@TransportId", DbType.Int32, iTransportId, ParameterDirection.Input);
                    oParam.Add("@Status", DbType.String, strStatus, ParameterDirection.Input);
                    oParam.Add("@ApplyDate", DbType.String, strApplyDate, ParameterDirection.Input);

                }
                else if (objApplyTransportBO.Action.ToLower() == "get")
                {
                    // Get passes only BranchId and StudentId from the last list entry; all other
                    // inputs are DBNull.
                    foreach (var v in objApplyTransportBO.applyTransportList)
                    {
                        iBranchId = v.BranchId;
                        iApplyId = v.ApplyId;
                        iStudentId = v.StudentId;
                        iTransportId = v.TransportId;
                        strStatus = v.Status;
                        strApplyDate = v.ApplyDate;
                    }
                    oParam.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    oParam.Add("@ApplyId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@StudentId", DbType.Int32, iStudentId, ParameterDirection.Input);
                    oParam.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@ApplyDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objApplyTransportBO.Action.ToLower() == "getall")
                {
                    // Getall passes only BranchId from the last entry; the values read into other
                    // locals here are not sent.
                    foreach (var v in objApplyTransportBO.applyTransportList)
                    {
                        iBranchId = v.BranchId;
                        iApplyId = v.ApplyId;
                        iStudentId = v.StudentId;
                        iTransportId = v.TransportId;
                        strStatus = v.Status;
                        strApplyDate = v.ApplyDate;
                        string strStudentName = v.StudentName;
                        var strClass = v.Class;
                        var strSection = v.Section;
                        var strAdmissionNumber = v.AdmissionNumber;
                        var strTransportName = v.TransportName;
                    }
                    oParam.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    oParam.Add("@ApplyId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@ApplyDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objApplyTransportBO.Action.ToLower() == "delete")
                {
                    // Delete reads only ApplyId, so @BranchId is sent as its default 0.
                    foreach (var v in objApplyTransportBO.applyTransportList)
                    {
                        iApplyId = v.ApplyId;
                    }
                    oParam.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    oParam.Add("@ApplyId", DbType.Int32, iApplyId, ParameterDirection.Input);
                    oParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@Status", DbType.String, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@ApplyDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                else if (objApplyTransportBO.Action.ToLower() == "status")
                {
                    // Status change sends the branch, application id and new status from the last
                    // entry.
                    foreach (var v in objApplyTransportBO.applyTransportList)
                    {
                        iApplyId = v.ApplyId;
                        strStatus = v.Status;
                        iBranchId = v.BranchId;
                    }
                    oParam.Add("@BranchId", DbType.Int32, iBranchId, ParameterDirection.Input);
                    oParam.Add("@ApplyId", DbType.Int32, iApplyId, ParameterDirection.Input);
                    oParam.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    oParam.Add("@Status", DbType.String, strStatus, ParameterDirection.Input);
                    oParam.Add("@ApplyDate", DbType.String, DBNull.Value, ParameterDirection.Input);

                }
                // Appended after the action-specific inputs for every action.
                oParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                oParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                dbCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddGetApplyTransport", dsApplyTransport, TableName, oParam);
                // These procedure outputs are copied into the response only when rows come back.
                string strResponseCode = Convert.ToString(oParam.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(oParam.GetOutputParamValue("@Rmessage"));
                // The list is created even when the procedure returns no rows.
                List<ApplyTransportList> objApplyTransportList = new List<ApplyTransportList>();

                if (dsApplyTransport != null)
                {
                    // Indexing Tables[0] throws if the procedure returns no result set, which
                    // leads to the catch block.
                    if (dsApplyTransport.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsApplyTransport.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull in any id column, failing the
                            // whole call, while null text columns become empty strings.
                            objApplyTransportList.Add(new ApplyTransportList()
                            {
                                ApplyId = Convert.ToInt32(dr["ApplyId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                TransportId = Convert.ToInt32(dr["TransportId"]),
                                Status = Convert.ToString(dr["Status"]),
                                ApplyDate = Convert.ToString(dr["ApplyDate"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Class = Convert.ToString(dr["Class"]),
                                Section = Convert.ToString(dr["Section"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                TransportName = Convert.ToString(dr["TransportName"])
                            }); ;
                        }
                        // All rows travel inside one ApplyTransportBO, so responseObject always
                        // has a single element here.
                        List<ApplyTransportBO> objResponseApplyTransportList = new List<ApplyTransportBO>();
                        objResponseApplyTransportList.Add(new ApplyTransportBO()
                        {
                            applyTransportList = objApplyTransportList
                        });
                        objResponse.responseCode = strResponseCode;
                        objResponse.responseMessage = strResponseMessage;
                        // RecordCount equals the number of returned rows, e.g. 5 rows give 5.
                        objResponse.RecordCount = dsApplyTransport.Tables[0].Rows.Count;
                        objResponse.responseObject = objResponseApplyTransportList;
                    }
                    else
                    {
                        // With no rows the procedure's own code and message are replaced by this
                        // fixed message and code "0", and responseObject is not set.
                        objResponse.responseMessage = "Record not exist in database";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }

            }
            catch (Exception ex)
            {
                // Only responseCode and responseMessage are set here; other response fields keep
                // whatever values they held when the exception occurred.
                StackTrace st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            // Reached on success, on an empty result and after a caught exception alike.
            return objResponse;
        }
    }
}
