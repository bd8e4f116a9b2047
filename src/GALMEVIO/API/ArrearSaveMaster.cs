/*
 * Persists and reads fee-arrear and student-remark data by calling SQL Server stored procedures
 * through the dal CommandExecutor. Each public method follows the same path: it reads the
 * connection string from application state, builds an SpParameters list from the incoming
 * ArrearSaveMasterBO, runs one procedure, and copies the @Rcode and @Rmessage outputs into a
 * ResponseArrearSaveMasterBO. Three methods only write and return codes.
 * GetStudentImportantRemarks also turns the first result table into JSON. No state is shared
 * between calls apart from the lazily created instance. Exceptions never leave a method: they come
 * back as responseCode "0" with the exception text.
 */
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using System.Configuration;
using Newtonsoft.Json;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Stateless wrapper around the arrear and remark procedures. Callers reach it through
    /// _getInstance, and every call builds its own executor, parameters and response.
    /// </summary>
    public class ArrearSaveMaster
    {
        /// <summary>
        /// Backing field for _getInstance. It is created the first time the property is read and
        /// then reused for every later request.
        /// </summary>
        static ArrearSaveMaster objectArrearSaveMaster = null;
        public static ArrearSaveMaster _getInstance
        {
            get
            {
                if (objectArrearSaveMaster == null)
                {
                    objectArrearSaveMaster = new ArrearSaveMaster();
                }
                return objectArrearSaveMaster;
            }
        }
       
        /// <summary>
        /// Records a fee arrear through Fee.ArrearSave and returns only the procedure's code and
        /// message. It fills no response list, and RecordCount is set only when an exception is
        /// caught.
        /// </summary>
        public ResponseArrearSaveMasterBO ArrearSave(ArrearSaveMasterBO objArrearSaveMasterBO)
        {
            ResponseArrearSaveMasterBO objResponseArrearSaveBO = new ResponseArrearSaveMasterBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                // The settings Hashtable is read on every call. If it or its "ConnectionString"
                // entry is missing, the exception lands in the catch below and becomes
                // responseCode "0".
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] Tablenames = { "ArrearSaveMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objArrearSaveMasterBO.Action, ParameterDirection.Input);
                // Action is matched case-insensitively, so "Save" and "SAVE" both send the full
                // parameter set. Any other action sends just @Action plus the two outputs, leaving
                // the procedure to interpret it. A null Action throws here and is reported through
                // the catch.
                if (objArrearSaveMasterBO.Action.ToLower() == "save")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objArrearSaveMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@ChallanNo", DbType.String, objArrearSaveMasterBO.ChallanNo, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, objArrearSaveMasterBO.StudentId, ParameterDirection.Input);
                    objSpParameters.Add("@MonthId", DbType.Int32, objArrearSaveMasterBO.MonthId, ParameterDirection.Input);
                    objSpParameters.Add("@FeeId", DbType.Int32, objArrearSaveMasterBO.FeeId, ParameterDirection.Input);
                    objSpParameters.Add("@Paid", DbType.Int32, objArrearSaveMasterBO.Paid, ParameterDirection.Input);
                    // The BO's Remarks value is sent under the procedure parameter name
                    // @FeeNameRemarks.
                    objSpParameters.Add("@FeeNameRemarks", DbType.String, objArrearSaveMasterBO.Remarks, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objArrearSaveMasterBO.CreatedBy, ParameterDirection.Input);
                    objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // The output parameters start as an empty string and 0. Their real values are
                // readable from objSpParameters only after the Execute call below returns.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ArrearSave", ds, Tablenames, objSpParameters);
                // Convert.ToString turns a returned Int16 such as 1 into "1", and a null or DBNull
                // output into an empty string, so responseCode is never null on this path.
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseArrearSaveBO.responseCode = Rcode;
                objResponseArrearSaveBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                // On any exception the code is forced to "0" and the exception message replaces
                // the procedure message. This lets callers tell a failed call from one the
                // procedure answered.
                objResponseArrearSaveBO.responseCode = "0";
                objResponseArrearSaveBO.RecordCount = 0;
                objResponseArrearSaveBO.responseMessage = ex.Message;
            }
            return objResponseArrearSaveBO;
        }

        /// <summary>
        /// Saves a student-level important remark through Fee.SaveRemarks. It returns just the
        /// procedure's code and message in the same shape as ArrearSave.
        /// </summary>
        public ResponseArrearSaveMasterBO GetUpdateRemarks(ArrearSaveMasterBO objArrearSaveMasterBO)
        {
            ResponseArrearSaveMasterBO objResponseArrearSaveBO = new ResponseArrearSaveMasterBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] Tablenames = { "ArrearSaveMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objArrearSaveMasterBO.Action, ParameterDirection.Input);
                if (objArrearSaveMasterBO.Action.ToLower() == "save")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objArrearSaveMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, objArrearSaveMasterBO.StudentId, ParameterDirection.Input);
                    // This method sends ImportantRemarks, not the Remarks field that ArrearSave
                    // uses, under the parameter name @Remarks.
                    objSpParameters.Add("@Remarks", DbType.String, objArrearSaveMasterBO.ImportantRemarks, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.SaveRemarks", ds, Tablenames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseArrearSaveBO.responseCode = Rcode;
                objResponseArrearSaveBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                objResponseArrearSaveBO.responseCode = "0";
                objResponseArrearSaveBO.RecordCount = 0;
                objResponseArrearSaveBO.responseMessage = ex.Message;
            }
            return objResponseArrearSaveBO;
        }

        /// <summary>
        /// Same flow as GetUpdateRemarks, but the remark is keyed by Acid instead of StudentId and
        /// goes to Fee.SaveRemarksAcid.
        /// </summary>
        public ResponseArrearSaveMasterBO GetUpdateRemarksAcid(ArrearSaveMasterBO objArrearSaveMasterBO)
        {
            ResponseArrearSaveMasterBO objResponseArrearSaveBO = new ResponseArrearSaveMasterBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] Tablenames = { "ArrearSaveMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objArrearSaveMasterBO.Action, ParameterDirection.Input);
                if (objArrearSaveMasterBO.Action.ToLower() == "save")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objArrearSaveMasterBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@Acid", DbType.Int32, objArrearSaveMasterBO.Acid, ParameterDirection.Input);
                    objSpParameters.Add("@Remarks", DbType.String, objArrearSaveMasterBO.ImportantRemarks, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.SaveRemarksAcid", ds, Tablenames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseArrearSaveBO.responseCode = Rcode;
                objResponseArrearSaveBO.responseMessage = Rmessage;
            }
            catch (Exception ex)
            {
                objResponseArrearSaveBO.responseCode = "0";
                objResponseArrearSaveBO.RecordCount = 0;
                objResponseArrearSaveBO.responseMessage = ex.Message;
            }
            return objResponseArrearSaveBO;
        }



        public ResponseArrearSaveMasterBO GetStudentImportantRemarks(ArrearSaveMasterBO objArrearSaveMasterBO)
        {
            string jsondata = string.Empty;
            ResponseArrearSaveMasterBO objResponseArrearSaveBO = new ResponseArrearSaveMasterBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] Tablenames = { "ArrearSaveMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objArrearSaveMasterBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentImportantRemarks", ds, Tablenames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<ArrearSaveMasterBO> lstArrearSaveMasterBO = new List<ArrearSaveMasterBO>();
                // The whole first table is serialized into one JSON string and wrapped in a single
                // BO. For example, five rows give a list with one element whose JsonData holds a
                // five-element array. An empty table gives an empty list. If the procedure returns
                // no table at all, Tables[0] throws and the catch handles it.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                    lstArrearSaveMasterBO.Add(new ArrearSaveMasterBO
                    {
                        JsonData = jsondata
                    });
                }
                // A fresh response object replaces the one created above before the success path
                // returns. The catch only sees the original object if the failure happened
                // earlier.
                objResponseArrearSaveBO = new ResponseArrearSaveMasterBO();
                objResponseArrearSaveBO.responseMessage = Rmessage;
                objResponseArrearSaveBO.responseCode = Rcode;
                objResponseArrearSaveBO.responseObject = lstArrearSaveMasterBO;
                return objResponseArrearSaveBO;
            }
            catch (Exception ex)
            {
                objResponseArrearSaveBO.responseCode = "0";
                objResponseArrearSaveBO.RecordCount = 0;
                objResponseArrearSaveBO.responseMessage = ex.Message;
            }
            return objResponseArrearSaveBO;
        }
    }
}
