/*
 * Wraps a set of SQL Server stored procedures behind a shared Common instance and turns each
 * call's result rows and output parameters into a ResponseCommon. Each method reads the connection
 * string from the "Setting" table in application state. It then builds a CommandExecutor and an
 * SpParameters list holding the procedure's inputs plus the @Rcode and @Rmessage outputs, runs the
 * procedure, and copies the outputs and any mapped rows into the response. Any exception is caught
 * and reported as responseCode "0" with the exception message and a null responseObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using BusinessLayer.Reportcard.BO;
using dal;
using System.Data;
using System.Net.Http;
using Newtonsoft.Json;
using System.Configuration;
using System.IO;

namespace BusinessLayer.Reportcard.API
{
    /// <summary>
    /// Every method creates its own executor, data set and parameter list on each call, so no query
    /// result carries over from one call to the next.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Holds the shared instance for _getInstance; it starts null and is set on the first read
        /// of that property.
        /// </summary>
        private static Common common;

        /// <summary>
        /// The single instance is created lazily on first read and reused after that.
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
        /// Each method declares a local list with this same name, which hides the property inside
        /// that method, so responses are built from the local list.
        /// </summary>
        private List<BO.Common> objCommonList { get; set; }

        public ResponseCommon GetCountryList(BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                // If there is no current HTTP context or no "Setting" entry in application state,
                // this line throws, and the catch turns that into responseCode "0".
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                // One entry is listed because one result table is expected; rows are read below by
                // position through Tables[0].
                string[] tableNames = new string[] { "CountryMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@CountryId", DbType.String, objCommon.CountryID, ParameterDirection.Input);
                // @Rcode and @Rmessage are registered as outputs so the procedure can report its
                // own status; their values are read only after the execute call below.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCountryList", objDataSet, tableNames, objSpParameters);

                // The procedure's code and message are passed through as strings without
                // inspection, so the caller sees whatever status the procedure set; for example,
                // an @Rcode of 1 becomes responseCode "1".
                string vern_code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string vern_msg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Common> objCommonList = new List<BO.Common>();
                // Rows are mapped only when exactly one result table came back; with none or
                // several, the response still carries the procedure's code and message, but with
                // an empty list rather than null.
                if (objDataSet != null && objDataSet.Tables.Count == 1)
                {
                    foreach (DataRow drrow in objDataSet.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws InvalidCastException on a DBNull id, which
                        // abandons the whole list and returns code "0", while Convert.ToString
                        // turns a DBNull name into an empty string.
                        objCommonList.Add(new BO.Common
                        {
                            CountryID = Convert.ToInt32(drrow["CountryMasterId"]),
                            CountryName = Convert.ToString(drrow["CountryName"])
                        });
                    }
                }

                return new ResponseCommon { responseCode = vern_code, responseMessage = vern_msg, responseObject = objCommonList };
            }
            catch (Exception e)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // A failure replaces the procedure's code with "0" and its message with the
                // exception text, and responseObject is null, unlike the empty list returned by a
                // call that succeeds with no rows.
                return new ResponseCommon { responseCode = "0", responseMessage = e.Message, responseObject = null };
            }
        }
        public ResponseCommon GetStateList(BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                string[] tableNames = new string[] { "State Master" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@CountryId", DbType.String, objCommon.CountryID, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStateList", objDataSet, tableNames, objSpParameters);

                string vern_code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string vern_msg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Common> objCommonList = new List<BO.Common>();
                if (objDataSet != null && objDataSet.Tables.Count == 1)
                {
                    foreach (DataRow drrow in objDataSet.Tables[0].Rows)
                    {
                        // StageId and StatusName are the fields that carry the state's id and
                        // name, so callers must read them rather than any state-named field.
                        objCommonList.Add(new BO.Common
                        {
                            StageId = Convert.ToInt32(drrow["StateMasterId"]),
                            StatusName = Convert.ToString(drrow["StateName"])
                        });
                    }
                }

                return new ResponseCommon { responseCode = vern_code, responseMessage = vern_msg, responseObject = objCommonList };
            }
            catch (Exception e)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = e.Message, responseObject = null };
            }
        }
        public ResponseCommon GetCityList(BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                string[] tableNames = new string[] { "City Master" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@StateId", DbType.String, objCommon.StageId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCityList", objDataSet, tableNames, objSpParameters);

                string vern_code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string vern_msg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Common> objCommonList = new List<BO.Common>();
                if (objDataSet != null && objDataSet.Tables.Count == 1)
                {
                    foreach (DataRow drrow in objDataSet.Tables[0].Rows)
                    {
                        // A DBNull CityId fails the whole call with code "0", while a DBNull
                        // CityName or PinCode becomes an empty string.
                        objCommonList.Add(new BO.Common
                        {
                            CityId = Convert.ToInt32(drrow["CityId"]),
                            CityName = Convert.ToString(drrow["CityName"]),
                            Pincode = Convert.ToString(drrow["PinCode"])
                        });
                    }
                }

                return new ResponseCommon { responseCode = vern_code, responseMessage = vern_msg, responseObject = objCommonList };
            }
            catch (Exception e)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = e.Message, responseObject = null };
            }
        }
        public ResponseCommon UpdateImage(BO.Common objCommon)
        {
            // Declared outside the try so that both the success path and the catch fill and return
            // the same variable.
            ResponseCommon objResponseCommon = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                string[] tableNames = new string[] { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action and Path are taken straight from the argument, and this method does no
                // validation of them.
                objSpParameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                objSpParameters.Add("@Path", DbType.String, objCommon.Path, ParameterDirection.Input);
                // @CommonId is a fixed literal here rather than a field of objCommon, so every
                // call sends the same value.
                objSpParameters.Add("@CommonId", DbType.String, "VED", ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                List<BO.Common> objCommonList = new List<BO.Common>();
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_UpdateImage", objSpParameters);

                string vern_code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string vern_msg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objResponseCommon = new ResponseCommon();
                objResponseCommon.responseCode = vern_code;
                objResponseCommon.responseMessage = vern_msg;
                objResponseCommon.responseObject = objCommonList;

                return objResponseCommon;
            }
            catch (Exception e)
            {
                // On any exception the response is code "0" with the exception message and a null
                // responseObject, matching the catch blocks of the other methods.
                objResponseCommon = new ResponseCommon();
                objResponseCommon.responseCode = "0";
                objResponseCommon.responseMessage = e.Message;
                objResponseCommon.responseObject = null;
                return objResponseCommon;
            }
        }

        public ResponseCommon GetProfileImage(BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                string[] tableNames = new string[] { "City Master" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Unlike GetCityList, no @StateId is added here; @CommonId is the only input sent.
                objSpParameters.Add("@CommonId", DbType.String, "VED", ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCityList", objDataSet, tableNames, objSpParameters);

                string vern_code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string vern_msg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Common> objCommonList = new List<BO.Common>();
                if (objDataSet != null && objDataSet.Tables.Count == 1)
                {
                    foreach (DataRow drrow in objDataSet.Tables[0].Rows)
                    {
                        objCommonList.Add(new BO.Common
                        {
                            CityId = Convert.ToInt32(drrow["CityId"]),
                            CityName = Convert.ToString(drrow["CityName"]),
                            Pincode = Convert.ToString(drrow["PinCode"])
                        });
                    }
                }

                return new ResponseCommon { responseCode = vern_code, responseMessage = vern_msg, responseObject = objCommonList };
            }
            catch (Exception e)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = e.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Sends CommonMasterCode and maps each row to a CommonMasterValueCode and
        /// CommonMasterValueName pair.
        /// </summary>
        public ResponseCommon GetCommonMasterList(BO.Common objCommon)
        {
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet objDataSet = new DataSet();

                string[] tableNames = new string[] { "CountryMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@CommonMasterCode", DbType.String, objCommon.CommonMasterCode, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETCommonDataList", objDataSet, tableNames, objSpParameters);

                string vern_code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string vern_msg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Common> objCommonList = new List<BO.Common>();
                if (objDataSet != null && objDataSet.Tables.Count == 1)
                {
                    foreach (DataRow drrow in objDataSet.Tables[0].Rows)
                    {
                        // Both columns are read with Convert.ToString, so a DBNull value becomes
                        // an empty string instead of failing the call as a DBNull id does in the
                        // other lookups.
                        objCommonList.Add(new BO.Common
                        {
                            CommonMasterValueCode = Convert.ToString(drrow["CommonMasterValueCode"]),
                            CommonMasterValueName = Convert.ToString(drrow["CommonMasterValueName"])
                        });
                    }
                }

                // As in the other lookups, an empty list means the procedure returned no rows or
                // not exactly one table, while null means an exception was caught.
                return new ResponseCommon { responseCode = vern_code, responseMessage = vern_msg, responseObject = objCommonList };
            }
            catch (Exception e)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                return new ResponseCommon { responseCode = "0", responseMessage = e.Message, responseObject = null };
            }
        }
    }
}
