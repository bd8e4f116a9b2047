/*
 * Wraps two SQL Server stored procedures for hostel rooms. SaveUpdateGetRoomMaster saves, updates
 * or lists rooms depending on the action, and dbo.GetAssignedHostelNames returns a branch's rows
 * as one JSON string. Both methods read the connection string from the application's "Setting"
 * table, add @Rcode and @Rmessage output parameters, run the procedure into a DataSet and copy the
 * output code and message into a ResponseRoomMasterBO. An exception anywhere in a method becomes
 * responseCode "0" with the exception text as the message.
 */
using BusinessLayer.Hostel.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Hostel.API
{
    /// <summary>
    /// Callers reach this class through the lazily created shared instance returned by
    /// _getInstance.
    /// </summary>
    public class RoomMaster
    {
        private static RoomMaster roomMaster;
        public static RoomMaster _getInstance
        {
            get
            {
                if (roomMaster == null)
                {
                    roomMaster = new RoomMaster();
                }
                return roomMaster;
            }
        }
        public List<RoomMasterBO> objRoomMasterBOList { get; set; }
        /// <summary>
        /// Runs SaveUpdateGetRoomMaster and maps the rows of its first result table to RoomMasterBO
        /// objects with building, block, floor and room details. The parameters sent depend on
        /// Action, which is compared case-insensitively; a null Action throws and returns
        /// responseCode "0".
        /// </summary>
        public ResponseRoomMasterBO AddUpdateGetRoomMaster(RoomMasterBO objRoomMasterBO)
        {
            ResponseRoomMasterBO objResponseRoomMasterBO = new ResponseRoomMasterBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] Tables = { "Room Master" };
                SpParameters command = new SpParameters(RdbmsType.SqlServer);
                // SchoolId and BranchId are sent for every action, before the branch on Action.
                command.Add("@SchoolId", DbType.Int32, objRoomMasterBO.SchoolId, ParameterDirection.Input);
                command.Add("@BranchId", DbType.Int32, objRoomMasterBO.BranchId, ParameterDirection.Input);
                command.Add("@Action", DbType.String, objRoomMasterBO.Action, ParameterDirection.Input);
                if (objRoomMasterBO.Action.ToLower() == "save" || objRoomMasterBO.Action.ToLower() == "update")
                {
                    // On save, @RoomId is DBNull, so no room ID is taken from the BO; on update,
                    // the BO's RoomId is sent.
                    if (objRoomMasterBO.Action.ToLower() == "save")
                    {
                        command.Add("@RoomId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    }
                    else
                    {
                        command.Add("@RoomId", DbType.Int32, objRoomMasterBO.RoomId, ParameterDirection.Input);
                    }
                    command.Add("@RoomNo", DbType.String, objRoomMasterBO.RoomNo, ParameterDirection.Input);
                    command.Add("@FloorId", DbType.Int32, objRoomMasterBO.FloorId, ParameterDirection.Input);
                    command.Add("@BlockId", DbType.Int32, objRoomMasterBO.BlockId, ParameterDirection.Input);
                    command.Add("@BuildingId", DbType.Int32, objRoomMasterBO.BuildingId, ParameterDirection.Input);
                    command.Add("@CreatedBy", DbType.Int32, objRoomMasterBO.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    // Any other action sends RoomId, RoomNo and CreatedBy as DBNull but still
                    // passes FloorId, BlockId and BuildingId from the BO, so those three are sent
                    // for every action.
                    command.Add("@RoomId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    command.Add("@RoomNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    command.Add("@FloorId", DbType.Int32, objRoomMasterBO.FloorId, ParameterDirection.Input);
                    command.Add("@BlockId", DbType.Int32, objRoomMasterBO.BlockId, ParameterDirection.Input);
                    command.Add("@BuildingId", DbType.Int32, objRoomMasterBO.BuildingId, ParameterDirection.Input);
                    command.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }

                command.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                command.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetRoomMaster", dataSet, Tables, command);
                string Rcode = Convert.ToString(command.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(command.GetOutputParamValue("@Rmessage"));
                List<RoomMasterBO> objRoomMasterBOList = new List<RoomMasterBO>();
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Convert.ToInt32 throws on a DBNull in any of the five ID columns,
                            // which ends the call in the catch block. CreatedDate is kept as
                            // whatever string the column converts to.
                            objRoomMasterBOList.Add
                                (new RoomMasterBO
                                {
                                    BuildingId = Convert.ToInt32(dataRow["BuildingId"]),
                                    BuildingName = Convert.ToString(dataRow["BuildingName"]),
                                    BlockName = Convert.ToString(dataRow["BlockName"]),
                                    FloorName = Convert.ToString(dataRow["FloorName"]),
                                    BlockId = Convert.ToInt32(dataRow["BlockId"]),
                                    FloorId = Convert.ToInt32(dataRow["FloorId"]),
                                    RoomNo = Convert.ToString(dataRow["RoomNo"]),
                                    SchoolId = Convert.ToInt32(dataRow["SchoolId"]),
                                    CreatedDate = Convert.ToString(dataRow["CreatedDate"]),
                                    RoomId = Convert.ToInt32(dataRow["RoomId"]),
                                });
                        }
                        objResponseRoomMasterBO.responseObject = objRoomMasterBOList;
                        objResponseRoomMasterBO.responseCode = Rcode;
                        // RecordCount equals the number of RoomMasterBO objects in responseObject.
                        objResponseRoomMasterBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseRoomMasterBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        objResponseRoomMasterBO.responseCode = Rcode;
                        objResponseRoomMasterBO.responseMessage = Rmessage;
                        objResponseRoomMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject is not set, just as when no rows come back.
                objResponseRoomMasterBO.responseCode = "0";
                objResponseRoomMasterBO.RecordCount = 0;
                objResponseRoomMasterBO.responseMessage = ex.Message;
            }
            return objResponseRoomMasterBO;
        }

        public ResponseRoomMasterBO GetAssignedHostelNames(RoomMasterBO objRoomMasterBO)
        {
            string jsonResponse = string.Empty;
            ResponseRoomMasterBO objResponseRoomMasterBO = new ResponseRoomMasterBO();
            try
            {
                Hashtable hashtable = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] Tables = { "Room Master" };
                SpParameters command = new SpParameters(RdbmsType.SqlServer);
                command.Add("@BranchId", DbType.Int32, objRoomMasterBO.BranchId, ParameterDirection.Input);
                command.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                command.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetAssignedHostelNames", dataSet, Tables, command);
                string Rcode = Convert.ToString(command.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(command.GetOutputParamValue("@Rmessage"));
                List<RoomMasterBO> objRoomMasterBOList = new List<RoomMasterBO>();
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as a JSON array with one object per row,
                        // keyed by column name, so whatever columns the procedure returns reach
                        // the caller unchanged.
                        jsonResponse = JsonConvert.SerializeObject(dataSet.Tables[0]);
                        objRoomMasterBOList.Add(new RoomMasterBO
                        {
                            JsonData=jsonResponse,
                        });
                            // responseObject holds one BO while RecordCount counts table rows.
                            // With 3 rows, the list has a single entry whose JsonData is an array
                            // of 3 objects, and RecordCount is 3.
                            objResponseRoomMasterBO.responseObject = objRoomMasterBOList;
                        objResponseRoomMasterBO.responseCode = Rcode;
                        objResponseRoomMasterBO.RecordCount = dataSet.Tables[0].Rows.Count;
                        objResponseRoomMasterBO.responseMessage = Rmessage;
                    }
                    else
                    {
                        // With no rows, jsonResponse stays empty and no BO is added.
                        objResponseRoomMasterBO.responseCode = Rcode;
                        objResponseRoomMasterBO.responseMessage = Rmessage;
                        objResponseRoomMasterBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure responseCode is "0" and responseObject stays unset, so callers must
                // check the code before reading JsonData.
                objResponseRoomMasterBO.responseCode = "0";
                objResponseRoomMasterBO.RecordCount = 0;
                objResponseRoomMasterBO.responseMessage = ex.Message;
            }
            return objResponseRoomMasterBO;
        }
    }
}
