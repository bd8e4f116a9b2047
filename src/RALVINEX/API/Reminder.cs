/*
 * Saves and lists reminders, each with a message, a date and a number of days before that date at
 * which to alert. Both methods read the connection string from the application-wide Setting
 * hashtable, run one stored procedure through CommandExecutor, and copy its @Rcode and @Rmessage
 * outputs into a ResponseReminderBO. Failures become responseCode "0" with the exception text.
 * SaveUpdateReminder sends one reminder's fields to the database. GetReminder maps rows into
 * ReminderBO objects only when the procedure reports code "1".
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
namespace BusinessLayer.RALVINEX.API
{
    public class Reminder
    {
        #region singletonPattern
        /// <summary>
        /// Static, so the instance is shared by every request for the life of the application
        /// domain.
        /// </summary>
        private static Reminder objReminder;

        /// <summary>
        /// : Singleton property used to get only single instance of the class object
        /// </summary>
        public static Reminder _getInstance
        {
            get
            {
                // Same unlocked lazy creation as RedYellowCard.
                if (objReminder == null)
                {
                    objReminder = new Reminder();
                }
                return objReminder;
            }
        }
        #endregion

        #region SaveUpdateReminder
        /// <summary>
        /// Passes the reminder's fields, the creator and the client IP to the SaveUpdateReminder
        /// procedure. It returns only that procedure's code and message and reads no rows back.
        /// </summary>
        public ResponseReminderBO SaveUpdateReminder(ReminderBO objReminderBO)
        {
            ResponseReminderBO response = null;
            try
            {
                System.Collections.Hashtable hashTable = new System.Collections.Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsRemider = new DataSet();

                SpParameters parameterReminder = new SpParameters(RdbmsType.SqlServer);
                parameterReminder.Add("@Id", DbType.Int32, objReminderBO.Id, ParameterDirection.Input);
                // IsActive is declared as a string parameter here, while GetReminder sends it as
                // Int32.
                parameterReminder.Add("@IsActive", DbType.String, objReminderBO.IsActive, ParameterDirection.Input);
                parameterReminder.Add("@ReminderMessage", DbType.String, objReminderBO.ReminderMessage, ParameterDirection.Input);
                // The date goes to the procedure as the string it arrived as, with no parsing on
                // this side.
                parameterReminder.Add("@ReminderDate", DbType.String, objReminderBO.ReminderDate, ParameterDirection.Input);
                parameterReminder.Add("@AlretBeforeday", DbType.Int32, objReminderBO.AlretBeforeday, ParameterDirection.Input);
                parameterReminder.Add("@BranchId", DbType.Int32, objReminderBO.BranchId, ParameterDirection.Input);
                parameterReminder.Add("@CreatedBy", DbType.Int32, objReminderBO.CreatedBy, ParameterDirection.Input);
                parameterReminder.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameterReminder.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameterReminder.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SaveUpdateReminder", parameterReminder);
                string responseCode = Convert.ToString(parameterReminder.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameterReminder.GetOutputParamValue("@Rmessage"));
                response = new ResponseReminderBO();
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
            }
            catch (Exception ex)
            {
                response = new ResponseReminderBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
        #endregion
        #region
        /// <summary>
        /// Private; not filled by GetReminder, which builds its own list on each call.
        /// </summary>
        private List<ReminderBO> objReminderList
        {
            get;
            set;
        }
        #endregion

        #region GetReminder
        /// <summary>
        /// Lists reminders for a branch and an Action value, optionally filtered by IsActive. The
        /// response object is created up front, so the catch fills in the same instance instead of
        /// making a new one.
        /// </summary>
        public ResponseReminderBO GetReminder(ReminderBO objReminderBO)
        {
            ResponseReminderBO response = new ResponseReminderBO();
            try
            {
                DataSet ds = new DataSet();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                CommandExecutor cmdExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Only names the loaded table; the rows are read by index 0 below.
                string[] strStudent = { "Student Master" };
                SpParameters parameterStudent = new SpParameters(RdbmsType.SqlServer);
                parameterStudent.Add("@Action", DbType.String, objReminderBO.Action, ParameterDirection.Input);
                parameterStudent.Add("@BranchId", DbType.Int32, objReminderBO.BranchId, ParameterDirection.Input);
                // An IsActive of 2 sends SQL NULL instead of a value: 0 or 1 pass through as
                // given, and 2 becomes DBNull.
                if(objReminderBO.IsActive==2)
                {
                    parameterStudent.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    parameterStudent.Add("@IsActive", DbType.Int32, objReminderBO.IsActive, ParameterDirection.Input);
                }
                
                parameterStudent.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameterStudent.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetReminder", ds, strStudent, parameterStudent);
                string responseCode = Convert.ToString(parameterStudent.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameterStudent.GetOutputParamValue("@Rmessage"));

                // Set before the checks so the procedure's own code and message stand whenever it
                // does not return "1".
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;

                // ds is created above and is not null here, so this depends on responseCode alone.
                // With code "1" but no tables, Tables[0] throws and the catch reports it.
                if (responseCode == "1" && ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        List<ReminderBO> objReminderList = new List<ReminderBO>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objReminderList.Add(new ReminderBO()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                ReminderMessage = Convert.ToString(dr["ReminderMessage"]),
                                ReminderDate = Convert.ToString(dr["ReminderDate"]),
                                Uploaddate = Convert.ToString(dr["Uploaddate"]),
                                AlretBeforeday= Convert.ToInt32(dr["AlretBeforeday"])
                            });
                        }
                        // Equals the number of ReminderBO objects in responseObject, one per row.
                        response.RecordCount = ds.Tables[0].Rows.Count;
                        response.responseObject = objReminderList;
                    }
                    else
                    {
                        // An empty table overrides the procedure's code "1" with "0" and a fixed
                        // message, so callers see no rows as a failure.
                        response.RecordCount = 0;
                        response.responseObject = null;
                        response.responseCode = "0";
                        response.responseMessage = "Record not exist in database";
                    }
                }

            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                // responseObject is assigned only after the loop finishes, so a failure while
                // mapping leaves it unset.
                response.responseMessage = ex.Message;
                response.RecordCount = 0;
            }
            return response;
        }
        #endregion

    }

}
