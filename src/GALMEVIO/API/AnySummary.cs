/*
 * Returns route-wise and class-wise fee details for a branch as a JSON string. GetAnySummary calls
 * Fee.GetRouteWiseClassWiseDetails with BranchId, CurrentClassId, TransportId and Action.
 * GetAnySummaryWithBusNo calls Fee.GetRouteWiseClassWiseDetailsWithBusNo with the same values plus
 * BusNo. Both serialize the first result table with Json.NET, wrap the text in a one-item
 * AnySummaryBO list and copy the procedure's output code and message onto the response. Any
 * exception, including a missing result table, becomes code "0" with the exception message.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Reached through _getInstance; it holds no per-request data, so the shared instance carries
    /// nothing between calls.
    /// </summary>
    public class AnySummary
    {
        static AnySummary objectAnySummary;
        public static AnySummary _getInstance
        {
            get
            {
                if (objectAnySummary == null)
                {
                    objectAnySummary = new AnySummary();
                }
                return objectAnySummary;
            }
        }

        /// <summary>
        /// RecordCount reports the rows in the first table, while the rows themselves travel only
        /// inside dtasstring.
        /// </summary>
        public ResponseAnySummaryBO GetAnySummary(AnySummaryBO objAnySummaryBO)
        {
            ResponseAnySummaryBO resRets = new ResponseAnySummaryBO();
            string resString = string.Empty;

            try
            {
                DataSet dataSet = new DataSet();
                Hashtable parameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var dt = new DataTable();

                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "AnySummary" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                // The three Int32 inputs are sent as given; a value of 0 goes to the procedure as
                // 0, not as NULL.
                spParams.Add("@BranchId", DbType.Int32, objAnySummaryBO.BranchId, ParameterDirection.Input);
                spParams.Add("@CurrentClassId", DbType.Int32, objAnySummaryBO.CurrentClassId, ParameterDirection.Input);
                spParams.Add("@TransportId", DbType.Int32, objAnySummaryBO.TransportId, ParameterDirection.Input);
                // Action is passed through as given; how it shapes the result is up to the
                // procedure.
                spParams.Add("@Action", DbType.String, objAnySummaryBO.Action, ParameterDirection.Input);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Only table 0 of the filled DataSet is read; any further result sets are ignored.
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetRouteWiseClassWiseDetails", ds, tableNames, spParams);

                var responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes the table as an array of row objects keyed by column
                        // name; a table with zero rows leaves resString empty instead of "[]".
                        resString = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    var response = new System.Collections.Generic.List<BO.AnySummaryBO>();
                    response.Add(new BO.AnySummaryBO
                    {
                        dtasstring = resString
                    });
                    resRets.responseCode = responseCode;
                    resRets.RecordCount = ds.Tables[0].Rows.Count;
                    resRets.responseObject = response;
                    resRets.responseMessage = responseMessage;
                }
            }

            catch (Exception ex)
            {
                // responseObject is left unassigned on this path.
                resRets.responseCode = "0";
                resRets.RecordCount = 0;
                resRets.responseMessage = ex.Message;
            }
            return resRets;
        }

        public ResponseAnySummaryBO GetAnySummaryWithBusNo(AnySummaryBO objAnySummaryBO)
        {
            ResponseAnySummaryBO resRets = new ResponseAnySummaryBO();
            string resString = string.Empty;

            try
            {
                DataSet dataSet = new DataSet();
                Hashtable parameter = new Hashtable();
                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                var dt = new DataTable();

                CommandExecutor objCmdExecutor = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "AnySummary" };
                SpParameters spParams = new SpParameters(RdbmsType.SqlServer);

                spParams.Add("@BranchId", DbType.Int32, objAnySummaryBO.BranchId, ParameterDirection.Input);
                spParams.Add("@CurrentClassId", DbType.Int32, objAnySummaryBO.CurrentClassId, ParameterDirection.Input);
                spParams.Add("@TransportId", DbType.Int32, objAnySummaryBO.TransportId, ParameterDirection.Input);
                spParams.Add("@Action", DbType.String, objAnySummaryBO.Action, ParameterDirection.Input);
                // BusNo goes in as DbType.String, so a bus number such as "12A" is passed as text
                // rather than parsed.
                spParams.Add("@BusNo", DbType.String, objAnySummaryBO.BusNo, ParameterDirection.Input);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetRouteWiseClassWiseDetailsWithBusNo", ds, tableNames, spParams);

                var responseCode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Same serialization as above, so an empty table again yields an empty
                        // string.
                        resString = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    var response = new System.Collections.Generic.List<BO.AnySummaryBO>();
                    response.Add(new BO.AnySummaryBO
                    {
                        dtasstring = resString
                    });
                    resRets.responseCode = responseCode;
                    resRets.RecordCount = ds.Tables[0].Rows.Count;
                    resRets.responseObject = response;
                    resRets.responseMessage = responseMessage;
                }
            }

            catch (Exception ex)
            {
                // Failure path mirrors GetAnySummary: code "0", RecordCount 0 and the exception
                // text as the message.
                resRets.responseCode = "0";
                resRets.RecordCount = 0;
                resRets.responseMessage = ex.Message;
            }
            return resRets;
        }
    }
}
