/*
 * Runs fee-challan and student-status stored procedures for a branch and returns each one's output
 * code and message. DeactiveStudentFromSLC sends a branch id and a student id to
 * dbo.DeactiveStudentFromSLC. VerifiedChallanSave and VerifiedChallanSaveAmerican build the same
 * request: an action plus, for a save, the class, quarter, creator, caller IP and a table of
 * student ids. They differ only in calling Fee.[VerifiedModelChallan] or
 * Fee.VerifiedAmericanChallan. All three methods are reached through the shared _getInstance
 * object, and any exception produces code "0" with the exception text.
 */
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Data;

namespace BusinessLayer.GALMEVIO.API
{
    public class VerifiedChallanSaveMaster
    {
        /// <summary>
        /// Property for the singleton object.
        /// </summary>
        private static VerifiedChallanSaveMaster objectVerifiedChallanSaveMaster;

        /// <summary>
        /// Property that returns the singleton object.
        /// </summary>
        public static VerifiedChallanSaveMaster _getInstance
        {
            // Creates the instance on first access, with no locking; every later access shares
            // that same object.
            get
            {
                //Check if the singleton object is not created
                if (objectVerifiedChallanSaveMaster == null)
                {
                    objectVerifiedChallanSaveMaster = new VerifiedChallanSaveMaster();
                }
                return objectVerifiedChallanSaveMaster;
            }

        }

        /// <summary>
        /// Returns only the procedure's output code and message; responseObject is left unset on
        /// every path.
        /// </summary>
        public ResponseVerifiedChallanSaveMasterBO DeactiveStudentFromSLC(VerifiedChallanSaveMasterBO objVerifiedChallanSaveMasterBO)
        {
            ResponseVerifiedChallanSaveMasterBO objResponse = new ResponseVerifiedChallanSaveMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                String rcode, rmessage;
                string constr = (String)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor cmd = new dal.CommandExecutor(constr, true);

                string[] mySpNames = { "VerifiedModelChallan" };
                DataTable dt = new DataTable();
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // Both ids are sent as 32-bit integers.
                parameters.Add("@BranchId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.BranchId, System.Data.ParameterDirection.Input);
                parameters.Add("@StudentId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.StudentId, System.Data.ParameterDirection.Input);
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // @Rcode is declared Int16, so the procedure's code must fit that range.
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);

                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.DeactiveStudentFromSLC", dataSet, mySpNames, parameters);

                rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                // RecordCount is assigned only here, to 0, and the success path leaves it at its
                // default.
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        #region Verified Challan Save
        /// <summary>
        /// Method to save verified challans of students in to database
        /// </summary>
        /// <param name="objVerifiedChallanSaveMasterBO"></param>
        /// <returns></returns>
        public ResponseVerifiedChallanSaveMasterBO VerifiedChallanSave(VerifiedChallanSaveMasterBO objVerifiedChallanSaveMasterBO)
        {
            // The response exists before the try, so the catch can always fill it and the method
            // can return it.
            ResponseVerifiedChallanSaveMasterBO objResponse = new ResponseVerifiedChallanSaveMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                String rcode, rmessage;
                string constr = (String)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor cmd = new dal.CommandExecutor(constr, true);

                string[] mySpNames = { "VerifiedModelChallan" };
                DataTable dt = new DataTable();
                // Columns added by name alone are typed as string, so each student id is stored as
                // text.
                dt.Columns.Add("IndexNo");
                dt.Columns.Add("StudentId");
                int index = 1;
                // The student table is built before the action is checked, so a null StudentIdList
                // throws even for actions that never send it, and the call ends with code "0".
                foreach (var item in objVerifiedChallanSaveMasterBO.StudentIdList)
                {
                    // IndexNo numbers the rows from 1: for three students the rows are (1, first
                    // id), (2, second id) and (3, third id).
                    dt.Rows.Add(index, item.StudentId);
                    index = index + 1;
                }

                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@Action", System.Data.DbType.String, objVerifiedChallanSaveMasterBO.Action, System.Data.ParameterDirection.Input);

                // The action is compared in lower case, so "Save" or "SAVE" also sends the save
                // parameters, and a null Action throws here and is reported as code "0". Any other
                // action sends only @Action and the two outputs.
                if (objVerifiedChallanSaveMasterBO.Action.ToLower() == "save")
                {
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.BranchId, System.Data.ParameterDirection.Input);
                    parameters.Add("@ClassId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.ClassId, System.Data.ParameterDirection.Input);
                    // The DataTable is sent as a table-valued parameter, whose columns SQL Server
                    // matches to the database table type by position, so IndexNo must stay before
                    // StudentId.
                    parameters.AddSQL("@lstStudentId", System.Data.SqlDbType.Structured, dt, System.Data.ParameterDirection.Input);
                    parameters.Add("@QuarterId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.QuarterId, System.Data.ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    // The caller's IP address from CommonMethods.GetIPAddress is sent with the
                    // save.
                    parameters.Add("@IPAddress", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                }
                // The outputs are added after the optional save parameters in every case and are
                // read back only after the call.
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);

                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.[VerifiedModelChallan]", dataSet, mySpNames, parameters);

                rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion

        /// <summary>
        /// Mirrors VerifiedChallanSave step for step and differs only in the procedure it runs, so
        /// any change to the request shape belongs in both methods.
        /// </summary>
        public ResponseVerifiedChallanSaveMasterBO VerifiedChallanSaveAmerican(VerifiedChallanSaveMasterBO objVerifiedChallanSaveMasterBO)
        {
            ResponseVerifiedChallanSaveMasterBO objResponse = new ResponseVerifiedChallanSaveMasterBO();
            try
            {
                DataSet dataSet = new DataSet();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                String rcode, rmessage;
                string constr = (String)((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                dal.CommandExecutor cmd = new dal.CommandExecutor(constr, true);

                string[] mySpNames = { "VerifiedModelChallan" };
                DataTable dt = new DataTable();
                dt.Columns.Add("IndexNo");
                dt.Columns.Add("StudentId");
                int index = 1;
                // Built before the action check exactly as in VerifiedChallanSave, with the same
                // null-list failure and 1-based IndexNo.
                foreach (var item in objVerifiedChallanSaveMasterBO.StudentIdList)
                {
                    dt.Rows.Add(index, item.StudentId);
                    index = index + 1;
                }

                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);
                parameters.Add("@Action", System.Data.DbType.String, objVerifiedChallanSaveMasterBO.Action, System.Data.ParameterDirection.Input);

                // The same lower-case check applies: actions other than save send only @Action and
                // the outputs.
                if (objVerifiedChallanSaveMasterBO.Action.ToLower() == "save")
                {
                    parameters.Add("@BranchId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.BranchId, System.Data.ParameterDirection.Input);
                    parameters.Add("@ClassId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.ClassId, System.Data.ParameterDirection.Input);
                    parameters.AddSQL("@lstStudentId", System.Data.SqlDbType.Structured, dt, System.Data.ParameterDirection.Input);
                    parameters.Add("@QuarterId", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.QuarterId, System.Data.ParameterDirection.Input);
                    parameters.Add("@CreatedBy", System.Data.DbType.Int32, objVerifiedChallanSaveMasterBO.CreatedBy, System.Data.ParameterDirection.Input);
                    parameters.Add("@IPAddress", System.Data.DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);

                }
                parameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                parameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);

                // Runs the American challan procedure with the same parameter set.
                cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.VerifiedAmericanChallan", dataSet, mySpNames, parameters);

                rcode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                rmessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseCode = rcode;
                objResponse.responseMessage = rmessage;
            }
            catch (Exception ex)
            {
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
    }
}
