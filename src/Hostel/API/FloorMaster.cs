/*
 * Calls the SaveUpdateGetFloorMaster stored procedure for one floor request and maps the returned
 * rows into a ResponseFloorMasterBO. One FloorMaster, built lazily by _getInstance, is shared by
 * all callers. School, branch, block and building ids are sent for every action; the floor id,
 * name and creator are filled only for a save or update. Each returned row carries both ids and
 * names for its block and building. The list is kept in objFloorMasterBOList as well as the
 * response, and exceptions become a response with code "0".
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
    public class FloorMaster
    {
        static FloorMaster floorMaster;
        /// <summary>
        /// The first read creates the instance; every later read returns the same one.
        /// </summary>
        public static FloorMaster _getInstance
        {
            get
            {
                if (floorMaster == null)
                {
                    floorMaster = new FloorMaster();
                }
                return floorMaster;
            }
        }

        /// <summary>
        /// Replaced on each call; the shared instance means it holds the latest caller's rows.
        /// </summary>
        public List<FloorMasterBO> objFloorMasterBOList { get; set; }

        public ResponseFloorMasterBO AddUpdateGetFloorMaster(FloorMasterBO objFloorMasterBO)
        {
            ResponseFloorMasterBO objResponse = new ResponseFloorMasterBO();
            try
            {
                Hashtable settings = new Hashtable();
                // GET Connection settings    
                String connectionString = (string)(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]);
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tablNames = new string[] { "Floor Master" };

                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);
                spParams.Add("@SchoolId", DbType.Int32, objFloorMasterBO.SchoolId, ParameterDirection.Input);
                spParams.Add("@BranchId", DbType.Int32, objFloorMasterBO.BranchId, ParameterDirection.Input);
                // Block and building ids go out for every action, not only for save and update.
                spParams.Add("@BlockId", DbType.Int32, objFloorMasterBO.BlockId, ParameterDirection.Input);
                spParams.Add("@BuildingId", DbType.Int32, objFloorMasterBO.BuildingId, ParameterDirection.Input);
                spParams.Add("@Action", DbType.String, objFloorMasterBO.Action, ParameterDirection.Input);
                // The ToLower comparison makes "SAVE" and "save" equivalent; a null Action throws
                // and lands in the catch.
                if (objFloorMasterBO.Action.ToLower() == "save" || objFloorMasterBO.Action.ToLower() == "update")
                {
                    if (objFloorMasterBO.Action.ToLower() == "save")
                    {
                        // A save sends a null @FloorId; an update sends the caller's FloorId.
                        spParams.Add("@FloorId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        spParams.Add("@FloorId", DbType.Int32, objFloorMasterBO.FloorId, ParameterDirection.Input);
                    }
                    spParams.Add("@FloorName", DbType.String, objFloorMasterBO.FloorName, ParameterDirection.Input);
                    spParams.Add("@CreatedBy", DbType.Int32, objFloorMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    // Other actions send nulls for creator, floor id and floor name.
                    spParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@FloorId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParams.Add("@FloorName", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name has no schema prefix.
                int val = ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SaveUpdateGetFloorMaster", ds, tablNames, spParams);
                string rCode = System.Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rMessage = System.Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                // This local has the same name as the property; the plain name below means the
                // local, and this. reaches the property.
                List<FloorMasterBO> objFloorMasterBOList = new List<FloorMasterBO>();
                // Property and local point to one list instance, so rows added below appear in
                // both.
                this.objFloorMasterBOList = objFloorMasterBOList;

                if (ds != null)
                {
                    // Tables[0] is read by index; if ExecuteDataSet filled no table, it throws and
                    // the catch answers.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row needs integer values in SchoolId, FloorId, BlockId,
                            // BuildingId and IsActive, since a DBNull there makes Convert.ToInt32
                            // throw. DBNull text columns become empty strings.
                            objFloorMasterBOList.Add(new FloorMasterBO
                            {
                                SchoolId = Convert.ToInt32(dr["SchoolId"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                FloorId = Convert.ToInt32(dr["FloorId"]),
                                BlockId = Convert.ToInt32(dr["BlockId"]),
                                BuildingId = Convert.ToInt32(dr["BuildingId"]),
                                FloorName = Convert.ToString(dr["FloorName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                CreatedDate = Convert.ToString(dr["CreatedDate"]),
                            });
                        }
                        objResponse.responseObject = objFloorMasterBOList;
                        objResponse.responseCode = rCode;
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseMessage = rMessage;
                    }
                    else
                    {
                        // No rows: only the code, message and a zero count are set; responseObject
                        // is untouched.
                        objResponse.responseCode = rCode;
                        objResponse.responseMessage = rMessage;
                        objResponse.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure maps to code "0", a zero count and the exception message.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
