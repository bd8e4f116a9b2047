/*
 * Creates, updates, deletes or fetches floors through [SittingPlanner].[AddDeleteUpdateGetFloor].
 * It returns the first result table as a JSON string in a one-item response list, along with the
 * procedure's @Rcode and @Rmessage. Each call builds its own executor, parameters and DataSet, so
 * the shared instance carries no query state. Any exception is turned into code "0", zero records
 * and the exception message.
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
    public class FloorMaster
    {
        private static FloorMaster floorMaster;
        /// <summary>
        /// Creates the instance on the first read and hands back that same object afterwards.
        /// </summary>
        public static FloorMaster _getInstance
        {
            get
            {
                if (floorMaster == null) floorMaster = new FloorMaster();
                return floorMaster;
            }
        }

        public List<FloorMasterBO> objBuildingData { get; set; }


        /// <summary>
        /// Sends the same parameter set for every Action, including the building id, quantity and
        /// floor name. An unset id goes out as 0.
        /// </summary>
        public ResponseFloorMasterBO AddDeleteUpdateGetFloor(FloorMasterBO objFloorMaster)
        {

            string FinalJSONData = string.Empty;
            ResponseFloorMasterBO objResponse = new ResponseFloorMasterBO();
            try
            {

                DataSet Ds = new DataSet();

                Hashtable SettingKeys = new Hashtable();
                // Needs an ASP.NET request with a Hashtable stored in application state under
                // "Setting". If it is missing, the catch below reports code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] TableNames = { "Floors" };
                SpParameters objSprParameters_FeeCategory = new SpParameters(RdbmsType.SqlServer);
                objSprParameters_FeeCategory.Add("@Action", DbType.String, objFloorMaster.Action, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@FloorMasterId", DbType.Int32, objFloorMaster.FloorMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BuildingMasterId", DbType.Int32, objFloorMaster.BuildingMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BranchId", DbType.Int32, objFloorMaster.BranchId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Quantity", DbType.Int32, objFloorMaster.Quantity, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@FloorName", DbType.String, objFloorMaster.FloorName, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@CreatedBy", DbType.Int32, objFloorMaster.CreatedBy, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@UpdatedBy", DbType.Int32, objFloorMaster.UpdatedBy, ParameterDirection.Input);
                // Stores whatever CommonMethods.GetIPAddress returns, not
                // objFloorMaster.IpAddress.
                objSprParameters_FeeCategory.Add("@IpAddress", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objSprParameters_FeeCategory.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[SittingPlanner].[AddDeleteUpdateGetFloor]", Ds, TableNames, objSprParameters_FeeCategory);

                // Convert.ToString turns a null output value into an empty string.
                string Rcode = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rmessage"));

                if (Ds != null)
                {
                    // Only the first table is serialized, as a JSON array with one object per row;
                    // any later tables are ignored.
                    if (Ds.Tables.Count > 0)
                    {
                        FinalJSONData = JsonConvert.SerializeObject(Ds.Tables[0]);

                    }
                    // Zero when the procedure returned no table.
                    objResponse.RecordCount = Ds.Tables.Count > 0 ? Ds.Tables[0].Rows.Count : 0;

                }
                else
                    objResponse.RecordCount = 0;

                List<FloorMasterBO> responseObject = new List<FloorMasterBO>();
                // Always one item. With no result table, FloorJSONData is an empty string and
                // RecordCount is 0.
                responseObject.Add(new FloorMasterBO { FloorJSONData = FinalJSONData });
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = responseObject;

                return objResponse;
            }
            catch (Exception ex)
            {
                // responseObject remains null here, unlike the success path, which always sets a
                // list.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

      

    }
}
