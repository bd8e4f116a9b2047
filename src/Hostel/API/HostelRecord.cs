/*
 * Fetches hostel dashboard figures at several levels, each level from its own stored procedure in
 * the Hostel schema: building, block, floor, room, plus an overall vacant and reserved bed count.
 * Every method follows the same path. It chooses input parameters from the request's Action, adds
 * the @Rcode and @Rmessage outputs and runs the procedure into a DataSet. It maps each row of the
 * first table into a HostelRecordBO, filling only the columns that procedure returns, and wraps
 * the list with the code, message and row count. The instance comes from _getInstance, and an
 * exception in any method becomes responseCode "0" with its text.
 */
using BusinessLayer.Hostel.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using dal;

namespace BusinessLayer.Hostel.API
{
    public class HostelRecord
    {
        #region this class is used to create instance
        /// <summary>
        /// Built on the first read of _getInstance and returned unchanged afterwards; the methods
        /// below do not write to the instance's property.
        /// </summary>
        private static HostelRecord hostelRecord;
        public static HostelRecord _getInstance
        {
            get
            {
                if (hostelRecord == null)
                {
                    hostelRecord = new HostelRecord();
                }
                return hostelRecord;
            }
        }
        #endregion this class is use to CreateInstance

        /// <summary>
        /// Kept on the shared instance; each method builds its own list locally and returns it in
        /// the response object.
        /// </summary>
        public List<HostelRecordBO> objHostlNoBOList { get; set; }
        /// Gets Hostel Record By BuildingId
        public ResponseHostelRecordBO GetHostelRecordByBuildingId(HostelRecordBO objHostelRecordBO)
        {
            ResponseHostelRecordBO _objResponseHostelRecordBO = new ResponseHostelRecordBO();
            try
            {
                Hashtable htPersonalInfo = new Hashtable();
                // Each call builds its own executor from the application's Setting hashtable; a
                // missing ConnectionString entry throws and is reported through the catch.
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // Rows are later read from Tables[0] by index, not by this name.
                string[] strtableNames = { "Hostel Record" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);
                // The comparison ignores case, so "Building" or "BUILDING" sends the building
                // filter, and a null Action throws here and ends in the catch with code "0". For
                // example Action "Building", BranchId 3, BuildingId 7, SchoolId 1 sends those four
                // inputs. Any other Action, such as "all", sends only @Action and @SchoolId,
                // leaving branch and building out.
                if (objHostelRecordBO.Action.ToLower() == "building")
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@BranchId", DbType.Int32, objHostelRecordBO.BranchId, ParameterDirection.Input);
                    pr.Add("@BuildingId", DbType.Int32, objHostelRecordBO.BuildingId, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }
                else
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }              
                // The outputs are added after either branch's inputs, so both branches return a
                // code and message.
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Hostel].[CountDashBoardrecord]", ds, strtableNames, pr);
                // Both outputs become strings, so an @Rcode of 1 reaches the caller as "1"; the
                // other methods convert the same way.
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                // This local has the same name as the class property and hides it, so the property
                // is not touched here.
                List<HostelRecordBO> objHostlNoBOList = new List<HostelRecordBO>();
                if (ds != null)
                {
                    // Tables[0] must exist; if the DataSet holds no table this index throws and
                    // the catch reports code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {                        
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Only the building-level columns are read here; fields such as
                            // BlockId or TotalBed stay at their defaults. A database null in any
                            // integer column makes Convert.ToInt32 throw and fails the whole call,
                            // while a null BuildingName becomes an empty string.
                            objHostlNoBOList.Add(new HostelRecordBO()
                            {
                                Building = Convert.ToInt32(dr["Building"]),
                                BuildingName = Convert.ToString(dr["BuildingName"]),                                
                                
                                Block = Convert.ToInt32(dr["Block"]),
                                Floor = Convert.ToInt32(dr["Floor"]),
                                Room = Convert.ToInt32(dr["Room"]),
                                Bed = Convert.ToInt32(dr["Bed"]),
                                Student = Convert.ToInt32(dr["Student"])                                
                            });
                        }

                        _objResponseHostelRecordBO.responseObject = objHostlNoBOList;
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        // RecordCount equals the number of rows, with one HostelRecordBO per row.
                        _objResponseHostelRecordBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        // With zero rows responseObject is not assigned.
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;
                        _objResponseHostelRecordBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here with code "0" and its message, whether from a missing
                // setting, a null Action, a missing table or a null integer column.
                _objResponseHostelRecordBO.responseCode = "0";
                _objResponseHostelRecordBO.RecordCount = 0;
                _objResponseHostelRecordBO.responseMessage = ex.Message;
            }
            return _objResponseHostelRecordBO;
        }


        /// Gets Hostel Record By BlockId
        public ResponseHostelRecordBO GetHostelRecordByBlockId(HostelRecordBO objHostelRecordBO)
        {
            // Same flow as the building method, but against the block-level procedure and with
            // @BlockId in place of @BuildingId.
            ResponseHostelRecordBO _objResponseHostelRecordBO = new ResponseHostelRecordBO();
            try
            {
                Hashtable htPersonalInfo = new Hashtable();
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strtableNames = { "Hostel Record" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);
                // The block filter is sent only when Action is "block" in any case; otherwise only
                // @Action and @SchoolId go to the procedure. Unlike the floor and room methods, no
                // @BuildingId is sent here.
                if (objHostelRecordBO.Action.ToLower() == "block")
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@BranchId", DbType.Int32, objHostelRecordBO.BranchId, ParameterDirection.Input);
                    pr.Add("@BlockId", DbType.Int32, objHostelRecordBO.BlockId, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }
                else
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Block totals come from this procedure, and only its first result table is read.
                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Hostel].[CountDashboardCountByBlockId]", ds, strtableNames, pr);
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<HostelRecordBO> objHostlNoBOList = new List<HostelRecordBO>();
                if (ds != null)
                {
                    // As in the building method, a DataSet with no table throws at this index and
                    // ends in the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Rows are read as block-level figures: names, BlockId and the floor,
                            // room, bed and reserved-bed totals. Integer columns go through
                            // Convert.ToInt32, so a null fails the call, while null names become
                            // empty strings.
                            objHostlNoBOList.Add(new HostelRecordBO()
                            {
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                BlockId = Convert.ToInt32(dr["BlockId"]),
                                TotalFloor = Convert.ToInt32(dr["TotalFloor"]),
                                TotalRoom = Convert.ToInt32(dr["TotalRoom"]),
                                TotalBed = Convert.ToInt32(dr["TotalBed"]),
                                ReservedBed = Convert.ToInt32(dr["ReservedBed"])

                            });
                        }

                        _objResponseHostelRecordBO.responseObject = objHostlNoBOList;
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;
                        _objResponseHostelRecordBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                _objResponseHostelRecordBO.responseCode = "0";
                _objResponseHostelRecordBO.RecordCount = 0;
                _objResponseHostelRecordBO.responseMessage = ex.Message;
            }
            return _objResponseHostelRecordBO;
        }

        /// Gets Hostel Record By Floor Id
        public ResponseHostelRecordBO GetHostelRecordByFloorId(HostelRecordBO objHostelRecordBO)
        {
            // Same flow as the block method, with a wider filter and the floor-level procedure.
            ResponseHostelRecordBO _objResponseHostelRecordBO = new ResponseHostelRecordBO();
            try
            {
                Hashtable htPersonalInfo = new Hashtable();
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strtableNames = { "Hostel Record" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);
                // The floor branch passes BuildingId, BlockId and FloorId together, taking
                // whatever values the request holds for each. Any other Action sends only @Action
                // and @SchoolId.
                if (objHostelRecordBO.Action.ToLower() == "floor")
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@BranchId", DbType.Int32, objHostelRecordBO.BranchId, ParameterDirection.Input);
                    pr.Add("@BuildingId", DbType.Int32, objHostelRecordBO.BuildingId, ParameterDirection.Input);
                    pr.Add("@BlockId", DbType.Int32, objHostelRecordBO.BlockId, ParameterDirection.Input);
                    pr.Add("@FloorId", DbType.Int32, objHostelRecordBO.FloorId, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }
                else
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Hostel].[CountDashboardCountByFloorId]", ds, strtableNames, pr);
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<HostelRecordBO> objHostlNoBOList = new List<HostelRecordBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Floor rows add TotalVacant and carry FloorId; TotalFloor and the ids
                            // of other levels stay at their defaults.
                            objHostlNoBOList.Add(new HostelRecordBO()
                            {
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                FloorName = Convert.ToString(dr["FloorName"]),
                                FloorId = Convert.ToInt32(dr["FloorId"]),
                                TotalVacant = Convert.ToInt32(dr["TotalVacant"]),
                                TotalRoom = Convert.ToInt32(dr["TotalRoom"]),
                                TotalBed = Convert.ToInt32(dr["TotalBed"]),
                                ReservedBed = Convert.ToInt32(dr["ReservedBed"])

                            });
                        }

                        _objResponseHostelRecordBO.responseObject = objHostlNoBOList;
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;
                        _objResponseHostelRecordBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                _objResponseHostelRecordBO.responseCode = "0";
                _objResponseHostelRecordBO.RecordCount = 0;
                _objResponseHostelRecordBO.responseMessage = ex.Message;
            }
            return _objResponseHostelRecordBO;
        }

        /// Gets Hostel Record By Room Id
        public ResponseHostelRecordBO GetHostelRecordByRoomId(HostelRecordBO objHostelRecordBO)
        {
            // Same flow again, now filtered down to a single room.
            ResponseHostelRecordBO _objResponseHostelRecordBO = new ResponseHostelRecordBO();
            try
            {
                Hashtable htPersonalInfo = new Hashtable();
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strtableNames = { "Hostel Record" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);
                // The room branch sends the full chain of building, block, floor and room ids
                // along with branch and school. Other Action values send only @Action and
                // @SchoolId.
                if (objHostelRecordBO.Action.ToLower() == "room")
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@BranchId", DbType.Int32, objHostelRecordBO.BranchId, ParameterDirection.Input);
                    pr.Add("@BuildingId", DbType.Int32, objHostelRecordBO.BuildingId, ParameterDirection.Input);
                    pr.Add("@BlockId", DbType.Int32, objHostelRecordBO.BlockId, ParameterDirection.Input);
                    pr.Add("@FloorId", DbType.Int32, objHostelRecordBO.FloorId, ParameterDirection.Input);
                    pr.Add("@RoomId", DbType.Int32, objHostelRecordBO.RoomId, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }
                else
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Hostel].[CountDashboardCountByRoomId]", ds, strtableNames, pr);
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<HostelRecordBO> objHostlNoBOList = new List<HostelRecordBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Room rows carry RoomId and RoomNo with vacant, total and reserved
                            // bed counts; TotalRoom is not read here, so it stays at its default.
                            objHostlNoBOList.Add(new HostelRecordBO()
                            {                            
                                BuildingName = Convert.ToString(dr["BuildingName"]),
                                BlockName = Convert.ToString(dr["BlockName"]),
                                FloorName = Convert.ToString(dr["FloorName"]),
                                RoomId= Convert.ToInt32(dr["RoomId"]),
                                RoomNo = Convert.ToString(dr["RoomNo"]),
                                TotalVacant = Convert.ToInt32(dr["TotalVacant"]),                                
                                TotalBed = Convert.ToInt32(dr["TotalBed"]),
                                ReservedBed = Convert.ToInt32(dr["ReservedBed"])
                            });
                        }

                        _objResponseHostelRecordBO.responseObject = objHostlNoBOList;
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;
                        _objResponseHostelRecordBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                _objResponseHostelRecordBO.responseCode = "0";
                _objResponseHostelRecordBO.RecordCount = 0;
                _objResponseHostelRecordBO.responseMessage = ex.Message;
            }
            return _objResponseHostelRecordBO;
        }

        /// Gets Hostel Assign And Unassign Bed
        public ResponseHostelRecordBO GetHostelAssignAndUnassignBed(HostelRecordBO objHostelRecordBO)
        {
            // Reads vacant and reserved bed figures for a branch and school.
            ResponseHostelRecordBO _objResponseHostelRecordBO = new ResponseHostelRecordBO();
            try
            {
                Hashtable htPersonalInfo = new Hashtable();
                dal.CommandExecutor CmdExecutor = new dal.CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strtableNames = { "Hostel Record" };
                SpParameters pr = new SpParameters(dal.RdbmsType.SqlServer);
                // Only "get", in any case, adds inputs. For any other Action the procedure is
                // called with just the two output parameters and no @Action at all.
                if (objHostelRecordBO.Action.ToLower() == "get")
                {
                    pr.Add("@Action", DbType.String, objHostelRecordBO.Action, ParameterDirection.Input);
                    pr.Add("@BranchId", DbType.Int32, objHostelRecordBO.BranchId, ParameterDirection.Input);                  
                    pr.Add("@SchoolId", DbType.Int32, objHostelRecordBO.SchoolId, ParameterDirection.Input);
                }                
                pr.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                pr.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                CmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Hostel].[CountDetailOcAndVacantBed]", ds, strtableNames, pr);
                string strResponseCode = Convert.ToString(pr.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(pr.GetOutputParamValue("@Rmessage"));

                List<HostelRecordBO> objHostlNoBOList = new List<HostelRecordBO>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Only TotalVacant and ReservedBed are read from each row; every other
                            // field of the returned objects keeps its default.
                            objHostlNoBOList.Add(new HostelRecordBO()
                            {
                                TotalVacant = Convert.ToInt32(dr["TotalVacant"]),
                                ReservedBed = Convert.ToInt32(dr["ReservedBed"])
                            });
                        }

                        _objResponseHostelRecordBO.responseObject = objHostlNoBOList;
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.RecordCount = ds.Tables[0].Rows.Count;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;

                    }
                    else
                    {
                        _objResponseHostelRecordBO.responseCode = strResponseCode;
                        _objResponseHostelRecordBO.responseMessage = strResponseMessage;
                        _objResponseHostelRecordBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                _objResponseHostelRecordBO.responseCode = "0";
                _objResponseHostelRecordBO.RecordCount = 0;
                _objResponseHostelRecordBO.responseMessage = ex.Message;
            }
            return _objResponseHostelRecordBO;
        }

    }
}
