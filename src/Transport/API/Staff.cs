/*
 * Reads staff records and their transport assignments from SQL Server stored procedures and packs
 * each result into a BO.ResponseStaffBO. Every method follows the same path. It reads the
 * connection string from the application-level "Setting" hashtable, binds its inputs plus the
 * @Rmessage and @Rcode output parameters, and runs one procedure into a DataSet. It then maps the
 * first table's rows into typed objects. Found rows go into a single BO.StaffBO wrapped in a
 * one-element list, along with the procedure's own code and message. No rows, or any thrown
 * exception, give code "0" and RecordCount 0 instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;

namespace BusinessLayer.Transport.API
{
    public class Staff
    {

        #region Object Declaration
        /// <summary>
        /// Backing field for the shared instance handed out by _getInstance; the methods work only
        /// on locals and their argument, so nothing from one call is kept on it for the next.
        /// </summary>
        private static Staff objectStaff;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static Staff _getInstance
        {
            get
            {
                if (objectStaff == null)
                {
                    objectStaff = new Staff();
                }
                return objectStaff;
            }
        }
        #endregion
        public List<BO.StaffList> objStaffList { get; set; }

        public BO.ResponseStaffBO ReturnStaffList(BO.StaffBO objStaffBO)
        {
            BO.ResponseStaffBO objResStaffBO = new BO.ResponseStaffBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htOut = new Hashtable();
                // The connection string comes from the "Setting" hashtable in ASP.NET application
                // state, so this works only during a web request; with no HttpContext.Current the
                // access throws inside the try and the catch below reports it.
                dal.CommandExecutor objCommandExecutor = new dal.CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tname = new string[] { "StaffMaster" };
                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParameters.Add("@CategoryId", System.Data.DbType.String, objStaffBO.Category, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@DesignationName", System.Data.DbType.String, objStaffBO.DesignationName, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objStaffBO.BranchId, System.Data.ParameterDirection.Input);
                // Output parameters start as "" and 0 and are read back after the procedure has
                // run.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetStaffListbyCategory", ds, tname, objSpParameters);


                List<BO.StaffList> objStaffList = new List<BO.StaffList>();
                // @Rcode's numeric value is passed on as text, e.g. 1 becomes "1"; these two
                // values reach the response only when rows come back, otherwise the fixed "0" code
                // replaces them.
                String responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                if (ds != null)
                {
                    // Tables[0] must exist; if the procedure returned no result set the indexer
                    // throws and the call ends in the catch with code "0".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a NULL column (DBNull) into an empty string,
                            // but Convert.ToInt32 on a NULL StaffMasterId throws, which discards
                            // the whole list and returns the error response; a column missing from
                            // the result also throws.
                            objStaffList.Add(new BO.StaffList
                            {
                                StaffMasterId = Convert.ToInt32(item["StaffMasterId"]),
                                StaffCode = Convert.ToString(item["StaffCode"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                ImagePath = Convert.ToString(item["ImagePath"]),
                                JoiningDate = Convert.ToString(item["JoiningDate"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                MobileNo2 = Convert.ToString(item["MobileNo2"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                AddressLine2 = Convert.ToString(item["AddressLine2"]),
                                Designation = Convert.ToString(item["Designation"])
                            });
                        }
                        // All rows travel in one StaffBO placed in a one-element list, e.g. 3
                        // staff rows give RecordCount 3 and one list entry whose staffList holds
                        // three items.
                        List<BO.StaffBO> objStaffbo = new List<BO.StaffBO>();
                        objStaffbo.Add(new BO.StaffBO { staffList = objStaffList });
                        objResStaffBO.responseCode = responseCode;
                        objResStaffBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResStaffBO.responseObject = objStaffbo;
                        objResStaffBO.responseMessage = responseMessage;

                    }
                    else
                    {
                        // An empty result is reported with code "0" and a fixed message, ignoring
                        // whatever @Rcode and @Rmessage the procedure set; responseObject is not
                        // assigned on this path.
                        objResStaffBO.responseCode = "0";
                        objResStaffBO.RecordCount = 0;
                        objResStaffBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure (missing settings, database error, unconvertible column) becomes
                // code "0" with the exception message instead of propagating to the caller.
                objResStaffBO.responseCode = "0";
                objResStaffBO.RecordCount = 0;
                objResStaffBO.responseMessage = ex.Message;
            }
            return objResStaffBO;
        }
        public List<BO.StaffTransportDetails> objStaffTransportDetails { get; set; }

        /// <summary>
        /// Lists the transport, route, shift and round assignments for one staff member via
        /// Transport.GetTransportByStaffId; StaffId is bound as a string, and output handling plus
        /// the empty and error results match ReturnStaffList.
        /// </summary>
        public BO.ResponseStaffBO ReturnStaffTransportList(BO.StaffBO objStaffBO)
        {
            BO.ResponseStaffBO objResStaffBO = new BO.ResponseStaffBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htOut = new Hashtable();
                dal.CommandExecutor objCommandExecutor = new dal.CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tname = new string[] { "StaffTransportMaster" };
                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParameters.Add("@StaffId", System.Data.DbType.String, objStaffBO.StaffId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Transport.GetTransportByStaffId", ds, tname, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.StaffTransportDetails> objStaffTransportDetails = new List<BO.StaffTransportDetails>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Only TransportId is converted to int, so a NULL there throws; every
                            // other id, RoundNo included, is kept as text and a NULL becomes "".
                            objStaffTransportDetails.Add(new BO.StaffTransportDetails
                            {
                                TransportId = Convert.ToInt32(item["TransportId"]),
                                TransportName = Convert.ToString(item["TransportName"]),
                                RouteId = Convert.ToString(item["RouteId"]),
                                RouteName = Convert.ToString(item["RouteName"]),
                                ShiftMasterId = Convert.ToString(item["ShiftMasterId"]),
                                ShiftName = Convert.ToString(item["ShiftName"]),
                                RoundNo = Convert.ToString(item["RoundNo"]),
                                TransportRouteShiftRelationId = Convert.ToString(item["TransportRouteShiftRelationId"]),
                                TtransportShiftRouteStaffId = Convert.ToString(item["TtransportShiftRouteStaffId"])
                            });
                        }
                        List<BO.StaffBO> objStaffbo = new List<BO.StaffBO>();
                        objStaffbo.Add(new BO.StaffBO { StaffTransportDetails = objStaffTransportDetails });
                        objResStaffBO.responseCode = responseCode;
                        objResStaffBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResStaffBO.responseObject = objStaffbo;
                        objResStaffBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResStaffBO.responseCode = "0";
                        objResStaffBO.RecordCount = 0;
                        objResStaffBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                objResStaffBO.responseCode = "0";
                objResStaffBO.RecordCount = 0;
                objResStaffBO.responseMessage = ex.Message;
            }
            return objResStaffBO;
        }
        /// <summary>
        /// Lists the rounds of one transport via [Transport].[GetTransportRoundByTransportId],
        /// binding TransportId as a string, and returns them in the same StaffTransportDetails
        /// shape as ReturnStaffTransportList.
        /// </summary>
        public BO.ResponseStaffBO ReturnRoundListByTransportId(BO.StaffBO objStaffBO)
        {
            BO.ResponseStaffBO objResStaffBO = new BO.ResponseStaffBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable htOut = new Hashtable();
                dal.CommandExecutor objCommandExecutor = new dal.CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] tname = new string[] { "StaffTransportMaster" };
                dal.SpParameters objSpParameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSpParameters.Add("@TransportId", System.Data.DbType.String, objStaffBO.TransportId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Transport].[GetTransportRoundByTransportId]", ds, tname, objSpParameters);

                string responseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<BO.StaffTransportDetails> objStaffTransportDetails = new List<BO.StaffTransportDetails>();

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Same mapping as ReturnStaffTransportList minus
                            // TtransportShiftRouteStaffId, which is not read here and keeps its
                            // default value.
                            objStaffTransportDetails.Add(new BO.StaffTransportDetails
                            {
                                TransportId = Convert.ToInt32(item["TransportId"]),
                                TransportName = Convert.ToString(item["TransportName"]),
                                RouteId = Convert.ToString(item["RouteId"]),
                                RouteName = Convert.ToString(item["RouteName"]),
                                ShiftMasterId = Convert.ToString(item["ShiftMasterId"]),
                                ShiftName = Convert.ToString(item["ShiftName"]),
                                RoundNo = Convert.ToString(item["RoundNo"]),
                                TransportRouteShiftRelationId = Convert.ToString(item["TransportRouteShiftRelationId"])
                            });
                        }
                        List<BO.StaffBO> objStaffbo = new List<BO.StaffBO>();
                        objStaffbo.Add(new BO.StaffBO { StaffTransportDetails = objStaffTransportDetails });
                        objResStaffBO.responseCode = responseCode;
                        // RecordCount is the raw row count, so it always equals the number of
                        // StaffTransportDetails items in the single wrapped StaffBO.
                        objResStaffBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResStaffBO.responseObject = objStaffbo;
                        objResStaffBO.responseMessage = responseMessage;
                    }
                    else
                    {
                        objResStaffBO.responseCode = "0";
                        objResStaffBO.RecordCount = 0;
                        objResStaffBO.responseMessage = "Record not exist in database";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here; callers detect failure only through code "0" and
                // the message text.
                objResStaffBO.responseCode = "0";
                objResStaffBO.RecordCount = 0;
                objResStaffBO.responseMessage = ex.Message;
            }
            return objResStaffBO;
        }
    }
}
