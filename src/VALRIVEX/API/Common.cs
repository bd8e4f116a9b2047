/*
 * Supplies lookup data and an image-path update, each through one stored procedure behind a lazily
 * created shared instance. The lookups cover countries, states by country, cities by state, and
 * common master values for one branch or for a list of branches. Every method takes the connection
 * string from the "Setting" hashtable in the current HTTP application state and adds its inputs
 * plus the @Rcode and @Rmessage outputs. It then runs the procedure through CommandExecutor and
 * wraps the outputs and any mapped rows in a ResponseCommon. The lookup methods map rows only when
 * exactly one table comes back. An exception in any method is returned as code "0", the exception
 * message and a null responseObject.
 */
using System;
using System.Data;
using System.Collections;
using System.Diagnostics;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Web;
using System.Collections.Generic;
using BusinessLayer.SuperAdmin.BO;

namespace BusinessLayer.VALRIVEX.API
{
    public class Common
    {
        /// <summary>
        /// Null until the first read of _getInstance, then shared for the app domain.
        /// </summary>
        static Common common;
        /// <summary>
        /// Lazily creates and returns the single instance; no method keeps state in it between
        /// calls.
        /// </summary>
        public static Common _getInstance
        {
            get
            {
                if(common == null)
                {
                    common = new Common();
                }
                return common;
            }
        }
        
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.Common> objCommonList { get; set; }
        /// <summary>
        /// The database kind that a derived class builds its SpParameters for.
        /// </summary>
        protected RdbmsType RDBMSType { get { return RdbmsType.SqlServer; } }
        /// <summary>
        /// CountryID is forwarded as-is and the procedure decides which countries come back; each
        /// row yields a Common with only CountryID and CountryName set.
        /// </summary>
        public ResponseCommon GetCountryList(BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable Client = new Hashtable();
                // Throws if there is no current HTTP context or no "Setting" hashtable with a
                // "ConnectionString" entry; the catch then reports the message with code "0".
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                // The table name only labels the DataSet table; the mapping below reads Tables[0]
                // by index.
                string[] masterTable = new string[] { "CountryMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@CountryId", DbType.String, objCommon.CountryID, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCountryList", masterdataset, masterTable, parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                #endregion
                List<BO.Common> objCommonList = new List<BO.Common>();
                // Exactly one table must come back for rows to be mapped; any other count gives an
                // empty list while the output code and message are still returned.
                if (masterdataset != null && masterdataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in masterdataset.Tables[0].Rows)
                    {
                        objCommonList.Add(new BusinessLayer.VALRIVEX.BO.Common() {
                            CountryID = Convert.ToInt32(dr["CountryMasterId"]),
                            CountryName = Convert.ToString(dr["CountryName"]),
                        });
                    }
                }
                // Success returns the procedure's code and message even when the list is empty, so
                // an empty list alone does not mean failure.
                return new ResponseCommon()
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseMessage,
                    responseObject = objCommonList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // Failures at any step, from the connection lookup to a column conversion, end
                // here with code "0" and the exception text, and responseObject is null rather
                // than empty.
                return new ResponseCommon()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        public ResponseCommon GetStateList(BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "State Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // The country id comes from CountryID, the field GetCountryList fills, so a
                // country picked from that list can be passed in unchanged.
                parameters.Add("@CountryId", DbType.String, objCommon.CountryID, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStateList", masterdataset, masterTable, parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                #endregion
                List<BO.Common> objCommonList = new List<BO.Common>();
                if (masterdataset != null && masterdataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in masterdataset.Tables[0].Rows)
                    {
                        objCommonList.Add(new BusinessLayer.VALRIVEX.BO.Common() {
                            StageId = Convert.ToInt32(dr["StateMasterId"]),
                            StatusName = Convert.ToString(dr["StateName"]),
                        });
                    }
                }
                return new ResponseCommon()
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseMessage,
                    responseObject = objCommonList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new ResponseCommon()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Reads the state id from StageId and maps each city row to CityId, CityName and Pincode.
        /// </summary>
        public ResponseCommon GetCityList(BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "City Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // StageId is the field GetStateList fills with each state's id, so a state chosen
                // from that list can be sent back here unchanged as @StateId.
                parameters.Add("@StateId", DbType.String, objCommon.StageId, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCityList", masterdataset, masterTable, parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                #endregion
                List<BO.Common> objCommonList = new List<BO.Common>();
                if (masterdataset != null && masterdataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in masterdataset.Tables[0].Rows)
                    {
                        // A null CityId makes Convert.ToInt32 throw and fails the whole list; null
                        // names or pin codes become empty strings.
                        objCommonList.Add(new BusinessLayer.VALRIVEX.BO.Common() {
                            CityId = Convert.ToInt32(dr["CityId"]),
                            CityName = Convert.ToString(dr["CityName"]),
                            Pincode = Convert.ToString(dr["PinCode"])
                        });
                    }
                }
                return new ResponseCommon()
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseMessage,
                    responseObject = objCommonList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new ResponseCommon()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        public ResponseCommon UpdateImage(BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            ResponseCommon objResponse = null;
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "StudentMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // @Action is forwarded without being read here; what it selects is decided inside
                // SP_UpdateImage.
                parameters.Add("@Action", System.Data.DbType.String, objCommon.Action, System.Data.ParameterDirection.Input);
                parameters.Add("@Path", System.Data.DbType.String, objCommon.Path, System.Data.ParameterDirection.Input);
                parameters.Add("@CommonId", System.Data.DbType.Int32, objCommon.CommonId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                #region Connection to Database and Execute SP
                // Created before the call and never filled, so a successful run always returns an
                // empty list.
                List<BO.Common> objCommonList = new List<BO.Common>();
                // Runs without reading result sets; the outcome comes only from @Rcode and
                // @Rmessage.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "SP_UpdateImage", parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                #endregion
                objResponse = new ResponseCommon();
                objResponse.responseCode = ResponseCode;
                objResponse.responseMessage = ResponseMessage;
                objResponse.responseObject = objCommonList;
            }
            catch (Exception ex)
            {
                // Unlike the success path, the error path sets responseObject to null.
                objResponse = new ResponseCommon();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        public ResponseCommon GetProfileImage(BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "City Master" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@CommonId", DbType.String, "VED", ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCityList", masterdataset, masterTable, parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                #endregion
                List<BO.Common> objCommonList = new List<BO.Common>();
                if (masterdataset != null && masterdataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in masterdataset.Tables[0].Rows)
                    {
                        objCommonList.Add(new BusinessLayer.VALRIVEX.BO.Common()
                        {
                            CityId = Convert.ToInt32(dr["CityId"]),
                            CityName = Convert.ToString(dr["CityName"]),
                            Pincode = Convert.ToString(dr["PinCode"])
                        });
                    }
                }
                return new ResponseCommon()
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseMessage,
                    responseObject = objCommonList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new ResponseCommon()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        public ResponseCommon GetCommonMasterList(BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "CountryMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@BranchId", DbType.Int32, objCommon.CommonBranchId, ParameterDirection.Input);
                parameters.Add("@CommonMasterCode", DbType.String, objCommon.CommonMasterCode, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #region Connection to Database and Execute SP
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCommonDataList", masterdataset, masterTable, parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                #endregion
                List<BO.Common> objCommonList = new List<BO.Common>();
                // Same single-table rule as the other lookups: any other table count returns an
                // empty list with the output code and message.
                if (masterdataset != null && masterdataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in masterdataset.Tables[0].Rows)
                    {
                        // Both columns go through Convert.ToString, so null values become empty
                        // strings instead of throwing.
                        objCommonList.Add(new BusinessLayer.VALRIVEX.BO.Common()
                        {
                            CommonMasterValueCode = Convert.ToString(dr["CommonMasterValueCode"]),
                            CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                        });
                    }
                }
                return new ResponseCommon()
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseMessage,
                    responseObject = objCommonList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new ResponseCommon()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        
        /// <summary>
        /// Multi-branch form of GetCommonMasterList: the branch ids travel as a one-column
        /// table-valued parameter and rows come back in the same code and name shape.
        /// </summary>
        public ResponseCommon GetCommonMasterListByBranch(BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable Client = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet masterdataset = new DataSet();
                string[] masterTable = new string[] { "CountryMaster" };
                // One untyped column, matched to the procedure's table type by position; every
                // BranchMaster adds one row, e.g. branches 3, 7 and 9 give three rows, and
                // duplicate ids are sent as they are.
                DataTable dt = new DataTable();
                dt.Columns.Add("BranchId");
                // A null CommonBranchMasterList throws and returns the error response; an empty
                // one sends a table with no rows.
                foreach (BusinessLayer.SuperAdmin.BO.BranchMaster item in objCommon.CommonBranchMasterList)
                {
                    dt.Rows.Add(item.BranchId);
                }
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured passes the DataTable as a SQL Server
                // table-valued parameter.
                parameters.AddSQL("@BranchList", SqlDbType.Structured, dt, ParameterDirection.Input);
                parameters.Add("@CommonMasterCode", DbType.String, objCommon.CommonMasterCode, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                #region Connection to Database and Execute SP
                // Unlike the single-branch call, no @BranchId is sent; the branch filter comes
                // only from @BranchList.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCommonDataListByBranch", masterdataset, masterTable, parameters);
                string ResponseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string ResponseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                #endregion
                List<BO.Common> objCommonList = new List<BO.Common>();
                // Only a single result table is mapped; any other count leaves the list empty.
                if (masterdataset != null && masterdataset.Tables.Count == 1)
                {
                    foreach (DataRow dr in masterdataset.Tables[0].Rows)
                    {
                        objCommonList.Add(new BusinessLayer.VALRIVEX.BO.Common()
                        {
                            CommonMasterValueCode = Convert.ToString(dr["CommonMasterValueCode"]),
                            CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"]),
                        });
                    }
                }
                return new ResponseCommon()
                {
                    responseCode = ResponseCode,
                    responseMessage = ResponseMessage,
                    responseObject = objCommonList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // On failure responseObject is null rather than empty, and the code is "0" with
                // the exception text as the message.
                return new ResponseCommon()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
    }
}
