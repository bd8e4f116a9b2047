/*
 * Runs the stored procedure Mess.AddUpdateGetDocument for four document-master actions, chosen by
 * the caller's Action string: save, get, update and changestatus. The one method reads the
 * connection string from the application's Setting hashtable and builds the parameters for the
 * chosen action. It executes the procedure into a DataSet and maps the first result table into
 * DocumentMasterBO objects inside a ResponseDocumentMasterBO. Callers reach it through a lazily
 * created shared instance. A failure at any step is caught and comes back as response code "0"
 * with the exception text, never as a thrown exception.
 */
using BusinessLayer.Mess.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Mess.API
{
    public class DocumentMaster
    {
        private static DocumentMaster documentMaster;
        public List<BO.DocumentMasterBO> objDocumentMasterBOList { get; set; }
        /// <summary>
        /// Creates the instance on the first read and returns the same object on every later read;
        /// the method keeps its results in locals, so callers share only the object itself.
        /// </summary>
        public static DocumentMaster _getInstance
        {
            get
            {
                if (documentMaster == null)
                {
                    documentMaster = new DocumentMaster();
                }
                return documentMaster;
            }
        }
        
        public ResponseDocumentMasterBO AddUpdateGetDocumentMaster(DocumentMasterBO objDocumentMasterBO)
        {
            ResponseDocumentMasterBO responseResult = new ResponseDocumentMasterBO();
            try
            {
                // Depends on HttpContext.Current, so outside a web request, or when the Setting
                // entry is absent, this line throws and the catch turns it into code "0".
                var conString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var connecuritydb = new CommandExecutor(conString, true);
                DataSet dsGetRecords = new DataSet();
                string[] tableNames = new string[1] { "Doc Master" };
                var p = new SpParameters(RdbmsType.SqlServer);
                p.Add("@Action", DbType.String, objDocumentMasterBO.Action, ParameterDirection.Input);
                if (objDocumentMasterBO.Action.ToLower() == "save")
                {
                    // A new record has no id yet, so @DocId is sent as NULL.
                    p.Add("@DocId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@DocName", DbType.String, objDocumentMasterBO.DocName, ParameterDirection.Input);
                    p.Add("@BranchId", DbType.Int32, objDocumentMasterBO.BranchId, ParameterDirection.Input);
                    // Any IsActive text equal to "active" ignoring case sends 1; anything else,
                    // including "Inactive" or an empty string, sends 0, and a null IsActive
                    // throws.
                    if (objDocumentMasterBO.IsActive.ToLower() == "active")
                    {
                        p.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    p.Add("@CreatedBy", DbType.Int16, objDocumentMasterBO.CreatedBy, ParameterDirection.Input);
                    p.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objDocumentMasterBO.Action.ToLower() == "get")
                {
                    p.Add("@DocId", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@DocName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@BranchId", DbType.Int32, objDocumentMasterBO.BranchId, ParameterDirection.Input);
                    p.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objDocumentMasterBO.Action.ToLower() == "update")
                {
                    // @DocId is typed as a string here but as Int32 in the changestatus branch;
                    // both carry the same DocId value.
                    p.Add("@DocId", DbType.String, objDocumentMasterBO.DocId, ParameterDirection.Input);
                    p.Add("@DocName", DbType.String, objDocumentMasterBO.DocName, ParameterDirection.Input);
                    p.Add("@BranchId", DbType.Int32, objDocumentMasterBO.BranchId, ParameterDirection.Input);
                    if (objDocumentMasterBO.IsActive.ToLower() == "active")
                    {
                        p.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    p.Add("@CreatedBy", DbType.Int16, objDocumentMasterBO.CreatedBy, ParameterDirection.Input);
                    p.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objDocumentMasterBO.Action.ToLower() == "changestatus")
                {
                    p.Add("@DocId", DbType.Int32, objDocumentMasterBO.DocId, ParameterDirection.Input);
                    p.Add("@DocName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    p.Add("@BranchId", DbType.Int32, objDocumentMasterBO.BranchId, ParameterDirection.Input);
                    p.Add("@CreatedBy", DbType.Int16, DBNull.Value, ParameterDirection.Input);
                    p.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // Unlike save and update, this comparison is case-sensitive: only the exact
                    // text "Active" sends 1, so "active" sends 0.
                    if (objDocumentMasterBO.IsActive == "Active")
                    {
                        p.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        p.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                p.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                p.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                connecuritydb.ExecuteDataSet(CommandType.StoredProcedure, "Mess.AddUpdateGetDocument", dsGetRecords, tableNames, p);
                // The output values are read only after ExecuteDataSet returns, and
                // Convert.ToString turns a null output into an empty string.
                string ResCode = Convert.ToString(p.GetOutputParamValue("@Rcode"));
                string ResMessage = Convert.ToString(p.GetOutputParamValue("@Rmessage"));
                List<BO.DocumentMasterBO> objDocumentMasterBOList = new List<DocumentMasterBO>();
                if (dsGetRecords != null)
                {
                    // Indexing Tables[0] expects the procedure to have filled at least one table;
                    // if none came back, the index throws and the catch reports it.
                    if (dsGetRecords.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in dsGetRecords.Tables[0].Rows)
                        {
                            // Each row must carry all five columns. A NULL DocId or BranchId makes
                            // Convert.ToInt32 throw, while NULL text columns become empty strings.
                            objDocumentMasterBOList.Add(new DocumentMasterBO
                            {
                                DocId = Convert.ToInt32(item["DocId"]),
                                DocName = Convert.ToString(item["DocName"]),
                                BranchId = Convert.ToInt32(item["BranchId"]),
                                IsActive = Convert.ToString(item["IsActive"]),
                                UploadDate = Convert.ToString(item["UploadDate"])
                            });
                        }
                        responseResult.responseObject = objDocumentMasterBOList;
                        // The procedure's own code and message are passed through only when rows
                        // come back; RecordCount is the row count of the first table.
                        responseResult.responseCode = ResCode;
                        responseResult.RecordCount = dsGetRecords.Tables[0].Rows.Count;
                        responseResult.responseMessage = ResMessage;
                    }
                    else
                    {
                        // An empty result replaces the procedure's message with this fixed text
                        // and forces code "0", so a save that returns no rows looks the same as a
                        // failed lookup.
                        responseResult.responseMessage = "Record not exist in database";
                        responseResult.RecordCount = 0;
                        responseResult.responseCode = "0";
                    }
                }
                else
                {
                    responseResult.responseMessage = ResMessage;
                    responseResult.RecordCount = 0;
                    responseResult.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; the caller sees only code "0" and the exception
                // text.
                responseResult.responseCode = "0";
                responseResult.responseMessage = ex.Message;
                responseResult.RecordCount = 0;
            }
            return responseResult;
        }
    }
}
