/*
 * Answers allowance, salary, statutory-form and tax-declaration requests through SQL Server stored
 * procedures and shapes their results into a ResponseAllowancesBO. Each public method reads the
 * connection string from the application's "Setting" table, fills SpParameters from an
 * AllowancesBO, runs one procedure through CommandExecutor into a DataSet and, where declared,
 * reads @Rcode and @Rmessage. Returned rows are copied into typed lists, or serialized to JSON,
 * and wrapped in a one-element List<AllowancesBO>. Save/get methods pick real values or DBNull by
 * the lower-cased Action. One lazily created instance is shared via _getInstance, and any
 * exception inside a method's try returns responseCode "0" with its message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.Salary.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Web;
using static BusinessLayer.CommonClass.CommonMethods;

namespace BusinessLayer.Salary.API
{
    /// <summary>
    /// Each method builds its own executor, parameter set and DataSet, so calls do not depend on
    /// call order. The one exception is that the Form and tax computation methods copy the shared
    /// objAllDetails property into their reply.
    /// </summary>
    public class Allowances
    {
        /// <summary>
        /// Backing field for _getInstance. It is null until the getter is first read, and nothing
        /// in this class clears it again.
        /// </summary>
        private static Allowances objAllowances;

        /// <summary>
        /// The instance is created lazily and shared by every caller.
        /// </summary>
        public static Allowances _getInstance
        {
            get
            {
                // Once the field is set, this test is false on every later read. All callers then
                // get the same object and see the same values in its public list properties.
                if (objAllowances == null)
                {
                    objAllowances = new Allowances();
                }
                return objAllowances;
            }
        }

        /// <summary>
        /// Public list property of the shared instance. The allowance method below declares a local
        /// with this same name, so the rows it builds go into the reply and leave this property
        /// untouched.
        /// </summary>
        public List<AllowancesList> objAllowancesList { get; set; }

        /// <summary>
        /// Same pattern as objAllowancesList: the getbothallowance branch builds a local of this
        /// name and puts it in the reply, not here.
        /// </summary>
        public List<EarningAllowancesList1> objEarningAllowancesList1 { get; set; }

        /// <summary>
        /// Deduction counterpart of objEarningAllowancesList1. It is also hidden by a same-named
        /// local in the method below.
        /// </summary>
        public List<DeductionAllowancesList1> objDeductionAllowancesList1 { get; set; }

        /// <summary>
        /// Runs every earning and deduction allowance action through one procedure, with Action
        /// choosing the parameter set. The reply shape depends only on whether Action is
        /// getbothallowance, which reads two result sets. Every other action, including save,
        /// update and delete, reads result set 0 as a flat AllowancesList. Matching ignores case
        /// because each comparison lower-cases Action first.
        /// </summary>
        public ResponseAllowancesBO SaveUpdateDeleteGetEarningDeductionAllowances(AllowancesBO objAllowancesBO)
        {
            // Stays null until one of the branches below or the catch assigns it; that reference
            // is what the caller receives.
            ResponseAllowancesBO objResponse = null;
            try
            {
                // The "Setting" Hashtable lives in application state, so this needs a live HTTP
                // request. With no HttpContext.Current, the access throws inside the try and the
                // caller gets the catch reply with code "0".
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                // A new executor is built for every call from the "ConnectionString" entry, so
                // nothing is cached between requests. A changed setting is picked up on the next
                // call.
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                // The code below reads the sets by index 0 and 1, not by these names. Set 1 is
                // read only for getbothallowance.
                string[] tableNames = new string[] { "AppSettingList",
                                                     "AppSettingList1"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                // @Action, @BranchId and @CreatedBy are sent for every action, before the branch
                // that adds the action-specific fields.
                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@CreatedBy", DbType.Int32, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                // Parameters by action: saveearning and savededuction send the name with DBNull Id
                // and IsActive; the two updates send all three; the two deletes send only Id; the
                // three gets send all three as DBNull. An Action matching none of these adds no
                // @AllowancesName, @Id or @IsActive at all. A null Action throws at ToLower and
                // ends in the catch reply.
                if(objAllowancesBO.Action.ToLower() == "saveearning")
                {
                    // A save takes only the name from the request; Id and IsActive go as DBNull
                    // whatever the request holds in them.
                    objSpParameters.Add("@AllowancesName", DbType.String, objAllowancesBO.AllowancesName, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "updateearning")
                {
                    // Update is the only earning action that passes the request's IsActive, so a
                    // status change goes through updateearning with Id set.
                    objSpParameters.Add("@AllowancesName", DbType.String, objAllowancesBO.AllowancesName, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, objAllowancesBO.Id, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, objAllowancesBO.IsActive, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "getearningallowance")
                {
                    // The get actions leave all three as DBNull, so only @Action, @BranchId,
                    // @CreatedBy and @IPAddress carry values from this side.
                    objSpParameters.Add("@AllowancesName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "deleteearning")
                {
                    // Delete sends just Id; any name or status in the request is ignored.
                    objSpParameters.Add("@AllowancesName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, objAllowancesBO.Id, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "savededuction")
                {
                    // The deduction branches send exactly the same fields as their earning twins.
                    // Only the @Action text tells the procedure which kind is meant.
                    objSpParameters.Add("@AllowancesName", DbType.String, objAllowancesBO.AllowancesName, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "updatededuction")
                {
                    objSpParameters.Add("@AllowancesName", DbType.String, objAllowancesBO.AllowancesName, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, objAllowancesBO.Id, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, objAllowancesBO.IsActive, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "getdeductionallowance")
                {
                    objSpParameters.Add("@AllowancesName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "deletededuction")
                {
                    objSpParameters.Add("@AllowancesName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, objAllowancesBO.Id, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "getbothallowance")
                {
                    // getbothallowance sends the same all-DBNull fields as the single-kind gets.
                    // The difference is in how the result sets are read below.
                    objSpParameters.Add("@AllowancesName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Id", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                }
                // The caller's address from CommonMethods.GetIPAddress is sent with every action,
                // reads included.
                objSpParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Output slots for the procedure's status. Their values are read right after
                // execution through GetOutputParamValue.
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                // Executes the procedure once; ds receives whatever result sets it returns, in
                // order.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Salary.SaveUpdateDeleteGetEarningDeductionAllowances", ds, tableNames, objSpParameters);
                // Convert.ToString turns the Int16 status into text, e.g. 1 becomes "1". A DBNull
                // or null value becomes the empty string, so responseCode is "" when the procedure
                // never sets it.
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // These locals hide the same-named properties; the fresh lists are what go into
                // the reply.
                List<AllowancesList> objAllowancesList = new List<AllowancesList>();
                List<EarningAllowancesList1> objEarningAllowancesList1 = new List<EarningAllowancesList1>();
                List<DeductionAllowancesList1> objDeductionAllowancesList1 = new List<DeductionAllowancesList1>();
                if (ds != null)
                {
                    // Any action other than getbothallowance is read as a flat list. A save or
                    // delete reply therefore lists whatever rows the procedure selects after its
                    // change.
                    if (objAllowancesBO.Action.ToLower() != "getbothallowance")
                    {
                        // With no result set at all, the reply is code "0" with "No record exist",
                        // and the procedure's own @Rcode and @Rmessage are not passed on. An empty
                        // set 0 is different: it takes this branch and produces an empty list.
                        if (ds.Tables.Count > 0)
                        {
                            // Id and BranchId go through Convert.ToInt32, so a DBNull in either
                            // throws InvalidCastException and the whole call returns the catch
                            // reply. IsActive and UploadDate are kept as text, so a bit column
                            // arrives as "True" or "False".
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objAllowancesList.Add(new AllowancesList()
                                {
                                    Id = Convert.ToInt32(dr["Id"]),
                                    AllowancesName = Convert.ToString(dr["AllowancesName"]),
                                    BranchId = Convert.ToInt32(dr["BranchId"]),
                                    IsActive = Convert.ToString(dr["IsActive"]),
                                    UploadDate = Convert.ToString(dr["UploadDate"]),
                                });
                            }
                            // The list is wrapped in a one-element List<AllowancesBO>, so callers
                            // read responseObject[0].AllowancesList.
                            objResponse = new ResponseAllowancesBO();
                            List<AllowancesBO> objList = new List<AllowancesBO>();
                            objList.Add(new AllowancesBO()
                            {
                                AllowancesList = objAllowancesList
                            });
                            // RecordCount is the row count of set 0, e.g. 3 rows give 3. An empty
                            // set gives 0 together with the procedure's own code and message.
                            objResponse.RecordCount = ds.Tables[0].Rows.Count;
                            objResponse.responseCode = Rcode;
                            objResponse.responseMessage = Rmessage;
                            objResponse.responseObject = objList;

                        }
                        else
                        {
                            // RecordCount is not assigned on this path, so it keeps the
                            // ResponseAllowancesBO default.
                            objResponse = new ResponseAllowancesBO();
                            objResponse.responseCode = "0";
                            objResponse.responseMessage = "No record exist";
                            objResponse.responseObject = null;
                        }
                    }
                    else
                    {
                        // For getbothallowance, set 0 is read as earnings and set 1 as deductions.
                        // Only the Id and AllowancesName columns are taken from each.
                        if (ds.Tables.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objEarningAllowancesList1.Add(new EarningAllowancesList1()
                                {
                                    EarningAllowanceId = Convert.ToInt32(dr["Id"]),
                                    EarningAllowanceName = Convert.ToString(dr["AllowancesName"])
                                });
                            }
                        }
                        if (ds.Tables.Count > 0)
                        {
                            // This action needs the procedure to return a second result set,
                            // because Tables[1] on a one-set DataSet throws and the catch replies.
                            // Each row's Id becomes DeductionAllowanceId.
                            foreach (DataRow dr in ds.Tables[1].Rows)
                            {
                                objDeductionAllowancesList1.Add(new DeductionAllowancesList1()
                                {
                                    DeductionAllowanceId = Convert.ToInt32(dr["Id"]),
                                    DeductionAllowanceName = Convert.ToString(dr["AllowancesName"])
                                });
                            }
                        }
                        // Both lists share one AllowancesBO, so responseObject[0] carries earnings
                        // and deductions side by side.
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            EarningAllowancesList1 = objEarningAllowancesList1,
                            DeductionAllowancesList1 = objDeductionAllowancesList1,
                        });
                        // RecordCount counts earnings only: 4 earning rows and 2 deduction rows
                        // give 4. The deduction count has to come from the list length.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                }
                

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                // Any exception in the try, such as a failed cast, a missing setting or an
                // unexpected result shape, lands here. The reply has code "0", the exception's
                // message, no rows, and RecordCount at its default.
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }


        /// <summary>
        /// Public list property on the shared instance; the salary methods below fill same-named
        /// locals instead of it.
        /// </summary>
        public List<StaffSalaryDetails> objStaffSalaryDetails { get; set; }

        /// <summary>
        /// Unlike the other list properties, this one is read. GetForm16Record, GetForm11Record,
        /// GetForm3ARecord, GetForm6ARecord and GetTaxComputationRecord have no local
        /// objAllDetails, so their AllDetails field takes whatever this property holds on the
        /// shared instance.
        /// </summary>
        public List<AllDetails> objAllDetails { get; set; }

        /// <summary>
        /// Lists staff with gross, deduction and net pay for one branch and month. The five filters
        /// go to Salary.GetsalaryStaffRecord, and set 0 comes back as StaffSalaryDetails with five
        /// fields each.
        /// </summary>
        public ResponseAllowancesBO GetsalaryStaffRecord(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                // One name only, since nothing beyond set 0 is read.
                string[] tableNames = new string[] { "AppSettingList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                // EmployeeStatus and MonthId travel as Int32, while EmployeeType and Year travel
                // as strings.
                objSpParameters.Add("@EmployeeStatus", DbType.Int32, objAllowancesBO.EmployeeStatus, ParameterDirection.Input);
                objSpParameters.Add("@EmployeeType", DbType.String, objAllowancesBO.EmployeeType, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                objSpParameters.Add("@MonthId", DbType.Int32, objAllowancesBO.MonthId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Salary.GetsalaryStaffRecord", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Only StaffId is converted to an integer, so a DBNull StaffId throws. The
                        // pay columns are carried as text formatted by the current culture, e.g. a
                        // decimal 25000.00 becomes "25000.00".
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStaffSalaryDetails.Add(new StaffSalaryDetails()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TDeduction = Convert.ToString(dr["TDeduction"]),
                                NetSalary = Convert.ToString(dr["NetSalary"])
                            });
                        }

                        // Built whenever at least one result set exists. Set 0 may still be empty,
                        // which gives an empty list and RecordCount 0.
                        objResponse = new ResponseAllowancesBO();


                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetails
                        });

                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        // With no result set, the reply is "No record exist" with code "0" in
                        // place of the procedure's @Rcode and @Rmessage.
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                // Failures here include a DBNull StaffId and a missing "Setting" entry; both
                // produce code "0" with the exception text.
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Builds salary-slip data for chosen staff. The caller's StaffSalaryDetail entries supply
        /// the staff Ids, and the procedure returns header details in set 0 and pay figures in set
        /// 1. No status outputs are declared, so a successful reply leaves responseCode and
        /// responseMessage unset.
        /// </summary>
        public ResponseAllowancesBO GetsalaryslipRecord(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" ,
                                                        "AppSettingList1"};

                // One-column table for the table-valued parameter. Columns.Add with only a name
                // makes a string column, so Id 12 is stored as "12". SQL Server binds a DataTable
                // to a table type by column position, so this column lines up with the type's
                // first column.
                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");
                // StaffSalaryDetail must not be null, because foreach over null throws and the
                // catch replies. Ids 12 and 15 give two rows; an empty list sends a table with no
                // rows.
                foreach (StaffSalaryDetails objStaffSalaryDetails in objAllowancesBO.StaffSalaryDetail)
                {
                    objStaffId.Rows.Add(objStaffSalaryDetails.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                // AddSQL with SqlDbType.Structured passes the DataTable as a table-valued
                // parameter rather than a scalar.
                objSpParameters.AddSQL("@lstStaffId", SqlDbType.Structured, objStaffId, ParameterDirection.Input);
                // The procedure name has no schema prefix, unlike the Salary.* calls, so SQL
                // Server resolves it through the caller's default schema and then dbo.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetSalarySliprecord", ds, tableNames, objSpParameters);

                List<StaffSalaryDetails> objStaffSalaryDetailsList = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // The procedure must return two result sets for this read, since Tables[1]
                        // is indexed directly. Set 1 holds the pay figures, with its Id in
                        // StaffMasterId and total deductions in TotalDeduction, mapped onto the
                        // same StaffSalaryDetails fields the list reports use.
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objStaffSalaryDetailsList.Add(new StaffSalaryDetails()
                            {
                                StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TDeduction = Convert.ToString(dr["TotalDeduction"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                Adv = Convert.ToString(dr["Adv"]),
                                Rate = Convert.ToString(dr["Rate"]),
                                Period = Convert.ToString(dr["Period"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                DA = Convert.ToString(dr["DA"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                ProvidentFund = Convert.ToString(dr["ProvidentFund"]),
                                ESI = Convert.ToString(dr["ESI"]),
                                IncomeTax = Convert.ToString(dr["IncomeTax"]),
                                


                            });
                        }
                        // Set 0 holds per-staff header details such as branch, designation and the
                        // PF, UAN and PAN numbers. The two lists are not joined here; each item
                        // keeps its own StaffId.
                        if (ds.Tables.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objAllDetails.Add(new AllDetails()
                                {
                                  StaffId = Convert.ToInt32(dr["StaffId"]),
                                  StaffName = Convert.ToString(dr["StaffName"]),
                                  BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                  EmailId = Convert.ToString(dr["EmailId"]),
                                  AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                  MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                  BranchName = Convert.ToString(dr["BranchName"]),
                                  AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                  Designation = Convert.ToString(dr["Designation"]),
                                  PFNo = Convert.ToString(dr["PFNo"]),
                                UAN = Convert.ToString(dr["UAN"]),
                                PAN = Convert.ToString(dr["PAN"])
                                });

                            }
                        }
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetailsList,
                            AllDetails = objAllDetails
                        });
                        // RecordCount follows the header rows in set 0, not the pay rows, e.g. 2
                        // headers with 2 pay rows give 2.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }


            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                // A null StaffSalaryDetail, a DBNull in StaffMasterId or StaffId, or a missing set
                // 1 ends here with code "0".
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Yearly version of GetsalaryStaffRecord: a session value replaces Year and MonthId, and
        /// each row adds DesignationName and MobileNo.
        /// </summary>
        public ResponseAllowancesBO GetStaffRecordbyYearly(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@EmployeeStatus", DbType.Int32, objAllowancesBO.EmployeeStatus, ParameterDirection.Input);
                objSpParameters.Add("@EmployeeType", DbType.String, objAllowancesBO.EmployeeType, ParameterDirection.Input);
                // @Session comes from SessionId and is sent as text, as in the other slip and
                // export methods.
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Salary.GetStaffRecordbyyearly", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Mapping matches GetsalaryStaffRecord apart from the two extra text
                        // columns; only StaffId can throw on DBNull.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStaffSalaryDetails.Add(new StaffSalaryDetails()
                            {
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TDeduction = Convert.ToString(dr["TDeduction"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                MobileNo = Convert.ToString(dr["MobileNo"]),
                            });

                        }

                        objResponse = new ResponseAllowancesBO();


                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetails
                        });

                        // RecordCount equals the number of staff rows in set 0.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        public ResponseAllowancesBO GetsalaryslipRecordbyMonthly(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" ,
                                                        "AppSettingList1"};

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");
                foreach (StaffSalaryDetails objStaffSalaryDetails in objAllowancesBO.StaffSalaryDetail)
                {
                    objStaffId.Rows.Add(objStaffSalaryDetails.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                // FromDate and ToDate are forwarded exactly as given, with no parsing or
                // reformatting, unlike the dd-MM-yyyy handling in the HRA and section methods.
                objSpParameters.Add("@FromMonth", DbType.String, objAllowancesBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToMonth", DbType.String, objAllowancesBO.ToDate, ParameterDirection.Input);
                objSpParameters.AddSQL("@lstStaffId", SqlDbType.Structured, objStaffId, ParameterDirection.Input);
                // No @Rcode or @Rmessage are declared here either, so responseCode and
                // responseMessage stay unset on success.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.GetSalarySliprecordbymonthly", ds, tableNames, objSpParameters);

                List<StaffSalaryDetails> objStaffSalaryDetailsList = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {

                        // Pay rows come from set 1, with the months column filling Months; the
                        // remaining columns map as in GetsalaryslipRecord.
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objStaffSalaryDetailsList.Add(new StaffSalaryDetails()
                            {
                                StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                                Months = Convert.ToString(dr["months"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TDeduction = Convert.ToString(dr["TotalDeduction"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                Adv = Convert.ToString(dr["Adv"]),
                                Rate = Convert.ToString(dr["Rate"]),
                                Period = Convert.ToString(dr["Period"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                DA = Convert.ToString(dr["DA"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                ProvidentFund = Convert.ToString(dr["ProvidentFund"]),
                                ESI = Convert.ToString(dr["ESI"]),
                                IncomeTax = Convert.ToString(dr["IncomeTax"]),
                            });
                        }
                        if (ds.Tables.Count > 0)
                        {
                            foreach(DataRow dr in ds.Tables[0].Rows)
                            {
                                // Header details from set 0, identical in shape to the single-slip
                                // method, so one layout can read both replies.
                                objAllDetails.Add(new AllDetails()
                                {
                                    StaffId = Convert.ToInt32(dr["StaffId"]),
                                    StaffName = Convert.ToString(dr["StaffName"]),
                                    BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                    EmailId = Convert.ToString(dr["EmailId"]),
                                    AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    BranchName = Convert.ToString(dr["BranchName"]),
                                    AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                    Designation = Convert.ToString(dr["Designation"]),
                                    PFNo = Convert.ToString(dr["PFNo"]),
                                    UAN = Convert.ToString(dr["UAN"]),
                                    PAN = Convert.ToString(dr["PAN"])
                                });
                            }
                        }
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetailsList,
                            AllDetails = objAllDetails
                        });
                        // RecordCount counts header rows in set 0, so it does not reflect how many
                        // month rows set 1 returned.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = objList;

                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Like GetsalaryslipRecordbyMonthly, but bounded by session alone, with no month range.
        /// </summary>
        public ResponseAllowancesBO GetsalaryslipRecordbyYearly(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" ,
                                                        "AppSettingList1"};

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");
                foreach (StaffSalaryDetails objStaffSalaryDetails in objAllowancesBO.StaffSalaryDetail)
                {
                    objStaffId.Rows.Add(objStaffSalaryDetails.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                // The staff table goes in @lstStaffId as in the other slip methods; a null
                // StaffSalaryDetail throws before the call.
                objSpParameters.AddSQL("@lstStaffId", SqlDbType.Structured, objStaffId, ParameterDirection.Input);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.GetSalarySliprecordbyyearly", ds, tableNames, objSpParameters);

                List<StaffSalaryDetails> objStaffSalaryDetailsList = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Same pay-row mapping as the monthly version, months column included.
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objStaffSalaryDetailsList.Add(new StaffSalaryDetails()
                            {
                                StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                                Months = Convert.ToString(dr["months"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TDeduction = Convert.ToString(dr["TotalDeduction"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                Adv = Convert.ToString(dr["Adv"]),
                                Rate = Convert.ToString(dr["Rate"]),
                                Period = Convert.ToString(dr["Period"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                DA = Convert.ToString(dr["DA"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                ProvidentFund = Convert.ToString(dr["ProvidentFund"]),
                                ESI = Convert.ToString(dr["ESI"]),
                                IncomeTax = Convert.ToString(dr["IncomeTax"]),
                            });
                        }
                        if (ds.Tables.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objAllDetails.Add(new AllDetails()
                                {
                                    StaffId = Convert.ToInt32(dr["StaffId"]),
                                    StaffName = Convert.ToString(dr["StaffName"]),
                                    BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                    EmailId = Convert.ToString(dr["EmailId"]),
                                    AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                    MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                    BranchName = Convert.ToString(dr["BranchName"]),
                                    AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                    Designation = Convert.ToString(dr["Designation"]),
                                    PFNo = Convert.ToString(dr["PFNo"]),
                                    UAN = Convert.ToString(dr["UAN"]),
                                    PAN = Convert.ToString(dr["PAN"])
                                });
                            }
                        }
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetailsList,
                            AllDetails = objAllDetails
                        });
                        // As in the monthly version, RecordCount is the header count and no status
                        // code is set on success.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = objList;

                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Export feed for a month range, with no staff filter: every staff member the procedure
        /// returns for the branch and session comes back in one flat list. Each row carries pay
        /// figures together with PAN, UAN and StaffName.
        /// </summary>
        public ResponseAllowancesBO GetStaffRecordbyMonthlyForExcel(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                // The month bounds are passed as raw text from FromDate and ToDate.
                objSpParameters.Add("@FromMonth", DbType.String, objAllowancesBO.FromDate, ParameterDirection.Input);
                objSpParameters.Add("@ToMonth", DbType.String, objAllowancesBO.ToDate, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.GetSalarySliprecordbyMonthlyForExcel", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Set 0 already combines pay and identity columns, so one list is enough.
                        // StaffMasterId is the only integer conversion and the only column whose
                        // DBNull throws.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objStaffSalaryDetails.Add(new StaffSalaryDetails()
                            {
                                StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                                Months = Convert.ToString(dr["months"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TDeduction = Convert.ToString(dr["TotalDeduction"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                Adv = Convert.ToString(dr["Adv"]),
                                Rate = Convert.ToString(dr["Rate"]),
                                Period = Convert.ToString(dr["Period"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                DA = Convert.ToString(dr["DA"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                ProvidentFund = Convert.ToString(dr["ProvidentFund"]),
                                ESI = Convert.ToString(dr["ESI"]),
                                IncomeTax = Convert.ToString(dr["IncomeTax"]),
                                PAN = Convert.ToString(dr["PAN"]),
                                UAN = Convert.ToString(dr["UAN"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                            });
                        }

                        objResponse = new ResponseAllowancesBO();


                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetails
                        });

                        // RecordCount is the row count of the flat list, with Rcode and Rmessage
                        // passed through.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Public list property; the Form methods build same-named locals instead of filling it.
        /// </summary>
        public List<StaffForm16Report> objStaffForm16Report { get; set; }

        public ResponseAllowancesBO GetForm16Record(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");
                // StaffIdList must be non-null; an empty list sends an empty table.
                foreach (StaffIdList objStaffIds in objAllowancesBO.StaffIdList)
                {
                    objStaffId.Rows.Add(objStaffIds.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                objSpParameters.AddSQL("@StaffId", SqlDbType.Structured, objStaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetForm16Details", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffForm16Report> objStaffForm16Report = new List<StaffForm16Report>();
                if (ds != null)
                {
                    // The test here is on the rows of set 0, not the number of sets. An empty set
                    // 0 gives "No record exist" with code "0" rather than an empty list.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // StaffId stays text in this type, and every column, tax slabs
                            // included, is copied with Convert.ToString. DBNull values therefore
                            // become empty strings instead of throwing.
                            objStaffForm16Report.Add(new StaffForm16Report()
                            {
                                StaffId = Convert.ToString(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                DisplayBranchName = Convert.ToString(dr["DisplayBranchName"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                AddressLine3 = Convert.ToString(dr["AddressLine3"]),
                                AddressLine4 = Convert.ToString(dr["AddressLine4"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                PanNo = Convert.ToString(dr["PanNo"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                DA = Convert.ToString(dr["DA"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                Allowance = Convert.ToString(dr["Allowance"]),
                                Spl_Allowanance = Convert.ToString(dr["Spl_Allowanance"]),
                                Gross_Salary = Convert.ToString(dr["Gross_Salary"]),
                                Standard_Deduction = Convert.ToString(dr["Standard_Deduction"]),
                                Balance = Convert.ToString(dr["Balance"]),
                                Total_Payable_Tax = Convert.ToString(dr["Total_Payable_Tax"]),
                                FivePerTax = Convert.ToString(dr["FivePerTax"]),
                                TwentyPerTax = Convert.ToString(dr["TwentyPerTax"]),
                                ThirtyPerTax = Convert.ToString(dr["ThirtyPerTax"])
                            });
                        }
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        // AllDetails takes the class-level objAllDetails of the shared instance,
                        // because no local of that name exists in this method.
                        objList.Add(new AllowancesBO()
                        {
                            StaffForm16Report = objStaffForm16Report,
                            AllDetails = objAllDetails,
                        });
                        // RecordCount is the number of Form 16 rows, which is at least 1 on this
                        // path.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        public ResponseAllowancesBO ModelSalaryReport(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");   
                
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                // MonthId goes as Int32 and Session as text; no staff list is sent.
                objSpParameters.Add("@MonthId", DbType.Int32, objAllowancesBO.MonthId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Salary.ModelSalaryReport", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Id, BranchId, StaffId, EmpId and OldPF go through Convert.ToInt32,
                            // so a DBNull in any of them fails the whole call. ProvidentFund here
                            // holds the PFNO column, EmpId lands in EmpId1, and TDeduction takes
                            // the Total column.
                            objStaffSalaryDetails.Add(new StaffSalaryDetails()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                ProvidentFund = Convert.ToString(dr["PFNO"]),
                                UAN = Convert.ToString(dr["UAN"]),
                                PAN = Convert.ToString(dr["PAN"]),
                                NameofEmployee = Convert.ToString(dr["NameofEmployee"]),
                                Designation = Convert.ToString(dr["Designation"]),
                                EmpId1 = Convert.ToInt32(dr["EmpId"]),
                                Rate = Convert.ToString(dr["Rate"]),
                                Period = Convert.ToString(dr["Period"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                DA = Convert.ToString(dr["DA"]),
                                OLDDA = Convert.ToString(dr["OLDDA"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                IncomeTax = Convert.ToString(dr["IncomeTax"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                ContToCoronaFund = Convert.ToString(dr["ContToCoronaFund"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                ESI = Convert.ToString(dr["ESI"]),
                                OldPF = Convert.ToInt32(dr["OldPF"]),
                                TDeduction = Convert.ToString(dr["Total"])
                            });
                        }
                        // The whole register goes back as one list in
                        // responseObject[0].StaffSalaryDetail.
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetails
                        });
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }


        /// <summary>
        /// Yearly export counterpart of GetStaffRecordbyMonthlyForExcel. Only branch and session
        /// filter the rows, and each row mixes pay figures with PAN, UAN and StaffName.
        /// </summary>
        public ResponseAllowancesBO GetStaffRecordbyYearlyForExcel(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "valbefen.GetSalarySliprecordbyyearlyForExcel", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The column mapping matches the monthly export field for field,
                            // including StaffMasterId as the only integer.
                            objStaffSalaryDetails.Add(new StaffSalaryDetails()
                            {
                                StaffId = Convert.ToInt32(dr["StaffMasterId"]),
                                Months = Convert.ToString(dr["months"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TDeduction = Convert.ToString(dr["TotalDeduction"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                Adv = Convert.ToString(dr["Adv"]),
                                Rate = Convert.ToString(dr["Rate"]),
                                Period = Convert.ToString(dr["Period"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                DA = Convert.ToString(dr["DA"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                ProvidentFund = Convert.ToString(dr["ProvidentFund"]),
                                ESI = Convert.ToString(dr["ESI"]),
                                IncomeTax = Convert.ToString(dr["IncomeTax"]),
                                PAN = Convert.ToString(dr["PAN"]),
                                UAN = Convert.ToString(dr["UAN"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                            });
                        }

                        objResponse = new ResponseAllowancesBO();


                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetails
                        });

                        // RecordCount is the number of export rows, with the procedure's status
                        // passed through.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Form 11 data for chosen staff, following the same flow as GetForm16Record with
        /// dbo.GetForm11Details. It reuses StaffForm16Report to carry personal details such as DOB,
        /// family names, gender, contact and qualification.
        /// </summary>
        public ResponseAllowancesBO GetForm11Record(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");
                // Ids come from StaffIdList, so a null list throws before any database call.
                foreach (StaffIdList objStaffIds in objAllowancesBO.StaffIdList)
                {
                    objStaffId.Rows.Add(objStaffIds.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Session", DbType.String, objAllowancesBO.SessionId, ParameterDirection.Input);
                objSpParameters.AddSQL("@StaffId", SqlDbType.Structured, objStaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetForm11Details", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffForm16Report> objStaffForm16Report = new List<StaffForm16Report>();
                if (ds != null)
                {
                    // An empty set 0 gives the "No record exist" reply, as in GetForm16Record.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Both the PanNo and PAN columns are read into separate fields, all as
                            // text.
                            objStaffForm16Report.Add(new StaffForm16Report()
                            {
                                StaffId = Convert.ToString(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                PanNo = Convert.ToString(dr["PanNo"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                HusbandName = Convert.ToString(dr["HusbandName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                UAN = Convert.ToString(dr["UAN"]),
                                PAN = Convert.ToString(dr["PAN"]),
                                Qualification = Convert.ToString(dr["Qualification"]),
                            });
                        }
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        // AllDetails again comes from the shared instance property.
                        objList.Add(new AllowancesBO()
                        {
                            StaffForm16Report = objStaffForm16Report,
                            AllDetails = objAllDetails,
                        });
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }
        /// <summary>
        /// Public list property; GetForm3ARecord and the computation methods use locals of this
        /// name.
        /// </summary>
        public List<MonthWiseList> objMonthWise { get; set; }
        /// <summary>
        /// Public list property; GetForm3ARecord builds its own local StaffDetailList instead.
        /// </summary>
        public List<StaffDetailList> objStaffDetail { get; set; }

        /// <summary>
        /// Form 3A data, read from three result sets in order: set 0 as staff names, set 1 as month
        /// rows of net pay and fund amounts, and set 2 as per-staff totals.
        /// </summary>
        public ResponseAllowancesBO GetForm3ARecord(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails",
                    "Monthdetail",
                    "StaffDetails"
                   
                };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");
                // Ids come from StaffIdList; a null list throws before the procedure runs.
                foreach (StaffIdList objStaffIds in objAllowancesBO.StaffIdList)
                {
                    objStaffId.Rows.Add(objStaffIds.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                // @Session is declared Int32 here and fed from Year1, while the slip methods send
                // SessionId as text.
                objSpParameters.Add("@Session", DbType.Int32, objAllowancesBO.Year1, ParameterDirection.Input);
                objSpParameters.AddSQL("@StaffId", SqlDbType.Structured, objStaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetForm3ADetails", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffForm16Report> objStaffForm16Report = new List<StaffForm16Report>();
                // The set 0 list always exists, possibly empty, while the set 1 and set 2 lists
                // start null.
                List<MonthWiseList> objMonthWise = null;
                List<StaffDetailList> objStaffDetail = null;
                if (ds != null)
                {
                    
                
                        // The procedure must return three result sets, because Tables[0], [1] and
                        // [2] are indexed without a count check and a missing one throws into the
                        // catch. An empty set 0 does not lead to "No record exist": the reply is
                        // still built with an empty list and RecordCount 0.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Only StaffId and StaffName are read from set 0.
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                objStaffForm16Report.Add(new StaffForm16Report()
                                {
                                    StaffId = Convert.ToString(dr["StaffId"]),
                                    StaffName = Convert.ToString(dr["StaffName"]),

                                });
                            }
                        }
                        
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            // objMonthWise is filled only when set 1 has rows. With none, the
                            // list stays null.
                            objMonthWise = new List<MonthWiseList>();
                            foreach (DataRow dr in ds.Tables[1].Rows)
                            {
                                // Staffmasterid fills StaffId, and every amount, AddingNetSandPf
                                // included, is copied as text without arithmetic.
                                objMonthWise.Add(new MonthWiseList()
                                {
                                    StaffId = Convert.ToString(dr["Staffmasterid"]),
                                    NetSalary = Convert.ToString(dr["NetSalary"]),
                                    Months = Convert.ToString(dr["Months"]),
                                    ProvidentFund = Convert.ToString(dr["ProvidentFund"]),
                                    EpfDifference = Convert.ToString(dr["EpfDifference"]),
                                    PensionFund = Convert.ToString(dr["PensionFund"]),
                                    StaffName = Convert.ToString(dr["StaffName"]),
                                    PFNo = Convert.ToString(dr["PFNo"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    AddingNetSandPf = Convert.ToString(dr["AddingNetSandPf"])
                                });
                            }
                        }
                        if (ds.Tables[2].Rows.Count > 0)
                        {
                            // objStaffDetail follows the same rule: it stays null when set 2 is
                            // empty.
                            objStaffDetail = new List<StaffDetailList>();
                            foreach (DataRow dr in ds.Tables[2].Rows)
                            {
                                // Totals per staff member come from the procedure as text; nothing
                                // is summed here.
                                objStaffDetail.Add(new StaffDetailList()
                                {
                                    StaffId = Convert.ToString(dr["StaffId"]),
                                    TotalNetSalary = Convert.ToString(dr["TotalNetSalary"]),
                                    TotalProvidentFund = Convert.ToString(dr["TotalProvidentFund"]),
                                    TotalPensionFund = Convert.ToString(dr["TotalPensionFund"]),
                                    TotalEpfDifference = Convert.ToString(dr["TotalEpfDifference"])
                                });
                            }
                        }
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        // All three lists travel in one AllowancesBO, with AllDetails taken from
                        // the shared instance.
                        objList.Add(new AllowancesBO()
                        {
                            StaffForm16Report = objStaffForm16Report,
                            MonthWiseList = objMonthWise,
                            StaffDetailList = objStaffDetail,
                            AllDetails = objAllDetails,
                        });
                        // RecordCount counts staff rows in set 0 only, not month or total rows.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Form 6A data for a branch and year: one result set of per-staff fund rows, with no staff
        /// filter.
        /// </summary>
        public ResponseAllowancesBO GetForm6ARecord(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "Monthdetail"   
                                             };

                DataTable objStaffId = new DataTable();
                
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                // @Session is Int32 from Year1, as in GetForm3ARecord.
                objSpParameters.Add("@Session", DbType.Int32, objAllowancesBO.Year1, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetForm6ADetails", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffForm16Report> objStaffForm16Report = new List<StaffForm16Report>();
                List<MonthWiseList> objMonthWise = null;
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The list is only built when rows exist. Otherwise MonthWiseList is null.
                        objMonthWise = new List<MonthWiseList>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Only six columns are read per row: Staffmasterid, NetSalary,
                            // ProvidentFund, EpfDifference, PensionFund and StaffName.
                            objMonthWise.Add(new MonthWiseList()
                            {
                                StaffId = Convert.ToString(dr["Staffmasterid"]),
                                NetSalary = Convert.ToString(dr["NetSalary"]),
                                ProvidentFund = Convert.ToString(dr["ProvidentFund"]),
                                EpfDifference = Convert.ToString(dr["EpfDifference"]),
                                PensionFund = Convert.ToString(dr["PensionFund"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                            });
                        }
                    }
                    // The reply is built whether or not rows came back. An empty set 0 yields a
                    // null MonthWiseList, RecordCount 0, and the procedure's code and message.
                    objResponse = new ResponseAllowancesBO();
                    List<AllowancesBO> objList = new List<AllowancesBO>();
                    objList.Add(new AllowancesBO()
                    {
                        MonthWiseList = objMonthWise,
                        AllDetails = objAllDetails,
                    });
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseCode = Rcode;
                    objResponse.responseMessage = Rmessage;
                    objResponse.responseObject = objList;
                }
                else
                {
                    objResponse = new ResponseAllowancesBO();
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "No record exist";
                    objResponse.responseObject = null;
                }

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        public ResponseAllowancesBO GetTaxComputationRecord(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "Monthdetail"
                };

                DataTable objStaffId = new DataTable();

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetTaxComputationDetails", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffForm16Report> objStaffForm16Report = new List<StaffForm16Report>();
                List<MonthWiseList> objMonthWise = null;
                if (ds != null)
                {
                    // If there are no rows, MonthWiseList is null, as above.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objMonthWise = new List<MonthWiseList>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Every value, including TaxToBeDeducted and the rounded figures, is
                            // copied as text; no tax arithmetic happens in this method.
                            objMonthWise.Add(new MonthWiseList()
                            {
                                StaffId = Convert.ToString(dr["Staffmasterid"]),
                                PanNo = Convert.ToString(dr["PanNo"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                JoiningDate = Convert.ToString(dr["JoiningDate"]),
                                BasicConsolePay = Convert.ToString(dr["BasicConsolePay"]),
                                DA = Convert.ToString(dr["DA"]),
                                GradePay = Convert.ToString(dr["GradePay"]),
                                HRA = Convert.ToString(dr["HRA"]),
                                MedicalAll = Convert.ToString(dr["MedicalAll"]),
                                GrossSalary = Convert.ToString(dr["GrossSalary"]),
                                TaxableSalary = Convert.ToString(dr["TaxableSalary"]),
                                PF = Convert.ToString(dr["PF"]),
                                TotalInvestment = Convert.ToString(dr["TotalInvestment"]),
                                InvestmentActualBenifit = Convert.ToString(dr["InvestmentActualBenifit"]),
                                TotalSalary = Convert.ToString(dr["TotalSalary"]),
                                IncomeTaxLiability = Convert.ToString(dr["IncomeTaxLiability"]),
                                Educationcess = Convert.ToString(dr["Educationcess"]),
                                TotalTaxPayable = Convert.ToString(dr["TotalTaxPayable"]),
                                TaxDeductedLastMonth = Convert.ToString(dr["TaxDeductedLastMonth"]),
                                TaxToBeDeducted = Convert.ToString(dr["TaxToBeDeducted"]),
                                RoundTotalSalary = Convert.ToString(dr["RoundTotalSalary"]),
                                RoundNetTax = Convert.ToString(dr["RoundNetTax"]),

                            });
                        }
                    }
                    objResponse = new ResponseAllowancesBO();
                    List<AllowancesBO> objList = new List<AllowancesBO>();
                    objList.Add(new AllowancesBO()
                    {
                        MonthWiseList = objMonthWise,
                        AllDetails = objAllDetails,
                    });
                    // RecordCount is the number of computation rows returned, or 0 when the set is
                    // empty.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseCode = Rcode;
                    objResponse.responseMessage = Rmessage;
                    objResponse.responseObject = objList;
                }
                else
                {
                    objResponse = new ResponseAllowancesBO();
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "No record exist";
                    objResponse.responseObject = null;
                }

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Public list property; SaveUpdateGetHRAdetails fills a local of this name instead.
        /// </summary>
        public List<HRAList> objHRAList { get; set; }

        public ResponseAllowancesBO SaveUpdateGetHRAdetails(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList",
                                                     "AppSettingList1"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                // The lower-cased comparison makes "SaveUpdate" and "saveupdate" equal; a null
                // Action throws here and the catch replies.
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                    objSpParameters.Add("@LivingArea", DbType.String, objAllowancesBO.LivingArea, ParameterDirection.Input);
                    // MonthlyRent is forwarded as a string without numeric conversion.
                    objSpParameters.Add("@MonthlyRent", DbType.String, objAllowancesBO.MonthlyRent, ParameterDirection.Input);
                    objSpParameters.Add("@Address", DbType.String, objAllowancesBO.Address, ParameterDirection.Input);
                    objSpParameters.Add("@OwnerName", DbType.String, objAllowancesBO.OwnerName, ParameterDirection.Input);
                    objSpParameters.Add("@OwnerAddress", DbType.String, objAllowancesBO.OwnerAddress, ParameterDirection.Input);


                    // Dates arrive as dd-MM-yyyy and leave as yyyy-MM-dd text: day 07, month 11
                    // and a four-digit year become the year, then 11, then 07. ParseExact requires
                    // two-digit day and month separated by dashes, so other shapes throw
                    // FormatException before the database is called. Null or empty sends DBNull.
                    if (!string.IsNullOrEmpty(objAllowancesBO.FromDate))
                    {
                        DateTime FromDate = DateTime.ParseExact(objAllowancesBO.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"),ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // ToDate follows the same rules as FromDate, and the two are not compared with
                    // each other here.
                    if (!string.IsNullOrEmpty(objAllowancesBO.ToDate))
                    {
                        DateTime ToDate = DateTime.ParseExact(objAllowancesBO.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }


                    // OwnerPanCard, RentReciept and HRACopy are passed as plain strings from the
                    // request.
                    objSpParameters.Add("@OwnerPan", DbType.String, objAllowancesBO.OwnerPan, ParameterDirection.Input);
                    objSpParameters.Add("@OwnerPanCard", DbType.String, objAllowancesBO.OwnerPanCard, ParameterDirection.Input);
                    objSpParameters.Add("@RentReciept", DbType.String, objAllowancesBO.RentReciept, ParameterDirection.Input);
                    objSpParameters.Add("@HRACopy", DbType.String, objAllowancesBO.HRACopy, ParameterDirection.Input);
                    // CreatedBy goes as a string in this method, while the allowance method sends
                    // it as Int32.
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if(objAllowancesBO.Action.ToLower() == "get")
                {
                    // For get, @Year is DBNull too, so the request's Year is not sent for reads.
                    objSpParameters.Add("@Year", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LivingArea", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@MonthlyRent", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Address", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OwnerName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OwnerAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OwnerPan", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OwnerPanCard", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@RentReciept", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@HRACopy", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveHRA", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<HRAList> objHRAList = new List<HRAList>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Result columns are renamed on the way in: HRAMasterId becomes Id,
                            // OwnerPanNo becomes OwnerPan, RentReceipt becomes RentReciept, and
                            // HRAAgreementCopy becomes HRACopy. Id and StaffId throw on DBNull.
                            objHRAList.Add(new HRAList()
                            {
                                Id = Convert.ToInt32(dr["HRAMasterId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                LivingArea =  Convert.ToString(dr["LivingArea"]),
                                MonthlyRent = Convert.ToString(dr["MonthlyRent"]),
                                FromDate = Convert.ToString(dr["FromDate"]),
                                ToDate = Convert.ToString(dr["ToDate"]),
                                Address = Convert.ToString(dr["Address"]),
                                OwnerName = Convert.ToString(dr["OwnerName"]),
                                OwnerAddress = Convert.ToString(dr["OwnerAddress"]),
                                OwnerPanCard = Convert.ToString(dr["OwnerPanCard"]),
                                OwnerPan = Convert.ToString(dr["OwnerPanNo"]),
                                RentReciept = Convert.ToString(dr["RentReceipt"]),
                                HRACopy = Convert.ToString(dr["HRAAgreementCopy"])

                            });

                        }

                        objResponse = new ResponseAllowancesBO();


                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            HRAList = objHRAList
                        });

                        // RecordCount is the number of HRA rows, so a save reply also reports the
                        // rows the procedure returns after saving.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Public list property; SaveUpdateSection80E fills a same-named local.
        /// </summary>
        public List<Section80E> objSection80E { get; set; }

        public ResponseAllowancesBO SaveUpdateSection80E(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    objSpParameters.Add("@CourseType", DbType.String, objAllowancesBO.CourseType, ParameterDirection.Input);
                    objSpParameters.Add("@InstitutionName", DbType.String, objAllowancesBO.InstitutionName, ParameterDirection.Input);
                    objSpParameters.Add("@CourseName", DbType.String, objAllowancesBO.CourseName, ParameterDirection.Input);
                    objSpParameters.Add("@LoanAmount", DbType.String, objAllowancesBO.LoanAmount, ParameterDirection.Input);
                    objSpParameters.Add("@InterestPaid", DbType.String, objAllowancesBO.InterestPaid, ParameterDirection.Input);
                    // LoanDate uses the same dd-MM-yyyy to yyyy-MM-dd conversion; an empty value
                    // sends DBNull and a malformed one throws FormatException.
                    if (!string.IsNullOrEmpty(objAllowancesBO.LoanDate))
                    {
                        DateTime LoanDate = DateTime.ParseExact(objAllowancesBO.LoanDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@LoanDate", DbType.String, LoanDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@LoanDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@UploadProof", DbType.String, objAllowancesBO.UploadProof, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@CourseType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CourseName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@InstitutionName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@InterestPaid", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UploadProof", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateSection80E", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<Section80E> objSection80E = new List<Section80E>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The institution is read back from the InstituteName column into
                            // InstituteName, while the save took it from the request's
                            // InstitutionName.
                            objSection80E.Add(new Section80E()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                CourseType = Convert.ToString(dr["CourseType"]),
                                InstituteName = Convert.ToString(dr["InstituteName"]),
                                LoanDate = Convert.ToString(dr["LoanDate"]),
                                CourseName = Convert.ToString(dr["CourseName"]),
                                LoanAmount = Convert.ToString(dr["LoanAmount"]),
                                InterestPaid = Convert.ToString(dr["InterestPaid"]),
                                UploadProofFile80E = Convert.ToString(dr["UploadProofFile80E"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            Section80E = objSection80E
                        });

                        // RecordCount is the number of 80E rows for the staff member and year.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Public list property; SaveUpdateSection80EE fills a same-named local.
        /// </summary>
        public List<Section80EE> objSection80EE { get; set; }

        public ResponseAllowancesBO SaveUpdateSection80EE(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    // @PropertyAddress is filled from the request's Address field, not from
                    // PropertyAddress.
                    objSpParameters.Add("@PropertyAddress", DbType.String, objAllowancesBO.Address, ParameterDirection.Input);
                    objSpParameters.Add("@PropertyValue", DbType.String, objAllowancesBO.PropertyValue, ParameterDirection.Input);
                    objSpParameters.Add("@LoanAmount", DbType.String, objAllowancesBO.LoanAmount, ParameterDirection.Input);
                    objSpParameters.Add("@LoanCategory", DbType.String, objAllowancesBO.LoanCategory, ParameterDirection.Input);
                    // @LanderName is the parameter name sent to the procedure; the value read back
                    // comes from the LenderName column.
                    objSpParameters.Add("@LanderName", DbType.String, objAllowancesBO.LanderName, ParameterDirection.Input);
                    objSpParameters.Add("@LenderAddress", DbType.String, objAllowancesBO.LenderAddress, ParameterDirection.Input);
                    objSpParameters.Add("@LenderPan", DbType.String, objAllowancesBO.LenderPan, ParameterDirection.Input);
                    objSpParameters.Add("@OtherProperty", DbType.String, objAllowancesBO.OtherProperty, ParameterDirection.Input);
                    objSpParameters.Add("@InterestAmount", DbType.String, objAllowancesBO.InterestAmount, ParameterDirection.Input);
                    // LoanSanctionDate is converted from dd-MM-yyyy to yyyy-MM-dd, and the result
                    // column that returns it is LoanSanctionedDate.
                    if (!string.IsNullOrEmpty(objAllowancesBO.LoanSanctionDate))
                    {
                        DateTime LoanSanctionDate = DateTime.ParseExact(objAllowancesBO.LoanSanctionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@LoanSanctionDate", DbType.String,LoanSanctionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@LoanSanctionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    objSpParameters.Add("@UploadProof", DbType.String, objAllowancesBO.UploadProof, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@PropertyAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PropertyValue", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanCategory", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LanderName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LenderAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LenderPan", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UploadProof", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@OtherProperty", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@InterestAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanSanctionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateSection80EE", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<Section80EE> objSection80EE = new List<Section80EE>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // LoanCategory is read back as LoanProviderCategory. All fields except
                            // Id and StaffId are text, so only those two throw on DBNull.
                            objSection80EE.Add(new Section80EE()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                LoanSanctionedDate = Convert.ToString(dr["LoanSanctionedDate"]),
                                LoanAmount = Convert.ToString(dr["LoanAmount"]),
                                PropertyValue = Convert.ToString(dr["PropertyValue"]),
                                PropertyAddress = Convert.ToString(dr["PropertyAddress"]),
                                LoanProviderCategory = Convert.ToString(dr["LoanProviderCategory"]),
                                LenderName = Convert.ToString(dr["LenderName"]),
                                LenderAddress = Convert.ToString(dr["LenderAddress"]),
                                LenderPan = Convert.ToString(dr["LenderPan"]),
                                InterestAmount = Convert.ToString(dr["InterestAmount"]),
                                UploadProofFile80EE = Convert.ToString(dr["UploadProofFile80EE"]),
                                OtherProperty = Convert.ToString(dr["OtherProperty"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            Section80EE = objSection80EE
                        });

                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Public list property; SaveUpdateSection24b fills a same-named local.
        /// </summary>
        public List<Section24> objSection24 { get; set; }

        public ResponseAllowancesBO SaveUpdateSection24b(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList",
                                                     "AppSettingList1"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                    objSpParameters.Add("@LoanAmount", DbType.String, objAllowancesBO.LoanAmount, ParameterDirection.Input);
                    objSpParameters.Add("@LoanCategory", DbType.String, objAllowancesBO.LoanCategory, ParameterDirection.Input);
                    // @PossesionTaken keeps the procedure's spelling; the value comes back in the
                    // PossessionTaken column.
                    objSpParameters.Add("@PossesionTaken", DbType.String, objAllowancesBO.PossesionTaken, ParameterDirection.Input);
                    objSpParameters.Add("@PropertyAddress", DbType.String, objAllowancesBO.PropertyAddress, ParameterDirection.Input);

                    // LoanAvailedDate and PossessionDate are each converted from dd-MM-yyyy to
                    // yyyy-MM-dd, or sent as DBNull when empty. A malformed one stops the save
                    // before the database is called.
                    if (!string.IsNullOrEmpty(objAllowancesBO.LoanAvailedDate))
                    {
                        DateTime LoanAvailedDate = DateTime.ParseExact(objAllowancesBO.LoanAvailedDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@LoanAvailedDate", DbType.String, LoanAvailedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@LoanAvailedDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    if (!string.IsNullOrEmpty(objAllowancesBO.PossessionDate))
                    {
                        DateTime PossessionDate = DateTime.ParseExact(objAllowancesBO.PossessionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        objSpParameters.Add("@PossessionDate", DbType.String, PossessionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@PossessionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }

                    objSpParameters.Add("@LanderName", DbType.String, objAllowancesBO.LanderName, ParameterDirection.Input);
                    objSpParameters.Add("@LenderAddress", DbType.String, objAllowancesBO.LenderAddress, ParameterDirection.Input);
                    objSpParameters.Add("@LenderPan", DbType.String, objAllowancesBO.LenderPan, ParameterDirection.Input);
                    objSpParameters.Add("@LoanPurpose", DbType.String, objAllowancesBO.LoanPurpose, ParameterDirection.Input);
                    // InterestHBLoan is returned in the HBLoanInterest column.
                    objSpParameters.Add("@InterestHBLoan", DbType.String, objAllowancesBO.InterestHBLoan, ParameterDirection.Input);
                    objSpParameters.Add("@UploadProof", DbType.String, objAllowancesBO.UploadProof, ParameterDirection.Input);
                    objSpParameters.Add("@PropertyStatus", DbType.String, objAllowancesBO.PropertyStatus, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@LoanAmount", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanCategory", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PossesionTaken", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PropertyAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanAvailedDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Year", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PossessionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LanderName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LenderAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LenderPan", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LoanPurpose", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@InterestHBLoan", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@UploadProof", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@PropertyStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateSection24b", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<Section24> objSection24 = new List<Section24>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Section24 uses Year with a capital Y, unlike the year fields of the
                            // other section types.
                            objSection24.Add(new Section24()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                Year = Convert.ToString(dr["Year"]),
                                PossessionTaken = Convert.ToString(dr["PossessionTaken"]),
                                PossessionDate = Convert.ToString(dr["PossessionDate"]),
                                PropertyAddress = Convert.ToString(dr["PropertyAddress"]),
                                LoanAvailedDate = Convert.ToString(dr["LoanAvailedDate"]),
                                LoanAmount = Convert.ToString(dr["LoanAmount"]),
                                LoanProviderCategory = Convert.ToString(dr["LoanProviderCategory"]),
                                LenderName = Convert.ToString(dr["LenderName"]),
                                LenderAddress = Convert.ToString(dr["LenderAddress"]),
                                LenderPan = Convert.ToString(dr["LenderPan"]),
                                LoanPurpose = Convert.ToString(dr["LoanPurpose"]),
                                PropertyStatus = Convert.ToString(dr["PropertyStatus"]),
                                UploadProofFile24b = Convert.ToString(dr["UploadProofFile24b"]),
                                HBLoanInterest = Convert.ToString(dr["HBLoanInterest"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            Section24 = objSection24
                        });

                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }


        /// <summary>
        /// Public list property; SaveUpdateSection80TTA fills a same-named local.
        /// </summary>
        public List<Section80TTA> objSection80TTA { get; set; }

        public ResponseAllowancesBO SaveUpdateSection80TTA(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    objSpParameters.Add("@TDSDeductOnOtherInc", DbType.String, objAllowancesBO.TDSDeductOnOtherInc, ParameterDirection.Input);
                    objSpParameters.Add("@SavingACInterest", DbType.String, objAllowancesBO.SavingACInterest, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@TDSDeductOnOtherInc", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SavingACInterest", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateSection80TTA", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<Section80TTA> objSection80TTA = new List<Section80TTA>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Set 0 rows map five fields; the amounts stay as text and only Id and
                            // StaffId are converted.
                            objSection80TTA.Add(new Section80TTA()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                SavingACInterest = Convert.ToString(dr["SavingACInterest"]),
                                TDSDeductOnOtherInc = Convert.ToString(dr["TDSDeductOnOtherInc"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            Section80TTA = objSection80TTA
                        });

                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }


        /// <summary>
        /// Public list property; SaveUpdateChildrenLTA fills a same-named local.
        /// </summary>
        public List<ChildrenLTA> objChildrenLTA { get; set; }

        public ResponseAllowancesBO SaveUpdateChildrenLTA(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    // NoOfSchool goes as Int32 on save, while get sends the parameter as a DBNull
                    // string.
                    objSpParameters.Add("@NoOfSchool", DbType.Int32, objAllowancesBO.NoOfSchool, ParameterDirection.Input);
                    objSpParameters.Add("@LTADeclaration", DbType.String, objAllowancesBO.LTADeclaration, ParameterDirection.Input);
                    objSpParameters.Add("@LTAProof", DbType.String, objAllowancesBO.LTAProof, ParameterDirection.Input);
                    objSpParameters.Add("@ProofFile", DbType.String, objAllowancesBO.ProofFile, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@NoOfSchool", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LTADeclaration", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LTAProof", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@ProofFile", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateChildrenLTA", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<ChildrenLTA> objChildrenLTA = new List<ChildrenLTA>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // NoOfSchool is read with Convert.ToInt32, so a DBNull count throws
                            // and the call returns the catch reply. A decimal value would be
                            // rounded half to even.
                            objChildrenLTA.Add(new ChildrenLTA()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                NoOfSchool = Convert.ToInt32(dr["NoOfSchool"]),
                                LTADeclaration = Convert.ToString(dr["LTADeclaration"]),
                                LTAProof = Convert.ToString(dr["LTAProof"]),
                                ProofFile = Convert.ToString(dr["ProofFile"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            ChildrenLTA = objChildrenLTA
                        });

                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Public list property; SaveUpdateSection10 fills a same-named local.
        /// </summary>
        public List<Section10> objSection10 { get; set; }

        public ResponseAllowancesBO SaveUpdateSection10(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    objSpParameters.Add("@EarnedLeave", DbType.String, objAllowancesBO.EarnedLeave, ParameterDirection.Input);
                    objSpParameters.Add("@Gratuity", DbType.String, objAllowancesBO.Gratuity, ParameterDirection.Input);
                    objSpParameters.Add("@LessAllowance", DbType.String, objAllowancesBO.LessAllowance, ParameterDirection.Input);
                    objSpParameters.Add("@Other", DbType.String, objAllowancesBO.Other, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@EarnedLeave", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Gratuity", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@LessAllowance", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Other", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateSection10", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<Section10> objSection10 = new List<Section10>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Four values come back as text; only Id and StaffId are integers.
                            objSection10.Add(new Section10()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                EarnedLeave = Convert.ToString(dr["EarnedLeave"]),
                                Gratuity = Convert.ToString(dr["Gratuity"]),
                                LessAllowance = Convert.ToString(dr["LessAllowance"]),
                                Other = Convert.ToString(dr["Other"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            Section10 = objSection10
                        });

                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }
        /// <summary>
        /// Public list property; SaveUpdateOtherIncome fills a same-named local.
        /// </summary>
        public List<OtherIncome> objOtherIncome { get; set; }

        public ResponseAllowancesBO SaveUpdateOtherIncome(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "AppSettingList"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    objSpParameters.Add("@IncomeFromCBSE", DbType.String, objAllowancesBO.IncomeFromCBSE, ParameterDirection.Input);
                    // SavingACInterest is also a field of the 80TTA method; each procedure
                    // receives its own copy, and nothing here links them.
                    objSpParameters.Add("@SavingACInterest", DbType.String, objAllowancesBO.SavingACInterest, ParameterDirection.Input);
                    objSpParameters.Add("@FDRInterest", DbType.String, objAllowancesBO.FDRInterest, ParameterDirection.Input);
                    objSpParameters.Add("@Other", DbType.String, objAllowancesBO.Other, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.Add("@IncomeFromCBSE", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@SavingACInterest", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@FDRInterest", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@Other", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateOtherIncome", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<OtherIncome> objOtherIncome = new List<OtherIncome>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            objOtherIncome.Add(new OtherIncome()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                IncomeFromCBSE = Convert.ToString(dr["IncomeFromCBSE"]),
                                SavingACInterest = Convert.ToString(dr["SavingACInterest"]),
                                FDRInterest = Convert.ToString(dr["FDRInterest"]),
                                Other = Convert.ToString(dr["Other"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            OtherIncome = objOtherIncome
                        });

                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Public list property; GetSection80C fills a same-named local.
        /// </summary>
        public List<Section80C> objSection80C { get; set; }

        /// <summary>
        /// Reads one staff member's 80C entries for a year through GetSection80C. There is no
        /// Action, so this method only reads.
        /// </summary>
        public ResponseAllowancesBO GetSection80C(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "Investmentlist"
                                                   };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);

                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "GetSection80C", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<Section80C> objSection80C = new List<Section80C>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Each row carries 93 fields: Id, StaffId and year, plus three
                            // numbered groups of 29 slots (Proof, Declaration and UploadFile80C)
                            // with their ProofId, UploadId and DeclarationId. Id, StaffId and the
                            // three group Ids use Convert.ToInt32, so a DBNull in any of them
                            // throws.
                            objSection80C.Add(new Section80C()
                            {
                                Id = Convert.ToInt32(dr["Id"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                year = Convert.ToString(dr["year"]),
                                ProofId = Convert.ToInt32(dr["ProofId"]),
                                UploadId = Convert.ToInt32(dr["UploadId"]),
                                DeclarationId = Convert.ToInt32(dr["DeclarationId"]),
                                Proof1 = Convert.ToString(dr["Proof1"]),
                                Proof2 = Convert.ToString(dr["Proof2"]),
                                Proof3 = Convert.ToString(dr["Proof3"]),
                                Proof4 = Convert.ToString(dr["Proof4"]),
                                Proof5 = Convert.ToString(dr["Proof5"]),
                                Proof6 = Convert.ToString(dr["Proof6"]),
                                Proof7 = Convert.ToString(dr["Proof7"]),
                                Proof8 = Convert.ToString(dr["Proof8"]),
                                Proof9 = Convert.ToString(dr["Proof9"]),
                                Proof10 = Convert.ToString(dr["Proof10"]),
                                Proof11 = Convert.ToString(dr["Proof11"]),
                                Proof12 = Convert.ToString(dr["Proof12"]),
                                Proof13 = Convert.ToString(dr["Proof13"]),
                                Proof14 = Convert.ToString(dr["Proof14"]),
                                Proof15 = Convert.ToString(dr["Proof15"]),
                                Proof16 = Convert.ToString(dr["Proof16"]),
                                Proof17 = Convert.ToString(dr["Proof17"]),
                                Proof18 = Convert.ToString(dr["Proof18"]),
                                Proof19 = Convert.ToString(dr["Proof19"]),
                                Proof20 = Convert.ToString(dr["Proof20"]),
                                Proof21 = Convert.ToString(dr["Proof21"]),
                                Proof22 = Convert.ToString(dr["Proof22"]),
                                Proof23 = Convert.ToString(dr["Proof23"]),
                                Proof24 = Convert.ToString(dr["Proof24"]),
                                Proof25 = Convert.ToString(dr["Proof25"]),
                                Proof26 = Convert.ToString(dr["Proof26"]),
                                Proof27 = Convert.ToString(dr["Proof27"]),
                                Proof28 = Convert.ToString(dr["Proof28"]),
                                Proof29 = Convert.ToString(dr["Proof29"]),


                                Declaration1 = Convert.ToString(dr["Declaration1"]),
                                Declaration2 = Convert.ToString(dr["Declaration2"]),
                                Declaration3 = Convert.ToString(dr["Declaration3"]),
                                Declaration4 = Convert.ToString(dr["Declaration4"]),
                                Declaration5 = Convert.ToString(dr["Declaration5"]),
                                Declaration6 = Convert.ToString(dr["Declaration6"]),
                                Declaration7 = Convert.ToString(dr["Declaration7"]),
                                Declaration8 = Convert.ToString(dr["Declaration8"]),
                                Declaration9 = Convert.ToString(dr["Declaration9"]),
                                Declaration10 = Convert.ToString(dr["Declaration10"]),
                                Declaration11 = Convert.ToString(dr["Declaration11"]),
                                Declaration12 = Convert.ToString(dr["Declaration12"]),
                                Declaration13 = Convert.ToString(dr["Declaration13"]),
                                Declaration14 = Convert.ToString(dr["Declaration14"]),
                                Declaration15 = Convert.ToString(dr["Declaration15"]),
                                Declaration16 = Convert.ToString(dr["Declaration16"]),
                                Declaration17 = Convert.ToString(dr["Declaration17"]),
                                Declaration18 = Convert.ToString(dr["Declaration18"]),
                                Declaration19 = Convert.ToString(dr["Declaration19"]),
                                Declaration20 = Convert.ToString(dr["Declaration20"]),
                                Declaration21 = Convert.ToString(dr["Declaration21"]),
                                Declaration22 = Convert.ToString(dr["Declaration22"]),
                                Declaration23 = Convert.ToString(dr["Declaration23"]),
                                Declaration24 = Convert.ToString(dr["Declaration24"]),
                                Declaration25 = Convert.ToString(dr["Declaration25"]),
                                Declaration26 = Convert.ToString(dr["Declaration26"]),
                                Declaration27 = Convert.ToString(dr["Declaration27"]),
                                Declaration28 = Convert.ToString(dr["Declaration28"]),
                                Declaration29 = Convert.ToString(dr["Declaration29"]),

                                UploadFile80C1 = Convert.ToString(dr["UploadFile80C1"]),
                                UploadFile80C2 = Convert.ToString(dr["UploadFile80C2"]),
                                UploadFile80C3 = Convert.ToString(dr["UploadFile80C3"]),
                                UploadFile80C4 = Convert.ToString(dr["UploadFile80C4"]),
                                UploadFile80C5 = Convert.ToString(dr["UploadFile80C5"]),
                                UploadFile80C6 = Convert.ToString(dr["UploadFile80C6"]),
                                UploadFile80C7 = Convert.ToString(dr["UploadFile80C7"]),
                                UploadFile80C8 = Convert.ToString(dr["UploadFile80C8"]),
                                UploadFile80C9 = Convert.ToString(dr["UploadFile80C9"]),
                                UploadFile80C10 = Convert.ToString(dr["UploadFile80C10"]),
                                UploadFile80C11 = Convert.ToString(dr["UploadFile80C11"]),
                                UploadFile80C12 = Convert.ToString(dr["UploadFile80C12"]),
                                UploadFile80C13 = Convert.ToString(dr["UploadFile80C13"]),
                                UploadFile80C14 = Convert.ToString(dr["UploadFile80C14"]),
                                UploadFile80C15 = Convert.ToString(dr["UploadFile80C15"]),
                                UploadFile80C16 = Convert.ToString(dr["UploadFile80C16"]),
                                UploadFile80C17 = Convert.ToString(dr["UploadFile80C17"]),
                                UploadFile80C18 = Convert.ToString(dr["UploadFile80C18"]),
                                UploadFile80C19 = Convert.ToString(dr["UploadFile80C19"]),
                                UploadFile80C20 = Convert.ToString(dr["UploadFile80C20"]),
                                UploadFile80C21 = Convert.ToString(dr["UploadFile80C21"]),
                                UploadFile80C22 = Convert.ToString(dr["UploadFile80C22"]),
                                UploadFile80C23 = Convert.ToString(dr["UploadFile80C23"]),
                                UploadFile80C24 = Convert.ToString(dr["UploadFile80C24"]),
                                UploadFile80C25 = Convert.ToString(dr["UploadFile80C25"]),
                                UploadFile80C26 = Convert.ToString(dr["UploadFile80C26"]),
                                UploadFile80C27 = Convert.ToString(dr["UploadFile80C27"]),
                                UploadFile80C28 = Convert.ToString(dr["UploadFile80C28"]),
                                UploadFile80C29 = Convert.ToString(dr["UploadFile80C29"])
                            });
                        }

                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            Section80C = objSection80C
                        });

                        // RecordCount is the number of 80C rows for that staff member and year.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Writes or reads 80C declarations. Three 30-column tables, each an Id column plus 29
        /// slots, are built from DeclarationList, UploadList and ProofList and sent as table-valued
        /// parameters. Only the status comes back; no rows are read into the reply.
        /// </summary>
        public ResponseAllowancesBO SaveUpdateSection80C(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "Investmentlist"
                                                   };

                // Column order must match the procedure's table type, because SQL Server binds a
                // DataTable to a table-valued parameter by position, not name. Every column is a
                // string column since only names are given.
                DataTable objDecl = new DataTable();
                objDecl.Columns.Add("DeclarationId");
                objDecl.Columns.Add("Declaration1");
                objDecl.Columns.Add("Declaration2");
                objDecl.Columns.Add("Declaration3");
                objDecl.Columns.Add("Declaration4");
                objDecl.Columns.Add("Declaration5");
                objDecl.Columns.Add("Declaration6");
                objDecl.Columns.Add("Declaration7");
                objDecl.Columns.Add("Declaration8");
                objDecl.Columns.Add("Declaration9");
                objDecl.Columns.Add("Declaration10");
                objDecl.Columns.Add("Declaration11");
                objDecl.Columns.Add("Declaration12");
                objDecl.Columns.Add("Declaration13");
                objDecl.Columns.Add("Declaration14");
                objDecl.Columns.Add("Declaration15");
                objDecl.Columns.Add("Declaration16");
                objDecl.Columns.Add("Declaration17");
                objDecl.Columns.Add("Declaration18");
                objDecl.Columns.Add("Declaration19");
                objDecl.Columns.Add("Declaration20");
                objDecl.Columns.Add("Declaration21");
                objDecl.Columns.Add("Declaration22");
                objDecl.Columns.Add("Declaration23");
                objDecl.Columns.Add("Declaration24");
                objDecl.Columns.Add("Declaration25");
                objDecl.Columns.Add("Declaration26");
                objDecl.Columns.Add("Declaration27");
                objDecl.Columns.Add("Declaration28");
                objDecl.Columns.Add("Declaration29");

                // The three tables are filled before Action is tested, so DeclarationList,
                // UploadList and ProofList must all be non-null even for a get. A null one throws
                // in foreach and the catch replies.
                foreach (DeclarationList Dec in objAllowancesBO.DeclarationList)
                {
                    // Values are added positionally, DeclarationId first and then slots 1 to 29,
                    // matching the column order; each request entry becomes one row.
                    objDecl.Rows.Add(
                        Dec.DeclarationId,
                        Dec.Declaration1, 
                        Dec.Declaration2, 
                        Dec.Declaration3, 
                        Dec.Declaration4,
                        Dec.Declaration5, 
                        Dec.Declaration6, 
                        Dec.Declaration7, 
                        Dec.Declaration8, 
                        Dec.Declaration9, 
                        Dec.Declaration10,
                        Dec.Declaration11, 
                        Dec.Declaration12, 
                        Dec.Declaration13, 
                        Dec.Declaration14, 
                        Dec.Declaration15, 
                        Dec.Declaration16,
                        Dec.Declaration17, 
                        Dec.Declaration18, 
                        Dec.Declaration19, 
                        Dec.Declaration20, 
                        Dec.Declaration21, 
                        Dec.Declaration22,
                        Dec.Declaration23, 
                        Dec.Declaration24, 
                        Dec.Declaration25, 
                        Dec.Declaration26, 
                        Dec.Declaration27, 
                        Dec.Declaration28, 
                        Dec.Declaration29);
                }

                DataTable objUploadList = new DataTable();
                objUploadList.Columns.Add("UploadId");
                objUploadList.Columns.Add("UploadFile80C1");
                objUploadList.Columns.Add("UploadFile80C2");
                objUploadList.Columns.Add("UploadFile80C3");
                objUploadList.Columns.Add("UploadFile80C4");
                objUploadList.Columns.Add("UploadFile80C5");
                objUploadList.Columns.Add("UploadFile80C6");
                objUploadList.Columns.Add("UploadFile80C7");
                objUploadList.Columns.Add("UploadFile80C8");
                objUploadList.Columns.Add("UploadFile80C9");
                objUploadList.Columns.Add("UploadFile80C10");
                objUploadList.Columns.Add("UploadFile80C11");
                objUploadList.Columns.Add("UploadFile80C12");
                objUploadList.Columns.Add("UploadFile80C13");
                objUploadList.Columns.Add("UploadFile80C14");
                objUploadList.Columns.Add("UploadFile80C15");
                objUploadList.Columns.Add("UploadFile80C16");
                objUploadList.Columns.Add("UploadFile80C17");
                objUploadList.Columns.Add("UploadFile80C18");
                objUploadList.Columns.Add("UploadFile80C19");
                objUploadList.Columns.Add("UploadFile80C20");
                objUploadList.Columns.Add("UploadFile80C21");
                objUploadList.Columns.Add("UploadFile80C22");
                objUploadList.Columns.Add("UploadFile80C23");
                objUploadList.Columns.Add("UploadFile80C24");
                objUploadList.Columns.Add("UploadFile80C25");
                objUploadList.Columns.Add("UploadFile80C26");
                objUploadList.Columns.Add("UploadFile80C27");
                objUploadList.Columns.Add("UploadFile80C28");
                objUploadList.Columns.Add("UploadFile80C29");

                foreach (UploadList Dec in objAllowancesBO.UploadList)
                {
                    // UploadList rows follow the same positional rule: UploadId first, then
                    // UploadFile80C1 to UploadFile80C29.
                    objUploadList.Rows.Add(
                        Dec.UploadId,
                        Dec.UploadFile80C1, 
                        Dec.UploadFile80C2, 
                        Dec.UploadFile80C3, 
                        Dec.UploadFile80C4,
                        Dec.UploadFile80C5, 
                        Dec.UploadFile80C6, 
                        Dec.UploadFile80C7, 
                        Dec.UploadFile80C8, 
                        Dec.UploadFile80C9, 
                        Dec.UploadFile80C10,
                        Dec.UploadFile80C11, 
                        Dec.UploadFile80C12, 
                        Dec.UploadFile80C13, 
                        Dec.UploadFile80C14, 
                        Dec.UploadFile80C15, 
                        Dec.UploadFile80C16,
                        Dec.UploadFile80C17, 
                        Dec.UploadFile80C18, 
                        Dec.UploadFile80C19, 
                        Dec.UploadFile80C20, 
                        Dec.UploadFile80C21, 
                        Dec.UploadFile80C22,
                        Dec.UploadFile80C23, 
                        Dec.UploadFile80C24, 
                        Dec.UploadFile80C25, 
                        Dec.UploadFile80C26, 
                        Dec.UploadFile80C27, 
                        Dec.UploadFile80C28, 
                        Dec.UploadFile80C29);
                }

                DataTable objProofList = new DataTable();
                objProofList.Columns.Add("ProofId");
                objProofList.Columns.Add("Proof1");
                objProofList.Columns.Add("Proof2");
                objProofList.Columns.Add("Proof3");
                objProofList.Columns.Add("Proof4");
                objProofList.Columns.Add("Proof5");
                objProofList.Columns.Add("Proof6");
                objProofList.Columns.Add("Proof7");
                objProofList.Columns.Add("Proof8");
                objProofList.Columns.Add("Proof9");
                objProofList.Columns.Add("Proof10");
                objProofList.Columns.Add("Proof11");
                objProofList.Columns.Add("Proof12");
                objProofList.Columns.Add("Proof13");
                objProofList.Columns.Add("Proof14");
                objProofList.Columns.Add("Proof15");
                objProofList.Columns.Add("Proof16");
                objProofList.Columns.Add("Proof17");
                objProofList.Columns.Add("Proof18");
                objProofList.Columns.Add("Proof19");
                objProofList.Columns.Add("Proof20");
                objProofList.Columns.Add("Proof21");
                objProofList.Columns.Add("Proof22");
                objProofList.Columns.Add("Proof23");
                objProofList.Columns.Add("Proof24");
                objProofList.Columns.Add("Proof25");
                objProofList.Columns.Add("Proof26");
                objProofList.Columns.Add("Proof27");
                objProofList.Columns.Add("Proof28");
                objProofList.Columns.Add("Proof29");

                foreach (ProofList Dec in objAllowancesBO.ProofList)
                {
                    // ProofList rows follow the same rule: ProofId first, then Proof1 to Proof29.
                    objProofList.Rows.Add(
                        Dec.ProofId,
                        Dec.Proof1, 
                        Dec.Proof2, 
                        Dec.Proof3, 
                        Dec.Proof4,
                        Dec.Proof5, 
                        Dec.Proof6, 
                        Dec.Proof7, 
                        Dec.Proof8, 
                        Dec.Proof9, 
                        Dec.Proof10,
                        Dec.Proof11, 
                        Dec.Proof12, 
                        Dec.Proof13, 
                        Dec.Proof14, 
                        Dec.Proof15, 
                        Dec.Proof16,
                        Dec.Proof17, 
                        Dec.Proof18, 
                        Dec.Proof19, 
                        Dec.Proof20, 
                        Dec.Proof21, 
                        Dec.Proof22,
                        Dec.Proof23, 
                        Dec.Proof24, 
                        Dec.Proof25, 
                        Dec.Proof26, 
                        Dec.Proof27, 
                        Dec.Proof28, 
                        Dec.Proof29);
                }
                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);

                objSpParameters.Add("@Action", DbType.String, objAllowancesBO.Action, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffId", DbType.Int32, objAllowancesBO.StaffId, ParameterDirection.Input);
                objSpParameters.Add("@Year", DbType.String, objAllowancesBO.Year, ParameterDirection.Input);
                // On saveupdate the three tables are sent; on get the structured parameters are
                // DBNull and the tables built above go unused. Any other Action sends none of the
                // four, only the common fields and outputs.
                if (objAllowancesBO.Action.ToLower() == "saveupdate")
                {
                    objSpParameters.AddSQL("@Declaration", SqlDbType.Structured, objDecl, ParameterDirection.Input);
                    objSpParameters.AddSQL("@Proof", SqlDbType.Structured, objProofList, ParameterDirection.Input);
                    objSpParameters.AddSQL("@UploadFile80C", SqlDbType.Structured, objUploadList, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, objAllowancesBO.CreatedBy, ParameterDirection.Input);
                }
                else if (objAllowancesBO.Action.ToLower() == "get")
                {
                    objSpParameters.AddSQL("@Declaration", SqlDbType.Structured, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.AddSQL("@Proof", SqlDbType.Structured, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.AddSQL("@UploadFile80C", SqlDbType.Structured, DBNull.Value, ParameterDirection.Input);
                    objSpParameters.Add("@CreatedBy", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SaveUpdateSection80C", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                // The reply carries only the status. RecordCount and responseObject keep their
                // defaults, and any result set returned is not read.
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                // Returns from inside the try, so the final return is reached only after the
                // catch.
                return objResponse;
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }



        /// <summary>
        /// Reads the salary-entry figures for the staff of a branch from
        /// Salary.GetsalaryEntryCommon. Only BranchId is sent.
        /// </summary>
        public ResponseAllowancesBO GetStaffSalaryCommon(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Salary.GetsalaryEntryCommon", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Fourteen fields, everything except StaffName, DesignationName and
                            // StaffType, go through Convert.ToInt32. A DBNull throws, and a
                            // decimal column value is rounded half to even, e.g. 1250.5 becomes
                            // 1250 and 1251.5 becomes 1252.
                            objStaffSalaryDetails.Add(new StaffSalaryDetails()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StaffId = Convert.ToInt32(dr["StaffId"]),
                                StaffName = Convert.ToString(dr["StaffName"]),
                                DesignationName = Convert.ToString(dr["DesignationName"]),
                                StaffType = Convert.ToString(dr["StaffType"]),
                                BasicSalary = Convert.ToInt32(dr["BasicSalary"]),
                                HMAll = Convert.ToInt32(dr["HMAll"]),
                                BoardingAll = Convert.ToInt32(dr["BoardingAll"]),
                                TDSPerMonth = Convert.ToInt32(dr["TDSPerMonth"]),
                                TotalAdvance = Convert.ToInt32(dr["TotalAdvance"]),
                                AdvancePerMonth = Convert.ToInt32(dr["AdvancePerMonth"]),
                                TotalSecurity = Convert.ToInt32(dr["TotalSecurity"]),
                                SecurityPerMonth = Convert.ToInt32(dr["SecurityPerMonth"]),
                                txtOtherAllowance1 = Convert.ToInt32(dr["txtOtherAllowance1"]),
                                txtOtherAllowance2 = Convert.ToInt32(dr["txtOtherAllowance2"]),
                                txtOtherdeduction1 = Convert.ToInt32(dr["txtOtherdeduction1"]),
                                txtOtherdeduction2 = Convert.ToInt32(dr["txtOtherdeduction2"])
                            });
                        }
                        objResponse = new ResponseAllowancesBO();
                        List<AllowancesBO> objList = new List<AllowancesBO>();
                        objList.Add(new AllowancesBO()
                        {
                            StaffSalaryDetail = objStaffSalaryDetails
                        });

                        // RecordCount is the number of staff rows, with the procedure's status
                        // passed through.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objList;
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                }


            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Monthly staff salary report for a branch, filtered by staff type and employee status.
        /// Instead of typed lists, the whole of set 0 goes back as a JSON string in dtasstring, so
        /// its fields are whatever columns the procedure selects.
        /// </summary>
        public ResponseAllowancesBO GetStaffSalaryReportCommon(AllowancesBO objAllowancesBO)
        {
            // Created before the try, so the non-exception paths fill this same object; the catch
            // replaces it.
            ResponseAllowancesBO objResponse = new ResponseAllowancesBO();
            try
            {
                string jsondata = string.Empty;

                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@MonthId", DbType.Int32, objAllowancesBO.MonthId, ParameterDirection.Input);
                // @StaffType is sent as text and @EmployeeStatus as Int32, alongside the month.
                objSpParameters.Add("@StaffType", DbType.String, objAllowancesBO.StaffType, ParameterDirection.Input);
                objSpParameters.Add("@EmployeeStatus", DbType.Int32, objAllowancesBO.EmployeeStatus, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[salary].[StaffSalaryReportCommon]", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    // Tables[0] is indexed without a count check, so a procedure returning no
                    // result set throws into the catch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft serializes the DataTable as a JSON array with one object per
                        // row, keyed by column name; two rows give [{...},{...}].
                        jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                    // Both the rows and no-rows paths reach this block. With no rows, jsondata is
                    // still "", so dtasstring is empty, RecordCount is 0, and the code and message
                    // are the procedure's.
                    List<AllowancesBO> objList = new List<AllowancesBO>();
                    objList.Add(new AllowancesBO()
                    {
                        dtasstring = jsondata,
                    });
                    objResponse.responseCode = Rcode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objList;
                    objResponse.responseMessage = Rmessage;
                }
                
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// EPF export for a branch and month, with the same inputs and JSON reply shape as
        /// GetStaffSalaryReportCommon, but from [salary].[EPFReportExcel].
        /// </summary>
        public ResponseAllowancesBO GetEPFSalaryExcel(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = new ResponseAllowancesBO();
            try
            {
                string jsondata = string.Empty;

                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@MonthId", DbType.Int32, objAllowancesBO.MonthId, ParameterDirection.Input);
                objSpParameters.Add("@StaffType", DbType.String, objAllowancesBO.StaffType, ParameterDirection.Input);
                objSpParameters.Add("@EmployeeStatus", DbType.Int32, objAllowancesBO.EmployeeStatus, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[salary].[EPFReportExcel]", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The table is serialized as is, so the export columns are defined
                        // entirely by the procedure.
                        jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }
                   
                    List<AllowancesBO> objList = new List<AllowancesBO>();
                    objList.Add(new AllowancesBO()
                    {
                        dtasstring = jsondata,
                    });
                    // As in the report method, these assignments run on both the rows and no-rows
                    // paths, carrying the procedure's code and message.
                    objResponse.responseCode = Rcode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objList;
                    objResponse.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Staff list for salary slips by branch, staff type and status, with no month filter; set
        /// 0 is returned as JSON.
        /// </summary>
        public ResponseAllowancesBO GetStaffSalarySlip(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = new ResponseAllowancesBO();
            try
            {
                string jsondata = string.Empty;

                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" };

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StaffType", DbType.String, objAllowancesBO.StaffType, ParameterDirection.Input);
                objSpParameters.Add("@EmployeeStatus", DbType.Int32, objAllowancesBO.EmployeeStatus, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[salary].[StaffSalarySlipStaff]", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Rows become one JSON array string, which is left as "" when set 0 is
                        // empty.
                        jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }

                    List<AllowancesBO> objList = new List<AllowancesBO>();
                    objList.Add(new AllowancesBO()
                    {
                        dtasstring = jsondata,
                    });
                    // The procedure's status and the row count are set on both paths, as in the
                    // other JSON methods.
                    objResponse.responseCode = Rcode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objList;
                    objResponse.responseMessage = Rmessage;
                }

            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Salary-slip data for chosen staff in one month, returned as two JSON strings: set 0 in
        /// dtasstring and set 1 in dtasstring2. responseCode and responseMessage are not set on
        /// success.
        /// </summary>
        public ResponseAllowancesBO GetstaffSalarySlipRecord(AllowancesBO objAllowancesBO)
        {
            ResponseAllowancesBO objResponse = null;
            try
            {
                string jsondata = string.Empty;
                string json2 = string.Empty;

                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StaffSalaryDetails" ,
                                                        "AppSettingList1"};

                DataTable objStaffId = new DataTable();
                objStaffId.Columns.Add("StaffId");
                // StaffSalaryDetail supplies the Ids as in GetsalaryslipRecord: null throws, and
                // an empty list sends an empty table.
                foreach (StaffSalaryDetails objStaffSalaryDetails in objAllowancesBO.StaffSalaryDetail)
                {
                    objStaffId.Rows.Add(objStaffSalaryDetails.StaffId);
                }

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@MonthId", DbType.Int32, objAllowancesBO.MonthId, ParameterDirection.Input);
                objSpParameters.AddSQL("@lstStaffId", SqlDbType.Structured, objStaffId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[salary].[GetSalarySliprecord]", ds, tableNames, objSpParameters);


                List<StaffSalaryDetails> objStaffSalaryDetailsList = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    // Each JSON string is filled only when its set has rows, so an empty set
                    // leaves it as "" rather than "[]". Both sets are indexed directly, so the
                    // procedure must return two.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        json2 = JsonConvert.SerializeObject(ds.Tables[1]);
                    }
                    objResponse = new ResponseAllowancesBO();
                    List<AllowancesBO> objList = new List<AllowancesBO>();
                    objList.Add(new AllowancesBO()
                    {
                        dtasstring = jsondata,
                        dtasstring2 = json2,
                    });
                    
                    // RecordCount counts set 0 rows only, not set 1.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objList;
                }
                else
                {
                    objResponse = new ResponseAllowancesBO();
                    objResponse.responseCode = "0";
                    objResponse.responseMessage = "No record exist";
                    objResponse.responseObject = null;
                }


            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }

        /// <summary>
        /// Student list for an optional fee by branch, month, class, section and fee, returned as
        /// JSON in dtasstring. It reads student rows rather than staff rows.
        /// </summary>
        public ResponseAllowancesBO GetAssignOptionalFeeStudentList(AllowancesBO objAllowancesBO)
        {
            
            ResponseAllowancesBO objResponse = new ResponseAllowancesBO();
            try
            {
                string jsondata = string.Empty;
                Hashtable Setting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor objCommandExecutor = new CommandExecutor((String)Setting["ConnectionString"], true);
                DataSet ds = new DataSet();

                string[] tableNames = new string[] { "StudentList" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@BranchId", DbType.Int32, objAllowancesBO.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@MonthId", DbType.Int32, objAllowancesBO.MonthId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objAllowancesBO.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objAllowancesBO.SectionId, ParameterDirection.Input);
                // ClassId, SectionId and FeeId are sent as Int32 alongside BranchId and MonthId.
                objSpParameters.Add("@FeeId", DbType.Int32, objAllowancesBO.FeeId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, string.Empty, ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[valbefen].[GetAssignOptionFeeStudentList]", ds, tableNames, objSpParameters);
                string Rcode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                List<StaffSalaryDetails> objStaffSalaryDetails = new List<StaffSalaryDetails>();
                List<AllDetails> objAllDetails = new List<AllDetails>();
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        jsondata = JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    else
                    {
                        objResponse = new ResponseAllowancesBO();
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "No record exist";
                        objResponse.responseObject = null;
                    }

                    List<AllowancesBO> objList = new List<AllowancesBO>();
                    objList.Add(new AllowancesBO()
                    {
                        dtasstring = jsondata,
                    });
                    // Runs on the rows and no-rows paths alike, as in the other JSON methods, so
                    // RecordCount is 0 and dtasstring "" when no student matches.
                    objResponse.responseCode = Rcode;
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objList;
                    objResponse.responseMessage = Rmessage;
                }
            }
            catch (Exception ex)
            {
                StackTrace objStackTrace = new StackTrace();
                objResponse = new ResponseAllowancesBO();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
            }
            return objResponse;
        }
    }
}
