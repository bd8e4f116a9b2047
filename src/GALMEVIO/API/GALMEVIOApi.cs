/*
 * Exposes three lazily created shared-instance classes that turn request objects into SQL Server
 * stored-procedure calls and package the results into response objects. Each method reads the
 * connection string from the application-level "Setting" hashtable of the current HTTP context. It
 * builds an SpParameters list of inputs plus the @Rcode and @Rmessage outputs, runs the procedure
 * through CommandExecutor.ExecuteDataSet, and copies the output values and the first result table
 * into the response. The category and head methods send all four actions to one procedure each,
 * choosing which parameters get values from the lower-cased Action string, and also keep the
 * mapped rows on their shared instance. Exceptions inside the methods are caught and reported as
 * responseCode "0" with the exception message instead of being rethrown.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using BusinessLayer.CommonClass;

namespace BusinessLayer.GALMEVIO.API
{
    #region In Charge Work Report API 18-07-2023

    /// <summary>
    /// Runs the staff-incharge report and staff assignment procedures. It keeps no fields besides
    /// its shared instance, so calls do not affect one another through it.
    /// </summary>
    public class InchargeWiseReport
    {
        /// <summary>
        /// Backing field for the shared instance; it is null until _getInstance is first read.
        /// </summary>
        private static InchargeWiseReport objectInchargeWiseReport;
        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// </summary>
        public static InchargeWiseReport _getInstance
        {
            get
            {
                if (objectInchargeWiseReport == null)
                {
                    objectInchargeWiseReport = new InchargeWiseReport();
                }
                return objectInchargeWiseReport;
            }
        }
        public ResponseInchargeWiseReportBO GetInchargeWiseReport(InchargeWiseReportBO objInchargeWiseReportBO)

        {

            var response = new ResponseInchargeWiseReportBO();
            // Stays empty when the table has no rows, so the caller then gets one item whose
            // dtasstring is an empty string and a RecordCount of 0.
            string jsondata = string.Empty;
            try
            {

                DataSet dsdata = new DataSet();
                Hashtable HstParam = new Hashtable();
                // The connection string comes from a Hashtable stored under "Setting" in
                // application state, so this only works during an HTTP request. With no current
                // context the lookup throws, and the catch below returns code "0".
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // Names the table filled into dsdata; the code below reads it by index 0, not by
                // this name.
                string[] DatasetTablename = { "InchargeWiseReport" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@BranchId", DbType.Int32, objInchargeWiseReportBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@InchargeId", DbType.Int32, objInchargeWiseReportBO.InchargeId, ParameterDirection.Input);
                // @Rmessage and @Rcode are outputs whose values the procedure sets; they are read
                // back after ExecuteDataSet returns.
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Fills dsdata with the procedure's result set and populates the output
                // parameters; a database error throws into the catch.
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.InchargeWiseReport", dsdata, DatasetTablename, objSpParameters);
                // Convert.ToString turns the Int16 output into text, so a code of 1 becomes "1",
                // and a null or DBNull value becomes an empty string.
                var Rcode = System.Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var Rmsg = System.Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                if (dsdata != null)
                {
                    if (dsdata.Tables[0].Rows.Count > 0)
                    {
                        // Formatting.None yields a single-line JSON array with one object per row,
                        // keyed by column name.
                        jsondata = JsonConvert.SerializeObject(dsdata.Tables[0], Formatting.None);


                    }
                    // This list always holds a single item; the whole table travels in its
                    // dtasstring field.
                    List<InchargeWiseReportBO> objInchargeWiseReportboList = new List<InchargeWiseReportBO>();
                    objInchargeWiseReportboList.Add(new InchargeWiseReportBO
                    {
                        dtasstring = jsondata
                    });
                    response.responseCode = Rcode;
                    // Row count of the first table, which is 0 when the procedure returned no
                    // rows.
                    response.RecordCount = dsdata.Tables[0].Rows.Count;
                    response.responseObject = objInchargeWiseReportboList;
                    response.responseMessage = Rmsg;

                }




            }


            catch (Exception ex)
            {
                // On an exception the caller gets code "0" and the exception text in place of the
                // procedure's values.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;

            }
            // Returned in every case: the fields come from the procedure on success and from the
            // catch otherwise.
            return response;

        }

        public ResponseInchargeWiseReportBO AssignStaffToStaffIncharge(InchargeWiseReportBO objInchargeWiseReportBO)
        {

            string jsondata = string.Empty;
            try
            {

                Hashtable HstParam = new Hashtable();
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsdata = new DataSet();
                string[] DatasetTablename = { "Assign" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@BranchId", DbType.Int32, objInchargeWiseReportBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffInchargeId", DbType.Int32, objInchargeWiseReportBO.StaffInchargeId, ParameterDirection.Input);
                // StaffId and CreatedBy are sent as text, unlike the integer branch and incharge
                // ids.
                objSpParameters.Add("@StaffId", DbType.String, objInchargeWiseReportBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.String, objInchargeWiseReportBO.CreatedBy, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The outcome reaches the caller only through the two output parameters read next.
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.AssignStaffToStaffInchargeProc", dsdata, DatasetTablename, objSpParameters);

                var Rcode = System.Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var Rmsg = System.Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                return new ResponseInchargeWiseReportBO { responseCode = Rcode, responseMessage = Rmsg, responseObject = null };

            }


            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // On an exception the response carries code "0" and the exception message.
                return new ResponseInchargeWiseReportBO { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }


        }



    }

    #endregion

    #region Income Expense Category API
    /// <summary>
    /// Saves, updates, gets and deletes income/expense categories through one stored procedure.
    /// Because the instance is shared, objIncomeExpenseCategoryList is shared by every caller and
    /// reflects the latest call that reached the mapping step.
    /// </summary>
    public class IncomeExpenseCategory
    {
        private static IncomeExpenseCategory incomeExpenseCategory;
        public static IncomeExpenseCategory _getInstance
        {
            get
            {
                if (incomeExpenseCategory == null)
                {
                    incomeExpenseCategory = new IncomeExpenseCategory();
                }
                return incomeExpenseCategory;
            }
        }
        /// <summary>
        /// After a call reaches the result mapping, this refers to the same list placed in the
        /// response, so it holds that call's rows. A call that fails earlier leaves the previous
        /// list in place.
        /// </summary>
        public List<IncomeExpenseCategoryList> objIncomeExpenseCategoryList
        {
            get;
            set;
        }
        public ResponseIncomeExpenseCategoryBO SaveUpdateGetIncomeExpenseCategory(IncomeExpenseCategoryBO objIncomeExpenseCategoryBO)
        {
            var response = new ResponseIncomeExpenseCategoryBO();
            try
            {
                DataSet getParameterMasterFinancialHead = new DataSet();
                DataTable routesDataTable = new DataTable();
                Hashtable HstParam = new Hashtable();
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsAPI = new DataSet();
                string[] DatasetTablename = { "Fee Group" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objIncomeExpenseCategoryBO.Action, ParameterDirection.Input);

                // These defaults are used when the request list is empty: zeros and empty strings
                // reach the procedure, and an empty isActive maps to 0.
                string CategoryName = "", isActive = "";
                int BranchId = 0, CategoryId = 0, CreatedBy = 0;

                // Each of the four branches adds the same named inputs (@CategoryId, @BranchId,
                // @CategoryName, @CreatedBy, @IsActive, @ipAddress) and fills the ones an action
                // has no value for with DBNull.
                if (objIncomeExpenseCategoryBO.Action.ToLower() == "save")
                {
                    // Every pass overwrites the locals, so when the list has several entries only
                    // the last entry's values are sent.
                    foreach (IncomeExpenseCategoryList financial in objIncomeExpenseCategoryBO.incomeExpenseCategoryList)
                    {
                        BranchId = financial.BranchId;                        
                        CategoryId = financial.CategoryId;
                        CategoryName = financial.CategoryName;
                        isActive = financial.IsActive;
                        CreatedBy = financial.CreatedBy;
                    }
                    // Save sends no category id (DBNull), even if the request carries one.
                    objSpParameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryName", DbType.String, CategoryName, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // "Active" in any letter case becomes 1, and anything else, such as "Inactive"
                    // or "1", becomes 0. A null IsActive throws here and ends in the catch.
                    if (isActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    // The requester's IP address from CommonMethods is sent with every known
                    // action.
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseCategoryBO.Action.ToLower() == "update")
                {
                    // Update takes all five fields from the last list entry and sends the category
                    // id given in the request.
                    foreach (IncomeExpenseCategoryList financial in objIncomeExpenseCategoryBO.incomeExpenseCategoryList)
                    {
                        CategoryName = financial.CategoryName;
                        BranchId = financial.BranchId;
                        isActive = financial.IsActive;
                        CreatedBy = financial.CreatedBy;
                        CategoryId = financial.CategoryId;
                    }
                    objSpParameters.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryName", DbType.String, CategoryName, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    if (isActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseCategoryBO.Action.ToLower() == "get")
                {
                    // Get uses only BranchId from the request; the id, name, creator and status go
                    // as DBNull.
                    foreach (IncomeExpenseCategoryList financial in objIncomeExpenseCategoryBO.incomeExpenseCategoryList)
                    {
                        BranchId = financial.BranchId;
                    }
                    objSpParameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseCategoryBO.Action.ToLower() == "delete")
                {
                    // Delete needs only the branch and category ids; the other inputs are DBNull.
                    foreach (IncomeExpenseCategoryList financial in objIncomeExpenseCategoryBO.incomeExpenseCategoryList)
                    {
                        BranchId = financial.BranchId;                        
                        CategoryId = financial.CategoryId;
                    }
                    objSpParameters.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                // The output parameters are added after the action-specific inputs, once for every
                // action.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills dsAPI from the procedure. All four actions read its first table, so a
                // save, update or delete is also judged by the rows it returns.
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetIncomeExpenseCategory", dsAPI, DatasetTablename, objSpParameters);
                // Read after execution; these values reach the caller only when at least one row
                // comes back.
                var ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var Responsemsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // Created before the row check so objIncomeExpenseCategoryList is reset to an
                // empty list even when nothing is returned.
                List<IncomeExpenseCategoryList> categoryRows = new List<IncomeExpenseCategoryList>();
                objIncomeExpenseCategoryList = categoryRows;
                if (dsAPI != null)
                {
                    if (dsAPI.Tables[0].Rows.Count > 0)
                    {
                        // Each column is converted directly. A DBNull in BranchId, CategoryId or
                        // CreatedBy makes Convert.ToInt32 throw, and the call then returns code
                        // "0", while the shared list keeps the rows added before the failure. A
                        // DBNull in a string column becomes an empty string.
                        foreach (DataRow dr in dsAPI.Tables[0].Rows)
                        {
                            categoryRows.Add(new IncomeExpenseCategoryList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),                                
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"])
                            });
                        }
                        // All rows are wrapped in a single IncomeExpenseCategoryBO. For example, 4
                        // rows give responseObject[0].incomeExpenseCategoryList with 4 entries and
                        // RecordCount 4.
                        List<IncomeExpenseCategoryBO> objincomeExpenseCategoryBOList = new List<IncomeExpenseCategoryBO>();
                        objincomeExpenseCategoryBOList.Add(new IncomeExpenseCategoryBO
                        {
                            incomeExpenseCategoryList = categoryRows
                        });
                        response.responseCode = ResponseCode;
                        response.responseMessage = Responsemsg;
                        response.RecordCount = dsAPI.Tables[0].Rows.Count;
                        response.responseObject = objincomeExpenseCategoryBOList;
                    }
                    else
                    {
                        // With no rows, the procedure's @Rcode and @Rmessage are dropped and
                        // replaced by code "0" and this fixed text, the same code used for
                        // exceptions.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Exceptions, including a null request list in the foreach, give code "0" with the
                // exception message; RecordCount and responseObject are not assigned here.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
    }
    #endregion

    #region Income And Expense Head API
    /// <summary>
    /// Follows the same pattern as IncomeExpenseCategory for income/expense heads, calling
    /// Fee.AddUpdateGetIncomeExpenseHead with the extra ModeId and CategoryId inputs. Its shared
    /// objIncomeExpenseHeadList likewise holds the rows of the latest call that reached the mapping
    /// step.
    /// </summary>
    public class IncomeExpenseHead
    {
        private static IncomeExpenseHead incomeExpenseHead;
        public static IncomeExpenseHead _getInstance
        {
            get
            {
                if (incomeExpenseHead == null)
                {
                    incomeExpenseHead = new IncomeExpenseHead();
                }
                return incomeExpenseHead;
            }
        }
        public List<IncomeExpenseHeadList> objIncomeExpenseHeadList
        {
            get;
            set;
        }
        /// <summary>
        /// Builds the parameter set from Action, runs the head procedure and maps each first-table
        /// row into IncomeExpenseHeadList objects. The Action handling, the IsActive rule, the
        /// last-entry loops and the "0" code for no rows or exceptions all match the category
        /// method.
        /// </summary>
        public ResponseIncomeExpenseHeadBO SaveUpdateGetIncomeExpenseHead(IncomeExpenseHeadBO objIncomeExpenseHeadBO)
        {
            var response = new ResponseIncomeExpenseHeadBO();
            try
            {
                DataSet getParameterMasterFinancialHead = new DataSet();
                DataTable routesDataTable = new DataTable();
                Hashtable HstParam = new Hashtable();
                CommandExecutor objCmdExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsAPI = new DataSet();
                string[] DatasetTablename = { "Fee Group" };
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objIncomeExpenseHeadBO.Action, ParameterDirection.Input);

                string HeadName = "", isActive = "";
                // ModeId and CategoryId stay 0 unless a branch copies them from the request.
                int BranchId = 0, HeadId = 0, CreatedBy = 0, ModeId = 0, CategoryId = 0;

                // Each of the four branches adds @ModeId, @CategoryId, @HeadId, @HeadName,
                // @BranchId, @CreatedBy, @IsActive and @ipAddress, using DBNull for several inputs
                // depending on the action.
                if (objIncomeExpenseHeadBO.Action.ToLower() == "save")
                {
                    // Save copies mode, category, branch, name, status and creator from the last
                    // list entry; HeadId is read but sent as DBNull.
                    foreach (IncomeExpenseHeadList financial in objIncomeExpenseHeadBO.incomeExpenseHeadList)
                    {
                        BranchId = financial.BranchId;
                        ModeId = financial.ModeId;
                        CategoryId = financial.CategoryId;                        
                        HeadId = financial.HeadId;
                        HeadName = financial.HeadName;
                        isActive = financial.IsActive;
                        CreatedBy = financial.CreatedBy;
                    }
                    objSpParameters.Add("@ModeId", DbType.Int32, ModeId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@HeadName", DbType.String, HeadName, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Same rule as for categories: only "active" in any letter case yields 1.
                    if (isActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseHeadBO.Action.ToLower() == "update")
                {
                    // Update copies name, branch, status, creator and head id from the last list
                    // entry.
                    foreach (IncomeExpenseHeadList financial in objIncomeExpenseHeadBO.incomeExpenseHeadList)
                    {
                        HeadName = financial.HeadName;
                        BranchId = financial.BranchId;
                        isActive = financial.IsActive;
                        CreatedBy = financial.CreatedBy;
                        HeadId = financial.HeadId;
                    }
                    objSpParameters.Add("@ModeId", DbType.Int32, ModeId, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@HeadId", DbType.Int32, HeadId, ParameterDirection.Input);
                    objSpParameters.Add("@HeadName", DbType.String, HeadName, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    if (isActive.ToLower() == "active")
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseHeadBO.Action.ToLower() == "get")
                {
                    // Get reads only BranchId from the request. The category filter sent is the
                    // local CategoryId, which is 0 here, while mode, head, name, creator and
                    // status are DBNull.
                    foreach (IncomeExpenseHeadList financial in objIncomeExpenseHeadBO.incomeExpenseHeadList)
                    {
                        BranchId = financial.BranchId;
                    }
                    objSpParameters.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, CategoryId, ParameterDirection.Input);
                    objSpParameters.Add("@HeadId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@HeadName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                else if (objIncomeExpenseHeadBO.Action.ToLower() == "delete")
                {
                    foreach (IncomeExpenseHeadList financial in objIncomeExpenseHeadBO.incomeExpenseHeadList)
                    {
                        BranchId = financial.BranchId;
                        HeadId = financial.HeadId;
                    }
                    // Delete sends only the branch and head ids; every other input is DBNull.
                    objSpParameters.Add("@ModeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CategoryId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@HeadId", DbType.Int32, HeadId, ParameterDirection.Input);
                    objSpParameters.Add("@HeadName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills dsAPI; as with categories, every action's result is judged by the rows in
                // the first table.
                objCmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetIncomeExpenseHead", dsAPI, DatasetTablename, objSpParameters);
                var ResponseCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                var Responsemsg = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<IncomeExpenseHeadList> headRows = new List<IncomeExpenseHeadList>();
                // Reset to the new empty list before the row check, so once execution succeeds the
                // shared property does not keep an earlier call's rows.
                objIncomeExpenseHeadList = headRows;
                if (dsAPI != null)
                {
                    if (dsAPI.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsAPI.Tables[0].Rows)
                        {
                            // ModeId, CategoryId, HeadId, BranchId and CreatedBy must be non-null
                            // in every row. A DBNull makes Convert.ToInt32 throw, and the call
                            // returns code "0", leaving the rows mapped so far in
                            // objIncomeExpenseHeadList.
                            headRows.Add(new IncomeExpenseHeadList
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                ModeId = Convert.ToInt32(dr["ModeId"]),
                                HeadId = Convert.ToInt32(dr["HeadId"]),
                                HeadName = Convert.ToString(dr["HeadName"]),
                                CreatedBy = Convert.ToInt32(dr["CreatedBy"]),
                                IsActive = Convert.ToString(dr["IsActive"]),
                                CreatedOn = Convert.ToString(dr["CreatedOn"])
                            });
                        }
                        // One IncomeExpenseHeadBO wraps all rows. For example, 2 rows give
                        // responseObject[0].incomeExpenseHeadList with 2 entries and RecordCount
                        // 2.
                        List<IncomeExpenseHeadBO> objincomeExpenseHeadBOList = new List<IncomeExpenseHeadBO>();
                        objincomeExpenseHeadBOList.Add(new IncomeExpenseHeadBO
                        {
                            incomeExpenseHeadList = headRows
                        });
                        response.responseCode = ResponseCode;
                        response.responseMessage = Responsemsg;
                        response.RecordCount = dsAPI.Tables[0].Rows.Count;
                        response.responseObject = objincomeExpenseHeadBOList;
                    }
                    else
                    {
                        // With no rows, the procedure's code and message are replaced by "0" and
                        // this text.
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Exceptions, including a null Action or request list, end here with code "0" and
                // the exception message.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }
    }
    #endregion
}
