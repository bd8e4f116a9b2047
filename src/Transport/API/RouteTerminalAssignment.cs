/*
 * Assigns terminals to a route, changes their active state and lists which terminals are and are
 * not assigned, all through one stored procedure. The single method builds parameters by Action
 * and passes the chosen terminal ids as a one-column table-valued parameter. It expects two result
 * sets back, assigned terminals first and unassigned second. Both lists return together in a
 * ResponseRouteTerminalAssignmentBO whatever the action, and any exception becomes a response with
 * code "0" instead of being thrown.
 */
using BusinessLayer.Transport.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Transport.API
{
    public class RouteTerminalAssignment
    {
        #region Store Procedure Declarations
        /// <summary>
        /// Passed in this order as the table-name array to ExecuteDataSet; the mapping below reads
        /// index 0 as assigned and index 1 as unassigned terminals.
        /// </summary>
        private const string _content = "AssignTerminal Master";
        private const string _content1 = "UnAssignTerminal Master";
        #endregion
        #region Declarations

        /// <summary>
        /// Lazy singleton without locking.
        /// </summary>
        private static RouteTerminalAssignment objectRouteTerminalAssignment;
        public static RouteTerminalAssignment _getInstance
        {
            get
            {
                if (objectRouteTerminalAssignment == null)
                {
                    objectRouteTerminalAssignment = new RouteTerminalAssignment();
                }
                return objectRouteTerminalAssignment;
            }
        }

        public List<RouteUnAssignTerminalList> objRouteUnAssignTerminalList
        {
            get;
            set;
        }

        public List<RouteAssignTerminalList> objRouteAssignTerminalList
        {
            get;
            set;
        }
        #endregion

        #region Methods
        public ResponseRouteTerminalAssignmentBO SaveUpdateGetRouteTerminalAssignment(RouteTerminalAssignmentBO objRouteTerminalAssignmentBO)
        {
            ResponseRouteTerminalAssignmentBO objResponseBO = new ResponseRouteTerminalAssignmentBO();
            try
            {
                CommandExecutor objCommandExecutor;
                DataSet dataSet = new DataSet();
                Hashtable responseHashtable = new Hashtable();

                string spName = "Transport.AssignUnAssignTerminalToRoute";
                string Connectionstring = Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]);
                // One-column table sent as the structured @TerminalMasterId parameter; its rows
                // carry terminal ids as text, and get sends it with no rows.
                DataTable dtTerminal = new DataTable();
                dtTerminal.Columns.Add("TerminalMasterId");

                objCommandExecutor = new CommandExecutor(Connectionstring, true);
                string[] Tables = { _content, _content1 };
                SpParameters objSpParam = new SpParameters(dal.RdbmsType.SqlServer);

                objSpParam.Add("@Action", DbType.String, objRouteTerminalAssignmentBO.Action, ParameterDirection.Input);
                // action get 
                if (objRouteTerminalAssignmentBO.Action.ToLower() == "get")
                {
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@RouteMasterId", DbType.Int32, objRouteTerminalAssignmentBO.RouteMasterId, ParameterDirection.Input);
                    // Goes through AddSQL with SqlDbType.Structured because DbType has no
                    // table-valued type.
                    objSpParam.AddSQL("@TerminalMasterId", SqlDbType.Structured, dtTerminal, ParameterDirection.Input);
                    objSpParam.Add("@IsActive", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objRouteTerminalAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                //action save
                if (objRouteTerminalAssignmentBO.Action.ToLower() == "save")
                {
                    // Splits the comma-separated ids and trims each: "4, 7,9" yields rows "4", "7"
                    // and "9". An empty string still yields one row holding an empty string, and a
                    // null TerminalMasterId throws into the catch.
                    string[] terminalIds = objRouteTerminalAssignmentBO.TerminalMasterId.Split(',');
                    for (int i = 0; i < terminalIds.Length; i++)
                    {
                        dtTerminal.Rows.Add(terminalIds[i].Trim());
                    }
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@RouteMasterId", DbType.Int32, objRouteTerminalAssignmentBO.RouteMasterId, ParameterDirection.Input);
                    objSpParam.AddSQL("@TerminalMasterId", SqlDbType.Structured, dtTerminal, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.Int32, objRouteTerminalAssignmentBO.CreatedBy, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objRouteTerminalAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    // Any IsActive other than "active" in some letter case, such as "inactive" or
                    // "", sends 0; a null IsActive throws into the catch.
                    if (objRouteTerminalAssignmentBO.IsActive.ToLower() == "active")
                    {
                        objSpParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }

                //action active or deactive 
                if (objRouteTerminalAssignmentBO.Action.ToLower() == "activeordeactviveterminal")
                {
                    // Takes the same comma-separated id list as save, so the same splitting and
                    // trimming apply.
                    string[] pickupPoints = objRouteTerminalAssignmentBO.TerminalMasterId.Split(',');
                    for (int i = 0; i < pickupPoints.Length; i++)
                    {
                        dtTerminal.Rows.Add(pickupPoints[i].Trim());
                    }
                    objSpParam.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParam.Add("@RouteMasterId", DbType.Int32, objRouteTerminalAssignmentBO.RouteMasterId, ParameterDirection.Input);
                    objSpParam.AddSQL("@TerminalMasterId", SqlDbType.Structured, dtTerminal, ParameterDirection.Input);
                    objSpParam.Add("@CreatedBy", DbType.Int32, objRouteTerminalAssignmentBO.CreatedBy, ParameterDirection.Input);
                    objSpParam.Add("@BranchId", DbType.Int32, objRouteTerminalAssignmentBO.BranchId, ParameterDirection.Input);
                    objSpParam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    if (objRouteTerminalAssignmentBO.IsActive.ToLower() == "active")
                    {
                        objSpParam.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParam.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                }
                objSpParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The @Rcode and @Rmessage outputs are read only after this call returns.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, spName, dataSet, Tables, objSpParam);
                List<RouteUnAssignTerminalList> objRouteUnAssignTerminalList = new List<RouteUnAssignTerminalList>();
                List<RouteAssignTerminalList> objRouteAssignTerminalList = new List<RouteAssignTerminalList>();

                string code = Convert.ToString(objSpParam.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(objSpParam.GetOutputParamValue("@Rmessage"));

                if (dataSet != null)
                {
                    // Tables[1] is read for every action, get or not; if fewer than two result
                    // sets come back, this index throws and the catch returns code "0".
                    if (dataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[1].Rows)
                        {
                            // Converts by column name; DBNull in TerminalMasterId or FeeAmount
                            // throws and abandons both lists, while DBNull in a string column
                            // becomes an empty string.
                            objRouteUnAssignTerminalList.Add(new RouteUnAssignTerminalList()
                            {
                                TerminalMasterId = Convert.ToInt32(dataRow["TerminalMasterId"]),
                                TerminalName = Convert.ToString(dataRow["TerminalName"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),
                                FeeAmount = Convert.ToDouble(dataRow["FeeAmount"])
                            });
                        }
                    }

                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        {
                            objRouteAssignTerminalList.Add(new RouteAssignTerminalList()
                            {
                                Id = Convert.ToInt32(dataRow["Id"]),
                                TerminalMasterId = Convert.ToInt32(dataRow["TerminalMasterId"]),
                                TerminalName = Convert.ToString(dataRow["TerminalName"]),
                                IsActive = Convert.ToString(dataRow["IsActive"]),
                                FeeAmount = Convert.ToDouble(dataRow["FeeAmount"])
                            });
                        }
                    }

                    // Both lists are returned after every action, even when empty, inside a
                    // one-element list of RouteTerminalAssignmentBO.
                    List<RouteTerminalAssignmentBO> objResponse = new List<RouteTerminalAssignmentBO>();
                    objResponse.Add(new RouteTerminalAssignmentBO
                    {
                        routeUnAssignTerminalList = objRouteUnAssignTerminalList,
                        routeAssignTerminalList = objRouteAssignTerminalList
                    });
                    objResponseBO.responseCode = code;
                    // Totals both result sets: 3 assigned and 2 unassigned rows give a RecordCount
                    // of 5.
                    objResponseBO.RecordCount = dataSet.Tables[0].Rows.Count + dataSet.Tables[1].Rows.Count;
                    objResponseBO.responseObject = objResponse;
                   objResponseBO.responseMessage = message;
                }
            }
            catch (Exception ex)
            {
                // Exceptions anywhere in the try, such as a null Action, missing application
                // settings or a failed conversion, end here with code "0", RecordCount 0 and the
                // exception text.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }
            return objResponseBO;
        }
        #endregion
    }
}
