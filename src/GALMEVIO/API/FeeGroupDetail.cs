/*
 * Fetches fee-group details for a branch, class and fee group from Fee.GetFeeGroupDetails and
 * returns the first result table as one JSON string. Callers use the shared instance from
 * _getInstance, which keeps no state between calls. Errors come back as code "0" with the
 * exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// API FOR FEE GROUP DETAIL
    /// </summary>
    public class FeeGroupDetail
    {
        // create a singletone object
        static FeeGroupDetail objectFeeGroupDetail = null;
        /// <summary>
        /// Created on first read and returned unchanged on every later read.
        /// </summary>
        public static FeeGroupDetail _getInstance
        {
            get
            {
                if (objectFeeGroupDetail == null)
                {
                    objectFeeGroupDetail = new FeeGroupDetail();
                }
                return objectFeeGroupDetail;
            }
        }
        /// <summary>
        /// GET FEEGROUP DETAIL
        /// </summary>
        public ResponseFeeGroupDetailBO GetFeeGroupDetail(FeeGroupDetailBO objFeeGroupDetailBO)
        {
            ResponseFeeGroupDetailBO objResponseFeeGroupDetailBO = new ResponseFeeGroupDetailBO();
            // Starts empty and stays empty when the procedure returns no rows, because
            // serialization happens only for a non-empty table.
            string dtString = string.Empty;
            try
            {
                DataSet dsTable = new DataSet();
                
                Hashtable hshTabel = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableName = { "AnySummary" };
                SpParameters objSpParameters = new SpParameters(App.DBType);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objFeeGroupDetailBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CurrentClassId", System.Data.DbType.Int32, objFeeGroupDetailBO.CurrentClassId, ParameterDirection.Input);
                objSpParameters.Add("@FeeGroupId", System.Data.DbType.Int32, objFeeGroupDetailBO.FeeGroupId, ParameterDirection.Input);
                // @Action is always sent as an empty string.
                objSpParameters.Add("@Action", System.Data.DbType.String, "", ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetFeeGroupDetails", dsTable, tableName, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (dsTable != null)
                {
                    // With no rows, the response still carries the procedure's Rcode and Rmessage,
                    // with RecordCount 0 and an empty dtasstring. There is no fixed "not exist"
                    // message in this method.
                    if(dsTable.Tables[0].Rows.Count >0)
                    {
                      dtString = JsonConvert.SerializeObject(dsTable.Tables[0]);
                    }
                    
                    List<FeeGroupDetailBO> objects = new List<FeeGroupDetailBO>();
                    objects.Add(new FeeGroupDetailBO()
                    {
                        dtasstring = dtString
                    });
                    objResponseFeeGroupDetailBO.responseCode = Rcode;
                    // Counts table rows, so it is 0 exactly when dtasstring is empty.
                    objResponseFeeGroupDetailBO.RecordCount = dsTable.Tables[0].Rows.Count;
                    objResponseFeeGroupDetailBO.responseObject = objects;
                    objResponseFeeGroupDetailBO.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                // If Tables[0] is missing or any other step fails, the response gets code "0",
                // RecordCount 0 and the exception message.
                objResponseFeeGroupDetailBO.responseCode = "0";
                objResponseFeeGroupDetailBO.RecordCount = 0;
                objResponseFeeGroupDetailBO.responseMessage = ex.Message;
            }
            return objResponseFeeGroupDetailBO;
        }
    }
}
