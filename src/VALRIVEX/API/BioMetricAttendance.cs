/*
 * Wraps five SQL Server stored procedures for staff attendance and season settings, reached
 * through one lazily created shared instance. Each method reads the connection string from the
 * "Setting" Hashtable in the application state and builds SpParameters ending in the @Rcode and
 * @Rmessage outputs. It then runs the procedure through CommandExecutor and copies those two
 * outputs into a ResponseBioMetricAttendanceBO. The three methods that load a DataSet map each row
 * of its first table into typed records, wrap the list in a one-element BioMetricAttendanceBO list
 * and set RecordCount from the row count. The two batch saves send the caller's AttendanceItemList
 * as a table-valued parameter and return no object. Every method catches any exception and returns
 * responseCode "0" with the exception's message instead of throwing.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Each method builds its own executor, parameters and result objects from the argument it is
    /// given, so calls do not depend on one another or on the order they are made in.
    /// </summary>
    public class BioMetricAttendance
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read of that property
        /// creates the instance.
        /// </summary>
        private static BioMetricAttendance objectBioMetricAttendance;
         
        /// <summary>
        /// Creates the instance on the first read and hands back that same object on every later
        /// read.
        /// </summary>
        public static BioMetricAttendance _getInstance
        {
            get
            {
                if (objectBioMetricAttendance == null)
                {
                    objectBioMetricAttendance = new BioMetricAttendance();
                }
                return objectBioMetricAttendance;
            }
        }

        public List<SeasonMaster> objSeasonMasterList { get; set; }

        /// <summary>
        /// Sends one season's settings with BranchId to SaveUpdateGetSeasonMaster and returns the
        /// procedure's result table as SeasonMaster records. With SeasonMaster null, every season
        /// field is sent as NULL. The response carries the procedure's code and message, a
        /// one-element list holding the records, and RecordCount.
        /// </summary>
        public ResponseBioMetricAttendanceBO SaveUpdateGetSeasonMaster(BioMetricAttendanceBO objBioMetricAttendance)
        {
            ResponseBioMetricAttendanceBO response = null;
            try
            {
                Hashtable settingHastable = new Hashtable();
                // The connection string comes from the Hashtable stored under
                // Application["Setting"]. With no current HTTP context or no such entry this line
                // throws, and the catch returns code "0".
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                // One name is given because only one result table is read below, always as
                // Tables[0].
                string[] tableName = new string[1] { "SeasonList" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@BranchId", DbType.Int32, objBioMetricAttendance.BranchId, ParameterDirection.Input);

                // Values are taken from SeasonMaster[0] only, and further entries are ignored. An
                // empty but non-null list makes the index throw, which the catch reports as code
                // "0".
                if (objBioMetricAttendance.SeasonMaster != null)
                {
                    // The null checks here and on the other numeric fields send 0 in place of a
                    // null value, so an Id of null reaches the procedure as @Id = 0.
                    parameters.Add("@StaffcategoryId", DbType.Int32, objBioMetricAttendance.SeasonMaster[0].StaffcategoryId == null ? 0 : objBioMetricAttendance.SeasonMaster[0].StaffcategoryId, ParameterDirection.Input);
                    parameters.Add("@Id", DbType.Int32, objBioMetricAttendance.SeasonMaster[0].Id == null ? 0 : objBioMetricAttendance.SeasonMaster[0].Id, ParameterDirection.Input);
                    // For the string fields the conditional yields the same value in both
                    // branches, so the text passes through exactly as the caller gave it.
                    parameters.Add("@SeasonName", DbType.String, objBioMetricAttendance.SeasonMaster[0].SeasonName == "" ? "" : objBioMetricAttendance.SeasonMaster[0].SeasonName, ParameterDirection.Input);
                    parameters.Add("@StartDate", DbType.String, objBioMetricAttendance.SeasonMaster[0].StartDate == "" ? "" : objBioMetricAttendance.SeasonMaster[0].StartDate, ParameterDirection.Input);
                    parameters.Add("@EndDate", DbType.String, objBioMetricAttendance.SeasonMaster[0].EndDate == "" ? "" : objBioMetricAttendance.SeasonMaster[0].EndDate, ParameterDirection.Input);
                    parameters.Add("@SchoolInTime", DbType.String, objBioMetricAttendance.SeasonMaster[0].SchoolInTime == "" ? "" : objBioMetricAttendance.SeasonMaster[0].SchoolInTime, ParameterDirection.Input);
                    parameters.Add("@SchoolOutTime", DbType.String, objBioMetricAttendance.SeasonMaster[0].SchoolOutTime == "" ? "" : objBioMetricAttendance.SeasonMaster[0].SchoolOutTime, ParameterDirection.Input);
                    parameters.Add("@LateIntime", DbType.Int32, objBioMetricAttendance.SeasonMaster[0].LateIntime == null ? 0 : objBioMetricAttendance.SeasonMaster[0].LateIntime, ParameterDirection.Input);
                    parameters.Add("@EarlyOutTime", DbType.String, objBioMetricAttendance.SeasonMaster[0].EarlyOutTime == null ? 0 : objBioMetricAttendance.SeasonMaster[0].EarlyOutTime, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, objBioMetricAttendance.CreatedBy == null ? 0 : objBioMetricAttendance.CreatedBy, ParameterDirection.Input);
                }
                else
                {
                    // With no SeasonMaster supplied, every season field goes as DBNull, so the
                    // procedure receives SQL NULLs. Only BranchId, IpAddress and the outputs carry
                    // values, and the result table is still read below.
                    parameters.Add("@StaffcategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@SeasonName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@StartDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@EndDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@SchoolInTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@SchoolOutTime", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@LateIntime", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@EarlyOutTime", DbType.String,DBNull.Value, ParameterDirection.Input);
                    parameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Added in both branches after the season fields, using the address returned by
                // CommonMethods.GetIPAddress.
                parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters, so their values can only be read
                // after the call on the execute line has run.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateGetSeasonMaster", dataSet, tableName, parameters);
                // If an output comes back null or DBNull, Convert.ToString yields an empty string,
                // so response_code can be "" rather than a number.
                string response_code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string response_message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<SeasonMaster> objSeasonMasterList = new List<SeasonMaster>();

                if (dataSet != null)
                {
                    // Tables[0] throws if the DataSet holds no table, and that case ends in the
                    // catch with code "0".
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            // Every listed column must exist in the row, or the indexer throws.
                            // LateIntime and EarlyOutTime map DBNull to 0, but a DBNull in Id,
                            // StaffcategoryId or IsActive throws, because Convert.ToInt32 and
                            // Convert.ToBoolean reject DBNull. Text columns become "" for DBNull.
                            objSeasonMasterList.Add(new SeasonMaster()
                            {
                                Id = Convert.ToInt32(dataRow["Id"]),
                                StaffcategoryId = Convert.ToInt32(dataRow["StaffcategoryId"]),
                                StaffCategory = Convert.ToString(dataRow["StaffCategory"]),
                                SeasonName = Convert.ToString(dataRow["SeasonName"]),
                                StartDate = Convert.ToString(dataRow["StartDate"]),
                                EndDate = Convert.ToString(dataRow["EndDate"]),
                                SchoolInTime = Convert.ToString(dataRow["SchoolInTime"]),
                                SchoolOutTime = Convert.ToString(dataRow["SchoolOutTime"]),
                                LateIntime = Convert.ToInt32(dataRow["LateIntime"] is DBNull ? 0 : dataRow["LateIntime"]),
                                EarlyOutTime = Convert.ToInt32(dataRow["EarlyOutTime"] is DBNull ? 0 : dataRow["EarlyOutTime"]),
                                IsActive = Convert.ToBoolean(dataRow["IsActive"]),
                                Uploaddate = Convert.ToString(dataRow["Uploaddate"])
                            });
                        }
                    }

                    // The records are wrapped in a single BioMetricAttendanceBO, so callers read
                    // them from the SeasonMaster of the first and only element of responseObject.
                    // With zero rows that list is empty, not null.
                    List<BioMetricAttendanceBO> objBioMetricAttendanceList = new List<BioMetricAttendanceBO>();
                    objBioMetricAttendanceList.Add(new BioMetricAttendanceBO()
                    {
                        SeasonMaster = objSeasonMasterList,
                    });

                    response = new ResponseBioMetricAttendanceBO();
                    response.responseCode = response_code;
                    response.responseMessage = response_message;
                    response.responseObject = objBioMetricAttendanceList;
                    // RecordCount equals the number of rows read, so 3 rows give 3; both branches
                    // give 0 when there are none.
                    if (dataSet.Tables[0].Rows.Count > 0) { response.RecordCount = dataSet.Tables[0].Rows.Count; } else { response.RecordCount = 0; }
                }
                else
                {
                    // Reached only when dataSet is null. It returns code "0" and leaves
                    // RecordCount at its default.
                    response = new ResponseBioMetricAttendanceBO();
                    response.responseCode = "0";
                    response.responseMessage = "Returning value is null";
                    response.responseObject = null;
                    return response;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the settings lookup, the procedure call or the row mapping
                // ends here. The response then has code "0", the exception's message, no object,
                // and RecordCount at its default.
                response = new ResponseBioMetricAttendanceBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }

        public List<StaffInOutAttendanceRecord> objStaffInOutAttendanceRecord { get; set; }

        /// <summary>
        /// Reads one day's in/out attendance rows for a branch and staff category from
        /// SP_GetStaffAttendanceInOutTimeList and maps them to StaffInOutAttendanceRecord. The
        /// response holds the code, the message, a one-element list wrapping the records, and the
        /// row count.
        /// </summary>
        public ResponseBioMetricAttendanceBO GetStaffInOutAttendanceList(BioMetricAttendanceBO objBioMetricAttendance)
        {
            try
            {
                Hashtable settingHastable = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] tableName = new string[1] { "StaffMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // A null StaffcategoryId is sent as 0.
                parameters.Add("@StaffcategoryId", DbType.Int32, objBioMetricAttendance.StaffcategoryId == null ? 0 : objBioMetricAttendance.StaffcategoryId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objBioMetricAttendance.BranchId, ParameterDirection.Input);
                // The date is sent as the caller's string with no parsing here, so its format must
                // be one the procedure accepts.
                parameters.Add("@AttendanceDate", DbType.String, objBioMetricAttendance.AttendanceDate, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStaffAttendanceInOutTimeList", dataSet, tableName, parameters);
                string response_code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string response_message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<StaffInOutAttendanceRecord> objStaffInOutAttendanceRecord = new List<StaffInOutAttendanceRecord>();

                // The table-count check keeps the loop from reading a missing table. The
                // RecordCount line below still reads Tables[0] and throws in that case, which the
                // catch turns into code "0".
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        // Only ImagePath and MobileNo2 check for DBNull explicitly; the other text
                        // columns also become "" for DBNull through Convert.ToString. A DBNull in
                        // any Int32 column, such as Present or DesignationId, throws and fails the
                        // whole call. Times such as Intime and InTimeDiff stay as text exactly as
                        // the procedure formats them.
                        objStaffInOutAttendanceRecord.Add(new StaffInOutAttendanceRecord()
                        {
                            StaffId = Convert.ToInt32(dataRow["StaffId"]),
                            StaffName = Convert.ToString(dataRow["StaffName"]),
                            ImagePath = Convert.ToString(dataRow["ImagePath"] is DBNull ? "" : dataRow["ImagePath"]),
                            MobileNo1 = Convert.ToString(dataRow["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dataRow["MobileNo2"] is DBNull ? "" : dataRow["MobileNo2"]),
                            DesignationId = Convert.ToInt32(dataRow["DesignationId"]),
                            DesignationName = Convert.ToString(dataRow["DesignationName"]),
                            Present = Convert.ToInt32(dataRow["Present"]),
                            Absent = Convert.ToInt32(dataRow["Absent"]),
                            Holiday = Convert.ToInt32(dataRow["Holiday"]),
                            Leave = Convert.ToInt32(dataRow["Leave"]),
                            LeaveResion = Convert.ToString(dataRow["LeaveResion"]),
                            GameLeave = Convert.ToInt32(dataRow["GameLeave"]),
                            SummerVacation = Convert.ToInt32(dataRow["SummerVacation"]),
                            Pending = Convert.ToInt32(dataRow["Pending"]),
                            StaffCategory = Convert.ToString(dataRow["StaffCategory"]),
                            Intime = Convert.ToString(dataRow["Intime"]),
                            InTimeRemarks = Convert.ToString(dataRow["InTimeRemarks"]),
                            InTimeStatus = Convert.ToString(dataRow["InTimeStatus"]),
                            OutTime = Convert.ToString(dataRow["OutTime"]),
                            OutTimeRemarks = Convert.ToString(dataRow["OutTimeRemarks"]),
                            OutTimeStatus = Convert.ToString(dataRow["OutTimeStatus"]),
                            InSchoolTime = Convert.ToString(dataRow["InSchoolTime"]),
                            OutSchoolTime = Convert.ToString(dataRow["OutSchoolTime"]),
                            LateInTime = Convert.ToString(dataRow["LateInTime"]),
                            EarlyOutTime = Convert.ToString(dataRow["EarlyOutTime"]),
                            InTimeDiff = Convert.ToString(dataRow["InTimeDiff"]),
                            OutTimeDiff = Convert.ToString(dataRow["OutTimeDiff"]),
                        });
                    }
                }
                // Wrapped as the first and only element, and read by callers from its
                // StaffInOutAttendanceRecord. With no rows it is an empty list.
                List<BioMetricAttendanceBO> objBioMetricAttendanceList = new List<BioMetricAttendanceBO>();
                objBioMetricAttendanceList.Add(new BioMetricAttendanceBO()
                {
                    StaffInOutAttendanceRecord = objStaffInOutAttendanceRecord,
                });

                return new ResponseBioMetricAttendanceBO()
                {
                    RecordCount = dataSet.Tables[0].Rows.Count,
                    responseCode = response_code,
                    responseMessage = response_message,
                    responseObject = objBioMetricAttendanceList,
                };
            }
            catch (Exception ex)
            {
                var line = new StackTrace(); 
                // Failure response with code "0" and the exception's message; RecordCount keeps
                // its default.
                return new ResponseBioMetricAttendanceBO()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
            }
        }

        /// <summary>
        /// Saves a batch of in/out attendance entries for one branch by passing them as a
        /// table-valued parameter to SaveStaffAttendanceInOutTimeMannualorBioMetric. Only the
        /// procedure's code and message come back, and responseObject is always null.
        /// </summary>
        public ResponseBioMetricAttendanceBO SaveUpdateStaffBioMetricInOutAttendance(BioMetricAttendanceBO objBioMetricAttendance)
        {
            ResponseBioMetricAttendanceBO response = null;
            try
            {                
                // Columns are added without a type, so each is a string column and values are
                // stored as text. Their order must match the SQL table type, because a DataTable
                // sent as a structured parameter is matched to it by position.
                DataTable attendanceList = new DataTable();
                attendanceList.Columns.Add("RowNo");
                attendanceList.Columns.Add("StaffId");
                attendanceList.Columns.Add("Present");
                attendanceList.Columns.Add("Absent");
                attendanceList.Columns.Add("Holiday");
                attendanceList.Columns.Add("GameLeave");
                attendanceList.Columns.Add("SummerVacation");
                attendanceList.Columns.Add("Pending");
                attendanceList.Columns.Add("Leave");
                attendanceList.Columns.Add("LeaveResion");
                attendanceList.Columns.Add("AttendanceDate");
                attendanceList.Columns.Add("inTime");
                attendanceList.Columns.Add("InTimeRemarks");
                attendanceList.Columns.Add("OutTime");
                attendanceList.Columns.Add("OutTimeRemarks");

                // RowNo numbers the rows from 1 in input order, so three items get 1, 2 and 3.
                int RowNo = 1;

                // A null AttendanceItemList throws here and is reported as code "0"; an empty one
                // sends an empty table.
                foreach (AttendanceItemList item in objBioMetricAttendance.AttendanceItemList)
                {
                    // Values must stay in the same order as the columns above. InTime and OutTime
                    // pass through unchanged whatever their value.
                    attendanceList.Rows.Add(RowNo, item.StaffId, item.Present, item.Absent, item.Holiday, item.GameLeave, item.SummerVacation, item.Pending,
                            item.Leave, item.LeaveResion, item.AttendanceDate, item.InTime == "" ? "" : item.InTime, item.InTimeRemarks, item.OutTime == "" ? "" : item.OutTime, item.OutTimeRemarks);
                    RowNo++;
                }

                Hashtable settingHastable = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@BranchId", DbType.Int32, objBioMetricAttendance.BranchId, ParameterDirection.Input);
                // SqlDbType.Structured sends the whole attendanceList as one table-valued
                // parameter, so all rows go in a single procedure call.
                parameters.AddSQL("@StaffAttendanceList", SqlDbType.Structured, attendanceList, ParameterDirection.Input);
                parameters.Add("@CreatedBy", DbType.Int32, objBioMetricAttendance.CreatedBy == null ? 0 : objBioMetricAttendance.CreatedBy, ParameterDirection.Input);
                parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery reads no result set; the outcome comes back only through @Rcode
                // and @Rmessage.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStaffAttendanceInOutTimeMannualorBioMetric", parameters);
                string response_code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string response_message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                // This path returns whatever code and message the procedure set, so callers must
                // check responseCode to tell outcomes apart.
                response = new ResponseBioMetricAttendanceBO()
                {
                    responseCode = response_code,
                    responseMessage = response_message,
                    responseObject = null,
                };
                return response;
            }
            catch (Exception ex)
            {
                // Any exception, including one from building the table, is returned as code "0"
                // with its message.
                response = new ResponseBioMetricAttendanceBO()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return response;
            }
        }

        public List<StaffBiometricAttendanceRecordList> objStaffBiometricAttendanceRecordList { get; set; }


        /// <summary>
        /// Reads one day's biometric attendance rows from GetStaffBiometricAttendanceList. It uses
        /// the same parameters, output handling and response shape as GetStaffInOutAttendanceList.
        /// </summary>
        public ResponseBioMetricAttendanceBO GetStaffBiometricAttendanceList(BioMetricAttendanceBO objBioMetricAttendance)
        {
            try
            {
                Hashtable settingHastable = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] tableName = new string[1] { "StaffBiometricList" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@StaffcategoryId", DbType.Int32, objBioMetricAttendance.StaffcategoryId == null ? 0 : objBioMetricAttendance.StaffcategoryId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objBioMetricAttendance.BranchId, ParameterDirection.Input);
                parameters.Add("@AttendanceDate", DbType.String, objBioMetricAttendance.AttendanceDate, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetStaffBiometricAttendanceList", dataSet, tableName, parameters);
                string response_code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string response_message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<StaffBiometricAttendanceRecordList> objStaffBiometricAttendanceRecordList = new List<StaffBiometricAttendanceRecordList>();

                // As in the in/out list, this guard covers only the loop; Tables[0] is read again
                // below when building the response.
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        // Compared with the in/out list, this mapping has no remark, status or
                        // late/early columns and adds UploadDate and BiometricStatus. The same
                        // DBNull rules apply: Int32 columns throw on DBNull and text columns
                        // become "".
                        objStaffBiometricAttendanceRecordList.Add(new StaffBiometricAttendanceRecordList()
                        {
                            StaffId = Convert.ToInt32(dataRow["StaffId"]),
                            StaffName = Convert.ToString(dataRow["StaffName"]),
                            ImagePath = Convert.ToString(dataRow["ImagePath"] is DBNull? "" : dataRow["ImagePath"]),
                            MobileNo1 = Convert.ToString(dataRow["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dataRow["MobileNo2"] is DBNull ? "" : dataRow["MobileNo2"]),
                            DesignationId = Convert.ToInt32(dataRow["DesignationId"]),
                            DesignationName = Convert.ToString(dataRow["DesignationName"]),
                            Present = Convert.ToInt32(dataRow["Present"]),
                            Absent = Convert.ToInt32(dataRow["Absent"]),
                            Holiday = Convert.ToInt32(dataRow["Holiday"]),
                            Leave = Convert.ToInt32(dataRow["Leave"]),
                            LeaveResion = Convert.ToString(dataRow["LeaveResion"]),
                            GameLeave = Convert.ToInt32(dataRow["GameLeave"]),
                            SummerVacation = Convert.ToInt32(dataRow["SummerVacation"]),
                            Pending = Convert.ToInt32(dataRow["Pending"]),
                            StaffCategory = Convert.ToString(dataRow["StaffCategory"]),
                            Intime = Convert.ToString(dataRow["Intime"]),
                            OutTime = Convert.ToString(dataRow["OutTime"]),
                            InSchoolTime = Convert.ToString(dataRow["InSchoolTime"]),
                            OutSchoolTime = Convert.ToString(dataRow["OutSchoolTime"]),
                            InTimeDiff = Convert.ToString(dataRow["InTimeDiff"]),
                            OutTimeDiff = Convert.ToString(dataRow["OutTimeDiff"]),
                            UploadDate = Convert.ToString(dataRow["UploadDate"]),
                            BiometricStatus = Convert.ToString(dataRow["BiometricStatus"]),
                        });
                    }
                }

                // The records sit in StaffBiometricAttendanceRecordList of the first and only
                // element; with no rows it is an empty list.
                List<BioMetricAttendanceBO> objBioMetricAttendanceList = new List<BioMetricAttendanceBO>();
                objBioMetricAttendanceList.Add(new BioMetricAttendanceBO()
                {
                    StaffBiometricAttendanceRecordList = objStaffBiometricAttendanceRecordList,
                });

                // If the DataSet holds no table, this Tables[0] read throws and the catch returns
                // code "0".
                return new ResponseBioMetricAttendanceBO()
                {
                    RecordCount = dataSet.Tables[0].Rows.Count,
                    responseCode = response_code,
                    responseMessage = response_message,
                    responseObject = objBioMetricAttendanceList,
                };
            }
            catch (Exception ex)
            {
                var line = new StackTrace();
                // Failure response with code "0" and the exception's message; RecordCount keeps
                // its default.
                return new ResponseBioMetricAttendanceBO()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
            }
        }

        /// <summary>
        /// Saves a batch of biometric attendance entries through
        /// SaveStaffAttendanceInOutTimeMannualorBioMetric2. It uses the same scalar parameters and
        /// response shape as SaveUpdateStaffBioMetricInOutAttendance, but a different row layout.
        /// </summary>
        public ResponseBioMetricAttendanceBO SaveUpdateStaffBioMetricAttendance(BioMetricAttendanceBO objBioMetricAttendance)
        {
            ResponseBioMetricAttendanceBO response = null;
            try
            {
                // Thirteen untyped columns in table-type order. Unlike the in/out save there are
                // no LeaveResion or remark columns, and IsBiometricStatus comes last.
                DataTable attendanceList = new DataTable();
                attendanceList.Columns.Add("RowNo");
                attendanceList.Columns.Add("StaffId");
                attendanceList.Columns.Add("Present");
                attendanceList.Columns.Add("Absent");
                attendanceList.Columns.Add("Holiday");
                attendanceList.Columns.Add("GameLeave");
                attendanceList.Columns.Add("SummerVacation");
                attendanceList.Columns.Add("Pending");
                attendanceList.Columns.Add("Leave");
                attendanceList.Columns.Add("AttendanceDate");
                attendanceList.Columns.Add("inTime");
                attendanceList.Columns.Add("OutTime");
                attendanceList.Columns.Add("IsBiometricStatus");

                // Starts at 0 but is incremented before each row is added, so rows are still
                // numbered 1, 2, 3 as in the in/out save.
                int RowNo = 0;

                // A null AttendanceItemList throws and is reported as code "0"; an empty one sends
                // an empty table.
                foreach (AttendanceItemList item in objBioMetricAttendance.AttendanceItemList)
                {
                    RowNo++;
                    // Arguments follow the thirteen columns in order, ending with
                    // IsBiometricStatus, which is stored as its text form.
                    attendanceList.Rows.Add(RowNo, item.StaffId, item.Present, item.Absent, item.Holiday, item.GameLeave, item.SummerVacation, item.Pending, item.Leave, item.AttendanceDate,
                           item.InTime == "" ? "" : item.InTime, item.OutTime == "" ? "" : item.OutTime, item.IsBiometricStatus);
                }

                Hashtable settingHastable = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@BranchId", DbType.Int32, objBioMetricAttendance.BranchId, ParameterDirection.Input);
                parameters.AddSQL("@StaffAttendanceList", SqlDbType.Structured, attendanceList, ParameterDirection.Input);
                parameters.Add("@CreatedBy", DbType.Int32, objBioMetricAttendance.CreatedBy == null ? 0 : objBioMetricAttendance.CreatedBy, ParameterDirection.Input);
                parameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // No result set is read; only the two output parameters report the outcome.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveStaffAttendanceInOutTimeMannualorBioMetric2", parameters);
                string response_code = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string response_message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                response = new ResponseBioMetricAttendanceBO()
                {
                    responseCode = response_code,
                    responseMessage = response_message,
                    responseObject = null,
                };
                return response;
            }
            catch (Exception ex)
            {
                // Any exception is returned as code "0" with its message and no object.
                response = new ResponseBioMetricAttendanceBO()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
                return response;
            }
        }
    }
}
