/*
 * Sends one building request to the Hostel.AddBuildingMaster stored procedure and maps its first
 * result table into a ResponseBuildingMasterBO. A single BuildingMaster, created on first use of
 * _getInstance, serves every caller. AddUpdateGetBuildingMaster fills the building fields only for
 * a save or update, and adds the caller's IP address on every call. It then copies the procedure's
 * output code and message, the mapped rows and their count into the response. The same list also
 * lands in the shared objBuildingMasterBOList, and any exception is turned into a response with
 * code "0".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using dal;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BusinessLayer.CommonClass;
using System.Linq.Expressions;
using BusinessLayer.Hostel.BO;


namespace BusinessLayer.Hostel.API
{
    public class BuildingMaster
    {
        static BuildingMaster buildingMaster;
        /// <summary>
        /// Lazily creates the instance on its first read; every later read returns that object.
        /// </summary>
        public static BuildingMaster _getInstance
        {
            get
            {
                if (buildingMaster == null)
                {
                    buildingMaster = new BuildingMaster();
                }
                return buildingMaster;
            }
        }

        /// <summary>
        /// Holds the list from the most recent call on the shared instance, so one call can see
        /// another call's rows.
        /// </summary>
        public List<BuildingMasterBO> objBuildingMasterBOList { get; set; }

        public ResponseBuildingMasterBO AddUpdateGetBuildingMaster(BuildingMasterBO objBuildingMasterBO)
        {
            ResponseBuildingMasterBO objResponse = new ResponseBuildingMasterBO();
            try
            {
                Hashtable settings = new Hashtable();
                // GET Connection settings    
                String connectionString = (string)(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                // Only Tables[0] is read further down, by index, not by this name.
                string[] tablNames = new string[] { "Student Master" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@SchoolId", DbType.Int32, objBuildingMasterBO.SchoolId, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objBuildingMasterBO.BranchId, ParameterDirection.Input);
                spParams.Add("@Action", DbType.String, objBuildingMasterBO.Action, ParameterDirection.Input);
                // Action is lowercased before comparing, so "Update" counts as an update. A null
                // Action throws NullReferenceException, which the catch turns into code "0".
                if (objBuildingMasterBO.Action.ToLower() == "save" || objBuildingMasterBO.Action.ToLower() == "update")
                {
                    if (objBuildingMasterBO.Action.ToLower() == "save")
                    {
                        // A save has no existing row, so @BuildingId goes as a database null; an
                        // update sends the caller's BuildingId.
                        spParams.Add("@BuildingId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@BuildingId", DbType.Int32, objBuildingMasterBO.BuildingId, ParameterDirection.Input);
                    }
                    spParams.Add("@BuildingName", DbType.String, objBuildingMasterBO.BuildingName, ParameterDirection.Input);
                    // IsActive goes out as a string-typed parameter but is read back from the rows
                    // as an integer.
                    spParams.Add("@IsActive", DbType.String, objBuildingMasterBO.IsActive, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objBuildingMasterBO.CreatedBy, ParameterDirection.Input);
                    spParams.Add("@BuildingCode", DbType.String, objBuildingMasterBO.BuildingCode, ParameterDirection.Input);
                    spParams.Add("@BuildingDescription", DbType.String, objBuildingMasterBO.BuildingDescription, ParameterDirection.Input);
                    spParams.Add("@BuildingLocation", DbType.String, objBuildingMasterBO.BuildingLocation, ParameterDirection.Input);
                }
                else
                {
                    // Any other action still declares every building parameter, each set to a
                    // database null.
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BuildingId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BuildingName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BuildingCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BuildingDescription", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@BuildingLocation", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Added outside the branch, so every action sends the caller's IP address from
                // CommonMethods.GetIPAddress.
                spParams.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Both outputs are read after the call; @Rcode is Int16 and becomes a string such
                // as "1".
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                int val = ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Hostel.AddBuildingMaster", ds, tablNames, spParams);
                string rCode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                List<BuildingMasterBO> buildingList = new List<BuildingMasterBO>();
                // The property gets the empty list now, so it shows the rows added below.
                objBuildingMasterBOList = buildingList;

                if (ds != null)
                {
                    // If ExecuteDataSet filled no table, Tables[0] throws and the catch reports
                    // the failure.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A DBNull in SchoolId, BuildingId or IsActive makes Convert.ToInt32
                            // throw, losing the whole result. DBNull in a text column such as
                            // BuildingLocation becomes an empty string.
                            buildingList.Add(new BuildingMasterBO
                            {
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),
                                BuildingCode = Convert.ToString(dr["BuildingCode"]),
                                BuildingDescription = Convert.ToString(dr["BuildingDescription"]),
                                BuildingLocation = Convert.ToString(dr["BuildingLocation"]),
                            });
                        }
                        objResponse.responseObject = buildingList;
                        objResponse.responseCode = rCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rMessage;
                    }
                    else
                    {
                        // No rows: responseObject is not assigned, and RecordCount is 0.
                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures come back as code "0" with the exception message; RecordCount is reset.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
