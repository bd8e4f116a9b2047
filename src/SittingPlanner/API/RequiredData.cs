/*
 * Wraps three SittingPlanner stored procedures that return seating data as JSON text. Each method
 * follows the same path. It reads the connection string from ASP.NET application state and builds
 * SpParameters with inputs plus the @Rcode and @Rmessage outputs. It runs the procedure through
 * CommandExecutor, then serializes the result tables with Newtonsoft.Json into a
 * ResponseRequiredDataBO. One shared instance comes from _getInstance, and no method keeps data
 * between calls. Any exception is turned into response code "0" carrying the exception message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.SittingPlanner.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.SittingPlanner.API
{
    public class RequiredData
    {
        /// <summary>
        /// Stays null until _getInstance is first read, then holds the single object handed to
        /// every caller.
        /// </summary>
        static RequiredData requiredData = null;

        /// <summary>
        /// The first read creates the instance and later reads return that same object. The methods
        /// keep everything in locals, so callers share no per-request data through it.
        /// </summary>
        public static RequiredData _getInstance
        {
            get
            {
                if (requiredData == null)
                {
                    requiredData = new RequiredData();
                }
                return requiredData;

            }
        }

        /// <summary>
        /// Get student record in class and section wise
        /// </summary>
        /// <param name="objRequiredData"></param>
        /// <returns></returns>
        public ResponseRequiredDataBO GetStudentRecordClassandSectionwise(RequiredDataBO objRequiredData)
        {
            // Remains an empty string when the procedure returns no tables, and RequiredJSONData
            // then carries that empty string.
            string JSON = string.Empty;
            ResponseRequiredDataBO responseRequiredDataBO = new ResponseRequiredDataBO();

            try
            {
                DataSet dataSet = new DataSet();
                // Needs a current ASP.NET request, because the connection string comes from the
                // application state's "Setting" hashtable. With no HttpContext or no "Setting"
                // entry, the NullReferenceException raised here is caught below and reported with
                // code "0".
                System.Collections.Hashtable htAppSettings = ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                string _connectionString = (string)htAppSettings["ConnectionString"];

                // Counter that numbers the list entries from 1 in the RowNo column.
                int i = 0;
                // Rows for the table-valued @source_key_list parameter. Columns added by name only
                // are string columns, so the IDs are sent as text. SQL Server matches table-valued
                // columns by position, so this column order must follow the table type's
                // definition.
                DataTable result_Table = new DataTable();
                result_Table.Columns.Add("ClassId");
                result_Table.Columns.Add("SectionId");
                result_Table.Columns.Add("RowNo");

                // Example: a ClassandSectionList of (ClassId 3, SectionId 1) and (ClassId 3,
                // SectionId 2) yields rows (3, 1, 1) and (3, 2, 2). An empty list sends an empty
                // table, while a null list throws here and ends in the catch.
                foreach (var item in objRequiredData.ClassandSectionList)
                {
                    i++;
                    result_Table.Rows.Add(item.ClassId, item.SectionId, i);
                }

                CommandExecutor _cx = new CommandExecutor(_connectionString, true);
                // ExecuteDataSet receives this name list with the DataSet, but the code below
                // reads results by index only.
                string[] table = { "Buildings" };

                SpParameters _parameters = new SpParameters(RdbmsType.SqlServer);

                // Action goes to the procedure unchanged; this method attaches no meaning to it.
                _parameters.Add("@Action", DbType.String, objRequiredData.Action, ParameterDirection.Input);
                _parameters.AddSQL("@source_key_list", SqlDbType.Structured, result_Table, ParameterDirection.Input);
                // Status outputs the procedure fills; they are read back after ExecuteDataSet and
                // returned as responseCode and responseMessage.
                _parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cx.ExecuteDataSet(
                   CommandType.StoredProcedure,
                   "[SittingPlanner].[GetStudentRecordClassandSectionwise]",
                   dataSet,
                   table,
                    _parameters
                   );

                // Convert.ToString yields an empty string for a null or DBNull output, so these
                // reads do not throw on a missing value.
                string responseCode_ = Convert.ToString(_parameters.GetOutputParamValue("@Rcode"));
                string responseCodeMessage_ = Convert.ToString(_parameters.GetOutputParamValue("@Rmessage"));

                if (dataSet != null)
                {
                    if (dataSet.Tables.Count > 0)
                    {
                        // Newtonsoft writes a DataTable as a JSON array of objects, one per row
                        // and keyed by column name, so callers receive rows rather than a typed
                        // list.
                        JSON = JsonConvert.SerializeObject(dataSet.Tables[0]);
                    }
                    responseRequiredDataBO.RecordCount = dataSet.Tables[0].Rows.Count;
                }
                else
                {
                    responseRequiredDataBO.RecordCount = 0;
                }

                // On success responseObject is a one-element list whose RequiredJSONData holds the
                // serialized rows.
                List<RequiredDataBO> objRequiredDataList = new List<RequiredDataBO>();
                objRequiredDataList.Add(new RequiredDataBO { RequiredJSONData = JSON });

                responseRequiredDataBO.responseCode = responseCode_;
                responseRequiredDataBO.responseMessage = responseCodeMessage_;
                responseRequiredDataBO.responseObject = objRequiredDataList;

                return responseRequiredDataBO;
            }

            catch (Exception ex)
            {
                // Any failure, including a database error, yields code "0", RecordCount 0 and the
                // exception text, and responseObject is not assigned on this path.
                responseRequiredDataBO.responseCode = "0";
                responseRequiredDataBO.RecordCount = 0;
                responseRequiredDataBO.responseMessage = ex.Message;
            }
            // Reached only after an exception was caught, because the success path returns inside
            // the try.
            return responseRequiredDataBO;
        }

        /// <summary>
        /// To get expected number of students to write in class and sectionwise via date and shift
        /// </summary>
        /// <param name="objRequiredData"></param>
        /// <returns></returns>
        public ResponseRequiredDataBO GetClassandSection(RequiredDataBO objRequiredData)
        {
            // One JSON string per expected result table, each left empty when no tables come back.
            string JSON = string.Empty, StudentJSON = string.Empty, RollNoJSON = string.Empty;
            ResponseRequiredDataBO responseRequiredDataBO = new ResponseRequiredDataBO();

            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable htAppSettings = ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                string _connectionString = (string)htAppSettings["ConnectionString"];


                CommandExecutor _cx = new CommandExecutor(_connectionString, true);
                // The procedure's three result sets are read by position below, in the order 0, 1,
                // 2.
                string[] table = { "Buildings", "Students", "abc" };

                SpParameters _parameters = new SpParameters(RdbmsType.SqlServer);

                _parameters.Add("@Branch", DbType.String, objRequiredData.BranchId, ParameterDirection.Input);
                // Date is sent as a string, so its format passes straight through from
                // RequiredDataBO.Date to the procedure.
                _parameters.Add("@Date", DbType.String, objRequiredData.Date, ParameterDirection.Input);
                _parameters.Add("@Shift", DbType.Int32, objRequiredData.Shift, ParameterDirection.Input);
                _parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cx.ExecuteDataSet(
                   CommandType.StoredProcedure,
                   "[SittingPlanner].[GetClassandSection]",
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
                        // Tables map by position: 0 to RequiredJSONData, 1 to StudentJSONData and
                        // 2 to RollNoJSONData. RecordCount below counts only the rows of table 0.
                        JSON = JsonConvert.SerializeObject(dataSet.Tables[0]);
                        StudentJSON = JsonConvert.SerializeObject(dataSet.Tables[1]);
                        RollNoJSON = JsonConvert.SerializeObject(dataSet.Tables[2]);
                    }
                    responseRequiredDataBO.RecordCount = dataSet.Tables[0].Rows.Count;
                }
                else
                {
                    responseRequiredDataBO.RecordCount = 0;
                }

                List<RequiredDataBO> objRequiredDataList = new List<RequiredDataBO>();
                // All three JSON strings travel in a single RequiredDataBO, so callers index
                // responseObject[0] for every part.
                objRequiredDataList.Add(new RequiredDataBO { RequiredJSONData = JSON, StudentJSONData = StudentJSON, RollNoJSONData= RollNoJSON });

                responseRequiredDataBO.responseCode = responseCode_;
                responseRequiredDataBO.responseMessage = responseCodeMessage_;
                responseRequiredDataBO.responseObject = objRequiredDataList;

                return responseRequiredDataBO;
            }

            catch (Exception ex)
            {
                responseRequiredDataBO.responseCode = "0";
                responseRequiredDataBO.RecordCount = 0;
                responseRequiredDataBO.responseMessage = ex.Message;
            }
            return responseRequiredDataBO;
        }

        /// <summary>
        /// Get student sitting plan record
        /// </summary>
        /// <param name="objRequiredData"></param>
        /// <returns></returns>
        public ResponseRequiredDataBO StudentPlanRecord(RequiredDataBO objRequiredData)
        {
            string JSON = string.Empty;
            ResponseRequiredDataBO responseRequiredDataBO = new ResponseRequiredDataBO();

            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable htAppSettings = ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"]);
                string _connectionString = (string)htAppSettings["ConnectionString"];


                CommandExecutor _cx = new CommandExecutor(_connectionString, true);
                string[] table = { "Buildings" };

                SpParameters _parameters = new SpParameters(RdbmsType.SqlServer);

                // BranchId is sent as DbType.String here, whereas the RoomMaster methods send it
                // as Int32.
                _parameters.Add("@BranchId", DbType.String, objRequiredData.BranchId, ParameterDirection.Input);
                _parameters.Add("@BuildingMasterId", DbType.Int32, objRequiredData.BuildingMasterId, ParameterDirection.Input);
                _parameters.Add("@Date", DbType.String, objRequiredData.Date, ParameterDirection.Input);
                _parameters.Add("@Shift", DbType.Int32, objRequiredData.Shift, ParameterDirection.Input);
                _parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                _parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cx.ExecuteDataSet(
                   CommandType.StoredProcedure,
                   "[SittingPlanner].[StudentPlanRecord]",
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
                        // Only the first result table is returned, and RecordCount is that table's
                        // row count.
                        JSON = JsonConvert.SerializeObject(dataSet.Tables[0]);
                    }
                    responseRequiredDataBO.RecordCount = dataSet.Tables[0].Rows.Count;
                }
                else
                {
                    responseRequiredDataBO.RecordCount = 0;
                }

                List<RequiredDataBO> objRequiredDataList = new List<RequiredDataBO>();
                objRequiredDataList.Add(new RequiredDataBO { RequiredJSONData = JSON });

                responseRequiredDataBO.responseCode = responseCode_;
                responseRequiredDataBO.responseMessage = responseCodeMessage_;
                responseRequiredDataBO.responseObject = objRequiredDataList;

                return responseRequiredDataBO;
            }

            catch (Exception ex)
            {
                responseRequiredDataBO.responseCode = "0";
                responseRequiredDataBO.RecordCount = 0;
                responseRequiredDataBO.responseMessage = ex.Message;
            }
            return responseRequiredDataBO;
        }

    }
}
