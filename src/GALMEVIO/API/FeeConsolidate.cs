/*
 * Runs three fee stored procedures against SQL Server and turns their result sets into lists
 * wrapped in a ResponseFeeConsolidateBO. Each public method follows the same path. It reads the
 * connection string from the web application's settings, builds SpParameters and executes the
 * procedure into a DataSet. It then reads the @Rcode and @Rmessage output values and maps the
 * result tables by position into typed rows. GetFeeConsolidate and GetFeeConsolidateClassWise read
 * three tables for a branch, class and section, while SaveFeeReconciliation sends paid challans as
 * a table-valued parameter and reads back two tables. Any exception inside a method becomes a
 * response with code "0" and the exception message instead of reaching the caller.
 */
using BusinessLayer.GALMEVIO.BO;
using dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;


namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Offers a lazily created shared instance through _getInstance; the methods keep their working
    /// data in locals, so that one instance can be reused across calls.
    /// </summary>
    public class FeeConsolidate
    {
        #region Singleton

        /// <summary>
        /// Backing field for _getInstance; it stays null until the first access creates the
        /// instance.
        /// </summary>
        private static FeeConsolidate onjectFeeConsolidate;
        public static FeeConsolidate _getInstance
        {
            get
            {
                // The instance is created on the first read, and the same object is returned on
                // every later read.
                if (onjectFeeConsolidate == null)
                {
                    onjectFeeConsolidate = new FeeConsolidate();
                }
                return onjectFeeConsolidate;
            }
        }

        #endregion
        /// <summary>
        /// GetFeeConsolidate and GetFeeConsolidateClassWise build their own lists on each call and
        /// hand them back inside the response object.
        /// </summary>
        public List<FeeDetailsNewList> objFeeDetailsNewList { get; set; }
        /// <summary>
        /// Shares its name with a local in GetFeeConsolidate and GetFeeConsolidateClassWise; those
        /// methods fill and return the local, not this property.
        /// </summary>
        public List<FeeConsolidateList> objFeeConsolidateList { get; set; }
        public List<FeeDetailsRemarksList> objFeeDetailsRemarksList { get; set; }

        /// <summary>
        /// Loads consolidated fee data for one branch, class and section from Fee.FeeConsolidate
        /// and returns student rows, per-challan fee rows and remarks together in one
        /// FeeConsolidateBO inside the response.
        /// </summary>
        public ResponseFeeConsolidateBO GetFeeConsolidate(FeeConsolidateBO objFeeConsolidateBO)
        {
            // Created before the try so that the catch block can fill it with the failure code and
            // message, and the method always has an object to return.
            ResponseFeeConsolidateBO objResponseBO = new ResponseFeeConsolidateBO();

            try
            {

                DataSet ds = new DataSet();
                System.Collections.Hashtable ht = new System.Collections.Hashtable();

                // Needs a live HTTP request whose Application state holds a Hashtable under
                // "Setting" with a "ConnectionString" string; outside a request
                // HttpContext.Current is null, and the resulting NullReferenceException is caught
                // below, so the call returns code "0".
                CommandExecutor commandExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Three names for the three result sets; the mapping below reads tables only by
                // index, so the procedure must return student details first, fee details second
                // and remarks third.
                string[] tableNames = { "StudentDetails", "FeeDetails" , "NewTbl"};
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                #region input parameters



                #region Mandatory/common Parameters
                // The three ids are passed straight from the request object with no checks here;
                // what a given value selects is decided inside the procedure.
                spParameters.Add("@BranchId", DbType.Int32, objFeeConsolidateBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.Int32, objFeeConsolidateBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SecId", DbType.Int32, objFeeConsolidateBO.SecId, ParameterDirection.Input);
                // Output parameters set by the procedure; their values are read back only after
                // ExecuteDataSet returns.
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                #endregion

                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.FeeConsolidate", ds, tableNames, spParameters);

                #endregion

                // The lists are local to this call, so each request fills its own.
                List<FeeConsolidateList> objFeeConsolidateList = new List<FeeConsolidateList>();
                List<FeeDetailsNewList> objFeeDetailsNewList = new List<FeeDetailsNewList>();
                List<FeeDetailsRemarksList> objFeeDetailsRemarksList = new List<FeeDetailsRemarksList>();
                // Convert.ToString yields an empty string when the output value is null or DBNull,
                // so responseCode is never null; a returned Rcode of 1 becomes "1".
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Remarks come from the third result set; if the procedure returns fewer than
                    // three tables, Tables[2] throws IndexOutOfRangeException and the whole call
                    // ends in the catch with code "0".
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[2].Rows)
                        {
                            objFeeDetailsRemarksList.Add(new FeeDetailsRemarksList
                            {

                                RStudentID = Convert.ToString(row["Studentid"]),
                                ChallanNo = Convert.ToString(row["ChallanNo"]),
                                Remarks = Convert.ToString(row["Remarks"]),

                            });
                        }
                    }


                    // Column names here must match the procedure's result exactly, including
                    // spaces and symbols such as "Security(Ref.)" and "Running & Maintenance
                    // Charges"; a missing column throws ArgumentException and fails the call.
                    // Every amount is kept as a string, and Convert.ToString maps a NULL amount to
                    // an empty string, not "0".
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objFeeConsolidateList.Add(new FeeConsolidateList
                            {

                                StudentId = Convert.ToString(row["StudentId"]),
                                Months = Convert.ToString(row["Months"]),
                                ChallanType = Convert.ToString(row["ChallanType"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                QuarterId = Convert.ToString(row["QuarterId"]),
                                Challan = Convert.ToString(row["Challan"]),
                                PaidDate = Convert.ToString(row["PaidDate"]),
                                ClearDate = Convert.ToString(row["ClearDate"]),
                                TransactionId = Convert.ToString(row["TransactionId"]),
                                ChequeNo = Convert.ToString(row["ChequeNo"]),
                                AdmissionFee = Convert.ToString(row["Admission Fee"]),
                                Arrear = Convert.ToString(row["Arrear"]),
                                Bonafide = Convert.ToString(row["Bonafide"]),
                                DiaryandIDcardCharges = Convert.ToString(row["Diary and ID card Charges"]),
                                LateFine = Convert.ToString(row["Late Fine"]),
                                Migration = Convert.ToString(row["Migration"]),
                                MISC = Convert.ToString(row["MISC"]),
                                Other = Convert.ToString(row["Other"]),
                                Preliminary = Convert.ToString(row["Preliminary"]),
                                ProspectusFee = Convert.ToString(row["Prospectus Fee"]),
                                RegistrationFee = Convert.ToString(row["Registration Fee"]),
                                RunningMaintenanceCharges = Convert.ToString(row["Running & Maintenance Charges"]),
                                Security = Convert.ToString(row["Security(Ref.)"]),
                                StudentActivityFee = Convert.ToString(row["Student Activity Fee"]),
                                TransferCertificate = Convert.ToString(row["Transfer Certificate"]),
                                Transport = Convert.ToString(row["Transport"]),
                                TransportFee = Convert.ToString(row["Transport Fee"]),
                                TuitionFee = Convert.ToString(row["Tuition Fee"]),
                                Total = Convert.ToString(row["Total"]),
                                TotalDue = Convert.ToString(row["TotalDue"]),





                            });
                        }
                    }

                    // Student rows from the first table; BranchId goes through Convert.ToInt32, so
                    // a NULL BranchId throws InvalidCastException and discards the whole response,
                    // unlike string columns, which just become empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The StudentId column is stored in StudentMasterId here, while fee
                            // rows keep it in StudentId and remark rows in RStudentID.
                            objFeeDetailsNewList.Add(new FeeDetailsNewList
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                StudentMasterId = Convert.ToString(row["StudentId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                ClassMasterName = Convert.ToString(row["ClassMasterName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                IsActive = Convert.ToString(row["IsActive"]),




                            });
                        }
                    }



                    // The list holds exactly one FeeConsolidateBO carrying all three lists, even
                    // when every table came back empty.
                    List<FeeConsolidateBO> lstFeeConsolidateBO = new List<FeeConsolidateBO>();
                    lstFeeConsolidateBO.Add(new FeeConsolidateBO { feeDetailsNewList = objFeeDetailsNewList, feeConsolidateList = objFeeConsolidateList, feeDetailsRemarksList = objFeeDetailsRemarksList });

                    objResponseBO.responseCode = responseCode;
                    // Counts student and fee rows but not remarks; for example 30 student rows and
                    // 45 fee rows give a RecordCount of 75 however many remarks came back.
                    objResponseBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseBO.responseObject = lstFeeConsolidateBO;
                    objResponseBO.responseMessage = responseMessage;


                }


            }
            catch (Exception ex)
            {
                // On failure responseObject is not assigned here, and "0" is the code returned
                // whether the error came from configuration, the database or row mapping.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }


            // Reached both on success and after the catch, so exceptions from the body never leave
            // this method.
            return objResponseBO;
        }


        /// <summary>
        /// Shares its name with a local in SaveFeeReconciliation, which fills and returns the local
        /// instead of this property.
        /// </summary>
        public List<FeeReconciliationList> objFeeReconciliationList { get; set; }
        public List<FeeReconciliationList2> objFeeReconciliationList2 { get; set; }

        /// <summary>
        /// Sends a batch of paid challans to Fee.Feereconciliation together with an action name and
        /// creator, and returns the two result tables mapped into reconciliation lists.
        /// </summary>
        public ResponseFeeConsolidateBO SaveFeeReconciliation(FeeConsolidateBO objFeeConsolidateBO)
        {
            ResponseFeeConsolidateBO objResponseBO = new ResponseFeeConsolidateBO();

            try
            {

                DataSet ds = new DataSet();
                System.Collections.Hashtable ht = new System.Collections.Hashtable();

                CommandExecutor commandExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Names for the two result sets in order; the mapping below reads them only by
                // index 0 and 1.
                string[] tableNames = { "AmountNotMatch", "ChallanNotFound" };

                // Passed as the structured @Feetvp parameter; SQL Server matches a DataTable's
                // columns to the table type by position, so the order ChallanNo, PaidAmount,
                // PaidDate, ClearDate must follow the type's column order.
                System.Data.DataTable FeeTVP = new System.Data.DataTable();
               
                    // Columns added by name alone are of type string, so each value is stored in
                    // string form and SQL Server converts it to the table type's column types; a
                    // value that fails that conversion makes the procedure call throw.
                    FeeTVP.Columns.Add("ChallanNo");
                    FeeTVP.Columns.Add("PaidAmount");
                    FeeTVP.Columns.Add("PaidDate");
                    FeeTVP.Columns.Add("ClearDate");

                    // Copies each requested challan into one TVP row; a null FeeTVP list throws
                    // here and the call returns code "0", while an empty list sends an empty
                    // table.
                    foreach (var Data in objFeeConsolidateBO.FeeTVP)
                    {
                        FeeTVP.Rows.Add(Data.ChallanNo, Data.PaidAmount, Data.PaidDate, Data.ClearDate);
                    }

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                #region input parameters



                #region Mandatory/common Parameters
                // @Action is always sent; ToLower below makes "Check", "CHECK" and "check"
                // equivalent, and a null Action throws NullReferenceException before the procedure
                // runs.
                spParameters.Add("@Action", DbType.String, objFeeConsolidateBO.Action, ParameterDirection.Input);
                // Both recognised actions add the same @BranchId and @Feetvp; any other action
                // value adds neither, so the procedure receives only @Action, @CreatedBy and the
                // two outputs.
                if (objFeeConsolidateBO.Action.ToLower() == "check")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objFeeConsolidateBO.BranchId, ParameterDirection.Input);                    
                    spParameters.AddSQL("@Feetvp", SqlDbType.Structured, FeeTVP, ParameterDirection.Input);
                }
                else if (objFeeConsolidateBO.Action.ToLower() == "save")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objFeeConsolidateBO.BranchId, ParameterDirection.Input);
                    spParameters.AddSQL("@Feetvp", SqlDbType.Structured, FeeTVP, ParameterDirection.Input);
                }
                // Sent for every action, after the action-specific parameters.
                spParameters.Add("@CreatedBy", DbType.String, objFeeConsolidateBO.CreatedBy, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                #endregion

                // The whole batch goes in a single procedure call; how its rows are treated
                // depends on the procedure's handling of @Action.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.Feereconciliation", ds, tableNames, spParameters);

                #endregion

                // Both reconciliation lists are created locally per call before being filled.
                List<FeeReconciliationList> objFeeReconciliationList = new List<FeeReconciliationList>();
                List<FeeReconciliationList2> objFeeReconciliationList2 = new List<FeeReconciliationList2>();

                // Read only after ExecuteDataSet, because the output values are set by running the
                // procedure.
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {

                    // The second result set fills FeeReconciliationList; if the procedure returns
                    // fewer than two tables for the given action, Tables[1] throws and the call
                    // ends with code "0".
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            // PaidAmount goes through Convert.ToInt32, which rounds a decimal to
                            // the nearest whole number with ties to even, so 1250.5 becomes 1250
                            // and 1251.5 becomes 1252, and throws on NULL; ChallanPaidAmt stays a
                            // string.
                            objFeeReconciliationList.Add(new FeeReconciliationList
                            {

                                Receiptno = Convert.ToString(row["Receiptno"]),
                                ChallanNo = Convert.ToString(row["ChallanNo"]),
                                PaidAmount = Convert.ToInt32(row["PaidAmount"]),
                                PaidDate = Convert.ToString(row["PaidDate"]),
                                ClearDate = Convert.ToString(row["ClearDate"]),
                                ChallanPaidAmt = Convert.ToString(row["ChallanPaidAmt"]),                                                                                                
                            });
                        }
                    }
                    // The first result set fills FeeReconciliationList2 with the same columns and
                    // conversions as the table above.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objFeeReconciliationList2.Add(new FeeReconciliationList2
                            {                                

                                Receiptno = Convert.ToString(row["Receiptno"]),
                                ChallanNo = Convert.ToString(row["ChallanNo"]),
                                PaidAmount = Convert.ToInt32(row["PaidAmount"]),
                                PaidDate = Convert.ToString(row["PaidDate"]),
                                ClearDate = Convert.ToString(row["ClearDate"]),
                                ChallanPaidAmt = Convert.ToString(row["ChallanPaidAmt"]),

                            });
                        }
                    }


                    // One FeeConsolidateBO carries both reconciliation lists; the student, fee and
                    // remark lists used by the consolidate methods are not set.
                    List<FeeConsolidateBO> lstFeeConsolidateBO = new List<FeeConsolidateBO>();
                    lstFeeConsolidateBO.Add(new FeeConsolidateBO { FeeReconciliationList = objFeeReconciliationList, FeeReconciliationList2 = objFeeReconciliationList2 });
                                        
                    objResponseBO.responseCode = responseCode;
                    // Only the first result set is counted; for example 4 rows in table 0 and 10
                    // in table 1 give a RecordCount of 4.
                    objResponseBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseBO.responseObject = lstFeeConsolidateBO;
                    objResponseBO.responseMessage = responseMessage;

                }
                else
                {
                    commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.Feereconciliation", ds, tableNames, spParameters);
                }

            }
            catch (Exception ex)
            {
                // Same failure response as GetFeeConsolidate: code "0", a zero count and the
                // exception text as the message.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }

            return objResponseBO;
        }

        /// <summary>
        /// Class-wise form of GetFeeConsolidate with the same inputs, outputs and three-table
        /// layout, but it calls [Fee].[feeconsolidateClassWise] and reads its first table only for
        /// branch, class and section columns.
        /// </summary>
        public ResponseFeeConsolidateBO GetFeeConsolidateClassWise(FeeConsolidateBO objFeeConsolidateBO)
        {
            ResponseFeeConsolidateBO objResponseBO = new ResponseFeeConsolidateBO();

            try
            {

                DataSet ds = new DataSet();
                System.Collections.Hashtable ht = new System.Collections.Hashtable();

                // Same connection-string lookup as the other methods, with the same dependency on
                // an active HTTP request.
                CommandExecutor commandExecutor = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // Same three-table order as GetFeeConsolidate; remarks are still read from index
                // 2.
                string[] tableNames = { "StudentDetails", "FeeDetails", "NewTbl" };
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                #region input parameters



                #region Mandatory/common Parameters
                spParameters.Add("@BranchId", DbType.Int32, objFeeConsolidateBO.BranchId, ParameterDirection.Input);
                spParameters.Add("@ClassId", DbType.Int32, objFeeConsolidateBO.ClassId, ParameterDirection.Input);
                spParameters.Add("@SecId", DbType.Int32, objFeeConsolidateBO.SecId, ParameterDirection.Input);
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                #endregion

                // The brackets are SQL Server identifier quoting around the schema and procedure
                // names.
                commandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[Fee].[feeconsolidateClassWise]", ds, tableNames, spParameters);

                #endregion

                List<FeeConsolidateList> objFeeConsolidateList = new List<FeeConsolidateList>();
                List<FeeDetailsNewList> objFeeDetailsNewList = new List<FeeDetailsNewList>();
                List<FeeDetailsRemarksList> objFeeDetailsRemarksList = new List<FeeDetailsRemarksList>();
                string responseCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[2].Rows)
                        {
                            objFeeDetailsRemarksList.Add(new FeeDetailsRemarksList
                            {

                                RStudentID = Convert.ToString(row["Studentid"]),
                                ChallanNo = Convert.ToString(row["ChallanNo"]),
                                Remarks = Convert.ToString(row["Remarks"]),

                            });
                        }
                    }


                    // Same fee columns as GetFeeConsolidate plus Classid and sectionid, which
                    // carry each row's class and section ids; both go through Convert.ToInt32, so
                    // a NULL in either throws and fails the call.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objFeeConsolidateList.Add(new FeeConsolidateList
                            {

                                StudentId = Convert.ToString(row["StudentId"]),
                                Months = Convert.ToString(row["Months"]),
                                ChallanType = Convert.ToString(row["ChallanType"]),
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"]),
                                QuarterId = Convert.ToString(row["QuarterId"]),
                                Challan = Convert.ToString(row["Challan"]),
                                PaidDate = Convert.ToString(row["PaidDate"]),
                                ClearDate = Convert.ToString(row["ClearDate"]),
                                TransactionId = Convert.ToString(row["TransactionId"]),
                                ChequeNo = Convert.ToString(row["ChequeNo"]),
                                AdmissionFee = Convert.ToString(row["Admission Fee"]),
                                Arrear = Convert.ToString(row["Arrear"]),
                                Bonafide = Convert.ToString(row["Bonafide"]),
                                DiaryandIDcardCharges = Convert.ToString(row["Diary and ID card Charges"]),
                                LateFine = Convert.ToString(row["Late Fine"]),
                                Migration = Convert.ToString(row["Migration"]),
                                MISC = Convert.ToString(row["MISC"]),
                                Other = Convert.ToString(row["Other"]),
                                Preliminary = Convert.ToString(row["Preliminary"]),
                                ProspectusFee = Convert.ToString(row["Prospectus Fee"]),
                                RegistrationFee = Convert.ToString(row["Registration Fee"]),
                                RunningMaintenanceCharges = Convert.ToString(row["Running & Maintenance Charges"]),
                                Security = Convert.ToString(row["Security(Ref.)"]),
                                StudentActivityFee = Convert.ToString(row["Student Activity Fee"]),
                                TransferCertificate = Convert.ToString(row["Transfer Certificate"]),
                                Transport = Convert.ToString(row["Transport"]),
                                TransportFee = Convert.ToString(row["Transport Fee"]),
                                TuitionFee = Convert.ToString(row["Tuition Fee"]),
                                Total = Convert.ToString(row["Total"]),
                                TotalDue = Convert.ToString(row["TotalDue"]),
                                Classid = Convert.ToInt32(row["Classid"]),
                                sectionid = Convert.ToInt32(row["sectionid"]),


                            });
                        }
                    }

                    // Each first-table row yields a FeeDetailsNewList holding only branch, class
                    // and section fields; student fields such as StudentName are left at their
                    // defaults.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            objFeeDetailsNewList.Add(new FeeDetailsNewList
                            {
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                ClassMasterName = Convert.ToString(row["ClassMasterName"]),
                                SectionName = Convert.ToString(row["SectionName"]),
                                ClassId = Convert.ToInt32(row["ClassId"]),
                                SectionId = Convert.ToInt32(row["SectionId"])
                            });
                        }
                    }



                    List<FeeConsolidateBO> lstFeeConsolidateBO = new List<FeeConsolidateBO>();
                    lstFeeConsolidateBO.Add(new FeeConsolidateBO { feeDetailsNewList = objFeeDetailsNewList, feeConsolidateList = objFeeConsolidateList, feeDetailsRemarksList = objFeeDetailsRemarksList });

                    objResponseBO.responseCode = responseCode;
                    // Counts first-table and fee rows as GetFeeConsolidate does; for example 6
                    // class-section rows and 120 fee rows give 126.
                    objResponseBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count;
                    objResponseBO.responseObject = lstFeeConsolidateBO;
                    objResponseBO.responseMessage = responseMessage;


                }


            }
            catch (Exception ex)
            {
                // Same failure response as the other two methods.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }


            // Returns the response filled either from the procedure results or from the caught
            // exception.
            return objResponseBO;
        }
    }
}
