/*
 * Looks up greeting-app users through the SearchGreetingAppUsers stored procedure and returns them
 * wrapped in a response object. Callers reach the lookup through a shared instance created on
 * first use. Each call builds a command executor from the application's connection string and
 * sends the action, plus the mobile number for a get. It then maps each row of the first result
 * table into a user object and copies the procedure's output code and message into the response.
 * Any exception becomes a response with code "0" and the exception text.
 */
using BusinessLayer.SuperAdmin.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SuperAdmin.API
{
    public class GreetingAppUser
    {
        private static GreetingAppUser greetingAppUser;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static GreetingAppUser _getInstance
        {
            get
            {
                if (greetingAppUser == null)
                {
                    greetingAppUser = new GreetingAppUser();
                }
                return greetingAppUser;
            }
        }
        public List<BO.GreetingAppUserBO> objGreetingAppUserBOList
        {
            get;
            set;
        }
        public BO.ResponseGreetingAppUserBO GetGreetingAppUserRecord(BO.GreetingAppUserBO objGreetingAppUserBO)
        {
            BO.ResponseGreetingAppUserBO responseGreetingAppUserBO = new BO.ResponseGreetingAppUserBO();
            try
            {
                // The connection string is read from the "Setting" hashtable kept in application
                // state, so this needs a live HttpContext; without one the call fails and falls to
                // the catch block.
                CommandExecutor comfactory = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] _tables = { "Users" };

                SpParameters sParam = new SpParameters(RdbmsType.SqlServer);
                sParam.Add("@Action", DbType.String, objGreetingAppUserBO.Action, ParameterDirection.Input);
                // The comparison ignores case, so "Get" or "GET" also sends @MobileNo; a null
                // Action throws here and the catch returns code "0".
                if (objGreetingAppUserBO.Action.ToLower() == "get")
                {
                    sParam.Add("@MobileNo", DbType.String, objGreetingAppUserBO.MobileNo, ParameterDirection.Input);
                }
                sParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                comfactory.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SearchGreetingAppUsers]", ds, _tables, sParam);
                // Output parameters are only filled once the procedure has run, so they are read
                // after ExecuteDataSet.
                string ResposneCode = Convert.ToString(sParam.GetOutputParamValue("@Rcode"));
                string ResponseMsg = Convert.ToString(sParam.GetOutputParamValue("@Rmessage"));

                // The list is rebuilt on each call, local to the call, so concurrent calls on the
                // shared instance keep their own rows.
                List<BO.GreetingAppUserBO> objGreetingAppUserBOList = new List<GreetingAppUserBO>();
                if (ds != null)
                {
                    // Only the first table is read; if no table came back, the index throws and
                    // the catch block handles it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objGreetingAppUserBOList.Add(new BO.GreetingAppUserBO
                            {
                                StaffId = Convert.ToInt32(row["StaffMasterId"]),

                                StaffName = Convert.ToString(row["StaffName"]),
                                CompanyCode = Convert.ToString(row["CompanyCode"]),
                                MobileNo = Convert.ToString(row["MobileNo"]),
                                AppAccessId = Convert.ToString(row["AppAccessId"])

                            });
                        }
                        responseGreetingAppUserBO.responseObject = objGreetingAppUserBOList;
                        responseGreetingAppUserBO.responseCode = ResposneCode;
                        responseGreetingAppUserBO.RecordCount = ds.Tables[0].Rows.Count;
                        responseGreetingAppUserBO.responseMessage = ResponseMsg;
                    }
                    else
                    {
                        // With no rows, responseCode is not set here, so it keeps whatever value
                        // the response object starts with.
                        responseGreetingAppUserBO.responseMessage = ResponseMsg;
                        responseGreetingAppUserBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                responseGreetingAppUserBO.responseCode = "0";
                responseGreetingAppUserBO.RecordCount = 0;
                responseGreetingAppUserBO.responseMessage = ex.Message;
            }
            return responseGreetingAppUserBO;
        }
    }
}
