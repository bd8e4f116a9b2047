/*
 * Fee-desk operations that each run one SQL Server stored procedure and turn its result sets and
 * its @Rcode and @Rmessage output parameters into a ResponseStudentFeeBO. They cover the challan
 * list for a branch, class, section and month; cheque detail lookup and update; receipt search and
 * cheque-bounce posting; a student's full fee record with ledger, fee months, fee heads and
 * payable totals; and saving a pending-fee remark. Every method reads the connection string from
 * the Hashtable kept in ASP.NET application state under "Setting", and picks its parameters from
 * the Action string on the incoming StudentFeeBO. It then executes the procedure and reads the
 * output parameters only after that call returns. Row data is copied into typed lists, or for
 * cheques into a JSON string, and wrapped in a one-element List<StudentFeeBO> set as
 * responseObject. Any exception inside the try block is caught and reported as responseCode "0"
 * with the exception's message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using System.Configuration;
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using Newtonsoft.Json;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class StudentFee
    {
        public List<PendingRemarks> objPendingRemarks { get; set; }

        /// <summary>
        /// Runs Fee.GetAllChallanModel and returns its first result set as AllChallanList items.
        /// The rows sit inside a single StudentFeeBO in responseObject, and RecordCount holds the
        /// row count.
        /// </summary>
        public ResponseStudentFeeBO GetAllChallanModel(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponseStudentFeeBO = new ResponseStudentFeeBO();
            try
            {
                DataSet ds = new DataSet();
                // Needs a live HTTP request, because HttpContext.Current is null outside one. The
                // resulting NullReferenceException, or a missing "Setting" entry, ends up in the
                // catch block below as responseCode "0".
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor ceAd = new CommandExecutor((string)appSetting["ConnectionString"], true);
                // Names the first returned result set "StudentFees"; the code still reads it by
                // index 0.
                string[] tablenames = { "StudentFees" };
                SpParameters spParamstudent = new SpParameters(RdbmsType.SqlServer);
                spParamstudent.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);

                // The comparison lowers the case first, so "Get" and "GET" both add the four
                // filters. Any other action sends only @Action and the outputs. A null Action
                // throws here and is reported through the catch block.
                if (objStudentFeeBO.Action.ToLower() == "get")
                {
                    spParamstudent.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spParamstudent.Add("@ClassId", DbType.Int32, objStudentFeeBO.ClassId, ParameterDirection.Input);
                    spParamstudent.Add("@SectionId", DbType.Int32, objStudentFeeBO.SectionId, ParameterDirection.Input);
                    spParamstudent.Add("@MonthId", DbType.Int32, objStudentFeeBO.MonthId, ParameterDirection.Input);
                }

                // The two output parameters are added after the inputs and are read back only once
                // ExecuteDataSet has returned.
                spParamstudent.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParamstudent.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                ceAd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.GetAllChallanModel", ds, tablenames, spParamstudent);
                List<AllChallanList> objAllChallanList = new List<AllChallanList>();

                string str1 = Convert.ToString(spParamstudent.GetOutputParamValue("@Rcode"));
                string str2 = Convert.ToString(spParamstudent.GetOutputParamValue("@Rmessage"));
                // An empty first table gives responseCode "0" with "No Record Found !", the same
                // code a thrown exception produces. Callers can tell these cases apart only by
                // responseMessage.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            // Each numeric column goes through Convert.ToInt32, which throws on a
                            // DBNull value. One row with a null BranchId, StudentId, Receiptno,
                            // NetPayable or Paid therefore fails the whole call through the catch
                            // block. Convert.ToString turns a DBNull text column into an empty
                            // string.
                            objAllChallanList.Add(new AllChallanList()
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                Receiptno = Convert.ToInt32(dataRow["Receiptno"]),
                                PaidDate = Convert.ToString(dataRow["PaidDate"]),
                                StudentName = Convert.ToString(dataRow["StudentName"]),
                                PaidStatus = Convert.ToString(dataRow["PaidStatus"]),
                                NetPayable = Convert.ToInt32(dataRow["NetPayable"]),
                                Paid = Convert.ToInt32(dataRow["Paid"]),
                                ChallanDisplayNo = Convert.ToString(dataRow["ChallanDisplayNo"]),
                                FatherName = Convert.ToString(dataRow["FatherName"]),
                                AdmissionNumber = Convert.ToString(dataRow["AdmissionNumber"]),
                                ClassName = Convert.ToString(dataRow["ClassName"]),
                                SectionName = Convert.ToString(dataRow["SectionName"])
                            });
                        }
                    }
                    List<StudentFeeBO> objFeeBOList = new List<StudentFeeBO>();
                    objFeeBOList.Add(new StudentFeeBO()
                    {
                        allChallanList = objAllChallanList
                    });

                    objResponseStudentFeeBO.responseCode = str1;
                    // RecordCount is the number of challan rows, so it equals
                    // allChallanList.Count.
                    objResponseStudentFeeBO.RecordCount = ds.Tables[0].Rows.Count;
                    objResponseStudentFeeBO.responseObject = objFeeBOList;
                    objResponseStudentFeeBO.responseMessage = str2;
                }
                else
                {
                    objResponseStudentFeeBO.responseCode = "0";
                    objResponseStudentFeeBO.RecordCount = 0;
                    objResponseStudentFeeBO.responseMessage = "No Record Found !";
                }

            }
            catch (Exception ex)
            {
                // Replaces any partly filled fields with code "0", a count of 0 and the exception
                // text. responseObject keeps whatever had already been assigned, and on this path
                // that is normally nothing.
                objResponseStudentFeeBO.responseCode = "0";
                objResponseStudentFeeBO.RecordCount = 0;
                objResponseStudentFeeBO.responseMessage = ex.Message;
            }
            return objResponseStudentFeeBO;
        }

        /// <summary>
        /// Runs Fee.DisplayChequeDetails in one of two modes. With Action "get" it looks up cheque
        /// rows by branch and cheque number and returns them as a JSON string. Any other action
        /// sends the full cheque, bank, payment-mode, receipt and creator fields and returns only
        /// the procedure's code and message.
        /// </summary>
        public ResponseStudentFeeBO DisplayChequeDetails(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponseStudentBO = new ResponseStudentFeeBO();
            string jsonnetresult = string.Empty;
            try
            {

                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet dataSetStudent = new DataSet();

                string[] tablenames = { "StudentMaster" };
                SpParameters spParameterStudent = new SpParameters(RdbmsType.SqlServer);
                spParameterStudent.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // The comparison is case-sensitive, unlike GetAllChallanModel: "Get" takes the
                // else branch and is sent with all the update fields filled in.
                if (objStudentFeeBO.Action == "get")
                {
                    spParameterStudent.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    // The lookup mode still sends every parameter, with explicit DBNull values for
                    // the ones it does not use, so the procedure receives the same parameter list
                    // in both modes.
                    spParameterStudent.Add("@ReceiptNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@chequeNo", DbType.String, objStudentFeeBO.chequeNo, ParameterDirection.Input);
                    spParameterStudent.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else
                {
                    spParameterStudent.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spParameterStudent.Add("@PaymentMode", DbType.String, objStudentFeeBO.PaymentMode, ParameterDirection.Input);

                    spParameterStudent.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);
                    spParameterStudent.Add("@chequeNo", DbType.String, objStudentFeeBO.chequeNo, ParameterDirection.Input);
                    spParameterStudent.Add("@BankName", DbType.String, objStudentFeeBO.BankName, ParameterDirection.Input);
                    spParameterStudent.Add("@CreatedBy", DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                    // The caller's address comes from CommonMethods.GetIPAddress() at the time of
                    // the call and is not taken from the incoming object.
                    spParameterStudent.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                spParameterStudent.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameterStudent.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.DisplayChequeDetails", dataSetStudent, tablenames, spParameterStudent);
                string str1 = Convert.ToString(spParameterStudent.GetOutputParamValue("@Rcode"));
                string str2 = Convert.ToString(spParameterStudent.GetOutputParamValue("@Rmessage"));
                // Repeats the case-sensitive test, so the way the result is shaped always matches
                // the parameter set that was sent.
                if (objStudentFeeBO.Action == "get")
                {


                    ObjFeeCancelReport = new List<FeeCanceDetail>();
                    if (dataSetStudent != null)
                    {
                        if (dataSetStudent.Tables[0].Rows.Count > 0)
                        {
                            // Newtonsoft.Json writes a DataTable as an array of objects keyed by
                            // column name; two rows give "[{...},{...}]". With zero rows
                            // dtasstring stays string.Empty and RecordCount is 0. responseCode
                            // still comes from the procedure, so no "No Record Found !" message is
                            // produced here.
                            jsonnetresult = Newtonsoft.Json.JsonConvert.SerializeObject(dataSetStudent.Tables[0]);
                        }
                        List<StudentFeeBO> objFeeBOList = new List<StudentFeeBO>();
                        objFeeBOList.Add(new StudentFeeBO()
                        {
                            dtasstring = jsonnetresult
                        });
                        objResponseStudentBO.responseCode = str1;
                        objResponseStudentBO.RecordCount = dataSetStudent.Tables[0].Rows.Count;
                        objResponseStudentBO.responseObject = objFeeBOList;
                        objResponseStudentBO.responseMessage = str2;
                    }
                }
                else
                {
                    // For non-lookup actions only the code and message are set: RecordCount keeps
                    // its default and responseObject is left unset.
                    objResponseStudentBO.responseCode = str1;
                    objResponseStudentBO.responseMessage = str2;
                }
            }
            catch (Exception ex)
            {
                objResponseStudentBO.responseCode = "0";
                objResponseStudentBO.RecordCount = 0;
                objResponseStudentBO.responseMessage = ex.Message;
            }
            return objResponseStudentBO;
        }
        /// <summary>
        /// Runs Fee.ChequeBouncesch in one of two modes. With Action "get" it searches by branch,
        /// receipt number and fine amount and returns the matching payments as FeeCanceDetail
        /// items. With "ChequeBounce" it sends the same keys plus the creator and IP address and
        /// returns only the procedure's code and message.
        /// </summary>
        public ResponseStudentFeeBO SearchByReceiptNo(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponseStudentBO = new ResponseStudentFeeBO();
            try
            {

                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                DataSet dataSetStudent = new DataSet();

                string[] tablenames = { "StudentMaster" };
                SpParameters spParameterStudent = new SpParameters(RdbmsType.SqlServer);
                spParameterStudent.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // Both recognised actions are matched case-sensitively. Any other value sends only
                // @Action and the two outputs, and its result is reported as in the non-"get"
                // branch below.
                if (objStudentFeeBO.Action == "get")
                {

                    spParameterStudent.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spParameterStudent.Add("@FineAmount", DbType.Int32, objStudentFeeBO.FineAmount, ParameterDirection.Input);
                    spParameterStudent.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);

                    spParameterStudent.Add("@chequeNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@IPAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudentFeeBO.Action == "ChequeBounce")
                {
                    spParameterStudent.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spParameterStudent.Add("@FineAmount", DbType.Int32, objStudentFeeBO.FineAmount, ParameterDirection.Input);
                    spParameterStudent.Add("@PaymentMode", DbType.String, DBNull.Value, ParameterDirection.Input);

                    spParameterStudent.Add("@ReceiptNo", DbType.String, objStudentFeeBO.ReceiptNo, ParameterDirection.Input);

                    spParameterStudent.Add("@chequeNo", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@BankName", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParameterStudent.Add("@CreatedBy", DbType.Int32, objStudentFeeBO.CreatedBy, ParameterDirection.Input);
                    spParameterStudent.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                spParameterStudent.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameterStudent.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ChequeBouncesch", dataSetStudent, tablenames, spParameterStudent);
                string str1 = Convert.ToString(spParameterStudent.GetOutputParamValue("@Rcode"));
                string str2 = Convert.ToString(spParameterStudent.GetOutputParamValue("@Rmessage"));

                //fee cancel
                if (objStudentFeeBO.Action == "get")
                {


                    // This list is local to the method and is what ends up in FeeCancelReport.
                    List<FeeCanceDetail> ObjFeeCancelReport = new List<FeeCanceDetail>();
                    if (dataSetStudent != null)
                    {
                        if (dataSetStudent.Tables[0].Rows.Count > 0)
                        {
                            // As in the challan mapping, a DBNull in StudentId or Paid throws
                            // during Convert.ToInt32 and the whole search is reported through the
                            // catch block.
                            foreach (DataRow dataRow in dataSetStudent.Tables[0].Rows)
                            {
                                ObjFeeCancelReport.Add(new FeeCanceDetail()
                                {

                                    StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                    StudentName = Convert.ToString(dataRow["StudentName"]),
                                    FatherName = Convert.ToString(dataRow["FatherName"]),
                                    ClassName = Convert.ToString(dataRow["ClassName"]),
                                    SectionName = Convert.ToString(dataRow["SectionName"]),
                                    Paid = Convert.ToInt32(dataRow["Paid"]),
                                    PaidDate = Convert.ToString(dataRow["PaidDate"]),
                                    PaymentMode = Convert.ToString(dataRow["PaymentMode"]),
                                    BankName = Convert.ToString(dataRow["BankName"]),
                                    ChequeDDCardNo = Convert.ToString(dataRow["ChequeDDCardNo"])


                                });
                            }
                        }
                        List<StudentFeeBO> objFeeBOList = new List<StudentFeeBO>();
                        objFeeBOList.Add(new StudentFeeBO()
                        {

                            FeeCancelReport = ObjFeeCancelReport
                        });
                        objResponseStudentBO.responseCode = str1;
                        // Zero matching rows still yield the procedure's own code and message,
                        // with an empty FeeCancelReport and a RecordCount of 0.
                        objResponseStudentBO.RecordCount = dataSetStudent.Tables[0].Rows.Count;
                        objResponseStudentBO.responseObject = objFeeBOList;
                        objResponseStudentBO.responseMessage = str2;
                    }
                }
                else
                {
                    // Every non-"get" action clears RecordCount and responseObject explicitly, so
                    // only responseCode and responseMessage carry the outcome.
                    objResponseStudentBO.responseCode = str1;
                    objResponseStudentBO.RecordCount = 0;
                    objResponseStudentBO.responseObject = null;
                    objResponseStudentBO.responseMessage = str2;
                }
            }
            catch (Exception ex)
            {
                objResponseStudentBO.responseCode = "0";
                objResponseStudentBO.RecordCount = 0;
                objResponseStudentBO.responseMessage = ex.Message;
            }
            return objResponseStudentBO;
        }
        public ResponseStudentFeeBO GetParticularStudentRecordScholar(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponseStudentFeeBO = new ResponseStudentFeeBO();
            try
            {
                DataSet dataSetStudent = new DataSet();
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                // The five names are assigned to the result sets in order, and the mapping below
                // reads them by index 0 to 4. The procedure must return them in exactly this
                // order: a sixth set would be ignored, and fewer than five makes Tables[n] throw.
                string[] tablenames = { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };
                SpParameters spParametersStudent = new SpParameters(RdbmsType.SqlServer);
                spParametersStudent.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // The two actions are compared case-insensitively and differ only in the lookup
                // key. "get student record" sends StudentId with Admno as DBNull, and "get student
                // record with admno" does the reverse. Any other action sends only @Action and the
                // outputs.
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    spParametersStudent.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spParametersStudent.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    spParametersStudent.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    spParametersStudent.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input);

                    spParametersStudent.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParametersStudent.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                    spParametersStudent.Add("@Admno", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                else if (objStudentFeeBO.Action.ToLower() == "get student record with admno")
                {
                    spParametersStudent.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spParametersStudent.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    spParametersStudent.Add("@StudentId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParametersStudent.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input);
                    spParametersStudent.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParametersStudent.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);
                    spParametersStudent.Add("@Admno", DbType.String, objStudentFeeBO.Admno, ParameterDirection.Input);
                }

                spParametersStudent.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParametersStudent.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // A third output besides @Rcode and @Rmessage; its value is returned unchanged, as
                // a string, in CancelCount.
                spParametersStudent.Add("@cancel", DbType.Int16, 0, ParameterDirection.Output);
                cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeeScholar", dataSetStudent, tablenames, spParametersStudent);
                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                string str0 = Convert.ToString(spParametersStudent.GetOutputParamValue("@cancel"));
                string str1 = Convert.ToString(spParametersStudent.GetOutputParamValue("@Rcode"));
                string str2 = Convert.ToString(spParametersStudent.GetOutputParamValue("@Rmessage"));
                // Only the student table decides whether anything is returned. If it is empty, the
                // ledger, months, fee and payable tables are skipped even if they hold rows, and
                // the response is "No Record Found !" with code "0".
                if (dataSetStudent.Tables[0].Rows.Count > 0)
                {
                    if (dataSetStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSetStudent.Tables[0].Rows)
                        {
                            // Every integer column here uses Convert.ToInt32 without a DBNull
                            // guard. A student with no route, concession or fee group row as NULL
                            // makes the whole lookup fail through the catch block.
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList()
                            {
                                StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                StudentName = Convert.ToString(dataRow["StudentName"]),
                                FatherName = Convert.ToString(dataRow["FatherName"]),
                                MotherName = Convert.ToString(dataRow["MotherName"]),
                                AdmissionStatus = Convert.ToString(dataRow["AdmissionStatus"]),
                                EnrollmentNo = Convert.ToString(dataRow["EnrollmentNo"]),
                                ClassId = Convert.ToInt32(dataRow["ClassId"]),
                                ClassName = Convert.ToString(dataRow["ClassName"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                BranchName = Convert.ToString(dataRow["BranchName"]),
                                SectionId = Convert.ToInt32(dataRow["SectionId"]),
                                SectionName = Convert.ToString(dataRow["SectionName"]),
                                MobileNo1 = Convert.ToString(dataRow["MobileNo1"]),
                                AddressLine1 = Convert.ToString(dataRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dataRow["AddressLine2"]),
                                RouteId = Convert.ToInt32(dataRow["RouteId"]),
                                RouteName = Convert.ToString(dataRow["RouteName"]),
                                Cid = Convert.ToInt32(dataRow["Cid"]),
                                ConcessionName = Convert.ToString(dataRow["ConcessionName"]),
                                FeeGroupId = Convert.ToInt32(dataRow["FeeGroupId"]),
                                FeeGroup = Convert.ToString(dataRow["FeeGroup"]),
                                BalancePopupFlag = Convert.ToInt32(dataRow["BalancePopupFlag"]),
                                IsDND = Convert.ToString(dataRow["isdnd"]),
                                Remarks = Convert.ToString(dataRow["Remarks"]),
                                SpecialRemarks = Convert.ToString(dataRow["SpecialRemarks"]),
                                BalancePopupFlagAdmno = Convert.ToInt32(dataRow["BalancePopupFlagAdmno"]),
                                PendingRemarks = Convert.ToString(dataRow["PendingRemarks"]),
                                AdmissionNumber = Convert.ToString(dataRow["AdmissionNumber"]),

                            });

                        }
                    }
                    if (dataSetStudent.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSetStudent.Tables[1].Rows)
                        {
                            // The DataRow string indexer throws ArgumentException for a column
                            // name the result set lacks. Names such as "Balalnce" must therefore
                            // match the procedure's column names exactly as written.
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList()
                            {
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                StudentId = Convert.ToInt32(dataRow["StudentId"]),
                                Receiptno = Convert.ToInt32(dataRow["Receiptno"]),
                                PaidDate = Convert.ToString(dataRow["PaidDate"]),
                                GrossPayable = Convert.ToInt32(dataRow["GrossPayable"]),
                                Concession = Convert.ToInt32(dataRow["Concession"]),
                                DirectDiscount = Convert.ToInt32(dataRow["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(dataRow["NetPayable"]),
                                Paid = Convert.ToInt32(dataRow["Paid"]),
                                Balalnce = Convert.ToInt32(dataRow["Balalnce"]),
                                FeeGroup = Convert.ToString(dataRow["FeeGroup"])
                            });
                        }
                    }
                    if (dataSetStudent.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSetStudent.Tables[2].Rows)
                        {
                            // MonthOrder is kept as a string here, while MonthValue is converted
                            // to an integer.
                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList()
                            {
                                MonthValue = Convert.ToInt32(dataRow["MonthValue"]),
                                Months = Convert.ToString(dataRow["Months"]),
                                MonthOrder = Convert.ToString(dataRow["MonthOrder"])
                            });
                        }
                    }
                    if (dataSetStudent.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSetStudent.Tables[3].Rows)
                        {
                            // Fee heads for the student. Percentage, FixAmount, Concession and
                            // NetPayable are all read as Int32, so fractional values are rounded
                            // by Convert.ToInt32.
                            objStudentFeeList.Add(new StudentFeeList()
                            {
                                AssignFeeId = Convert.ToInt32(dataRow["AssignFeeId"]),
                                BranchId = Convert.ToInt32(dataRow["BranchId"]),
                                AdmissionStatus = Convert.ToString(dataRow["AdmissionStatus"]),
                                FeeId = Convert.ToInt32(dataRow["FeeId"]),
                                MonthValue = Convert.ToInt32(dataRow["MonthValue"]),
                                Months = Convert.ToString(dataRow["Months"]),
                                FeeName = Convert.ToString(dataRow["FeeName"]),
                                GrossPayable = Convert.ToInt32(dataRow["GrossPayable"]),
                                FeeGroupId = Convert.ToInt32(dataRow["FeeGroupId"]),
                                Cid = Convert.ToInt32(dataRow["Cid"]),
                                Percentage = Convert.ToInt32(dataRow["Percentage"]),
                                FixAmount = Convert.ToInt32(dataRow["FixAmount"]),
                                Concession = Convert.ToInt32(dataRow["Concession"]),
                                NetPayable = Convert.ToInt32(dataRow["NetPayable"])

                            });
                        }
                    }
                    if (dataSetStudent.Tables[4].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in dataSetStudent.Tables[4].Rows)
                        {
                            // Only this table guards against DBNull. A payable row whose columns
                            // are all NULL becomes FirstMonthName "" with FirstMonthOrder,
                            // GrossPayable, Concession and NetPayable all 0, instead of throwing.
                            objPayableList.Add(new PayableList()
                            {
                                FirstMonthName = Convert.ToString(dataRow["FirstMonthName"] is DBNull ? "" : dataRow["FirstMonthName"]),
                                FirstMonthOrder = Convert.ToInt32(dataRow["FirstMonthOrder"] is DBNull ? 0 : dataRow["FirstMonthOrder"]),
                                GrossPayable = Convert.ToInt32(dataRow["GrossPayable"] is DBNull ? 0 : dataRow["GrossPayable"]),
                                Concession = Convert.ToInt32(dataRow["Concession"] is DBNull ? 0 : dataRow["Concession"]),
                                NetPayable = Convert.ToInt32(dataRow["NetPayable"] is DBNull ? 0 : dataRow["NetPayable"]),

                            });
                        }
                    }

                    List<StudentFeeBO> objFeeBOList = new List<StudentFeeBO>();
                    objFeeBOList.Add(new StudentFeeBO()
                    {
                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList,
                        CancelCount = str0
                    });

                    objResponseStudentFeeBO.responseCode = str1;
                    // The count adds up rows across all five tables, not students. For example, 1
                    // student row, 3 ledger rows, 12 months, 20 fee heads and 1 payable row give
                    // RecordCount 37.
                    objResponseStudentFeeBO.RecordCount = dataSetStudent.Tables[0].Rows.Count + dataSetStudent.Tables[1].Rows.Count + dataSetStudent.Tables[2].Rows.Count + dataSetStudent.Tables[3].Rows.Count + dataSetStudent.Tables[4].Rows.Count;
                    objResponseStudentFeeBO.responseObject = objFeeBOList;
                    objResponseStudentFeeBO.responseMessage = str2;

                }
                else
                {
                    objResponseStudentFeeBO.responseCode = "0";
                    objResponseStudentFeeBO.RecordCount = 0;
                    objResponseStudentFeeBO.responseMessage = "No Record Found !";
                }
            }
            catch (Exception ex)
            {
                objResponseStudentFeeBO.responseCode = "0";
                objResponseStudentFeeBO.RecordCount = 0;
                objResponseStudentFeeBO.responseMessage = ex.Message;
            }
            return objResponseStudentFeeBO;
        }
        /// <summary>
        /// Runs [dbo].[SavePendingFeeRemarks] with a school id, admission number and remark text,
        /// and returns only the procedure's code and message.
        /// </summary>
        public ResponseStudentFeeBO SavePendingFeeRemarks(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponseStudentFeeBO = new ResponseStudentFeeBO();
            try
            {
                Hashtable appSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecutor = new CommandExecutor((string)appSetting["ConnectionString"], true);
                SpParameters spParametersFee = new SpParameters(RdbmsType.SqlServer);
                // The values come from the Schoolid and AdmissionNo members of the incoming
                // object, not from SchoolId or Admno used by the record lookup, so callers must
                // fill these two.
                spParametersFee.Add("@Schoolid", DbType.Int32, objStudentFeeBO.Schoolid, ParameterDirection.Input);
                spParametersFee.Add("@AdmissionNo", DbType.String, objStudentFeeBO.AdmissionNo, ParameterDirection.Input);
                spParametersFee.Add("@Remarks", DbType.String, objStudentFeeBO.Remarks, ParameterDirection.Input);
                spParametersFee.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParametersFee.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // ExecuteDBQuery returns no DataSet here, so the outcome is known only through the
                // two output parameters read next.
                cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SavePendingFeeRemarks]", spParametersFee);
                string str1 = Convert.ToString(spParametersFee.GetOutputParamValue("@Rcode"));
                string str2 = Convert.ToString(spParametersFee.GetOutputParamValue("@Rmessage"));
                // On success RecordCount keeps its default and responseObject stays unset; only a
                // caught exception sets RecordCount explicitly, to 0.
                objResponseStudentFeeBO.responseCode = str1;
                objResponseStudentFeeBO.responseMessage = str2;
            }
            catch (Exception ex)
            {
                objResponseStudentFeeBO.responseCode = "0";
                objResponseStudentFeeBO.RecordCount = 0;
                objResponseStudentFeeBO.responseMessage = ex.Message;
            }
            return objResponseStudentFeeBO;
        }
    }
}
