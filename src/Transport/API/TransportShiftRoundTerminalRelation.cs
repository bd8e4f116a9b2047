/*
 * Saves, deletes or lists pickup-time entries that link a terminal to a transport
 * shift-route-round relation, all through one stored procedure chosen by the Action text. The
 * method adds the parameters for that action, executes the procedure, and reads the @Rcode and
 * @Rmessage outputs. It then maps the first result set into rows made only of strings. Exceptions
 * become a response with code "0" and the exception message.
 */
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class TransportShiftRoundTerminalRelation
    {
        private static TransportShiftRoundTerminalRelation objectTransportShiftRoundTerminalRelation = null;

        /// <summary>
        /// Lazily created shared instance with no locking.
        /// </summary>
        public static TransportShiftRoundTerminalRelation _getInstance
        {
            get
            {
                if (objectTransportShiftRoundTerminalRelation == null)
                {
                    objectTransportShiftRoundTerminalRelation = new TransportShiftRoundTerminalRelation();
                }
                return objectTransportShiftRoundTerminalRelation;
            }
        }
        public List<TransportShiftRoundTerminalResponse> objTransportShiftRoundTerminalList { get; set; }
        /// <summary>
        /// One entry point serves three actions. The action only changes which input parameters are
        /// sent, while execution, output reading and row mapping are shared.
        /// </summary>
        public ResponseTransportShiftRoundTerminalBO AssignTransportShiftTerminalTiming(TransportShiftRoundTerminalRelationBO objTransportShiftRoundTerminalRelationBO)
        {

            ResponseTransportShiftRoundTerminalBO objResponseTransportShiftRoundTerminalBO = new ResponseTransportShiftRoundTerminalBO();
            try
            {
                DataSet dsData = new DataSet();
                System.Collections.Hashtable htblParameters = new System.Collections.Hashtable();
                string ConnectionString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();

                //third paramter is use with primary key concept 
                CommandExecutor CmdExecut = new CommandExecutor(ConnectionString, true);
                //fourth paramter is an array of tablenames.
                String[] TableNames = new String[] { "TransportShiftRoundTerminalRelation" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);


                spParameters.Add("@Action", DbType.String, objTransportShiftRoundTerminalRelationBO.Action);
                // Actions are matched after lowercasing, so "Save" and "SAVE" both match. A null
                // Action throws and the catch returns code "0".
                if ((objTransportShiftRoundTerminalRelationBO.Action.ToLower() == "save"))
                {
                    // Every save value, including ids, the active flag and the pickup time, is
                    // sent as DbType.String. Values therefore reach the procedure as text and are
                    // not checked as numbers or times here.
                    spParameters.Add("@TransportShiftRouteRoundRelationId", DbType.String, objTransportShiftRoundTerminalRelationBO.TransportShiftRouteRoundRelationId);
                    spParameters.Add("@BranchId", DbType.String, objTransportShiftRoundTerminalRelationBO.BranchId);
                    spParameters.Add("@TerminalId", DbType.String, objTransportShiftRoundTerminalRelationBO.TerminalId);
                    spParameters.Add("@TerminalRelationId", DbType.String, objTransportShiftRoundTerminalRelationBO.TerminalRelationId);
                    spParameters.Add("@PickUpTime", DbType.String, objTransportShiftRoundTerminalRelationBO.PickUpTime);
                    spParameters.Add("@IsActive", DbType.String, objTransportShiftRoundTerminalRelationBO.IsActive);
                    spParameters.Add("@CreatedBy", DbType.String, objTransportShiftRoundTerminalRelationBO.CreatedBy);
                    // @CreatedOn takes the caller's DateTime field rather than a server clock
                    // reading.
                    spParameters.Add("@CreatedOn", DbType.String, objTransportShiftRoundTerminalRelationBO.DateTime);
                    spParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress());
                }
                else if ((objTransportShiftRoundTerminalRelationBO.Action.ToLower() == "delete"))
                {
                    // Delete identifies the entry by TerminalRelationId alone.
                    spParameters.Add("@TerminalRelationId", DbType.String, objTransportShiftRoundTerminalRelationBO.TerminalRelationId);
                }
                else if ((objTransportShiftRoundTerminalRelationBO.Action.ToLower() == "get"))
                {
                    // Get lists entries for one TransportShiftRouteRoundRelationId. An Action
                    // matching none of the three branches sends only @Action and the outputs.
                    spParameters.Add("@TransportShiftRouteRoundRelationId", DbType.String, objTransportShiftRoundTerminalRelationBO.TransportShiftRouteRoundRelationId);
                }

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ///---------Execute Procedure

                CmdExecut.ExecuteDataSet(CommandType.StoredProcedure, "Transport.sp_SaveTransportShiftRoundTerminalRelation", dsData, TableNames, spParameters);


                //fourth parameter is an array of tablesname.
                //if you dont want table name array then just pass "false".

                List<TransportShiftRoundTerminalResponse> objTransportShiftRoundTerminalList = new List<TransportShiftRoundTerminalResponse>();


                // Outputs are read after execution. Convert.ToString renders the Int16 code as
                // text, so 1 becomes "1".
                string rCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (dsData != null)
                {
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        //If list record is greated then 0 then its executed and add all the data to List of object.
                        foreach (DataRow drBook in dsData.Tables[0].Rows)
                        {
                            // Every column is read with Convert.ToString, so DBNull values become
                            // empty strings rather than throwing, unlike mapping that uses
                            // Convert.ToInt32.
                            objTransportShiftRoundTerminalList.Add(new BO.TransportShiftRoundTerminalResponse
                            {
                                TerminalRelationId = Convert.ToString(drBook["TerminalRelationId"]),
                                TransportShiftRouteRoundRelationId = Convert.ToString(drBook["TransportShiftRouteRoundRelationId"]),
                                TerminalName = Convert.ToString(drBook["TerminalName"]),
                                PickUpTime = Convert.ToString(drBook["PickUpTime"])

                            });
                        }
                    }
                    else
                    {
                        objResponseTransportShiftRoundTerminalBO.responseCode = "0";
                        objResponseTransportShiftRoundTerminalBO.RecordCount = 0;
                        objResponseTransportShiftRoundTerminalBO.responseMessage = "Record not exist in database";
                    }
                    //------Response

                    objResponseTransportShiftRoundTerminalBO.responseCode = rCode;
                    // The final response takes the procedure's code and message and the row count
                    // of the first result set, for example 3 when three terminals are listed.
                    objResponseTransportShiftRoundTerminalBO.RecordCount = dsData.Tables[0].Rows.Count;
                    objResponseTransportShiftRoundTerminalBO.responseObject = objTransportShiftRoundTerminalList;
                    objResponseTransportShiftRoundTerminalBO.responseMessage = rMessage;
                }


            }
            catch (Exception ex)
            {
                // responseObject stays unset on failure, so callers should check responseCode
                // first.
                objResponseTransportShiftRoundTerminalBO.responseCode = "0";
                objResponseTransportShiftRoundTerminalBO.RecordCount = 0;
                objResponseTransportShiftRoundTerminalBO.responseMessage = ex.Message;
            }

            return objResponseTransportShiftRoundTerminalBO;
        }

    }

}
