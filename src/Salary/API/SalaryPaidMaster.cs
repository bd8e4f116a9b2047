/*
 * Records a staff member's monthly salary payment and reads back a month's salary slip data by
 * calling SQL Server stored procedures through the dal CommandExecutor. CreateStaffSalary sends
 * the payment's amounts, attendance counts and paid date as scalar parameters to
 * Salary.CreateStaffSalary and returns only the output code and message. GetStaffSalary calls
 * Salary.GetStaffSalary for a branch, staff member and month, expects three result sets (the
 * salary summary, its earning components and its deduction components), and maps each into its own
 * list. Both methods read the connection string from the web application's "Setting" hashtable and
 * report any exception as code "0" with the exception text.
 */
using BusinessLayer.Salary.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Web;
using dal;
using Newtonsoft.Json;
using System.Data.SqlClient;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Salary.API
{
    /// <summary>
    /// Holds no per-call state; each method builds its own executor and parameters, so calls
    /// through the shared _getInstance object do not see each other's data.
    /// </summary>
    public class SalaryPaidMaster
    {
        private static SalaryPaidMaster objectSalaryPaidMaster;
        /// <summary>
        /// Same unlocked lazy singleton pattern.
        /// </summary>
        public static SalaryPaidMaster _getInstance
        {
            get
            {
                if (objectSalaryPaidMaster == null)
                {
                    objectSalaryPaidMaster = new SalaryPaidMaster();
                }
                return objectSalaryPaidMaster;
            }
        }
        public ResponseSalaryPaidMasterBO CreateStaffSalary(SalaryPaidMasterBO objSalaryPaidMasterBO)
        {
            ResponseSalaryPaidMasterBO response = null;
            try
            {
                // HttpContext.Current exists only inside a web request, so calling this elsewhere
                // throws and is turned into code "0" by the catch block.
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);

                // Parameters are matched to the procedure by name, so the order of these Add calls
                // does not matter, but each name must match the procedure's parameter exactly.
                sp.Add("@Remarks", DbType.String, objSalaryPaidMasterBO.Remarks, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objSalaryPaidMasterBO.BranchId, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, objSalaryPaidMasterBO.StaffId, ParameterDirection.Input);
                sp.Add("@CreatedBy", DbType.Int32, objSalaryPaidMasterBO.CreatedBy, ParameterDirection.Input);
                sp.Add("@MonthName", DbType.String, objSalaryPaidMasterBO.MonthName, ParameterDirection.Input);
                sp.Add("@MonthId", DbType.Int32, objSalaryPaidMasterBO.MonthId, ParameterDirection.Input);
                // All money amounts and the security percentage are sent as DbType.Double; the
                // procedure's own column types decide any rounding on storage.
                sp.Add("@TotalEarningAllowancesAmount", DbType.Double, objSalaryPaidMasterBO.TotalEarningAllowancesAmount, ParameterDirection.Input);
                sp.Add("@TotalDeductionAllowancesAmount", DbType.Double, objSalaryPaidMasterBO.TotalDeductionAllowancesAmount, ParameterDirection.Input);
                sp.Add("@SecurityPercentage", DbType.Double, objSalaryPaidMasterBO.SecurityPercentage, ParameterDirection.Input);
                sp.Add("@SecurityAmount", DbType.Double, objSalaryPaidMasterBO.SecurityAmount, ParameterDirection.Input);
                sp.Add("@SecurityAmountReturn", DbType.Double, objSalaryPaidMasterBO.SecurityAmountReturn, ParameterDirection.Input);
                sp.Add("@OverTimeAmount", DbType.Double, objSalaryPaidMasterBO.OverTimeAmount, ParameterDirection.Input);
                sp.Add("@AdvanceGiven", DbType.Double, objSalaryPaidMasterBO.AdvanceGiven, ParameterDirection.Input);
                sp.Add("@AdvanceReturn", DbType.Double, objSalaryPaidMasterBO.AdvanceReturn, ParameterDirection.Input);
                sp.Add("@Fine", DbType.Double, objSalaryPaidMasterBO.Fine, ParameterDirection.Input);
                sp.Add("@TotalPaidSalaryAmount", DbType.Double, objSalaryPaidMasterBO.TotalPaidSalaryAmount, ParameterDirection.Input);
                sp.Add("@TotalDeductionAmount", DbType.Double, objSalaryPaidMasterBO.TotalDeductionAmount, ParameterDirection.Input);
                sp.Add("@PaidAmount", DbType.Double, objSalaryPaidMasterBO.PaidAmount, ParameterDirection.Input);
                sp.Add("@Balance", DbType.Double, objSalaryPaidMasterBO.Balance, ParameterDirection.Input);
                sp.Add("@PaidType", DbType.String, objSalaryPaidMasterBO.PaidType, ParameterDirection.Input);
                // Attendance figures and overtime hours are sent as whole numbers through
                // DbType.Int32.
                sp.Add("@TotalAttendance", DbType.Int32, objSalaryPaidMasterBO.TotalAttendance, ParameterDirection.Input);
                sp.Add("@TotalPersent", DbType.Int32, objSalaryPaidMasterBO.TotalPersent, ParameterDirection.Input);
                sp.Add("@TotalAbsent", DbType.Int32, objSalaryPaidMasterBO.TotalAbsent, ParameterDirection.Input);
                sp.Add("@TotalHalfDay", DbType.Int32, objSalaryPaidMasterBO.TotalHalfDay, ParameterDirection.Input);
                sp.Add("@TotalOverTimeHours", DbType.Int32, objSalaryPaidMasterBO.TotalOverTimeHours, ParameterDirection.Input);
                // PaidDate must be a day-month-year string with dashes and two-digit day and
                // month; it is reformatted to year-month-day for the procedure, and any other
                // shape throws FormatException before the procedure runs.
                DateTime paidDt = DateTime.ParseExact(objSalaryPaidMasterBO.PaidDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                sp.Add("@PaidDate", DbType.String, paidDt.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The initial 0 and empty string are overwritten by the procedure; only their
                // direction and type matter here.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without reading result rows; the only data
                // taken back are the two output parameters.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "Salary.CreateStaffSalary", sp);

                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // The response is created only after the call succeeds, so on the normal path it
                // carries exactly the procedure's code and message.
                response = new ResponseSalaryPaidMasterBO();

                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any exception becomes code "0" with its message, the same code the catch in
                // GetStaffSalary uses.
                response = new ResponseSalaryPaidMasterBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }

            return response;
        }
        public List<SalaryReport> objSalaryReport { get; set; }
        public List<EarningCpmponent> objEarningCpmponent { get; set; }
        public List<DeductionCpmponent> objDeductionCpmponent { get; set; }
        /// <summary>
        /// Looks up the salary record for one BranchId, StaffId and MonthId and returns it as a
        /// single SalaryPaidMasterBO holding three lists: the summary rows, the earning components
        /// and the deduction components.
        /// </summary>
        public ResponseSalaryPaidMasterBO GetStaffSalary(SalaryPaidMasterBO objSalaryPaidMasterBO)
        {
            ResponseSalaryPaidMasterBO _response = null;
            try
            {
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // These three names label the result sets in the order the procedure returns them,
                // and the code below reads them back by position as Tables[0], Tables[1] and
                // Tables[2].
                string[] tables = { "StaffSalaryList", "EarningList", "DeductionList" };

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objSalaryPaidMasterBO.BranchId, ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, objSalaryPaidMasterBO.StaffId, ParameterDirection.Input);
                sp.Add("@MonthId", DbType.Int32, objSalaryPaidMasterBO.MonthId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Fills ds from the procedure's result sets and sets the @Rcode and @Rmessage
                // output parameters read on the following lines.
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Salary.GetStaffSalary", ds, tables, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // These local lists are what go into the response; when a result set has no rows
                // its list stays empty rather than null.
                List<SalaryReport> objSalaryReport = new List<SalaryReport>();
                List<EarningCpmponent> objEarningCpmponent = new List<EarningCpmponent>();
                List<DeductionCpmponent> objDeductionCpmponent = new List<DeductionCpmponent>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Summary rows use Convert.ToString for most columns, which turns a
                        // database null into an empty string, so amounts and dates reach the
                        // caller as text exactly as the query formatted them.
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            objSalaryReport.Add(new SalaryReport
                            {
                                BranchId = Convert.ToInt32(item["Id"] is DBNull ? 0 : item["BranchId"]),
                                Id = Convert.ToInt32(item["Id"] is DBNull ? 0 : item["Id"]),
                                StaffId = Convert.ToInt32(item["Id"] is DBNull ? 0 : item["StaffId"]),
                                MonthId = Convert.ToInt32(item["Id"] is DBNull ? 0 : item["MonthId"]),
                                MonthName = Convert.ToString(item["MonthName"]),
                                TotalEarningAllowancesAmount = Convert.ToString(item["TotalEarningAllowancesAmount"]),
                                TotalDeductionAllowancesAmount = Convert.ToString(item["TotalDeductionAllowancesAmount"]),
                                SecurityPercentage = Convert.ToString(item["SecurityPercentage"]),
                                SecurityAmount = Convert.ToString(item["SecurityAmount"]),
                                SecurityAmountReturn = Convert.ToString(item["SecurityAmountReturn"]),
                                OverTimeAmount = Convert.ToString(item["OverTimeAmount"]),
                                AdvanceGiven = Convert.ToString(item["AdvanceGiven"]),
                                AdvanceReturn = Convert.ToString(item["AdvanceReturn"]),
                                Fine = Convert.ToString(item["Fine"]),
                                TotalPaidSalaryAmount = Convert.ToString(item["TotalPaidSalaryAmount"]),
                                TotalDeductionAmount = Convert.ToString(item["TotalDeductionAmount"]),
                                PaidAmount = Convert.ToString(item["PaidAmount"]),
                                Balance = Convert.ToString(item["Balance"]),
                                Remarks = Convert.ToString(item["Remarks"]),
                                PaidType = Convert.ToString(item["PaidType"]),
                                TotalAttendance = Convert.ToString(item["TotalAttendance"]),
                                TotalPersent = Convert.ToString(item["TotalPersent"]),
                                TotalAbsent = Convert.ToString(item["TotalAbsent"]),
                                TotalHalfDay = Convert.ToString(item["TotalHalfDay"]),
                                TotalOverTimeHours = Convert.ToString(item["TotalOverTimeHours"]),                              
                               
                                PaidDate = Convert.ToString(item["PaidDate"]),
                                UploadDate = Convert.ToString(item["UploadDate"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                AddressLine2 = Convert.ToString(item["AddressLine2"]),
                                BankDetail = Convert.ToString(item["BankDetail"]),
                                ImagePath = Convert.ToString(item["ImagePath"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                StaffCode = Convert.ToString(item["StaffCode"]),
                                BranchName = Convert.ToString(item["BranchName"]),
                                BranchAddress = Convert.ToString(item["BranchAddress"]),
                                BranchLogo = Convert.ToString(item["BranchLogo"]),
                                BranchMobileNo = Convert.ToString(item["BranchMobileNo"]),
                                DesignationName = Convert.ToString(item["DesignationName"]),
                                DOB = Convert.ToString(item["DOB"]),                                
                                DOJ = Convert.ToString(item["DOJ"])
                            });
                        }
                    }
                    if (ds.Tables.Count > 0)
                    {
                        // Earning components come from the second result set; BranchId falls back
                        // to 0 when null, but StaffId, MonthId, SalaryRecieptNo and
                        // EarningAllowancesId have no null check, so a null in any of them throws
                        // and the catch block reports it.
                        foreach (DataRow item in ds.Tables[1].Rows)
                        {
                            objEarningCpmponent.Add(new EarningCpmponent
                            {
                                BranchId = Convert.ToInt32(item["BranchId"] is DBNull ? 0 : item["BranchId"]),
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                MonthId = Convert.ToInt32(item["MonthId"]),
                                SalaryRecieptNo = Convert.ToInt32(item["SalaryRecieptNo"]),
                                MonthName = Convert.ToString(item["MonthName"]),
                                EarningAllowance = Convert.ToString(item["EarningAllowance"]),
                                EarningAllowancesId = Convert.ToInt32(item["EarningAllowancesId"]),
                                EarningAllowancesFixAmount = Convert.ToString(item["EarningAllowancesFixAmount"]),
                                EarningAllowancesPercentage = Convert.ToString(item["EarningAllowancesPercentage"]),
                                UploadDate = Convert.ToString(item["UploadDate"]),
                            });
                        }
                    }
                    if (ds.Tables.Count > 0)
                    {
                        // Deduction components come from the third result set and follow the same
                        // rules as the earning rows: only BranchId is guarded against null.
                        foreach (DataRow item in ds.Tables[2].Rows)
                        {
                            objDeductionCpmponent.Add(new DeductionCpmponent
                            {
                                BranchId = Convert.ToInt32(item["BranchId"] is DBNull ? 0 : item["BranchId"]),
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                MonthId = Convert.ToInt32(item["MonthId"]),
                                SalaryRecieptNo = Convert.ToInt32(item["SalaryRecieptNo"]),
                                MonthName = Convert.ToString(item["MonthName"]),
                                DeductionAllowance = Convert.ToString(item["DeductionAllowance"]),
                                DeductionAllowancesId = Convert.ToInt32(item["DeductionAllowancesId"]),
                                DeductionAllowancesFixAmount = Convert.ToString(item["DeductionAllowancesFixAmount"]),
                                DeductionAllowancesPercentage = Convert.ToString(item["DeductionAllowancesPercentage"]),
                                UploadDate = Convert.ToString(item["UploadDate"]),

                            });
                        }
                    }
                    // The three lists are wrapped in a one-element list of SalaryPaidMasterBO
                    // because responseObject carries a list of that type.
                    _response = new ResponseSalaryPaidMasterBO();
                    List<SalaryPaidMasterBO> objMasterBO = new List<SalaryPaidMasterBO>();
                    objMasterBO.Add(new SalaryPaidMasterBO
                    {
                        SalaryReport = objSalaryReport,
                        EarningCpmponent = objEarningCpmponent,
                        DeductionCpmponent = objDeductionCpmponent,

                    });

                    // RecordCount adds the row counts of all three result sets, so one summary row
                    // with four earning rows and two deduction rows gives 7.
                    _response.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count;
                    _response.responseCode = responseCode;
                    _response.responseMessage = responseMessage;
                    _response.responseObject = objMasterBO;
                }
                else
                {
                    // This branch sets a fixed message and code "0" with no procedure output, and
                    // leaves RecordCount at its default.
                    _response = new ResponseSalaryPaidMasterBO();
                    _response.responseCode = "0";
                    _response.responseMessage = "No record exist";
                    _response.responseObject = null;
                }
            }
            catch (Exception ex)
            {
                // Failures such as a missing column, a null integer column or a SQL error all end
                // here with code "0" and the exception's message.
                _response = new ResponseSalaryPaidMasterBO();
                _response.responseCode = "0";
                _response.responseMessage = ex.Message;
                _response.responseObject = null;
            }

            // _response is assigned on every path above, so the method never returns null once the
            // try block has run.
            return _response;
        }

    }
}
