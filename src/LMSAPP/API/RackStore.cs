/*
 * Reads and writes rack records through stored procedures. Each method takes its connection string
 * from the "ConnectionString" entry of the Hashtable kept in web application state under
 * "Setting". Callers reach the methods through the shared instance from _getInstance. GetRackList
 * turns the rows of one result table into RackMaster objects. SaveUpdateRack and
 * InsertUpdateDeleteRack send a lowercased action and the rack fields to the same procedure and
 * return a single rack id. Every method catches its exceptions and returns them as a response
 * message instead of throwing.
 */
namespace BusinessLayer.LMSAPP.API
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using BusinessLayer.LMSAPP.BO;
    using dal;
    using System.Web;
    using System.Data.SqlClient;
    using System.Data;
    using System.Security.Cryptography;

    public class RackStore
    {

        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        static RackStore rackstore;

        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static RackStore _getInstance
        {
            get
            {
                if (rackstore == null)
                {
                    rackstore = new RackStore();
                }
                return rackstore;
            }
        }


        List<RackMaster> objRackList { get; set; }


        public ResponseRackMaster GetRackList(RackMaster rackMaster)
        {
            try
            {
                Hashtable tabledb = new Hashtable();
                // Application state must hold a Hashtable under "Setting". If it is missing, or
                // HttpContext.Current is null outside a request, the exception lands in the catch
                // and becomes code "0".
                tabledb = (Hashtable)HttpContext.Current.Application["Setting"];
                string tableConnection = (string)tabledb["ConnectionString"];
                CommandExecutor executer = new CommandExecutor(tableConnection, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "AppAccess" };
                SpParameters prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@rackid", DbType.Int64, rackMaster.RackID, ParameterDirection.Input);
                prms.Add("@floorID", DbType.Int32, rackMaster.FloorID, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executer.ExecuteDataSet(CommandType.StoredProcedure, @"usp_BindRack", ds, tableNames, prms);
                string response = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                List<RackMaster> objRackList = new List<RackMaster>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // ActiveStatus takes the string form of the same IsActive column, so a
                        // boolean true becomes "True", while IsActive keeps it as a bool. A DBNull
                        // in any integer or boolean column makes Convert throw, which ends the
                        // whole call in the catch.
                        objRackList.Add(new RackMaster
                        {
                            FloorID = Convert.ToInt32(dr["FloorID"]),
                            RackID = Convert.ToInt32(dr["RackID"]),
                            RackNo = Convert.ToString(dr["RackNo"]),
                            NumberOfRows = Convert.ToInt32(dr["NumberOfRows"]),
                            NumberOfBooks = Convert.ToInt32(dr["NumberOfBooks"]),
                            FloorName = Convert.ToString(dr["FloorName"]),
                            IsActive = Convert.ToBoolean(dr["IsActive"]),
                            ActiveStatus = Convert.ToString(dr["IsActive"])
                        });
                    }
                }
                return new ResponseRackMaster { responseCode = response, responseMessage = message, responseObject = objRackList };
            }
            catch (Exception ex)
            {
                // On error the response has code "0", the exception text and a null list, so
                // callers must check the code before reading responseObject.
                return new ResponseRackMaster { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }


        public ResponseRackMaster SaveUpdateRack(RackMaster rackMaster)
        {
            ResponseRackMaster resultMessage = null;
            try
            {
                Hashtable tabledb = new Hashtable();
                tabledb = (Hashtable)HttpContext.Current.Application["Setting"];
                string tableConnection = (string)tabledb["ConnectionString"];
                CommandExecutor executer = new CommandExecutor(tableConnection, true);
                DataSet ds = new DataSet();
                string[] tableNames = new string[] { "RackMaster" };

                SpParameters prms = new SpParameters(RdbmsType.SqlServer);
                prms.Add("@calltype", DbType.String, rackMaster.Action.ToLower(), ParameterDirection.Input);
                prms.Add("@rackid", DbType.Int32, rackMaster.RackID, ParameterDirection.Input);
                prms.Add("@rackno", DbType.String, rackMaster.RackNo, ParameterDirection.Input);
                prms.Add("@floorid", DbType.Int32, rackMaster.FloorID, ParameterDirection.Input);
                prms.Add("@noofBooks", DbType.Int32, rackMaster.NumberOfBooks, ParameterDirection.Input);
                prms.Add("@rowscount", DbType.Int32, rackMaster.NumberOfRows, ParameterDirection.Input);
                prms.Add("@loggedinuser", DbType.Int64, rackMaster.CreatedBy, ParameterDirection.Input);
                prms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                executer.ExecuteDBQuery(CommandType.StoredProcedure, @"usp_InsertUpdateDeleteRack", prms);
                string response = Convert.ToString(prms.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(prms.GetOutputParamValue("@Rmessage"));
                // The returned list holds one RackMaster whose only field set is the rack id,
                // converted from the output named "@RackID". If that value does not convert to an
                // integer, the call ends in the catch.
                string attandanceId = Convert.ToString(prms.GetOutputParamValue("@RackID"));

                List<RackMaster> objRackList = new List<RackMaster>();
                objRackList.Add(new RackMaster { RackID = Convert.ToInt32(attandanceId) });
                resultMessage = new ResponseRackMaster();
                resultMessage.responseCode = response;
                resultMessage.responseMessage = message;
                resultMessage.responseObject = objRackList;

            }
            catch (Exception ex)
            {
                resultMessage = new ResponseRackMaster();
                resultMessage.responseCode = "0";
                resultMessage.responseMessage = ex.Message;
                resultMessage.responseObject = null;
                return resultMessage;
            }
            return resultMessage;
        }


        public ResponseRackMaster InsertUpdateDeleteRack(RackMaster rackMaster)
        {

            // Created before the try so the catch block can fill it in; on success the try
            // replaces it with a new object.
            ResponseRackMaster resultMessage = new ResponseRackMaster();
            try
            {

                Hashtable tabledb = new Hashtable();
                tabledb = (Hashtable)HttpContext.Current.Application["Setting"];
                string tableConnection = (string)tabledb["ConnectionString"];
                CommandExecutor executer = new CommandExecutor(tableConnection, true);
                rackMaster.CreatedOn = DateTime.Now;
                rackMaster.CreatedBy = (long)(rackMaster.InsertedUserID);
                using (SqlConnection con = new SqlConnection(tableConnection))
                {

                    SpParameters prms = new SpParameters(RdbmsType.SqlServer);
                    prms.Add("@calltype", DbType.String, rackMaster.Action.ToLower(), ParameterDirection.Input);
                    prms.Add("@rackid", DbType.Int32, rackMaster.RackID, ParameterDirection.Input);
                    prms.Add("@rackno", DbType.String, rackMaster.RackNo, ParameterDirection.Input);
                    prms.Add("@floorid", DbType.Int32, rackMaster.FloorID, ParameterDirection.Input);
                    prms.Add("@noofBooks", DbType.Int32, rackMaster.NumberOfBooks, ParameterDirection.Input);
                    prms.Add("@rowscount", DbType.Int32, rackMaster.NumberOfRows, ParameterDirection.Input);
                    prms.Add("@loggedinuser", DbType.Int64, rackMaster.CreatedBy, ParameterDirection.Input);

                    prms.Add("@rcode", DbType.AnsiString, DbType.Int32, ParameterDirection.Output);
                    prms.Add("@rmessage", DbType.String, "", ParameterDirection.Output);
                    executer.ExecuteDBQuery(CommandType.StoredProcedure, @"usp_InsertUpdateDeleteRack", prms);
                    string response = Convert.ToString(prms.GetOutputParamValue("@rcode"));
                    string message = Convert.ToString(prms.GetOutputParamValue("@rmessage"));
                    // The rack id is read back from the @rackid parameter and put in a one-item
                    // list, as in SaveUpdateRack.
                    string attandanceId = Convert.ToString(prms.GetOutputParamValue("@rackid"));

                    List<RackMaster> objRackList = new List<RackMaster>();
                    objRackList.Add(new RackMaster { RackID = Convert.ToInt32(attandanceId) });
                    resultMessage = new ResponseRackMaster();
                    resultMessage.responseCode = response;
                    resultMessage.responseMessage = message;
                    resultMessage.responseObject = objRackList;

                    con.Close();
                }

            }
            catch (Exception Ex)
            {
                // Failures here get the code "Error" instead of the "0" used by the other two
                // methods, so callers that compare codes must handle both.
                resultMessage.responseCode = "Error";
                resultMessage.responseMessage = Ex.Message;
                // SQL Server's unique-constraint error text contains "Violation of UNIQUE KEY".
                // When it appears, the raw message is replaced by the fixed duplicate-record
                // message below.
                if (Ex.Message.Contains("Violation of UNIQUE KEY"))
                {
                    resultMessage.responseMessage = "Duplicate value is not allowed in book ISBN No. and Barcode, Please check for duplicate record.";
                }
            }
            return resultMessage;
        }
    }
}
