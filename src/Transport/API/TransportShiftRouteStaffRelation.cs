/*
 * Runs transport staffing and terminal stored procedures and wraps each result in a
 * ResponseTransportShiftRouteStaffRelationBO for an API caller. Every public method follows the
 * same path: it builds a CommandExecutor from the connection string in the web application's
 * "Setting" table, fills SpParameters with inputs plus the @Rmessage and @Rcode outputs, and
 * executes one procedure into a fresh DataSet. It then either maps rows of the first table into
 * typed lists or serializes whole tables to JSON, and copies the procedure's code and message into
 * the response. Methods share no data between calls, because each call builds its own command,
 * parameters and lists. Errors never escape: an empty first table or any exception becomes a
 * response with code "0", a count of zero and a message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.Transport.BO;
using dal;
using BusinessLayer.CommonClass;
using Newtonsoft.Json;

namespace BusinessLayer.Transport.API
{
    /// <summary>
    /// Groups the transport procedure calls behind one class; callers normally reach it through
    /// _getInstance, and each method returns a response object rather than throwing.
    /// </summary>
    public class TransportShiftRouteStaffRelation
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until the first read of that property and
        /// then holds the one instance it creates.
        /// </summary>
        private static TransportShiftRouteStaffRelation objectTransportShiftRouteStaffRelation;
        /// <summary>
        /// Lazily created shared instance.
        /// </summary>
        public static TransportShiftRouteStaffRelation _getInstance
        {
            get
            {
                // The null test means the constructor runs only on the first read; each later read
                // returns the object already stored in the static field.
                if (objectTransportShiftRouteStaffRelation == null)
                {
                    objectTransportShiftRouteStaffRelation = new TransportShiftRouteStaffRelation();
                }
                return objectTransportShiftRouteStaffRelation;
            }
        }
        public List<TransportShiftRouteStaffRelationList> objTransportShiftRouteStaffRelationList { get; set; }
        /// <summary>
        /// Saves, activates or deactivates, or reads driver and conductor assignments for a
        /// shift-route relation, depending on Action. Every action calls the same procedure, and
        /// only the parameter values differ. When rows come back, the result is a single BO whose
        /// transportShiftRouteStaffRelationList holds one entry per row. When no rows come back, or
        /// on any failure, the result has code "0".
        /// </summary>
        public ResponseTransportShiftRouteStaffRelationBO AssignUnAssignTRansportToDriverConductor(TransportShiftRouteStaffRelationBO objTransportShiftRouteStaffRelationBO)
        {
            ResponseTransportShiftRouteStaffRelationBO objResponseTransportShiftRouteStaffRelationBO = new ResponseTransportShiftRouteStaffRelationBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable objHash = new Hashtable();
                // HttpContext.Current and the "Setting" application entry must exist, so this only
                // works inside a web request. If either is missing, the cast or indexer throws,
                // and the catch block reports the exception message with code "0".
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableNames = { "StaffMaster" };
                SpParameters sqlparam = new SpParameters(RdbmsType.SqlServer);
                // @Action is always sent. The procedure receives the caller's original casing,
                // while the branch below compares a lower-cased copy.
                sqlparam.Add("@Action", DbType.String, objTransportShiftRouteStaffRelationBO.Action, ParameterDirection.Input);
                // The comparison ignores case, so "Save" and "SAVE" both take this branch. A null
                // Action throws here and ends in the catch with code "0". An Action matching none
                // of the three branches sends only @Action and the two outputs.
                if (objTransportShiftRouteStaffRelationBO.Action.ToLower()=="save")
                {
                    
                    // A null @Id paired with driver, conductor, creator and IsActive values gives
                    // the procedure everything it needs to store an assignment without pointing at
                    // an existing row.
                    sqlparam.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStaffRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    sqlparam.Add("@BranchId", DbType.Int32, objTransportShiftRouteStaffRelationBO.BranchId, ParameterDirection.Input);
                    sqlparam.Add("@DriverId", DbType.Int32, objTransportShiftRouteStaffRelationBO.DriverId, ParameterDirection.Input);
                    sqlparam.Add("@ConductorId", DbType.Int32, objTransportShiftRouteStaffRelationBO.ConductorId, ParameterDirection.Input);
                    sqlparam.Add("@CreatedBy", DbType.Int32, objTransportShiftRouteStaffRelationBO.CreatedBy, ParameterDirection.Input);
                    sqlparam.Add("@IsActive", DbType.Int32, objTransportShiftRouteStaffRelationBO.IsActive, ParameterDirection.Input);
                    sqlparam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objTransportShiftRouteStaffRelationBO.Action.ToLower() == "activedeactive")
                {
                    // Unlike save, this branch sends the row Id and sends DBNull for driver and
                    // conductor, so only the IsActive flag, creator and IP travel with the row
                    // key.
                    sqlparam.Add("@Id", DbType.String, objTransportShiftRouteStaffRelationBO.Id, ParameterDirection.Input);
                    sqlparam.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStaffRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    sqlparam.Add("@BranchId", DbType.Int32, objTransportShiftRouteStaffRelationBO.BranchId, ParameterDirection.Input);
                    sqlparam.Add("@DriverId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@ConductorId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@CreatedBy", DbType.Int32, objTransportShiftRouteStaffRelationBO.CreatedBy, ParameterDirection.Input);
                    sqlparam.Add("@IsActive", DbType.Int32, objTransportShiftRouteStaffRelationBO.IsActive, ParameterDirection.Input);
                    sqlparam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objTransportShiftRouteStaffRelationBO.Action.ToLower() == "get")
                {
                    // The read branch keeps only the relation id and branch as filters and nulls
                    // every value field, and it still sends the caller IP.
                    sqlparam.Add("@Id", DbType.String, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@TransportShiftRouteRelationId", DbType.String, objTransportShiftRouteStaffRelationBO.TransportShiftRouteRelationId, ParameterDirection.Input);
                    sqlparam.Add("@BranchId", DbType.Int32, objTransportShiftRouteStaffRelationBO.BranchId, ParameterDirection.Input);
                    sqlparam.Add("@DriverId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@ConductorId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sqlparam.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // Both outputs are declared before execution so they can be read back afterwards.
                // @Rcode is Int16, and its value later becomes the string responseCode.
                sqlparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqlparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs the stored procedure and fills ds with its result set(s). The output
                // parameter values are only read after this returns.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Transport.SaveActiveDeActiveTransportShiftRouteStaffRelation", ds, strTableNames, sqlparam);
                List<TransportShiftRouteStaffRelationList> objTransportShiftRouteStaffRelationList = new List<TransportShiftRouteStaffRelationList>();
                // Convert.ToString turns the output values into strings, so responseCode carries
                // the procedure's numeric code as text, for example 1 becomes "1".
                string rcode = Convert.ToString(sqlparam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sqlparam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // The branch depends only on the first table having rows. The procedure's own
                    // @Rcode is ignored when no rows come back.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row must carry all listed columns. Convert.ToInt32 throws on a
                            // DBNull in DriverId, ConductorId, Id or RoundNo, and that exception
                            // turns the whole response into code "0" with no list. The string
                            // columns instead become empty strings when null.
                            objTransportShiftRouteStaffRelationList.Add(new TransportShiftRouteStaffRelationList()
                            {
                                DriverId = Convert.ToInt32(dr["DriverId"]),
                                ConductorId = Convert.ToInt32(dr["ConductorId"]),
                                Id = Convert.ToInt32(dr["Id"]),
                                DriverName = Convert.ToString(dr["DriverName"]),
                                DriverMobileNo = Convert.ToString(dr["DriverMobileNo"]),
                                ConductorName = Convert.ToString(dr["ConductorName"]),
                                ConductorMobileNo = Convert.ToString(dr["ConductorMobileNo"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                ShiftName = Convert.ToString(dr["ShiftName"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                RoundNo = Convert.ToInt32(dr["RoundNo"]),
                                IsActive = Convert.ToString(dr["IsActive"])
                            });
                            // A new wrapper list is built on every row, but each wrapper points at
                            // the same growing objTransportShiftRouteStaffRelationList. After the
                            // last row the response holds that full list: for three rows, the
                            // final pass leaves one BO whose list has three entries.
                            List<TransportShiftRouteStaffRelationBO> listTransportShiftRouteStaffRelationBO = new List<TransportShiftRouteStaffRelationBO>();
                            listTransportShiftRouteStaffRelationBO.Add(new TransportShiftRouteStaffRelationBO()
                            {
                                transportShiftRouteStaffRelationList = objTransportShiftRouteStaffRelationList
                        });
                            objResponseTransportShiftRouteStaffRelationBO.responseCode = rcode;
                            // RecordCount is the number of rows in the first table, which equals
                            // the number of list entries once the loop finishes.
                            objResponseTransportShiftRouteStaffRelationBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseTransportShiftRouteStaffRelationBO.responseObject = listTransportShiftRouteStaffRelationBO;
                            objResponseTransportShiftRouteStaffRelationBO.responseMessage = rmessage;
                        }
                    }
                    else
                    {
                        // An empty first table always yields code "0" with a fixed "Record not
                        // exist in database" message, even for a save that the procedure may have
                        // completed.
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the block, including connection, cast or missing-column errors,
                // is reduced to its message text with code "0" and a count of zero. Nothing is
                // rethrown.
                objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                objResponseTransportShiftRouteStaffRelationBO.responseMessage = ex.Message;
            }
            // The response object is never null. Callers tell success from failure by responseCode
            // and responseMessage.
            return objResponseTransportShiftRouteStaffRelationBO;
        }
        public List<TransportShiftRouteList> objTransportShiftRouteList { get; set; }
        /// <summary>
        /// Lists the transport, route and shift combinations linked to one staff member by calling
        /// Transport.GetTransportByStaffId. Each row becomes a TransportShiftRouteList entry inside
        /// a single BO, with the same empty and failure handling as the assignment method.
        /// </summary>
        public ResponseTransportShiftRouteStaffRelationBO GetTransportShiftRouteListbyStaffId(TransportShiftRouteStaffRelationBO objTransportShiftRouteStaffRelationBO)
        {
            ResponseTransportShiftRouteStaffRelationBO objResponseTransportShiftRouteStaffRelationBO = new ResponseTransportShiftRouteStaffRelationBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable objHash = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableNames = { "StaffMaster" };
                SpParameters sqlparam = new SpParameters(RdbmsType.SqlServer);
                // The staff id comes from StaffMasterId on the request BO. It is the only input
                // besides the two outputs.
                sqlparam.Add("@StaffId", DbType.Int32, objTransportShiftRouteStaffRelationBO.StaffMasterId, ParameterDirection.Input);
                sqlparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqlparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTransportByStaffId", ds, strTableNames, sqlparam);
                List<TransportShiftRouteList> objTransportShiftRouteList = new List<TransportShiftRouteList>();
                string rcode = Convert.ToString(sqlparam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sqlparam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every id column, including TransportRouteShiftRelationId and
                            // TtransportShiftRouteStaffId, goes through Convert.ToInt32. A DBNull
                            // in any of them throws, and the caller gets code "0" with the cast
                            // error message.
                            objTransportShiftRouteList.Add(new TransportShiftRouteList()
                            {
                                TransportId=Convert.ToInt32(dr["TransportId"]),
                                TransportName= Convert.ToString(dr["TransportName"]),
                                RouteId= Convert.ToInt32(dr["RouteId"]),
                                RouteName= Convert.ToString(dr["RouteName"]),
                                ShiftMasterId = Convert.ToInt32(dr["ShiftMasterId"]),
                                ShiftName = Convert.ToString(dr["ShiftName"]),
                                RoundNo = Convert.ToInt32(dr["RoundNo"]),
                                TransportRouteShiftRelationId= Convert.ToInt32(dr["TransportRouteShiftRelationId"]),
                                TtransportShiftRouteStaffId = Convert.ToInt32(dr["TtransportShiftRouteStaffId"])
                            });
                            // As in the assignment method, the response is reassigned on each row.
                            // All reassignments share one list object, so the final state lists
                            // every row.
                            List<TransportShiftRouteStaffRelationBO> listTransportShiftRouteStaffRelationBO = new List<TransportShiftRouteStaffRelationBO>();
                            listTransportShiftRouteStaffRelationBO.Add(new TransportShiftRouteStaffRelationBO()
                            {
                                transportShiftRouteList = objTransportShiftRouteList
                        });
                            objResponseTransportShiftRouteStaffRelationBO.responseCode = rcode;
                            objResponseTransportShiftRouteStaffRelationBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseTransportShiftRouteStaffRelationBO.responseObject = listTransportShiftRouteStaffRelationBO;
                            objResponseTransportShiftRouteStaffRelationBO.responseMessage = rmessage;
                        }
                    }
                    else
                    {
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                objResponseTransportShiftRouteStaffRelationBO.responseMessage = ex.Message;
            }
            return objResponseTransportShiftRouteStaffRelationBO;
        }
        /// <summary>
        /// Lists every transport, route and shift combination in one branch, along with its status
        /// and assigned staff, by calling Transport.GettransportWithRouteShiftByBranchId. The
        /// output shape matches the by-staff method, with three extra fields filled in.
        /// </summary>
        public ResponseTransportShiftRouteStaffRelationBO GetTransportShiftRouteListbyBranchId(TransportShiftRouteStaffRelationBO objTransportShiftRouteStaffRelationBO)
        {
            ResponseTransportShiftRouteStaffRelationBO objResponseTransportShiftRouteStaffRelationBO = new ResponseTransportShiftRouteStaffRelationBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable objHash = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableNames = { "StaffMaster" };
                SpParameters sqlparam = new SpParameters(RdbmsType.SqlServer);
                // BranchId is sent as a single Int32. The multi-branch methods below send a string
                // instead.
                sqlparam.Add("@BranchId", DbType.Int32, objTransportShiftRouteStaffRelationBO.BranchId, ParameterDirection.Input);
                sqlparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqlparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GettransportWithRouteShiftByBranchId", ds, strTableNames, sqlparam);
                List<TransportShiftRouteList> objTransportShiftRouteList = new List<TransportShiftRouteList>();
                string rcode = Convert.ToString(sqlparam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sqlparam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // DriverId and ConductorId are read with Convert.ToString, so a DBNull
                            // in either gives an empty string instead of throwing. A combination
                            // with no staff assigned still maps, while a null integer id column
                            // still fails the whole call.
                            objTransportShiftRouteList.Add(new TransportShiftRouteList()
                            {
                                TransportId = Convert.ToInt32(dr["TransportId"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                RouteId = Convert.ToInt32(dr["RouteId"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                ShiftMasterId = Convert.ToInt32(dr["ShiftMasterId"]),
                                ShiftName = Convert.ToString(dr["ShiftName"]),
                                RoundNo = Convert.ToInt32(dr["RoundNo"]),
                                TransportRouteShiftRelationId = Convert.ToInt32(dr["TransportRouteShiftRelationId"]),
                                TtransportShiftRouteStaffId = Convert.ToInt32(dr["TtransportShiftRouteStaffId"]),
                                TransportStatus= Convert.ToString(dr["TransportStatus"]),
                                DriverId = Convert.ToString(dr["DriverId"]),
                                ConductorId = Convert.ToString(dr["ConductorId"])
                            });
                            // The wrapper is rebuilt per row around the same shared list, so
                            // RecordCount and the list length agree once the loop ends.
                            List<TransportShiftRouteStaffRelationBO> listTransportShiftRouteStaffRelationBO = new List<TransportShiftRouteStaffRelationBO>();
                            listTransportShiftRouteStaffRelationBO.Add(new TransportShiftRouteStaffRelationBO()
                            {
                                transportShiftRouteList = objTransportShiftRouteList
                            });
                            objResponseTransportShiftRouteStaffRelationBO.responseCode = rcode;
                            objResponseTransportShiftRouteStaffRelationBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseTransportShiftRouteStaffRelationBO.responseObject = listTransportShiftRouteStaffRelationBO;
                            objResponseTransportShiftRouteStaffRelationBO.responseMessage = rmessage;
                        }
                    }
                    else
                    {
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                objResponseTransportShiftRouteStaffRelationBO.responseMessage = ex.Message;
            }
            return objResponseTransportShiftRouteStaffRelationBO;
        }
        public List<TerminalList> objTerminalList { get; set; }
        /// <summary>
        /// Reads the terminals of one route through Transport.GetTerminalsByrouteId and returns
        /// them as TerminalList entries wrapped in a BO's terminalList.
        /// </summary>
        public ResponseTransportShiftRouteStaffRelationBO GetTerminalByRouteId(TransportShiftRouteStaffRelationBO objTransportShiftRouteStaffRelationBO)
        {
            ResponseTransportShiftRouteStaffRelationBO objResponseTransportShiftRouteStaffRelationBO = new ResponseTransportShiftRouteStaffRelationBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable objHash = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableNames = { "StaffMaster" };
                SpParameters sqlparam = new SpParameters(RdbmsType.SqlServer);
                // RouteId is the only filter. The rest of the request BO is ignored by this call.
                sqlparam.Add("@RouteId", DbType.Int32, objTransportShiftRouteStaffRelationBO.RouteId, ParameterDirection.Input);
                sqlparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqlparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTerminalsByrouteId", ds, strTableNames, sqlparam);
                List<TerminalList> objTerminalList = new List<TerminalList>();
                string rcode = Convert.ToString(sqlparam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sqlparam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Latitude and LongLatitude are kept as strings exactly as the
                            // procedure returns them, with no numeric parsing. A null coordinate
                            // becomes an empty string, while a null TerminalId throws.
                            objTerminalList.Add(new TerminalList()
                            {
                              TerminalId= Convert.ToInt32(dr["TerminalId"]),
                              TerminalName= Convert.ToString(dr["TerminalName"]),
                              Latitude= Convert.ToString(dr["Latitude"]),
                              LongLatitude= Convert.ToString(dr["LongLatitude"]),                              
                            });
                            // The response wrapper is recreated for each row and ends up holding
                            // the complete terminal list after the last row.
                            List<TransportShiftRouteStaffRelationBO> listTransportShiftRouteStaffRelationBO = new List<TransportShiftRouteStaffRelationBO>();
                            listTransportShiftRouteStaffRelationBO.Add(new TransportShiftRouteStaffRelationBO()
                            {
                               terminalList = objTerminalList
                            });
                            objResponseTransportShiftRouteStaffRelationBO.responseCode = rcode;
                            objResponseTransportShiftRouteStaffRelationBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseTransportShiftRouteStaffRelationBO.responseObject = listTransportShiftRouteStaffRelationBO;
                            objResponseTransportShiftRouteStaffRelationBO.responseMessage = rmessage;
                        }
                    }
                    else
                    {
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                objResponseTransportShiftRouteStaffRelationBO.responseMessage = ex.Message;
            }
            return objResponseTransportShiftRouteStaffRelationBO;
        }
        /// <summary>
        /// Sends new coordinates for one terminal on one route to
        /// Transport.UpdateTerminallatituteRecord and maps any terminal rows the procedure returns
        /// into a TerminalList, in the same response shape as GetTerminalByRouteId.
        /// </summary>
        public ResponseTransportShiftRouteStaffRelationBO UpdateGetTerminalLatituterecord(TransportShiftRouteStaffRelationBO objTransportShiftRouteStaffRelationBO)
        {
            ResponseTransportShiftRouteStaffRelationBO objResponseTransportShiftRouteStaffRelationBO = new ResponseTransportShiftRouteStaffRelationBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable objHash = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableNames = { "StaffMaster" };
                SpParameters sqlparam = new SpParameters(RdbmsType.SqlServer);
                sqlparam.Add("@RouteId", DbType.Int32, objTransportShiftRouteStaffRelationBO.RouteId, ParameterDirection.Input);
                sqlparam.Add("@TerminalId", DbType.Int32, objTransportShiftRouteStaffRelationBO.TerminalId, ParameterDirection.Input);
                // The parameter name is spelled "@Latidute" and must match the procedure's
                // declared name for the value to bind. It carries Latitude from the request as a
                // string.
                sqlparam.Add("@Latidute", DbType.String, objTransportShiftRouteStaffRelationBO.Latitude, ParameterDirection.Input);
                sqlparam.Add("@LongLatitude", DbType.String, objTransportShiftRouteStaffRelationBO.LongLatitude, ParameterDirection.Input);
                sqlparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqlparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The procedure runs the update and returns its result sets into ds, and the
                // mapping below reads terminal rows from them.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Transport.UpdateTerminallatituteRecord", ds, strTableNames, sqlparam);
                List<TerminalList> objTerminalList = new List<TerminalList>();
                string rcode = Convert.ToString(sqlparam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sqlparam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The column mapping is the same as in GetTerminalByRouteId, so the
                            // returned rows need the TerminalId, TerminalName, Latitude and
                            // LongLatitude columns.
                            objTerminalList.Add(new TerminalList()
                            {
                                TerminalId = Convert.ToInt32(dr["TerminalId"]),
                                TerminalName = Convert.ToString(dr["TerminalName"]),
                                Latitude = Convert.ToString(dr["Latitude"]),
                                LongLatitude = Convert.ToString(dr["LongLatitude"]),
                            });
                            List<TransportShiftRouteStaffRelationBO> listTransportShiftRouteStaffRelationBO = new List<TransportShiftRouteStaffRelationBO>();
                            listTransportShiftRouteStaffRelationBO.Add(new TransportShiftRouteStaffRelationBO()
                            {
                                terminalList = objTerminalList
                            });
                            objResponseTransportShiftRouteStaffRelationBO.responseCode = rcode;
                            // RecordCount counts the rows of the first table, matching the rows
                            // the loop maps.
                            objResponseTransportShiftRouteStaffRelationBO.RecordCount = ds.Tables[0].Rows.Count;
                            objResponseTransportShiftRouteStaffRelationBO.responseObject = listTransportShiftRouteStaffRelationBO;
                            objResponseTransportShiftRouteStaffRelationBO.responseMessage = rmessage;
                        }
                    }
                    else
                    {
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                objResponseTransportShiftRouteStaffRelationBO.responseMessage = ex.Message;
            }
            return objResponseTransportShiftRouteStaffRelationBO;
        }
        /// <summary>
        /// Returns the terminals of one or more branches as a JSON string rather than typed
        /// objects. The first result table is serialized whole into JsonData of a single BO, so the
        /// caller receives whatever columns the procedure produces.
        /// </summary>
        public ResponseTransportShiftRouteStaffRelationBO GetTerminalsByBranchIds(TransportShiftRouteStaffRelationBO objTransportShiftRouteStaffRelationBO)
        {
            ResponseTransportShiftRouteStaffRelationBO objResponseTransportShiftRouteStaffRelationBO = new ResponseTransportShiftRouteStaffRelationBO();
            try
            {
                string jsonStringt = string.Empty;
                DataSet ds = new DataSet();
                Hashtable objHash = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] strTableNames = { "StaffMaster" };
                SpParameters sqlparam = new SpParameters(RdbmsType.SqlServer);
                // MultiBranchId is passed as one string typed parameter, so a set of branches
                // travels as a single value whose format the procedure must understand.
                sqlparam.Add("@BranchId", DbType.String, objTransportShiftRouteStaffRelationBO.MultiBranchId, ParameterDirection.Input);
                sqlparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqlparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTerminalsByBranchIds", ds, strTableNames, sqlparam);
                // Unlike the earlier methods, no rows are mapped into objects here. The result
                // goes to JSON instead.
                List<TerminalList> objTerminalList = new List<TerminalList>();
                string rcode = Convert.ToString(sqlparam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sqlparam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft serializes a DataTable as a JSON array with one object per
                        // row keyed by column name, so two terminal rows give an array of two
                        // objects. A DBNull cell becomes JSON null rather than an error.
                        jsonStringt = JsonConvert.SerializeObject(ds.Tables[0]);
                        List<TransportShiftRouteStaffRelationBO> listTransportShiftRouteStaffRelationBO = new List<TransportShiftRouteStaffRelationBO>();
                        listTransportShiftRouteStaffRelationBO.Add(new TransportShiftRouteStaffRelationBO()
                        {
                            JsonData = jsonStringt,
                        });
                            // This method sets the response once, outside any loop, because the
                            // JSON already covers every row.
                            objResponseTransportShiftRouteStaffRelationBO.responseCode = rcode;
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseTransportShiftRouteStaffRelationBO.responseObject = listTransportShiftRouteStaffRelationBO;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = rmessage;
                    }
                    else
                    {
                        // With no rows, JsonData is never produced, and the response carries no
                        // responseObject at all.
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                objResponseTransportShiftRouteStaffRelationBO.responseMessage = ex.Message;
            }
            return objResponseTransportShiftRouteStaffRelationBO;
        }
        /// <summary>
        /// Fetches student pickup and drop data filtered by branches, routes, terminals, class and
        /// month through one procedure. It returns two result tables as separate JSON strings in
        /// JsonData and JsonData2 of a single BO.
        /// </summary>
        public ResponseTransportShiftRouteStaffRelationBO getStudentRouteTerminalWiseWithPickupandDroptimeMultiBranch(TransportShiftRouteStaffRelationBO objTransportShiftRouteStaffRelationBO)
        {
            ResponseTransportShiftRouteStaffRelationBO objResponseTransportShiftRouteStaffRelationBO = new ResponseTransportShiftRouteStaffRelationBO();
            try
            {
                string jsonStringt = string.Empty;
                string jsonStringt1 = string.Empty;
                DataSet ds = new DataSet();
                Hashtable objHash = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Two names are supplied because this procedure is expected to return two result
                // sets, and both are read below.
                string[] strTableNames = { "StaffMaster", "Driver Detail" };
                SpParameters sqlparam = new SpParameters(RdbmsType.SqlServer);
                // All five filters are strings, so lists of branches, routes, terminals or classes
                // each travel as one value. The month id is also sent as a string even if it holds
                // a number.
                sqlparam.Add("@BranchId", DbType.String, objTransportShiftRouteStaffRelationBO.MultiBranchId, ParameterDirection.Input);
                sqlparam.Add("@Routes", DbType.String, objTransportShiftRouteStaffRelationBO.Routes, ParameterDirection.Input);
                sqlparam.Add("@Terminals", DbType.String, objTransportShiftRouteStaffRelationBO.Terminals, ParameterDirection.Input);
                sqlparam.Add("@Class", DbType.String, objTransportShiftRouteStaffRelationBO.Class, ParameterDirection.Input);
                sqlparam.Add("@MonthId", DbType.String, objTransportShiftRouteStaffRelationBO.MonthId, ParameterDirection.Input);
                sqlparam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sqlparam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Transport.getStudentRouteTerminalWiseWithPickupandDroptimeMultiBranch", ds, strTableNames, sqlparam);
                List<TerminalList> objTerminalList = new List<TerminalList>();
                string rcode = Convert.ToString(sqlparam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(sqlparam.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Only the first table is checked for rows, and the second is serialized
                    // whenever the first is non-empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        jsonStringt = JsonConvert.SerializeObject(ds.Tables[0]);
                        // If the procedure returns only one result set, ds.Tables[1] throws
                        // IndexOutOfRangeException, and the catch returns code "0" with that
                        // message.
                        jsonStringt1 = JsonConvert.SerializeObject(ds.Tables[1]);
                        List<TransportShiftRouteStaffRelationBO> listTransportShiftRouteStaffRelationBO = new List<TransportShiftRouteStaffRelationBO>();
                        listTransportShiftRouteStaffRelationBO.Add(new TransportShiftRouteStaffRelationBO()
                        {
                            JsonData = jsonStringt,
                            JsonData2 = jsonStringt1
                        });
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = rcode;
                        // RecordCount reflects only the first table. The size of the second table
                        // is visible only by parsing JsonData2.
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseTransportShiftRouteStaffRelationBO.responseObject = listTransportShiftRouteStaffRelationBO;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = rmessage;
                    }
                    else
                    {
                        objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                        objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                        objResponseTransportShiftRouteStaffRelationBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objResponseTransportShiftRouteStaffRelationBO.responseCode = "0";
                objResponseTransportShiftRouteStaffRelationBO.RecordCount = 0;
                objResponseTransportShiftRouteStaffRelationBO.responseMessage = ex.Message;
            }
            // As in every method here, the caller always gets a response object, and failures
            // appear only in responseCode "0" and responseMessage.
            return objResponseTransportShiftRouteStaffRelationBO;
        }
    }
}
