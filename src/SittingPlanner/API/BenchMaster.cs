/*
 * Sends bench requests for the seating planner to two SQL Server stored procedures and returns
 * their result tables as JSON strings inside a response envelope. One shared instance comes from
 * _getInstance, but each call builds its own executor, parameter set and DataSet, so calls keep no
 * query state between them. AddDeleteUpdateGetBench sends an action code and ids, plus a table of
 * bench rows on Save only. AssignBenchToStudent sends a numbered table of student rows plus layout
 * settings. Both read back @Rcode and @Rmessage after the call and turn any exception into code
 * "0" with the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using dal;
using BusinessLayer.SittingPlanner.BO;
using Newtonsoft.Json;
using System.Web;

namespace BusinessLayer.SittingPlanner.API
{
    public class BenchMaster
    {
        private static BenchMaster benchMaster;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static BenchMaster _getInstance
        {
            get
            {
                if (benchMaster == null)
                {
                    benchMaster = new BenchMaster();
                }
                return benchMaster;
            }
        }

        public List<BenchMasterBO> objBuildingData { get; set; }


        /// <summary>
        /// Runs [SittingPlanner].[AddDeleteUpdateGetBench] for objBenchMaster.Action. It returns
        /// the first result table as BenchJSONData and, when a second table comes back, that table
        /// as RoomFilledJSONData.
        /// </summary>
        public ResponseBenchMasterBO AddDeleteUpdateGetBench(BenchMasterBO objBenchMaster)
        {

            string FinalJSONData = string.Empty;
            string FinalJSONData1 = string.Empty;
            ResponseBenchMasterBO objResponse = new ResponseBenchMasterBO();
            try
            {

                DataSet Ds = new DataSet();

                Hashtable SettingKeys = new Hashtable();
                // Needs an ASP.NET request, because the connection string comes from the Hashtable
                // in application state under "Setting". If the context, the entry or its key is
                // missing, the exception lands in the catch below and the caller gets code "0".
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] TableNames = { "Floors", "FilledRooms" };
                SpParameters objSprParameters_FeeCategory = new SpParameters(RdbmsType.SqlServer);

                // The string comparison is exact and case-sensitive. For any action other than
                // "Save", @source_key_list is not added at all.
                if (objBenchMaster.Action == "Save")
                {
                    DataTable dtSourceGroup = new DataTable();
                    // The columns are created without a DataType, so every column is a string
                    // column. Rows are filled in this same order: RoomMasterID, Bench,
                    // StudentPerDesk, Rows.
                    dtSourceGroup.Columns.Add("RoomMasterID");

                    dtSourceGroup.Columns.Add("Bench");
                    dtSourceGroup.Columns.Add("StudentPerDesk");
                    dtSourceGroup.Columns.Add("Rows");
                    foreach (var i in objBenchMaster.BenchMasterList)
                    {

                        // Adds one row per BenchMasterList entry. An empty list sends an empty
                        // table, and a null list throws and is reported through the catch.
                        dtSourceGroup.Rows.Add(i.RoomMasterId, i.Bench, i.StudentPerDesk, i.Rows);

                    }


                    // SqlDbType.Structured passes the DataTable as a table-valued parameter.
                    objSprParameters_FeeCategory.AddSQL("@source_key_list", System.Data.SqlDbType.Structured, dtSourceGroup, ParameterDirection.Input);
                }
                objSprParameters_FeeCategory.Add("@Action", DbType.String, objBenchMaster.Action, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Date", DbType.String, objBenchMaster.Date, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Shift", DbType.String, objBenchMaster.Shift, ParameterDirection.Input);

                objSprParameters_FeeCategory.Add("@BenchMasterId", DbType.Int32, objBenchMaster.BenchMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@RoomMasterId", DbType.Int32, objBenchMaster.RoomMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@FloorMasterId", DbType.Int32, objBenchMaster.FloorMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BuildingMasterId", DbType.Int32, objBenchMaster.BuildingMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BranchId", DbType.Int32, objBenchMaster.BranchId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@CreatedBy", DbType.Int32, objBenchMaster.CreatedBy, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@UpdatedBy", DbType.Int32, objBenchMaster.UpdatedBy, ParameterDirection.Input);
                // Stores whatever CommonMethods.GetIPAddress returns; the request's IpAddress
                // field is not read.
                objSprParameters_FeeCategory.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objSprParameters_FeeCategory.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[SittingPlanner].[AddDeleteUpdateGetBench]", Ds, TableNames, objSprParameters_FeeCategory);

                // Convert.ToString turns a null or DBNull output into an empty string, so
                // responseCode can be empty.
                string Rcode = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rmessage"));

                if (Ds != null)
                {
                    if (Ds.Tables.Count > 0)
                    {
                        // Only the first two tables are serialized, and any further tables are
                        // ignored. Newtonsoft writes each DataTable as a JSON array with one
                        // object per row.
                        if (Ds.Tables.Count == 1)
                        {
                            FinalJSONData = JsonConvert.SerializeObject(Ds.Tables[0]);
                        }
                        else
                        {
                            FinalJSONData = JsonConvert.SerializeObject(Ds.Tables[0]);
                            FinalJSONData1 = JsonConvert.SerializeObject(Ds.Tables[1]);
                        }
                    }
                    // Counts the rows of the first table, or zero when no table came back.
                    objResponse.RecordCount = Ds.Tables.Count > 0 ? Ds.Tables[0].Rows.Count : 0;

                }
                else
                    objResponse.RecordCount = 0;

                List<BenchMasterBO> responseObject = new List<BenchMasterBO>();
                // Exactly one table sets only BenchJSONData and leaves RoomFilledJSONData null.
                // Zero tables, or two or more, set both fields. With zero tables both are empty
                // strings and RecordCount is 0.
                if (Ds.Tables.Count == 1)
                {
                    responseObject.Add(new BenchMasterBO { BenchJSONData = FinalJSONData });
                }
                else
                {
                    responseObject.Add(new BenchMasterBO { BenchJSONData = FinalJSONData, RoomFilledJSONData = FinalJSONData1 });
                }
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = responseObject;

                return objResponse;
            }
            catch (Exception ex)
            {
                // responseObject is left null on this path, so a caller must check responseCode
                // before reading it.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Runs [SittingPlanner].[AssignBenchToStudent] with the numbered student table and the
        /// gap, time, shift, order, structure and date settings. Only the first result table is
        /// returned, as BenchJSONData.
        /// </summary>
        public ResponseBenchMasterBO AssignBenchToStudent(BenchMasterBO objBenchMaster)
        {

            string FinalJSONData = string.Empty;
            string ExistJSONData = string.Empty;
            ResponseBenchMasterBO objResponse = new ResponseBenchMasterBO();
            try
            {

                DataSet Ds = new DataSet();

                Hashtable SettingKeys = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] TableNames = { "Floors", "RoomsFilled" };
                SpParameters objSprParameters_FeeCategory = new SpParameters(RdbmsType.SqlServer);

                // Counter for the Rowno column; it starts again at zero on every call.
                int RowNo = 0;
                DataTable dtSourceGroup = new DataTable();
                dtSourceGroup.Columns.Add("StudentId");
                dtSourceGroup.Columns.Add("RoomId");
                dtSourceGroup.Columns.Add("BenchAssignToStudentId");
                dtSourceGroup.Columns.Add("StudentPerDeskCapacity");
                dtSourceGroup.Columns.Add("Rowno");

                foreach (var i in objBenchMaster.AssignBenchToStudentList)
                {

                    // RowNo = RowNo + 1 is an assignment expression, so the counter is incremented
                    // before its value is passed. Three entries therefore get Rowno 1, 2 and 3 in
                    // list order. StudentPerDesk fills the StudentPerDeskCapacity column.
                    dtSourceGroup.Rows.Add(i.StudentId, i.RoomId, i.BenchAssignToStudentId, i.StudentPerDesk, RowNo = RowNo + 1);
                }





                // Unlike the Save path above, this table is always sent, even when it has no rows.
                objSprParameters_FeeCategory.AddSQL("@AssignList", System.Data.SqlDbType.Structured, dtSourceGroup, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BranchId", DbType.Int32, objBenchMaster.BranchId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@BuildingId", DbType.Int32, objBenchMaster.BuildingMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@FloorId", DbType.Int32, objBenchMaster.FloorMasterId, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Gap", DbType.Int32, objBenchMaster.Gap, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Time", DbType.String, objBenchMaster.Time, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Shift", DbType.Int32, objBenchMaster.Shift, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@OrderBy", DbType.Int32, objBenchMaster.OrderBy, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@SittingStructure", DbType.Int32, objBenchMaster.SittingStructure, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Date", DbType.String, objBenchMaster.Date, ParameterDirection.Input);
                objSprParameters_FeeCategory.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objSprParameters_FeeCategory.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[SittingPlanner].[AssignBenchToStudent]", Ds, TableNames, objSprParameters_FeeCategory);

                string Rcode = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSprParameters_FeeCategory.GetOutputParamValue("@Rmessage"));


                List<BenchMasterBO> responseObject = new List<BenchMasterBO>();

                // Only the first table is serialized, even though two table names are supplied.
                // With no tables, responseObject becomes null rather than a one-item list.
                if (Ds.Tables.Count > 0)
                {
                    FinalJSONData = JsonConvert.SerializeObject(Ds.Tables[0]);
                    responseObject.Add(new BenchMasterBO { BenchJSONData = FinalJSONData });
                    objResponse.RecordCount = Ds.Tables[0].Rows.Count;
                    objResponse.responseCode = Rcode;
                    objResponse.responseMessage = Rmessage;
                    objResponse.responseObject = responseObject;
                }
                else
                {
                    objResponse.RecordCount = 0;
                    objResponse.responseCode = Rcode;
                    objResponse.responseMessage = Rmessage;
                    objResponse.responseObject = null;
                }



                return objResponse;
            }
            catch (Exception ex)
            {
                // Uses the same failure envelope as AddDeleteUpdateGetBench: code "0", zero
                // records, the exception message and a null responseObject.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }



    }
}
