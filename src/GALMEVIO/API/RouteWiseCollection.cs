/*
 * Runs four fee and attendance report procedures and returns each result as a JSON string instead
 * of typed rows. Each method takes the same steps: it reads the connection string from application
 * state, adds the report's filter parameters plus the @Rcode and @Rmessage outputs, fills a
 * DataSet, serializes the first table with Json.NET, and wraps that string in a one-item list
 * inside a ResponseRouteWiseCollectionBO. All four take a RouteWiseCollectionBO and each reads
 * only its own fields from it. The class holds no per-call state, so every caller shares the one
 * instance from _getInstance. An empty report returns an empty string with the procedure's code
 * and message, and an exception returns code "0".
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class RouteWiseCollection
    {
        /// <summary>
        /// Backing field for the shared instance; null until _getInstance is first read.
        /// </summary>
        static RouteWiseCollection objectRouteWiseCollection;

        public static RouteWiseCollection _getInstance
        {
            // Created on first read; the class has no instance fields that calls change, so
            // sharing the one object carries no state between calls.
            get
            {
                if (objectRouteWiseCollection == null)
                {
                    objectRouteWiseCollection = new RouteWiseCollection();
                }
                return objectRouteWiseCollection;
            }
        }
        /// <summary>
        /// Route-wise collection over a month range for one route; only BranchId, FromMonthId,
        /// ToMonthId and RouteId are read from the input.
        /// </summary>
        public ResponseRouteWiseCollectionBO GetRouteWiseCollection(RouteWiseCollectionBO objRouteWiseCollectionBO)
        {
          
            ResponseRouteWiseCollectionBO objResponseRouteWiseCollectionBO = new ResponseRouteWiseCollectionBO();
            // Stays string.Empty unless the first table has rows, so an empty report gives
            // dtasstring "" rather than "[]".
            string strJSONresulta = string.Empty;
            try
            {
                DataSet ds = new DataSet();
              
                Hashtable hashTable = new Hashtable();
              
                // HttpContext.Current supplies the application state that holds the connection
                // string; without a request context this throws and the catch reports it.
                CommandExecutor objAdoExt = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])
                    ["ConnectionString"], true);

                // All four methods use this same DataSet table name; only the procedure and its
                // columns differ.
                string[] tableName = { "RouteWiseCollection" };
                SpParameters objSpParametersTableCustomized = new SpParameters(RdbmsType.SqlServer);
                objSpParametersTableCustomized.Add("@BranchId", DbType.Int32, objRouteWiseCollectionBO.BranchId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@FromMonthId", DbType.Int32, objRouteWiseCollectionBO.FromMonthId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@ToMonthId", DbType.Int32, objRouteWiseCollectionBO.ToMonthId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@RouteId", DbType.Int32, objRouteWiseCollectionBO.RouteId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParametersTableCustomized.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objAdoExt.ExecuteDataSet(CommandType.StoredProcedure, "Fee.RouteWiseCollection", ds, tableName,
                    objSpParametersTableCustomized);

                // Read after ExecuteDataSet; Convert.ToString turns a null or DBNull output into
                // an empty string.
                string ResponseCode = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                   

                    // A procedure that returns no result set makes Tables[0] throw here, ending in
                    // the catch with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Json.NET writes a DataTable as an array with one object per row, keyed
                        // by column name; two rows with columns A and B become
                        // [{"A":…,"B":…},{"A":…,"B":…}].
                        strJSONresulta = JsonConvert.SerializeObject(ds.Tables[0]);
                        
                    }


                    // The wrapper is built even when the table is empty, so on this path
                    // responseObject is a one-item list; callers tell an empty report by
                    // RecordCount 0 or an empty dtasstring.
                    List<RouteWiseCollectionBO> urteWiseCollectionBOList = new List<RouteWiseCollectionBO>();
                    urteWiseCollectionBOList.Add(new RouteWiseCollectionBO
                    {
                        dtasstring = strJSONresulta,
                    });
                    objResponseRouteWiseCollectionBO.responseCode = ResponseCode;
                    // The first table's row count, so it matches the number of objects in the JSON
                    // array.
                    objResponseRouteWiseCollectionBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseRouteWiseCollectionBO.responseObject = urteWiseCollectionBOList;
                    objResponseRouteWiseCollectionBO.responseMessage = ResponseMessage;
                }

            }
            catch (Exception ex)
            {
                // Failures leave responseObject unset and carry the exception message.
                objResponseRouteWiseCollectionBO.responseCode = "0";
                objResponseRouteWiseCollectionBO.RecordCount = 0;
                objResponseRouteWiseCollectionBO.responseMessage = ex.Message;
            }

            return objResponseRouteWiseCollectionBO;
        }

        /// <summary>
        /// Head-wise fee structure for one student; reads BranchId, ClassId, SectionId and
        /// StudentId from the input.
        /// </summary>
        public ResponseRouteWiseCollectionBO GetStudentLedgerReport(RouteWiseCollectionBO objRouteWiseCollectionBO)
        {

            ResponseRouteWiseCollectionBO objResponseRouteWiseCollectionBO = new ResponseRouteWiseCollectionBO();
            string strJSONresulta = string.Empty;
            try
            {
                DataSet ds = new DataSet();

                Hashtable hashTable = new Hashtable();

                CommandExecutor objAdoExt = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])
                    ["ConnectionString"], true);

                string[] tableName = { "RouteWiseCollection" };
                SpParameters objSpParametersTableCustomized = new SpParameters(RdbmsType.SqlServer);
                objSpParametersTableCustomized.Add("@BranchId", DbType.Int32, objRouteWiseCollectionBO.BranchId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@ClassId", DbType.Int32, objRouteWiseCollectionBO.ClassId, ParameterDirection.Input);
                // The input's SectionId goes out under the procedure's name @SecId.
                objSpParametersTableCustomized.Add("@SecId", DbType.Int32, objRouteWiseCollectionBO.SectionId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@StudentId", DbType.Int32, objRouteWiseCollectionBO.StudentId, ParameterDirection.Input);
                // @TillMonth is fixed at 13 here and is not taken from the request, so callers
                // cannot change it.
                objSpParametersTableCustomized.Add("@TillMonth", DbType.Int32,13, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParametersTableCustomized.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Same flow as the route report: outputs are read after this call, and an empty
                // first table leaves the JSON string empty.
                objAdoExt.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[HeadwiseStudentFeeStructure]", ds, tableName,
                    objSpParametersTableCustomized);

                string ResponseCode = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {


                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Serialized only when rows exist; otherwise dtasstring stays
                        // string.Empty.
                        strJSONresulta = JsonConvert.SerializeObject(ds.Tables[0]);

                    }


                    List<RouteWiseCollectionBO> urteWiseCollectionBOList = new List<RouteWiseCollectionBO>();
                    urteWiseCollectionBOList.Add(new RouteWiseCollectionBO
                    {
                        dtasstring = strJSONresulta,
                    });
                    objResponseRouteWiseCollectionBO.responseCode = ResponseCode;
                    // RecordCount equals the number of row objects in the JSON string.
                    objResponseRouteWiseCollectionBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseRouteWiseCollectionBO.responseObject = urteWiseCollectionBOList;
                    objResponseRouteWiseCollectionBO.responseMessage = ResponseMessage;
                }

            }
            catch (Exception ex)
            {
                // Failures report code "0" and leave responseObject unset.
                objResponseRouteWiseCollectionBO.responseCode = "0";
                objResponseRouteWiseCollectionBO.RecordCount = 0;
                objResponseRouteWiseCollectionBO.responseMessage = ex.Message;
            }

            return objResponseRouteWiseCollectionBO;
        }

        /// <summary>
        /// Attendance report for one class section and one month; reads BranchId, ClassId,
        /// SectionId and Month from the input.
        /// </summary>
        public ResponseRouteWiseCollectionBO GetAttendanceDayReport(RouteWiseCollectionBO objRouteWiseCollectionBO)
        {

            ResponseRouteWiseCollectionBO objResponseRouteWiseCollectionBO = new ResponseRouteWiseCollectionBO();
            string strJSONresulta = string.Empty;
            try
            {
                DataSet ds = new DataSet();

                Hashtable hashTable = new Hashtable();

                CommandExecutor objAdoExt = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])
                    ["ConnectionString"], true);

                string[] tableName = { "RouteWiseCollection" };
                SpParameters objSpParametersTableCustomized = new SpParameters(RdbmsType.SqlServer);
                objSpParametersTableCustomized.Add("@BranchId", DbType.Int32, objRouteWiseCollectionBO.BranchId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@ClassId", DbType.Int32, objRouteWiseCollectionBO.ClassId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@SecId", DbType.Int32, objRouteWiseCollectionBO.SectionId, ParameterDirection.Input);
                // Month is passed through as given; no range check is done before the call.
                objSpParametersTableCustomized.Add("@Month", DbType.Int32, objRouteWiseCollectionBO.Month, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParametersTableCustomized.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs under a different schema from the fee reports, but the same connection
                // string and the same result handling apply.
                objAdoExt.ExecuteDataSet(CommandType.StoredProcedure, "PTCSMS.AttendanceReport", ds, tableName,
                    objSpParametersTableCustomized);

                string ResponseCode = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {


                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Serialized only when rows exist, so an empty month gives an empty
                        // dtasstring with RecordCount 0.
                        strJSONresulta = JsonConvert.SerializeObject(ds.Tables[0]);

                    }


                    List<RouteWiseCollectionBO> urteWiseCollectionBOList = new List<RouteWiseCollectionBO>();
                    urteWiseCollectionBOList.Add(new RouteWiseCollectionBO
                    {
                        dtasstring = strJSONresulta,
                    });
                    objResponseRouteWiseCollectionBO.responseCode = ResponseCode;
                    objResponseRouteWiseCollectionBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseRouteWiseCollectionBO.responseObject = urteWiseCollectionBOList;
                    objResponseRouteWiseCollectionBO.responseMessage = ResponseMessage;
                }

            }
            catch (Exception ex)
            {
                // Failures report code "0" and leave responseObject unset.
                objResponseRouteWiseCollectionBO.responseCode = "0";
                objResponseRouteWiseCollectionBO.RecordCount = 0;
                objResponseRouteWiseCollectionBO.responseMessage = ex.Message;
            }

            return objResponseRouteWiseCollectionBO;
        }


        /// <summary>
        /// Payable, paid and balance figures for one optional fee over a month range; reads
        /// BranchId, FromMonthId, ToMonthId and FeeId from the input.
        /// </summary>
        public ResponseRouteWiseCollectionBO GetOptionalFeeWiseReport(RouteWiseCollectionBO objRouteWiseCollectionBO)
        {

            ResponseRouteWiseCollectionBO objResponseRouteWiseCollectionBO = new ResponseRouteWiseCollectionBO();
            string strJSONresulta = string.Empty;
            try
            {
                DataSet ds = new DataSet();

                Hashtable hashTable = new Hashtable();

                CommandExecutor objAdoExt = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])
                    ["ConnectionString"], true);

                string[] tableName = { "RouteWiseCollection" };
                SpParameters objSpParametersTableCustomized = new SpParameters(RdbmsType.SqlServer);
                objSpParametersTableCustomized.Add("@BranchId", DbType.Int32, objRouteWiseCollectionBO.BranchId, ParameterDirection.Input);
                // The input's FromMonthId and ToMonthId go out as @FromMonth and @ToMonth here,
                // while the route report names them @FromMonthId and @ToMonthId.
                objSpParametersTableCustomized.Add("@FromMonth", DbType.Int32, objRouteWiseCollectionBO.FromMonthId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@ToMonth", DbType.Int32, objRouteWiseCollectionBO.ToMonthId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@FeeId", DbType.Int32, objRouteWiseCollectionBO.FeeId, ParameterDirection.Input);
                objSpParametersTableCustomized.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParametersTableCustomized.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objAdoExt.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[PayablePaidBalanceOptionalFee]", ds, tableName,
                    objSpParametersTableCustomized);

                string ResponseCode = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(objSpParametersTableCustomized.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {


                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Serialized only when rows exist; otherwise dtasstring stays
                        // string.Empty.
                        strJSONresulta = JsonConvert.SerializeObject(ds.Tables[0]);

                    }


                    List<RouteWiseCollectionBO> urteWiseCollectionBOList = new List<RouteWiseCollectionBO>();
                    urteWiseCollectionBOList.Add(new RouteWiseCollectionBO
                    {
                        dtasstring = strJSONresulta,
                    });
                    // The procedure's code and message are passed through whether or not rows came
                    // back.
                    objResponseRouteWiseCollectionBO.responseCode = ResponseCode;
                    objResponseRouteWiseCollectionBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseRouteWiseCollectionBO.responseObject = urteWiseCollectionBOList;
                    objResponseRouteWiseCollectionBO.responseMessage = ResponseMessage;
                }

            }
            catch (Exception ex)
            {
                // Failures report code "0" with the exception message and leave responseObject
                // unset.
                objResponseRouteWiseCollectionBO.responseCode = "0";
                objResponseRouteWiseCollectionBO.RecordCount = 0;
                objResponseRouteWiseCollectionBO.responseMessage = ex.Message;
            }

            return objResponseRouteWiseCollectionBO;
        }
    }
}
