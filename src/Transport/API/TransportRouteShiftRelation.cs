/*
 * Calls two transport stored procedures and turns their result sets into response objects for the
 * caller. AssignUnAssignTransportRouteShiftRelation picks its parameter set from the Action text
 * (get, save or assignunassign) and sends route ids as a one-column table parameter. It then maps
 * the first result set to relation rows and the second to route rows.
 * GetTransportShiftRouteWithRoundNo sends only the branch and maps one result set of id and label
 * pairs. Both methods read the connection string from application state, read the @Rcode and
 * @Rmessage outputs after execution, and turn any exception into a response with code "0" and the
 * exception message.
 */
using BusinessLayer.Transport.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class TransportRouteShiftRelation
    {
        private static TransportRouteShiftRelation objectTransportRouteShiftRelation = null;

        /// <summary>
        /// Lazily created single instance without locking, so two first requests at the same time
        /// can each build one.
        /// </summary>
        public static TransportRouteShiftRelation _getInstance
        {
            get
            {
                if (objectTransportRouteShiftRelation == null)
                {
                    objectTransportRouteShiftRelation = new TransportRouteShiftRelation();
                }
                return objectTransportRouteShiftRelation;
            }
        }
        public List<TransportRouteShiftRelationList> objTransportRouteShiftRelationList { get; set; }
        public List<RouteList> objRouteList { get; set; }


        /// <summary>
        /// Builds one response holding both mapped lists. RecordCount is the sum of their row
        /// counts, and responseCode and responseMessage come from the procedure's outputs. The
        /// whole body sits in one try, so any failure, from a missing setting to a bad column
        /// value, ends in the catch below.
        /// </summary>
        public ResponseTransportRouteShiftRelationBO AssignUnAssignTransportRouteShiftRelation(TransportRouteShiftRelationBO objTransportRouteShiftRelationBO)
        {
            ResponseTransportRouteShiftRelationBO objResponseTransportRouteShiftRelationBO = new ResponseTransportRouteShiftRelationBO();
            try
            {
                DataSet dsData = new DataSet();
                System.Collections.Hashtable htblParameters = new System.Collections.Hashtable();
                // Reads the "Setting" Hashtable from application state on every call. Outside a
                // web request HttpContext.Current is null, so this line throws and the catch
                // returns code "0".
                string ConnectionString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();

                // This one-column table is the structured @RouteIdList value. The column is
                // untyped, so its type defaults to string. Only the save branch fills it; get and
                // assignunassign send it with no rows.
                dt.Columns.Add("RouteId");
                //third paramter is use with primary key concept 
                CommandExecutor CmdExecut = new CommandExecutor(ConnectionString, true);
                //fourth paramter is an array of tablenames.
                String[] TableNames = new String[] { "AssignTransportRouteShiftRelation", "RouteList" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", DbType.String, objTransportRouteShiftRelationBO.Action);
                // The comparison lowercases Action, so "GET" or "Get" also match, while @Action
                // itself is sent as given. A null Action throws here and ends in the catch.
                if(objTransportRouteShiftRelationBO.Action.ToLower() == "get")
                {
                    // In get, only TransportId, ShiftId and BranchId carry values. Id, IsActive,
                    // CreatedBy and IpAddress go as DBNull, and @IsActive is declared as a string
                    // here but as an Int32 in the other branches.
                    spParameters.Add("@Id", DbType.Int32, DBNull.Value);
                    spParameters.Add("@TransportId", DbType.Int32, objTransportRouteShiftRelationBO.TransportId);
                    spParameters.AddSQL("@RouteIdList", SqlDbType.Structured, dt);
                    spParameters.Add("@ShiftId", DbType.Int32, objTransportRouteShiftRelationBO.ShiftId);
                    spParameters.Add("@IsActive", DbType.String, DBNull.Value);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value);
                    spParameters.Add("@BranchId", DbType.Int32, objTransportRouteShiftRelationBO.BranchId);
                    spParameters.Add("@IpAddress", DbType.String, DBNull.Value);


                }
                else if ((objTransportRouteShiftRelationBO.Action.ToLower() == "save"))
                {
                    // Splits the comma list into one table row per id with spaces trimmed. For
                    // example, "3, 7,12" yields the rows "3", "7" and "12".
                    string[] ss = Convert.ToString(objTransportRouteShiftRelationBO.RouteIdList).Split(',');

                    for (int i = 0; i < ss.Length; i++)
                    {
                        dt.Rows.Add(ss[i].Trim());
                    }

                    spParameters.Add("@Id", DbType.Int32, DBNull.Value);
                    spParameters.Add("@TransportId", DbType.Int32, objTransportRouteShiftRelationBO.TransportId);
                    spParameters.AddSQL("@RouteIdList", SqlDbType.Structured, dt);
                    spParameters.Add("@ShiftId", DbType.Int32, objTransportRouteShiftRelationBO.ShiftId);
                    spParameters.Add("@CreatedBy", DbType.Int32, objTransportRouteShiftRelationBO.CreatedBy);
                    spParameters.Add("@BranchId", DbType.Int32, objTransportRouteShiftRelationBO.BranchId);
                    spParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress());
                    // Only a case-insensitive match on "active" sends 1. "Active" becomes 1, while
                    // "Inactive" or any other text sends 0. A null IsActive throws and ends in the
                    // catch.
                    if (objTransportRouteShiftRelationBO.IsActive.ToLower() == "active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0);
                    }

                }
                else if ((objTransportRouteShiftRelationBO.Action.ToLower() == "assignunassign"))
                {
                    // Unlike save, this branch passes the caller's Id and an empty route table, so
                    // it acts on one existing relation rather than a list of routes.
                    spParameters.Add("@Id", DbType.Int32, objTransportRouteShiftRelationBO.Id);
                    spParameters.Add("@TransportId", DbType.Int32, objTransportRouteShiftRelationBO.TransportId);
                    spParameters.AddSQL("@RouteIdList", SqlDbType.Structured, dt);
                    spParameters.Add("@ShiftId", DbType.Int32, objTransportRouteShiftRelationBO.ShiftId);
                    spParameters.Add("@CreatedBy", DbType.Int32, objTransportRouteShiftRelationBO.CreatedBy);
                    spParameters.Add("@BranchId", DbType.Int32, objTransportRouteShiftRelationBO.BranchId);
                    spParameters.Add("@IpAddress", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress());
                    if (objTransportRouteShiftRelationBO.IsActive.ToLower() == "active")
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 1);
                    }
                    else
                    {
                        spParameters.Add("@IsActive", DbType.Int32, 0);
                    }


                }

                // These outputs are added after the branch parameters in every case. An Action
                // matching none of the three branches sends only @Action and these two outputs.
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ///---------Execute Procedure

                CmdExecut.ExecuteDataSet(CommandType.StoredProcedure, "Transport.SaveActiveDeActiveTransportRouteShiftRelation", dsData, TableNames, spParameters);


                //fourth parameter is an array of tablesname.
                //if you dont want table name array then just pass "false".

                List<TransportRouteShiftRelationList> objTransportRouteShiftRelationList = new List<TransportRouteShiftRelationList>();
                List<RouteList> objRouteList = new List<RouteList>();


                // The output values are only readable after the procedure has executed.
                // Convert.ToString turns the Int16 code into text, so 1 becomes "1", and a DBNull
                // output becomes an empty string.
                string rCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (dsData != null)
                {
                    // The mapping assumes at least two result sets. If the procedure returns
                    // fewer, indexing Tables[1] throws and the caller gets the catch response.
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        //If list record is greated then 0 then its executed and add all the data to List of object.
                        foreach (DataRow drBook in dsData.Tables[0].Rows)
                        {
                            // Each integer column goes through Convert.ToInt32, so a DBNull in Id,
                            // TransportId, RouteId, ShiftId or RoundNo throws and the partly
                            // filled list is discarded. The string columns turn DBNull into empty
                            // strings instead.
                            objTransportRouteShiftRelationList.Add(new BO.TransportRouteShiftRelationList
                            {
                                Id = Convert.ToInt32((drBook["Id"])),
                                TransportId = Convert.ToInt32(drBook["TransportId"]),
                                RouteId = Convert.ToInt32(drBook["RouteId"]),
                                ShiftId = Convert.ToInt32(drBook["ShiftId"]),
                                RoundNo = Convert.ToInt32(drBook["RoundNo"]),
                                TransportName = Convert.ToString(drBook["TransportName"]),
                                RouteName = Convert.ToString(drBook["RouteName"]),
                                ShiftName = Convert.ToString(drBook["ShiftName"]),
                                IsActive = Convert.ToString((drBook["IsActive"])),
                            });
                        }
                    }

                    if (dsData.Tables[1].Rows.Count > 0)
                    {
                        //If list record is greated then 0 then its executed and add all the data to List of object.
                        foreach (DataRow drBook in dsData.Tables[1].Rows)
                        {
                            // If FeeAmount comes back with a fraction, Convert.ToInt32 rounds to
                            // the nearest integer with halves going to even, so 1500.5 becomes
                            // 1500 and 1501.5 becomes 1502.
                            objRouteList.Add(new BO.RouteList
                            {
                                RouteMasterId = Convert.ToInt32(drBook["RouteMasterId"]),
                                RouteName = Convert.ToString(drBook["RouteName"]),
                                FeeAmount = Convert.ToInt32(drBook["FeeAmount"]),
                            });
                        }
                    }
                    // Both lists travel inside a single TransportRouteShiftRelationBO, so
                    // responseObject always holds exactly one element on success.
                    List<TransportRouteShiftRelationBO> objList = new List<TransportRouteShiftRelationBO>();
                    objList.Add(new TransportRouteShiftRelationBO() { transportRouteShiftRelationList = objTransportRouteShiftRelationList, routeList = objRouteList });
                    //------Response

                    objResponseTransportRouteShiftRelationBO.responseCode = rCode;
                    // The count mixes both result sets. For example, 4 relation rows and 10 route
                    // rows give 14.
                    objResponseTransportRouteShiftRelationBO.RecordCount = dsData.Tables[0].Rows.Count + dsData.Tables[1].Rows.Count;
                    objResponseTransportRouteShiftRelationBO.responseObject = objList;
                    objResponseTransportRouteShiftRelationBO.responseMessage = rMessage;
                }
            }
            catch (Exception ex)
            {
                // On failure responseObject stays unset, so callers must check responseCode before
                // reading it.
                objResponseTransportRouteShiftRelationBO.responseCode = "0";
                objResponseTransportRouteShiftRelationBO.RecordCount = 0;
                objResponseTransportRouteShiftRelationBO.responseMessage = ex.Message;
            }

            return objResponseTransportRouteShiftRelationBO;
        }
        public List<TransportShiftRouteRoundNoList> objTransportShiftRouteRoundNoList { get; set; }
        /// <summary>
        /// Lists the transport, shift, route and round combinations for one branch as id and label
        /// pairs. Only BranchId is sent, and the result set is named "StaffMaster" by the
        /// table-name array.
        /// </summary>
        public ResponseTransportRouteShiftRelationBO GetTransportShiftRouteWithRoundNo(TransportRouteShiftRelationBO objTransportRouteShiftRelationBO)
        {
            ResponseTransportRouteShiftRelationBO objResponseTransportRouteShiftRelationBO = new ResponseTransportRouteShiftRelationBO();
            try
            {
                DataSet dsData = new DataSet();
                System.Collections.Hashtable htblParameters = new System.Collections.Hashtable();
                string ConnectionString = (string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                //third paramter is use with primary key concept 
                CommandExecutor CmdExecut = new CommandExecutor(ConnectionString, true);
                //fourth paramter is an array of tablenames.
                String[] TableNames = new String[] { "StaffMaster" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@BranchId", DbType.Int32, objTransportRouteShiftRelationBO.BranchId);

                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ///---------Execute Procedure

                CmdExecut.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTransportShiftRouteWithRoundNo", dsData, TableNames, spParameters);


                //fourth parameter is an array of tablesname.
                //if you dont want table name array then just pass "false".

                List<TransportShiftRouteRoundNoList> objTransportShiftRouteRoundNoList = new List<TransportShiftRouteRoundNoList>();


                // The outputs are read before the rows are checked, so they are available to the
                // loop below. They only reach the response when at least one row exists.
                string rCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string rMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                if (dsData != null)
                {
                    // The response fields are rebuilt inside the loop on every row. The values
                    // after the last row are the final ones, and each pass wraps the same list.
                    if (dsData.Tables[0].Rows.Count > 0)
                    {
                        //If list record is greated then 0 then its executed and add all the data to List of object.
                        foreach (DataRow drBook in dsData.Tables[0].Rows)
                        {
                            // TSRWithRoundNo is copied as text through Convert.ToString, so a
                            // DBNull becomes an empty string, while a DBNull Id throws and ends in
                            // the catch.
                            objTransportShiftRouteRoundNoList.Add(new BO.TransportShiftRouteRoundNoList
                            {
                                Id = Convert.ToInt32((drBook["Id"])),
                                TSRWithRoundNo = Convert.ToString(drBook["TSRWithRoundNo"]),
                            });
                            List<TransportRouteShiftRelationBO> objList = new List<TransportRouteShiftRelationBO>();
                            objList.Add(new TransportRouteShiftRelationBO() { transportShiftRouteRoundNoList = objTransportShiftRouteRoundNoList });
                            //------Response

                            objResponseTransportRouteShiftRelationBO.responseCode = rCode;
                            objResponseTransportRouteShiftRelationBO.RecordCount = dsData.Tables[0].Rows.Count;
                            objResponseTransportRouteShiftRelationBO.responseObject = objList;
                            objResponseTransportRouteShiftRelationBO.responseMessage = rMessage;
                        }
                    }
                    else
                    {
                        // With zero rows the procedure's own code and message are ignored and a
                        // fixed "0" with a not-found message is returned instead. responseObject
                        // stays unset.
                        objResponseTransportRouteShiftRelationBO.responseCode = "0";
                        objResponseTransportRouteShiftRelationBO.RecordCount = 0;
                        objResponseTransportRouteShiftRelationBO.responseMessage = "Record not exist in database";
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing connection setting, yields code "0", count 0
                // and the exception text.
                objResponseTransportRouteShiftRelationBO.responseCode = "0";
                objResponseTransportRouteShiftRelationBO.RecordCount = 0;
                objResponseTransportRouteShiftRelationBO.responseMessage = ex.Message;
            }

            return objResponseTransportRouteShiftRelationBO;
        }
    }
}
