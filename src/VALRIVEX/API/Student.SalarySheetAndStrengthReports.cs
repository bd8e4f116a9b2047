/*
 * Runs report and assignment requests for school branches, each through one SQL Server stored
 * procedure, and wraps the outcome in a response object. Every method follows the same path: it
 * reads the connection string from the application-wide "Setting" table, builds inputs from fields
 * of the passed Student object, adds the @Rcode and @Rmessage outputs, runs the procedure, and
 * copies that code and message into the response. Most methods turn the rows of the first result
 * table into a list of Student objects. The salary method builds StaffSalaryDetails instead, and
 * the gender report combines two tables. Each call builds its own executor and parameter set, so
 * no state is shared between calls, and any exception becomes a response with code "0", the
 * exception text and a null payload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using Newtonsoft.Json;
using System.Net.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.CommonClass;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Loads a branch's salary sheet for a month and year and maps each row into
        /// StaffSalaryDetails. The response tells apart three outcomes. With no result table, only
        /// the procedure's code and message are returned. With an empty table, the code is "0", the
        /// message is fixed and RecordCount is 0. When rows are present, the response carries the
        /// procedure's code and message, the list, and RecordCount equal to the row count.
        /// </summary>
        public ResponseSalary GetSalaryRcordofExecel(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            // Starts as null, but every path inside the try and the catch assigns a new
            // ResponseSalary, so the method never returns null.
            ResponseSalary resp = null;

            try
            {
                
                Hashtable keyValue = new Hashtable();
                // The connection string comes from a Hashtable kept in application state under
                // "Setting". HttpContext.Current is null outside an HTTP request, so calling this
                // off a request thread throws, and the catch below turns that into a code "0"
                // response.
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "Question" };
                // Parameter names and directions must match the stored procedure's signature; a
                // name the procedure does not declare makes the call fail and land in the catch
                // path.
                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);
                // All four inputs are sent as DbType.String, including MonthId and YearId, so
                // their values reach the procedure as text.
                dbParameters.Add("@BranchId", DbType.String, objStudent.BranchId, ParameterDirection.Input);
                dbParameters.Add("@MonthId", DbType.String, objStudent.MonthId, ParameterDirection.Input);
                dbParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                dbParameters.Add("@YearId", DbType.String, objStudent.YearId, ParameterDirection.Input);
                // The two output parameters carry the procedure's own status code and message; the
                // initial 0 and empty string are only placeholders for the values it sets.
                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetSalarySliprecordofexecel", ds, DataSetTables, dbParameters);
                // Outputs are read only after the procedure has run, because their values are set
                // by its execution. Convert.ToString turns the Int16 code into its text form for
                // responseCode.
                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                // The list is created before the row check so the row branch can fill it. It is
                // attached to the response only when at least one row exists.
                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                // Checking the table count first keeps Tables[0] from being indexed on an empty
                // DataSet.
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each column is read by name. A missing column throws ArgumentException,
                        // and a DBNull in any column mapped with Convert.ToInt32 throws
                        // InvalidCastException. Either way the whole call falls to the catch path
                        // and no partial list is returned. Convert.ToString maps DBNull to an
                        // empty string, so the text columns tolerate nulls.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Amounts are kept as whole numbers. If a column holds a decimal,
                            // Convert.ToInt32 rounds to the nearest integer with ties going to the
                            // even value, so 1234.5 becomes 1234 and 1235.5 becomes 1236. The
                            // fields ending in _A repeat the same set of pay and deduction fields
                            // as a second, parallel group, mapped column for column.
                            objStaffSalaryDetails.Add(new StaffSalaryDetails
                            {

                                SrNo= Convert.ToInt32(dr["SrNo"]),
                                PFNo = Convert.ToString(dr["PFNo"]),
                                YearId= Convert.ToString(dr["YearId"]),
                                MonthId=Convert.ToInt32(dr["MonthId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                SalaryId = Convert.ToInt32(dr["SalaryId"]),
                                PAN = Convert.ToString(dr["PAN"]),
                                UAN = Convert.ToString(dr["UAN"]),
                                NameOfEmpDesgination = Convert.ToString(dr["NameOfEmpDesgination"]),
                                EmpId = Convert.ToString(dr["EmpId"]),

                                Rate = Convert.ToInt32(dr["Rate"]),
                                Period = Convert.ToInt32(dr["Period"]),
                                BasicConsolePay = Convert.ToInt32(dr["BasicConsolePay"]),
                                GradePay = Convert.ToInt32(dr["GradePay"]),
                                DA = Convert.ToInt32(dr["DA"]),
                                HRA = Convert.ToInt32(dr["HRA"]),
                                MedicalAll = Convert.ToInt32(dr["MedicalAll"]),
                                GrossSalary = Convert.ToInt32(dr["GrossSalary"]),
                                ProvidentFund = Convert.ToInt32(dr["ProvidentFund"]),
                                ESI = Convert.ToInt32(dr["ESI"]),
                                Adv = Convert.ToInt32(dr["Adv"]),
                                IncomeTax = Convert.ToInt32(dr["IncomeTax"]),
                                TotalDeduction =Convert.ToInt32(dr["TotalDeduction"]),
                                NetSalary = Convert.ToInt32(dr["NetSalary"]),
                                StaffMasterId = Convert.ToInt32(dr["StaffMasterId"]),
                                Rate_A = Convert.ToInt32(dr["Rate_A"]),
                                Period_A = Convert.ToInt32(dr["Period_A"]),
                                BasicConsolePay_A = Convert.ToInt32(dr["BasicConsolePay_A"]),
                                GradePay_A = Convert.ToInt32(dr["GradePay_A"]),
                                DA_A = Convert.ToInt32(dr["DA_A"]),
                                HRA_A = Convert.ToInt32(dr["HRA_A"]),
                                MedicalAll_A = Convert.ToInt32(dr["MedicalAll_A"]),
                                GrossSalary_A = Convert.ToInt32(dr["GrossSalary_A"]),
                                ProvidentFund_A = Convert.ToInt32(dr["ProvidentFund_A"]),
                                ESI_A = Convert.ToInt32(dr["ESI_A"]),
                                Adv_A = Convert.ToInt32(dr["Adv_A"]),
                                IncomeTax_A = Convert.ToInt32(dr["IncomeTax_A"]),
                                TotalDeduction_A = Convert.ToInt32(dr["TotalDeduction_A"]),
                                NetSalary_A = Convert.ToInt32(dr["NetSalary_A"]),
                              
                            });
                        }
                        // RecordCount is taken from the same table that was looped over, so on
                        // this path it always equals the length of responseObject.
                        resp = new ResponseSalary();
                        resp.responseCode = rcode;
                        resp.responseMessage = rmessage;
                        // The count comes from the DataTable, not from the list, but both hold the
                        // same number here because every row adds exactly one item.
                        resp.RecordCount = ds.Tables[0].Rows.Count;
                        resp.responseObject = objStaffSalaryDetails;
                    }
                    else
                    {
                        // An empty table overrides whatever the procedure reported: the code is
                        // forced to "0" with a fixed message, and responseObject is left unset.
                        resp = new ResponseSalary();
                        resp.responseMessage = "Record not exist in database";
                        resp.RecordCount = 0;
                        resp.responseCode = "0";
                    }
                }
                else
                {
                    // With no table at all, only the procedure's code and message are returned;
                    // RecordCount and responseObject keep their default values.
                    resp = new ResponseSalary();
                    resp.responseCode = rcode;
                    resp.responseMessage = rmessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here, from reading settings to converting a column, with code
                // "0" and the exception text as the message.
                resp = new ResponseSalary();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }

        public ResponseStudent AssignSectionToStudent(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;

            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);

                // StudentId is sent as a string, while SectionId and BranchId are sent as Int32.
                dbParameters.Add("@StudentId", DbType.String, objStudent.StudentId, ParameterDirection.Input);
                dbParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // The caller's InsertedUserID is recorded as @UpdatedBy. The request's IP address,
                // looked up by CommonMethods.GetIPAddress, goes into the parameter named
                // @IPAddess.
                dbParameters.Add("@UpdatedBy", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                dbParameters.Add("@IPAddess", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                dbCommandWrapper.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignSectionStudent", dbParameters);
                // The outputs are read after ExecuteDBQuery returns, once the procedure has set
                // them.
                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                // An empty list is returned as the payload, so on success callers get an empty
                // collection rather than null; only the catch path sets it to null.
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();

                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }

        /// <summary>
        /// Lists the sections of a class in a branch with their strength. Missing values are
        /// replaced rather than rejected: a null SectionId becomes 0, and a null section name or
        /// strength becomes "-", so rows with gaps still appear.
        /// </summary>
        public ResponseStudent GetSectionStrenth(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;
            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);

                // ClassId is sent as a string here, while BranchId is sent as Int32.
                dbParameters.Add("@ClassId", DbType.String, objStudent.ClassId, ParameterDirection.Input);
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetSectionStrenth", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // Rows are mapped only when exactly one table comes back. With zero tables or
                // several tables, the list stays empty, but the procedure's code and message are
                // still returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each test guards against both a null item and DBNull.Value. For example,
                        // a row with SectionId 3, SectionName DBNull and Strength 12 yields
                        // SectionId 3, Section "-" and Strength "12".
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            SectionId = dr["SectionId"] == null || dr["SectionId"] == DBNull.Value ? 0 : Convert.ToInt32(dr["SectionId"]),
                            Section = dr["SectionName"] == null || dr["SectionName"] == DBNull.Value ? "-" : Convert.ToString(dr["SectionName"]),
                            Strength = dr["Strength"] == null || dr["Strength"] == DBNull.Value ? "-" : Convert.ToString(dr["Strength"]),
                        });
                    }
                }

                // The code and message are passed through whether or not any rows were mapped, so
                // an empty list with the procedure's success code is a valid result.
                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }

        /// <summary>
        /// Reads the AdmissionNo, SRNNo and EnrollmentNo columns for one branch as text. A null
        /// value in any of them becomes the string "0", so callers never get null or an empty
        /// string from a DBNull in these fields.
        /// </summary>
        public ResponseStudent GetNew_ADM_ENR_SRN_BranchWise(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;
            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);

                // BranchId is the only input; the procedure decides which rows come back for that
                // branch.
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "GetNew_ADM_ENR_SRN_BranchWise", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Only these three fields are set on each Student; all other properties
                        // keep their defaults.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            AdmissionNo = dr["AdmissionNo"] == null || dr["AdmissionNo"] == DBNull.Value ? "0" : Convert.ToString(dr["AdmissionNo"]),
                            SRNNo = dr["SRNNo"] == null || dr["SRNNo"] == DBNull.Value ? "0" : Convert.ToString(dr["SRNNo"]),
                            EnrollmentNo = dr["EnrollmentNo"] == null || dr["EnrollmentNo"] == DBNull.Value ? "0" : Convert.ToString(dr["EnrollmentNo"]),

                        });
                    }
                }

                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }

        /// <summary>
        /// Gives strength by section for a branch, class and section, with male and female counts.
        /// There is no null guard here. A DBNull SectionId makes Convert.ToInt32 throw and the
        /// whole call returns code "0", while a DBNull in a text column simply becomes an empty
        /// string.
        /// </summary>
        public ResponseStudent GetStudentClassStrength(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;
            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);               
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                dbParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                dbParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This procedure name is schema-qualified with dbo. Unqualified names elsewhere in
                // this class resolve against the default schema of the connection's user.
                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "dbo.SP_GETStudentStrenth", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // DataRow lookup by name ignores case when no two columns differ only in
                        // case, so "strength" also matches a column named Strength. ClassName is
                        // filled from the Class column.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            ClassName = Convert.ToString(dr["Class"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            Strength = Convert.ToString(dr["strength"]),
                            Male = Convert.ToString(dr["Male"]),
                            Female = Convert.ToString(dr["Female"])
                        });
                    }
                }

                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }
        /// <summary>
        /// Sends the branch, the class and the FromAge and ToAge bounds, all as Int32. Each
        /// returned row maps to class, age, male, female and total counts, all kept as text.
        /// </summary>
        public ResponseStudent GetStudentAgewiseReport(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;
            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                dbParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                dbParameters.Add("@FromAge", DbType.Int32, objStudent.FromAge, ParameterDirection.Input);
                dbParameters.Add("@ToAge", DbType.Int32, objStudent.ToAge, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "spGetStudentAgewiseReport", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // Uses the same rule as the other reports: rows are mapped only when exactly one
                // table is returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Convert.ToString leaves the counts as text, so a DBNull count shows up
                        // as an empty string rather than failing the call.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {

                            ClassName = Convert.ToString(dr["Class"]),
                            Age = Convert.ToString(dr["Age"]),
                            Male = Convert.ToString(dr["Male"]),
                            Female = Convert.ToString(dr["Female"]),
                            Total = Convert.ToString(dr["Total"])
                        });
                    }
                }

                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }
        /// <summary>
        /// Works at class level: only branch and class are sent, with no section. Each row gives
        /// one class with its strength and its male and female counts as text.
        /// </summary>
        public ResponseStudent GetStudentClassStrengthClasswise(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;

            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // ClassId is typed Int32 here, unlike the string used for the same property in
                // GetSectionStrenth.
                dbParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStrenthClasswise", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            ClassName = Convert.ToString(dr["Class"]),
                            Strength = Convert.ToString(dr["strength"]),
                            Male = Convert.ToString(dr["Male"]),
                            Female = Convert.ToString(dr["Female"])
                        });
                    }
                }

                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }

        /// <summary>
        /// Takes only the branch and maps, for each class, the overall strength, the male and
        /// female counts, and male and female counts for the Gen, BC and SC column groups.
        /// </summary>
        public ResponseStudent GetStudentClassStrengthCategorywise(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;

            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentStrenthCategorywise", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Ten columns are read by name. If any one of them is missing, the indexer
                        // throws and the call returns code "0" with no partial list.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            ClassName = Convert.ToString(dr["Class"]),
                            Strength = Convert.ToString(dr["strength"]),
                            Male = Convert.ToString(dr["Male"]),
                            Female = Convert.ToString(dr["Female"]),
                            GenMale = Convert.ToString(dr["GenMale"]),
                            GenFemale = Convert.ToString(dr["GenFemale"]),
                            BCMale = Convert.ToString(dr["BCMale"]),
                            BCFemale = Convert.ToString(dr["BCFemale"]),
                            SCMale = Convert.ToString(dr["SCMale"]),
                            SCFemale = Convert.ToString(dr["SCFemale"])
                        });
                    }
                }

                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }

        /// <summary>
        /// Lists the students of a branch, class and section with their compulsory, optional and
        /// additional subject columns. StudentId is converted to an int, so a DBNull there fails
        /// the whole call. The other fields are text and become empty strings on DBNull.
        /// </summary>
        public ResponseStudent GetStudentSubjectList(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;
            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] DataSetTables = new string[] { "StudentMaster" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                 dbParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                 dbParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentSubjectList", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The AdmissionNumber and ClassMasterName columns feed the AdmissionNo and
                        // ClassName properties; the remaining properties follow their column
                        // names.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                            CompulsorySubject = Convert.ToString(dr["CompulsorySubject"]),
                            OptionalSubject = Convert.ToString(dr["OptionalSubject"]),
                            AdditionalSubject = Convert.ToString(dr["AdditionalSubject"]),
                        });
                    }
                }

                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }        

        /// <summary>
        /// Reads two result sets. The second holds per-class, per-section strength with male and
        /// female counts. The first holds branch header details: name, address, mobile, email and
        /// logo. The count rows are mapped first into one list, then every branch row is given that
        /// same list instance, so all returned Student objects share it and a change made through
        /// one is seen through the others.
        /// </summary>
        public ResponseStudent GetStudentGenderClassSectionwise(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent resp = null;
            try
            {
                Hashtable keyValue = new Hashtable();
                CommandExecutor dbCommandWrapper = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Two table names are listed, one for each result set read below.
                string[] DataSetTables = new string[] { "StudentMaster", "SubjectList" };

                SpParameters dbParameters = new SpParameters(RdbmsType.SqlServer);
                dbParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                dbParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                dbParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);

                dbParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                dbParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                dbCommandWrapper.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETMaleFemaleStrenth", ds, DataSetTables, dbParameters);

                string rcode = Convert.ToString(dbParameters.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(dbParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                List<StudentSubjectList> objStudentSubjectList = new List<StudentSubjectList>();
                // The guard only checks that some table exists, but the first loop reads
                // Tables[1], so the procedure must return both result sets. If it returns only
                // one, the index throws and the catch path returns code "0".
                if (ds != null && ds.Tables.Count > 0)
                {
                    // The count list is built before the branch rows so that the finished list can
                    // be attached to each of them. The "male" column name matches regardless of
                    // case, like the other lookups.
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        objStudentSubjectList.Add(new StudentSubjectList
                        {
                            Class = Convert.ToString(dr["Class"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            Strength = Convert.ToString(dr["strength"]),
                            Female = Convert.ToString(dr["Female"]),
                            Male = Convert.ToString(dr["male"]),
                        });
                    }

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each header row gets the full count list, so if the first table has two
                        // rows, both carry the same set of class and section counts.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            BranchName = Convert.ToString(dr["BranchName"]),
                            BranchAddress = Convert.ToString(dr["Address"]),
                            BranchPhoneNo = Convert.ToString(dr["Mobile"]),
                            BranchEmail = Convert.ToString(dr["EmailId"]),
                            BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            StudentAssignedSubjectList = objStudentSubjectList
                        });
                    }
                }

                // The procedure's code and message are returned however many rows were mapped,
                // including when the header table is empty and the count list is therefore not
                // returned at all.
                resp = new ResponseStudent();
                resp.responseCode = rcode;
                resp.responseMessage = rmessage;
                resp.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // Follows the same error contract as the other methods: code "0", the exception
                // text, and a null payload.
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                resp = new ResponseStudent();
                resp.responseCode = "0";
                resp.responseMessage = ex.Message;
                resp.responseObject = null;
                return resp;
            }

            return resp;
        }
    }
}
