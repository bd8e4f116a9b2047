/*
 * Fetches per-slot dashboard counts for one branch and mess from the stored procedure
 * Mess.MessDashboardRecord and turns each returned row into a MessDashboardBO. Unlike the other
 * mess calls, it sends no @Action, only the two ids plus the output code and message. The list,
 * row count and the procedure's code and message go back in the response, and exceptions become
 * code "0" with their message.
 */
using BusinessLayer.Mess.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;

namespace BusinessLayer.Mess.API
{
    public class MessDashboard
    {
        private static MessDashboard messDashboard;
        public static MessDashboard _getInstance
        {
            get
            {
                if (messDashboard == null)
                {
                    messDashboard = new MessDashboard();
                }
                return messDashboard;
            }
        }

        public List<MessDashboardBO> objMessDashboardBOList { get; set; }
        /// <summary>
        /// Row columns map by name, with two renames: Total fills TotalPresent and MessSlotName
        /// fills SlotName. Each column must be present, and each numeric one must convert to an
        /// integer.
        /// </summary>
        public ResponseMessDashboardBO GetMessDashboard(MessDashboardBO objMessDashboardBO)
        {
            ResponseMessDashboardBO userResponse = new ResponseMessDashboardBO();
            try
            {
                Hashtable htspGetValuesStrings = new Hashtable();
                // The connection string comes from the application's Setting hashtable, so this
                // needs a live HttpContext.
                CommandExecutor objSQLControl1 = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] StrTableName = { "Dashboard Master" };

                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);
                objSpPara.Add("@BranchId", DbType.Int32, objMessDashboardBO.BranchId, ParameterDirection.Input);
                objSpPara.Add("@MessId", DbType.Int32, objMessDashboardBO.MessId, ParameterDirection.Input);               
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
               

                objSQLControl1.ExecuteDataSet(CommandType.StoredProcedure, "Mess.MessDashboardRecord", ds, StrTableName, objSpPara);
                string responsecode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string responsemessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));


                List<MessDashboardBO> objMessDashboardBOList = new List<MessDashboardBO>();
                if (ds != null)
                {   
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objMessDashboardBOList.Add(new MessDashboardBO()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                MessId = Convert.ToInt32(dr["MessId"]),
                                TotalPresent = Convert.ToInt32(dr["Total"]),
                                PresentStaff = Convert.ToInt32(dr["PresentStaff"]),
                                SlotName = Convert.ToString(dr["MessSlotName"]),
                                TotalStudent = Convert.ToInt32(dr["TotalStudent"]),
                                TotalStaff = Convert.ToInt32(dr["TotalStaff"])

                            });

                        }
                        // RecordCount below equals the number of entries in this list, one per
                        // returned row.
                        userResponse.responseObject = objMessDashboardBOList;
                        userResponse.responseCode = responsecode;
                        userResponse.RecordCount = ds.Tables[0].Rows.Count;
                        userResponse.responseMessage = responsemessage;
                    }
                    else
                    {
                        // With no rows, only the message and count are set; responseCode keeps the
                        // new response object's starting value instead of the procedure's code.
                        userResponse.responseMessage = "Record not exist in database";
                        userResponse.RecordCount = 0;
                    }
                }
                else
                {
                    userResponse.responseMessage = "Record not exist in database";
                    userResponse.RecordCount = 0;
                    userResponse.responseCode = "0";
                }
            }
            catch (Exception ex)
            {
                // Conversion, connection or missing-setting failures all end here with code "0".
                userResponse.responseCode = "0";
                userResponse.responseMessage = ex.Message;
                userResponse.RecordCount = 0;
            }
            return userResponse;
        }
    }
}
