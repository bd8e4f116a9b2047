/*
 * Looks up auto-login details for a device by passing DeviceId and AccessId to the
 * dbo.sp_GetAutoLoginDetails stored procedure and mapping the rows of its first table into
 * AutoLoginBO entries inside a ResponseGetAutoLoginListBO. A shared instance is created lazily by
 * _getInstance. The response object is built before the call, so every path, including exceptions,
 * returns a non-null response.
 */
using System;
using System.Data;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Collections;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.API
{
    public class AutoLogin
    {
        private static AutoLogin autoLogin;

        public static AutoLogin _getInstance
        {
            get
            {
                if (autoLogin == null)
                {
                    autoLogin = new AutoLogin();
                }

                return autoLogin;
            }
        }

        public List<AutoLoginBO> objGetTerminalList { get; set; }

        public ResponseGetAutoLoginListBO GetAutoLoginDetailsByDeviceId(AutoLoginBO objAutoLoginBO)
        {
            ResponseGetAutoLoginListBO objResponseGetAutoLoginList = new ResponseGetAutoLoginListBO();
            try
            {
                DataSet ds = new DataSet();
                // The connection string comes from the "Setting" Hashtable in web application
                // state; without a current request or that key, the call falls into the catch.
                Hashtable htConfig = (Hashtable) System.Web.HttpContext.Current.Application["Setting"];
                string connnectionString = htConfig["ConnectionString"].ToString();
                CommandExecutor objcoex = new CommandExecutor(connnectionString, true);
                string[] tableName = { "RALVINEX.NotificationSetting.DeviceType" };
                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                spParam.Add("@DeviceId", DbType.String, objAutoLoginBO.DeviceId, ParameterDirection.Input);
                spParam.Add("@AccessId", DbType.String, objAutoLoginBO.AccessId, ParameterDirection.Input);
                spParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objcoex.ExecuteDataSet(CommandType.StoredProcedure, "dbo.sp_GetAutoLoginDetails", ds, tableName, spParam);
                List<AutoLoginBO> objGetTerminalList = new List<AutoLoginBO>();
                string responseCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Tables[0] is read without checking Tables.Count, so a procedure that returns
                    // no table throws here, and the catch reports the exception message with code
                    // "0". With a table but no rows, the fixed "No Record exist" message and code
                    // "0" are returned and responseObject is not set.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToString gives an empty string for any of these columns that
                            // holds a database null, while a missing column throws and ends in the
                            // catch.
                            objGetTerminalList.Add(new AutoLoginBO()
                            {
                                DeviceId = Convert.ToString(dr["DeviceId"]),
                                AccessId = Convert.ToString(dr["AccessId"]),
                                CompanyCode = Convert.ToString(dr["CompanyCode"]),
                                UserName = Convert.ToString(dr["UserName"]),
                                Password = Convert.ToString(dr["Password"])
                            });
                        }
                        objResponseGetAutoLoginList.responseCode = responseCode;
                        objResponseGetAutoLoginList.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseGetAutoLoginList.responseObject = objGetTerminalList;
                        objResponseGetAutoLoginList.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResponseGetAutoLoginList.responseMessage  = "No Record exist";
                        objResponseGetAutoLoginList.RecordCount  = 0;
                        objResponseGetAutoLoginList.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // responseObject is not assigned on this path; RecordCount becomes 0 and the
                // message is the exception's.
                objResponseGetAutoLoginList.responseCode = "0";
                objResponseGetAutoLoginList.RecordCount = 0;
                objResponseGetAutoLoginList.responseMessage = ex.Message;
            }
            return objResponseGetAutoLoginList;
        }
    }
}
