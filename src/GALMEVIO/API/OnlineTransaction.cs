/*
 * Records the outcome of one online payment by passing every field of an OnlineTransactionBO, plus
 * the caller's IP address, to the AddOnlineTransaction stored procedure. Callers get the shared
 * instance from _getInstance and call SaveOnlineTransaction. That method returns only the
 * procedure's status code and message, because no rows are read back. The connection string comes
 * from the application-level "Setting" hashtable, so a live HttpContext is required. Both the
 * success path and the failure path build a new response whose responseObject is null.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class OnlineTransaction
    {
        /// <summary>
        /// Holds the shared instance. It is created on the first read of _getInstance and reused
        /// after that.
        /// </summary>
        private static OnlineTransaction objectOnlineTransaction = null;
        public static OnlineTransaction _getInstance
        {
            get
            {
                if (objectOnlineTransaction == null)
                {
                    objectOnlineTransaction = new OnlineTransaction();
                }
                return objectOnlineTransaction;
            }
        }
        public ResponseOnlineTransactionBO SaveOnlineTransaction(OnlineTransactionBO objOnlineTransactionBO)
        {
            // This starts as null. Both the try path and the catch path assign a new response
            // before returning, so the method never returns null.
            ResponseOnlineTransactionBO objResponseBO = null;
            try
            {
                // The connection string lookup depends on HttpContext.Current and
                // Application["Setting"]. If either is absent, the exception goes to the catch,
                // which reports code "0".
                CommandExecutor objDbCommand = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                // Each value is taken straight from the business object, with no checks or
                // defaults applied here. Every parameter name must match a parameter that
                // AddOnlineTransaction declares.
                parms.Add("@Action", DbType.String, objOnlineTransactionBO.Action, ParameterDirection.Input);
                parms.Add("@StudentId", DbType.String, objOnlineTransactionBO.StudentId, ParameterDirection.Input);
                // Amount is the only numeric input. The other fields that look numeric or
                // date-like, such as discount_value, mer_amount, retry and trans_date, are bound
                // as strings and are not parsed here.
                parms.Add("@Amount", DbType.Double, objOnlineTransactionBO.Amount, ParameterDirection.Input);
                parms.Add("@RecieptNo", DbType.String, objOnlineTransactionBO.RecieptNo, ParameterDirection.Input);
                parms.Add("@ChalanNo", DbType.String, objOnlineTransactionBO.ChalanNo, ParameterDirection.Input);
                parms.Add("@tracking_id", DbType.String, objOnlineTransactionBO.tracking_id, ParameterDirection.Input);
                parms.Add("@bank_ref_no", DbType.String, objOnlineTransactionBO.bank_ref_no, ParameterDirection.Input);
                parms.Add("@order_status", DbType.String, objOnlineTransactionBO.order_status, ParameterDirection.Input);
                parms.Add("@failure_message", DbType.String, objOnlineTransactionBO.failure_message, ParameterDirection.Input);
                parms.Add("@payment_mode", DbType.String, objOnlineTransactionBO.payment_mode, ParameterDirection.Input);
                parms.Add("@card_name", DbType.String, objOnlineTransactionBO.card_name, ParameterDirection.Input);
                parms.Add("@status_code", DbType.String, objOnlineTransactionBO.status_code, ParameterDirection.Input);
                parms.Add("@status_message", DbType.String, objOnlineTransactionBO.status_message, ParameterDirection.Input);
                parms.Add("@currency", DbType.String, objOnlineTransactionBO.currency, ParameterDirection.Input);
                parms.Add("@billing_name", DbType.String, objOnlineTransactionBO.billing_name, ParameterDirection.Input);
                parms.Add("@billing_address", DbType.String, objOnlineTransactionBO.billing_address, ParameterDirection.Input);
                parms.Add("@billing_city", DbType.String, objOnlineTransactionBO.billing_city, ParameterDirection.Input);
                parms.Add("@billing_state", DbType.String, objOnlineTransactionBO.billing_state, ParameterDirection.Input);
                parms.Add("@billing_zip", DbType.String, objOnlineTransactionBO.billing_zip, ParameterDirection.Input);
                parms.Add("@billing_country", DbType.String, objOnlineTransactionBO.billing_country, ParameterDirection.Input);
                parms.Add("@billing_tel", DbType.String, objOnlineTransactionBO.billing_tel, ParameterDirection.Input);
                parms.Add("@billing_email", DbType.String, objOnlineTransactionBO.billing_email, ParameterDirection.Input);
                parms.Add("@delivery_name", DbType.String, objOnlineTransactionBO.delivery_name, ParameterDirection.Input);
                parms.Add("@delivery_address", DbType.String, objOnlineTransactionBO.delivery_address, ParameterDirection.Input);
                parms.Add("@delivery_city", DbType.String, objOnlineTransactionBO.delivery_city, ParameterDirection.Input);
                parms.Add("@delivery_state", DbType.String, objOnlineTransactionBO.delivery_state, ParameterDirection.Input);
                parms.Add("@delivery_zip", DbType.String, objOnlineTransactionBO.delivery_zip, ParameterDirection.Input);
                parms.Add("@delivery_country", DbType.String, objOnlineTransactionBO.delivery_country, ParameterDirection.Input);
                parms.Add("@delivery_tel", DbType.String, objOnlineTransactionBO.delivery_tel, ParameterDirection.Input);
                parms.Add("@merchant_param1", DbType.String, objOnlineTransactionBO.merchant_param1, ParameterDirection.Input);
                parms.Add("@merchant_param2", DbType.String, objOnlineTransactionBO.merchant_param2, ParameterDirection.Input);
                parms.Add("@merchant_param3", DbType.String, objOnlineTransactionBO.merchant_param3, ParameterDirection.Input);
                parms.Add("@merchant_param4", DbType.String, objOnlineTransactionBO.merchant_param4, ParameterDirection.Input);
                parms.Add("@merchant_param5", DbType.String, objOnlineTransactionBO.merchant_param5, ParameterDirection.Input);
                parms.Add("@vault", DbType.String, objOnlineTransactionBO.vault, ParameterDirection.Input);
                parms.Add("@offer_type", DbType.String, objOnlineTransactionBO.offer_type, ParameterDirection.Input);
                parms.Add("@offer_code", DbType.String, objOnlineTransactionBO.offer_code, ParameterDirection.Input);
                parms.Add("@discount_value", DbType.String, objOnlineTransactionBO.discount_value, ParameterDirection.Input);
                parms.Add("@mer_amount", DbType.String, objOnlineTransactionBO.mer_amount, ParameterDirection.Input);
                parms.Add("@eci_value", DbType.String, objOnlineTransactionBO.eci_value, ParameterDirection.Input);
                parms.Add("@retry", DbType.String, objOnlineTransactionBO.retry, ParameterDirection.Input);
                parms.Add("@response_code", DbType.String, objOnlineTransactionBO.response_code, ParameterDirection.Input);
                parms.Add("@billing_notes", DbType.String, objOnlineTransactionBO.billing_notes, ParameterDirection.Input);
                parms.Add("@trans_date", DbType.String, objOnlineTransactionBO.trans_date, ParameterDirection.Input);
                parms.Add("@bin_country", DbType.String, objOnlineTransactionBO.bin_country, ParameterDirection.Input);

                // The IP address does not come from the business object. It is the value
                // CommonMethods.GetIPAddress returns at the moment of the call.
                parms.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are outputs. Their initial values 0 and "" are only
                // placeholders for the values the procedure sets.
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without reading any result set. The only data
                // that comes back is the two output parameters read on the next lines.
                objDbCommand.ExecuteDBQuery(CommandType.StoredProcedure, "AddOnlineTransaction", parms);
                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode and responseMessage are never null on this path.
                String statusCode1 = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                String statusMsg1 = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                objResponseBO = new ResponseOnlineTransactionBO();
                objResponseBO.responseCode = statusCode1;
                objResponseBO.responseMessage = statusMsg1;
                objResponseBO.responseObject = null;

            }
            catch (Exception e)
            {
                // Any exception, such as a missing HttpContext or a database error, becomes code
                // "0" with the exception text. Returning early here gives the same result as
                // falling through to the final return.
                objResponseBO = new ResponseOnlineTransactionBO();

                objResponseBO.responseCode = "0";
                objResponseBO.responseMessage = e.Message;
                objResponseBO.responseObject = null;
                return objResponseBO;
            }
            return objResponseBO;
        }
    }
}
