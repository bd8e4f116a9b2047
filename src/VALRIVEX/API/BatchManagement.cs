/*
 * Wraps three batch stored procedures: fetching batches, changing a batch, and moving students to
 * another class. Each call looks up the connection string in the application-wide "Setting"
 * hashtable, creates its own CommandExecutor and SpParameters, runs one procedure, and reads the
 * @Rcode and @Rmessage output parameters back into a BO.ResponseBatchManagement. Every method
 * catches all exceptions and turns them into a response with code "0", the exception message and a
 * null responseObject. Callers need an active HTTP request, because the settings come from
 * HttpContext.Current; without one the lookup throws and that catch path is taken.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.API;
using dal;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Web;
using System;
using System.Diagnostics;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Singleton over the batch procedures, with the same unlocked lazy creation; each call builds
    /// its own objBatchList.
    /// </summary>
    public class BatchManagement
    {
        private static BatchManagement _batchmanagement;
        public static BatchManagement _getInstance
        {
            get
            {
                if (_batchmanagement == null)
                {
                    _batchmanagement = new BatchManagement();
                }
                return _batchmanagement;
            }
        }
        private List<BO.BatchManagement> objBatchList { get; set; }
        /// <summary>
        /// Sends only the batch id to SP_GETBatchList and maps each row of the first returned table
        /// to a BO.BatchManagement holding id, number and active flag.
        /// </summary>
        public BO.ResponseBatchManagement GetBatchList(BO.BatchManagement objBatchManagement)
        {
            BO.ResponseBatchManagement ReturnResult = new BO.ResponseBatchManagement();
            try
            {
                // The "Setting" hashtable must already be in application state and must hold a
                // "ConnectionString" entry; if it is missing, the cast or the executor fails and
                // the catch reports it.
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor1 = new CommandExecutor(((string)Setting["ConnectionString"]), true);
                DataSet dsRecords = new DataSet();
                string[] tableNames = { "Batch Master" };

                SpParameters objSpParameters1 = new SpParameters(RdbmsType.SqlServer);
                objSpParameters1.Add("@BatchMasterId", DbType.Int32, objBatchManagement.BatchMasterId);
               




                // Both outputs are declared before the call so the procedure can fill them in;
                // @Rcode is an Int16 but is handed back to callers as a string, so 1 comes back as
                // "1".
                objSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);



                // "Batch Master" is the name given to the first result table inside dsRecords;
                // rows are still read by index 0 below.
                objCommandExecutor1.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETBatchList", dsRecords, tableNames, objSpParameters1);
                string ResultCode = Convert.ToString(objSpParameters1.GetOutputParamValue("@Rcode"));
                string ResultMessege = Convert.ToString(objSpParameters1.GetOutputParamValue("@Rmessage"));
                // Starts empty, so a procedure that returns no rows yields an empty list rather
                // than null in responseObject.
                List<BO.BatchManagement> objBatchList = new List<BO.BatchManagement>();
                if (dsRecords != null)
                {
                    if (dsRecords.Tables.Count > 0 && dsRecords.Tables[0] != null)
                    {
                        foreach (System.Data.DataRow dr in dsRecords.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull in BatchMasterId or IsActive,
                            // which sends the whole call to the catch; a DBNull BatchNo becomes an
                            // empty string.
                            objBatchList.Add(new BO.BatchManagement
                            {
                                BatchMasterId = Convert.ToInt32(dr["BatchMasterId"]),
                                BatchNo = Convert.ToString(dr["BatchNo"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                            }); ;
                        }
                    }
                }
                ReturnResult.responseCode = ResultCode;
                ReturnResult.responseMessage = ResultMessege;
                ReturnResult.responseObject = objBatchList;
                return ReturnResult;
            }
            catch (Exception generalException)
            {
                new StackTrace();
                // A code of "0" plus the exception text marks the failure; no partial list is
                // returned.
                ReturnResult.responseCode = "0";
                ReturnResult.responseMessage = generalException.Message;
                ReturnResult.responseObject = null;
                return ReturnResult;
            }
        }
        /// <summary>
        /// Runs SP_CHANGEBatch as a non-query and returns a one-item list carrying the batch id as
        /// it reads after execution.
        /// </summary>
        public BO.ResponseBatchManagement ChangeBatch(BO.BatchManagement objBatchManagement)
        {
            BO.ResponseBatchManagement ReturnResult = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor1 = new CommandExecutor(((string)Setting["ConnectionString"]), true);
                DataSet dsRecords = new DataSet();
                string[] tableNames = { "Batch Master" };
                SpParameters objSpParameters1 = new SpParameters(RdbmsType.SqlServer);
                objSpParameters1.Add("@BatchMasterId", DbType.Int32, objBatchManagement.BatchMasterId, ParameterDirection.Input);
                // The address from CommonMethods.GetIPAddress and the inserting user id go to the
                // procedure along with the batch id.
                objSpParameters1.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters1.Add("@InsertedUserID", DbType.String, objBatchManagement.InsertedUserID, ParameterDirection.Input);
                objSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery returns no result set, so only the parameters carry data back;
                // dsRecords and tableNames are not passed to it.
                objCommandExecutor1.ExecuteDBQuery(CommandType.StoredProcedure, "SP_CHANGEBatch", objSpParameters1);
                string ResultCode = Convert.ToString(objSpParameters1.GetOutputParamValue("@Rcode"));
                string ResultMessege = Convert.ToString(objSpParameters1.GetOutputParamValue("@Rmessage"));
                // The id is read back from the @BatchMasterId parameter after the call and
                // converted below; a value that does not parse as an integer throws and the catch
                // returns code "0".
                string BatchMasterId = Convert.ToString(objSpParameters1.GetOutputParamValue("@BatchMasterId"));

                List<BO.BatchManagement> objBatchList = new List<BO.BatchManagement>();
                objBatchList.Add(new BO.BatchManagement
                {

                    BatchMasterId = Convert.ToInt32(BatchMasterId),
                });
                ReturnResult = new BO.ResponseBatchManagement();
                ReturnResult.responseCode = ResultCode;
                ReturnResult.responseMessage = ResultMessege;
                ReturnResult.responseObject = objBatchList;
            }
            catch (Exception generalException)
            {
                ReturnResult = new BO.ResponseBatchManagement();
                ReturnResult.responseCode = "0";
                ReturnResult.responseMessage = generalException.Message;
                ReturnResult.responseObject = null;
                return ReturnResult;

            }
            return ReturnResult;
        }

        /// <summary>
        /// Passes a list of student ids and a target class id to SP_MoveStudentClasswise and
        /// reports only the procedure's code and message.
        /// </summary>
        public BO.ResponseBatchManagement MoveStudentClasswise(BO.BatchManagement objBatchManagement)
        {
            BO.ResponseBatchManagement ReturnResult = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor1 = new CommandExecutor(((string)Setting["ConnectionString"]), true);
                DataSet dsRecords = new DataSet();
                string[] tableNames = { "Batch Master" };
                SpParameters objSpParameters1 = new SpParameters(RdbmsType.SqlServer);
                // StudentIdList goes through as a single string, unchanged; how it is split is
                // left to the procedure.
                objSpParameters1.Add("@StudentIdList", DbType.String, objBatchManagement.StudentIdList, ParameterDirection.Input);
                objSpParameters1.Add("@ToClass", DbType.Int32, objBatchManagement.ToClassId, ParameterDirection.Input);
                objSpParameters1.Add("@IPAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters1.Add("@InsertedUserID", DbType.String, objBatchManagement.InsertedUserID, ParameterDirection.Input);
                objSpParameters1.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters1.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor1.ExecuteDBQuery(CommandType.StoredProcedure, "SP_MoveStudentClasswise", objSpParameters1);
                string ResultCode = Convert.ToString(objSpParameters1.GetOutputParamValue("@Rcode"));
                string ResultMessege = Convert.ToString(objSpParameters1.GetOutputParamValue("@Rmessage"));

                // On success responseObject is this empty list, and on an exception it is null, so
                // callers can tell the two outcomes apart without looking at the code.
                List<BO.BatchManagement> objBatchList = new List<BO.BatchManagement>();               

                ReturnResult = new BO.ResponseBatchManagement();
                ReturnResult.responseCode = ResultCode;
                ReturnResult.responseMessage = ResultMessege;
                ReturnResult.responseObject = objBatchList;
            }
            catch (Exception generalException)
            {
                ReturnResult = new BO.ResponseBatchManagement();
                ReturnResult.responseCode = "0";
                ReturnResult.responseMessage = generalException.Message;
                ReturnResult.responseObject = null;
                return ReturnResult;

            }
            return ReturnResult;
        }
    }
    
    
}
