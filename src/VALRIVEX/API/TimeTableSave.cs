/*
 * Sends a staff member's period and day assignments to the database in one stored-procedure call
 * and returns the procedure's result code and message. The single method copies each entry of the
 * request list into an in-memory table. It passes that table as a table-valued parameter, along
 * with the timetable id, the user id and the client IP address, then reads back two output
 * parameters. Any exception yields code "0" with the exception text.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class TimetableSave
    {
        #region Variable
        private static TimetableSave objectTimetableSave = null;
        #endregion

        #region Method
        /// <summary>
        /// returns instance of class 'TimetableSave'
        /// </summary>
        public static TimetableSave _getInstance
        {
            get
            {
                if (objectTimetableSave == null)
                {
                    objectTimetableSave = new TimetableSave();
                }
                return objectTimetableSave;
            }
        }
        #endregion

        #region #SavePeriodToStaffAPI
        public ResponseTimetableSaveBO SavePeriodToStaffAPI(TimetableSaveBO objAddperiod)
        {
            ResponseTimetableSaveBO objResponse = new ResponseTimetableSaveBO();
            try
            {
                Hashtable ht_Parameter = new Hashtable();
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dataSet = new DataSet();
                string[] array = new string[] { "TeacherTimeTable" };

                // SQL Server matches table-valued parameter columns by position, so these five
                // columns must stay in the order the procedure's table type expects; columns added
                // without a type default to string.
                DataTable dt = new DataTable();
                dt.Columns.Add("StaffId");
                dt.Columns.Add("ClassSectionId");
                dt.Columns.Add("ClassSubjectId");
                dt.Columns.Add("PeriodId");
                dt.Columns.Add("DayCode");

                // A null PeriodDayIdList throws here and lands in the catch block, while an empty
                // list sends an empty table.
                foreach (TeacherPeriodDayIdList objp in objAddperiod.PeriodDayIdList)
                {
                    dt.Rows.Add(objp.StaffId, objp.ClassSectionId, objp.ClassSubjectId, objp.PeriodId,objp.DayCode);
                }
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
               
                // Structured has no DbType counterpart, which is why this parameter goes through
                // AddSQL with SqlDbType.
                spParameters.AddSQL("@TeacherDayIdList", SqlDbType.Structured, dt, ParameterDirection.Input);
                spParameters.Add("@TeacherTimeTableId", DbType.Int32, objAddperiod.TeacherTimeTableId, ParameterDirection.Input);
                spParameters.Add("@InsertedUserID", DbType.Int32, objAddperiod.InsertedUserID, ParameterDirection.Input);
                spParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);


                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used because no result set is read here, so only the two
                // output parameters carry the outcome.
                objCommandExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignPeriodToStaff", spParameters);
                string RspCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string RspMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                objResponse.responseCode = RspCode;
                objResponse.responseMessage = RspMsg;
            }

            catch (Exception ex)
            {
                var st = new StackTrace();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        #endregion
    }
}
