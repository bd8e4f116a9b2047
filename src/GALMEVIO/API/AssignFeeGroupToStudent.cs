/*
 * Links one student to one fee group through the Fee.AssignFeeGroupToStudent stored procedure. It
 * reads the connection string from application state, sends the branch, student and fee group ids,
 * and reports back only the @Rcode and @Rmessage outputs. Any exception is returned as
 * responseCode "0" carrying the exception message.
 */
using dal;
using System;
using System.Collections;
using System.Data;
using System.Web;
using BusinessLayer.GALMEVIO.BO;
using BusinessLayer.CommonClass;

namespace BusinessLayer.GALMEVIO.API
{
    public class AssignFeeGroupToStudent
    {
        static AssignFeeGroupToStudent objectAssignFeeGroupToStudent = null;
        /// <summary>
        /// Lazily created shared instance. All per-call data lives in locals inside
        /// UpdateAssignFeeGroup.
        /// </summary>
        public static AssignFeeGroupToStudent _getInstance
        {
            get
            {
                if (objectAssignFeeGroupToStudent == null)
                {
                    objectAssignFeeGroupToStudent = new AssignFeeGroupToStudent();
                }
                return objectAssignFeeGroupToStudent;
            }
        }

        /// <summary>
        /// Unlike the concession assignment, this call sends no creator or IP address, only the
        /// three ids. It returns just the code and message, with responseObject set to null.
        /// </summary>
        public ResponseAssignFeeGroupToStudentBO UpdateAssignFeeGroup(AssignFeeGroupToStudentBO objAssignFeeGroupToStudentBO)
        {
            ResponseAssignFeeGroupToStudentBO objResponseAssignFeeGroupToStudentBO = new ResponseAssignFeeGroupToStudentBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                string connectionString = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();

                DataTable dtInputDetails = new DataTable();

                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAssignFeeGroupToStudentBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objAssignFeeGroupToStudentBO.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@FeeGroupId", DbType.Int32, objAssignFeeGroupToStudentBO.FeeGroupId, ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // A non-query execution: nothing is read back except the two output parameters.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.AssignFeeGroupToStudent", objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseAssignFeeGroupToStudentBO.responseCode = Rcode;
                objResponseAssignFeeGroupToStudentBO.responseMessage = Rmessage;
                objResponseAssignFeeGroupToStudentBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Failure path: code "0", zero records, and the exception text in place of the
                // procedure's message.
                objResponseAssignFeeGroupToStudentBO.responseCode = "0";
                objResponseAssignFeeGroupToStudentBO.RecordCount = 0;
                objResponseAssignFeeGroupToStudentBO.responseMessage = ex.Message;
            }
            return objResponseAssignFeeGroupToStudentBO;
        }
    }
}
