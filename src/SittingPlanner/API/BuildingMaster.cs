/*
 * Creates, updates, deletes or fetches buildings by calling
 * [SittingPlanner].[AddDeleteUpdateGetBuilding]. The first result table is returned as a JSON
 * string in a one-item response list. The shared instance from _getInstance holds no data, and
 * each call makes its own executor and parameter set. The procedure's @Rcode and @Rmessage are
 * copied into the response, and an exception becomes code "0" with its message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using dal;
using BusinessLayer.SittingPlanner.BO;
using Newtonsoft.Json;
using System.Web;

namespace BusinessLayer.SittingPlanner.API
{
    public class BuildingMaster
    {
        private static BuildingMaster buildingMaster;
        /// <summary>
        /// Creates one shared instance on the first read and returns it on every later read.
        /// </summary>
        public static BuildingMaster _getInstance
        {
            get
            {
                if (buildingMaster == null) buildingMaster = new BuildingMaster();
                return buildingMaster;
            }
        }

        /// <summary>
        /// Sends every parameter whatever the Action is. Fields an action doesn't use still go out
        /// with their current values, such as 0 for ids that were never set.
        /// </summary>
        public ResponseBuildingMasterBO AddDeleteUpdateGetBuilding(BuildingMasterBO objBuildingMaster)
        {

            string FinalJSONData = string.Empty;
            ResponseBuildingMasterBO objResponse = new ResponseBuildingMasterBO();
            try
            {

                DataSet Ds = new DataSet();

                Hashtable SettingKeys = new Hashtable();
                // The connection string comes from the application-state Hashtable under
                // "Setting", so this needs an ASP.NET request. A failure here is caught below.
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] TableNames = { "Buildings" };
                SpParameters objSprParameters_FeeCategory = new SpParameters(RdbmsType.SqlServer);
                objSprParameters_FeeCategory.Add("@Action", DbType.String, objBuildingMaster.Action, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BuildingMasterId", DbType.Int32, objBuildingMaster.BuildingMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Quantity", DbType.Int32, objBuildingMaster.Quantity, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BranchId", DbType.Int32, objBuildingMaster.BranchId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BulidingName", DbType.String, objBuildingMaster.BulidingName, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@CreatedBy", DbType.Int32, objBuildingMaster.CreatedBy, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@UpdatedBy", DbType.Int32, objBuildingMaster.UpdatedBy, ParameterDirection.Input);
                // Stores whatever CommonMethods.GetIPAddress returns; the request's IpAddress
                // field is not read.
                objSprParameters_FeeCategory.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objSprParameters_FeeCategory.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[SittingPlanner].[AddDeleteUpdateGetBuilding]", Ds, TableNames, objSprParameters_FeeCategory);

                // Convert.ToString gives an empty string when an output value is null.
                string Rcode = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rmessage"));

                if (Ds != null)
                {
                    // Only the first table is kept. Newtonsoft writes it as a JSON array with one
                    // object per row.
                    if (Ds.Tables.Count > 0)
                    {
                        FinalJSONData = JsonConvert.SerializeObject(Ds.Tables[0]);
                    }
                    // Zero when no table came back.
                    objResponse.RecordCount = Ds.Tables.Count > 0 ? Ds.Tables[0].Rows.Count : 0;

                }
                else
                    objResponse.RecordCount = 0;

                List<BuildingMasterBO> responseObject = new List<BuildingMasterBO>();
                // The list always holds exactly one item. With no tables, its BuildingJSONData is
                // an empty string and RecordCount is 0.
                responseObject.Add(new BuildingMasterBO { BuildingJSONData = FinalJSONData });
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = responseObject;

                return objResponse;
            }
            catch (Exception ex)
            {
                // responseObject stays null on this path, so callers check responseCode first.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
