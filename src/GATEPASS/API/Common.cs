/*
 * Fetches country, state, city and common-master value lists, and updates an image path, by
 * running SQL Server stored procedures and wrapping each outcome in a ResponseCommon. Each method
 * reads the connection string from the application-wide Setting table, adds its inputs plus the
 * @Rcode and @Rmessage outputs, and runs the procedure. The list-returning methods then copy the
 * rows of a single result table into new BO objects. Calls share nothing but that setting, though
 * GetCityList expects the state id in the field where GetStateList stores it. An exception yields
 * code "0", its message and a null list.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GATEPASS.BO;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.Remoting;
using System.Web;

namespace BusinessLayer.GATEPASS.API
{
    /// <summary>
    /// Inside this namespace a bare Common means this class, not the BO type it fills. That is why
    /// every reference to the BO type here carries the global:: prefix, while ResponseCommon
    /// resolves through the using directive.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until that property is first read.
        /// </summary>
        private static Common common;
        /// <summary>
        /// Lazily creates one shared instance with no lock, so two first requests arriving together
        /// can each build an instance. Instances are interchangeable here, as each method keeps its
        /// result list in a local variable.
        /// </summary>
        public static Common _getInstance
        {
            get
            {
                if (common == null)
                {
                    common = new Common();
                }
                return common;
            }
        }
        /// <summary>
        /// The methods below build their own local list per call and do not assign this property;
        /// a caller should use the returned list instead.
        /// </summary>
        List<global::BusinessLayer.GATEPASS.BO.Common> objCommonList { get; set; }
        public global::BusinessLayer.GATEPASS.BO.ResponseCommon GetCountryList(global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable htMain = new Hashtable();
                // Application["Setting"] must hold a Hashtable. If the entry is absent, or there
                // is no current HttpContext, indexing null throws and the catch branch answers.
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "CountryMaster" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@CountryId", DbType.String, objCommon.CountryID, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. The 0 and empty string passed here
                // are only placeholders, and the real values are read after the procedure runs.
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecute.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCountryList", dsResult, strTableLists, spParams);
                // The Int16 code becomes a string, so callers compare responseCode as text. "0" is
                // also what the catch branch reports.
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                var objCommonList = new List<global::BusinessLayer.GATEPASS.BO.Common>();
                // Rows are copied only when exactly one table comes back. With no table or with
                // several, the list stays empty, yet the procedure's code and message are still
                // returned, unlike the null list of the catch branch.
                if (dsResult != null && dsResult.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        objCommonList.Add(new global::BusinessLayer.GATEPASS.BO.Common
                        {
                            // Convert.ToInt32 throws InvalidCastException on a DBNull id, which
                            // sends the whole call to the catch branch. Convert.ToString turns a
                            // DBNull name into an empty string instead.
                            CountryID = Convert.ToInt32(dr["CountryMasterId"]),
                            CountryName = Convert.ToString(dr["CountryName"])
                        });
                    }
                }
                return new ResponseCommon { responseCode = rcode, responseMessage = rmessage, responseObject = objCommonList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Failures in the connection, the procedure or the row mapping all end here. Any
                // rows already mapped are dropped and responseObject is null, so callers must
                // check it before use.
                return new ResponseCommon { responseCode = "0", responseMessage = ex.Message.ToString(), responseObject = null };
            }
        }
        /// <summary>
        /// Filters by objCommon.CountryID. Each state's id goes into StageId and its name into
        /// StatusName, and those are the fields a caller must read.
        /// </summary>
        public global::BusinessLayer.GATEPASS.BO.ResponseCommon GetStateList(global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable htMain = new Hashtable();
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "State Master" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@CountryId", DbType.String, objCommon.CountryID, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecute.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStateList", dsResult, strTableLists, spParams);
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                var objCommonList = new List<global::BusinessLayer.GATEPASS.BO.Common>();
                if (dsResult != null && dsResult.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        objCommonList.Add(new global::BusinessLayer.GATEPASS.BO.Common
                        {
                            // StageId is the field GetCityList sends as @StateId. A state taken
                            // from this list can therefore be passed straight back to fetch its
                            // cities.
                            StageId = Convert.ToInt32(dr["StateMasterId"]),
                            StatusName = Convert.ToString(dr["StateName"])
                        });
                    }
                }
                return new ResponseCommon { responseCode = rcode, responseMessage = rmessage, responseObject = objCommonList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = ex.Message.ToString(), responseObject = null };
            }
        }
        /// <summary>
        /// Filters by objCommon.StageId and returns CityId, CityName and Pincode for each row. A
        /// DBNull PinCode becomes an empty string, while a DBNull CityId throws into the catch
        /// branch.
        /// </summary>
        public global::BusinessLayer.GATEPASS.BO.ResponseCommon GetCityList(global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable htMain = new Hashtable();
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "City Master" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@StateId", DbType.String, objCommon.StageId, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecute.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCityList", dsResult, strTableLists, spParams);
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                var objCommonList = new List<global::BusinessLayer.GATEPASS.BO.Common>();
                if (dsResult != null && dsResult.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        objCommonList.Add(new global::BusinessLayer.GATEPASS.BO.Common
                        {
                            CityId = Convert.ToInt32(dr["CityId"]),
                            CityName = Convert.ToString(dr["CityName"]),
                            Pincode = Convert.ToString(dr["PinCode"])
                        });
                    }
                }
                return new ResponseCommon { responseCode = rcode, responseMessage = rmessage, responseObject = objCommonList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = ex.Message.ToString(), responseObject = null };
            }
        }
        /// <summary>
        /// Runs SP_UpdateImage through ExecuteDBQuery with no DataSet, passing objCommon.Action and
        /// objCommon.Path. On success responseObject is an empty list rather than null, so only an
        /// exception yields a null list.
        /// </summary>
        public global::BusinessLayer.GATEPASS.BO.ResponseCommon UpdateImage(global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            global::BusinessLayer.GATEPASS.BO.ResponseCommon objResponse = null;
            try
            {
                Hashtable htMain = new Hashtable();
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "StudentMaster" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                spParams.Add("@Path", DbType.String, objCommon.Path, ParameterDirection.Input);
                // @CommonId is a literal rather than a value from objCommon. Every call sends the
                // same value whatever the caller sets.
                spParams.Add("@CommonId", DbType.String, "VED", ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                var objCommonList = new List<global::BusinessLayer.GATEPASS.BO.Common>();
                cmdExecute.ExecuteDBQuery(CommandType.StoredProcedure, "SP_UpdateImage", spParams);
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                objResponse = new ResponseCommon();
                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
                objResponse.responseObject = objCommonList;
            }
            catch (Exception ex)
            {
                // This method assigns to objResponse and returns it instead of building the
                // response inline. Both paths still hand back a new ResponseCommon.
                objResponse = new ResponseCommon();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message.ToString();
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }
        public global::BusinessLayer.GATEPASS.BO.ResponseCommon GetProfileImage(global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable htMain = new Hashtable();
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "City Master" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@CommonId", DbType.String, "VED", ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecute.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCityList", dsResult, strTableLists, spParams);
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                var objCommonList = new List<global::BusinessLayer.GATEPASS.BO.Common>();
                if (dsResult != null && dsResult.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        objCommonList.Add(new global::BusinessLayer.GATEPASS.BO.Common
                        {
                            CityId = Convert.ToInt32(dr["CityId"]),
                            CityName = Convert.ToString(dr["CityName"]),
                            Pincode = Convert.ToString(dr["PinCode"])
                        });
                    }
                }
                return new ResponseCommon { responseCode = rcode, responseMessage = rmessage, responseObject = objCommonList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = ex.Message.ToString(), responseObject = null };
            }
        }
        /// <summary>
        /// Filters by objCommon.CommonMasterCode and returns code and name pairs. Both columns go
        /// through Convert.ToString, so DBNull values become empty strings and a null value cannot
        /// make this mapping throw.
        /// </summary>
        public global::BusinessLayer.GATEPASS.BO.ResponseCommon GetCommonMasterList(global::BusinessLayer.GATEPASS.BO.Common objCommon)
        {
            try
            {
                Hashtable htMain = new Hashtable();
                dal.CommandExecutor cmdExecute = new dal.CommandExecutor(Convert.ToString(((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet dsResult = new DataSet();
                string[] strTableLists = { "CountryMaster" };
                dal.SpParameters spParams = new dal.SpParameters(dal.RdbmsType.SqlServer);
                spParams.Add("@CommonMasterCode", DbType.String, objCommon.CommonMasterCode, ParameterDirection.Input);
                spParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecute.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCommonDataList", dsResult, strTableLists, spParams);
                string rcode = Convert.ToString(spParams.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(spParams.GetOutputParamValue("@Rmessage"));
                var objCommonList = new List<global::BusinessLayer.GATEPASS.BO.Common>();
                if (dsResult != null && dsResult.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsResult.Tables[0].Rows)
                    {
                        objCommonList.Add(new global::BusinessLayer.GATEPASS.BO.Common
                        {
                            CommonMasterValueCode = Convert.ToString(dr["CommonMasterValueCode"]),
                            CommonMasterValueName = Convert.ToString(dr["CommonMasterValueName"])
                        });
                    }
                }
                return new ResponseCommon { responseCode = rcode, responseMessage = rmessage, responseObject = objCommonList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = ex.Message.ToString(), responseObject = null };
            }
        }
    }
}
