/*
 * Looks up the online payment gateway URL settings for a branch through the
 * SuperAdmin.GetOnlinePaymentgatewayURLSettingByBranchId procedure and returns each row's branch
 * id, URL and SlipVisible value. Success is decided by whether rows came back, not by the
 * procedure's output code. Empty or missing data becomes code "0" with a fixed message, and an
 * exception becomes code "0" with no list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.SuperAdmin.BO;
using dal;


namespace BusinessLayer.SuperAdmin.API
{
    public class PaymentGatewaySetting
    {
        static PaymentGatewaySetting paymentGatewaySetting;
        public static PaymentGatewaySetting _getInstance
        {
            get
            {
                if (paymentGatewaySetting == null)
                {
                    paymentGatewaySetting = new PaymentGatewaySetting();
                }
                return paymentGatewaySetting;

            }
        }
        List<PaymentGatewaySettingBO> objPGS { get; set; }
        public ResponsePaymentGatewaySettingBO GetPaymentGatewayURLByBranchId(PaymentGatewaySettingBO objPaymentGatewaySettingBO)
        {
            
            
            try
            {
                Hashtable objTable = new Hashtable();
                CommandExecutor objExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet objDataSet = new DataSet();
                string rcode = "";
                string rMessage = "";

                //***********Call sp here
                string[] strTable = new string[1] { "URLMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@BranchId", DbType.Int32, objPaymentGatewaySettingBO.BranchId, ParameterDirection.Input);
                objPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                int outObj = objExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SuperAdmin.GetOnlinePaymentgatewayURLSettingByBranchId", objDataSet, strTable, objPara);
                rcode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                rMessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                // This local list hides the private objPGS property, which stays unset; the
                // non-exception path always returns this list.
                List<PaymentGatewaySettingBO> objPGS = new List<PaymentGatewaySettingBO>();
                if (objDataSet != null)
                {
                    // Because Tables.Count is checked first, a call that returns no result set
                    // lands in the else branch instead of throwing.
                    if (objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objDataSet.Tables[0].Rows)
                        {
                            objPGS.Add(new PaymentGatewaySettingBO()
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                URL = Convert.ToString(row["URL"]),
                                SlipVisible = Convert.ToString(row["SlipVisible"]),
                            });
                        }
                        
                    }
                    else
                    {
                        // When rows exist, the procedure's own @Rcode and @Rmessage are returned
                        // unchanged. Only this empty case and the null DataSet case overwrite
                        // them.
                        rcode = "0";
                        rMessage = "Payment gateway not implement for app please contact to development team.";
                    }
                }
                else
                {
                    rcode = "0";
                    rMessage = "Something bed happend while connecting database !";
                }
                // responseObject is never null here; it is an empty list when no rows came back.
                return new ResponsePaymentGatewaySettingBO { responseCode = rcode, responseMessage = rMessage, responseObject = objPGS };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // This is the only path that returns a null responseObject, so callers must check
                // for null before reading the list.
                return new ResponsePaymentGatewaySettingBO { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
    }
}
