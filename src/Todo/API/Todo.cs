using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.Todo.BO;
using dal;
using Newtonsoft.Json;
using System.Configuration;
using static BusinessLayer.Todo.BO.TodoBO;
using System.Globalization;


namespace BusinessLayer.Todo.API
{
    public class Todo
    {
        /// <summary>
        /// The single instance is created lazily on first access and shared by every caller in the
        /// application domain. Each call builds its result lists locally, so concurrent requests
        /// do not fill the list properties below on this shared object.
        /// </summary>
        private static Todo todo;
        public static Todo _getInstance
        {
            get
            {
                if (todo == null)
                {
                    todo = new Todo();
                }
                return todo;
            }
        }

        /// <summary>
        /// Not filled: each call builds its own list, so the shared instance holds no call's rows.
        /// </summary>
        public List<TodoWork> objTodoworklist { get; set; }
        public List<StaffAssignedTodoList> objStaffAssignedTodoList { get; set; }

        /// <summary>
        /// AddUpdateDeactivateWork (Add Update And Deactivate the Work)
        /// </summary>
        /// <param name="objTodoBO"></param>
        /// <returns>ResponseTodoBO</returns>
        public ResponseTodoBO AddUpdateDeactivateWork(TodoBO objTodoBO)
        {
            // Created outside the try so that the catch can still write its error code and message
            // into this same object, which is then the one returned.
            ResponseTodoBO objResponseTodoBOManager = new ResponseTodoBO();
            try
            {
                Hashtable htSqlTranCollection = new Hashtable();
                // Needs a live request: outside one HttpContext.Current is null, and the resulting
                // NullReferenceException ends in the catch as code "0". A missing "Setting" entry
                // or connection string fails the same way once it is used.
                Hashtable objAppSettings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecutor = new CommandExecutor((string)objAppSettings["ConnectionString"], true);

                DataSet objPageConfigDataSet = new DataSet();
                // These names are handed to ExecuteDataSet for the result tables; the mapping
                // further down reads Tables[0] by index and never by these names.
                string[] strTableNames = { "Student Master", "Subject Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Action is sent exactly as given, while the branches compare its ToLower form, so
                // "New" and "new" choose the same parameter set. A null Action throws at the first
                // ToLower and returns code "0". An Action that matches none of the four branches
                // sends only @Action and the two output parameters.
                objSpParameters.Add("@Action", DbType.String, objTodoBO.Action, ParameterDirection.Input);
                if (objTodoBO.Action.ToLower() == "new")
                {
                    // new: sends the work text, branch and creator, and sends @UpdatedBy and
                    // @WorkId as database NULL since no existing row is addressed.
                    objSpParameters.Add("@Work", DbType.String, objTodoBO.Work, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, objTodoBO.CreatedBy, ParameterDirection.Input);
                    // The caller's IP from CommonMethods.GetIPAddress goes with all four actions,
                    // get included.
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@WorkId", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTodoBO.Action.ToLower() == "update")
                {
                    // update: addresses an existing row through @WorkId and records @UpdatedBy,
                    // with @CreatedBy sent as NULL so it is not supplied on change.
                    objSpParameters.Add("@Work", DbType.String, objTodoBO.Work, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@WorkId", DbType.String, objTodoBO.WorkId, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.Int32, objTodoBO.UpdatedBy, ParameterDirection.Input);
                }
                else if (objTodoBO.Action.ToLower() == "deactivate")
                {
                    // deactivate: only the branch, @WorkId and the IP carry values; @Work,
                    // @CreatedBy and @UpdatedBy are sent as NULL.
                    objSpParameters.Add("@Work", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@WorkId", DbType.String, objTodoBO.WorkId, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTodoBO.Action.ToLower() == "get")
                {
                    // get sends exactly the same values as deactivate, so the procedure can tell
                    // the two apart only through @Action.
                    objSpParameters.Add("@Work", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@WorkId", DbType.String, objTodoBO.WorkId, ParameterDirection.Input);
                    objSpParameters.Add("@UpdatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // Output parameters the procedure fills with a result code and message; they hold
                // values only after ExecuteDataSet has run and are read back through
                // GetOutputParamValue.
                objSpParameters.Add("@Rcode", DbType.Int16, Convert.ToInt32(0), ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure and fills objPageConfigDataSet with its result sets in the
                // order the procedure returns them.
                cmdexecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.AddUpdateDeleteWork", objPageConfigDataSet, strTableNames, objSpParameters);

                //Return Output Params
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Code and message are copied into the response before the rows are looked at, so
                // they are returned even when no rows come back. Convert.ToString turns a null or
                // DBNull output value into an empty string.
                objResponseTodoBOManager.responseMessage = Rmessage;
                objResponseTodoBOManager.responseCode = Rcode;

                List<TodoWork> objTodoworklist = new List<TodoWork>();
                if (objPageConfigDataSet != null)
                {
                    // Indexing Tables[0] throws when the procedure returned no result set at all,
                    // and the catch reports that as code "0".
                    if (objPageConfigDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objPageConfigDataSet.Tables[0].Rows)
                        {
                            // Every column is read through Convert: a NULL in an Int32 column such
                            // as WorkId or CreatedBy throws InvalidCastException and fails the
                            // whole call, while a NULL text column becomes an empty string. A
                            // column missing from the result throws ArgumentException, so these
                            // names must match what the procedure selects.
                            objTodoworklist.Add(new TodoWork
                            {
                                WorkId = Convert.ToInt32(row["WorkId"]),
                                BranchId = Convert.ToInt32(row["Branchid"]),
                                Work = Convert.ToString(row["Work"]),
                                CreatedBy = Convert.ToInt32(row["CreatedBy"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                IpAddress = Convert.ToString(row["IpAddress"]), 
                               
                                

                            });
                        }
                        List<TodoBO> lstTodoBO = new List<TodoBO>();
                        lstTodoBO.Add(new TodoBO()
                        {

                            Todoworklist = objTodoworklist,



                        });
                        objResponseTodoBOManager.responseCode = Rcode;
                        objResponseTodoBOManager.RecordCount = objPageConfigDataSet.Tables[0].Rows.Count;
                        objResponseTodoBOManager.responseObject = lstTodoBO;
                    }
                    else
                    {
                        // With no rows, responseObject is null rather than an empty list, unlike
                        // AddUpdateAssignWork, so callers of this method must check for null.
                        objResponseTodoBOManager.responseObject = null;
                        objResponseTodoBOManager.responseCode = Rcode;
                        objResponseTodoBOManager.RecordCount = 0;
                        objResponseTodoBOManager.responseMessage = Rmessage;
                    }
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // Only the code and message are replaced here; fields set earlier in the try, such
                // as RecordCount, keep whatever value they had reached.
                objResponseTodoBOManager.responseCode = Convert.ToString(0);
                objResponseTodoBOManager.responseMessage = e.Message;
            }
            return objResponseTodoBOManager;
        }

        /// <summary>
        /// Sends staff work assignments as a table-valued parameter ("insertupdate") or reads the
        /// assignments of a branch and staff member ("get") through valbefen.AddUpdateAssignWork.
        /// </summary>
        public ResponseTodoBO AddUpdateAssignWork(TodoBO objTodoBO)
        {
            ResponseTodoBO objResponseTodoBOManager = new ResponseTodoBO();
            try
            {
                // TableValuedParameter for particular columns
                DataTable insertUpdateTVPTable = new DataTable();
                // Columns added without a type are string columns, so each value below is stored
                // as text. The order BranchId, StaffId, WorkId, AssignStatus, CreatedBy,
                // AssignWorkId has to follow the table type on the server, because a structured
                // parameter built from a DataTable is matched by column position.
                insertUpdateTVPTable.Columns.Add("BranchId");
                insertUpdateTVPTable.Columns.Add("StaffId");
                insertUpdateTVPTable.Columns.Add("WorkId");
                insertUpdateTVPTable.Columns.Add("AssignStatus");
                insertUpdateTVPTable.Columns.Add("CreatedBy");
                insertUpdateTVPTable.Columns.Add("AssignWorkId");

                // A null AssignTodoList throws here and the call returns code "0"; an empty list
                // sends an empty table. The table is filled for both actions, so a "get" call also
                // sends any items the list holds.
                foreach (AssignTodoList item in objTodoBO.AssignTodoList)
                {
                    insertUpdateTVPTable.Rows.Add(item.BranchId, item.StaffId, item.WorkId, item.AssignStatus, item.CreatedBy, item.AssignWorkId);
                }

                // End
                Hashtable htSqlTranCollection = new Hashtable();
                Hashtable objAppSettings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecutor = new CommandExecutor((string)objAppSettings["ConnectionString"], true);

                DataSet objPageConfigDataSet = new DataSet();
                string[] strTableNames = { "Student Master", "Subject Master" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objTodoBO.Action, ParameterDirection.Input);
                if (objTodoBO.Action.ToLower() == "get")
                {
                    // get reads by @BranchId and @StaffId and sends @IpAddress as NULL; only
                    // "insertupdate" records the caller's IP.
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StaffId", DbType.Int32, objTodoBO.StaffId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@insertUpdateAssignWork", System.Data.SqlDbType.Structured, insertUpdateTVPTable, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objTodoBO.Action.ToLower() == "insertupdate")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StaffId", DbType.Int32, objTodoBO.StaffId, ParameterDirection.Input);
                    objSpParameters.AddSQL("@insertUpdateAssignWork", System.Data.SqlDbType.Structured, insertUpdateTVPTable, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, Convert.ToInt32(0), ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // As in the other methods, an Action other than the two handled sends only @Action
                // and the output parameters.
                cmdexecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.AddUpdateAssignWork", objPageConfigDataSet, strTableNames, objSpParameters);

                //Return Output Params
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objResponseTodoBOManager.responseMessage = Rmessage;
                objResponseTodoBOManager.responseCode = Rcode;

                List<StaffAssignedTodoList> objStaffAssignedTodoList = new List<StaffAssignedTodoList>();
                if (objPageConfigDataSet != null)
                {
                    
                    if (objPageConfigDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objPageConfigDataSet.Tables[0].Rows)
                        {
                            // Same conversion rules as the work list above: a NULL in
                            // AssignWorkId, BranchId, StaffId, AssignStatus or WorkId throws, and
                            // NULL text becomes an empty string.
                            objStaffAssignedTodoList.Add(new StaffAssignedTodoList
                            {
                                AssignWorkId = Convert.ToInt32(row["AssignWorkId"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                AssignedBy = Convert.ToString(row["AssignedBy"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                Work = Convert.ToString(row["Work"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                AssignStatus = Convert.ToInt32(row["AssignStatus"]),
                                WorkId = Convert.ToInt32(row["WorkId"])
                            });
                        }
                    }
                    List<TodoBO> lstTodoBO = new List<TodoBO>();

                    lstTodoBO.Add(new TodoBO()
                    {
                        StaffAssignedTodoList = objStaffAssignedTodoList,

                    });
                    objResponseTodoBOManager.responseCode = Rcode;
                    objResponseTodoBOManager.RecordCount = objPageConfigDataSet.Tables[0].Rows.Count;
                    objResponseTodoBOManager.responseObject = lstTodoBO;
                }
                else
                {
                    objResponseTodoBOManager = new ResponseTodoBO();
                    objResponseTodoBOManager.responseCode = Convert.ToString(0);
                    objResponseTodoBOManager.responseMessage = "Returning value is null";
                    objResponseTodoBOManager.responseObject = null;
                    return objResponseTodoBOManager;
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                objResponseTodoBOManager.responseCode = Convert.ToString(0);
                objResponseTodoBOManager.responseMessage = e.Message;
            }
            return objResponseTodoBOManager;
        }
        public List<AssignworkEntry> objAssignedWorkEntryList { get; set; }
        public List<AssignworkEntry> objAssignedWorkEntry { get; set; }
        public ResponseTodoBO AddUpdateAssignedWorkEntry(TodoBO objTodoBO)
        {
            ResponseTodoBO objResponseTodoBOManager = new ResponseTodoBO();
            try
            {
                // TableValuedParameter for particular columns
                DataTable AssignedWorkEntryTVP = new DataTable();
                // Untyped, therefore string, columns in the positional order BranchId,
                // WorkStatusId, StaffId, WorkId, Status, Remarks that the server's table type has
                // to follow.
                AssignedWorkEntryTVP.Columns.Add("BranchId");
                AssignedWorkEntryTVP.Columns.Add("WorkStatusId");
                AssignedWorkEntryTVP.Columns.Add("StaffId");
                AssignedWorkEntryTVP.Columns.Add("WorkId");
                AssignedWorkEntryTVP.Columns.Add("Status");
                AssignedWorkEntryTVP.Columns.Add("Remarks");

                // A null AssignedWorkEntryList throws and returns code "0"; the table is filled
                // for both actions, including the read.
                foreach (AssignworkEntry item in objTodoBO.AssignedWorkEntryList)
                {
                    AssignedWorkEntryTVP.Rows.Add(item.BranchId, item.WorkStatusId, item.StaffId, item.WorkId, item.Status, item.Remarks);
                }
                // End
                Hashtable htSqlTranCollection = new Hashtable();
                Hashtable objAppSettings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecutor = new CommandExecutor((string)objAppSettings["ConnectionString"], true);

                DataSet objPageConfigDataSet = new DataSet();
                // The two result sets read below are Tables[0], the per-work entries, and
                // Tables[1], the rows mapped into AssignedWorkEntry.
                string[] strTableNames = { "AssignedWorkEntryList", "AssignedWorkEntryMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objTodoBO.Action, ParameterDirection.Input);
                if (objTodoBO.Action.ToLower() == "getassignedwork")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StaffId", DbType.Int32, objTodoBO.StaffId, ParameterDirection.Input);
                    // @Date is passed on as the caller's string without parsing, so its format is
                    // whatever the procedure accepts, whereas GetToDoReportDateWise reformats its
                    // dates first.
                    objSpParameters.Add("@Date", DbType.String, objTodoBO.Date, ParameterDirection.Input);
                    objSpParameters.Add("@Remark", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.AddSQL("@AssignedWorkEntryTVP", System.Data.SqlDbType.Structured, AssignedWorkEntryTVP, ParameterDirection.Input);
                    objSpParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    // On a read, @Remark, @IpAddress and @CreatedBy go as NULL. @CreatedBy is
                    // declared as a string parameter here, while AddUpdateDeactivateWork declares
                    // it Int32.
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if(objTodoBO.Action.ToLower() == "insertupdate")
                {
                    objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@StaffId", DbType.Int32, objTodoBO.StaffId, ParameterDirection.Input);
                    objSpParameters.Add("@Date", DbType.String, objTodoBO.Date, ParameterDirection.Input);
                    objSpParameters.Add("@Remark", DbType.String, objTodoBO.Remark, ParameterDirection.Input);
                    objSpParameters.AddSQL("@AssignedWorkEntryTVP", System.Data.SqlDbType.Structured, AssignedWorkEntryTVP, ParameterDirection.Input);
                    // Only the write records the caller's IP, the remark and the creator.
                    objSpParameters.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objTodoBO.CreatedBy, ParameterDirection.Input);
                }
             
                objSpParameters.Add("@Rcode", DbType.Int16, Convert.ToInt32(0), ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdexecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.AssignedWorkEntry", objPageConfigDataSet, strTableNames, objSpParameters);

                //Return Output Params
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                objResponseTodoBOManager.responseMessage = Rmessage;
                objResponseTodoBOManager.responseCode = Rcode;

                List<AssignworkEntry> objAssignedWorkEntryList = new List<AssignworkEntry>();
                List<AssignworkEntry> objAssignedWorkEntry = new List<AssignworkEntry>();
                if (objPageConfigDataSet != null)
                {
                    // Tables[0] maps entries that carry the staff name, work text, WorkRemarks and
                    // the numeric WorkStatusId and Status, which throw if NULL.
                    if (objPageConfigDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objPageConfigDataSet.Tables[0].Rows)
                        {
                            objAssignedWorkEntryList.Add(new AssignworkEntry
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                WorkId = Convert.ToInt32(row["WorkId"]),
                                Work = Convert.ToString(row["Work"]),
                                Date = Convert.ToString(row["Date"]),
                                CreatedOn = Convert.ToString(row["CreatedOn"]),
                                WorkRemarks = Convert.ToString(row["WorkRemarks"]),
                                WorkStatusId = Convert.ToInt32(row["WorkStatusId"]),
                                Status = Convert.ToInt32(row["Status"])
                            });
                        }
                    }
                    // Tables[1] must exist even when it has no rows; a procedure that returns only
                    // one result set makes this line throw and the call report code "0".
                    if (objPageConfigDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in objPageConfigDataSet.Tables[1].Rows)
                        {
                            // The second set's Remarks column lands in MasterRemarks, keeping it
                            // apart from the WorkRemarks read from the first set.
                            objAssignedWorkEntry.Add(new AssignworkEntry
                            {
                                WorkStatusId = Convert.ToInt32(row["WorkStatusId"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                Date = Convert.ToString(row["Date"]),
                                MasterRemarks = Convert.ToString(row["Remarks"]),
                            });
                        }
                    }
                    List<TodoBO> lstTodoBO = new List<TodoBO>();

                    lstTodoBO.Add(new TodoBO()
                    {
                        AssignedWorkEntryList = objAssignedWorkEntryList,
                        AssignedWorkEntry = objAssignedWorkEntry
                    });
                    objResponseTodoBOManager.responseCode = Rcode;
                    // RecordCount counts only the first result set; for example 4 entry rows plus
                    // 1 row in the second set give RecordCount 4.
                    objResponseTodoBOManager.RecordCount = objPageConfigDataSet.Tables[0].Rows.Count;
                    objResponseTodoBOManager.responseObject = lstTodoBO;
                }
                else
                {
                    objResponseTodoBOManager = new ResponseTodoBO();
                    objResponseTodoBOManager.responseCode = Convert.ToString(0);
                    objResponseTodoBOManager.responseMessage = "Returning value is null";
                    objResponseTodoBOManager.responseObject = null;
                    return objResponseTodoBOManager;
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                objResponseTodoBOManager.responseCode = Convert.ToString(0);
                objResponseTodoBOManager.responseMessage = e.Message;
            }
            return objResponseTodoBOManager;
        }

        public List<ToDoReportDetail> objToDoReportDetail { get; set; }

        public ResponseTodoBO GetToDoReport(TodoBO objTodoBO)
        {
            ResponseTodoBO objResponseBOManager = new ResponseTodoBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable htSqlTranCollection = new Hashtable();
                Hashtable objAppSettings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecutor = new CommandExecutor((string)objAppSettings["ConnectionString"], true);

                DataSet objPageConfigDataSet = new DataSet();
                string[] strTableNames = { "BranchMaster" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                // The date is passed on as the caller's string, unparsed.
                objSpParameters.Add("@Date", DbType.String, objTodoBO.Date, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, Convert.ToInt32(0), ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdexecutor.ExecuteDataSet(CommandType.StoredProcedure, "[valbefen].[TodoReport]", objPageConfigDataSet, strTableNames, objSpParameters);

                //Return Output Params
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                // Nothing is copied into the response before the row check, so code and message
                // are set only in the two branches below.
                List<ToDoReportDetail> objToDoReportDetail = new List<ToDoReportDetail>();

                if (objPageConfigDataSet != null)
                {
                    if (objPageConfigDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objPageConfigDataSet.Tables[0].Rows)
                        {
                            // StaffID is read as a string here, while every other mapping in this
                            // class reads StaffId as Int32. The four counters and WorkStatusId
                            // throw on NULL.
                            objToDoReportDetail.Add(new ToDoReportDetail
                            {
                                StaffName = Convert.ToString(row["StaffName"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                StaffID = Convert.ToString(row["StaffID"]),
                                Date = Convert.ToString(row["Date"]),
                                WorkStatusId = Convert.ToInt32(row["WorkStatusId"]),
                                TotalWorkAssigned = Convert.ToInt32(row["TotalWorkAssigned"]),
                                Pending = Convert.ToInt32(row["Pending"]),
                                Done = Convert.ToInt32(row["Done"]),
                                NotDone = Convert.ToInt32(row["NotDone"]),
                                MasterRemarks = Convert.ToString(row["MasterRemarks"])
                            });
                        }

                        List<TodoBO> lstTodoBO = new List<TodoBO>();
                        lstTodoBO.Add(new TodoBO()
                        {

                            ToDoReportDetail = objToDoReportDetail

                        });
                        // With rows, the procedure's own code and message are returned together
                        // with the wrapped list.
                        objResponseBOManager.responseCode = Rcode;
                        objResponseBOManager.responseMessage = Rmessage;
                        objResponseBOManager.RecordCount = objPageConfigDataSet.Tables[0].Rows.Count;
                        objResponseBOManager.responseObject = lstTodoBO;
                    }
                    else
                    {
                        // With no rows, the procedure's code and message are dropped: the response
                        // carries code "0", a fixed message and RecordCount 0, and responseObject
                        // is left unset.
                        objResponseBOManager.responseMessage = "Record not exist in database";
                        objResponseBOManager.RecordCount = 0;
                        objResponseBOManager.responseCode = Convert.ToString(0);
                    }
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                objResponseBOManager.responseCode = Convert.ToString(0);
                objResponseBOManager.responseMessage = e.Message;
            }
            return objResponseBOManager;
        }

        public List<ToDoReportSingleStaff> objToDoReportSingleStaff { get; set; }
        public List<SchoolMasterList> objSchoolMasterList { get; set; }
        public ResponseTodoBO ToDoReportSingleStaff(TodoBO objTodoBO)
        {
            ResponseTodoBO objResponseBOManager = new ResponseTodoBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable htSqlTranCollection = new Hashtable();
                Hashtable objAppSettings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecutor = new CommandExecutor((string)objAppSettings["ConnectionString"], true);

                DataSet objPageConfigDataSet = new DataSet();
                string[] strTableNames = { "BranchMaster", "BranchId" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@WorkStatusId", DbType.Int32, objTodoBO.WorkStatusId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objTodoBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, Convert.ToInt32(0), ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Both result sets are needed: Tables[0] holds the work rows and Tables[1] the
                // branch rows, and a missing set throws in the mapping below.
                cmdexecutor.ExecuteDataSet(CommandType.StoredProcedure, "[valbefen].[ToDoWorkReportSingleStaff]", objPageConfigDataSet, strTableNames, objSpParameters);

                //Return Output Params
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<SchoolMasterList> objSchoolMasterList = new List<SchoolMasterList>();
                List<ToDoReportSingleStaff> objToDoReportSingleStaff = new List<ToDoReportSingleStaff>();
                if (objPageConfigDataSet != null)
                {
                    if (objPageConfigDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objPageConfigDataSet.Tables[0].Rows)
                        {
                            // StaffId, WorkId, WorkStatusId and Status throw on NULL; the remark
                            // and name columns become empty strings instead.
                            objToDoReportSingleStaff.Add(new ToDoReportSingleStaff
                            {
                                StaffName = Convert.ToString(row["StaffName"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                WorkId = Convert.ToInt32(row["WorkId"]),
                                Date = Convert.ToString(row["Date"]),
                                WorkStatusId = Convert.ToInt32(row["WorkStatusId"]),
                                Work = Convert.ToString(row["Work"]),
                                Status = Convert.ToInt32(row["Status"]),
                                MasterRemarks = Convert.ToString(row["MasterRemarks"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),


                            });
                        }
                    }

                    // As with Tables[0], the second result set must be present even when empty, or
                    // this index throws and the call returns code "0".
                    if (objPageConfigDataSet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow rows in objPageConfigDataSet.Tables[1].Rows)
                        {
                            // Every branch field, BranchId included, is read with
                            // Convert.ToString, so a NULL column becomes an empty string and this
                            // mapping never throws on NULL values.
                            objSchoolMasterList.Add(new SchoolMasterList
                            {
                                BranchId = Convert.ToString(rows["BranchId"]),
                                DisplayBranchName = Convert.ToString(rows["DisplayBranchName"]),
                                BranchCode = Convert.ToString(rows["BranchCode"]),
                                MobileNo1 = Convert.ToString(rows["MobileNo1"]),
                                MobileNo2 = Convert.ToString(rows["MobileNo2"]),
                                AddressLine1 = Convert.ToString(rows["AddressLine1"]),
                                AddressLine2 = Convert.ToString(rows["AddressLine2"]),
                                SocityName = Convert.ToString(rows["SocityName"]),
                                AffilatedBy = Convert.ToString(rows["AffilatedBy"]),
                                AffiliationNo = Convert.ToString(rows["AffiliationNo"]),
                                SchoolCode = Convert.ToString(rows["SchoolCode"]),
                                EmailId = Convert.ToString(rows["EmailId"]),
                                WebsiteUrl = Convert.ToString(rows["WebsiteUrl"]),
                                BranchLogo = Convert.ToString(rows["BranchLogo"]),
                                Palace = Convert.ToString(rows["Palace"]),
                                Releasingdate = Convert.ToString(rows["Releasingdate"]),
                                TeacherSignaturePath = Convert.ToString(rows["TeacherSignaturePath"])

                            });
                        }
                    }



                    List<TodoBO> lstTodoBO = new List<TodoBO>();

                    lstTodoBO.Add(new TodoBO()
                    {
                        ToDoReportSingleStaff = objToDoReportSingleStaff,
                        SchoolMasterList = objSchoolMasterList

                    });
                    objResponseBOManager.responseCode = Rcode;
                    objResponseBOManager.responseMessage = Rmessage;
                    // RecordCount counts only Tables[0], so a response can carry branch details
                    // while reporting RecordCount 0.
                    objResponseBOManager.RecordCount = objPageConfigDataSet.Tables[0].Rows.Count;
                    objResponseBOManager.responseObject = lstTodoBO;
                }
                else
                {
                    objResponseBOManager.responseMessage = "Record not exist in database";
                    objResponseBOManager.RecordCount = 0;
                    objResponseBOManager.responseCode = Convert.ToString(0);
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                objResponseBOManager.responseCode = Convert.ToString(0);
                objResponseBOManager.responseMessage = e.Message;
            }
            return objResponseBOManager;
        }

        public ResponseClass<ToDoReportSingleStaff> GetToDoReportDateWise(TodoBO objTodoBO)
        {
            ResponseTodoBO objResponseBOManager = new ResponseTodoBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable htSqlTranCollection = new Hashtable();
                Hashtable objAppSettings = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                CommandExecutor cmdexecutor = new CommandExecutor((string)objAppSettings["ConnectionString"], true);

                DataSet objPageConfigDataSet = new DataSet();
                string[] strTableNames = { "ToDo Report List" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // The procedure receives @Action, while the result mapping below does not depend
                // on it.
                objSpParameters.Add("@Action", DbType.String, objTodoBO.Action, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objTodoBO.FromDate))
                {
                    // The date has to be exactly two-digit day, two-digit month and four-digit
                    // year joined by dashes; ParseExact with the invariant culture rejects
                    // anything else, such as slashes, with a FormatException that the catch
                    // returns as code "0". A valid value is rewritten with the same parts in
                    // year-month-day order, dd-MM-yyyy becoming yyyy-MM-dd, and sent as a string.
                    objSpParameters.Add("@FromDate", DbType.String, DateTime.ParseExact(objTodoBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                
                }
                else
                {
                    // A null or empty date goes as NULL typed as Date, while a present one goes as
                    // a formatted String, under the same parameter name either way.
                    objSpParameters.Add("@FromDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objTodoBO.ToDate))
                {
                    // Same parsing and reformatting rule as @FromDate.
                    objSpParameters.Add("@ToDate", DbType.String, DateTime.ParseExact(objTodoBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), ParameterDirection.Input);
                
                }
                else
                {
                    objSpParameters.Add("@ToDate", DbType.Date, DBNull.Value, ParameterDirection.Input);
                }
                // StaffId is sent as given; the dates are the only inputs that are reformatted.
                objSpParameters.Add("@StaffId", DbType.Int32, objTodoBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, Convert.ToInt32(0), ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmdexecutor.ExecuteDataSet(CommandType.StoredProcedure, "Valbefen.GetToDoReportDateWise", objPageConfigDataSet, strTableNames, objSpParameters);

                //Return Output Params
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<ToDoReportSingleStaff> objToDoReportSingleStaff = new List<ToDoReportSingleStaff>();

                if (objPageConfigDataSet != null)
                {
                    if (objPageConfigDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in objPageConfigDataSet.Tables[0].Rows)
                        {
                            // Same conversion rules as elsewhere: the four Int32 columns throw on
                            // NULL, and the text columns become empty strings.
                            objToDoReportSingleStaff.Add(new ToDoReportSingleStaff
                            {
                                Date = Convert.ToString(row["Date"]),
                                StaffId = Convert.ToInt32(row["StaffId"]),
                                StaffName = Convert.ToString(row["StaffName"]),
                                DesignationName = Convert.ToString(row["DesignationName"]),
                                WorkId = Convert.ToInt32(row["WorkId"]),
                                Work = Convert.ToString(row["Work"]),
                                WorkStatusId = Convert.ToInt32(row["WorkStatusId"]),
                                Status = Convert.ToInt32(row["Status"]),
                                MasterRemarks = Convert.ToString(row["MasterRemarks"]),
                                Remarks = Convert.ToString(row["Remarks"]),

                            });
                        }
                    }


                    // With rows, the procedure's message and code are returned with the list and
                    // its row count. With none, the fixed message "Record not found" goes out with
                    // the procedure's Rcode, a count of 0 and a null list.
                    if (objPageConfigDataSet.Tables[0].Rows.Count > 0)
                    {
                        return new ResponseClass<ToDoReportSingleStaff>(Rmessage, Rcode, objPageConfigDataSet.Tables[0].Rows.Count, objToDoReportSingleStaff);
                    }
                    return new ResponseClass<ToDoReportSingleStaff>("Record not found", Rcode, 0, null);
                   
                   
                }
                else
                {
                    return new ResponseClass<ToDoReportSingleStaff>("Returning value is null", "0", 0, null);
                 
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // Any failure, including a date that fails ParseExact or a missing connection
                // setting, returns code "0" with the exception message, a count of 0 and a null
                // list.
                return new ResponseClass<ToDoReportSingleStaff>(e.Message, "0", 0, null);
            }
           
        }

    }
}
