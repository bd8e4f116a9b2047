/*
 * Fine-type records are read and updated through SQL Server stored procedures, using the shared
 * instance that _getInstance hands out. Each method builds a parameter set from the caller's
 * FineTypeMaster and runs the procedure into a DataSet. It then reads the procedure's output code
 * and message and maps every row of the single result table into a new list. Neither method
 * throws. Any failure, such as a missing application setting or a row value that cannot be
 * converted, yields code "0" with the exception message and a null list.
 */
using BusinessLayer.LMSAPP.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
namespace BusinessLayer.LMSAPP.API
{
    public class FineTypeStore
    {
        

        private static FineTypeStore fineTypeStore;
        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access,
        /// so all callers share it.
        /// </summary>
        public static FineTypeStore _getInstance
        {
            get
            {
                if (fineTypeStore == null)
                {
                    fineTypeStore = new FineTypeStore();
                }
                return fineTypeStore;
            }
        }

        /// <summary>
        /// Not filled by the calls below; each call builds its own local list as the response
        /// payload, so concurrent calls on the shared instance do not share it.
        /// </summary>
        private List<BusinessLayer.LMSAPP.BO.FineTypeMaster> objFineTypeList { get; set; }

        /// <summary>
        /// Looks up fine types filtered by the fine, branch and school IDs of the argument; no
        /// other property of the argument is read.
        /// </summary>
        public ResponseFineTypeMaster GetFineType(BusinessLayer.LMSAPP.BO.FineTypeMaster fineTypeMaster)
        {
            try
            {
                Hashtable htConnection = new Hashtable();
                // The connection string comes from the "Setting" hashtable in the web application
                // state, so this needs a live HttpContext; without one the cast chain throws and
                // the catch returns code "0".
                CommandExecutor objExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsType = new DataSet();
                string[] arrTableNames = new string[] { "AppAccess" };
                SpParameters objParameters = new SpParameters(RdbmsType.SqlServer);
                objParameters.Add("@fineID", DbType.Int64, fineTypeMaster.FineID,  ParameterDirection.Input);
                objParameters.Add("@BranchId", DbType.Int64, fineTypeMaster.BranchId, ParameterDirection.Input);
                objParameters.Add("@Schoolid", DbType.Int64, fineTypeMaster.Schoolid, ParameterDirection.Input);
                // @Rcode and @Rmessage are set by the procedure and read only after ExecuteDataSet
                // returns. Convert.ToString turns a null or DBNull output into "" rather than
                // null.
                objParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objExecuter.ExecuteDataSet(CommandType.StoredProcedure, "usp_BindFineTypeMaster", dsType, arrTableNames, objParameters);
                string responseCode = Convert.ToString(objParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParameters.GetOutputParamValue("@Rmessage"));
                var objFineTypeList = new List<BusinessLayer.LMSAPP.BO.FineTypeMaster>();
                // Rows are mapped only when exactly one result table comes back. With none or
                // several, the caller still gets the procedure's code and message, but with an
                // empty list.
                if (dsType != null && dsType.Tables.Count == 1)
                {
                    foreach(DataRow dr in dsType.Tables[0].Rows)
                    {
                        // A DBNull in FineID, FineTypeID, Amount or IsActive makes Convert throw,
                        // which sends the whole call to the catch; the string columns turn DBNull
                        // into "".
                        objFineTypeList.Add(new FineTypeMaster
                        {
                            FineID = Convert.ToInt32(dr["FineID"]),
                            FineType = Convert.ToInt32(dr["FineTypeID"]),
                            FineTypeName =Convert.ToString(dr["FineTypeName"]),
                            ChargeType = Convert.ToString(dr["ChargeType"]),
                            Charge = Convert.ToString(dr["Charge"]),
                            Amount = Convert.ToDecimal(dr["Amount"]),
                            IsActive = Convert.ToBoolean(dr["IsActive"]),
                            ActiveStatus = Convert.ToString(dr["IsActive"])
                        });

                    }
                }
                return new ResponseFineTypeMaster { responseCode = responseCode, responseMessage = responseMessage, responseObject = objFineTypeList };
                
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                return new ResponseFineTypeMaster { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        public ResponseFineTypeMaster UpdateFineType(BusinessLayer.LMSAPP.BO.FineTypeMaster fineTypeMaster)
        {
            try
            {
                Hashtable htConnection = new Hashtable();
                CommandExecutor objExecuter = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsType = new DataSet();
                string[] arrTableNames = new string[] { "AppAccess" };
                SpParameters objParameters = new SpParameters(RdbmsType.SqlServer);
                objParameters.Add("@fineID", DbType.Int64, fineTypeMaster.FineID,  ParameterDirection.Input);
                objParameters.Add("@Schoolid", DbType.Int64, fineTypeMaster.Schoolid, ParameterDirection.Input);
                objParameters.Add("@BranchId", DbType.Int64, fineTypeMaster.BranchId, ParameterDirection.Input);
                objParameters.Add("@fineType", DbType.Int64, fineTypeMaster.FineType, ParameterDirection.Input);
                objParameters.Add("@Amount", DbType.Decimal, fineTypeMaster.Amount, ParameterDirection.Input);
                objParameters.Add("@days", DbType.Int32, fineTypeMaster.Days, ParameterDirection.Input);
                objParameters.Add("@loggedinuser", DbType.Int64, fineTypeMaster.CreatedBy, ParameterDirection.Input);
                // These output names are lowercase and @rcode is typed Int32; GetOutputParamValue
                // below uses the same spelling as the Add calls.
                objParameters.Add("@rcode", DbType.Int32, 0, ParameterDirection.Output);
                objParameters.Add("@rmessage", DbType.String, "", ParameterDirection.Output);

                
                objExecuter.ExecuteDataSet(CommandType.StoredProcedure, "usp_UpdateFineType", dsType, arrTableNames, objParameters);
                string responseCode = Convert.ToString(objParameters.GetOutputParamValue("@rcode"));
                string responseMessage = Convert.ToString(objParameters.GetOutputParamValue("@rmessage"));
                var objFineTypeList = new List<BusinessLayer.LMSAPP.BO.FineTypeMaster>();
                // The same single-table rule applies, so the procedure's code and message are
                // returned even when no rows are mapped.
                if (dsType != null && dsType.Tables.Count == 1)
                {
                    foreach (DataRow dr in dsType.Tables[0].Rows)
                    {
                        // No Days column is read from the returned rows, so Days is left unset on
                        // each returned object.
                        objFineTypeList.Add(new FineTypeMaster
                        {
                            FineID = Convert.ToInt32(dr["FineID"]),
                            FineType = Convert.ToInt32(dr["FineTypeID"]),
                            FineTypeName = Convert.ToString(dr["FineTypeName"]),
                            ChargeType = Convert.ToString(dr["ChargeType"]),
                            Charge = Convert.ToString(dr["Charge"]),
                            Amount = Convert.ToDecimal(dr["Amount"]),
                            IsActive = Convert.ToBoolean(dr["IsActive"]),
                            ActiveStatus = Convert.ToString(dr["IsActive"])
                        });

                    }
                }
                return new ResponseFineTypeMaster { responseCode = responseCode, responseMessage = responseMessage, responseObject = objFineTypeList };

            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                return new ResponseFineTypeMaster { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

    }
}
