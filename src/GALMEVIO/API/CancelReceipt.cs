/*
 * Cancels receipts and challans, and deletes a student's fee entries by receipt number, each
 * through its own SQL Server stored procedure run without a result set. All three methods share
 * one shape. Each reads the connection string from the application "Setting" hashtable and sends
 * the branch, the identifier, the acting user and the client IP from CommonMethods.GetIPAddress.
 * It then copies the procedure's @Rcode and @Rmessage outputs into the response. responseObject is
 * null on success, so callers learn the outcome only from the code and message. Exceptions are
 * caught and reported as responseCode "0" with the exception message and RecordCount 0.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;

namespace BusinessLayer.GALMEVIO.API
{
    public class CancelReceipt
    {
        #region Singleton pattern
        private static CancelReceipt objectCancelReceipt;
        /// <summary>
        /// Created on first access and reused afterwards; the class keeps no per-call state, so
        /// callers share only the instance.
        /// </summary>
        public static CancelReceipt _getInstance
        {
            get
            {
                if (objectCancelReceipt == null)
                {
                    objectCancelReceipt = new CancelReceipt();
                }
                return objectCancelReceipt;
            }
        }
        #endregion
        public ResponseCancelReceiptBO AssignCancelReceipt(CancelReceiptBO objCancelReceiptBO)
        {
            ResponseCancelReceiptBO objResponseCancelReceiptBO = new ResponseCancelReceiptBO();
            #region Try
            try
            {
                DataSet ds = new DataSet();
                Hashtable htParameter = new Hashtable();
                // Requires a current ASP.NET request; outside one, or if "Setting" lacks the key,
                // the resulting exception goes to the catch and becomes code "0".
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable distinctBranch = new DataTable();
                CommandExecutor cls = new CommandExecutor(connectionString, true);
                SpParameters sqpara = new SpParameters(RdbmsType.SqlServer);
                sqpara.Add("@BranchId", DbType.Int32, objCancelReceiptBO.BranchId, ParameterDirection.Input);
                // The receipt is identified by its branch plus an Int32 receipt number.
                sqpara.Add("@ReceiptNo", DbType.Int32, objCancelReceiptBO.ReceiptNo, ParameterDirection.Input);
                sqpara.Add("@CancelRemarks", DbType.String, objCancelReceiptBO.CancelRemarks, ParameterDirection.Input);
                sqpara.Add("@CreatedBy", DbType.Int32, objCancelReceiptBO.CreatedBy, ParameterDirection.Input);
                // The client IP is taken at call time and passed along with the acting user's ID.
                sqpara.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);                
                sqpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // ExecuteDBQuery returns no rows to this code; all feedback comes through the two
                // output parameters read next.
                cls.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.CancelReceipt", sqpara);
                // Convert.ToString turns a null or DBNull output into an empty string, so code can
                // be "" as well as one of the procedure's own values.
                string code = Convert.ToString(sqpara.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sqpara.GetOutputParamValue("@Rmessage"));
                // RecordCount is not set on this path and keeps whatever default the response type
                // gives it.
                objResponseCancelReceiptBO.responseCode = code;
                objResponseCancelReceiptBO.responseMessage = message;
                objResponseCancelReceiptBO.responseObject = null;
            }
            #endregion
            #region Catch
            catch (Exception ex)
            {
                objResponseCancelReceiptBO.responseCode = "0";
                objResponseCancelReceiptBO.RecordCount = 0;
                objResponseCancelReceiptBO.responseMessage = ex.Message;
            }
            #endregion
            return objResponseCancelReceiptBO;
        }
        /// <summary>
        /// Same flow as AssignCancelReceipt, but it calls Fee.CancelChallan and identifies the
        /// document by ChallanNo in place of ReceiptNo.
        /// </summary>
        public ResponseCancelReceiptBO AssignCancelChallan(CancelReceiptBO objCancelReceiptBO)
        {
            ResponseCancelReceiptBO objResponseCancelReceiptBO = new ResponseCancelReceiptBO();
            #region Try
            try
            {
                DataSet ds = new DataSet();
                Hashtable htParameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable distinctBranch = new DataTable();
                CommandExecutor cls = new CommandExecutor(connectionString, true);
                SpParameters sqpara = new SpParameters(RdbmsType.SqlServer);
                sqpara.Add("@BranchId", DbType.Int32, objCancelReceiptBO.BranchId, ParameterDirection.Input);
                // Unlike ReceiptNo in AssignCancelReceipt, the challan number is sent as a string,
                // so non-numeric challan numbers pass through unchanged.
                sqpara.Add("@ChallanNo", DbType.String, objCancelReceiptBO.ChallanNo, ParameterDirection.Input);
                sqpara.Add("@CancelRemarks", DbType.String, objCancelReceiptBO.CancelRemarks, ParameterDirection.Input);
                sqpara.Add("@CreatedBy", DbType.Int32, objCancelReceiptBO.CreatedBy, ParameterDirection.Input);
                sqpara.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sqpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cls.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.CancelChallan", sqpara);
                string code = Convert.ToString(sqpara.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sqpara.GetOutputParamValue("@Rmessage"));
                objResponseCancelReceiptBO.responseCode = code;
                objResponseCancelReceiptBO.responseMessage = message;
                objResponseCancelReceiptBO.responseObject = null;
            }
            #endregion
            #region Catch
            catch (Exception ex)
            {
                // On failure the response carries no code from the database, only "0" and the
                // exception text.
                objResponseCancelReceiptBO.responseCode = "0";
                objResponseCancelReceiptBO.RecordCount = 0;
                objResponseCancelReceiptBO.responseMessage = ex.Message;
            }
            #endregion
            return objResponseCancelReceiptBO;
        }
        public ResponseCancelReceiptBO deleteStudentFeeWithReceiptNo(CancelReceiptBO objCancelReceiptBO)
        {
            ResponseCancelReceiptBO objResponseCancelReceiptBO = new ResponseCancelReceiptBO();
            #region Try
            try
            {
                DataSet ds = new DataSet();
                Hashtable htParameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable distinctBranch = new DataTable();
                CommandExecutor cls = new CommandExecutor(connectionString, true);
                SpParameters sqpara = new SpParameters(RdbmsType.SqlServer);
                // Branch, receipt number and student ID together select the fee entries. DeletedBy
                // and DeletedIPAddress pass the acting user and client IP, in the same way
                // CreatedBy and the IP do in the cancel methods.
                sqpara.Add("@BranchId", DbType.Int32, objCancelReceiptBO.BranchId, ParameterDirection.Input);
                sqpara.Add("@ReceiptNo", DbType.Int32, objCancelReceiptBO.ReceiptNo, ParameterDirection.Input);
                sqpara.Add("@StudentId", DbType.Int32, objCancelReceiptBO.StudentId, ParameterDirection.Input);
                sqpara.Add("@DeletedBy", DbType.Int32, objCancelReceiptBO.DeletedBy, ParameterDirection.Input);
                sqpara.Add("@DeletedIPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sqpara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqpara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Like the cancel methods, this reports success or failure only through @Rcode and
                // @Rmessage; responseObject is set to null below.
                cls.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.DeletedStudentFeeByReceiptNo", sqpara);
                string code = Convert.ToString(sqpara.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sqpara.GetOutputParamValue("@Rmessage"));
                objResponseCancelReceiptBO.responseCode = code;
                objResponseCancelReceiptBO.responseMessage = message;
                objResponseCancelReceiptBO.responseObject = null;
            }
            #endregion
            #region Catch
            catch (Exception ex)
            {
                objResponseCancelReceiptBO.responseCode = "0";
                objResponseCancelReceiptBO.RecordCount = 0;
                objResponseCancelReceiptBO.responseMessage = ex.Message;
            }
            #endregion
            return objResponseCancelReceiptBO;
        }
    }
}
