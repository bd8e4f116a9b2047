/*
 * Runs the stored procedure dbo.SaveGetCertificatesRecords for one certificate request and turns
 * its first result table into a response object. A single shared instance serves every caller. Its
 * one method reads the connection string from application state, binds the request fields plus the
 * caller's IP address as parameters and executes the procedure. It then maps each returned row
 * into a CertificateRecordsList entry. The procedure's output code and message reach the response
 * only when rows come back, while no rows or any caught exception yields responseCode "0" with a
 * message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using Razorpay.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class CertificateRecords
    {
        private static CertificateRecords certificateRecords = null;
        /// <summary>
        /// Creates the instance on first read and returns that same object on later reads, so the
        /// list property below is shared by all callers.
        /// </summary>
        public static CertificateRecords _getInstance
        {
            get
            {
                if (certificateRecords == null)
                {
                    certificateRecords = new CertificateRecords();
                }
                return certificateRecords;
            }
        }

        /// <summary>
        /// The list lives on the shared instance, not on the call. A concurrent request can replace
        /// it at any time; each call fills and returns its own list.
        /// </summary>
        public List<CertificateRecordsList> objCertificateRecordsList { get; set; }

        public ResponseCertificateRecordsBO SaveGetCertificateRecords(CertificateRecordsBO objCertificateRecordsBO)
        {
            ResponseCertificateRecordsBO objResponseBO = new ResponseCertificateRecordsBO();
            try
            {
                DataSet dsResult = new DataSet();
                DataTable dt = new DataTable();
                // Needs a live HTTP request: outside one, HttpContext.Current is null, the
                // dereference throws, and the catch turns it into a code "0" response.
                Hashtable ConnList = (Hashtable)HttpContext.Current.Application["Setting"];
                string connectionstring = (string)ConnList["ConnectionString"];
                CommandExecutor cmdExecutor = new CommandExecutor(connectionstring, true);
                DataSet _dsResult = new DataSet();
                string[] DatSetTable = new string[1];
                // Only names the first returned table; the mapping below still reads it by index
                // 0.
                DatSetTable[0] = "BranchMaster";
                SpParameters objParams = new SpParameters(RdbmsType.SqlServer);
                objParams.Add("@Action", DbType.String, objCertificateRecordsBO.Action, ParameterDirection.Input);
                objParams.Add("@BranchId", DbType.Int32, objCertificateRecordsBO.BranchId, ParameterDirection.Input);
                objParams.Add("@ClassId", DbType.Int32, objCertificateRecordsBO.ClassId, ParameterDirection.Input);
                objParams.Add("@SectionId", DbType.Int32, objCertificateRecordsBO.SectionId, ParameterDirection.Input);
                objParams.Add("@StudentId", DbType.Int32, objCertificateRecordsBO.StudentId, ParameterDirection.Input);
                objParams.Add("@RefNo", DbType.String, objCertificateRecordsBO.RefNo, ParameterDirection.Input);
                objParams.Add("@CertificateType", DbType.String, objCertificateRecordsBO.CertificateType, ParameterDirection.Input);
                objParams.Add("@DateofIssue", DbType.String, objCertificateRecordsBO.DateofIssue, ParameterDirection.Input);
                objParams.Add("@CreatedBy", DbType.Int32, objCertificateRecordsBO.CreatedBy, ParameterDirection.Input);
                // The address is taken from the current request, not from the incoming object.
                objParams.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output values are read back after execution and converted to strings, so a code
                // of 1 becomes "1".
                objParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SaveGetCertificatesRecords", dsResult, DatSetTable, objParams);
                string Resposecode = Convert.ToString(objParams.GetOutputParamValue("@Rcode"));
                string Responsemessage = Convert.ToString(objParams.GetOutputParamValue("@Rmessage"));
                List<CertificateRecordsList> objCertificateRecordsList = new List<CertificateRecordsList>();
                // The property and the local share one list object, so rows added below show
                // through the property too, including a partial list if a row fails to convert.
                this.objCertificateRecordsList = objCertificateRecordsList;
                if (dsResult != null)
                {
                    // If the procedure returns no result set, Tables[0] does not exist, the index
                    // throws, and the catch reports it.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            objCertificateRecordsList.Add(new CertificateRecordsList
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                RefNo = Convert.ToString(dr["RefNo"]),
                                CertificateType = Convert.ToString(dr["CertificateType"]),
                                DateofIssue = Convert.ToString(dr["DateofIssue"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IpAddress = Convert.ToString(dr["IpAddress"]),

                            });
                        }
                        // Wraps all rows in a single element carrying the request's BranchId; for
                        // 3 rows, RecordCount is 3 and responseObject holds one item whose list
                        // has 3 entries.
                        List<CertificateRecordsBO> ResponseObject = new List<CertificateRecordsBO>();
                        ResponseObject.Add(new CertificateRecordsBO
                        {
                            BranchId = objCertificateRecordsBO.BranchId,
                            certificateRecordsList = objCertificateRecordsList
                        });

                        objResponseBO.responseCode = Resposecode;
                        objResponseBO.responseMessage = Responsemessage;
                        objResponseBO.RecordCount = dsResult.Tables[0].Rows.Count;
                        objResponseBO.responseObject = ResponseObject;

                    }
                    else
                    {
                        // This branch drops @Rcode and @Rmessage, so a call that returns no rows
                        // reports this fixed text with code "0", whatever the procedure set.
                        objResponseBO.responseMessage = "Record not exist in database";
                        objResponseBO.RecordCount = 0;
                        objResponseBO.responseCode = "0";
                    }

                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Code "0" is shared with the empty-result branch, and only the message, here the
                // exception text, tells them apart. RecordCount and responseObject are not set
                // here.
                objResponseBO.responseCode = "0";
                objResponseBO.responseMessage = ex.Message;
            }
            return objResponseBO;
        }
    }
}
