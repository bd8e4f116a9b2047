/*
 * Fetches and saves period records (name, start and end time, branch) through stored procedures
 * and returns them in ResponsePeriodMaster objects. GetDeletePeriodMasterList sends an action
 * string with a period id and a branch id to SP_GETDelPeriodMasterList, then maps the first result
 * table to PeriodMaster business objects. SaveUpdatePeriodMaster sends one period's fields to
 * SP_AddUpdatePeriodMaster and reads back only its output code and message. Both methods read the
 * connection string from application state on each call and report failures as code "0" with the
 * exception message instead of throwing. The class is used through the single instance returned by
 * _getInstance.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using System.Collections;
using dal;
using System.Data;
using System.Diagnostics;
using BusinessLayer.CommonClass;

namespace BusinessLayer.VALRIVEX.API
{
    public class PeriodMaster : Common
    {
        private static PeriodMaster periodmaster;
        /// <summary>
        /// Lazily creates one shared instance on first access. Both methods work only with local
        /// variables, so calls made through it share no data.
        /// </summary>
        public static PeriodMaster _getInstance
        {
            get
            {
                if (periodmaster == null)
                {
                    periodmaster = new PeriodMaster();
                }

                return periodmaster;
            }
        }
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.PeriodMaster> objPeriodMasterList { get; set; }

        public BusinessLayer.VALRIVEX.BO.ResponsePeriodMaster GetDeletePeriodMasterList(RequestPeriodMaster objRequestPeriodMaster)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // Needs HttpContext.Current and the "Setting" Hashtable in application state. If
                // either is missing, the resulting exception is caught below.
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "PeriodMasterMaster" };

                SpParameters parameter = new SpParameters(RdbmsType.SqlServer);
                parameter.Add("@Action", DbType.String, objRequestPeriodMaster.Action, ParameterDirection.Input);
                parameter.Add("@PeriodMasterId", DbType.Int32, objRequestPeriodMaster.PeriodId, ParameterDirection.Input);
                parameter.Add("@BranchId", DbType.Int32, objRequestPeriodMaster.BranchId, ParameterDirection.Input);
                parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelPeriodMasterList", ds, tableNames, parameter);
                string responseCode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.PeriodMaster> objPeriodMasterList = new List<BusinessLayer.VALRIVEX.BO.PeriodMaster>();          
                // Checking Tables.Count means a procedure that returns no result set yields an
                // empty list rather than an index error. Only the first table is mapped, and any
                // further tables are ignored.
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow drRow in ds.Tables[0].Rows)
                    {
                        objPeriodMasterList.Add(
                                 new BusinessLayer.VALRIVEX.BO.PeriodMaster
                                 {                                     
                                     PeriodId =  Convert.ToInt32(drRow["PeriodId"]),
                                     PeriodName = Convert.ToString(drRow["PeriodName"]),
                                     StartTime = Convert.ToString(drRow["StartTime"]),                              
                                     EndTime = Convert.ToString(drRow["EndTime"]),                                    
                                     BranchId = Convert.ToInt32(drRow["BranchId"]),
                                     BranchName = Convert.ToString(drRow["BranchName"]),
                                     IsActive = Convert.ToInt32(drRow["IsActive"]),
                                     SchoolId = Convert.ToInt32(drRow["SchoolId"]),
                                     SchoolName = Convert.ToString(drRow["SchoolName"])
                                 });
                    }                   
                }              
                
                return new BusinessLayer.VALRIVEX.BO.ResponsePeriodMaster
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objPeriodMasterList
                };
            }  
            catch (Exception e)
            {
                StackTrace trace = new StackTrace();
                // responseObject is null here, whereas a successful call that returns no rows
                // carries an empty list. This lets a failure be told apart from an empty result.
                return new BusinessLayer.VALRIVEX.BO.ResponsePeriodMaster
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
        public ResponsePeriodMaster SaveUpdatePeriodMaster(RequestPeriodMaster objRequestPeriodMaster)
        {
            ResponsePeriodMaster objResponse = null;
            try
            {
                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "PeriodMaster" };

                SpParameters parameter = new SpParameters(RdbmsType.SqlServer);
                parameter.Add("@PeriodMasterId", DbType.Int32, objRequestPeriodMaster.PeriodId, ParameterDirection.Input);
                parameter.Add("@BranchId", DbType.Int32, objRequestPeriodMaster.BranchId, ParameterDirection.Input);                
                parameter.Add("@PeriodMasterName", DbType.String, objRequestPeriodMaster.PeriodName, ParameterDirection.Input);
                parameter.Add("@StartTime", DbType.String, objRequestPeriodMaster.StartTime, ParameterDirection.Input);
                parameter.Add("@EndTime", DbType.String, objRequestPeriodMaster.EndTime, ParameterDirection.Input);               
                parameter.Add("@InsertedUserID", DbType.Int32, objRequestPeriodMaster.InsertedUserID, ParameterDirection.Input);
                parameter.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery is used because no result table is read here, only output
                // parameters. Those parameters hold their values only after this call returns,
                // which is why they are read afterwards.
                ce.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "SP_AddUpdatePeriodMaster", parameter);
                string responseCode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.PeriodMaster> objPeriodMasterList = new List<BusinessLayer.VALRIVEX.BO.PeriodMaster>();

                objResponse = new ResponsePeriodMaster();
                objResponse.responseCode = responseCode;
                objResponse.responseMessage = responseMessage;
                objResponse.responseObject = objPeriodMasterList;
              
            }        
            catch (Exception e)
            {
                objResponse = new ResponsePeriodMaster();
                objResponse.responseCode = "0";
                objResponse.responseMessage = e.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

    }
}
