/*
 * Builds hostel dashboard attendance counts for students and staff by running the
 * dbo.HostelDashboard stored procedure for a branch and school. The single method reads the
 * connection string from application state, binds the inputs and the @Rcode and @Rmessage outputs,
 * and fills a DataSet. It then maps each row of the first table into a
 * HostelDashboardAttendanceBO, where a null count becomes zero. The result goes back in a
 * ResponseHostelDashboardAttendanceBO, and any exception becomes code "0" with the exception
 * message.
 */
using BusinessLayer.Hostel.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Web;
using System.Net.Http;
using System.Configuration;

namespace BusinessLayer.Hostel.API
{
   public class HostelDashboardAttendance
    {
        /// <summary>
        /// Backing field for _getInstance; it is null until the first access.
        /// </summary>
        private static BusinessLayer.Hostel.API.HostelDashboardAttendance hostelDashboardAttendance;

        /// <summary>
        /// Lazily created shared instance without locking; each call builds its own result list.
        /// </summary>
        public static BusinessLayer.Hostel.API.HostelDashboardAttendance _getInstance
        {
            get
            {
                if (hostelDashboardAttendance == null)
                {
                    hostelDashboardAttendance = new BusinessLayer.Hostel.API.HostelDashboardAttendance();
                }
                return hostelDashboardAttendance;
            }
        }
        public List<BusinessLayer.Hostel.BO.HostelDashboardAttendanceBO> objHostelDashboardAttendanceBOList { get; set; }

        /// <summary>
        /// Uses only BranchId and SchoolId from the argument and returns the procedure's rows as
        /// attendance counts together with its output code and message.
        /// </summary>
        public BusinessLayer.Hostel.BO.ResponseHostelDashboardAttendanceBO GetHostelDashboardAttendance(BusinessLayer.Hostel.BO.HostelDashboardAttendanceBO objHostelDashboardAttendanceBO)
        {
            BusinessLayer.Hostel.BO.ResponseHostelDashboardAttendanceBO objResponseHostelDashboardAttendanceBO = new BusinessLayer.Hostel.BO.ResponseHostelDashboardAttendanceBO();
            try
            {
                Hashtable hash = new Hashtable();
                // Outside an HTTP request HttpContext.Current is null, so this line throws and the
                // catch block returns code "0".
                dal.CommandExecutor dbCmdExec = new dal.CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsHostelDashboard = new DataSet();
                // This name is handed to the executor for the filled table; the mapping below
                // reads the table back by position as Tables[0].
                string[] TablesName = { "GetHostelDashboardAttendance" };
                dal.SpParameters parameters = new dal.SpParameters(dal.RdbmsType.SqlServer);

                parameters.Add("@BranchId", DbType.Int32, objHostelDashboardAttendanceBO.BranchId, ParameterDirection.Input);
                parameters.Add("@SchoolId", DbType.Int32, objHostelDashboardAttendanceBO.SchoolId, ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCmdExec.ExecuteDataSet(CommandType.StoredProcedure, "dbo.HostelDashboard", dsHostelDashboard, TablesName, parameters);
                string strResCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string strResMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                // This local has the same name as the property above; the rows reach callers only
                // through the response object.
                List<BusinessLayer.Hostel.BO.HostelDashboardAttendanceBO> objHostelDashboardAttendanceBOList = new List<BusinessLayer.Hostel.BO.HostelDashboardAttendanceBO>();
                if (dsHostelDashboard != null)
                {
                    // A missing table makes Tables[0] throw, which the catch block turns into code
                    // "0"; a table with zero rows takes the else branch.
                    if (dsHostelDashboard.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsHostelDashboard.Tables[0].Rows)
                        {
                            // Each count is checked for DBNull first, so a null column becomes 0
                            // instead of throwing. A present value is converted from its text, so
                            // text such as "3.5" throws FormatException and fails the whole call.
                            // For example, a row with TotalStudent 40 and a null TotalLeave gives
                            // TotalStudent 40 and TotalLeave 0.
                            objHostelDashboardAttendanceBOList.Add(new BusinessLayer.Hostel.BO.HostelDashboardAttendanceBO
                            {
                                TotalStudent = (dr["TotalStudent"] == DBNull.Value || dr["TotalStudent"] == null) ? 0 : Convert.ToInt32(dr["TotalStudent"].ToString()),
                                TotalAbsent = (dr["TotalAbsent"] == DBNull.Value || dr["TotalAbsent"] == null) ? 0 : Convert.ToInt32(dr["TotalAbsent"].ToString()),
                                TotalPresent = (dr["TotalPresent"] == DBNull.Value || dr["TotalPresent"] == null) ? 0 : Convert.ToInt32(dr["TotalPresent"].ToString()),
                                TotalLeave = (dr["TotalLeave"] == DBNull.Value || dr["TotalLeave"] == null) ? 0 : Convert.ToInt32(dr["TotalLeave"].ToString()),
                                GameLeave = (dr["GameLeave"] == DBNull.Value || dr["GameLeave"] == null) ? 0 : Convert.ToInt32(dr["GameLeave"].ToString()),
                                TotalStudentNotMark = (dr["TotalStudentNotMark"] == DBNull.Value || dr["TotalStudentNotMark"] == null) ? 0 : Convert.ToInt32(dr["TotalStudentNotMark"].ToString()),

                                TotalTeacher = (dr["TotalTeacher"] == DBNull.Value || dr["TotalTeacher"] == null) ? 0 : Convert.ToInt32(dr["TotalTeacher"].ToString()),
                                StaffTotalAbsent = (dr["StaffTotalAbsent"] == DBNull.Value || dr["StaffTotalAbsent"] == null) ? 0 : Convert.ToInt32(dr["StaffTotalAbsent"].ToString()),
                                StaffTotalPresent = (dr["StaffTotalPresent"] == DBNull.Value || dr["StaffTotalPresent"] == null) ? 0 : Convert.ToInt32(dr["StaffTotalPresent"].ToString()),
                                StaffTotalLeave = (dr["StaffTotalLeave"] == DBNull.Value || dr["StaffTotalLeave"] == null) ? 0 : Convert.ToInt32(dr["StaffTotalLeave"].ToString()),
                                StaffGameLeave = (dr["StaffGameLeave"] == DBNull.Value || dr["StaffGameLeave"] == null) ? 0 : Convert.ToInt32(dr["StaffGameLeave"].ToString()),
                                StaffSummerVacation = (dr["StaffSummerVacation"] == DBNull.Value || dr["StaffSummerVacation"] == null) ? 0 : Convert.ToInt32(dr["StaffSummerVacation"].ToString()),
                                StaffHoliday = (dr["StaffHoliday"] == DBNull.Value || dr["StaffHoliday"] == null) ? 0 : Convert.ToInt32(dr["StaffHoliday"].ToString()),
                                StaffNotMark = (dr["StaffNotMark"] == DBNull.Value || dr["StaffNotMark"] == null) ? 0 : Convert.ToInt32(dr["StaffNotMark"].ToString()),


                            });
                        }
                        objResponseHostelDashboardAttendanceBO.responseObject = objHostelDashboardAttendanceBOList;
                        objResponseHostelDashboardAttendanceBO.responseCode = strResCode;
                        // Each row becomes one item, so RecordCount equals the length of
                        // responseObject.
                        objResponseHostelDashboardAttendanceBO.RecordCount = dsHostelDashboard.Tables[0].Rows.Count;
                        objResponseHostelDashboardAttendanceBO.responseMessage = strResMessage;
                    }
                    else
                    {
                        // With no rows, no list is attached.
                        objResponseHostelDashboardAttendanceBO.responseCode = strResCode;
                        objResponseHostelDashboardAttendanceBO.responseMessage = strResMessage;
                        objResponseHostelDashboardAttendanceBO.RecordCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Counts mapped before the failure are dropped; the response carries only code
                // "0", zero records and the exception message.
                objResponseHostelDashboardAttendanceBO.responseCode = "0";
                objResponseHostelDashboardAttendanceBO.RecordCount = 0;
                objResponseHostelDashboardAttendanceBO.responseMessage = ex.Message;
            }
            return objResponseHostelDashboardAttendanceBO;


        }
    }
}
