/*
 * Looks up terminal, route, shift and driver details for one student and shift name by running
 * Transport.sp_GetTerminalListByStudentId and mapping each returned row into a
 * ResponseGetTerminalListByStudentId. Callers use the shared instance from _getInstance, and each
 * call builds its own executor, parameter set and DataSet from the connection string in the
 * application's Setting table. When rows come back, the response carries the mapped list with the
 * procedure's @Rcode and @Rmessage. When no rows come back, it carries code "0" and "No Record
 * exist", and an exception gives code "0" with the exception's message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class GetTerminalsListByStudentId
    {
        /// <summary>
        /// Lazy, lock-free singleton.
        /// </summary>
        private static GetTerminalsListByStudentId objectGetTerminalList;
        public static GetTerminalsListByStudentId _getInstance
        {
            get
            {
                if (objectGetTerminalList == null)
                {
                    objectGetTerminalList = new GetTerminalsListByStudentId();
                }
                return objectGetTerminalList;
            }
        }
        /// <summary>
        /// The method fills a local variable of the same name, so calling
        /// GetTerminalListByStudentId does not set this property.
        /// </summary>
        public List<ResponseGetTerminalListByStudentId> objGetTerminalList { get; set; }
        public ResponseGetTerminalListBO GetTerminalListByStudentId(GetTerminalListByStudentIdBO objTerminalListBO)
        {
            ResponseGetTerminalListBO responseHttp = new ResponseGetTerminalListBO();
            try
            {
                DataSet dsTerminalList = new DataSet();
                string responseCode = string.Empty;
                string responseMessage = string.Empty;
                // Outside a web request HttpContext.Current is null, so this throws and the call
                // returns code "0".
                CommandExecutor objRouteExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableNames = new string[] { "Transport.TransportShiftRouteStudentRelation" };
                SpParameters paramsRoute = new SpParameters(dal.RdbmsType.SqlServer);
                // StudentId and ShiftName are passed exactly as the caller gives them, and no
                // other filter is sent.
                paramsRoute.Add("@StudentId", DbType.Int32, objTerminalListBO.StudentId, ParameterDirection.Input);
                paramsRoute.Add("@ShiftName", DbType.String, objTerminalListBO.ShiftName, ParameterDirection.Input);
                paramsRoute.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                paramsRoute.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objRouteExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.sp_GetTerminalListByStudentId", dsTerminalList, tableNames, paramsRoute);
                List<ResponseGetTerminalListByStudentId> objGetTerminalList = new List<ResponseGetTerminalListByStudentId>();
                responseCode = Convert.ToString(paramsRoute.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(paramsRoute.GetOutputParamValue("@Rmessage"));
                // The DataSet is created above and never reassigned, so this test always passes. A
                // procedure that returns no table makes Tables[0] throw, and the catch reports it.
                if (dsTerminalList != null)
                {
                    if (dsTerminalList.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in dsTerminalList.Tables[0].Rows)
                        {
                            // Every listed column must exist, and a DBNull in any of the seven int
                            // columns throws InvalidCastException and fails the whole call. String
                            // columns turn DBNull into "".
                            objGetTerminalList.Add(new ResponseGetTerminalListByStudentId
                            {
                                Id = Convert.ToInt32(row["Id"]),
                                TransportShiftRouteRelationId = Convert.ToInt32(row["TransportShiftRouteRelationId"]),
                                StudentId = Convert.ToInt32(row["StudentId"]),
                                RouteId = Convert.ToInt32(row["RouteId"]),
                                ShiftId = Convert.ToInt32(row["ShiftId"]),
                                TerminalMasterId = Convert.ToInt32(row["TerminalMasterId"]),
                                ShiftName = Convert.ToString(row["ShiftName"]),
                                RouteName = Convert.ToString(row["RouteName"]),
                                TerminalName = Convert.ToString(row["TerminalName"]),
                                RegularTime = Convert.ToString(row["RegularTime"]),
                                ArrivalTime = Convert.ToString(row["ArrivalTime"]),
                                DelayMinTime = Convert.ToString(row["DelayMinTime"]),
                                DriverId = Convert.ToInt32(row["DriverId"]),
                                DriverName = Convert.ToString(row["DriverName"]),
                                DriverNo = Convert.ToString(row["DriverNo"]),
                                DriverNo2 = Convert.ToString(row["DriverNo2"]),
                                Distance = Convert.ToString(row["Distance"]),
                                CurrentTerminal = Convert.ToString(row["CurrentTerminal"]),
                                StudentTerminalName = Convert.ToString(row["StudentTerminalName"]),
                                BusStatus = Convert.ToString(row["BusStatus"]),
                            });
                        }
                        // The procedure's own code and message are passed through only when at
                        // least one row came back.
                        responseHttp.responseCode = responseCode;
                        responseHttp.RecordCount = dsTerminalList.Tables[0].Rows.Count;
                        responseHttp.responseObject = objGetTerminalList;
                        responseHttp.responseMessage = responseMessage;
                    }
                    else
                    {
                        // An empty result replaces the procedure's code and message with code "0"
                        // and a fixed text. Code "0" alone therefore cannot tell an empty result
                        // from an exception; only the message differs.
                        responseHttp.responseMessage = "No Record exist";
                        responseHttp.RecordCount = 0;
                        responseHttp.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception responseObject is left unset, and the exception text becomes
                // the message.
                responseHttp.responseCode = "0";
                responseHttp.RecordCount = 0;
                responseHttp.responseMessage = ex.Message;
            }
            return responseHttp;
        }
    }
}
