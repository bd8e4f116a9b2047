/*
 * Runs lookup and disable stored procedures for shared master data. Each method reads the
 * connection string from the application's "Setting" hashtable and wraps the procedure's output
 * code and message in a response object. The two lookup methods share one shape: they send a fixed
 * 0 filter, check for a single result table, then copy each row's Value and Name into an
 * EnumModel. The disable call sends a record id and a lower-cased target kind and returns only
 * code and message. Any exception comes back as a response with code "0" and the exception message
 * instead of being thrown.
 */
using dal;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using BusinessLayer.LMSAPP.BO;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessLayer.LMSAPP.API
{
    public class Common
    {
        /// <summary>
        /// One shared instance: the first read of _getInstance creates it, and every later read
        /// returns it.
        /// </summary>
        private static Common common;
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
        /// Not set by the lookup calls, which build their own lists. Use the
        /// list carried in the response instead.
        /// </summary>
        private List<EnumModel> objCommonList { get; set; }

        /// <summary>
        /// Asks the procedure to disable one master record, with CallFor choosing which master it
        /// belongs to. The response carries no object, on success or on failure.
        /// </summary>
        public ResponseCommon DisableMasterRecords(BO.Common common)
        {
            try
            {
                Hashtable ht = new Hashtable();
                string dal = (string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(dal, true);
                System.Data.DataSet ds = new DataSet();
                string[] tableNames = new string[] { "CommonMaster" };
                SpParameters spparam = new SpParameters(RdbmsType.SqlServer);

                // CallFor is lower-cased, so callers may pass any casing; a null CallFor throws
                // here and is returned as code "0" with the exception message.
                spparam.Add("@CallFor", DbType.String, common.CallFor.ToLower(), ParameterDirection.Input);
                spparam.Add("@MasterRecordID", DbType.Int64, common.MasterRecordID, ParameterDirection.Input);
                spparam.Add("@loggedinuser", DbType.Int64, common.InsertedUserID, ParameterDirection.Input);
                spparam.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spparam.Add("@rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "usp_DisableMasters", ds, tableNames, spparam);

                // The caller learns the outcome only from these two outputs, since the response
                // carries no rows.
                string code = Convert.ToString(spparam.GetOutputParamValue("@rcode"));
                string message = Convert.ToString(spparam.GetOutputParamValue("@rmessage"));

                return new ResponseCommon() { responseCode = code, responseMessage = message, responseObject = null };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                return new ResponseCommon() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Builds the issue-type list by passing 0 as the filter and copying each returned row into
        /// an EnumModel.
        /// </summary>
        public ResponseEnumModel GetBookIssueType()
        {
            ResponseEnumModel objReturn = new ResponseEnumModel();
            try
            {
                Hashtable ht = new Hashtable();
                string dal = (string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(dal, true);
                System.Data.DataSet ds = new DataSet();
                string[] tableNames = new string[] { "AppAccess" };
                SpParameters spparam = new SpParameters(RdbmsType.SqlServer);

                // No issue type id is given here, so 0 asks the procedure for every type.
                spparam.Add("@bookIssueTypeID", DbType.AnsiString, 0, ParameterDirection.Input);
                spparam.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spparam.Add("@rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBookIssueType", ds, tableNames, spparam);

                string code = Convert.ToString(spparam.GetOutputParamValue("@rcode"));
                string message = Convert.ToString(spparam.GetOutputParamValue("@rmessage"));

                List<EnumModel> objCommonList = new List<EnumModel>();
                // Rows are read only when exactly one result set comes back; otherwise the list is
                // empty, but the procedure's code and message are still returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A NULL Value makes Convert.ToInt32 throw, which loses the whole list to
                        // the catch; a NULL Name becomes an empty string.
                        objCommonList.Add(new EnumModel()
                        {
                            Value = Convert.ToInt32(dr["Value"]),
                            Name = Convert.ToString(dr["Name"])
                        });
                    }
                }

                return new ResponseEnumModel() { responseCode = code, responseMessage = message, responseObject = objCommonList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                // On failure the list is null rather than empty, so callers reading responseObject
                // have to allow for both.
                return new ResponseEnumModel() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Follows the same steps as the issue-type lookup but calls the status procedure and gives
        /// the dataset its own table name.
        /// </summary>
        public ResponseEnumModel GetBookStatus()
        {
            ResponseEnumModel objReturn = new ResponseEnumModel();
            try
            {
                Hashtable ht = new Hashtable();
                string dal = (string)((Hashtable)(HttpContext.Current.Application["Setting"]))["ConnectionString"];
                CommandExecutor cmd = new CommandExecutor(dal, true);
                System.Data.DataSet ds = new DataSet();
                string[] tableNames = new string[] { "tblBookStatus" };
                SpParameters spparam = new SpParameters(RdbmsType.SqlServer);

                // Sent as 0 with no caller input, so which statuses come back depends only on how
                // the procedure treats 0.
                spparam.Add("@statusID", DbType.Int32, 0, ParameterDirection.Input);
                spparam.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                spparam.Add("@rmessage", DbType.String, "", ParameterDirection.Output);

                cmd.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindBookStatus", ds, tableNames, spparam);

                string code = Convert.ToString(spparam.GetOutputParamValue("@rcode"));
                string message = Convert.ToString(spparam.GetOutputParamValue("@rmessage"));

                List<EnumModel> objCommonList = new List<EnumModel>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Value and Name are read by column name, so the procedure must return
                        // columns with exactly these names; a missing column throws and the lookup
                        // falls into the catch.
                        objCommonList.Add(new EnumModel()
                        {
                            Value = Convert.ToInt32(dr["Value"]),
                            Name = Convert.ToString(dr["Name"])
                        });
                    }
                }

                return new ResponseEnumModel() { responseCode = code, responseMessage = message, responseObject = objCommonList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();

                // Fails the same way as the other lookups: code "0", the exception text and a null
                // list.
                return new ResponseEnumModel() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
    }
}
