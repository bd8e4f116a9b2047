/*
 * Saves a job seeker's profile and their applications to one or more jobs in a single
 * stored-procedure call, and returns the procedure's status code and message. Callers get the
 * shared instance through _getInstance, fill a JobSeekerBO and call
 * SaveJobSeekerProfileandApplyForJob. That method reads the connection string from application
 * state and packs the job/branch pairs into a table-valued parameter. It then adds the profile
 * fields and the caller's IP, and reads back @Rcode and @Rmessage. Any exception becomes a
 * response with code "0" and the exception text, so callers check responseCode instead of
 * catching.
 */
using System;
using dal;
using System.Data;
using BusinessLayer.CommonClass;
using System.Configuration;
using System.Web;
using System.Collections;
using System.Data.SqlClient;
using BusinessLayer.HR.BO;
using Newtonsoft.Json;

namespace BusinessLayer.HR.API
{
    public class JobSeeker
    {
        /// <summary>
        /// Holds the lazily created instance that every caller of _getInstance shares.
        /// </summary>
        private static JobSeeker objectJobSeeker = null;

        public static JobSeeker _getInstance
        {
            get
            {
                // The instance is created on first access, and later accesses return that same
                // object.
                if (objectJobSeeker == null)
                {
                    objectJobSeeker = new JobSeeker();
                }
                return JobSeeker.objectJobSeeker;
            }
        }
       

        public ResponseJobSeekerBO SaveJobSeekerProfileandApplyForJob(JobSeekerBO objJobSeekerBO)
        {
            ResponseJobSeekerBO objJobSeekerResponseBO = null;
            try
            {
                Hashtable hshOutput = new Hashtable();
                // The connection string is looked up on every call from the "Setting" Hashtable in
                // application state. Outside a web request HttpContext.Current is null, and the
                // resulting exception is reported through the catch block.
                CommandExecutor _objCmd = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();

                // Sent as the structured @JobIdList parameter. SQL Server matches table-valued
                // parameter columns by position, so JobId must stay first and BranchId second, in
                // step with the Rows.Add call below.
                DataTable StudentLocationCompleteList = new DataTable();
             
                StudentLocationCompleteList.Columns.Add("JobId");
                StudentLocationCompleteList.Columns.Add("BranchId");
                // Each JobListId entry becomes one row; for example, entries (5, 2) and (7, 2)
                // give two rows. An empty list sends an empty table. A null list throws here and
                // is returned as code "0".
                foreach (JobListId obj in objJobSeekerBO.JobListId)
                {
                    StudentLocationCompleteList.Rows.Add(obj.JobId, obj.BranchId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
               

                objSpParameters.Add("@JobSeekerId", DbType.Int32, objJobSeekerBO.JobSeekerId, ParameterDirection.Input);
                
                objSpParameters.AddSQL("@JobIdList", SqlDbType.Structured, StudentLocationCompleteList, ParameterDirection.Input);

                objSpParameters.Add("@Name", DbType.String, objJobSeekerBO.Name, ParameterDirection.Input);
                objSpParameters.Add("@MobileNo", DbType.String, objJobSeekerBO.MobileNo, ParameterDirection.Input);
                objSpParameters.Add("@Email", DbType.String, objJobSeekerBO.Email, ParameterDirection.Input);
                objSpParameters.Add("@MobileNo2", DbType.String, objJobSeekerBO.MobileNo2, ParameterDirection.Input);
                objSpParameters.Add("@Gender", DbType.String, objJobSeekerBO.Gender, ParameterDirection.Input);
                objSpParameters.Add("@ExperienceInYear", DbType.Int32, objJobSeekerBO.ExperienceInYear, ParameterDirection.Input);
                objSpParameters.Add("@ExperienceInMonth", DbType.Int32, objJobSeekerBO.ExperienceInMonth, ParameterDirection.Input);
                objSpParameters.Add("@CurrentCity", DbType.String, objJobSeekerBO.CurrentCity, ParameterDirection.Input);
                objSpParameters.Add("@Password", DbType.String, objJobSeekerBO.Password, ParameterDirection.Input);
                // The IP address comes from CommonMethods.GetIPAddress, not from the input object.
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _objCmd.ExecuteDBQuery(CommandType.StoredProcedure, "SaveJobSeekerProfileandApplyForJob", objSpParameters);
                // The code is kept as text to fit the string responseCode and is not interpreted
                // here, so deciding success is left to the caller.
                string responsecode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                objJobSeekerResponseBO = new ResponseJobSeekerBO();
                objJobSeekerResponseBO.responseCode = responsecode;
                objJobSeekerResponseBO.responseMessage = responseMessage;
                // The save returns no data: responseObject is null and RecordCount keeps its
                // default of 0.
                objJobSeekerResponseBO.responseObject = null;
            }
            catch (Exception ex)
            {
                // The failure path builds a new response, so nothing from a partly filled success
                // response leaks into it.
                objJobSeekerResponseBO = new ResponseJobSeekerBO();
                objJobSeekerResponseBO.responseCode = "0";
                objJobSeekerResponseBO.responseMessage = ex.Message;
                objJobSeekerResponseBO.responseObject = null;
                return objJobSeekerResponseBO;
            }
            return objJobSeekerResponseBO;
        }
    }
}
