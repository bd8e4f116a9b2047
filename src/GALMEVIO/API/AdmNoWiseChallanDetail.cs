/*
 * Looks up fee payment rows for one admission number in one branch and returns them wrapped in a
 * response object. Both lookups follow the same path. They read the connection string from
 * application state and run a stored procedure with BranchId, AdmissionNo and two output
 * parameters. They map every row of the first result table into AdmNoWiseChallanDetailList items
 * and copy the procedure's output code and message onto the response. The challan and cheque
 * lookups differ only in the procedure they call and the columns they map, and any exception ends
 * in a response with code "0" and the exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Callers reach the one shared instance through _getInstance; each lookup builds its data in
    /// locals, so calls do not hand rows to each other.
    /// </summary>
    public class AdmNoWiseChallanDetail
    {
        static AdmNoWiseChallanDetail objectAdmNoWiseChallanDetail;
        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// </summary>
        public static AdmNoWiseChallanDetail _getInstance
        {
            get
            {
                if (objectAdmNoWiseChallanDetail == null)
                {
                    objectAdmNoWiseChallanDetail = new AdmNoWiseChallanDetail();
                }
                return objectAdmNoWiseChallanDetail;
            }
        }
        /// <summary>
        /// Public and shared on the singleton. The lookups build their own local lists and do not
        /// assign it.
        /// </summary>
        public List<AdmNoWiseChallanDetailList> objAdmNoWiseChallanDetailList { get; set; }
        /// <summary>
        /// Returns one AdmNoWiseChallanDetailBO whose list holds the challan rows for the admission
        /// number, with RecordCount set to the number of rows in the first result table.
        /// </summary>
        public ResponseAdmNoWiseChallanDetailBO GetAdmNoWiseChallanDetail(AdmNoWiseChallanDetailBO objAdmNoWiseChallanDetailBO)
        {
            ResponseAdmNoWiseChallanDetailBO responseret = new ResponseAdmNoWiseChallanDetailBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable parameter = new Hashtable();
                // The setting comes from an application-level Hashtable; outside a web request
                // HttpContext.Current is null, and the resulting exception becomes a code "0"
                // response in the catch below.
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var dt = new DataTable();
                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "CashSummary" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.Add("@BranchId", DbType.Int32, objAdmNoWiseChallanDetailBO.BranchId, ParameterDirection.Input);
                spParams.Add("@AdmissionNo", DbType.String, objAdmNoWiseChallanDetailBO.AdmissionNo, ParameterDirection.Input);
                // Output parameters start at an empty string and 0; their values only mean
                // something after ExecuteDataSet returns.
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AdmNoWiseChallanDetail", ds, tableNames, spParams);

                var objAdmNoWiseChallanDetailList = new List<AdmNoWiseChallanDetailList>();
                // Convert.ToString turns the Int16 code into text, e.g. 1 becomes "1", and a null
                // output becomes an empty string.
                var responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // With zero rows the list stays empty, but the response still gets the
                    // procedure's code and message and a one-item responseObject; if no result set
                    // came back at all, Tables[0] throws and the catch handles it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull in BranchId, Paid, Receiptno or
                            // StudentId, failing the whole call, while DBNull in a text column
                            // becomes an empty string. If Paid holds a decimal, it is rounded with
                            // ties going to the even value, e.g. 250.5 becomes 250 and 251.5
                            // becomes 252.
                            objAdmNoWiseChallanDetailList.Add(new AdmNoWiseChallanDetailList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ChallanDisplayNo = Convert.ToString(dr["ChallanDisplayNo"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                Amount = Convert.ToInt32(dr["Paid"]),
                                PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                Quarter = Convert.ToString(dr["Quarter"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                StudentId = Convert.ToInt32(dr["StudentId"])
                            });
                        }
                    }
                    // The rows are nested inside a single AdmNoWiseChallanDetailBO; only its list
                    // is set here, not BranchId or AdmissionNo.
                    List<AdmNoWiseChallanDetailBO> resObj = new List<AdmNoWiseChallanDetailBO>();
                    resObj.Add(new AdmNoWiseChallanDetailBO
                    {
                        admNoWiseChallanDetailList = objAdmNoWiseChallanDetailList
                    });
                    responseret.responseCode = responseCode;
                    responseret.RecordCount = ds.Tables[0].Rows.Count;
                    responseret.responseObject = resObj;
                    responseret.responseMessage = responseMessage;
                }

            }
            catch (Exception ex)
            {
                // responseObject is not assigned on this path, and RecordCount is forced to 0.
                responseret.responseCode = "0";
                responseret.RecordCount = 0;
                responseret.responseMessage = ex.Message;
            }
            return responseret;
        }
        /// <summary>
        /// Same flow as GetAdmNoWiseChallanDetail but calls Fee.AdmNoWiseChequeDetail and maps Id
        /// and ChequeDDCardNo in place of ChallanDisplayNo; a result set lacking any named column
        /// makes the DataRow indexer throw.
        /// </summary>
        public ResponseAdmNoWiseChallanDetailBO GetAdmNoWiseChequeDetail(AdmNoWiseChallanDetailBO objAdmNoWiseChallanDetailBO)
        {
            ResponseAdmNoWiseChallanDetailBO responseret = new ResponseAdmNoWiseChallanDetailBO();
            try
            {
                DataSet dataSet = new DataSet();
                Hashtable parameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var dt = new DataTable();
                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "CashSummary" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.Add("@BranchId", DbType.Int32, objAdmNoWiseChallanDetailBO.BranchId, ParameterDirection.Input);
                spParams.Add("@AdmissionNo", DbType.String, objAdmNoWiseChallanDetailBO.AdmissionNo, ParameterDirection.Input);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AdmNoWiseChequeDetail", ds, tableNames, spParams);

                // Builds its own local list, separate from the challan lookup's list.
                var objAdmNoWiseChallanDetailList = new List<AdmNoWiseChallanDetailList>();
                var responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Id is read with Convert.ToInt32, so a DBNull Id fails the call like
                            // the other integer columns.
                            objAdmNoWiseChallanDetailList.Add(new AdmNoWiseChallanDetailList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                Amount = Convert.ToInt32(dr["Paid"]),
                                PaidStatus = Convert.ToString(dr["PaidStatus"]),
                                Quarter = Convert.ToString(dr["Quarter"])
                            });
                        }
                    }
                    List<AdmNoWiseChallanDetailBO> resObj = new List<AdmNoWiseChallanDetailBO>();
                    resObj.Add(new AdmNoWiseChallanDetailBO
                    {
                        admNoWiseChallanDetailList = objAdmNoWiseChallanDetailList
                    });
                    responseret.responseCode = responseCode;
                    responseret.RecordCount = ds.Tables[0].Rows.Count;
                    responseret.responseObject = resObj;
                    responseret.responseMessage = responseMessage;
                }

            }
            catch (Exception ex)
            {
                responseret.responseCode = "0";
                responseret.RecordCount = 0;
                responseret.responseMessage = ex.Message;
            }
            return responseret;
        }
    }
}
