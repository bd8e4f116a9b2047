/*
 * Saves event categories, lists the categories of one branch, and records event results, all
 * through SQL Server stored procedures. Each method reads the connection string from the
 * application-wide "Setting" Hashtable, fills an SpParameters set, runs one procedure through
 * CommandExecutor and wraps the outcome in a ResponseEventCategoryBO. Save calls pass the
 * procedure's @Rcode and @Rmessage output values straight back to the caller. Any exception
 * becomes a response with code "0" and the exception text as its message, so a failure looks the
 * same as a procedure that returns 0.
 */
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Web;
using BusinessLayer.CommonClass;

namespace BusinessLayer.RALVINEX.API
{
    public class EventCategory
    {
        /// <summary>
        /// Holds the shared instance; it stays null until _getInstance is first read.
        /// </summary>
        private static EventCategory objectEventCategory;
        /// <summary>
        /// Creates the instance on first access and returns that same object afterwards. The three
        /// methods keep their working data in locals, so callers can share it.
        /// </summary>
        public static EventCategory _getInstance
        {
            get
            {
                if (objectEventCategory == null)
                {
                    objectEventCategory = new EventCategory();
                }
                return objectEventCategory;
            }
        }

        /// <summary>
        /// Sends the branch, id, creator, category name and the caller's IP address to
        /// SaveEventCategory. responseObject is always null, in both the success and the failure
        /// path.
        /// </summary>
        public ResponseEventCategoryBO SaveEventCategory(EventCategoryBO objEventCategoryBO)
        {

            ResponseEventCategoryBO result = null;
            try
            {
                Hashtable settings = new Hashtable();
                // If HttpContext.Current, the "Setting" entry or its "ConnectionString" key is
                // missing, this line throws, and the catch turns that into code "0".
                CommandExecutor DBHelper = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", System.Data.DbType.Int32, objEventCategoryBO.BranchId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Id", System.Data.DbType.Int32, objEventCategoryBO.Id, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", System.Data.DbType.Int32, objEventCategoryBO.CreatedBy, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@CategoryName", System.Data.DbType.String, objEventCategoryBO.CategoryName, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output parameters are seeded with 0 and an empty string. Their values are read
                // back after the procedure runs.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DBHelper.ExecuteDBQuery(CommandType.StoredProcedure, "SaveEventCategory", objSpParameters);

                // Convert.ToString yields an empty string for a null or DBNull output, so the
                // response code can be "" rather than a number.
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                result = new ResponseEventCategoryBO();
                result.responseCode = Rcode;
                result.responseMessage = Rmessage;
                result.responseObject = null;
            }
            catch (Exception ex)
            {

                // The response is rebuilt from scratch, so nothing from a half-filled result leaks
                // into the error response.
                result = new ResponseEventCategoryBO();
                result.responseCode = "0";
                result.responseMessage = ex.Message;
                result.responseObject = null;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Not filled by GetEventCategory, which builds its own list on each call.
        /// </summary>
        public List<EventCategoryList> objEventCategoryList { get; set; }

        /// <summary>
        /// Loads every category row for the given branch from the "CategoryList" table. It wraps
        /// all of them in a single EventCategoryBO inside a one-item list.
        /// </summary>
        public ResponseEventCategoryBO GetEventCategory(EventCategoryBO objEventCategoryBO)
        {
            ResponseEventCategoryBO response = null;
            try
            {
                Hashtable settings = new Hashtable();
                CommandExecutor DBHelper = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] tableNames1 = {"CategoryList"
                                       };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objEventCategoryBO.BranchId, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // tableNames1 names the first result table "CategoryList". The reads below still
                // address it by index 0.
                DBHelper.ExecuteDataSet(CommandType.StoredProcedure, "GetEventCategory", ds, tableNames1, objSpParameters);


                // Both outputs are read, but the response code and message below come from the row
                // count, not from the procedure.
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<EventCategoryList> objEventCategoryList = new List<EventCategoryList>();


                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // UploadDate is kept as text. A DBNull in Id or BranchId makes
                            // Convert.ToInt32 throw, which ends in the catch with code "0".
                            objEventCategoryList.Add(new EventCategoryList()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                UploadDate = Convert.ToString(dr["UploadDate"]),

                            });
                        }
                    }
                    // Even with no rows, responseObject holds one EventCategoryBO whose
                    // EventCategoryList is empty, never a null list.
                    var list = new List<EventCategoryBO>();
                    list.Add(new EventCategoryBO()
                    {
                        EventCategoryList = objEventCategoryList
                    });

                    response = new ResponseEventCategoryBO();
                    response.responseObject = list;

                    // For example, 3 rows give code "1", "Show Record" and RecordCount 3. Zero
                    // rows give code "0" and RecordCount 0.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        response.responseCode = "1";
                        response.responseMessage = "Show Record";
                        response.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        response.responseCode = "0";
                        response.responseMessage = "Record not found";
                        response.RecordCount = 0;
                    }
                }
                else
                {
                    response = new ResponseEventCategoryBO();
                    response.responseCode = "0";
                    response.responseMessage = "Returning value is null";
                    response.responseObject = null;
                    return response;
                }

            }
            catch (Exception ex)
            {
                response = new ResponseEventCategoryBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }


        /// <summary>
        /// Saves results for one event through SaveEventResults. It passes the event id, the
        /// Results and OverAllResult strings, and the staff ids as a table-valued parameter.
        /// </summary>
        public ResponseEventCategoryBO SaveEventResult(EventCategoryBO objEventCategoryBO)
        {

            ResponseEventCategoryBO result = null;
            try
            {
                Hashtable settings = new Hashtable();
                CommandExecutor DBHelper = new CommandExecutor(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();

                DataTable empDt = new DataTable();
                // The column is added without a type, so it defaults to string. SQL Server matches
                // it by position to the table type's column.
                empDt.Columns.Add("StaffId");
                // A null StaffIdListEvent throws here and returns code "0". An empty list sends an
                // empty table.
                foreach (StaffIdListEvent BO in objEventCategoryBO.StaffIdListEvent)
                {
                    empDt.Rows.Add(BO.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@EventId", System.Data.DbType.Int32, objEventCategoryBO.EventId, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@Results", System.Data.DbType.String, objEventCategoryBO.Results, System.Data.ParameterDirection.Input);
                objSpParameters.Add("@OverAllResult", System.Data.DbType.String, objEventCategoryBO.OverAllResult, System.Data.ParameterDirection.Input);
                // SqlDbType.Structured sends empDt as a table-valued parameter. That is why AddSQL
                // is used here rather than the DbType-based Add.
                objSpParameters.AddSQL("@StaffIdListEvent", SqlDbType.Structured, empDt, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                DBHelper.ExecuteDBQuery(CommandType.StoredProcedure, "SaveEventResults", objSpParameters);

                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // As in SaveEventCategory, the procedure's outputs become the response code and
                // message, and responseObject stays null.
                result = new ResponseEventCategoryBO();
                result.responseCode = Rcode;
                result.responseMessage = Rmessage;
                result.responseObject = null;
            }
            catch (Exception ex)
            {

                // Failures here, including a bad connection string or a procedure error, are
                // reported only through the exception message with code "0".
                result = new ResponseEventCategoryBO();
                result.responseCode = "0";
                result.responseMessage = ex.Message;
                result.responseObject = null;
                return result;
            }
            return result;
        }
    }
}
