/*
 * Reads or saves the priority order of fees for a branch through the stored procedure
 * Fee.AddUpdateGetFeePriority. The save path sends the details as a table-valued parameter.
 * Callers share one instance from _getInstance. AddUpdateGetFeePriority fills an in-memory table
 * from the request, chooses inputs by Action, runs the procedure and maps the first result table
 * into FeePriorityDetailsList rows. The procedure's code and message are returned with those rows,
 * and an exception produces code "0", RecordCount 0 and its message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class FeePriorityMaster
    {
        public List<FeePriorityDetailsList> objFeePriorityDetailsList { get; set; }
        private static FeePriorityMaster objectFeePriorityMaster;
        public static FeePriorityMaster _getInstance
        {
            get
            {
                if (objectFeePriorityMaster == null)
                {
                    objectFeePriorityMaster = new FeePriorityMaster();
                }
                return objectFeePriorityMaster;
            }
        }
        public ResponseFeePriorityMasterBO AddUpdateGetFeePriority(FeePriorityMasterBO objFeePriorityMasterBO)
        {
            ResponseFeePriorityMasterBO objResponseFeePriorityMasterBO = new ResponseFeePriorityMasterBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable setting = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                // These three columns, in this order, make up the structured @FeePriorityDetails
                // parameter. The rows added later supply values in the same order: BranchId,
                // FeeId, PriorityOrder.
                dt.Columns.Add("BranchId");
                dt.Columns.Add("FeeId");
                dt.Columns.Add("PriorityOrder");
                dal.CommandExecutor cmde = new dal.CommandExecutor(connectionString, true);
                string[] TableNames = { "FeePriorityMaster" };
                dal.SpParameters sps = new dal.SpParameters(dal.RdbmsType.SqlServer);
                sps.Add("@Action", DbType.String, objFeePriorityMasterBO.Action, ParameterDirection.Input);
             
                {
              
                    // Action is matched case-insensitively. For "get" the structured parameter is
                    // still supplied but with the empty table, and CreatedBy and IpAddress go as
                    // nulls.
                    if (objFeePriorityMasterBO.Action.ToLower() == "get")
                    {
                        sps.Add("@BranchId", DbType.Int32, objFeePriorityMasterBO.BranchId, ParameterDirection.Input);
                        sps.AddSQL("@FeePriorityDetails", SqlDbType.Structured, dt, ParameterDirection.Input);
                        sps.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                        sps.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                   
                    else if (objFeePriorityMasterBO.Action.ToLower() == "save")
                    {
                        // Each list entry becomes one row. For example, entries (branch 2, fee 7,
                        // priority 1) and (2, 9, 2) give a two-row table. A null list throws into
                        // the catch. @BranchId comes from the top-level object, not from these
                        // rows.
                        foreach (FeePriorityDetailsList objFeePriorityDetailsList in objFeePriorityMasterBO.feePriorityDetailsList)
                        {
                            dt.Rows.Add(objFeePriorityDetailsList.BranchId, objFeePriorityDetailsList.FeeId, objFeePriorityDetailsList.PriorityOrder);
                        }
                        sps.Add("@BranchId", DbType.Int32, objFeePriorityMasterBO.BranchId, ParameterDirection.Input);
                        sps.AddSQL("@FeePriorityDetails", SqlDbType.Structured, dt, ParameterDirection.Input);
                        sps.Add("@CreatedBy", DbType.Int32, objFeePriorityMasterBO.CreatedBy, ParameterDirection.Input);
                        // The save records the creator and the address returned by
                        // CommonMethods.GetIPAddress.
                        sps.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    }
                    //  //==================================For Output Parameter====================================================//  
                    sps.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    sps.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                    cmde.ExecuteDataSet
                        (CommandType.StoredProcedure, "Fee.AddUpdateGetFeePriority", ds, TableNames, sps);
                }
                // Kept local to this call, since the class is used through a shared instance.
                List<FeePriorityDetailsList> feePriorityDetailsRows = new List<FeePriorityDetailsList>();
                var responseCode = Convert.ToString(sps.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(sps.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // Every mapped column goes through Convert.ToInt32 except FeeName, so a DBNull
                    // in any of those columns throws and discards the whole result.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRowFeePriorityMaster in ds.Tables[0].Rows)
                        {
                            feePriorityDetailsRows.Add(new FeePriorityDetailsList()
                            {
                                Id = Convert.ToInt32(dataRowFeePriorityMaster["Id"]),
                                BranchId = Convert.ToInt32(dataRowFeePriorityMaster["BranchId"]),
                                FeeId = Convert.ToInt32(dataRowFeePriorityMaster["FeeId"]),
                                FeeName = Convert.ToString(dataRowFeePriorityMaster["FeeName"]),
                                PriorityOrder = Convert.ToInt32(dataRowFeePriorityMaster["PriorityOrder"])
                            });
                        }
                    }
                    // The response is built even when no rows came back. In that case it carries
                    // an empty list, RecordCount 0, and the procedure's code and message.
                    var Responsebject = new List<FeePriorityMasterBO>()
                    {
                        new FeePriorityMasterBO() { feePriorityDetailsList = feePriorityDetailsRows }
                    };
                    objResponseFeePriorityMasterBO.responseCode = responseCode;
                    objResponseFeePriorityMasterBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseFeePriorityMasterBO.responseObject = Responsebject;
                    objResponseFeePriorityMasterBO.responseMessage = responseMessage;
                }
               

            }
            catch (Exception ex)
            {
                // The catch clears RecordCount to 0 and leaves responseObject unset.
                objResponseFeePriorityMasterBO.responseCode = "0";

                objResponseFeePriorityMasterBO.RecordCount = 0;
                objResponseFeePriorityMasterBO.responseMessage = ex.Message;
            }
            return objResponseFeePriorityMasterBO;
        }

    }
}
