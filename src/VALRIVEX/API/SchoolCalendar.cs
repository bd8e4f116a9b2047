/*
 * Saves and reads per-day school calendar entries for a branch and staff category through SQL
 * Server stored procedures. SaveUpdateSchoolCalender copies the request's Calendarlist into a
 * DataTable and sends it in one call as a table-valued parameter. GetSchoolCalander sends the
 * branch, the staff category and an optional date range, then maps the single returned table back
 * into Calendarlist objects. Both methods read their connection string from ASP.NET application
 * state and pass the procedure's @Rcode and @Rmessage outputs through as the response code and
 * message. Both turn any exception into a response with code "0" and the exception text, and
 * callers use the one lazily created instance from _getInstance.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using System.Collections;
using dal;
using System.Data;
using System.Diagnostics;
using BusinessLayer.CommonClass;
using System.Data.SqlClient;

namespace BusinessLayer.VALRIVEX.API
{
    public class SchoolCalendar
    {
        private static SchoolCalendar objSchoolCalendar;
        /// <summary>
        /// Creates the instance on first access and returns the same one afterwards. Both methods
        /// keep their data in local variables, so nothing is shared between calls through it.
        /// </summary>
        public static SchoolCalendar _getInstance
        {
            get
            {
                if (objSchoolCalendar == null)
                {
                    objSchoolCalendar = new SchoolCalendar();
                }

                return objSchoolCalendar;
            }
        }
        /// <summary>
        /// Sends every entry of objSchoolCalendarBO.Calendarlist to SaveUpdateSchoolCalender as one
        /// table parameter, together with BranchId and CreatedBy. It returns only the procedure's
        /// code and message, and responseObject is not set on success. A null Calendarlist makes
        /// the foreach throw, which the catch reports as code "0". An empty list sends a table with
        /// no rows.
        /// </summary>
        public ResponseSchoolCalendarBO SaveUpdateSchoolCalender(SchoolCalendarBO objSchoolCalendarBO)
        {
            ResponseSchoolCalendarBO objResponseSchoolCalendarBO = null;
            try
            {
                
                Hashtable ht = new Hashtable();

                string connectionString = (string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "Question" };
                // Table-valued parameter columns are matched to the SQL Server table type by
                // position, not by name. The order of these eleven columns must therefore match
                // the table type behind @tpSchoolCalender, and adding or reordering a column on
                // only one side breaks the call. Columns added by name alone are of type string,
                // so every value is stored as text and converted by SQL Server.
                DataTable table = new DataTable();
                table.Columns.Add("Id");
                table.Columns.Add("StaffCategoryId");
                table.Columns.Add("Date");
                table.Columns.Add("Day_Status");
                table.Columns.Add("description");
                table.Columns.Add("TotalWorkingHours");
                table.Columns.Add("PresentMinHours");
                table.Columns.Add("halfDayMinHours");
                table.Columns.Add("AbsentMinHours");
                table.Columns.Add("Intime");
                table.Columns.Add("Outtime");                               
                
                // Id is a running 1-based position within this request, not a stored key. Three
                // entries get Ids 1, 2 and 3, in list order.
                int start = 1;
                foreach (var item in objSchoolCalendarBO.Calendarlist)
                {                    
                            table.Rows.Add(
                                             start,
                                             item.StaffCategoryId,
                                             item.Date,
                                             item.Day_Status,
                                             item.description,
                                             item.TotalWorkingHours,
                                             item.PresentMinHours,
                                             item.halfDayMinHours,
                                             item.AbsentMinHours,
                                             item.Intime,
                                             item.Outtime);
                    start = start + 1;                  
                }

                SpParameters parameter = new SpParameters(RdbmsType.SqlServer);               
                // AddSQL is needed here because a table-valued parameter requires
                // SqlDbType.Structured, which has no DbType counterpart for the Add method used
                // elsewhere.
                parameter.AddSQL("@tpSchoolCalender", SqlDbType.Structured, table, ParameterDirection.Input);                
                parameter.Add("@BranchId", DbType.String, objSchoolCalendarBO.BranchId, ParameterDirection.Input);
                parameter.Add("@CreatedBy", DbType.String, objSchoolCalendarBO.CreatedBy, ParameterDirection.Input);
                
                parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure's rows are not read. Only the output parameters are read back,
                // after this call returns.
                ce.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "SaveUpdateSchoolCalender", parameter);
                string responseCode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));

                objResponseSchoolCalendarBO = new ResponseSchoolCalendarBO();
                objResponseSchoolCalendarBO.responseCode = responseCode;
                objResponseSchoolCalendarBO.responseMessage = responseMessage;


            }
            catch (Exception e)
            {
                
                objResponseSchoolCalendarBO = new ResponseSchoolCalendarBO();
                objResponseSchoolCalendarBO.responseCode = "0";
                objResponseSchoolCalendarBO.responseMessage = e.Message;
                objResponseSchoolCalendarBO.responseObject = null;
                return objResponseSchoolCalendarBO;
            }
            return objResponseSchoolCalendarBO;
        }
        /// <summary>
        /// Reads the calendar for one branch and staff category, optionally limited by a date
        /// range. The result is wrapped as a single SchoolCalendarBO whose Calendarlist holds one
        /// entry per returned row. Every path that does not throw passes the procedure's code and
        /// message through, and RecordCount is either the row count or 0.
        /// </summary>
        public ResponseSchoolCalendarBO GetSchoolCalander(SchoolCalendarBO objSchoolCalendarBO)
        {
            ResponseSchoolCalendarBO objResponseSchoolCalendarBO = null;
            try
            {

                Hashtable ht = new Hashtable();
                string connectionString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor ce = new CommandExecutor(connectionString, true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "CalendarMaster" };

                SpParameters parameter = new SpParameters(RdbmsType.SqlServer);
                parameter.Add("@Branchid", DbType.Int32, objSchoolCalendarBO.BranchId, ParameterDirection.Input);
                parameter.Add("@StaffCategoryId", DbType.Int32, objSchoolCalendarBO.StaffcategoryId, ParameterDirection.Input);
                // The date range is sent only when both ends are present. If either is null or
                // empty, both are sent as NULL. For example, a request with a FromDate but an
                // empty ToDate sends NULL for both, and the procedure applies its own handling of
                // NULL.
                if (string.IsNullOrEmpty(objSchoolCalendarBO.FromDate) || string.IsNullOrEmpty(objSchoolCalendarBO.ToDate))
                {
                    parameter.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    parameter.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    parameter.Add("@FromDate", DbType.String, objSchoolCalendarBO.FromDate, ParameterDirection.Input);
                    parameter.Add("@ToDate", DbType.String, objSchoolCalendarBO.ToDate, ParameterDirection.Input);
                }
                parameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDataSet(CommandType.StoredProcedure, "GetSchoolCalander", ds, tableNames, parameter);
                string responseCode = Convert.ToString(parameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameter.GetOutputParamValue("@Rmessage"));

               
               List<Calendarlist> objCalendarlist = new List<Calendarlist>();
                if (ds != null)
                {
                    // Only a result with exactly one table is mapped. Zero or several tables fall
                    // to the else branch, which returns RecordCount 0 and a null responseObject
                    // but keeps the procedure's code and message.
                    if (ds.Tables.Count == 1)
                    {
                        // Every column is read with Convert.ToString, so a DBNull value becomes an
                        // empty string instead of throwing. A missing column name still throws and
                        // ends in the catch.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objCalendarlist.Add(new Calendarlist()
                            {
                                StaffCategoryId = Convert.ToString(dr["StaffCategoryId"]),
                                StaffCategory = Convert.ToString(dr["StaffCategory"]),
                                BranchId = Convert.ToString(dr["BranchId"]),
                                WeekDayName = Convert.ToString(dr["WeekDayName"]),
                                Date = Convert.ToString(dr["Date"]),
                                Day_Status = Convert.ToString(dr["Day_Status"]),
                                description = Convert.ToString(dr["description"]),
                                TotalWorkingHours = Convert.ToString(dr["TotalWorkingHours"]),
                                PresentMinHours = Convert.ToString(dr["PresentMinHours"]),
                                halfDayMinHours = Convert.ToString(dr["halfDayMinHours"]),
                                AbsentMinHours = Convert.ToString(dr["AbsentMinHours"]),
                                Intime = Convert.ToString(dr["Intime"]),
                                Outtime = Convert.ToString(dr["Outtime"]),
                                CreateOn = Convert.ToString(dr["CreateOn"]),
                                UpdatedOn = Convert.ToString(dr["UpdatedOn"]),                               
                                UpdateCount = Convert.ToString(dr["UpdateCount"])
                            });
                        }
                        // The rows are wrapped in one SchoolCalendarBO, so responseObject has a
                        // single element however many rows there are. With one table but no rows,
                        // it holds one SchoolCalendarBO with an empty Calendarlist, and
                        // RecordCount is 0.
                        objResponseSchoolCalendarBO = new ResponseSchoolCalendarBO();
                        List<SchoolCalendarBO> list = new List<SchoolCalendarBO>();
                        list.Add(
                                 new SchoolCalendarBO
                                 {
                                     Calendarlist = objCalendarlist
                                 }
                            );


                        objResponseSchoolCalendarBO.responseCode = responseCode;
                        objResponseSchoolCalendarBO.responseMessage = responseMessage;
                        objResponseSchoolCalendarBO.RecordCount = ds.Tables[0].Rows.Count;
                        objResponseSchoolCalendarBO.responseObject = list;
                    }

                    else
                    {
                        objResponseSchoolCalendarBO = new ResponseSchoolCalendarBO();
                        objResponseSchoolCalendarBO.responseCode = responseCode;
                        objResponseSchoolCalendarBO.responseMessage = responseMessage;
                        objResponseSchoolCalendarBO.RecordCount = 0;
                        objResponseSchoolCalendarBO.responseObject = null;
                    }
                }
                return objResponseSchoolCalendarBO;
            }
            
            catch (Exception e)
            {
                StackTrace trace = new StackTrace();
                // Any failure, such as a missing HttpContext, a failed connection or a missing
                // column, returns code "0" with the exception message and a null responseObject.
                objResponseSchoolCalendarBO = new ResponseSchoolCalendarBO();
                objResponseSchoolCalendarBO.responseCode = "0";
                objResponseSchoolCalendarBO.responseMessage = e.Message;
                objResponseSchoolCalendarBO.responseObject = null;
                return objResponseSchoolCalendarBO;

            }
        }
        /// <summary>
        /// Not filled by GetSchoolCalander, which builds and returns its own list on each call.
        /// </summary>
        public List<Calendarlist> objCalendarlist = new List<Calendarlist>();
    }
}
