/*
 * Saves a month's staff salary sheet and reads or saves staff contract renewals by calling SQL
 * Server stored procedures through the dal CommandExecutor. SaveModelStaffSalary copies the
 * request's month list and staff rows into two in-memory DataTables and sends them as table-valued
 * parameters. GetUpdateSaveContractRenewalAPI sends scalar parameters chosen by the request's
 * Action and maps the first result table into StaffContractList objects. Both methods take the
 * connection string from the web application's "Setting" hashtable, read the @Rcode and @Rmessage
 * output parameters after the call, and turn any exception into a response with code "0" and the
 * exception text.
 */
using BusinessLayer.Salary.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Web;
using System.Data.SqlClient;
using dal;
using Newtonsoft.Json;
using BusinessLayer.CommonClass;

namespace BusinessLayer.Salary.API
{
    /// <summary>
    /// Callers reach this class through the static _getInstance property, which builds one shared
    /// instance on first use; the instance keeps no per-call state in its methods, because each
    /// call builds its own tables, parameters and executor.
    /// </summary>
    public class ModelSalary
    {
        private static ModelSalary objModelSalary;
        public static ModelSalary _getInstance
        {
            get
            {
                if (objModelSalary == null)
                {
                    objModelSalary = new ModelSalary();
                }
                return objModelSalary;
            }
        }
        public ResponseModelSalaryBO SaveModelStaffSalary(ModelSalaryBO objModelSalaryBO)
        {
            ResponseModelSalaryBO response = null;
            try
            {
                // Builds the rows for the @Month table-valued parameter; the columns are added
                // without a type, so they default to string and the server converts the values to
                // the table type's column types.
                DataTable dMonth = new DataTable();
                dMonth.Columns.Add("IndexNo");
                dMonth.Columns.Add("MonthId");
                // IndexNo numbers the months in list order starting at 1, so a MonthIdList of
                // three entries gives rows (1, first), (2, second) and (3, third); an empty list
                // sends an empty table.
                int indexNo = 1;
                foreach (var Month in objModelSalaryBO.MonthIdList)
                {
                    dMonth.Rows.Add(indexNo, Month.MonthId);

                    indexNo = indexNo + 1;
                }
                // Table-valued parameters are matched to the server's table type by column
                // position, not by name, so adding, removing or reordering a column here must be
                // mirrored in the procedure's table type and in the Rows.Add call below.
                DataTable dt = new DataTable();
                dt.Columns.Add("StaffId");
                dt.Columns.Add("PFNo");
                dt.Columns.Add("ESINo");
                dt.Columns.Add("PAN");
                dt.Columns.Add("NameOfEmployee");
                dt.Columns.Add("EmpId");
                dt.Columns.Add("LOP");
                dt.Columns.Add("Rate");
                dt.Columns.Add("Period");
                dt.Columns.Add("BasicPay");
                dt.Columns.Add("GradePay");
                dt.Columns.Add("DA");
                dt.Columns.Add("HRA");
                dt.Columns.Add("MedicalAll");
                dt.Columns.Add("GrossSalary");
                dt.Columns.Add("ProvidentFund");
                dt.Columns.Add("ESI");
                dt.Columns.Add("PFRull");
                dt.Columns.Add("Advance");
                dt.Columns.Add("IncomeTax");
                dt.Columns.Add("OtherAllownce");
                dt.Columns.Add("CoronaFund");
                dt.Columns.Add("TotalDeduction");
                dt.Columns.Add("NetSalary");
                dt.Columns.Add("UAN");
                dt.Columns.Add("Remarks");
                // Each staff entry becomes one row, with its values passed in the same order as
                // the columns above; a null SalaryStaffList or MonthIdList throws in its foreach
                // and ends in the catch block.
                foreach (var salarystaff in objModelSalaryBO.SalaryStaffList)
                {
                    dt.Rows.Add(
                        salarystaff.StaffId,
                        salarystaff.PFNo,
                        salarystaff.ESINo,
                        salarystaff.PAN,
                        salarystaff.NameOfEmployee,
                        salarystaff.EmpId,
                        salarystaff.LOP,
                        salarystaff.Rate,
                        salarystaff.Period,
                        salarystaff.BasicPay,
                        salarystaff.GradePay,
                        salarystaff.DA,
                        salarystaff.HRA,
                        salarystaff.MedicalAll,
                        salarystaff.GrossSalary,
                        salarystaff.ProvidentFund,
                        salarystaff.ESI,
                        salarystaff.PFRull,
                        salarystaff.Advance,
                        salarystaff.IncomeTax,
                        salarystaff.OtherAllownce,
                        salarystaff.CoronaFund,
                        salarystaff.TotalDeduction,
                        salarystaff.NetSalary,
                        salarystaff.UAN,
                        salarystaff.Remarks
                        );
                }

                // HttpContext.Current is only set during a web request, so calling this outside a
                // request throws and is reported through the catch block.
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);

                sp.Add("@BranchId", DbType.Int32, objModelSalaryBO.BranchId, ParameterDirection.Input);
                sp.Add("@CreatedBy", DbType.Int32, objModelSalaryBO.CreatedBy, ParameterDirection.Input);
                sp.Add("@Session", DbType.String, objModelSalaryBO.Session, ParameterDirection.Input);
                // AddSQL is used instead of Add for the two table parameters because
                // SqlDbType.Structured has no DbType equivalent.
                sp.AddSQL("@Month", SqlDbType.Structured, dMonth, ParameterDirection.Input);
                sp.AddSQL("@StaffSalaryList", SqlDbType.Structured, dt, ParameterDirection.Input);
                sp.Add("@IpAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The initial values of the two output parameters are placeholders; the procedure
                // sets the real code and message that are read back after execution.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDBQuery(CommandType.StoredProcedure, "Salary.SaveModelStaffSalary", sp);

                // Convert.ToString turns the Int16 code into text, so the response code is
                // compared as a string by callers, for example "1" rather than 1.
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                response = new ResponseModelSalaryBO();

                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any failure, from a missing connection setting to a SQL error, becomes code "0"
                // with the exception's message.
                response = new ResponseModelSalaryBO();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }

            return response;
        }
        public List<StaffContractList> objStaffContractList { get; set; }
        /// <summary>
        /// Action decides the parameter set: "save" (any casing) sends the renewal details, "get"
        /// sends nulls for those same parameters, and any other value sends neither; a null Action
        /// throws on ToLower and is returned as code "0".
        /// </summary>
        public ResponseModelSalaryBO GetUpdateSaveContractRenewalAPI(ModelSalaryBO objModelSalaryBO)
        {
            ResponseModelSalaryBO response = new ResponseModelSalaryBO();
            try
            {
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // The single entry names the one result table the executor fills into the DataSet.
                string[] tables = { "SaleMaster" };

                SpParameters sp = new SpParameters(dal.RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objModelSalaryBO.Action, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objModelSalaryBO.BranchId, ParameterDirection.Input);
                sp.Add("@IpAdress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sp.Add("@StaffId", DbType.Int32, objModelSalaryBO.StaffId, ParameterDirection.Input);
                sp.Add("@Session", DbType.String, objModelSalaryBO.Session, ParameterDirection.Input);
                if (objModelSalaryBO.Action.ToLower() == "save")
                {
                    sp.Add("@CreatedBy", DbType.Int32, objModelSalaryBO.CreatedBy, ParameterDirection.Input);
                    sp.Add("@Salary", DbType.String, objModelSalaryBO.Salary, ParameterDirection.Input);
                    sp.Add("@Post", DbType.String, objModelSalaryBO.Post, ParameterDirection.Input);
                    sp.Add("@Address", DbType.String, objModelSalaryBO.Address, ParameterDirection.Input);
                    // FromDate, ToDate and ReportDate must arrive as day-month-year with dashes
                    // and two-digit day and month; they are reformatted to year-month-day strings
                    // for the procedure, and a value in any other shape throws FormatException,
                    // caught below.
                    DateTime fromdate = DateTime.ParseExact(objModelSalaryBO.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    sp.Add("@FromDate", DbType.String, fromdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    DateTime toDate = DateTime.ParseExact(objModelSalaryBO.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    sp.Add("@ToDate", DbType.String, toDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    DateTime reportDate = DateTime.ParseExact(objModelSalaryBO.ReportDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    sp.Add("@ReportDate", DbType.String, reportDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else if (objModelSalaryBO.Action.ToLower() == "get")
                {
                    // The "get" branch sends DBNull for every parameter the "save" branch sends,
                    // so the procedure receives a named value for each of them in both cases.
                    sp.Add("@Salary", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Post", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@Address", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@FromDate", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ToDate", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ReportDate", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Decimal, DBNull.Value, ParameterDirection.Input);
                } 
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDataSet fills ds with the procedure's result rows under the table name
                // given above, and sets the output parameters read on the next lines.
                ce.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetUpdateSaveContractRenewal", ds, tables, sp);
                string responseCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // This local list is the one placed in the response; it starts empty, so a result
                // with no rows still yields a response holding an empty contract list.
                List<StaffContractList> objStaffContractList = new List<StaffContractList>();
                if (ds != null)
                {
                    // Reading Tables[0] assumes the procedure returned at least one result set; if
                    // it returned none, indexing throws and the catch block reports it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Each column is read by name, so a renamed or missing column throws;
                            // Convert.ToString yields an empty string for a database null, while
                            // Convert.ToInt32 on a null renewalid, StaffId or Gender throws.
                            objStaffContractList.Add(new StaffContractList
                            {
                                renewalid = Convert.ToInt32(item["renewalid"]),
                                StaffId = Convert.ToInt32(item["StaffId"]),
                                FromDate = Convert.ToString(item["FromDate"]),
                                ToDate = Convert.ToString(item["ToDate"]),
                                ReportDate = Convert.ToString(item["ReportDate"]),
                                SalaryAllot = Convert.ToString(item["SalaryAllot"]),
                                Post = Convert.ToString(item["Post"]),
                                address = Convert.ToString(item["address"]),
                                session = Convert.ToString(item["session"]),
                                StaffName = Convert.ToString(item["StaffName"]),
                                BranchName = Convert.ToString(item["BranchName"]),
                                AddressLine1 = Convert.ToString(item["AddressLine1"]),
                                MobileNo1 = Convert.ToString(item["MobileNo1"]),
                                EmailId = Convert.ToString(item["EmailId"]),
                                FatherName = Convert.ToString(item["FatherName"]),
                                salaryinword = Convert.ToString(item["salaryinword"]),
                                HusbandName = Convert.ToString(item["HusbandName"]),
                                Gender = Convert.ToInt32(item["Gender"])
                            });
                        }
                    }
                    // The contract list is wrapped in a one-element list of ModelSalaryBO because
                    // responseObject carries a list of that type.
                    List<ModelSalaryBO> objModelSalary = new List<ModelSalaryBO>();
                    objModelSalary.Add(new ModelSalaryBO
                    {
                        StaffContractList = objStaffContractList
                    });
                    response.responseCode = responseCode;
                    response.responseObject = objModelSalary;
                    response.responseMessage = responseMessage;
                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Record not found";
                    response.RecordCount = 0;
                }
            }
            catch (Exception ex)
            {
                // The response created at the start is reused here, so any fields set before the
                // exception keep their values except the three overwritten.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }

            return response;
        }
    }
}
