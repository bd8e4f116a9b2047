/*
 * Loads and updates student fee data by calling SQL Server stored procedures and shaping their
 * result sets into ResponseStudentFeeBO envelopes. Each public method follows one path: it reads
 * the connection string from the application-level "Setting" hashtable, builds an SpParameters
 * collection whose inputs depend on the request, runs one procedure into a fresh DataSet, reads
 * the @Rcode and @Rmessage outputs, and wraps typed lists or JSON strings in a single
 * StudentFeeBO. No state is shared between the methods, since each creates its own executor and
 * DataSet. Any exception becomes responseCode "0" with the exception text instead of propagating
 * to the caller.
 */
using BusinessLayer.GALMEVIO.BO;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web;
using BusinessLayer.CommonClass;
using dal;


namespace BusinessLayer.GALMEVIO.API
{
    public partial class StudentFee
    {
        #region GetPendingFeeRemarks
        public ResponseStudentFeeBO GetPendingFeeRemarks(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResultMessage = new ResponseStudentFeeBO();
            try
            {
                DataSet dsBind = new DataSet();
                Hashtable htitem = new Hashtable();
                // The connection string comes from HttpContext.Current.Application, so this only
                // works inside an ASP.NET request. Outside one, HttpContext.Current is null, and
                // the resulting exception is caught below and reported as code "0".
                CommandExecutor cexec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // This names the single result table the executor fills. The code below reads it
                // by position as Tables[0], not by this name.
                string[] tableNames = new string[] {
                                                  "RemarksPending"
                                                    };

                #region SP_Parameter
                SpParameters spCollection = new SpParameters(RdbmsType.SqlServer);
                spCollection.Add("@Action", System.Data.DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);

                // For "Get", @AdmissionNo is sent as DBNull.Value rather than left out, so the
                // procedure receives an explicit NULL admission number alongside the school id.
                if (objStudentFeeBO.Action == "Get")
                {
                    spCollection.Add("@AdmissionNo", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    spCollection.Add("@Schoolid", System.Data.DbType.Int32, objStudentFeeBO.Schoolid, ParameterDirection.Input);
                }
                // For "Delete", the caller's AdmissionNo is passed through so the procedure can
                // target one student's remark within the school.
                if (objStudentFeeBO.Action == "Delete")
                {
                    spCollection.Add("@AdmissionNo", System.Data.DbType.String, objStudentFeeBO.AdmissionNo, ParameterDirection.Input);
                    spCollection.Add("@Schoolid", System.Data.DbType.Int32, objStudentFeeBO.Schoolid, ParameterDirection.Input);
                }

                // Both outputs are declared after every input so the procedure can report a status
                // code and message. Their initial values are only placeholders until execution
                // fills them.
                spCollection.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spCollection.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);


                #endregion

                // The output parameters are readable only after this call returns. That is why
                // @Rcode and @Rmessage are fetched below rather than before execution.
                cexec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[dbo].[GetPendingFeeRemarks]", dsBind, tableNames, spCollection);


                List<PendingRemarks> objPendingRemarks = new List<PendingRemarks>();
                // Convert.ToString turns the Int16 status into text for responseCode, so an @Rcode
                // of 1 becomes "1". A null output value becomes an empty string rather than
                // throwing.
                string OutputResult = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string OutputMessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                // When the procedure returns no rows, its own @Rmessage is discarded and the fixed
                // "No Record Found !" text with code "0" is returned instead. This holds even if
                // the procedure reported success, such as after a Delete that returns no rows.
                if (dsBind.Tables[0].Rows.Count > 0)
                {
                    if (dsBind.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[0].Rows)
                        {
                            // Convert.ToString maps a DBNull column to an empty string.
                            // Convert.ToInt32 on a DBNull Schoolid throws InvalidCastException,
                            // which fails the whole call through the catch below.
                            objPendingRemarks.Add(new PendingRemarks()

                            {
                                Schoolid = Convert.ToInt32(drBindView["Schoolid"]),
                                AdmissionNo = Convert.ToString(drBindView["AdmissionNo"]),
                                StudentName = Convert.ToString(drBindView["StudentName"]),
                                Remarks = Convert.ToString(drBindView["Remarks"])
                            });
                        }
                    }
                    // The remarks are wrapped in a one-element StudentFeeBO list because
                    // responseObject carries a list of StudentFeeBO. Callers therefore read
                    // responseObject[0].PendingRemarks.
                    List<StudentFeeBO> objStudentFeeBOlist = new List<StudentFeeBO>();
                    objStudentFeeBOlist.Add(new StudentFeeBO()
                    {
                        PendingRemarks = objPendingRemarks,
                    });

                    // RecordCount is the number of remark rows, while responseCode and
                    // responseMessage echo the procedure's own outputs. For example, 4 rows give
                    // RecordCount 4.
                    objResultMessage.responseCode = OutputResult;
                    objResultMessage.RecordCount = dsBind.Tables[0].Rows.Count;
                    objResultMessage.responseObject = objStudentFeeBOlist;
                    objResultMessage.responseMessage = OutputMessage;
                }
                else
                {
                    // An empty result leaves responseObject unset, so callers must check
                    // RecordCount or responseCode before using it.
                    objResultMessage.responseCode = "0";
                    objResultMessage.RecordCount = 0;
                    objResultMessage.responseMessage = "No Record Found !";
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a database error, a missing setting or a bad column
                // cast, returns code "0" and RecordCount 0 with the exception message as the only
                // detail.
                objResultMessage.responseCode = "0";
                objResultMessage.RecordCount = 0;
                objResultMessage.responseMessage = ex.Message;
            }
            return objResultMessage;
        }
        #endregion



        #region GetParticularStudentRecordWithAdmission

        /// <summary>
        /// Fetches one student's full fee picture by admission number from
        /// Fee.AddUpdateGetStudentFeewithAdmission. It maps five result sets by position: student
        /// details, ledger of receipts, fee months, assigned fee lines and payable summary.
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentRecordWithAdmission(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResultMessage = new ResponseStudentFeeBO();
            try
            {
                DataSet dsBind = new DataSet();
                Hashtable htitem = new Hashtable();
                CommandExecutor cexec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The five names mirror the order of result sets the procedure must return. Each
                // one is read by index 0 to 4 below, so reordering either side silently mismaps
                // columns or throws on missing column names.
                string[] tableNames = new string[] { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };

                #region SP_Parameter
                SpParameters spCollection = new SpParameters(RdbmsType.SqlServer);

                spCollection.Add("@Action", System.Data.DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // The comparison lowercases Action, so "Get Student Record" and "get student
                // record" both match. A null Action throws here and is reported through the catch
                // as code "0". Any other Action sends only @Action and the outputs.
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    spCollection.Add("@BranchId", System.Data.DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spCollection.Add("@SchoolId", System.Data.DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    spCollection.Add("@Admno", System.Data.DbType.String, objStudentFeeBO.Admno, ParameterDirection.Input);
                    // @MonthOrderTo is fixed at 0 for reads. @CreatedBy and @IpAddress are sent as
                    // NULL because this path records nothing.
                    spCollection.Add("@MonthOrderTo", System.Data.DbType.Int32, 0, ParameterDirection.Input);
                    spCollection.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spCollection.Add("@IpAddress", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                spCollection.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spCollection.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);


                #endregion

                // The procedure name is given without brackets, unlike the other calls, and
                // resolves in the Fee schema.
                cexec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeewithAdmission", dsBind, tableNames, spCollection);


                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();
                // Both outputs are read before the row check. They are only used when the student
                // table has rows; otherwise "No Record Found !" replaces them.
                string OutputResult = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string OutputMessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                // Table 0 gates everything. If no student row comes back, the ledger, month, fee
                // and payable tables are not read at all, even if they hold rows.
                if (dsBind.Tables[0].Rows.Count > 0)
                {
                    if (dsBind.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[0].Rows)
                        {

                            // Integer columns such as RouteId, Cid and SectionId go through
                            // Convert.ToInt32 without a DBNull guard. A student with no route or
                            // concession stored as NULL would throw and turn the whole response
                            // into code "0". Text columns become empty strings on NULL.
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList()
                            {
                                StudentId = Convert.ToInt32(drBindView["StudentId"]),
                                StudentName = Convert.ToString(drBindView["StudentName"]),
                                FatherName = Convert.ToString(drBindView["FatherName"]),
                                MotherName = Convert.ToString(drBindView["MotherName"]),
                                AdmissionStatus = Convert.ToString(drBindView["AdmissionStatus"]),
                                EnrollmentNo = Convert.ToString(drBindView["EnrollmentNo"]),
                                ClassId = Convert.ToInt32(drBindView["ClassId"]),
                                ClassName = Convert.ToString(drBindView["ClassName"]),
                                BranchId = Convert.ToInt32(drBindView["BranchId"]),
                                BranchName = Convert.ToString(drBindView["BranchName"]),
                                SectionId = Convert.ToInt32(drBindView["SectionId"]),
                                SectionName = Convert.ToString(drBindView["SectionName"]),
                                MobileNo1 = Convert.ToString(drBindView["MobileNo1"]),
                                AddressLine1 = Convert.ToString(drBindView["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drBindView["AddressLine2"]),
                                RouteId = Convert.ToInt32(drBindView["RouteId"]),
                                RouteName = Convert.ToString(drBindView["RouteName"]),
                                Cid = Convert.ToInt32(drBindView["Cid"]),
                                ConcessionName = Convert.ToString(drBindView["ConcessionName"]),
                                FeeGroupId = Convert.ToInt32(drBindView["FeeGroupId"]),
                                FeeGroup = Convert.ToString(drBindView["FeeGroup"]),
                                ImagePath = Convert.ToString(drBindView["ImagePath"]),
                                AdmissionNumber = Convert.ToString(drBindView["AdmissionNumber"]),


                            });
                        }
                    }

                    // An empty ledger is allowed and leaves the list empty, for example for a
                    // student with no receipts yet.
                    if (dsBind.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[1].Rows)
                        {

                            // Money columns are converted with Convert.ToInt32. If the source
                            // values carry fractions, they round to the nearest whole number with
                            // ties to even, so 10.5 becomes 10 and 11.5 becomes 12. The "Balalnce"
                            // column name must match the procedure's spelling exactly.
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList()
                            {

                                BranchId = Convert.ToInt32(drBindView["BranchId"]),
                                StudentId = Convert.ToInt32(drBindView["StudentId"]),
                                Receiptno = Convert.ToInt32(drBindView["Receiptno"]),
                                PaidDate = Convert.ToString(drBindView["PaidDate"]),
                                GrossPayable = Convert.ToInt32(drBindView["GrossPayable"]),
                                Concession = Convert.ToInt32(drBindView["Concession"]),
                                DirectDiscount = Convert.ToInt32(drBindView["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(drBindView["NetPayable"]),
                                Paid = Convert.ToInt32(drBindView["Paid"]),
                                Balalnce = Convert.ToInt32(drBindView["Balalnce"]),
                                FeeGroup = Convert.ToString(drBindView["FeeGroup"]),

                            });
                        }
                    }


                    // Fee months keep MonthOrder as a string while MonthValue is an integer.
                    // Sorting by MonthOrder on the client would be textual, so "10" sorts before
                    // "2".
                    if (dsBind.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[2].Rows)
                        {

                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList()
                            {

                                MonthValue = Convert.ToInt32(drBindView["MonthValue"]),
                                Months = Convert.ToString(drBindView["Months"]),
                                MonthOrder = Convert.ToString(drBindView["MonthOrder"]),
                            });
                        }
                    }
                    // Each row is one assigned fee line for a month. Concession and NetPayable are
                    // taken as the procedure computed them and not recomputed here from Percentage
                    // or FixAmount.
                    if (dsBind.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[3].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList()
                            {
                                AssignFeeId = Convert.ToInt32(drBindView["AssignFeeId"]),
                                BranchId = Convert.ToInt32(drBindView["BranchId"]),
                                AdmissionStatus = Convert.ToString(drBindView["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(drBindView["FeeId"]),
                                MonthValue = Convert.ToInt32(drBindView["MonthValue"]),
                                Months = Convert.ToString(drBindView["Months"]),
                                FeeName = Convert.ToString(drBindView["FeeName"]),
                                GrossPayable = Convert.ToInt32(drBindView["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(drBindView["FeeGroupId"]),
                                Cid = Convert.ToInt32(drBindView["Cid"]),
                                Percentage = Convert.ToInt32(drBindView["Percentage"]),
                                FixAmount = Convert.ToInt32(drBindView["FixAmount"]),
                                Concession = Convert.ToInt32(drBindView["Concession"]),
                                NetPayable = Convert.ToInt32(drBindView["NetPayable"]),
                            });
                        }
                    }

                    // The payable summary is the only table mapped with DBNull guards. A NULL
                    // month name becomes "" and NULL numbers become 0, so an aggregate row with
                    // nothing payable still maps without throwing.
                    if (dsBind.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[4].Rows)
                        {
                            // For example, a row with FirstMonthName NULL and NetPayable NULL
                            // yields FirstMonthName "" and NetPayable 0 rather than an
                            // InvalidCastException.
                            objPayableList.Add(new PayableList()
                            {
                                FirstMonthName = Convert.ToString(drBindView["FirstMonthName"] is System.DBNull ? "" : drBindView["FirstMonthName"]),
                                FirstMonthOrder = Convert.ToInt32(drBindView["FirstMonthOrder"] is System.DBNull ? 0 : drBindView["FirstMonthOrder"]),
                                GrossPayable = Convert.ToInt32(drBindView["GrossPayable"] is System.DBNull ? 0 : drBindView["GrossPayable"]),
                                Concession = Convert.ToInt32(drBindView["Concession"] is System.DBNull ? 0 : drBindView["Concession"]),
                                NetPayable = Convert.ToInt32(drBindView["NetPayable"] is System.DBNull ? 0 : drBindView["NetPayable"]),

                            });
                        }
                    }
                    // All five lists go into one StudentFeeBO inside a one-element list. Lists
                    // whose tables were empty are present but empty, never null.
                    List<StudentFeeBO> objStudentFeeBOlist = new List<StudentFeeBO>();
                    objStudentFeeBOlist.Add(new StudentFeeBO()
                    {
                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList,
                    });

                    objResultMessage.responseCode = OutputResult;
                    // RecordCount totals rows across all five tables rather than counting
                    // students. For example, 1 student, 3 ledger rows, 12 months, 20 fee lines and
                    // 1 payable row give 37.
                    objResultMessage.RecordCount = dsBind.Tables[0].Rows.Count + dsBind.Tables[1].Rows.Count + dsBind.Tables[2].Rows.Count + dsBind.Tables[3].Rows.Count + dsBind.Tables[4].Rows.Count;
                    objResultMessage.responseObject = objStudentFeeBOlist;
                    objResultMessage.responseMessage = OutputMessage;
                }
                else
                {
                    // A missing student yields code "0" and no responseObject, regardless of what
                    // the procedure put in @Rmessage.
                    objResultMessage.responseCode = "0";
                    objResultMessage.RecordCount = 0;
                    objResultMessage.responseMessage = "No Record Found !";
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any table mapping end up here, so a single bad value in any of
                // the five tables discards all the data already mapped.
                objResultMessage.responseCode = "0";
                objResultMessage.RecordCount = 0;
                objResultMessage.responseMessage = ex.Message;
            }
            return objResultMessage;
        }
        #endregion


        #region GetPaidMonthStudentwise

        /// <summary>
        /// Returns the rows of [Fee].[GetPaidMonthStudentwise] for one branch and student as a JSON
        /// string. It does not map them into typed objects, so the column layout is whatever the
        /// procedure emits.
        /// </summary>
        public ResponseStudentFeeBO GetPaidMonthStudentwise(StudentFeeBO objStudentFeeBO)
        {

            ResponseStudentFeeBO objResultMessage = new ResponseStudentFeeBO();

            // The string stays empty unless the table has rows. Callers get "" rather than "[]"
            // when nothing is paid.
            string dtasstring = string.Empty;

            try
            {
                Hashtable htitem = new Hashtable();
                CommandExecutor cexec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsBind = new DataSet();
                string[] tableNames = new string[] {
                                                    "StudentMaster",
                                                    };

                #region SP_Parameter
                SpParameters spCollection = new SpParameters(RdbmsType.SqlServer);
                // Only branch and student ids are sent. There is no Action here, unlike the other
                // calls in this class.
                spCollection.Add("@BranchId", System.Data.DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                spCollection.Add("@StudentId", System.Data.DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                spCollection.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spCollection.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                #endregion

                // The single result set is expected at Tables[0]. The serialization below relies
                // on that position.
                cexec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[Fee].[GetPaidMonthStudentwise]", dsBind, tableNames, spCollection);

                string OutputResult = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string OutputMessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                ObjFeeCancelReport = new List<FeeCanceDetail>();

                // Unlike the other read methods, an empty table takes this same path. It returns
                // the procedure's code and message with RecordCount 0 and an empty dtasstring, not
                // "No Record Found !".
                if (dsBind != null)
                {
                    if (dsBind.Tables[0].Rows.Count > 0)
                    {

                        // Newtonsoft.Json serializes a DataTable as an array of objects, one per
                        // row, with column names as property names.
                        dtasstring = JsonConvert.SerializeObject(dsBind.Tables[0]);
                    }



                    // The JSON is handed back in StudentFeeBO.dtasstring inside a one-element
                    // list, so callers must deserialize it themselves.
                    List<StudentFeeBO> objStudentFeeList = new List<StudentFeeBO>();
                    objStudentFeeList.Add(new StudentFeeBO()
                    {
                        dtasstring = dtasstring,
                    });
                    objResultMessage.responseCode = OutputResult;
                    // RecordCount is the raw row count of the paid-month table.
                    objResultMessage.RecordCount = dsBind.Tables[0].Rows.Count;
                    objResultMessage.responseObject = objStudentFeeList;
                    objResultMessage.responseMessage = OutputMessage;
                }
            }
            catch (Exception ex)
            {
                // Failures return code "0" and the exception message, with no JSON payload.
                objResultMessage.responseCode = "0";
                objResultMessage.RecordCount = 0;
                objResultMessage.responseMessage = ex.Message;
            }
            return objResultMessage;
        }


        #endregion


        #region GetParticularStudentRecordForApp

        /// <summary>
        /// Mirrors the admission-number lookup above, but identifies the student by StudentId and
        /// calls Fee.AddUpdateGetStudentFeeForApp. The same five positional result sets are mapped
        /// into the same list types.
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentRecordForApp(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResultMessage = new ResponseStudentFeeBO();
            try
            {
                DataSet dsBind = new DataSet();
                Hashtable htitem = new Hashtable();
                CommandExecutor cexec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                // The table order must match the procedure's result-set order exactly, as in the
                // admission variant, because all reads below are by index.
                string[] tableNames = new string[] { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };

                #region SP_Parameter
                SpParameters spCollection = new SpParameters(RdbmsType.SqlServer);

                spCollection.Add("@Action", System.Data.DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // The same case-insensitive match applies. A null Action throws and is caught, and
                // other values send no student inputs.
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    spCollection.Add("@BranchId", System.Data.DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spCollection.Add("@SchoolId", System.Data.DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    // @StudentId replaces @Admno here. Everything else about the read inputs,
                    // including @MonthOrderTo 0 and NULL audit fields, is the same.
                    spCollection.Add("@StudentId", System.Data.DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    spCollection.Add("@MonthOrderTo", System.Data.DbType.Int32, 0, ParameterDirection.Input);
                    spCollection.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spCollection.Add("@IpAddress", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                spCollection.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spCollection.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);


                #endregion

                // This is the only step that differs from the admission variant besides the
                // student key. The mapping that follows must stay in step with both procedures'
                // column sets.
                cexec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeeForApp", dsBind, tableNames, spCollection);


                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();
                string OutputResult = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string OutputMessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                // No student row means none of the other four tables are read and the fixed "No
                // Record Found !" reply is returned.
                if (dsBind.Tables[0].Rows.Count > 0)
                {
                    if (dsBind.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[0].Rows)
                        {

                            // Unguarded Convert.ToInt32 on ids means a NULL RouteId, Cid,
                            // SectionId or FeeGroupId throws and collapses the response to code
                            // "0".
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList()
                            {
                                StudentId = Convert.ToInt32(drBindView["StudentId"]),
                                StudentName = Convert.ToString(drBindView["StudentName"]),
                                FatherName = Convert.ToString(drBindView["FatherName"]),
                                MotherName = Convert.ToString(drBindView["MotherName"]),
                                AdmissionStatus = Convert.ToString(drBindView["AdmissionStatus"]),
                                EnrollmentNo = Convert.ToString(drBindView["EnrollmentNo"]),
                                ClassId = Convert.ToInt32(drBindView["ClassId"]),
                                ClassName = Convert.ToString(drBindView["ClassName"]),
                                BranchId = Convert.ToInt32(drBindView["BranchId"]),
                                BranchName = Convert.ToString(drBindView["BranchName"]),
                                SectionId = Convert.ToInt32(drBindView["SectionId"]),
                                SectionName = Convert.ToString(drBindView["SectionName"]),
                                MobileNo1 = Convert.ToString(drBindView["MobileNo1"]),
                                AddressLine1 = Convert.ToString(drBindView["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drBindView["AddressLine2"]),
                                RouteId = Convert.ToInt32(drBindView["RouteId"]),
                                RouteName = Convert.ToString(drBindView["RouteName"]),
                                Cid = Convert.ToInt32(drBindView["Cid"]),
                                ConcessionName = Convert.ToString(drBindView["ConcessionName"]),
                                FeeGroupId = Convert.ToInt32(drBindView["FeeGroupId"]),
                                FeeGroup = Convert.ToString(drBindView["FeeGroup"]),
                                AdmissionNumber= Convert.ToString(drBindView["AdmissionNumber"]),
                                ImagePath = Convert.ToString(drBindView["ImagePath"]),


                            });
                        }
                    }

                    if (dsBind.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[1].Rows)
                        {

                            // Ledger amounts are converted to Int32 just as in the admission
                            // variant, with the same round-to-even behaviour on fractional values.
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList()
                            {

                                BranchId = Convert.ToInt32(drBindView["BranchId"]),
                                StudentId = Convert.ToInt32(drBindView["StudentId"]),
                                Receiptno = Convert.ToInt32(drBindView["Receiptno"]),
                                PaidDate = Convert.ToString(drBindView["PaidDate"]),
                                GrossPayable = Convert.ToInt32(drBindView["GrossPayable"]),
                                Concession = Convert.ToInt32(drBindView["Concession"]),
                                DirectDiscount = Convert.ToInt32(drBindView["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(drBindView["NetPayable"]),
                                Paid = Convert.ToInt32(drBindView["Paid"]),
                                Balalnce = Convert.ToInt32(drBindView["Balalnce"]),
                                FeeGroup = Convert.ToString(drBindView["FeeGroup"]),

                            });
                        }
                    }


                    if (dsBind.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[2].Rows)
                        {

                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList()
                            {

                                MonthValue = Convert.ToInt32(drBindView["MonthValue"]),
                                Months = Convert.ToString(drBindView["Months"]),
                                MonthOrder = Convert.ToString(drBindView["MonthOrder"]),
                            });
                        }
                    }
                    if (dsBind.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[3].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList()
                            {
                                AssignFeeId = Convert.ToInt32(drBindView["AssignFeeId"]),
                                BranchId = Convert.ToInt32(drBindView["BranchId"]),
                                AdmissionStatus = Convert.ToString(drBindView["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(drBindView["FeeId"]),
                                MonthValue = Convert.ToInt32(drBindView["MonthValue"]),
                                Months = Convert.ToString(drBindView["Months"]),
                                FeeName = Convert.ToString(drBindView["FeeName"]),
                                GrossPayable = Convert.ToInt32(drBindView["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(drBindView["FeeGroupId"]),
                                Cid = Convert.ToInt32(drBindView["Cid"]),
                                Percentage = Convert.ToInt32(drBindView["Percentage"]),
                                FixAmount = Convert.ToInt32(drBindView["FixAmount"]),
                                Concession = Convert.ToInt32(drBindView["Concession"]),
                                NetPayable = Convert.ToInt32(drBindView["NetPayable"]),
                            });
                        }
                    }

                    // Only this payable summary tolerates NULLs, mapping them to "" or 0 before
                    // conversion.
                    if (dsBind.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow drBindView in dsBind.Tables[4].Rows)
                        {
                            // For example, a summary row with GrossPayable 1200, Concession NULL
                            // and NetPayable 1200 maps to 1200, 0 and 1200.
                            objPayableList.Add(new PayableList()
                            {
                                FirstMonthName = Convert.ToString(drBindView["FirstMonthName"] is System.DBNull ? "" : drBindView["FirstMonthName"]),
                                FirstMonthOrder = Convert.ToInt32(drBindView["FirstMonthOrder"] is System.DBNull ? 0 : drBindView["FirstMonthOrder"]),
                                GrossPayable = Convert.ToInt32(drBindView["GrossPayable"] is System.DBNull ? 0 : drBindView["GrossPayable"]),
                                Concession = Convert.ToInt32(drBindView["Concession"] is System.DBNull ? 0 : drBindView["Concession"]),
                                NetPayable = Convert.ToInt32(drBindView["NetPayable"] is System.DBNull ? 0 : drBindView["NetPayable"]),

                            });
                        }
                    }
                    List<StudentFeeBO> objStudentFeeBOlist = new List<StudentFeeBO>();
                    objStudentFeeBOlist.Add(new StudentFeeBO()
                    {
                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList,
                    });

                    objResultMessage.responseCode = OutputResult;
                    // The total spans all five tables, for example 1 + 0 + 12 + 15 + 1 = 29 for a
                    // student with no receipts.
                    objResultMessage.RecordCount = dsBind.Tables[0].Rows.Count + dsBind.Tables[1].Rows.Count + dsBind.Tables[2].Rows.Count + dsBind.Tables[3].Rows.Count + dsBind.Tables[4].Rows.Count;
                    objResultMessage.responseObject = objStudentFeeBOlist;
                    objResultMessage.responseMessage = OutputMessage;
                }
                else
                {
                    // An unknown student gets code "0" and no responseObject.
                    objResultMessage.responseCode = "0";
                    objResultMessage.RecordCount = 0;
                    objResultMessage.responseMessage = "No Record Found !";
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a column missing from one of the five tables, returns
                // code "0" with its message.
                objResultMessage.responseCode = "0";
                objResultMessage.RecordCount = 0;
                objResultMessage.responseMessage = ex.Message;
            }
            return objResultMessage;
        }
        #endregion




        #region ModifySlipMultiMode

        /// <summary>
        /// Reads or updates the payment modes of a fee receipt through Fee.ModifyFeeSlipMulti. The
        /// exact Action "get" reads the receipt's fee rows and pay-mode rows as JSON. Every other
        /// Action value, including "Get" in a different case, takes the update path and sends the
        /// caller's payment rows as a table-valued parameter.
        /// </summary>
        public ResponseStudentFeeBO ModifySlipMultiMode(StudentFeeBO objStudentFeeBO)
        {

            ResponseStudentFeeBO objResultMessage = new ResponseStudentFeeBO();

            // These hold the JSON of the two result tables. Each stays empty when its table has no
            // rows.
            string dtasstring = string.Empty;
            string dtasstring2 = string.Empty;

            try
            {
                Hashtable htitem = new Hashtable();
                CommandExecutor cexec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsBind = new DataSet();
                string[] tableNames = new string[] {
                                                    "Studentfee","PayModeFee"
                                                    };

                #region SP_Parameter
                SpParameters spCollection = new SpParameters(RdbmsType.SqlServer);
                spCollection.Add("@Action", System.Data.DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);

                // This is an exact, case-sensitive match on "get". The read path sends NULL for
                // date, creator, IP address and remarks, since nothing is written.
                if (objStudentFeeBO.Action == "get")
                {
                    spCollection.Add("@BranchId", System.Data.DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spCollection.Add("@ReceiptNo", System.Data.DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    spCollection.Add("@PaidDate", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    spCollection.Add("@CreatedBy", System.Data.DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spCollection.Add("@IPAddress", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                    spCollection.Add("@Remarks", System.Data.DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // Columns.Add with only a name creates string-typed columns, so every value is
                    // sent as text and converted by SQL Server to the table type's column types.
                    // Table-valued parameters map by column position, so this column order must
                    // match the SQL table type definition.
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.Columns.Add("StudentId");
                    dt.Columns.Add("ReceiptNo");
                    dt.Columns.Add("BankName");
                    dt.Columns.Add("ReffNo");
                    dt.Columns.Add("PaymentMode");
                    dt.Columns.Add("PaymentId");
                    // Each ModifySlipMulti entry becomes one row. An empty list sends an empty
                    // table. A null list throws here and is reported through the catch as code "0"
                    // before any database call.
                    foreach (ModifySlipMulti objRow in objStudentFeeBO.ModifySlipMulti)
                    {
                        dt.Rows.Add(objRow.StudentId, objRow.ReceiptNo, objRow.BankName, objRow.ReffNo, objRow.PaymentMode, objRow.PaymentId);
                    }

                    spCollection.Add("@BranchId", System.Data.DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spCollection.Add("@ReceiptNo", System.Data.DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    // The DataTable goes through AddSQL with SqlDbType.Structured because DbType
                    // has no table-valued member.
                    spCollection.AddSQL("@UpdateMultiPAy", System.Data.SqlDbType.Structured, dt, ParameterDirection.Input);
                    spCollection.Add("@PaidDate", System.Data.DbType.String, objStudentFeeBO.PaidDate, ParameterDirection.Input);
                    spCollection.Add("@CreatedBy", System.Data.DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                    // The IP address recorded for the update comes from
                    // CommonMethods.GetIPAddress(), not from the request object passed in.
                    spCollection.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    spCollection.Add("@Remarks", System.Data.DbType.String, objStudentFeeBO.Remarks, ParameterDirection.Input);
                }

                spCollection.Add("@Rmessage", System.Data.DbType.String, "", ParameterDirection.Output);
                spCollection.Add("@Rcode", System.Data.DbType.Int16, 0, ParameterDirection.Output);
                #endregion

                // One call serves both paths. tableNames expects two result sets, which matter
                // only for "get".
                cexec.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "Fee.ModifyFeeSlipMulti", dsBind, tableNames, spCollection);

                string OutputResult = Convert.ToString(spCollection.GetOutputParamValue("@Rcode"));
                string OutputMessage = Convert.ToString(spCollection.GetOutputParamValue("@Rmessage"));

                // The same exact "get" test as above decides how the result is shaped. The two
                // checks must stay identical, or a read could be answered as an update or the
                // reverse.
                if (objStudentFeeBO.Action == "get")
                {
                    if (dsBind != null)
                    {
                        if (dsBind.Tables[0].Rows.Count > 0)
                        {

                            // Fee rows and pay-mode rows are serialized separately into dtasstring
                            // and dtasstring2. Callers must parse both JSON strings.
                            dtasstring = JsonConvert.SerializeObject(dsBind.Tables[0]);
                        }
                        // Tables[1] is read by position. A read whose procedure returns only one
                        // result set would fail here and be reported as code "0".
                        if (dsBind.Tables[1].Rows.Count > 0)
                        {

                            dtasstring2 = JsonConvert.SerializeObject(dsBind.Tables[1]);
                        }

                        List<StudentFeeBO> objStudentFeeList = new List<StudentFeeBO>();
                        objStudentFeeList.Add(new StudentFeeBO()
                        {
                            dtasstring = dtasstring,
                            dtasstring2 = dtasstring2

                        });
                        objResultMessage.responseCode = OutputResult;
                        // RecordCount counts only the fee rows in table 0. Pay-mode rows are not
                        // included, so 3 fee rows and 2 pay modes give 3.
                        objResultMessage.RecordCount = dsBind.Tables[0].Rows.Count;
                        objResultMessage.responseObject = objStudentFeeList;
                        objResultMessage.responseMessage = OutputMessage;
                    }
                }
                else
                {
                    // The update path returns only the procedure's code and message. RecordCount
                    // keeps its default and responseObject stays unset.
                    objResultMessage.responseCode = OutputResult;
                    objResultMessage.responseMessage = OutputMessage;
                }

            }
            catch (Exception ex)
            {
                // Any exception, whether from building the table, the database call or reading the
                // results, returns code "0" with the exception message.
                objResultMessage.responseCode = "0";
                objResultMessage.RecordCount = 0;
                objResultMessage.responseMessage = ex.Message;
            }
            return objResultMessage;
        }
        #endregion


    }
}
