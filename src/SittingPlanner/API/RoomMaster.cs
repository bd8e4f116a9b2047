/*
 * Calls SittingPlanner stored procedures for rooms and bench seating behind a lazily created
 * shared instance. Every method reads the connection string from application state and adds input
 * parameters plus the @Rcode and @Rmessage outputs. It runs the procedure through CommandExecutor
 * and shapes the first result table into a ResponseRoomMasterBO. The room and bench-update methods
 * return that table as one JSON string. The two layout methods group its flat rows into nested
 * BO.SittingPlanner objects, one per room or per building and floor, each carrying its
 * SittingPlannerList rows. Exceptions become response code "0" with the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SittingPlanner.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace BusinessLayer.SittingPlanner.API
{
    public class RoomMaster
    {
        /// <summary>
        /// Shared instance behind _getInstance. Like RequiredData, this class keeps no per-call
        /// rows; each method builds its result list locally.
        /// </summary>
        static RoomMaster roomMaster = null;

        /// <summary>
        /// Joins the parts of the grouping keys built from result rows.
        /// </summary>
        private const char KeySeparator = '\u001F';

        /// <summary>
        /// The first read creates the instance; every later read returns that same object.
        /// </summary>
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

        /// <summary>
        /// Instance-level list, not filled: the layout and bench methods build their own lists
        /// locally, so concurrent requests on the shared instance keep their own. Only the
        /// reference captured into responseObject is kept per call.
        /// </summary>
        public List<RoomMasterBO> objRoomMasterBO { get; set; }

        /// <summary>
        /// Sends every room field on each call whatever the Action, so the procedure picks which
        /// ones it uses. The JSON of its first result table comes back in RoomJSONData.
        /// </summary>
        public ResponseRoomMasterBO AddDeleteUpdateGetRoom(RoomMasterBO objRoomMaster)
        {
            string JSON = string.Empty;
            ResponseRoomMasterBO responseRoomMasterBO = new ResponseRoomMasterBO();

            try
            {
                DataSet dataSet = new DataSet();
                // Same application-state lookup as the other methods, so a call outside an HTTP
                // request ends in the catch with code "0".
                System.Collections.Hashtable htAppSettings = ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                string _connectionString = (string)htAppSettings["ConnectionString"];


                CommandExecutor _cx = new CommandExecutor(_connectionString, true);
                string[] table = { "Floors" };

                SpParameters _parameters = new SpParameters(RdbmsType.SqlServer);

                _parameters.Add("@Action", DbType.String, objRoomMaster.Action, ParameterDirection.Input);
                _parameters.Add("@RoomMasterId", DbType.Int32, objRoomMaster.RoomMasterId, ParameterDirection.Input);
                _parameters.Add("@FloorMasterId", DbType.Int32, objRoomMaster.FloorMasterId, ParameterDirection.Input);
                _parameters.Add("@BranchId", DbType.Int32, objRoomMaster.BranchId, ParameterDirection.Input);
                _parameters.Add("@RoomName", DbType.String, objRoomMaster.RoomName, ParameterDirection.Input);
                _parameters.Add("@Quantity", DbType.Int32, objRoomMaster.Quantity, ParameterDirection.Input);
                _parameters.Add("@CreatedBy", DbType.Int32, objRoomMaster.CreatedBy, ParameterDirection.Input);
                _parameters.Add("@UpdatedBy", DbType.Int32, objRoomMaster.UpdatedBy, ParameterDirection.Input);
                // The address sent comes from CommonMethods.GetIPAddress at call time, not from
                // objRoomMaster.
                _parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                _parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cx.ExecuteDataSet(
                   CommandType.StoredProcedure,
                   "[SittingPlanner].[AddDeleteUpdateGetRoom]",
                   dataSet,
                   table,
                    _parameters
                   );

                string responseCode_ = Convert.ToString(_parameters.GetOutputParamValue("@Rcode"));
                string responseCodeMessage_ = Convert.ToString(_parameters.GetOutputParamValue("@Rmessage"));

                if (dataSet != null)
                {
                    if (dataSet.Tables.Count > 0)
                    {
                        JSON = JsonConvert.SerializeObject(dataSet.Tables[0]);
                    }
                    // Guarded, so a result with no tables gives RecordCount 0 instead of an index
                    // error.
                    responseRoomMasterBO.RecordCount = dataSet.Tables.Count > 0 ? dataSet.Tables[0].Rows.Count : 0;
                }
                else
                {
                    responseRoomMasterBO.RecordCount = 0;
                }

                List<RoomMasterBO> objRoomMasterBOList = new List<RoomMasterBO>();
                // The caller gets a one-element list whose RoomJSONData holds the rows as a JSON
                // array.
                objRoomMasterBOList.Add(new RoomMasterBO { RoomJSONData = JSON });

                responseRoomMasterBO.responseCode = responseCode_;
                responseRoomMasterBO.responseMessage = responseCodeMessage_;
                responseRoomMasterBO.responseObject = objRoomMasterBOList;

                return responseRoomMasterBO;
            }

            catch (Exception ex)
            {
                responseRoomMasterBO.responseCode = "0";
                responseRoomMasterBO.RecordCount = 0;
                responseRoomMasterBO.responseMessage = ex.Message;
            }
            return responseRoomMasterBO;
        }

        /// <summary>
        /// Returns the seating plan grouped by room. There is one RoomMasterBO whose SittingPlanner
        /// list has an entry per distinct room key, and each entry holds that room's seat rows from
        /// the first result table.
        /// </summary>
        public ResponseRoomMasterBO GetStudentSittingStructure(RoomMasterBO objRoomMaster)
        {
            string JSON = string.Empty;
            ResponseRoomMasterBO responseRoomMasterBO = new ResponseRoomMasterBO();

            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable htAppSettings = ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                string _connectionString = (string)htAppSettings["ConnectionString"];


                CommandExecutor _cx = new CommandExecutor(_connectionString, true);
                string[] table = { "Floors" };

                SpParameters _parameters = new SpParameters(RdbmsType.SqlServer);

                _parameters.Add("@RoomId", DbType.Int32, objRoomMaster.RoomMasterId, ParameterDirection.Input);
                _parameters.Add("@FloorId", DbType.Int32, objRoomMaster.FloorMasterId, ParameterDirection.Input);
                _parameters.Add("@BuildingId", DbType.Int32, objRoomMaster.BuildingMasterId, ParameterDirection.Input);
                _parameters.Add("@BranchId", DbType.Int32, objRoomMaster.BranchId, ParameterDirection.Input);
                _parameters.Add("@Shift", DbType.Int32, objRoomMaster.Shift, ParameterDirection.Input);
                // FromDate and ToDate go as strings, so their format is passed through from the
                // caller unchanged.
                _parameters.Add("@FromDate", DbType.String, objRoomMaster.FromDate, ParameterDirection.Input);
                _parameters.Add("@ToDate", DbType.String, objRoomMaster.ToDate, ParameterDirection.Input);
                _parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cx.ExecuteDataSet(
                   CommandType.StoredProcedure,
                   "[SittingPlanner].[GetStudentSittingStructure]",
                   dataSet,
                   table,
                    _parameters
                   );

                string responseCode_ = Convert.ToString(_parameters.GetOutputParamValue("@Rcode"));
                string responseCodeMessage_ = Convert.ToString(_parameters.GetOutputParamValue("@Rmessage"));
                // Stays empty when no result tables return, so responseObject is then an empty
                // list rather than null.
                List<RoomMasterBO> objRoomMasterBO = new List<RoomMasterBO>();
                if (dataSet != null)
                {
                    if (dataSet.Tables.Count > 0)
                    {
                        // One composite key per row of RoomId, RoomName, BuildingId, BuildingName,
                        // FloorId, FloorName and SchoolName, joined by KeySeparator.
                        // For example, a key starting with 12 and Lab gives RoomMasterId 12 and
                        // RoomName "Lab".
                        string[] arr1 = new string[dataSet.Tables[0].Rows.Count];

                        for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                        {
                            // Keys are later split on KeySeparator, so underscores inside names
                            // do not shift the later positions.
                            arr1[i] = Convert.ToString(dataSet.Tables[0].Rows[i]["RoomId"]) +  KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["RoomName"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["BuildingId"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["BuildingName"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["FloorId"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["FloorName"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["SchoolName"]);
                        }

                        // Distinct merges rows whose seven key values all match into one group.
                        // Example: rows for RoomId 12, 12 and 15 with matching names leave two
                        // keys.
                        arr1 = arr1.Distinct().ToArray();

                        List<BO.SittingPlanner> objSettingPlannerist = new List<BO.SittingPlanner>();
                        for (int i = 0; i < arr1.Length; i++)
                        {

                            List<SittingPlannerList> objSettingListslist = new List<SittingPlannerList>();
                           
                            for (int j = 0; j < dataSet.Tables[0].Rows.Count; j++)
                            {

                                // Rows join a group by RoomId alone, not by the whole key. If one
                                // RoomId appears under two keys, for instance with two SchoolName
                                // values, both groups collect every row of that room. The inner
                                // loop rescans all rows for each key, so work grows as keys times
                                // rows.
                                if (Convert.ToInt32(dataSet.Tables[0].Rows[j]["RoomId"]) == Convert.ToInt32(arr1[i].Split(KeySeparator)[0]))
                                {
                                    // A DBNull in any integer column makes Convert.ToInt32 throw,
                                    // ending the whole call in the catch with code "0". The string
                                    // columns turn DBNull into an empty string instead.
                                    objSettingListslist.Add(new SittingPlannerList
                                    {
                                        Date = Convert.ToString(dataSet.Tables[0].Rows[j]["Date"]),
                                        SectionName = Convert.ToString(dataSet.Tables[0].Rows[j]["SectionName"]),
                                        ClassMasterName = Convert.ToString(dataSet.Tables[0].Rows[j]["ClassMasterName"]),
                                        StudentName = Convert.ToString(dataSet.Tables[0].Rows[j]["StudentName"]),
                                        BuildingName = Convert.ToString(dataSet.Tables[0].Rows[j]["BuildingName"]),
                                        RoomName = Convert.ToString(dataSet.Tables[0].Rows[j]["RoomName"]),
                                        FloorName = Convert.ToString(dataSet.Tables[0].Rows[j]["FloorName"]),
                                        BenchAssignToStudentId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["BenchAssignToStudentId"]),
                                        Rows = Convert.ToInt32(dataSet.Tables[0].Rows[j]["Rows"]),
                                        RollNo = Convert.ToInt32(dataSet.Tables[0].Rows[j]["RollNo"]),
                                        CurrentClassId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["CurrentClassId"]),
                                        SectionId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["SectionId"]),
                                        RoomId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["RoomId"]),
                                        FloorId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["FloorId"]),
                                        BuildingId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["BuildingId"]),
                                        SittingStructure = Convert.ToInt32(dataSet.Tables[0].Rows[j]["SittingStructure"]),
                                        Shift = Convert.ToInt32(dataSet.Tables[0].Rows[j]["Shift"]),
                                        OrderBy = Convert.ToInt32(dataSet.Tables[0].Rows[j]["OrderBy"]),
                                        StudentPerDeskCapacity = Convert.ToInt32(dataSet.Tables[0].Rows[j]["StudentPerDeskCapacity"]),
                                        Bench = Convert.ToInt32(dataSet.Tables[0].Rows[j]["Bench"])
                                    });
                                }
                               

                            }

                            // IDs are parsed back from the key text with Convert.ToInt32, so an ID
                            // that was DBNull, and so became empty in the key, throws a
                            // FormatException here.
                            objSettingPlannerist.Add(new BO.SittingPlanner { RoomMasterId = Convert.ToInt32(arr1[i].Split(KeySeparator)[0]),
                                RoomName = Convert.ToString(arr1[i].Split(KeySeparator)[1]),
                                BuildingMasterId = Convert.ToInt32(arr1[i].Split(KeySeparator)[2]),
                                BuildingName = Convert.ToString(arr1[i].Split(KeySeparator)[3]),
                                FloorMasterId = Convert.ToInt32(arr1[i].Split(KeySeparator)[4]),
                                FloorName = Convert.ToString(arr1[i].Split(KeySeparator)[5]),
                                SchoolName = Convert.ToString(arr1[i].Split(KeySeparator)[6]),
                                SittingPlannerList = objSettingListslist });
                        }

                        // All groups go into a single RoomMasterBO, so responseObject holds one
                        // element. When a table exists but has no rows, that element has an empty
                        // SittingPlanner list.
                        objRoomMasterBO.Add(new RoomMasterBO { SittingPlanner = objSettingPlannerist });
                    }
                    // Counts seat rows, not groups: three rows spread over two rooms give
                    // RecordCount 3.
                    responseRoomMasterBO.RecordCount = dataSet.Tables[0].Rows.Count;
                }
                else
                {
                    responseRoomMasterBO.RecordCount = 0;
                }
                
                responseRoomMasterBO.responseCode = responseCode_;
                responseRoomMasterBO.responseMessage = responseCodeMessage_;
                responseRoomMasterBO.responseObject = objRoomMasterBO;

                return responseRoomMasterBO;
            }

            catch (Exception ex)
            {
                responseRoomMasterBO.responseCode = "0";
                responseRoomMasterBO.RecordCount = 0;
                responseRoomMasterBO.responseMessage = ex.Message;
            }
            return responseRoomMasterBO;
        }

        /// <summary>
        /// Groups the first table's rows by building and floor instead of by room. Each
        /// SittingPlannerList entry carries class, section and room fields plus ToFromRollNo as
        /// text.
        /// </summary>
        public ResponseRoomMasterBO GetSittingRecordForClass(RoomMasterBO objRoomMaster)
        {
            string JSON = string.Empty;
            ResponseRoomMasterBO responseRoomMasterBO = new ResponseRoomMasterBO();

            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable htAppSettings = ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                string _connectionString = (string)htAppSettings["ConnectionString"];


                CommandExecutor _cx = new CommandExecutor(_connectionString, true);
                string[] table = { "Floors" };

                SpParameters _parameters = new SpParameters(RdbmsType.SqlServer);

                _parameters.Add("@RoomId", DbType.Int32, objRoomMaster.RoomMasterId, ParameterDirection.Input);
                _parameters.Add("@FloorId", DbType.Int32, objRoomMaster.FloorMasterId, ParameterDirection.Input);
                _parameters.Add("@BuildingId", DbType.Int32, objRoomMaster.BuildingMasterId, ParameterDirection.Input);
                _parameters.Add("@Shift", DbType.Int32, objRoomMaster.Shift, ParameterDirection.Input);
                _parameters.Add("@BranchId", DbType.Int32, objRoomMaster.BranchId, ParameterDirection.Input);
                _parameters.Add("@FromDate", DbType.String, objRoomMaster.FromDate, ParameterDirection.Input);
                _parameters.Add("@ToDate", DbType.String, objRoomMaster.ToDate, ParameterDirection.Input);
                _parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cx.ExecuteDataSet(
                   CommandType.StoredProcedure,
                   "[SittingPlanner].[GetSittingRecordForClass]",
                   dataSet,
                   table,
                    _parameters
                   );

                string responseCode_ = Convert.ToString(_parameters.GetOutputParamValue("@Rcode"));
                string responseCodeMessage_ = Convert.ToString(_parameters.GetOutputParamValue("@Rmessage"));
                List<RoomMasterBO> objRoomMasterBO = new List<RoomMasterBO>();
                if (dataSet != null)
                {
                    if (dataSet.Tables.Count > 0)
                    {
                        // Key format is BuildingId, BuildingName, FloorId and FloorName joined by
                        // KeySeparator. The IDs sit at positions 0 and 2 when split.
                        string[] arr1 = new string[dataSet.Tables[0].Rows.Count];

                        for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                        {
                            arr1[i] = Convert.ToString(dataSet.Tables[0].Rows[i]["BuildingId"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["BuildingName"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["FloorId"]) + KeySeparator
                                + Convert.ToString(dataSet.Tables[0].Rows[i]["FloorName"]) ;

                        }

                        // Example: rows at building 1 floor 1, building 1 floor 1 and building 1
                        // floor 2, with consistent names, leave two keys.
                        arr1 = arr1.Distinct().ToArray();

                        List<BO.SittingPlanner> objSettingPlannerist = new List<BO.SittingPlanner>();
                        for (int i = 0; i < arr1.Length; i++)
                        {

                            List<SittingPlannerList> objSettingListslist = new List<SittingPlannerList>();

                            for (int j = 0; j < dataSet.Tables[0].Rows.Count; j++)
                            {

                                // Both IDs must match, so the names in the key play no part in
                                // membership. Two keys with equal IDs but different names would
                                // each gather the same rows.
                                if (Convert.ToInt32(dataSet.Tables[0].Rows[j]["BuildingId"]) == Convert.ToInt32(arr1[i].Split(KeySeparator)[0])
                                    && Convert.ToInt32(dataSet.Tables[0].Rows[j]["FloorId"]) == Convert.ToInt32(arr1[i].Split(KeySeparator)[2]))
                                {
                                    objSettingListslist.Add(new SittingPlannerList
                                    {
                                        SectionName = Convert.ToString(dataSet.Tables[0].Rows[j]["SectionName"]),
                                        ClassMasterName = Convert.ToString(dataSet.Tables[0].Rows[j]["ClassMasterName"]),
                                        BuildingName = Convert.ToString(dataSet.Tables[0].Rows[j]["BuildingName"]),
                                        RoomName = Convert.ToString(dataSet.Tables[0].Rows[j]["RoomName"]),
                                        FloorName = Convert.ToString(dataSet.Tables[0].Rows[j]["FloorName"]),
                                        BenchAssignToStudentId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["BenchAssignToStudentId"]),
                                        Rows = Convert.ToInt32(dataSet.Tables[0].Rows[j]["Rows"]),
                                        ToFromRollNo = Convert.ToString(dataSet.Tables[0].Rows[j]["ToFromRollNo"]),
                                        CurrentClassId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["CurrentClassId"]),
                                        SectionId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["SectionId"]),
                                        RoomId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["RoomId"]),
                                        FloorId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["FloorId"]),
                                        BuildingId = Convert.ToInt32(dataSet.Tables[0].Rows[j]["BuildingId"])
                                    });
                                }


                            }

                            // Only building and floor describe the group; room details stay on the
                            // individual list entries.
                            objSettingPlannerist.Add(new BO.SittingPlanner
                            {
                                BuildingMasterId = Convert.ToInt32(arr1[i].Split(KeySeparator)[0]),
                                BuildingName = Convert.ToString(arr1[i].Split(KeySeparator)[1]),
                                FloorMasterId = Convert.ToInt32(arr1[i].Split(KeySeparator)[2]),
                                FloorName = Convert.ToString(arr1[i].Split(KeySeparator)[3]),
                                SittingPlannerList = objSettingListslist
                            });
                        }

                        // As in the room layout, every group sits inside one RoomMasterBO, and
                        // RecordCount below counts seat rows rather than groups.
                        objRoomMasterBO.Add(new RoomMasterBO { SittingPlanner = objSettingPlannerist });
                    }
                    responseRoomMasterBO.RecordCount = dataSet.Tables[0].Rows.Count;
                }
                else
                {
                    responseRoomMasterBO.RecordCount = 0;
                }

                responseRoomMasterBO.responseCode = responseCode_;
                responseRoomMasterBO.responseMessage = responseCodeMessage_;
                responseRoomMasterBO.responseObject = objRoomMasterBO;

                return responseRoomMasterBO;
            }

            catch (Exception ex)
            {
                responseRoomMasterBO.responseCode = "0";
                responseRoomMasterBO.RecordCount = 0;
                responseRoomMasterBO.responseMessage = ex.Message;
            }
            return responseRoomMasterBO;
        }

        /// <summary>
        /// To update bench assigned for students
        /// </summary>
        /// <param name="objRoomMaster"></param>
        /// <returns></returns>
        public ResponseRoomMasterBO UpdateBenchAssignToStudentProc(RoomMasterBO objRoomMaster)
        {
            // Runs the bench-assignment procedure for one class, section, date and shift, passing
            // Action through unchanged. Any first result table comes back as JSON.
            string JSON = string.Empty;
            ResponseRoomMasterBO responseRoomMasterBO = new ResponseRoomMasterBO();

            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable htAppSettings = ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                string _connectionString = (string)htAppSettings["ConnectionString"];


                CommandExecutor _cx = new CommandExecutor(_connectionString, true);
                string[] table = { "Floors" };

                SpParameters _parameters = new SpParameters(RdbmsType.SqlServer);
                _parameters.Add("@Shift", DbType.Int32, objRoomMaster.Shift, ParameterDirection.Input);
                _parameters.Add("@ClassId", DbType.Int32, objRoomMaster.ClassId, ParameterDirection.Input);
                _parameters.Add("@BranchId", DbType.Int32, objRoomMaster.BranchId, ParameterDirection.Input);
                _parameters.Add("@SectionId", DbType.Int32, objRoomMaster.SectionId, ParameterDirection.Input);
                // Date is sent as a string in whatever format the caller supplied.
                _parameters.Add("@Date", DbType.String, objRoomMaster.Date, ParameterDirection.Input);
                _parameters.Add("@Action", DbType.String, objRoomMaster.Action, ParameterDirection.Input);
                _parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cx.ExecuteDataSet(
                   CommandType.StoredProcedure,
                   "[SittingPlanner].[UpdateBenchAssignToStudentProc]",
                   dataSet,
                   table,
                    _parameters
                   );

                string responseCode_ = Convert.ToString(_parameters.GetOutputParamValue("@Rcode"));
                string responseCodeMessage_ = Convert.ToString(_parameters.GetOutputParamValue("@Rmessage"));
                objRoomMasterBO = new List<RoomMasterBO>();
                List<RoomMasterBO> objRoomMasterBOList = new List<RoomMasterBO>();

                // dataSet is created locally above, so only the table count decides the branch
                // here.
                if (dataSet.Tables.Count>0)
                {
                    // The first result table is returned as a JSON array of row objects in
                    // RoomJSONData.
                    JSON = JsonConvert.SerializeObject(dataSet.Tables[0]);

                    responseRoomMasterBO.RecordCount = dataSet.Tables[0].Rows.Count;
                    objRoomMasterBOList.Add(new RoomMasterBO { RoomJSONData = JSON });

                    responseRoomMasterBO.responseCode = responseCode_;
                    responseRoomMasterBO.responseMessage = responseCodeMessage_;
                    responseRoomMasterBO.responseObject = objRoomMasterBOList;
                }
                else
                {
                    responseRoomMasterBO.RecordCount = 0;

                    responseRoomMasterBO.responseCode = responseCode_;
                    responseRoomMasterBO.responseMessage = responseCodeMessage_;
                    // With no result tables responseObject is null here, while the other methods
                    // return a list, so callers must check it before indexing.
                    responseRoomMasterBO.responseObject = null;
                }

                return responseRoomMasterBO;
            }

            catch (Exception ex)
            {
                // Same failure shape as the other methods: code "0", RecordCount 0 and the
                // exception text as the message.
                responseRoomMasterBO.responseCode = "0";
                responseRoomMasterBO.RecordCount = 0;
                responseRoomMasterBO.responseMessage = ex.Message;
            }
            return responseRoomMasterBO;
        }

    }
}
