/*
 * Assigns a route to a student by sending branch, student and route ids to the
 * Fee.AssignRouteToStudent procedure. The procedure's output code and message are returned in a
 * ResponseAssignRouteToStudentBO with no response object. Access goes through a lazily created
 * shared instance.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public class AssignRouteToStudent
    {
        /// <summary>
        /// Backing field for the instance that _getInstance creates on first use and then reuses.
        /// </summary>
        private static AssignRouteToStudent objectAssignRouteToStudent;
        public static AssignRouteToStudent _getInstance
        {
            get
            {

                if (objectAssignRouteToStudent == null)
                {
                    objectAssignRouteToStudent = new AssignRouteToStudent();
                }
                return objectAssignRouteToStudent;
            }
        }
        public ResponseAssignRouteToStudentBO UpdateAssignRoute(AssignRouteToStudentBO objAssignRouteToStudentBO)
        {
            ResponseAssignRouteToStudentBO objResponseAssignRouteToStudentBO = new ResponseAssignRouteToStudentBO();
            try
            {
                DataSet dsAssignRouteToStudent = new DataSet();
                Hashtable Settings = (Hashtable)HttpContext.Current.Application["Setting"];
                string sqlCon = Settings["ConnectionString"].ToString();
                DataTable dt = new DataTable();
                CommandExecutor cmd = new CommandExecutor(sqlCon, true);
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);
                parameters.Add("@BranchId", DbType.Int32, objAssignRouteToStudentBO.BranchId, ParameterDirection.Input);
                parameters.Add("@StudentId", DbType.Int32, objAssignRouteToStudentBO.StudentId, ParameterDirection.Input);
                parameters.Add("@RouteId", DbType.Int32, objAssignRouteToStudentBO.RouteId, ParameterDirection.Input);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // Run as a non-query; no result set is read, only the output parameters.
                cmd.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.AssignRouteToStudent", parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                objResponseAssignRouteToStudentBO.responseCode = responseCode;
                objResponseAssignRouteToStudentBO.responseMessage = responseMessage;
                // responseObject is set to null explicitly, since this call returns no rows.
                objResponseAssignRouteToStudentBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // Missing settings or database errors return code "0", RecordCount 0 and the
                // exception message.
                objResponseAssignRouteToStudentBO.responseCode = "0";
                objResponseAssignRouteToStudentBO.RecordCount = 0;
                objResponseAssignRouteToStudentBO.responseMessage = ex.Message;
            }
            return objResponseAssignRouteToStudentBO;
        }
    }
}
