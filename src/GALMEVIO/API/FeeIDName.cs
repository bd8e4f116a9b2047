/*
 * Looks up fee ids with names for a student in a branch, and staff ids with names for a school,
 * each from its own stored procedure, and returns both in the same ResponseFeeIDNameBO shape. Each
 * method maps the rows of the first result table into small typed items, wraps them in a single
 * FeeIDNameBO and reports @Rcode and @Rmessage. No rows give a fixed message with code "0", and
 * exceptions give code "0" with their message. Callers reach the methods through the shared
 * _getInstance object.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// API FOR GET FEE ID AND NAME
    /// </summary>
    public class FeeIDName
    {
        // create a singletone object
        static FeeIDName FeeIDNameObject = null;
        /// <summary>
        /// Lazily creates the shared instance on first read and returns the same object afterwards.
        /// </summary>
        public static FeeIDName _getInstance
        {
            get
            {
                if (FeeIDNameObject == null)
                {
                    FeeIDNameObject = new FeeIDName();
                }
                return FeeIDNameObject;
            }
        }
        /// <summary>
        /// GetFeeIDName declares a local list with this same name, so that method never assigns
        /// this property.
        /// </summary>
        public List<FeeIDNameList> objFeeIDNameList { set; get; }
        /// <summary>
        /// GET FEE ID AND NAME
        /// </summary>
        public ResponseFeeIDNameBO GetFeeIDName(FeeIDNameBO objFeeIDNameBO)
        {
            // Sends BranchId and StudentId to Fee.GetFeeIDName and maps each returned row to a
            // FeeId and FeeName pair.
            ResponseFeeIDNameBO objResponseFeeIDNameBO = new ResponseFeeIDNameBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hshTabel = new Hashtable();
                // The connection string comes from the "Setting" Hashtable in application state.
                // This line throws outside an HTTP request, and the catch reports the error.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTable = new DataSet();
                string[] tableName = { "FeeStructure" };
                SpParameters objSpParameters = new SpParameters(App.DBType);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objFeeIDNameBO.BranchId , ParameterDirection.Input);
                objSpParameters.Add("@StudentId", System.Data.DbType.Int32, objFeeIDNameBO.StudentId , ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);

                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetFeeIDName", dsTable, tableName, objSpParameters);
                // The output values are read only after execution, and a null or DBNull value
                // becomes an empty string.
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // This list is local to the call and rebuilt on every call.
                List<FeeIDNameList> objFeeIDNameList = new List<FeeIDNameList>();
                if (dsTable != null)
                {
                    if (dsTable.Tables[0].Rows.Count > 0)
                    {
                        // A DBNull or non-numeric FeeId makes Convert.ToInt32 throw, which ends
                        // the whole call in the catch. A DBNull FeeName becomes an empty string.
                        foreach (DataRow dr in dsTable.Tables[0].Rows)
                        {
                            objFeeIDNameList.Add(new FeeIDNameList
                            {
                                FeeId = Convert.ToInt32(dr["FeeId"]),
                                FeeName = Convert.ToString(dr["FeeName"])
                            });
                        }
                        // The pairs are placed in FeeIDNameListObject of the single FeeIDNameBO
                        // that goes into responseObject.
                        List<FeeIDNameBO> objects = new List<FeeIDNameBO>();
                        objects.Add(new FeeIDNameBO()
                        {
                            FeeIDNameListObject = objFeeIDNameList
                        });

                        objResponseFeeIDNameBO.responseCode = Rcode;
                        objResponseFeeIDNameBO.responseMessage = Rmessage;
                        // RecordCount equals the number of pairs built, e.g. 5 for five fees.
                        objResponseFeeIDNameBO.RecordCount = dsTable.Tables[0].Rows.Count;
                        objResponseFeeIDNameBO.responseObject = objects;

                    }
                    else
                    {
                        // No rows replace the procedure's Rcode and Rmessage with this fixed
                        // message and code "0", and responseObject stays unset.
                        objResponseFeeIDNameBO.responseMessage = "Record not exist in database";
                        objResponseFeeIDNameBO.RecordCount = 0;
                        objResponseFeeIDNameBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // Code "0" here matches the empty-result code, so callers tell the two cases apart
                // only by the message.
                objResponseFeeIDNameBO.responseCode = "0";
                objResponseFeeIDNameBO.responseMessage = ex.Message;
            }
            return objResponseFeeIDNameBO;
        }

        /// <summary>
        /// The same shadowing applies here: GetStaffDetailOfFeeModule uses a local list of this
        /// name, so that method leaves the property unassigned.
        /// </summary>
        public List<FeeAssignNameList> objFeeAssignNameList { set; get; }
        /// <summary>
        /// GET STAFF DETAIL OF FEE MODULE
        /// It is used for provide List of StaffId and Staff Name Who are giving permission of Fee submodule
        /// Stored Procedure Name: [Fee].[GetStaffDetailOfFeeModule]
        /// </summary>
        public ResponseFeeIDNameBO GetStaffDetailOfFeeModule(FeeIDNameBO objFeeIDNameBO)
        {
            // Sends SchoolId to [Fee].[GetStaffDetailOfFeeModule] and maps each row to a StaffId
            // and StaffName pair. It shares its response type with GetFeeIDName, but the pairs go
            // in FeeAssignNameList instead of FeeIDNameListObject.
            ResponseFeeIDNameBO objResponseFeeIDNameBO = new ResponseFeeIDNameBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable hshTabel = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsTable = new DataSet();
                string[] tableName = { "FeeStructure" };
                SpParameters objSpParameters = new SpParameters(App.DBType);
                // Only SchoolId is sent, so any BranchId or StudentId on the request has no effect
                // on this method.
                objSpParameters.Add("@SchoolId", System.Data.DbType.Int32, objFeeIDNameBO.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[GetStaffDetailOfFeeModule]", dsTable, tableName, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Like objFeeIDNameList, this list is local to the call and replaced on
                // each call.
                List<FeeAssignNameList> objFeeAssignNameList = new List<FeeAssignNameList>();
                if (dsTable != null)
                {
                    if (dsTable.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsTable.Tables[0].Rows)
                        {
                            // A DBNull StaffId throws and aborts the call, while a DBNull
                            // StaffName becomes an empty string.
                            objFeeAssignNameList.Add(new FeeAssignNameList
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"])
                            });
                        }
                        // Callers read the staff pairs from FeeAssignNameList of the first element
                        // of responseObject.
                        List<FeeIDNameBO> objects = new List<FeeIDNameBO>();
                        objects.Add(new FeeIDNameBO()
                        {
                            FeeAssignNameList = objFeeAssignNameList
                            
                        });

                        objResponseFeeIDNameBO.responseCode = Rcode;
                        objResponseFeeIDNameBO.responseMessage = Rmessage;
                        objResponseFeeIDNameBO.RecordCount = dsTable.Tables[0].Rows.Count;
                        objResponseFeeIDNameBO.responseObject = objects;

                    }
                    else
                    {
                        // An empty result gets the same fixed message and code "0" as
                        // GetFeeIDName, and the procedure's own outputs are dropped.
                        objResponseFeeIDNameBO.responseMessage = "Record not exist in database";
                        objResponseFeeIDNameBO.RecordCount = 0;
                        objResponseFeeIDNameBO.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                var st = new StackTrace();
                // Failures leave RecordCount and responseObject at their defaults and report the
                // exception message with code "0".
                objResponseFeeIDNameBO.responseCode = "0";
                objResponseFeeIDNameBO.responseMessage = ex.Message;
            }
            return objResponseFeeIDNameBO;
        }
    }
}
