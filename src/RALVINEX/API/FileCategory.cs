/*
 * Reads file categories and saves, removes and reads their schedule times for a branch through SQL
 * Server stored procedures, wrapping every outcome in a ResponseFileCategoryBO. Each method builds
 * its own CommandExecutor from the connection string stored under "ConnectionString" in the
 * application's "Setting" hashtable, so the methods depend on an active HttpContext. The three
 * schedule methods follow one pattern: they add inputs plus the @Rmessage and @Rcode output
 * parameters, fill a DataSet table named "Schedule Master", and, when @Rcode is not "0", map the
 * first table's rows into ScheduleTimeList items held by a single FileCategoryBO. Any exception is
 * caught and returned as responseCode "0" with the exception message. The methods share no working
 * state, so they can be called in any order.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.RALVINEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.RALVINEX.API
{
    /// <summary>
    /// Holds no per-call data: every method keeps its working values in locals, so the one instance
    /// from _getInstance serves all callers.
    /// </summary>
    public class FileCategory
    {

        /// <summary>
        /// One shared instance for the whole application.
        /// </summary>
        private static FileCategory filecategory;
        /// <summary>
        /// Creates the instance on the first read and hands back that same object on every later
        /// read.
        /// </summary>
        public static FileCategory _getInstance
        {
            get
            {
                if (filecategory == null)
                {
                    filecategory = new FileCategory();
                }
                return filecategory;
            }
        }

        List<FileCategoryBO> objCategoryList { get; set; }
        List<ScheduleTimeList> objScheduleTimeList { get; set; }

        /// <summary>
        /// Runs RALVINEX.Proc_GetFileCategory filtered only by BranchId and copies each row into a
        /// FileCategoryBO. Both the found and the empty case report responseCode "1", so only a
        /// caught exception yields "0". Callers distinguish an empty result from a filled one by
        /// RecordCount. For example, three returned rows give RecordCount 3 and a responseObject of
        /// three items.
        /// </summary>
        public ResponseFileCategoryBO GetFileCategoryList(FileCategoryBO objCategoryList)
        {
            DataTable dt = new DataTable();
            ResponseFileCategoryBO obj = new ResponseFileCategoryBO();

            try
            {
                Hashtable htInOutParams = new Hashtable();
                // The lookup sits inside the try block, so a missing HttpContext or a missing
                // "Setting" entry surfaces as responseCode "0" carrying the exception text.
                CommandExecutor cmdStudent = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);

                objSpPara.AddSQL("@BranchId", SqlDbType.Int, objCategoryList.BranchId, ParameterDirection.Input);

                dt = cmdStudent.ExecuteDataTable(CommandType.StoredProcedure, "RALVINEX.Proc_GetFileCategory", objSpPara);

                if (dt.Rows.Count > 0)
                {
                    List<FileCategoryBO> categoryList = new List<FileCategoryBO>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        // A DBNull Id becomes an empty string after ToString, and Convert.ToInt32
                        // then throws, sending the whole call to the catch block instead of
                        // skipping the row.
                        categoryList.Add(new FileCategoryBO
                        {
                            FileId = Convert.ToInt32(dr["Id"].ToString()),
                            FileCategoryCode = Convert.ToString(dr["FileCategoryCode"].ToString()),
                            CategoryName = Convert.ToString(dr["CategoryName"].ToString())
                        });
                    }

                    obj.responseMessage = "File Category Record show";
                    obj.responseCode = "1";
                    obj.RecordCount = dt.Rows.Count;
                    obj.responseObject = categoryList;
                }
                else
                {


                    // Still a success code. responseObject is not assigned here, so it keeps
                    // whatever default ResponseFileCategoryBO gives it.
                    obj.responseMessage = "File Category Not Exist";
                    obj.responseCode = "1";
                    obj.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                obj.responseMessage = ex.Message;
                obj.responseCode = "0";
                obj.RecordCount = 0;
            }
            return obj;
        }


        /// <summary>
        /// Sends the caller's schedule times to [RALVINEX].[SaveScheduleTime] in one call as a
        /// table-valued parameter. It returns the schedule rows that the procedure yields, along
        /// with the procedure's own code and message.
        /// </summary>
        public ResponseFileCategoryBO SaveFileCategorySchedule(FileCategoryBO objCategoryList)
        {
            DataSet ds = new DataSet();
            DataTable tblmodule = new DataTable();
            // The DataTable rows are sent as a structured parameter in column order, CategoryId
            // then ScheduleTime, so the column order here must match the table type the procedure
            // expects.
            tblmodule.Columns.Add("CategoryId");
            tblmodule.Columns.Add("ScheduleTime");
            DataTable dt = new DataTable();
            ResponseFileCategoryBO obj = new ResponseFileCategoryBO();
            try
            {
                Hashtable htInOutParams = new Hashtable();
                CommandExecutor cmdStudent = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = { "Schedule Master" };

                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);


                // A null scheduleTimeLists throws here and ends in the catch block with code "0".
                // An empty list sends an empty table.
                foreach (ScheduleTimeList dr in objCategoryList.scheduleTimeLists)
                {
                    // The FileCategoryCode value goes into the CategoryId column.
                    tblmodule.Rows.Add(dr.FileCategoryCode, dr.CategoryScheduleTime);
                }

                objSpPara.AddSQL("@TimeList", SqlDbType.Structured, tblmodule, ParameterDirection.Input);
                objSpPara.Add("@Action", DbType.String, "Save", ParameterDirection.Input);
                objSpPara.Add("@BranchId", DbType.Int32, objCategoryList.BranchId, ParameterDirection.Input);
                objSpPara.Add("@SchoolId", DbType.Int32, objCategoryList.SchoolId, ParameterDirection.Input);
                objSpPara.Add("@CreatedBy", DbType.Int32, objCategoryList.CreatedBy, ParameterDirection.Input);
                objSpPara.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output parameters, read back after execution. @Rcode decides which branch below
                // runs.
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdStudent.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[RALVINEX].[SaveScheduleTime]", ds, sourceTable, objSpPara);
                List<ScheduleTimeList> objScheduleTimeList = new List<ScheduleTimeList>();

                // @Rcode is an Int16 turned into a string. "0" takes the failure branch, and any
                // other value, for example "1", is passed through unchanged as responseCode.
                string RCode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                if (RCode != "0")
                {
                    if (ds != null)
                    {
                        // Only the first result table is read. Any further tables the procedure
                        // returns are ignored.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objScheduleTimeList.Add(new ScheduleTimeList
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    FileCategoryCode = Convert.ToString(dr["FileCategoryCode"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    CategoryScheduleTime = Convert.ToString(dr["ActivationTime"])
                                });
                            }

                            // Every returned row goes into one FileCategoryBO, so responseObject
                            // holds a single element. RecordCount counts the rows, not the list
                            // elements: four rows give RecordCount 4 and a one-item
                            // responseObject.
                            List<FileCategoryBO> objSchedule = new List<FileCategoryBO>()
                            {
                                new FileCategoryBO
                                {
                                    scheduleTimeLists = objScheduleTimeList
                                }
                            };

                            obj.responseCode = RCode;
                            obj.RecordCount = ds.Tables[0].Rows.Count;
                            obj.responseObject = objSchedule;
                            obj.responseMessage = RMessage;
                        }
                        else
                        {
                            // The procedure succeeded but returned no rows. RecordCount and
                            // responseObject stay at their defaults.
                            obj.responseCode = RCode;
                            obj.responseMessage = RMessage;
                        }
                    }
                }
                else
                {
                    // When @Rcode is "0", the procedure's own message is replaced by this fixed
                    // text.
                    obj.responseMessage = "File Category Not Exist";
                    obj.responseCode = "0";
                    obj.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                obj.responseMessage = ex.Message;
                obj.responseCode = "0";
                obj.RecordCount = 0;
            }
            return obj;
        }


        
        public ResponseFileCategoryBO UpdateFileCategorySchedule(FileCategoryBO objCategoryList)
        {
            DataSet ds = new DataSet();
            ResponseFileCategoryBO obj = new ResponseFileCategoryBO();
            try
            {
                Hashtable htInOutParams = new Hashtable();
                CommandExecutor cmdStudent = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] sourceTable = { "Schedule Master" };

                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);


                objSpPara.Add("@Action", DbType.String, "Delete", ParameterDirection.Input);
                objSpPara.Add("@BranchId", DbType.Int32, objCategoryList.BranchId, ParameterDirection.Input);
                objSpPara.Add("@SchoolId", DbType.Int32, objCategoryList.SchoolId, ParameterDirection.Input);
                // Passed as given. Unlike the read method, an empty code is not turned into DBNull
                // here.
                objSpPara.Add("@FileCategoryCode", DbType.String, objCategoryList.FileCategoryCode, ParameterDirection.Input);
                objSpPara.Add("@CreatedBy", DbType.Int32, objCategoryList.CreatedBy, ParameterDirection.Input);
                objSpPara.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdStudent.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[RALVINEX].[DeleteScheduleTime]", ds, sourceTable, objSpPara);
                List<ScheduleTimeList> objScheduleTimeList = new List<ScheduleTimeList>();

                string RCode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                // The same mapping as the save method: code "0" gives the fixed "File Category Not
                // Exist" reply, and any other code returns the procedure's rows and message.
                if (RCode != "0")
                {
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objScheduleTimeList.Add(new ScheduleTimeList
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    FileCategoryCode = Convert.ToString(dr["FileCategoryCode"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    CategoryScheduleTime = Convert.ToString(dr["ActivationTime"])
                                });
                            }

                            List<FileCategoryBO> objSchedule = new List<FileCategoryBO>()
                            {
                                new FileCategoryBO
                                {
                                    scheduleTimeLists = objScheduleTimeList
                                }
                            };

                            obj.responseCode = RCode;
                            // This is the number of rows returned after the delete, not the number
                            // of rows removed.
                            obj.RecordCount = ds.Tables[0].Rows.Count;
                            obj.responseObject = objSchedule;
                            obj.responseMessage = RMessage;
                        }
                        else
                        {
                            obj.responseCode = RCode;
                            obj.responseMessage = RMessage;
                        }
                    }
                }
                else
                {
                    obj.responseMessage = "File Category Not Exist";
                    obj.responseCode = "0";
                    obj.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                obj.responseMessage = ex.Message;
                obj.responseCode = "0";
                obj.RecordCount = 0;
            }
            return obj;
        }

        /// <summary>
        /// Reads schedule times from [RALVINEX].[GetScheduleTime] for a branch and school,
        /// optionally narrowed to one FileCategoryCode. No CreatedBy or IpAddress is sent because
        /// nothing is written.
        /// </summary>
        public ResponseFileCategoryBO GetFileCategorySchedule(FileCategoryBO objCategoryList)
        {
            DataTable dt = new DataTable();
            ResponseFileCategoryBO obj = new ResponseFileCategoryBO();
            try
            {
                Hashtable htInOutParams = new Hashtable();
                CommandExecutor cmdStudent = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] sourceTable = { "Schedule Master" };

                SpParameters objSpPara = new SpParameters(RdbmsType.SqlServer);

                objSpPara.Add("@Action", DbType.String, "Get", ParameterDirection.Input);
                objSpPara.Add("@BranchId", DbType.Int32, objCategoryList.BranchId, ParameterDirection.Input);
                objSpPara.Add("@SchoolId", DbType.Int32, objCategoryList.SchoolId, ParameterDirection.Input);
                // A null or empty code is sent as SQL NULL, so the procedure receives no category
                // filter rather than an empty-string match.
                if (string.IsNullOrEmpty(objCategoryList.FileCategoryCode))
                {
                    objSpPara.Add("@FileCategoryCode", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    objSpPara.Add("@FileCategoryCode", DbType.String, objCategoryList.FileCategoryCode, ParameterDirection.Input);
                }
                objSpPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                cmdStudent.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[RALVINEX].[GetScheduleTime]", ds, sourceTable, objSpPara);
                List<ScheduleTimeList> objScheduleTimeList = new List<ScheduleTimeList>();

                string RCode = Convert.ToString(objSpPara.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(objSpPara.GetOutputParamValue("@Rmessage"));

                if (RCode != "0")
                {
                    if (ds != null)
                    {
                        // Found rows are wrapped the same way as in the other two schedule
                        // methods: one FileCategoryBO holds every row, and RecordCount equals the
                        // row count.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objScheduleTimeList.Add(new ScheduleTimeList
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    FileCategoryCode = Convert.ToString(dr["FileCategoryCode"]),
                                    CategoryName = Convert.ToString(dr["CategoryName"]),
                                    CategoryScheduleTime = Convert.ToString(dr["ActivationTime"])
                                });
                            }

                            List<FileCategoryBO> objSchedule = new List<FileCategoryBO>()
                            {
                                new FileCategoryBO
                                {
                                    scheduleTimeLists = objScheduleTimeList
                                }
                            };

                            obj.responseCode = RCode;
                            obj.RecordCount = ds.Tables[0].Rows.Count;
                            obj.responseObject = objSchedule;
                            obj.responseMessage = RMessage;
                        }
                        else
                        {
                            // The procedure succeeded with no matching rows. The caller gets its
                            // code and message with the default RecordCount.
                            obj.responseCode = RCode;
                            obj.responseMessage = RMessage;
                        }
                    }
                }
                else
                {
                    obj.responseMessage = "File Category Not Exist";
                    obj.responseCode = "0";
                    obj.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Procedure and connection errors all end here with code "0". The exception
                // message is returned to the caller as responseMessage.
                obj.responseMessage = ex.Message;
                obj.responseCode = "0";
                obj.RecordCount = 0;
            }
            return obj;
        }

    }
}
