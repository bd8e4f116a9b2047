/*
 * Provides three fee report queries. Each one runs a stored procedure in the Fee schema and wraps
 * that procedure's first result table, serialized to JSON, in a ResponsePayablePaidBalanceBO. All
 * three follow the same steps: read the connection string from the application-level "Setting"
 * hashtable, bind the inputs along with the @Rmessage and @Rcode outputs, fill a DataSet, then
 * copy the status, row count and JSON into the response. They differ only in their inputs and
 * procedure: a branch-wide month range, a month range narrowed to one class, or a fee group with
 * no range. Callers go through the single shared instance from _getInstance.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class PayablePaidBalance
    {
        /// <summary>
        /// Holds the shared instance. It is created on the first read of _getInstance and returned
        /// on every later read.
        /// </summary>
        private static PayablePaidBalance objectPayablePaidBalance = null;
        public static PayablePaidBalance _getInstance
        {
            get
            {
                if (objectPayablePaidBalance == null)
                {
                    objectPayablePaidBalance = new PayablePaidBalance();
                }
                return objectPayablePaidBalance;
            }
        }
        /// <summary>
        /// This is the branch-wide report over a month range. ClassId and FeeGroupId on the input
        /// object are not bound here.
        /// </summary>
        public ResponsePayablePaidBalanceBO GetPayablePaidBalance(PayablePaidBalanceBO objPayablePaidBalanceBO)
        {
            ResponsePayablePaidBalanceBO objResponseBO = new ResponsePayablePaidBalanceBO();
            string jsonStr = string.Empty;

            try
            {
                DataSet objDataSet = new DataSet();
                // The connection string lookup needs HttpContext.Current and a Hashtable under
                // Application["Setting"]. If either is missing, the exception goes to the catch.
                CommandExecutor objDbCommand = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] entity = { "PayablePaidBalance" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);
                parms.Add("@BranchId", DbType.Int32, objPayablePaidBalanceBO.BranchId, ParameterDirection.Input);
                // FromMonth and ToMonth are passed through as given. This method does not check
                // their order or range.
                parms.Add("@FromMonth", DbType.Int32, objPayablePaidBalanceBO.FromMonth, ParameterDirection.Input);
                parms.Add("@ToMonth", DbType.Int32, objPayablePaidBalanceBO.ToMonth, ParameterDirection.Input);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Only Tables[0] is read after this call, so any later result sets the procedure
                // returns are ignored.
                objDbCommand.ExecuteDataSet(CommandType.StoredProcedure, "Fee.PayablePaidBalance", objDataSet, entity, parms);

                // Output parameters are read only after execution. Convert.ToString maps null or
                // DBNull to an empty string.
                String statusCode1 = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                String statusMsg1 = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));
                if (objDataSet != null)
                {
                    // With zero rows, the one list item carries an empty string and RecordCount is
                    // 0. With 12 rows, it carries a JSON array of 12 objects keyed by column name,
                    // and RecordCount is 12.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        jsonStr = JsonConvert.SerializeObject(objDataSet.Tables[0]);
                    }

                    var listObj = new System.Collections.Generic.List<PayablePaidBalanceBO>();
                    listObj.Add(new PayablePaidBalanceBO { dtasstring = jsonStr });
                    objResponseBO.responseCode = statusCode1;
                    objResponseBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                    objResponseBO.responseObject = listObj;
                    objResponseBO.responseMessage = statusMsg1;
                }
            }
            catch (Exception e)
            {
                // Any exception, including a DataSet with no table at index 0, sets code "0",
                // count 0 and the exception text. responseObject is left as the constructor set
                // it.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = e.Message;
            }
            return objResponseBO;
        }
        public ResponsePayablePaidBalanceBO GetPayablePaidBalClasswise(PayablePaidBalanceBO objPayablePaidBalanceBO)
        {
            ResponsePayablePaidBalanceBO objResponseBO = new ResponsePayablePaidBalanceBO();
            string jsonStr = string.Empty;

            try
            {
                DataSet objDataSet = new DataSet();
                CommandExecutor objDbCommand = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] entity = { "PayablePaidBalClasswise" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                parms.Add("@BranchId", DbType.Int32, objPayablePaidBalanceBO.BranchId, ParameterDirection.Input);
                parms.Add("@ClassId", DbType.Int32, objPayablePaidBalanceBO.ClassId, ParameterDirection.Input);
                parms.Add("@FromMonth", DbType.Int32, objPayablePaidBalanceBO.FromMonth, ParameterDirection.Input);
                parms.Add("@ToMonth", DbType.Int32, objPayablePaidBalanceBO.ToMonth, ParameterDirection.Input);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Like the other methods, this one reads only the first filled table. RecordCount
                // counts that table's rows, not rows in any other result set.
                objDbCommand.ExecuteDataSet(CommandType.StoredProcedure, "Fee.PayablePaidBalClasswise", objDataSet, entity, parms);

                String statusCode1 = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                String statusMsg1 = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                if (objDataSet != null)
                {
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        jsonStr = JsonConvert.SerializeObject(objDataSet.Tables[0]);
                    }

                    var listObj = new System.Collections.Generic.List<PayablePaidBalanceBO>();
                    listObj.Add(new PayablePaidBalanceBO { dtasstring = jsonStr });
                    objResponseBO.responseCode = statusCode1;
                    objResponseBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                    objResponseBO.responseObject = listObj;
                    objResponseBO.responseMessage = statusMsg1;
                }
            }
            catch (Exception e)
            {
                // On failure, the response carries code "0", count 0 and the exception message,
                // the same as the branch-wide method.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = e.Message;
            }
            return objResponseBO;
        }

        /// <summary>
        /// Takes a branch and fee group, with no month range, and calls Fee.GenerateExcelSolrotia;
        /// the method name and entity label differ from the procedure name.
        /// </summary>
        public ResponsePayablePaidBalanceBO GetPayableReportSOLROTIA(PayablePaidBalanceBO objPayablePaidBalanceBO)
        {
            ResponsePayablePaidBalanceBO objResponseBO = new ResponsePayablePaidBalanceBO();
            string jsonStr = string.Empty;

            try
            {
                DataSet objDataSet = new DataSet();
                CommandExecutor objDbCommand = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                string[] entity = { "PayableReportSOLROTIA" };
                SpParameters parms = new SpParameters(RdbmsType.SqlServer);

                parms.Add("@BranchId", DbType.Int32, objPayablePaidBalanceBO.BranchId, ParameterDirection.Input);
                parms.Add("@FeeGroupId", DbType.Int32, objPayablePaidBalanceBO.FeeGroupId, ParameterDirection.Input);
                parms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // FeeGroupId is the only filter besides BranchId, so the rows depend on the fee
                // group rather than on any month fields in the input object.
                objDbCommand.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GenerateExcelSolrotia", objDataSet, entity, parms);

                String statusCode1 = Convert.ToString(parms.GetOutputParamValue("@Rcode"));
                String statusMsg1 = Convert.ToString(parms.GetOutputParamValue("@Rmessage"));

                if (objDataSet != null)
                {
                    // RecordCount is set even when jsonStr is left empty, so a caller can test the
                    // count instead of parsing the string.
                    if (objDataSet.Tables[0].Rows.Count > 0)
                    {
                        jsonStr = JsonConvert.SerializeObject(objDataSet.Tables[0]);
                    }

                    var listObj = new System.Collections.Generic.List<PayablePaidBalanceBO>();
                    listObj.Add(new PayablePaidBalanceBO { dtasstring = jsonStr });
                    objResponseBO.responseCode = statusCode1;
                    objResponseBO.RecordCount = objDataSet.Tables[0].Rows.Count;
                    objResponseBO.responseObject = listObj;
                    objResponseBO.responseMessage = statusMsg1;
                }
            }
            catch (Exception e)
            {
                // As in the other two methods, any failure returns code "0", count 0 and the
                // exception message.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = e.Message;
            }
            return objResponseBO;
        }
    }
}
