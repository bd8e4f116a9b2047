/*
 * Saves notification permissions for a set of staff in one stored-procedure call.
 * SaveStaffNotificationPermission copies the request's menu/status pairs and its staff ids into
 * two DataTables. These go as table-valued parameters to SaveStaffNotificationPermission, together
 * with creator, school, branch and the caller's IP address. The procedure's output code and
 * message come back to the caller. Any exception, including a null list in the request, produces
 * code "0" with the exception message. It is reached through a lazily created shared instance and
 * reads its connection string from application state.
 */
using System;
using System.Data;
using System.Diagnostics;
using BusinessLayer.School.BO;
using System.Collections;
using System.Web;
using dal;
using BusinessLayer.CommonClass;

namespace BusinessLayer.School.API
{
    public class SaveNotificationSetting
    {
        /// <summary>
        /// Creates the single instance on first access and hands out that same object on every
        /// later access.
        /// </summary>
        public static SaveNotificationSetting _getInstance
        {
            get
            {
                if (objSaveNotificationSetting == null)
                {
                    objSaveNotificationSetting = new SaveNotificationSetting();
                }
                return objSaveNotificationSetting;
            }
        }
        private static SaveNotificationSetting objSaveNotificationSetting;

        public ResponseSaveNotificationSettingBO SaveStaffNotificationPermission(SaveNotificationSettingBO objSaveNotificationSettingBO)
        {
            ResponseSaveNotificationSettingBO objResponseSaveNotificationSettingBO = new ResponseSaveNotificationSettingBO();
            try
            {
                // Rows.Add fills columns by position, so this column order must match the order of
                // the values added in the loop below; columns added by name alone are
                // string-typed, so a MenuId of 5 is stored as "5".
                DataTable AttMenuList = new DataTable();
                AttMenuList.Columns.Add("MenuId");
                AttMenuList.Columns.Add("NotificationStatus");

                // Each staff id from the request becomes one row of this single-column table.
                DataTable AttStaffList = new DataTable();
                AttStaffList.Columns.Add("StaffId");

                // A null staffNotificationPermissionList or staffList throws here and is reported
                // through the catch block.
                foreach (StaffNotificationPermissionList rec in objSaveNotificationSettingBO.staffNotificationPermissionList)
                {
                    AttMenuList.Rows.Add(rec.MenuId,
                        rec.NotificationStatus
                        );
                }

                foreach (StaffList rec in objSaveNotificationSettingBO.staffList)
                {
                    AttStaffList.Rows.Add(rec.StaffId);
                }

                Hashtable objHashTablereq = new Hashtable();
                CommandExecutor cmdExc = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters parameter;
                parameter = new SpParameters(RdbmsType.SqlServer);
                parameter.Add("@CreatedBy", DbType.Int32, objSaveNotificationSettingBO.CreatedBy, ParameterDirection.Input);
                parameter.Add("@SchoolId", DbType.Int32, objSaveNotificationSettingBO.SchoolId, ParameterDirection.Input);
                parameter.Add("@BranchId", DbType.Int32, objSaveNotificationSettingBO.BranchId, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured sends the DataTable as a table-valued
                // parameter, which the plain DbType overload cannot express.
                parameter.AddSQL("@MenuList", SqlDbType.Structured, AttMenuList, ParameterDirection.Input);
                parameter.AddSQL("@StaffList", SqlDbType.Structured, AttStaffList, ParameterDirection.Input);
                parameter.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Rcode is declared as a 16-bit integer here and turned into a string after
                // execution.
                parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExc.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SaveStaffNotificationPermission]", parameter);

                String code = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
                String message = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));

                // RecordCount and responseObject are never set, so they stay 0 and null on success
                // as well as on failure.
                objResponseSaveNotificationSettingBO.responseMessage = message;
                objResponseSaveNotificationSettingBO.responseCode = code;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failures return code "0" with the exception text instead of propagating.
                objResponseSaveNotificationSettingBO.responseCode = "0";
                objResponseSaveNotificationSettingBO.responseMessage = ex.Message;

            }
            return objResponseSaveNotificationSettingBO;
        }
    }
}
