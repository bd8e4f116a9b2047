/*
 * Runs a batch-timing stored procedure for a branch and student and turns its first result table
 * into a response of timing rows plus the procedure's code and message. The class is reached
 * through a lazily created shared instance. GetBatchTiming reads the connection string from
 * application settings, sends Action, BranchId and StudentId, then maps each row to a
 * BatchTimingBO. Any exception in these steps becomes a response with code "0" and no rows rather
 * than being thrown to the caller.
 */
using BusinessLayer.EnquiryBot.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.EnquiryBot.API
{
    public class BatchTiming
    {
        private static BatchTiming batchTiming;

        /// <summary>
        /// Creates the instance on first read and hands back that same object afterwards, so every
        /// caller shares one objBatchTimingBOList property.
        /// </summary>
        public static BatchTiming _getInstance
        {
            get
            {
                if (batchTiming == null)
                {
                    batchTiming = new BatchTiming();

                }

                return batchTiming;
            }
        }

        public List<BatchTimingBO> objBatchTimingBOList { get; set; }

        public ResponseBatchTimingBO GetBatchTiming(BatchTimingBO objBatchTimingBO)

        {
            ResponseBatchTimingBO objResponseBatchTimingBO = new ResponseBatchTimingBO();
            try
            {
                Hashtable obj_Hashtable = new Hashtable();

                // The connection string comes from a Hashtable stored under "Setting" in
                // application state. With no current HTTP context or no such entry this line
                // throws, and the catch below returns code "0".
                CommandExecutor ce = new CommandExecutor((string)(((((Hashtable)HttpContext.Current.Application["Setting"])))["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] TableNames = new string[]
                {
                 "Batch Timing",
                };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@Action", DbType.String, objBatchTimingBO.Action, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objBatchTimingBO.BranchId, ParameterDirection.Input);
                param.Add("@StudentId", DbType.String, objBatchTimingBO.StudentId, ParameterDirection.Input);
                // Rcode and Rmessage are output parameters read back after the call and turned
                // into strings, so an Rcode of 1 becomes "1".
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetBatchTiming]", ds, TableNames, param);


                string rCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));



                // Built locally on every call, so concurrent requests on the shared instance each
                // fill and return their own list.
                List<BatchTimingBO> batchTimingList = new List<BatchTimingBO>();
                // After each call the shared property refers to the list from the most recent
                // call, so reading it after another request has run shows that request's rows.
                objBatchTimingBOList = batchTimingList;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // BatchTimingId, BranchId and isSelected must not be DBNull, because
                        // Convert.ToInt32 throws on it and the whole call then ends in the catch.
                        // Null text columns become empty strings instead.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            batchTimingList.Add(new BatchTimingBO()
                            {

                                BatchTimingId = Convert.ToInt32(dr["BatchTimingId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                isSelected = Convert.ToInt32(dr["isSelected"]),
                                SubjectName = Convert.ToString(dr["SubjectName"]),
                                BatchTime = Convert.ToString(dr["BatchTime"]),
                            });
                        }
                        // Only when rows exist is the procedure's message passed back; with no
                        // rows the response keeps a fixed message.
                        objResponseBatchTimingBO.responseObject = batchTimingList;
                        objResponseBatchTimingBO.responseCode = rCode;
                        objResponseBatchTimingBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseBatchTimingBO.responseMessage = rMessage;
                    }
                    else
                    {
                      
                        objResponseBatchTimingBO.responseCode = rCode;
                        objResponseBatchTimingBO.responseMessage = "Data Not Available";
                        objResponseBatchTimingBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {

                // Failures before or during the procedure also end here with "Data Not Available".
                // The empty-result branch uses the same message, so callers tell a thrown error
                // apart only by code "0".
                objResponseBatchTimingBO.responseCode = "0";
                objResponseBatchTimingBO.RecordCount = 0;
                objResponseBatchTimingBO.responseMessage = "Data Not Available";
            }
            return objResponseBatchTimingBO;
        }
    }
}
