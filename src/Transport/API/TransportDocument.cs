/*
 * Reads and writes transport records and their documents through SQL Server stored procedures, and
 * wraps each result in a ResponseTransportDocumentBO. Each public method builds an SpParameters
 * set from the incoming TransportDocumentBO and runs one procedure through CommandExecutor. It
 * then reads the @Rcode and @Rmessage outputs and turns the rows of the first result table into a
 * list. That list is placed inside a single TransportDocumentBO in responseObject. Every method
 * catches any exception and reports it as response code "0" with the exception message, so callers
 * get a response object instead of an exception.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;

namespace BusinessLayer.Transport.API
{
    /// <summary>
    /// Callers reach it through _getInstance; the methods keep no state between calls apart from
    /// the two public list properties.
    /// </summary>
    public class TransportDocument
    {
        /// <summary>
        /// A single lazily created instance is shared by every caller.
        /// </summary>
        private static TransportDocument objectTransportDocument = null;
        public static TransportDocument _getInstance
        {
            get
            {
                // The first read creates the instance and later reads return that same object, so
                // any value written to its public properties is visible to every caller.
                if (objectTransportDocument == null)
                {
                    objectTransportDocument = new TransportDocument();
                }
                return objectTransportDocument;
            }
        }
        /// <summary>
        /// No method here assigns this property; GetTransportNameIdList and SaveTransportNotMonth
        /// fill a local list of the same name, so the property keeps whatever a caller last set.
        /// </summary>
        public List<TransportNameIdList> objTransportNameIdList { get; set; }
        /// <summary>
        /// Lists the transports of one branch as id and name pairs. A non-empty result gets the
        /// procedure's own code and message; an empty result gets code "0", "No Record exist" and
        /// count 0.
        /// </summary>
        public ResponseTransportDocumentBO GetTransportNameIdList(TransportDocumentBO objTransportDocumentBO)
        {
            ResponseTransportDocumentBO objResponse = new ResponseTransportDocumentBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htprameters = new Hashtable();
                // The connection string comes from the "Setting" Hashtable in the ASP.NET
                // application state, so the call needs a live HttpContext; without one, the null
                // reference lands in the catch below.
                CommandExecutor command = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tables = { "Transport Master" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                objParam.Add("@BranchId", DbType.Int32, objTransportDocumentBO.BranchId, ParameterDirection.Input);
                // The output parameters are added with placeholder values so the procedure can
                // write its status text and code into them.
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The returned row count is not used; the count reported to callers is taken from
                // the table itself.
                int rowCount = command.ExecuteDataSet(CommandType.StoredProcedure, "[Transport].[GetTransportNameAndId]", ds, tables, objParam);
                List<TransportNameIdList> objTransportNameIdList = new List<TransportNameIdList>();
                // The output values are readable only after the procedure has run, which is why
                // they are read here rather than before the call.
                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Only the first table in the DataSet is read; any further result sets the
                    // procedure returns are ignored.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull TransportId, which aborts the
                            // whole list through the catch, while Convert.ToString turns a DBNull
                            // name into an empty string.
                            objTransportNameIdList.Add(new TransportNameIdList
                            {
                                TransportId = Convert.ToInt32(row["TransportId"]),
                                TransportName = Convert.ToString(row["TransportName"])
                            });
                        }
                        // The list is wrapped in a one-element list of TransportDocumentBO because
                        // responseObject carries TransportDocumentBO items, not the name list
                        // itself.
                        var tdsResponse = new List<TransportDocumentBO>();
                        tdsResponse.Add(new TransportDocumentBO
                        {
                            transportNameIdList = objTransportNameIdList,
                        });
                        objResponse.responseCode = responseCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = tdsResponse;
                        objResponse.responseMessage = responseMessage;
                    }
                    else
                    {
                        // When no rows come back, the @Rcode and @Rmessage read above are
                        // discarded and replaced by this fixed message.
                        objResponse.responseMessage = "No Record exist";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure (missing settings, a procedure error, a bad column conversion) ends
                // here, and only ex.Message reaches the caller.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Like objTransportNameIdList, this is never assigned by the methods here;
        /// SaveUpdateGetTransportDocument fills a local list of the same name.
        /// </summary>
        public List<TransportDocumnetList> objTransportDocumnetList { get; set; }
        /// <summary>
        /// One procedure serves reads, status changes, notification changes, inserts and updates,
        /// chosen by the Action text. Every branch sends the same set of named parameters, with
        /// DBNull for those the action does not use. The only exceptions are the two dates, which
        /// are left out when empty. The rows returned are mapped into document list entries.
        /// </summary>
        public ResponseTransportDocumentBO SaveUpdateGetTransportDocument(TransportDocumentBO objTransportDocumentBO)
        {
            ResponseTransportDocumentBO objResponse = new ResponseTransportDocumentBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htprameters = new Hashtable();
                CommandExecutor command = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tables = { "Transport Master" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // Actions are compared after ToLower, so "Get" and "GET" both match; a null Action
                // throws here and is reported through the catch.
                if (objTransportDocumentBO.Action.ToLower() == "get")
                {
                    // For "get", only TransportId, Action and BranchId carry values; every other
                    // input is sent as DBNull.
                    objParam.Add("@TransportId", DbType.Int32, objTransportDocumentBO.TransportId, ParameterDirection.Input);
                    objParam.Add("@Action", DbType.String, objTransportDocumentBO.Action, ParameterDirection.Input);
                    objParam.Add("@CommonMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ExpiryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PartyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objTransportDocumentBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@NotificationDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@NotificationStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTransportDocumentBO.Action.ToLower() == "changestatus")
                {
                    // For "changestatus", the record Id and the new IsActive value are the only
                    // values beyond TransportId, Action and BranchId.
                    objParam.Add("@Id", DbType.Int32, objTransportDocumentBO.Id, ParameterDirection.Input);
                    objParam.Add("@TransportId", DbType.Int32, objTransportDocumentBO.TransportId, ParameterDirection.Input);
                    objParam.Add("@Action", DbType.String, objTransportDocumentBO.Action, ParameterDirection.Input);
                    objParam.Add("@CommonMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ExpiryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PartyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objTransportDocumentBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@IsActive", DbType.Int32, objTransportDocumentBO.IsActive, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@NotificationDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@NotificationStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTransportDocumentBO.Action.ToLower() == "notificationstatus")
                {
                    // For "notificationstatus", the record Id and NotificationStatus are the only
                    // values beyond TransportId, Action and BranchId.
                    objParam.Add("@Id", DbType.Int32, objTransportDocumentBO.Id, ParameterDirection.Input);
                    objParam.Add("@TransportId", DbType.Int32, objTransportDocumentBO.TransportId, ParameterDirection.Input);
                    objParam.Add("@Action", DbType.String, objTransportDocumentBO.Action, ParameterDirection.Input);
                    objParam.Add("@CommonMasterId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@FilePath", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ExpiryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@DocumentAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@PartyName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objTransportDocumentBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ipAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@NotificationDay", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@NotificationStatus", DbType.Int32, objTransportDocumentBO.NotificationStatus, ParameterDirection.Input);
                }
                else
                {
                    // Any Action not matched above falls into this branch; only "update" sends the
                    // record Id, and every other value, including misspelled actions, sends DBNull
                    // for @Id.
                    if (objTransportDocumentBO.Action.ToLower() == "update")
                        objParam.Add("@Id", DbType.Int32, objTransportDocumentBO.Id, ParameterDirection.Input);
                    else
                        objParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@TransportId", DbType.Int32, objTransportDocumentBO.TransportId, ParameterDirection.Input);
                    objParam.Add("@Action", DbType.String, objTransportDocumentBO.Action, ParameterDirection.Input);
                    objParam.Add("@CommonMasterId", DbType.Int32, objTransportDocumentBO.CommonMasterId, ParameterDirection.Input);
                    objParam.Add("@FilePath", DbType.String, objTransportDocumentBO.FilePath, ParameterDirection.Input);
                    objParam.Add("@DocumentNo", DbType.String, objTransportDocumentBO.DocumentNo, ParameterDirection.Input);
                    // When DocumentDate is null or empty, no @DocumentDate parameter is added at
                    // all, unlike the other branches, which pass DBNull for it.
                    if (!string.IsNullOrEmpty(objTransportDocumentBO.DocumentDate))
                    {
                        // The input must be exactly day-month-year with dashes and two-digit day
                        // and month; for example, day 07, month 02 and year Y becomes "Y-02-07".
                        // Any other shape throws FormatException, which the catch returns as the
                        // message.
                        DateTime parsedDate = DateTime.ParseExact(objTransportDocumentBO.DocumentDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objParam.Add("@DocumentDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }

                    // ExpiryDate follows the same rule as DocumentDate: it is converted from
                    // dd-MM-yyyy to yyyy-MM-dd when present and left out entirely when empty.
                    if (!string.IsNullOrEmpty(objTransportDocumentBO.ExpiryDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objTransportDocumentBO.ExpiryDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objParam.Add("@ExpiryDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    // The amount is passed through as text with no numeric check here.
                    objParam.Add("@DocumentAmount", DbType.String, objTransportDocumentBO.DocumentAmount, ParameterDirection.Input);
                    objParam.Add("@PartyName", DbType.String, objTransportDocumentBO.PartyName, ParameterDirection.Input);
                    objParam.Add("@Remarks", DbType.String, objTransportDocumentBO.Remarks, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objTransportDocumentBO.BranchId, ParameterDirection.Input);
                    objParam.Add("@IsActive", DbType.Int32, objTransportDocumentBO.IsActive, ParameterDirection.Input);
                    objParam.Add("@CreatedBy", DbType.Int32, objTransportDocumentBO.CreatedBy, ParameterDirection.Input);
                    // The caller's IP address is taken from CommonMethods at save time, not from
                    // the incoming object.
                    objParam.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objParam.Add("@NotificationDay", DbType.Int32, objTransportDocumentBO.NotificationDay, ParameterDirection.Input);
                    objParam.Add("@NotificationStatus", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The output parameters are added after the branch, so every action receives them.
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The same procedure runs for every action, so the rows returned after an insert
                // or update are mapped with the same columns as a "get".
                int rowCount = command.ExecuteDataSet(CommandType.StoredProcedure, "[Transport].[AddUpdateGetTransportDocument]", ds, tables, objParam);
                List<TransportDocumnetList> objTransportDocumnetList = new List<TransportDocumnetList>();
                string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Every listed column must be present in the result. A DBNull in Id,
                            // BranchId, CommonMasterId, TransportId, NotificationDay, ExpiryDate
                            // or DocumentDate throws, and the whole response becomes the catch's
                            // error. The two dates are stored back in dd-MM-yyyy, the same format
                            // the save path accepts.
                            objTransportDocumnetList.Add(new TransportDocumnetList
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                DocumentName = Convert.ToString(row["DocumentName"]),
                                CommonMasterId = Convert.ToInt32(row["CommonMasterId"]),
                                FilePath = Convert.ToString(row["FilePath"]),
                                TransportId = Convert.ToInt32(row["TransportId"]),
                                TransportName = Convert.ToString(row["TransportName"]),
                                DocumentNo = Convert.ToString(row["DocumentNo"]),
                                ExpiryDate = Convert.ToDateTime(row["ExpiryDate"]).ToString("dd-MM-yyyy"),
                                DocumentDate = Convert.ToDateTime(row["DocumentDate"]).ToString("dd-MM-yyyy"),
                                DocumentAmount = Convert.ToString(row["DocumentAmount"]),
                                PartyName = Convert.ToString(row["PartyName"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                IsActive = Convert.ToString(row["IsActive"]),
                                UploadDate = Convert.ToString(row["UploadDate"]),
                                NotificationDay = Convert.ToInt32(row["NotificationDay"]),
                                NotificationStatus = Convert.ToString(row["NotificationStatus"]),
                            });
                        }
                        var tdsResponse = new List<TransportDocumentBO>();
                        tdsResponse.Add(new TransportDocumentBO
                        {
                            transportDocumnetList = objTransportDocumnetList,
                        });
                        // RecordCount is the number of rows mapped, and the code and message are
                        // whatever the procedure set in its outputs.
                        objResponse.responseCode = responseCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = tdsResponse;
                        objResponse.responseMessage = responseMessage;
                    }
                    else
                    {
                        // A write that returns no rows is reported as "No Record exist" with code
                        // "0", whatever the procedure put in @Rcode and @Rmessage.
                        objResponse.responseMessage = "No Record exist";
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Sends a branch, an action and a list of class ids to the TransportNotMonth procedure. It
        /// returns the month and class rows the procedure yields, reusing TransportNameIdList to
        /// carry them. An empty class list is refused before any database work.
        /// </summary>
        public ResponseTransportDocumentBO SaveTransportNotMonth(TransportDocumentBO objTransportDocumentBO)
        {
            ResponseTransportDocumentBO objResponse = new ResponseTransportDocumentBO();
            try
            {
                // Zero selected classes returns code "0" with a prompt message and no call; a null
                // ClassIdList throws here and is handled by the catch.
                if (objTransportDocumentBO.ClassIdList.Count < 1)
                {
                    objResponse.responseMessage = "Please select class first !! ";
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = "0";
                }
                else
                {
                    DataSet ds = new DataSet();
                    Hashtable htprameters = new Hashtable();
                    // The table has one column named ClassId, which Columns.Add with only a name
                    // types as string, so each id is stored as text; for example, class ids 3 and
                    // 5 give two rows, "3" and "5".
                    DataTable dtStudentTable = new DataTable();
                    dtStudentTable.Columns.Add("ClassId");
                    foreach (var item in objTransportDocumentBO.ClassIdList)
                    {
                        dtStudentTable.Rows.Add(
                            item.ClassId
                        );
                    }

                    CommandExecutor command = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                    // The table name is handed to ExecuteDataSet with the DataSet, but the results
                    // below are read by index 0, not by this name.
                    string[] tables = { "[Fee].[TransportMonthNotAllowClasswise]" };
                    SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                    objParam.Add("@Action", DbType.String, objTransportDocumentBO.Action, ParameterDirection.Input);
                    objParam.Add("@BranchId", DbType.Int32, objTransportDocumentBO.BranchId, ParameterDirection.Input);
                    // The class table goes as a SQL Server structured (table-valued) parameter
                    // through AddSQL, since the generic Add takes only DbType values.
                    objParam.AddSQL("@ClassId", SqlDbType.Structured, dtStudentTable, ParameterDirection.Input);
                    objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    int rowCount = command.ExecuteDataSet(CommandType.StoredProcedure, "[Transport].[TransportNotMonth]", ds, tables, objParam);
                    List<TransportNameIdList> objTransportNameIdList = new List<TransportNameIdList>();
                    string responseCode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                // Each row carries a month name and value for one class of the
                                // branch; a DBNull in BranchId, MonthValue or ClassId throws and
                                // is reported through the catch.
                                objTransportNameIdList.Add(new TransportNameIdList
                                {
                                    MonthName = Convert.ToString(row["MonthName"]),
                                    className = Convert.ToString(row["ClassName"]),
                                    BranchId = Convert.ToInt32(row["BranchId"]),
                                    MonthValue = Convert.ToInt32(row["MonthValue"]),
                                    ClassId = Convert.ToInt32(row["ClassId"])
                                });
                            }
                            var tdsResponse = new List<TransportDocumentBO>();
                            tdsResponse.Add(new TransportDocumentBO
                            {
                                transportNameIdList = objTransportNameIdList,
                            });
                            objResponse.responseCode = responseCode;
                            objResponse.RecordCount = ds.Tables[0].Rows.Count;
                            objResponse.responseObject = tdsResponse;
                            objResponse.responseMessage = responseMessage;
                        }
                        else
                        {
                            // As in the other methods, an empty result replaces the procedure's
                            // code and message with code "0" and "No Record exist".
                            objResponse.responseMessage = "No Record exist";
                            objResponse.RecordCount = 0;
                            objResponse.responseCode = "0";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The early "select class" response bypasses this block; only thrown exceptions
                // end here.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
