/*
 * Calls SQL Server stored procedures for schools, branches, staff salaries, admission numbers and
 * student lists, and wraps each result in a response object. Every method reads the connection
 * string from the application-wide "Setting" Hashtable and adds @Rcode and @Rmessage output
 * parameters. It runs one procedure and copies those two outputs into responseCode and
 * responseMessage. Most methods serialize the first result table to JSON and place it in the
 * dtasstring of a single Student. The three salary methods instead first send the caller's staff
 * rows to the server as a table-valued parameter. Exceptions are caught in every method and come
 * back as responseCode "0" with the exception text as the message, and methods share no state
 * beyond the application settings.
 */
using BusinessLayer.VALRIVEX.BO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using dal;
using static System.Collections.Specialized.BitVector32;
using System.Net.Http;
using System.Net.Http.Headers;
using BusinessLayer.VALRIVEX;
using BusinessLayer.CommonClass;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student:Common
    {
        /// <summary>
        /// Returns the result of [dbo].[BranchAppListCount] for one school and branch as JSON text.
        /// On success the list always holds exactly one Student, whose dtasstring is the serialized
        /// first table, or an empty string when that table has no rows. Callers must therefore test
        /// dtasstring rather than the list length.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent AppDownloadedOrNotDownloadBranchList(VALRIVEX.BO.Student objStudent)
        {
            string JasonString = string.Empty;
            try
            {
                Hashtable client = new Hashtable();
                // The connection string is looked up on every call. If the "Setting" entry or its
                // "ConnectionString" key is missing, the cast or the indexing throws, and the
                // catch below reports that as code "0".
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tables = { "CountList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // The initial values given to @Rcode and @Rmessage are only placeholders for
                // output parameters. The procedure's values are read back after execution and
                // passed through unchanged as responseCode and responseMessage.
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[BranchAppListCount]", ds, tables, spPara);


                // The output parameters are read only after ExecuteDataSet has returned, because
                // the procedure sets them while it runs.
                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                // Newtonsoft serializes a DataTable as a JSON array with one object per row, keyed
                // by column name. For example, a result with two rows becomes a two-element array
                // in a single string.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                }
                objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });
                return new VALRIVEX.BO.ResponseStudent() { responseCode = res_cod, responseMessage = err_msg, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                // Any failure, such as a procedure error, a failed connection or a DataSet with no
                // first table, ends here. The result has responseCode "0", the exception message,
                // and a null responseObject instead of a list.
                string err_msg = ex.Message;
                StackTrace st = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent() { responseCode = "0", responseMessage = err_msg, responseObject = null };
            }
        }
        /// <summary>
        /// Runs [dbo].[BranchwiseUserList] with an Action string and a branch id. The Action text
        /// is passed through as-is, so the rows returned depend on how the procedure handles it.
        /// The result is shaped exactly like the branch count lookup above.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent BranchwiseUserList(VALRIVEX.BO.Student objStudent)
        {
            string JasonString = string.Empty;
            try
            {
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tables = { "CountList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[BranchwiseUserList]", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                // With no rows the list still gets one Student, whose dtasstring is an empty
                // string.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                }
                objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });
                return new VALRIVEX.BO.ResponseStudent() { responseCode = res_cod, responseMessage = err_msg, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                string err_msg = ex.Message;
                StackTrace st = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent() { responseCode = "0", responseMessage = err_msg, responseObject = null };
            }
        }
        /// <summary>
        /// Returns the output of [dbo].[lastEnteredAdmissionNo], filtered by SchoolId alone. The
        /// value comes back as JSON text of the first table, not as a parsed number, so callers
        /// read it out of the serialized row.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent GetLastEnteredAdmNo(VALRIVEX.BO.Student objStudent)
        {
            string JasonString = string.Empty;
            try
            {
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tables = { "CountList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[lastEnteredAdmissionNo]", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                }
                // One Student is added whether or not rows came back, so an empty result gives
                // dtasstring "" and not an empty list.
                objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });
                return new VALRIVEX.BO.ResponseStudent() { responseCode = res_cod, responseMessage = err_msg, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                string err_msg = ex.Message;
                StackTrace st = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent() { responseCode = "0", responseMessage = err_msg, responseObject = null };
            }
        }
        /// <summary>
        /// Same flow as the admission number lookup, but it calls [dbo].[GetLastEnteredStaffCode]
        /// for one school and returns that procedure's first table as JSON.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent GetLastEnteredStaffCode(VALRIVEX.BO.Student objStudent)
        {
            string JasonString = string.Empty;
            try
            {
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tables = { "LastEnteredStaffCode" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetLastEnteredStaffCode]", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                }
                // As in the other JSON lookups, an empty first table leaves dtasstring as an empty
                // string in the single returned Student.
                objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });
                return new VALRIVEX.BO.ResponseStudent() { responseCode = res_cod, responseMessage = err_msg, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                string err_msg = ex.Message;
                StackTrace st = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent() { responseCode = "0", responseMessage = err_msg, responseObject = null };
            }
        }

        /// <summary>
        /// Unlike the JSON lookups, this method maps each row of
        /// dbo.GetSaveLetterNo_TuitionFeeSOLROTIA into a typed Student that carries only BranchId
        /// and LetterNo. The call sends the branch id and a letter number.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent GetSaveLetterNo_TuitionFeeSOLROTIA(VALRIVEX.BO.Student objStudent)
        {
            try
            {
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tables = { "StudentMaster" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spPara.Add("@LetterNo", DbType.Int32, objStudent.LetterNo, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ex.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetSaveLetterNo_TuitionFeeSOLROTIA", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                // Rows are read only when the DataSet holds exactly one table. With zero tables or
                // with two or more, the list stays empty, yet the response still carries the
                // procedure's code and message.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Convert.ToInt32 accepts int, other numeric types or numeric strings from
                        // these columns. For example, a row with BranchId 3 and LetterNo 117
                        // becomes a Student with those two values. A DBNull in either column
                        // throws InvalidCastException, which ends in the catch with code "0".
                        objStudentList.Add(new VALRIVEX.BO.Student { BranchId = Convert.ToInt32(dr["BranchId"]), LetterNo = Convert.ToInt32(dr["LetterNo"]) });
                    }
                }
                return new VALRIVEX.BO.ResponseStudent() { responseCode = res_cod, responseMessage = err_msg, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                string err_msg = ex.Message;
                StackTrace st = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent() { responseCode = "0", responseMessage = err_msg, responseObject = null };
            }
        }
        /// <summary>
        /// Saves a batch of staff salary rows for one branch and month. The rows go to
        /// Fee.SaveStaffSalleryDetailsForCommon as a table-valued parameter. Only the two output
        /// parameters are read back, so responseObject is null on success as well as on failure.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent SalaryStaffDetailsForCommon(VALRIVEX.BO.Student objStudent)
        {

            VALRIVEX.BO.ResponseStudent Response = null;
            try
            {
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tables = { "Staff Salary" };
                // Columns added by name alone have type string, so each value is stored in its
                // string form and SQL Server converts it to the table type's column types. A
                // DataTable sent as a table-valued parameter is matched to the server-side table
                // type by position, not by name. So the count and order of these 21 columns must
                // match that type.
                DataTable Dt = new DataTable();
                Dt.Columns.Add("StaffId");
                Dt.Columns.Add("MonthId");
                Dt.Columns.Add("Branchid");
                Dt.Columns.Add("LWOP");
                Dt.Columns.Add("BasicConsolePay");
                Dt.Columns.Add("EffSalary");
                Dt.Columns.Add("EPfSalary");
                Dt.Columns.Add("EPFMain");
                Dt.Columns.Add("FPF");
                Dt.Columns.Add("EPF");
                Dt.Columns.Add("HMAll");
                Dt.Columns.Add("Effec");
                Dt.Columns.Add("BoardingAll");
                Dt.Columns.Add("spcBoardingAll");
                Dt.Columns.Add("TDSRecove");
                Dt.Columns.Add("TDS");
                Dt.Columns.Add("NETDeb");
                Dt.Columns.Add("SigCLEncashment");
                Dt.Columns.Add("SecurityPerMonth");
                Dt.Columns.Add("NetSalary");
                Dt.Columns.Add("OverTime");

                // DataRow values are assigned by position, so this argument list must follow the
                // column order above. An empty StaffSalaryDetail sends an empty table. A null one
                // throws when enumerated and is reported through the catch.
                foreach (var item in objStudent.StaffSalaryDetail)
                {
                    Dt.Rows.Add(item.StaffId
                        , item.MonthId
                        , item.Branchid
                        , item.LWOP
                        , item.BasicConsolePay
                        , item.EffSalary
                        , item.EPfSalary
                        , item.EPFMain
                        , item.FPF
                        , item.EPF
                        , item.HMAll
                        , item.Effec
                        , item.BoardingAll
                        , item.spcBoardingAll
                        , item.TDSRecove
                        , item.TDS
                        , item.NETDeb
                        , item.SigCLEncashment
                        , item.SecurityPerMonth
                        , item.NetSalary
                        , item.OverTime
                        );
                }
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);


                // The table goes through AddSQL with SqlDbType.Structured because the DbType
                // enumeration has no table-valued type.
                spPara.AddSQL("@SalaryDetails", SqlDbType.Structured, Dt, ParameterDirection.Input);
                // Branch and month are sent both inside each row and as scalar parameters. The
                // per-row Branchid and objStudent.BranchId are separate values, and the procedure
                // decides which one it uses.
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spPara.Add("@MonthId", DbType.Int32, objStudent.MonthId, ParameterDirection.Input);
                spPara.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery is used instead of ExecuteDataSet because no result set is read.
                // The DataSet and the tables array declared above play no part in this call.
                ex.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SaveStaffSalleryDetailsForCommon", spPara);

                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));

                // The response is built only after the procedure call returns. Any exception
                // before this point goes to the catch, which returns its own response with code
                // "0".
                Response = new VALRIVEX.BO.ResponseStudent();
                Response.responseCode = res_cod;
                Response.responseMessage = err_msg;
                Response.responseObject = null;

            }
            catch (Exception ex)
            {
                Response = new VALRIVEX.BO.ResponseStudent();
                Response.responseCode = "0";
                Response.responseMessage = ex.Message;
                Response.responseObject = null;
                return Response;
            }
            return Response;
        }
        /// <summary>
        /// Sends the same 21-column salary table as the save method to
        /// [salary].[EditDeleteStaffSalaryCommon], together with an Action, a single StaffId, the
        /// branch, month and creator. Whatever first result set the procedure produces comes back
        /// as JSON, along with its row count.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent EditDeleteStaffSalaryCommon(VALRIVEX.BO.Student objStudent)
        {
            VALRIVEX.BO.ResponseStudent Response = new VALRIVEX.BO.ResponseStudent();
            try
            {
                string JasonString = string.Empty;
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tables = { "Staff Salary" };
                DataTable Dt = new DataTable();
                // The column set and order mirror the save method. Because the table-valued
                // parameter is matched by position, spelling the third column BranchId here and
                // Branchid there makes no difference on the server.
                Dt.Columns.Add("StaffId");
                Dt.Columns.Add("MonthId");
                Dt.Columns.Add("BranchId");
                Dt.Columns.Add("LWOP");
                Dt.Columns.Add("BasicConsolePay");
                Dt.Columns.Add("EffSalary");
                Dt.Columns.Add("EPfSalary");
                Dt.Columns.Add("EPFMain");
                Dt.Columns.Add("FPF");
                Dt.Columns.Add("EPF");
                Dt.Columns.Add("HMAll");
                Dt.Columns.Add("Effec");
                Dt.Columns.Add("BoardingAll");
                Dt.Columns.Add("spcBoardingAll");
                Dt.Columns.Add("TDSRecove");
                Dt.Columns.Add("TDS");
                Dt.Columns.Add("NETDeb");
                Dt.Columns.Add("SigCLEncashment");
                Dt.Columns.Add("SecurityPerMonth");
                Dt.Columns.Add("NetSalary");
                Dt.Columns.Add("OverTime");

                foreach (var item in objStudent.StaffSalaryDetail)
                {
                    // Values are positional, as in the save method, and must stay in the same
                    // order as the columns.
                    Dt.Rows.Add(item.StaffId
                        , item.MonthId
                        , item.Branchid
                        , item.LWOP
                        , item.BasicConsolePay
                        , item.EffSalary
                        , item.EPfSalary
                        , item.EPFMain
                        , item.FPF
                        , item.EPF
                        , item.HMAll
                        , item.Effec
                        , item.BoardingAll
                        , item.spcBoardingAll
                        , item.TDSRecove
                        , item.TDS
                        , item.NETDeb
                        , item.SigCLEncashment
                        , item.SecurityPerMonth
                        , item.NetSalary
                        , item.OverTime
                        );
                }
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                // Compared with the save method, @Action and @StaffId are the extra scalar inputs.
                spPara.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spPara.AddSQL("@SalaryDetails", SqlDbType.Structured, Dt, ParameterDirection.Input);
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spPara.Add("@MonthId", DbType.Int32, objStudent.MonthId, ParameterDirection.Input);
                spPara.Add("@StaffId", DbType.Int32, objStudent.StaffId, ParameterDirection.Input);
                spPara.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result is loaded into the DataSet, and its first table is what gets
                // serialized and counted below.
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[salary].[EditDeleteStaffSalaryCommon]", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));


                if (ds != null )
                {
                    if(ds.Tables[0].Rows.Count > 0)
                        JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                    else
                    {
                        Response = new VALRIVEX.BO.ResponseStudent();
                        Response.responseCode = "0";
                        Response.responseMessage = "No record exist";
                        Response.responseObject = null;
                    }
                    // The response is given a one-element list whose dtasstring holds the JSON,
                    // the procedure's code and message, and RecordCount equal to the first table's
                    // row count. For example, three rows give RecordCount 3 and a three-element
                    // JSON array. Zero rows give RecordCount 0 and an empty dtasstring.
                    List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                    objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });

                    Response.responseCode = res_cod;
                    // RecordCount reads Tables[0] directly, so a DataSet with no tables throws and
                    // is reported through the catch as code "0".
                    Response.RecordCount = ds.Tables[0].Rows.Count;
                    Response.responseObject = objStudentList;
                    Response.responseMessage = err_msg;
                }
            }
            catch (Exception ex)
            {
                Response = new VALRIVEX.BO.ResponseStudent();
                Response.responseCode = "0";
                Response.responseMessage = ex.Message;
                Response.responseObject = null;
                return Response;
            }
            return Response;
        }
        /// <summary>
        /// Sends a different 14-column table to [salary].[GetStaffForMasterSalaryEntry], along with
        /// an Action, the branch and the creator. Each row carries basic salary, allowances, TDS,
        /// advance and security amounts and two other allowance and deduction values per staff
        /// member. The first result set comes back as JSON with its row count, exactly as in the
        /// edit/delete method.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent GetStaffForMasterSalaryEntry(VALRIVEX.BO.Student objStudent)
        {
            VALRIVEX.BO.ResponseStudent Response = new VALRIVEX.BO.ResponseStudent();
            try
            {
                string JasonString = string.Empty;
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tables = { "Staff Salary" };
                DataTable Dt = new DataTable();
                // This table has its own column order, which must match the table type the
                // procedure expects. The column names themselves, including the txt-prefixed ones,
                // do not matter to the positional mapping.
                Dt.Columns.Add("StaffId");
                Dt.Columns.Add("BranchId");
                Dt.Columns.Add("BasicSalary");
                Dt.Columns.Add("HMAll");
                Dt.Columns.Add("BoardingAll");
                Dt.Columns.Add("TDSPerMonth");
                Dt.Columns.Add("AdvancePerMonth");
                Dt.Columns.Add("TotalAdvance");
                Dt.Columns.Add("SecurityPerMonth");
                Dt.Columns.Add("TotalSecurity");
                Dt.Columns.Add("txtOtherAllowance1");
                Dt.Columns.Add("txtOtherAllowance2");
                Dt.Columns.Add("txtOtherdeduction1");
                Dt.Columns.Add("txtOtherdeduction2");

                foreach (var item in objStudent.StaffSalaryDetail)
                {
                    // The argument order follows the 14 columns above. A null StaffSalaryDetail
                    // throws here and is reported as code "0".
                    Dt.Rows.Add(item.StaffId
                        , item.Branchid
                        , item.BasicSalary
                        , item.HMAll
                        , item.BoardingAll
                        , item.TDSPerMonth
                        , item.AdvancePerMonth
                        , item.TotalAdvance
                        , item.SecurityPerMonth
                        , item.TotalSecurity
                        , item.txtOtherAllowance1
                        , item.txtOtherAllowance2
                        , item.txtOtherdeduction1
                        , item.txtOtherdeduction2
                        );
                }
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spPara.AddSQL("@SalaryDetails", SqlDbType.Structured, Dt, ParameterDirection.Input);
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spPara.Add("@CreatedBy", DbType.Int32, objStudent.CreatedBy, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure receives no MonthId, unlike the two other salary methods, so the
                // rows describe per-staff master amounts rather than one month.
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[salary].[GetStaffForMasterSalaryEntry]", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));


                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                        JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                    else
                    {
                        Response = new VALRIVEX.BO.ResponseStudent();
                        Response.responseCode = "0";
                        Response.responseMessage = "No record exist";
                        Response.responseObject = null;
                    }
                    List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                    objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });

                    Response.responseCode = res_cod;
                    // RecordCount reflects the first table's rows. Zero rows give 0 and an empty
                    // dtasstring in the single returned Student.
                    Response.RecordCount = ds.Tables[0].Rows.Count;
                    Response.responseObject = objStudentList;
                    Response.responseMessage = err_msg;
                }
            }
            catch (Exception ex)
            {
                Response = new VALRIVEX.BO.ResponseStudent();
                Response.responseCode = "0";
                Response.responseMessage = ex.Message;
                Response.responseObject = null;
                return Response;
            }
            return Response;
        }
        /// <summary>
        /// Uses SqlClient directly instead of CommandExecutor. It returns a
        /// ResponseClass&lt;AdmissionList&gt; holding one admission number, taken from the scalar
        /// result of Sp_GetAdmissionNoBasedOnFeeGroup for a branch and fee group.
        /// </summary>
        public CommonClass.ResponseClass<AdmissionList> GetAdmissionNumberBasedOnFeeGroup(int branchId, int feeGroupId)
        {
            ResponseClass<AdmissionList> _responseClass = new ResponseClass<AdmissionList>();

            try
            {
                // The using blocks dispose the command and the connection on both the success and
                // exception paths. This closes the connection opened below.
                using (SqlConnection con = new SqlConnection((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]))
                {
                    using (SqlCommand cmd = new SqlCommand("Sp_GetAdmissionNoBasedOnFeeGroup", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // AddWithValue infers the SQL type from the .NET value, so both ids are
                        // sent as int.
                        cmd.Parameters.AddWithValue("@BranchId", branchId);
                        cmd.Parameters.AddWithValue("@FeeGroupId", feeGroupId);

                        // Output parameters
                        SqlParameter createdAdmNo = new SqlParameter() { ParameterName = "@Rcode", SqlDbType = SqlDbType.Int, Direction = ParameterDirection.Output };
                        // With Size 50, an output message longer than 50 characters from the
                        // procedure comes back truncated to that length.
                        SqlParameter msgParam = new SqlParameter() { ParameterName = "@Rmessage", SqlDbType = SqlDbType.NVarChar, Size = 50, Direction = ParameterDirection.Output };

                        cmd.Parameters.Add(createdAdmNo);
                        cmd.Parameters.Add(msgParam);

                        con.Open();
                        // ExecuteScalar returns the first column of the first row of the first
                        // result set and ignores the rest, or null when there is no row. It closes
                        // its reader before returning, so the output parameters are already filled
                        // when read below.
                        object result = cmd.ExecuteScalar(); // Since we're retrieving a single value
                        // Both SQL NULL (DBNull) and no row at all give 0, because Convert.ToInt32
                        // turns null into 0. For example, a scalar of 1045 yields AdmissionNumber
                        // "1045", while an empty result yields "0".
                        int createdAdmNoValue = (result != DBNull.Value) ? Convert.ToInt32(result) : 0;


                        // Retrieving output parameter values
                        _responseClass.responseCode = createdAdmNo.Value.ToString();
                        // If the procedure leaves an output NULL, Value is DBNull and ToString
                        // gives an empty string rather than throwing.
                        _responseClass.responseMessage= msgParam.Value.ToString();
                        // The list always has exactly one entry on success, even when the number
                        // fell back to "0".
                        _responseClass.responseObject = new List<AdmissionList>()
                        {
                            new AdmissionList()
                            {
                                AdmissionNumber= createdAdmNoValue.ToString()
                            }
                        };

                      

                    }
                }
            }
            catch (Exception ex)
            {
              
                // Only the code and message are set on failure, including failures in the
                // connection string lookup or in opening the connection. responseObject is not
                // assigned here.
                _responseClass.responseMessage= ex.Message;
                _responseClass.responseCode = "0";   
            }

            return _responseClass;
        }


        public VALRIVEX.BO.ResponseStudent GetStudentRecordBYEnquiryMaster(VALRIVEX.BO.Student objStudent)
        {
            VALRIVEX.BO.ResponseStudent Response = new VALRIVEX.BO.ResponseStudent();
            try
            {
                string JasonString = string.Empty;
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tables = { "Staff Salary" };
               

                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spPara.Add("@StudentEnquiryMasterId", DbType.Int32, objStudent.StudentID,ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result is handled like the salary lookups: the first table is serialized,
                // and its row count becomes RecordCount.
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetStudentRecordBYEnquiryMaster]", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));


                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                        JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                    else
                    {
                        Response = new VALRIVEX.BO.ResponseStudent();
                        Response.responseCode = "0";
                        Response.responseMessage = "No record exist";
                        Response.responseObject = null;
                    }
                    List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                    objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });

                    // The procedure's code and message are copied onto the response, and the list
                    // holds one Student whose dtasstring is empty when no row matched.
                    Response.responseCode = res_cod;
                    Response.RecordCount = ds.Tables[0].Rows.Count;
                    Response.responseObject = objStudentList;
                    Response.responseMessage = err_msg;
                }
            }
            catch (Exception ex)
            {
                Response = new VALRIVEX.BO.ResponseStudent();
                Response.responseCode = "0";
                Response.responseMessage = ex.Message;
                Response.responseObject = null;
                return Response;
            }
            return Response;
        }
        /// <summary>
        /// Runs [Fee].[StudentDetailList] with an Action, branch, class, section and a
        /// StudentIdList passed as a single string. The procedure parses that string, so its format
        /// is whatever the procedure expects.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent StudentDetailList(VALRIVEX.BO.Student objStudent)
        {
            string JasonString = string.Empty;
            try
            {
                Hashtable client = new Hashtable();
                CommandExecutor ex = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tables = { "StudentIdList" };
                SpParameters spPara = new SpParameters(RdbmsType.SqlServer);
                spPara.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                spPara.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                spPara.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spPara.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                spPara.Add("@StudentIdList", DbType.String, objStudent.StudentIdList, ParameterDirection.Input);
                spPara.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spPara.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                ex.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[StudentDetailList]", ds, tables, spPara);


                string res_cod = Convert.ToString(spPara.GetOutputParamValue("@Rcode"));
                string err_msg = Convert.ToString(spPara.GetOutputParamValue("@Rmessage"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                // Unlike the first four JSON lookups, the list here stays empty when there are no
                // rows, instead of holding one Student with an empty dtasstring.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    JasonString = JsonConvert.SerializeObject(ds.Tables[0]);
                    
                    objStudentList.Add(new VALRIVEX.BO.Student { dtasstring = JasonString });

                }
                // RecordCount comes from the first table. With zero rows it is 0 and
                // responseObject is an empty list rather than null. A DataSet without any table
                // throws at this point, and the catch reports it.
                return new VALRIVEX.BO.ResponseStudent() { RecordCount=ds.Tables[0].Rows.Count,responseCode = res_cod, responseMessage = err_msg, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                // The error response carries code "0" and the exception message, and RecordCount
                // is not assigned here.
                string err_msg = ex.Message;
                StackTrace st = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent() { responseCode = "0", responseMessage = err_msg, responseObject = null };
            }
        }


    }
}
