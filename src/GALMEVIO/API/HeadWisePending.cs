/*
 * Exposes six fee and student report queries. Each one runs a stored procedure, serializes the
 * first result table to a JSON string, and returns it in a uniform response object. The methods
 * share the same structure: read the connection string from web application settings, add input
 * parameters plus the @Rmessage and @Rcode outputs, execute, then wrap the JSON in a one-element
 * list of HeadWisePendingBO. They differ only in the procedure called, the filters passed, and,
 * for GetHeadWisePendingHoly, a second table. No state is kept between calls apart from the shared
 * instance returned by _getInstance. Any exception becomes response code "0" with the exception
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;

namespace BusinessLayer.GALMEVIO.API
{
    public class HeadWisePending
    {
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static HeadWisePending objectHeadWisePending;
        /// <summary>
        /// Creates the object on first access and returns the same one afterwards. The class has no
        /// instance fields, so callers share nothing beyond the object itself.
        /// </summary>
        public static HeadWisePending _getInstance
        {
            get
            {
                if (objectHeadWisePending == null)
                {
                    objectHeadWisePending = new HeadWisePending();
                }
                return HeadWisePending.objectHeadWisePending;
            }
        }
        /// <summary>
        /// Returns head-wise balances for one branch, class and section up to TillMonth. The data
        /// is the first result table as JSON in dtasstring, and RecordCount is its row count.
        /// </summary>
        public ResponseHeadWisePendingBO GetHeadWisePending(HeadWisePendingBO objHeadWisePendingBO)
        {
            ResponseHeadWisePendingBO objResponseHeadWisePending = new ResponseHeadWisePendingBO();
            string result = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                // The "Setting" Hashtable comes from application state. Outside a web request
                // HttpContext.Current is null, so the call fails into the catch block.
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htSetting["ConnectionString"], true);
                // Names the first returned table "HeadwiseBalance". Only ds.Tables[0] is read
                // below, by index rather than by this name.
                string[] TableNameArray = { "HeadwiseBalance" };
                SpParameters Parms = new SpParameters(RdbmsType.SqlServer);
                // All four filters are sent as Int32 input parameters taken directly from the
                // request object.
                Parms.Add("@BranchId", DbType.Int32, objHeadWisePendingBO.BranchId, ParameterDirection.Input);
                Parms.Add("@TillMonth", DbType.Int32, objHeadWisePendingBO.TillMonth, ParameterDirection.Input);
                Parms.Add("@ClassId", DbType.Int32, objHeadWisePendingBO.ClassId, ParameterDirection.Input);
                Parms.Add("@SectionId", DbType.Int32, objHeadWisePendingBO.SectionId, ParameterDirection.Input);                
                // The output parameters must be registered before ExecuteDataSet so that their
                // values can be read back once the procedure returns.
                Parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                Parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs Fee.HeadwiseBalance. Its @Rcode and @Rmessage values are passed through to
                // the response unchanged when execution succeeds.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.HeadwiseBalance", ds, TableNameArray, Parms);
                string rCode = Convert.ToString(Parms.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(Parms.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft.Json writes a DataTable as an array of objects keyed by
                        // column name. Two rows with columns A and B give a string of the form
                        // [{"A":..,"B":..},{"A":..,"B":..}].
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    // The list is built even when no rows came back. In that case dtasstring stays
                    // an empty string, RecordCount is 0, and the code and message still come from
                    // the procedure.
                    List<HeadWisePendingBO> objlst = new List<HeadWisePendingBO>();
                    objlst.Add(new HeadWisePendingBO()
                    {
                        dtasstring = result
                    });
                    objResponseHeadWisePending.responseCode = rCode;
                    // Reading ds.Tables[0] here throws if the procedure returned no table, and the
                    // catch block turns that into code "0".
                    objResponseHeadWisePending.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseHeadWisePending.responseObject = objlst;
                    objResponseHeadWisePending.responseMessage = rMsg;
                }
            }
            catch (Exception ex)
            {
                // Failures report code "0", count 0 and the exception text, and leave
                // responseObject unset.
                objResponseHeadWisePending.responseCode = "0";
                objResponseHeadWisePending.RecordCount = 0;
                objResponseHeadWisePending.responseMessage = ex.Message;
            }
            return objResponseHeadWisePending;
        }

        /// <summary>
        /// Same flow as GetHeadWisePending, but it calls Fee.HeadwisePendingModel and also sends
        /// StatusId and QuarterId.
        /// </summary>
        public ResponseHeadWisePendingBO GetHeadWiseModel(HeadWisePendingBO objHeadWisePendingBO)
        {
            ResponseHeadWisePendingBO objResponseHeadWisePending = new ResponseHeadWisePendingBO();
            string result = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htSetting["ConnectionString"], true);
                string[] TableNameArray = { "HeadwiseBalance" };
                SpParameters Parms = new SpParameters(RdbmsType.SqlServer);
                Parms.Add("@BranchId", DbType.Int32, objHeadWisePendingBO.BranchId, ParameterDirection.Input);
                Parms.Add("@ClassId", DbType.Int32, objHeadWisePendingBO.ClassId, ParameterDirection.Input);
                Parms.Add("@SectionId", DbType.Int32, objHeadWisePendingBO.SectionId, ParameterDirection.Input);
                Parms.Add("@TillMonth", DbType.Int32, objHeadWisePendingBO.TillMonth, ParameterDirection.Input);
                // StatusId and QuarterId are sent as Int32 exactly as supplied on the request
                // object; no default is applied here.
                Parms.Add("@StatusId", DbType.Int32, objHeadWisePendingBO.StatusId, ParameterDirection.Input);
                Parms.Add("@QuarterId", DbType.Int32, objHeadWisePendingBO.QuarterId, ParameterDirection.Input);
                Parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                Parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The table name array is reused from the balance query, so the first table is
                // again named "HeadwiseBalance".
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.HeadwisePendingModel", ds, TableNameArray, Parms);
                string rCode = Convert.ToString(Parms.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(Parms.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    // As in the other methods, an empty result still yields one business object
                    // whose dtasstring is an empty string.
                    List<HeadWisePendingBO> objlst = new List<HeadWisePendingBO>();
                    objlst.Add(new HeadWisePendingBO()
                    {
                        dtasstring = result                      
                    });
                    objResponseHeadWisePending.responseCode = rCode;
                    objResponseHeadWisePending.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseHeadWisePending.responseObject = objlst;
                    objResponseHeadWisePending.responseMessage = rMsg;
                }
            }
            catch (Exception ex)
            {
                objResponseHeadWisePending.responseCode = "0";
                objResponseHeadWisePending.RecordCount = 0;
                objResponseHeadWisePending.responseMessage = ex.Message;
            }
            return objResponseHeadWisePending;
        }

        /// <summary>
        /// Takes the same six filters as GetHeadWiseModel and returns its data in the same shape,
        /// but runs Fee.HeadwisePendingAmerican.
        /// </summary>
        public ResponseHeadWisePendingBO GetHeadWiseAmerican(HeadWisePendingBO objHeadWisePendingBO)
        {
            ResponseHeadWisePendingBO objResponseHeadWisePending = new ResponseHeadWisePendingBO();
            string result = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htSetting["ConnectionString"], true);
                string[] TableNameArray = { "HeadwiseBalance" };
                SpParameters Parms = new SpParameters(RdbmsType.SqlServer);
                Parms.Add("@BranchId", DbType.Int32, objHeadWisePendingBO.BranchId, ParameterDirection.Input);
                Parms.Add("@ClassId", DbType.Int32, objHeadWisePendingBO.ClassId, ParameterDirection.Input);
                Parms.Add("@SectionId", DbType.Int32, objHeadWisePendingBO.SectionId, ParameterDirection.Input);
                Parms.Add("@TillMonth", DbType.Int32, objHeadWisePendingBO.TillMonth, ParameterDirection.Input);
                Parms.Add("@StatusId", DbType.Int32, objHeadWisePendingBO.StatusId, ParameterDirection.Input);
                Parms.Add("@QuarterId", DbType.Int32, objHeadWisePendingBO.QuarterId, ParameterDirection.Input);
                Parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                Parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Only the procedure name differs from GetHeadWiseModel; the parameter list and
                // response mapping are identical.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.HeadwisePendingAmerican", ds, TableNameArray, Parms);
                string rCode = Convert.ToString(Parms.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(Parms.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    List<HeadWisePendingBO> objlst = new List<HeadWisePendingBO>();
                    objlst.Add(new HeadWisePendingBO()
                    {
                        dtasstring = result
                    });
                    objResponseHeadWisePending.responseCode = rCode;
                    objResponseHeadWisePending.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseHeadWisePending.responseObject = objlst;
                    objResponseHeadWisePending.responseMessage = rMsg;
                }
            }
            catch (Exception ex)
            {
                objResponseHeadWisePending.responseCode = "0";
                objResponseHeadWisePending.RecordCount = 0;
                objResponseHeadWisePending.responseMessage = ex.Message;
            }
            return objResponseHeadWisePending;
        }

        /// <summary>
        /// Returns head-wise concession rows filtered by branch, class and section only. No month,
        /// status or quarter filter is sent.
        /// </summary>
        public ResponseHeadWisePendingBO GetHeadWiseConcession(HeadWisePendingBO objHeadWisePendingBO)
        {
            ResponseHeadWisePendingBO objResponseHeadWisePending = new ResponseHeadWisePendingBO();
            string result = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htSetting["ConnectionString"], true);
                string[] TableNameArray = { "HeadwiseBalance" };
                SpParameters Parms = new SpParameters(RdbmsType.SqlServer);
                // Three Int32 inputs are sent, followed by the two outputs; the procedure receives
                // no other parameters.
                Parms.Add("@BranchId", DbType.Int32, objHeadWisePendingBO.BranchId, ParameterDirection.Input);
                Parms.Add("@ClassId", DbType.Int32, objHeadWisePendingBO.ClassId, ParameterDirection.Input);
                Parms.Add("@SectionId", DbType.Int32, objHeadWisePendingBO.SectionId, ParameterDirection.Input);
                Parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                Parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs Fee.HeadwiseConcession. Its first table is serialized the same way as in
                // the balance query.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.HeadwiseConcession", ds, TableNameArray, Parms);
                string rCode = Convert.ToString(Parms.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(Parms.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    List<HeadWisePendingBO> objlst = new List<HeadWisePendingBO>();
                    objlst.Add(new HeadWisePendingBO()
                    {
                        dtasstring = result
                    });
                    objResponseHeadWisePending.responseCode = rCode;
                    objResponseHeadWisePending.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseHeadWisePending.responseObject = objlst;
                    objResponseHeadWisePending.responseMessage = rMsg;
                }
            }
            catch (Exception ex)
            {
                objResponseHeadWisePending.responseCode = "0";
                objResponseHeadWisePending.RecordCount = 0;
                objResponseHeadWisePending.responseMessage = ex.Message;
            }
            return objResponseHeadWisePending;
        }

        /// <summary>
        /// Takes its filters as strings and returns two JSON strings. dtasstring holds the first
        /// table and dtasstring1 holds the second.
        /// </summary>
        public ResponseHeadWisePendingBO GetHeadWisePendingHoly(HeadWisePendingBO objHeadWisePendingBO)
        {
            ResponseHeadWisePendingBO objResponseHeadWisePending = new ResponseHeadWisePendingBO();
            string result = string.Empty;
            string result1 = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htSetting["ConnectionString"], true);
                // Names two tables, so the second table the procedure returns is expected at
                // ds.Tables[1].
                string[] TableNameArray = { "HeadwiseBalance", "Ids" };
                SpParameters Parms = new SpParameters(RdbmsType.SqlServer);
                // Branch, month, class and section are passed from the request's string-valued
                // properties, with DbType.String, rather than from the integer fields the other
                // methods use.
                Parms.Add("@BranchId", DbType.String, objHeadWisePendingBO.BranchIdString, ParameterDirection.Input);
                Parms.Add("@TillMonth", DbType.String, objHeadWisePendingBO.TillMonthString, ParameterDirection.Input);
                Parms.Add("@ClassId", DbType.String, objHeadWisePendingBO.ClassIdString, ParameterDirection.Input);
                Parms.Add("@SectionId", DbType.String, objHeadWisePendingBO.SectionIdString, ParameterDirection.Input);
                // Sends the request's FeeStructureselectedValues string to the procedure
                // unchanged.
                Parms.Add("@FeeStructureselectedValues", DbType.String, objHeadWisePendingBO.FeeStructureselectedValues, ParameterDirection.Input);
                Parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                Parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.HeadwiseBalanceHolyChild-28-may-2024", ds, TableNameArray, Parms);
                string rCode = Convert.ToString(Parms.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(Parms.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    // The second table is serialized only when the first table has rows. With an
                    // empty first table, dtasstring1 stays empty even if a second table came back.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Indexing Tables[1] throws if the procedure returned only one table while
                        // the first had rows, and the catch block reports that as code "0".
                        result1 = JsonConvert.SerializeObject(ds.Tables[1]);
                    }
                    List<HeadWisePendingBO> objlst = new List<HeadWisePendingBO>();
                    // Both JSON strings go into one business object, so the caller reads the two
                    // tables from the same list element.
                    objlst.Add(new HeadWisePendingBO()
                    {
                        dtasstring = result,
                        dtasstring1 = result1
                    });
                    objResponseHeadWisePending.responseCode = rCode;
                    // RecordCount counts only the rows of the first table; rows in the second
                    // table are not included.
                    objResponseHeadWisePending.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseHeadWisePending.responseObject = objlst;
                    objResponseHeadWisePending.responseMessage = rMsg;
                }
            }
            catch (Exception ex)
            {
                objResponseHeadWisePending.responseCode = "0";
                objResponseHeadWisePending.RecordCount = 0;
                objResponseHeadWisePending.responseMessage = ex.Message;
            }
            return objResponseHeadWisePending;
        }

        /// <summary>
        /// Returns student rows for a branch, class and section as JSON. Unlike the Holy query, it
        /// reads the integer filter fields, not the string ones.
        /// </summary>
        public ResponseHeadWisePendingBO GetStudentDataForConfermationLetter(HeadWisePendingBO objHeadWisePendingBO)
        {
            ResponseHeadWisePendingBO objResponseHeadWisePending = new ResponseHeadWisePendingBO();
            string result = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                Hashtable htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)htSetting["ConnectionString"], true);
                string[] TableNameArray = { "HeadwiseBalance" };
                SpParameters Parms = new SpParameters(RdbmsType.SqlServer);
                // The integer BranchId, ClassId and SectionId values are added with DbType.String.
                Parms.Add("@BranchId", DbType.String, objHeadWisePendingBO.BranchId, ParameterDirection.Input);
                Parms.Add("@ClassId", DbType.String, objHeadWisePendingBO.ClassId, ParameterDirection.Input);
                Parms.Add("@SectionId", DbType.String, objHeadWisePendingBO.SectionId, ParameterDirection.Input);
                Parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                Parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Runs dbo.GetStudentDataForConfermationLetter. Only its first result table is
                // used.
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentDataForConfermationLetter", ds, TableNameArray, Parms);
                string rCode = Convert.ToString(Parms.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(Parms.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        result = JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                    List<HeadWisePendingBO> objlst = new List<HeadWisePendingBO>();
                    objlst.Add(new HeadWisePendingBO()
                    {
                        dtasstring = result                        
                    });
                    // The procedure's code and message are returned unchanged, including when no
                    // rows came back and dtasstring is empty.
                    objResponseHeadWisePending.responseCode = rCode;
                    objResponseHeadWisePending.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseHeadWisePending.responseObject = objlst;
                    objResponseHeadWisePending.responseMessage = rMsg;
                }
            }
            catch (Exception ex)
            {
                // As in every method here, an exception leaves responseObject unset and puts the
                // exception message in responseMessage.
                objResponseHeadWisePending.responseCode = "0";
                objResponseHeadWisePending.RecordCount = 0;
                objResponseHeadWisePending.responseMessage = ex.Message;
            }
            return objResponseHeadWisePending;
        }
    }
}
