/*
 * Assigns one concession to one student through the Fee.AssignConcessionToStudent stored
 * procedure. It reads the connection string from application state, sends the branch, student,
 * concession, creator and client IP, and returns only the procedure's @Rcode and @Rmessage
 * outputs. An exception becomes responseCode "0" with the exception text.
 */
using dal;
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.GALMEVIO.API
{
    public class AssignConcessionToStudent
    {
        static AssignConcessionToStudent objectAssignConcessionToStudent = null;
        /// <summary>
        /// Lazily created shared instance. UpdateAssignConcession keeps all of its state in locals,
        /// so the instance itself carries none.
        /// </summary>
        public static AssignConcessionToStudent _getInstance
        {
            get
            {
                if (objectAssignConcessionToStudent == null)
                {
                    objectAssignConcessionToStudent = new AssignConcessionToStudent();
                }
                return objectAssignConcessionToStudent;
            }
        }

        /// <summary>
        /// Runs a single non-query call. responseObject is explicitly null on success, so callers
        /// learn the outcome only from responseCode and responseMessage.
        /// </summary>
        public ResponseAssignConcessionToStudentBO UpdateAssignConcession(AssignConcessionToStudentBO objAssignConcessionToStudentBO)
        {
            ResponseAssignConcessionToStudentBO objResponseAssignConcessionToStudentBO = new ResponseAssignConcessionToStudentBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable hshParms = new Hashtable();
                string connectionString = ((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString();

                DataTable dtInputDetails = new DataTable();

                CommandExecutor cmdExecutor = new CommandExecutor(connectionString, true);
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAssignConcessionToStudentBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objAssignConcessionToStudentBO.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@ConcessionId", DbType.Int32, objAssignConcessionToStudentBO.ConcessionId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objAssignConcessionToStudentBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // ExecuteDBQuery is used instead of ExecuteDataSet because the procedure's result
                // is read only from the output parameters.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.AssignConcessionToStudent", objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objResponseAssignConcessionToStudentBO.responseCode = Rcode;
                objResponseAssignConcessionToStudentBO.responseMessage = Rmessage;
                objResponseAssignConcessionToStudentBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // RecordCount is set only on failure. The success path leaves it at the response
                // object's default.
                objResponseAssignConcessionToStudentBO.responseCode = "0";
                objResponseAssignConcessionToStudentBO.RecordCount = 0;
                objResponseAssignConcessionToStudentBO.responseMessage = ex.Message;
            }
            return objResponseAssignConcessionToStudentBO;
        }
    }
}
