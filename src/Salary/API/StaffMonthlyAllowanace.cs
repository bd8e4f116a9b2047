/*
 * Salary allowance data access for one staff member and month, through SQL Server stored
 * procedures. One method turns the request's earning and deduction lists into two DataTables,
 * sends them as table-valued parameters to Salary.AssignMonthlySalaryToStaff, and returns only the
 * procedure's @Rcode and @Rmessage output values. The other calls
 * Salary.GetStaffSalaryAllownanceByMonthId, reads its first result set as earnings and its second
 * as deductions, and returns both lists in a single response item. Both read the connection string
 * from the web application's Setting table, so they need a current HTTP context, and both turn any
 * exception into a response with code "0" and the exception message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Salary.BO;
using dal;
using System.Linq;
using System.Web;
using BusinessLayer.CommonClass;
using Newtonsoft.Json;
using System.Diagnostics;
namespace BusinessLayer.Salary.API
{
    /// <summary>
    /// Reached through _getInstance, which creates one instance on first access and returns that
    /// same object afterwards; the two methods keep all their working data in locals.
    /// </summary>
    public class StaffMonthlyAllowanace
    {
        private static StaffMonthlyAllowanace objStaffMonthlyAllowanace;
        public static StaffMonthlyAllowanace _getInstance
        {
            get
            {
                if (objStaffMonthlyAllowanace == null)
                {
                    objStaffMonthlyAllowanace = new StaffMonthlyAllowanace();
                }

                return objStaffMonthlyAllowanace;
            }
        }
        /// <summary>
        /// Saves one staff member's monthly allowances. Both EarningAllowancesList and
        /// DeductionAllowancesList must be non-null, because a null list throws inside the try and
        /// comes back as code "0"; empty lists are still sent as empty tables. On success
        /// RecordCount is 0 and responseObject is null, so the result lies only in responseCode and
        /// responseMessage.
        /// </summary>
        public ResponseStaffMonthlyAllowanaceBO AssignMonthlySalaryToStaff(StaffMonthlyAllowanaceBO objStaffMonthlyAllowanaceBO)
        {
            ResponseStaffMonthlyAllowanaceBO objResponse = null;
            try
            {
                Hashtable hstOutput = new Hashtable();
                // The connection string comes from the Hashtable stored under
                // Application["Setting"]. Outside a request HttpContext.Current is null, and the
                // exception that follows is returned as code "0".
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataTable dtEarningAllowancesList = new DataTable();

                // The table goes into a structured parameter, which SQL Server matches to the
                // table type by column position, so the order id, fixed amount, percentage must
                // match that type. Columns added by name only default to string, so each value is
                // stored as text and converted on the server.
                dtEarningAllowancesList.Columns.Add("EarningAllowancesId");
                dtEarningAllowancesList.Columns.Add("EarningAllowancesFixAmount");
                dtEarningAllowancesList.Columns.Add("EarningAllowancesPercentage");


                DataTable dtDeductionAllowancesList = new DataTable();

                // The deduction table reuses the Earning column names. Because matching is by
                // position, the second and third columns carry the deduction fixed amount and
                // percentage.
                dtDeductionAllowancesList.Columns.Add("DeductionAllowancesId");
                dtDeductionAllowancesList.Columns.Add("EarningAllowancesFixAmount");
                dtDeductionAllowancesList.Columns.Add("EarningAllowancesPercentage");


                // Each request item becomes one row, in list order.
                foreach (var item in objStaffMonthlyAllowanaceBO.EarningAllowancesList)
                {
                    dtEarningAllowancesList.Rows.Add(item.EarningAllowancesId, item.EarningAllowancesFixAmount, item.EarningAllowancesPercentage);
                }
                foreach (var item in objStaffMonthlyAllowanaceBO.DeductionAllowancesList)
                {
                    dtDeductionAllowancesList.Rows.Add(item.DeductionAllowancesId, item.DeductionAllowancesFixAmount, item.DeductionAllowancesPercentage);
                }

                DataSet dataSet = new DataSet();
                string[] tableName = { "AppSettingList" };

                SpParameters objDbParams = new SpParameters(RdbmsType.SqlServer);                
                objDbParams.Add("@BranchId", System.Data.DbType.Int32, objStaffMonthlyAllowanaceBO.BranchId, System.Data.ParameterDirection.Input);               
                objDbParams.Add("@CreatedBy", System.Data.DbType.Int32, objStaffMonthlyAllowanaceBO.CreatedBy, System.Data.ParameterDirection.Input);
                objDbParams.Add("@StaffId", System.Data.DbType.Int32, objStaffMonthlyAllowanaceBO.StaffId, System.Data.ParameterDirection.Input);
                objDbParams.Add("@MonthId", System.Data.DbType.Int32, objStaffMonthlyAllowanaceBO.MonthId, System.Data.ParameterDirection.Input);
                objDbParams.Add("@MonthName", System.Data.DbType.String, objStaffMonthlyAllowanaceBO.MonthName, System.Data.ParameterDirection.Input);
                objDbParams.AddSQL("@EarningAllowancesList", System.Data.SqlDbType.Structured, dtEarningAllowancesList, System.Data.ParameterDirection.Input);
                objDbParams.AddSQL("@DeductionAllowancesList", System.Data.SqlDbType.Structured, dtDeductionAllowancesList, System.Data.ParameterDirection.Input);

                objDbParams.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                // The output parameters start as 0 and empty; after execution they hold the
                // procedure's status code and message, which are read back below.
                objDbParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objDbParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                // No rows are read from this call; only the output parameters are used.
                commandExecutor.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "Salary.AssignMonthlySalaryToStaff", objDbParams);

                // Convert.ToString turns the boxed code into text, so for example 1 becomes "1"; a
                // null value would give an empty string.
                string responseCode = System.Convert.ToString(objDbParams.GetOutputParamValue("@Rcode"));
                string responseMessage = System.Convert.ToString(objDbParams.GetOutputParamValue("@Rmessage"));
                objResponse = new ResponseStaffMonthlyAllowanaceBO();
                objResponse.RecordCount = 0;
                objResponse.responseCode = responseCode;
                objResponse.responseMessage = responseMessage;
                objResponse.responseObject = null;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objResponse = new ResponseStaffMonthlyAllowanaceBO();
                // Exceptions from any step above, including building the tables, end up here as
                // code "0" with the exception text as the message.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }
        public List<StaffEarningAllowancesList> objStaffEarningAllowancesList { get; set; }
        public List<StaffDeductionAllowancesList> objStaffDeductionAllowancesList { get; set; }

        /// <summary>
        /// Loads one staff member's earning and deduction allowances for a month. It sends the
        /// branch, staff and month ids, fills two named tables from the procedure's result sets,
        /// and maps each row with NULL columns given defaults. It returns one
        /// StaffMonthlyAllowanaceBO that holds both lists.
        /// </summary>
        public ResponseStaffMonthlyAllowanaceBO GetStaffSalaryAllownanceByMonthId(StaffMonthlyAllowanaceBO objStaffMonthlyAllowanaceBO)
        {
            ResponseStaffMonthlyAllowanaceBO objResponse = null;
            try
            {
                Hashtable hstOutput = new Hashtable();
                CommandExecutor commandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dataSet = new DataSet();
                // Result sets are assigned to these names in order: the first becomes EarningList
                // (Tables[0]) and the second DeductionList (Tables[1]).
                string[] tableName = { "EarningList", "DeductionList" };

                SpParameters objDbParams = new SpParameters(RdbmsType.SqlServer);
                objDbParams.Add("@BranchId", System.Data.DbType.Int32, objStaffMonthlyAllowanaceBO.BranchId, System.Data.ParameterDirection.Input);
                objDbParams.Add("@StaffId", System.Data.DbType.Int32, objStaffMonthlyAllowanaceBO.StaffId, System.Data.ParameterDirection.Input);
                objDbParams.Add("@MonthId", System.Data.DbType.Int32, objStaffMonthlyAllowanaceBO.MonthId, System.Data.ParameterDirection.Input);

                objDbParams.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                objDbParams.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);

                commandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Salary.GetStaffSalaryAllownanceByMonthId", dataSet, tableName, objDbParams);

                // The output values are read after the data set is filled, so they reflect the
                // finished procedure call.
                string responseCode = System.Convert.ToString(objDbParams.GetOutputParamValue("@Rcode"));
                string responseMessage = System.Convert.ToString(objDbParams.GetOutputParamValue("@Rmessage"));

                List<StaffEarningAllowancesList> objStaffEarningAllowancesList = new List<StaffEarningAllowancesList>();
                List<StaffDeductionAllowancesList> objStaffDeductionAllowancesList = new List<StaffDeductionAllowancesList>();

                if (dataSet != null)
                {
                    if (dataSet.Tables.Count > 0)
                    {
                        // Each earnings row becomes one item. A database NULL is replaced before
                        // conversion by 0 for numbers and "" for text, so for example a NULL
                        // percentage yields 0.0 rather than an exception.
                        foreach (DataRow dr in dataSet.Tables[0].Rows)
                        {
                            objStaffEarningAllowancesList.Add(new StaffEarningAllowancesList()
                            {
                                Id = Convert.ToInt32(dr["Id"] is DBNull ? 0 : dr["Id"]),
                                EarningAllowancesId = Convert.ToInt32(dr["EarningAllowancesId"] is DBNull ? 0 : dr["EarningAllowancesId"]),
                                AllowancesName = Convert.ToString(dr["AllowancesName"] is DBNull ? "" : dr["AllowancesName"]),
                                CreateDate = Convert.ToString(dr["CreateDate"] is DBNull ? "" : dr["CreateDate"]),
                                EarningAllowancesFixAmount = Convert.ToDouble(dr["EarningAllowancesFixAmount"] is DBNull ? 0 : dr["EarningAllowancesFixAmount"]),
                                EarningAllowancesPercentage = Convert.ToDouble(dr["EarningAllowancesPercentage"] is DBNull ? 0 : dr["EarningAllowancesPercentage"])
                            });
                        }
                    }
                    if (dataSet.Tables.Count > 0)
                    {
                        // The second result set is read as deductions, with the same NULL
                        // defaults. The guard above only checks that at least one table exists, so
                        // when only one table comes back, the Tables[1] access throws and is
                        // reported as code "0".
                        foreach (DataRow dr in dataSet.Tables[1].Rows)
                        {
                            objStaffDeductionAllowancesList.Add(new StaffDeductionAllowancesList()
                            {
                                Id = Convert.ToInt32(dr["Id"] is DBNull ? 0 : dr["Id"]),
                                DeductionAllowancesId = Convert.ToInt32(dr["DeductionAllowancesId"] is DBNull ? 0 : dr["DeductionAllowancesId"]),
                                AllowancesName = Convert.ToString(dr["AllowancesName"] is DBNull ? "" : dr["AllowancesName"]),
                                CreateDate = Convert.ToString(dr["CreateDate"] is DBNull ? "" : dr["CreateDate"]),
                                DeductionAllowancesFixAmount = Convert.ToDouble(dr["DeductionAllowancesFixAmount"] is DBNull ? 0 : dr["DeductionAllowancesFixAmount"]),
                                DeductionAllowancesPercentage = Convert.ToDouble(dr["DeductionAllowancesPercentage"] is DBNull ? 0 : dr["DeductionAllowancesPercentage"])
                            });
                        }
                    }
                    // Both lists go into a single StaffMonthlyAllowanaceBO, so on this path
                    // responseObject holds one item even when both lists are empty.
                    objResponse = new ResponseStaffMonthlyAllowanaceBO();
                    List<StaffMonthlyAllowanaceBO> objStaffMonthlyAllowanaces = new List<StaffMonthlyAllowanaceBO>();
                    objStaffMonthlyAllowanaces.Add(new StaffMonthlyAllowanaceBO()
                    {
                        StaffEarningAllowancesList = objStaffEarningAllowancesList,
                        StaffDeductionAllowancesList = objStaffDeductionAllowancesList
                    });
                    // RecordCount is the total number of rows across both result sets; for
                    // example, 3 earnings and 2 deductions give 5.
                    objResponse.RecordCount = (dataSet.Tables[0].Rows.Count) + (dataSet.Tables[1].Rows.Count);
                    objResponse.responseCode = responseCode;
                    objResponse.responseMessage = responseMessage;
                    objResponse.responseObject = objStaffMonthlyAllowanaces;
                }
                else
                {
                    // Fallback response with code "0", a fixed message and no data.
                    objResponse = new ResponseStaffMonthlyAllowanaceBO();
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "No record exist";
                    objResponse.responseObject = null;
                }


            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                objResponse = new ResponseStaffMonthlyAllowanaceBO();
                // Any failure, including a missing HTTP context or a missing column in a result
                // row, is returned as code "0" with the exception message.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }
    }
}
