/*
 * Runs every complaint-box operation through one stored procedure,
 * Transport.SaveUpdateGetDeleteComplaintBox, and uses the request's Action string to decide which
 * procedure parameters carry values. A caller takes the shared instance from _getInstance and
 * passes a ComplaintBoxBO to SaveUpdateGetDeleteComplaintBox. That method reads the connection
 * string from the application's Setting table, builds the parameter set for the matched action,
 * runs the procedure and maps the first result table into ComplaintBoxList items. The procedure's
 * @Rcode and @Rmessage outputs become the response code and message. Any exception is caught and
 * returned as a response with code "0" and the exception's message.
 */
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;


namespace BusinessLayer.Transport.API
{
    /// <summary>
    /// Keeps no working data between calls except the shared instance reference and the list
    /// property; each call builds its own executor, parameter set and DataSet.
    /// </summary>
    public class ComplaintBox
    {
        /// <summary>
        /// Shared instance, created on the first read of _getInstance and reused afterwards.
        /// </summary>
        private static ComplaintBox objectComplaintBox;
        public static ComplaintBox _getInstance
        {
            get
            {
                // No lock guards this check, so concurrent first reads may each construct an
                // instance and the last assignment wins. The method keeps all its working data in
                // locals, so either instance gives the same results.
                if (objectComplaintBox == null)
                {
                    objectComplaintBox = new ComplaintBox();
                }
                return objectComplaintBox;
            }
        }
        /// <summary>
        /// SaveUpdateGetDeleteComplaintBox builds its result list in a local variable of the same
        /// name, so calling it does not set this property.
        /// </summary>
        public List<ComplaintBoxList> objComplaintBoxList { get; set; }
        public ResponseComplaintBoxBO SaveUpdateGetDeleteComplaintBox(ComplaintBoxBO objComplaintBoxBO)
        {
            // Created before the try so that the catch can fill it. When an exception occurs,
            // responseObject is never assigned.
            ResponseComplaintBoxBO responseHttp = new ResponseComplaintBoxBO();
            try
            {
                DataSet dsComplaintBox = new DataSet();
                string responseCode = string.Empty;
                string responseMessage = string.Empty;
                // Reads the connection string from the Hashtable stored under
                // Application["Setting"]. Outside a web request HttpContext.Current is null, which
                // throws here; the catch turns that into code "0".
                CommandExecutor objRouteExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names the table that the executor fills. The mapping below reads Tables[0] by
                // position, so later code does not depend on this name.
                string[] tableNames = new string[] { "LoanMaster" };
                SpParameters paramsRoute = new SpParameters(dal.RdbmsType.SqlServer);
                // These defaults are what a branch sends when complaintBoxList is empty: empty
                // strings and zero ids. For example, an empty list in the save branch sends
                // TransportId 0 and @IsActive 0, because "" does not equal "active".
                string ComplaintDetails = "";
                string ComplaintDate = "";
                string ComplaintResources = "";
                string complainantName = "";
                string complainantContactNo = "";
                string ComplaintDecision = "";
                string IsActive = "";
                string IsReplied = "";
                int CompaintId = 0;
                int TransportId = 0;
                int StaffMasterId = 0;
                // Passes Action with its original casing. Only the branch choice below ignores
                // case.
                paramsRoute.Add("@Action", DbType.String, objComplaintBoxBO.Action, ParameterDirection.Input);
                // A get sends only the request's BranchId as a value; every other input is DBNull.
                if (objComplaintBoxBO.Action.ToLower() == "get")
                {
                    paramsRoute.Add("@CompaintId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDetails", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintResources", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDecision", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsReplied", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@StaffMasterId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@Fromdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ReplyBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@BranchId", DbType.Int32, objComplaintBoxBO.BranchId, ParameterDirection.Input);
                    paramsRoute.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objComplaintBoxBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so with several entries only the last
                    // entry's values are sent. For entries A then B, B's TransportId and details
                    // reach the procedure. A null complaintBoxList makes foreach throw, and the
                    // catch reports that as code "0".
                    foreach (ComplaintBoxList ComplaintList in objComplaintBoxBO.complaintBoxList)
                    {
                        TransportId = ComplaintList.TransportId;
                        StaffMasterId = ComplaintList.StaffMasterId;
                        ComplaintDetails = ComplaintList.ComplaintDetails;
                        ComplaintDate = ComplaintList.ComplaintDate;
                        ComplaintResources = ComplaintList.ComplaintResources;
                        complainantName = ComplaintList.complainantName;
                        complainantContactNo = ComplaintList.complainantContactNo;
                        ComplaintDecision = ComplaintList.ComplaintDecision;
                        IsActive = ComplaintList.IsActive;
                        IsReplied = ComplaintList.IsReplied;
                    }
                    // A save sends no complaint id; @CompaintId is DBNull here.
                    paramsRoute.Add("@CompaintId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDetails", DbType.String, ComplaintDetails, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDate", DbType.String, ComplaintDate, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintResources", DbType.Int32, ComplaintResources, ParameterDirection.Input);
                    paramsRoute.Add("@complainantName", DbType.String, complainantName, ParameterDirection.Input);
                    paramsRoute.Add("@complainantContactNo", DbType.String, complainantContactNo, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDecision", DbType.String, ComplaintDecision, ParameterDirection.Input);
                    paramsRoute.Add("@IsReplied", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@StaffMasterId", DbType.String, StaffMasterId, ParameterDirection.Input);
                    paramsRoute.Add("@Fromdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ReplyBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // CreatedBy and BranchId come from the request object itself, not from a list
                    // entry.
                    paramsRoute.Add("@CreatedBy", DbType.Int32, objComplaintBoxBO.CreatedBy, ParameterDirection.Input);
                    paramsRoute.Add("@BranchId", DbType.Int32, objComplaintBoxBO.BranchId, ParameterDirection.Input);
                    paramsRoute.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // Maps the text status to a flag: "Active" in any casing sends 1, and any
                    // other text sends 0. A null IsActive on the last entry makes ToLower throw,
                    // so the call returns code "0".
                    if (IsActive.ToLower() == "active")
                    {
                        paramsRoute.Add("@IsActive", DbType.String, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        paramsRoute.Add("@IsActive", DbType.String, 0, ParameterDirection.Input);
                    }
                }
                else if (objComplaintBoxBO.Action.ToLower() == "updatecomplaint")
                {
                    // Copies the same fields as save except IsReplied, and also reads CompaintId,
                    // which save leaves as DBNull. As in save, only the last entry's values
                    // survive the loop.
                    foreach (ComplaintBoxList ComplaintList in objComplaintBoxBO.complaintBoxList)
                    {
                        CompaintId = ComplaintList.CompaintId;
                        TransportId = ComplaintList.TransportId;
                        StaffMasterId = ComplaintList.StaffMasterId;
                        ComplaintDetails = ComplaintList.ComplaintDetails;
                        ComplaintDate = ComplaintList.ComplaintDate;
                        ComplaintResources = ComplaintList.ComplaintResources;
                        complainantName = ComplaintList.complainantName;
                        complainantContactNo = ComplaintList.complainantContactNo;
                        ComplaintDecision = ComplaintList.ComplaintDecision;
                        IsActive = ComplaintList.IsActive;
                    }
                    paramsRoute.Add("@CompaintId", DbType.Int32, CompaintId, ParameterDirection.Input);
                    paramsRoute.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDetails", DbType.String, ComplaintDetails, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDate", DbType.String, ComplaintDate, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintResources", DbType.Int32, ComplaintResources, ParameterDirection.Input);
                    paramsRoute.Add("@complainantName", DbType.String, complainantName, ParameterDirection.Input);
                    paramsRoute.Add("@complainantContactNo", DbType.String, complainantContactNo, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDecision", DbType.String, ComplaintDecision, ParameterDirection.Input);
                    paramsRoute.Add("@IsReplied", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@StaffMasterId", DbType.String, StaffMasterId, ParameterDirection.Input);
                    paramsRoute.Add("@Fromdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ReplyBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@CreatedBy", DbType.Int32, objComplaintBoxBO.CreatedBy, ParameterDirection.Input);
                    paramsRoute.Add("@BranchId", DbType.Int32, objComplaintBoxBO.BranchId, ParameterDirection.Input);
                    paramsRoute.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    if (IsActive.ToLower() == "active")
                    {
                        paramsRoute.Add("@IsActive", DbType.String, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        paramsRoute.Add("@IsActive", DbType.String, 0, ParameterDirection.Input);
                    }
                }
                else if (objComplaintBoxBO.Action.ToLower() == "savereply")
                {
                    // A reply takes only the complaint id, the decision text and the reply flag
                    // from the last list entry. The person replying comes from ReplyBy on the
                    // request.
                    foreach (ComplaintBoxList ComplaintList in objComplaintBoxBO.complaintBoxList)
                    {
                        CompaintId = ComplaintList.CompaintId;
                        ComplaintDecision = ComplaintList.ComplaintDecision;
                        IsReplied = ComplaintList.IsReplied;
                    }

                    paramsRoute.Add("@CompaintId", DbType.Int32, CompaintId, ParameterDirection.Input);
                    paramsRoute.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDetails", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintResources", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDecision", DbType.String, ComplaintDecision, ParameterDirection.Input);
                    paramsRoute.Add("@StaffMasterId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@Fromdate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ReplyBy", DbType.Int32, objComplaintBoxBO.ReplyBy, ParameterDirection.Input);
                    paramsRoute.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // BranchId and IpAddress are both added on this line. A reply sends the
                    // request's BranchId and the value from CommonMethods.GetIPAddress.
                    paramsRoute.Add("@BranchId", DbType.Int32, objComplaintBoxBO.BranchId, ParameterDirection.Input); paramsRoute.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    paramsRoute.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // "yes" in any casing sends 1 and anything else sends 0. For example, "Yes"
                    // gives 1, while "no" or "" gives 0. A null IsReplied on the last entry throws
                    // and ends in the catch.
                    if (IsReplied.ToLower() == "yes")
                    {
                        paramsRoute.Add("@IsReplied", DbType.String, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        paramsRoute.Add("@IsReplied", DbType.String, 0, ParameterDirection.Input);
                    }
                }
                else if (objComplaintBoxBO.Action.ToLower() == "getbetweendateandtransport")
                {
                    // Only TransportId is taken from the list, again from the last entry. The date
                    // range comes from Fromdate and ToDate on the request and is passed unchanged
                    // as strings.
                    foreach (ComplaintBoxList ComplaintList in objComplaintBoxBO.complaintBoxList)
                    {
                        TransportId = ComplaintList.TransportId;
                    }
                    paramsRoute.Add("@CompaintId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@TransportId", DbType.Int32, TransportId, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDetails", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintResources", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDecision", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@StaffMasterId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@Fromdate", DbType.String, objComplaintBoxBO.Fromdate, ParameterDirection.Input);
                    paramsRoute.Add("@ToDate", DbType.String, objComplaintBoxBO.ToDate, ParameterDirection.Input);
                    paramsRoute.Add("@ReplyBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    // Unlike get, this branch sends BranchId as DBNull.
                    paramsRoute.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input); paramsRoute.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsReplied", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objComplaintBoxBO.Action.ToLower() == "getbetweendate")
                {
                    // Reads nothing from complaintBoxList, so a null list causes no error on this
                    // path. Only Fromdate and ToDate carry values.
                    paramsRoute.Add("@CompaintId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDetails", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintResources", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDecision", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@StaffMasterId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@Fromdate", DbType.String, objComplaintBoxBO.Fromdate, ParameterDirection.Input);
                    paramsRoute.Add("@ToDate", DbType.String, objComplaintBoxBO.ToDate, ParameterDirection.Input);
                    paramsRoute.Add("@ReplyBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input); paramsRoute.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsReplied", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objComplaintBoxBO.Action.ToLower() == "delete")
                {
                    // A delete takes CompaintId from the last list entry. It also passes the
                    // request's Fromdate and ToDate, while every other input is DBNull.
                    foreach (ComplaintBoxList ComplaintList in objComplaintBoxBO.complaintBoxList)
                    {
                        CompaintId = ComplaintList.CompaintId;
                    }
                    paramsRoute.Add("@CompaintId", DbType.Int32, CompaintId, ParameterDirection.Input);
                    paramsRoute.Add("@TransportId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDetails", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintResources", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@complainantContactNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@ComplaintDecision", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@StaffMasterId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@Fromdate", DbType.String, objComplaintBoxBO.Fromdate, ParameterDirection.Input);
                    paramsRoute.Add("@ToDate", DbType.String, objComplaintBoxBO.ToDate, ParameterDirection.Input);
                    paramsRoute.Add("@ReplyBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@BranchId", DbType.Int32, DBNull.Value, ParameterDirection.Input); paramsRoute.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    paramsRoute.Add("@IsReplied", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The outputs are added after the branch so that every path has them, including an
                // unrecognised Action. Their values are read back once the procedure has run.
                paramsRoute.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paramsRoute.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objRouteExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.SaveUpdateGetDeleteComplaintBox", dsComplaintBox, tableNames, paramsRoute);
                List<ComplaintBoxList> objComplaintBoxList = new List<ComplaintBoxList>();
                // Convert.ToString turns a null or DBNull output into "", so the response code and
                // message are empty strings if the procedure leaves them unset.
                responseCode = Convert.ToString(paramsRoute.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(paramsRoute.GetOutputParamValue("@Rmessage"));
                // dsComplaintBox is created above and never reassigned, so this test always
                // passes. If the procedure returns no table, Tables[0] throws and the catch builds
                // the response instead.
                if (dsComplaintBox != null)
                {
                    if (dsComplaintBox.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dsComplaintBox.Tables[0].Rows)
                        {
                            // Every listed column must exist in the result for any action that
                            // returns rows, or the indexer throws. The int columns use
                            // Convert.ToInt32, so a DBNull in any of them aborts the whole call
                            // through the catch. The string columns turn DBNull into "".
                            objComplaintBoxList.Add(new ComplaintBoxList
                            {
                                CompaintId = Convert.ToInt32(row["CompaintId"]),
                                TransportId = Convert.ToInt32(row["TransportId"]),
                                TransportName = Convert.ToString(row["TransportName"]),
                                StaffMasterId = Convert.ToInt32(row["StaffMasterId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                ComplaintDetails = Convert.ToString(row["ComplaintDetails"]),
                                ComplaintDate = Convert.ToString(row["ComplaintDate"]),
                                ComplaintResources = Convert.ToString(row["ComplaintResources"]),
                                complainantName = Convert.ToString(row["complainantName"]),
                                complainantContactNo = Convert.ToString(row["complainantContactNo"]),
                                ComplaintDecision = Convert.ToString(row["ComplaintDecision"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                                IsReplied = Convert.ToString(row["IsReplied"]),
                                RepliedDate = Convert.ToString(row["RepliedDate"]),
                            });
                        }
                       
                    }
                    // All rows go into the complaintBoxList of one ComplaintBoxBO, wrapped in a
                    // one-element list, so callers read responseObject[0].complaintBoxList. An
                    // empty result still yields one wrapper with an empty list.
                    List<ComplaintBoxBO> objComplaintBoxresponse = new List<ComplaintBoxBO>();
                    objComplaintBoxresponse.Add(new ComplaintBoxBO
                    {
                        complaintBoxList = objComplaintBoxList
                    });
                    // The code and message come from the procedure even when no rows return, so a
                    // save or delete without result rows still reports the procedure's outcome.
                    // RecordCount equals the number of mapped rows.
                    responseHttp.responseCode = responseCode;
                    responseHttp.RecordCount = dsComplaintBox.Tables[0].Rows.Count;
                    responseHttp.responseObject = objComplaintBoxresponse;
                    responseHttp.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure along the way, such as bad input, a missing column or a database
                // error, ends here. The caller gets code "0", a RecordCount of 0 and the exception
                // text as the message.
                responseHttp.responseCode = "0";
                responseHttp.RecordCount = 0;
                responseHttp.responseMessage = ex.Message;
            }
            return responseHttp;
        }
    }
}
