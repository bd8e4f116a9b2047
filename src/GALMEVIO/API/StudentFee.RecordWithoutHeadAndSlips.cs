/*
 * Reads and edits student fee data through stored procedures and turns each result into a
 * ResponseStudentFeeBO. Each public method follows the same path. It reads the connection string
 * from the application-level "Setting" table and builds SQL Server parameters from the
 * StudentFeeBO. It then runs the procedure into a DataSet, reads the @Rcode and @Rmessage outputs,
 * and copies rows column by column into typed lists wrapped in one StudentFeeBO. Every DataSet and
 * list is created inside the call that uses it. Any exception is caught and returned as
 * responseCode "0" with the exception message, not thrown to the caller.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using dal;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class StudentFee
    {
        /// <summary>
        /// Loads one student's record, ledger, fee months, assigned fees and payable summary in a
        /// single procedure call and returns them as five lists inside one StudentFeeBO. The
        /// caller's Action is passed to the procedure, and only "get student record" in any letter
        /// case adds the branch, school and student filters.
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentRecordWithoutHead(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponse = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                // The application must hold a Hashtable under "Setting" with a "ConnectionString"
                // entry. If either is missing, or there is no current HTTP request, the
                // NullReferenceException that follows is caught below and becomes the response
                // message.
                Hashtable objHashTable = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(objHashTable["ConnectionString"].ToString(), true);
                // Rows are read back by table index, not by these names. The procedure must
                // therefore return its result sets in this order: student record, ledger, fee
                // months, assigned fees, payable summary.
                string[] strCommTables = new string[] { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // ToLower makes the match case-insensitive, so "Get Student Record" takes this
                // branch. A null Action throws here and comes back as an error response. Any other
                // Action sends only @Action and the two outputs.
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    objSpParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    objSpParams.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    // @MonthOrderTo is fixed at 0 on this read, and @CreatedBy and @IpAddress are
                    // sent as database nulls.
                    objSpParams.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input);
                    objSpParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The output parameters start as "" and 0. They hold the procedure's message and
                // status code only after ExecuteDataSet returns, which is why they are read after
                // the call.
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The procedure runs once per call, and its result sets fill ds in the order
                // listed above.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeeWithoutHead", ds, strCommTables, objSpParams);

                // The lists are local to this call, so results from an earlier call are not kept.
                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();
                // Convert.ToString turns a null or DBNull output value into an empty string, so
                // responseCode can be "" rather than a number.
                string responseCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                // Whether the student table has at least one row decides the whole outcome. With
                // none, the other four tables are ignored and a fixed "No Record Found !" reply
                // replaces the procedure's own code and message. With a row, Tables[1] to [4] must
                // all exist, or the index access throws and the catch reports it.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Text columns go through Convert.ToString, which gives "" for a
                            // database null. Every Int32 column here throws InvalidCastException
                            // on null, so one null id in any row fails the whole call.
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                RouteId = Convert.ToInt32(dr["RouteId"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                                Cid = Convert.ToInt32(dr["Cid"]),
                                ConcessionName = Convert.ToString(dr["ConcessionName"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            // Amounts are kept as whole numbers. If a column arrives as decimal,
                            // Convert.ToInt32 rounds half to even, so 1250.5 becomes 1250 and
                            // 1251.5 becomes 1252. The column name Balalnce must match the
                            // procedure's spelling exactly.
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList()
                            {
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                DirectDiscount = Convert.ToInt32(dr["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                Paid = Convert.ToInt32(dr["Paid"]),
                                Balalnce = Convert.ToInt32(dr["Balalnce"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"])
                            });
                        }
                    }
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            // MonthOrder is copied as text, unlike MonthValue, so an order value
                            // of 10 arrives as the string "10".
                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList()
                            {
                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]),
                                MonthOrder = Convert.ToString(dr["MonthOrder"])
                            });
                        }
                    }
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[3].Rows)
                        {
                            // Each row becomes one StudentFeeList entry. Cid, Percentage,
                            // FixAmount, Concession and NetPayable are copied as the procedure
                            // computed them; nothing here recalculates NetPayable from
                            // GrossPayable and Concession.
                            objStudentFeeList.Add(new StudentFeeList()
                            {
                                AssignFeeId = Convert.ToInt32(dr["AssignFeeId"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(dr["FeeId"]),
                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]),
                                FeeName = Convert.ToString(dr["FeeName"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(dr["FeeGroupId"]),
                                Cid = Convert.ToInt32(dr["Cid"]),
                                Percentage = Convert.ToInt32(dr["Percentage"]),
                                FixAmount = Convert.ToInt32(dr["FixAmount"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),

                            });
                        }
                    }
                    if (ds.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[4].Rows)
                        {
                            // Only this table guards against database nulls. A null month name
                            // becomes "" and a null order or amount becomes 0, so a NULL
                            // GrossPayable maps to 0 instead of throwing.
                            objPayableList.Add(new PayableList()
                            {
                                FirstMonthName = Convert.ToString(dr["FirstMonthName"] is DBNull ? "" : dr["FirstMonthName"]),
                                FirstMonthOrder = Convert.ToInt32(dr["FirstMonthOrder"] is DBNull ? 0 : dr["FirstMonthOrder"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"] is DBNull ? 0 : dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"] is DBNull ? 0 : dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"] is DBNull ? 0 : dr["NetPayable"]),

                            });
                        }
                    }
                    // The response carries a one-element list, and all five lists are reached
                    // through its first StudentFeeBO.
                    List<StudentFeeBO> objStudentFeelist = new List<StudentFeeBO>();
                    objStudentFeelist.Add(new StudentFeeBO()
                    {
                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList
                    });


                    objResponse.responseCode = responseCode;
                    // RecordCount is the total row count across all five tables, not the number of
                    // students. For example, 1 record, 3 ledger rows, 12 months, 20 fee rows and 1
                    // payable row give 37.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count + ds.Tables[3].Rows.Count + ds.Tables[4].Rows.Count;
                    objResponse.responseObject = objStudentFeelist;
                    objResponse.responseMessage = responseMessage;
                }
                else
                {
                    // Code "0" here matches the catch branch; only the message tells an empty
                    // result from a failure. responseObject stays unset.
                    objResponse.responseCode = "0";
                    objResponse.RecordCount = 0;
                    objResponse.responseMessage = "No Record Found !";
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here: configuration, the database call, a missing table or a
                // bad conversion. Lists already built are dropped, and responseObject stays unset.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }
        public List<FeeCanceDetail> ObjFeeCancelReport { get; set; }
        /// <summary>
        /// Maps every row the GetFeeCancelReceipt procedure returns for one branch and school,
        /// including cancel remarks, cancel date and payment details, into FeeCanceDetail items.
        /// They are wrapped in a one-element StudentFeeBO list. Unlike the student read, no Action
        /// parameter is sent.
        /// </summary>
        public ResponseStudentFeeBO GetFeeCancelReceipt(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponse = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                Hashtable objHashTable = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(objHashTable["ConnectionString"].ToString(), true);
                // Only Tables[0] is read below, so any further result sets are ignored.
                string[] strCommTables = new string[] { "StudentRecord" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                // Branch and school are the only filters sent, so every row the procedure returns
                // for that pair is mapped.
                objSpParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                objSpParams.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "GetFeeCancelReceipt", ds, strCommTables, objSpParams);
                List<FeeCanceDetail> ObjFeeCancelReport = new List<FeeCanceDetail>();

                // With no rows, the reply still carries the procedure's code and message, an empty
                // FeeCancelReport list and RecordCount 0. The student read instead substitutes "No
                // Record Found !".
                string responseCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // The AdmissionNumber column feeds Admno, and this table's column is
                            // spelled Balance rather than Balalnce. A null in any Int32 column
                            // such as Receiptno or BranchId throws and fails the whole report.
                            ObjFeeCancelReport.Add(new FeeCanceDetail()
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                Admno = Convert.ToString(dr["AdmissionNumber"]),
                                AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"]),
                                DirectDiscount = Convert.ToInt32(dr["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                Paid = Convert.ToInt32(dr["Paid"]),
                                Balance = Convert.ToInt32(dr["Balance"]),
                                CancelRemarks = Convert.ToString(dr["CancelRemarks"]),
                                CancelDate = Convert.ToString(dr["CancelDate"]),
                                PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                BankName = Convert.ToString(dr["BankName"]),
                                ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                 StaffName = Convert.ToString(dr["StaffName"]),
                            });
                        }
                    }
                    List<StudentFeeBO> objBOList = new List<StudentFeeBO>();
                    objBOList.Add(new StudentFeeBO()
                    {
                        FeeCancelReport = ObjFeeCancelReport
                    });
                    objResponse.responseCode = responseCode;
                    // RecordCount is just the number of receipt rows, so four returned receipts
                    // give 4.
                    objResponse.RecordCount = ds.Tables[0].Rows.Count;
                    objResponse.responseObject = objBOList;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // The failure reply has the same shape as the student read: code "0", no response
                // object, and the exception text as the message.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }

        /// <summary>
        /// Reads or updates one fee slip, identified by branch and receipt number, through
        /// Fee.ModifyFeeSlip. Only the exact, case-sensitive Action "get" returns the slip's
        /// payment details. Any other Action, including "Get" or null, sends the caller's edited
        /// values and returns only the procedure's status.
        /// </summary>
        public ResponseStudentFeeBO ModifySlip(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponse = new ResponseStudentFeeBO();
            try
            {
                Hashtable objHashTable = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(objHashTable["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                string[] strCommTables = new string[] { "StudentMaster" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // Both branches add the same ten parameters in the same order. The read fills all
                // but branch and receipt number with database nulls.
                if (objStudentFeeBO.Action == "get")
                {
                    objSpParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    objSpParams.Add("@PaidDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@Remarks", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@PaidStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objSpParams.Add("@ChequeNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    // On update, every field comes from the StudentFeeBO as given. PaidDate
                    // travels as text, so its format is whatever the object holds.
                    objSpParams.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objSpParams.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    objSpParams.Add("@PaidDate", DbType.String, objStudentFeeBO.PaidDate, ParameterDirection.Input);
                    objSpParams.Add("@PaymentMode", DbType.String, objStudentFeeBO.PaymentMode, ParameterDirection.Input);
                    objSpParams.Add("@CreatedBy", DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                    // The IP address comes from CommonMethods.GetIPAddress, not from the caller's
                    // object, while CreatedBy comes from the StudentFeeBO.
                    objSpParams.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    objSpParams.Add("@Remarks", DbType.String, objStudentFeeBO.Remarks, ParameterDirection.Input);
                    objSpParams.Add("@PaidStatus", DbType.String, objStudentFeeBO.PaidStatus, ParameterDirection.Input);
                    objSpParams.Add("@BankName", DbType.String, objStudentFeeBO.BankName, ParameterDirection.Input);
                    objSpParams.Add("@ChequeNo", DbType.String, objStudentFeeBO.ChequeNo, ParameterDirection.Input);
                }
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The same procedure serves both actions. Its result table is only read when
                // Action is "get".
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ModifyFeeSlip", ds, strCommTables, objSpParams);
               

                // Both outputs are read for either action. On an update they are the only result
                // returned, and RecordCount and responseObject keep their defaults.
                string responseCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                // Get  slip
                if (objStudentFeeBO.Action == "get")
                {
                    // Built only on the read path; the update path never looks at ds.
                    List<FeeCanceDetail> ObjFeeCancelReport = new List<FeeCanceDetail>();
                    if (ds != null)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Reuses FeeCanceDetail with twelve fields set, mostly the payment
                                // fields the update branch can change. The cheque value is read
                                // from ChequeDDCardNo, though the update sends it as @ChequeNo.
                                ObjFeeCancelReport.Add(new FeeCanceDetail()
                                {
                                    StudentId = Convert.ToInt32(dr["StudentId"]),
                                    StudentName = Convert.ToString(dr["StudentName"]),
                                    FatherName = Convert.ToString(dr["FatherName"]),
                                    ClassName = Convert.ToString(dr["ClassName"]),
                                    SectionName = Convert.ToString(dr["SectionName"]),
                                    Paid = Convert.ToInt32(dr["Paid"]),
                                    PaidDate = Convert.ToString(dr["PaidDate"]),
                                    PaymentMode = Convert.ToString(dr["PaymentMode"]),
                                    BankName = Convert.ToString(dr["BankName"]),
                                    ChequeDDCardNo = Convert.ToString(dr["ChequeDDCardNo"]),
                                    Remarks = Convert.ToString(dr["Remarks"]),
                                    PaidStatus = Convert.ToString(dr["PaidStatus"])

                                });
                            }
                        }
                        List<StudentFeeBO> objBOList = new List<StudentFeeBO>();
                        objBOList.Add(new StudentFeeBO()
                        {
                            FeeCancelReport = ObjFeeCancelReport
                        });
                        objResponse.responseCode = responseCode;
                        // Every returned row is mapped and counted. If the procedure returns none,
                        // the reply still has an empty list, RecordCount 0 and the procedure's
                        // code and message.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseObject = objBOList;
                        objResponse.responseMessage = responseMessage;
                    }
                }
                else
                {
                    // The update reply carries no rows. Success or failure shows only in
                    // responseCode and responseMessage as the procedure set them.
                    objResponse.responseCode = responseCode;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Reads and updates share this failure reply: code "0", RecordCount 0 and the
                // exception message.
                objResponse.responseCode = "0";
                objResponse.RecordCount = 0;
                objResponse.responseMessage = ex.Message;
            }
            return objResponse;
        }


    }
}
