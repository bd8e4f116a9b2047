/*
 * Reads transport entries by action and id through one stored procedure and returns them as a list
 * of id and name pairs. The method passes @Action and @TransportId straight from the two request
 * objects, maps each row of the first result table, and builds the response in its return
 * statements. An empty result is not treated as an error: the procedure's code and message go back
 * with an empty list. Exceptions return code "0" with the exception text and a null list.
 */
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
    public class Transport
    {
        #region Variable
        private static Transport transport = null;
        #endregion

        #region Method
        /// <summary>
        /// returns instance of class 'Transport'
        /// </summary>
        public static Transport _getInstance
        {
            get
            {
                if (transport == null)
                {
                    transport = new Transport();
                }
                return transport;
            }
        }
        #endregion
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BO.Transport> objTransportList { get; set; }
        public ResponseTransport GetTransportList(BO.Transport objTransport,BO.Common objCommon)
        {
            ResponseTransport objResponse = new ResponseTransport();
            try
            {
                Hashtable ht_Parameter = new Hashtable();
                // Needs an active HttpContext whose Setting hashtable holds the connection string;
                // otherwise the lookup throws into the catch block.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] array = new string[] { "Transport Master" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is passed unchanged, so the procedure alone decides what a given value
                // does.
                spParameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                spParameters.Add("@TransportId", DbType.Int32, objTransport.TransportId, ParameterDirection.Input);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelTransportList", dataSet, array, spParameters);
                string RspCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RspMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Transport> objTransportList = new List<BO.Transport>();
                if (dataSet != null)
                {
                    if (dataSet.Tables.Count > 0)
                    {
                        // The Tables.Count check keeps Tables[0] from throwing when no table comes
                        // back; in that case the list is simply left empty.
                        if (dataSet.Tables[0] != null)
                        {
                            foreach (DataRow dr in dataSet.Tables[0].Rows)
                            {
                                // Only TransportId and TransportName are read. A DBNull id makes
                                // Convert.ToInt32 throw, and the whole list is dropped in the
                                // catch block.
                                objTransportList.Add(new BO.Transport()
                                {
                                    TransportId = Convert.ToInt32(dr["TransportId"]),
                                    TransportName = Convert.ToString(dr["TransportName"])
                                });
                            }
                                
                        }
                    }
                }
                // The response is returned even when no rows were mapped, so callers must check
                // responseCode and the list length themselves.
                return new BO.ResponseTransport()
                {
                    responseCode = RspCode,
                    responseMessage = RspMsg,
                    responseObject=objTransportList
                };

            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                return new BO.ResponseTransport()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject=null
                };
            }
        }
    }
}
