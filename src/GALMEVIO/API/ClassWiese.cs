/*
 * Four service classes wrap stored procedures used by the fee and exam screens: printing admit
 * cards, reading and saving fee priority numbers, checking receipt details before cancellation,
 * and revising transport amounts. Each class is reached through a static property that creates one
 * instance on first read and then returns it. The methods share one pattern. Each reads the
 * connection string from application state, fills SpParameters with inputs plus the @Rcode and
 * @Rmessage outputs, and runs the procedure through CommandExecutor. Where the procedure returns
 * rows, they are mapped into typed lists and wrapped in a response object. Any exception is caught
 * and reported as responseCode "0" with the exception text as the message.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.GALMEVIO.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using dal;
using System.Collections;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Loads admit-card data, meaning student rows plus the subject and date timetable, for a
    /// branch, class, section and exam. It returns both in a single response.
    /// </summary>
    public class PrintAdmit
    {
        /// <summary>
        /// Backing field for the shared instance. It stays null until _getInstance is first read,
        /// and after that it holds the same object for the life of the process.
        /// </summary>
        private static PrintAdmit objectPrintAdmit = null;
        /// <summary>
        /// Creates the instance on first access and returns the stored object on every later
        /// access, so all callers share its list properties.
        /// </summary>
        public static PrintAdmit _getInstance
        {
            get
            {
                if (objectPrintAdmit == null)
                {
                    objectPrintAdmit = new PrintAdmit();

                }
                return objectPrintAdmit;
            }
        }
        /// <summary>
        /// These lists hold the results of the latest call on the shared instance. They are
        /// replaced only after the procedure has run, so a call that throws before that point
        /// leaves the previous results in place. A call that throws during mapping leaves partly
        /// filled lists.
        /// </summary>
        public List<StudentDetailsList> objStudentDetailsList { get; set; }
        public List<SubjectDateList> objSubjectDateList { get; set; }
        /// <summary>
        /// Calls dbo.PrintAdmitCard and expects two result sets: table 0 holds one row per student
        /// and table 1 holds one row per subject and date. The two lists are returned together
        /// inside a one-element list of PrintAdmitBO.
        /// </summary>
        public ResponsePrintAdmitBO GetPrintAdmitCard(PrintAdmitBO objPrintAdmitBO)
        {

            ResponsePrintAdmitBO response = new ResponsePrintAdmitBO();
            
            try

            {

                DataSet dsCalendarYear = new DataSet();
                Hashtable ht = new Hashtable();
                // The connection string comes from a Hashtable stored under the application key
                // "Setting". This needs HttpContext.Current, so a call made outside a web request
                // raises NullReferenceException, and the catch block reports it as code "0".
                string _conString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor _cmd = new CommandExecutor(_conString, true);
                // Names for the result sets, given in the same order in which the code later reads
                // Tables[0] and Tables[1].
                string[] arrTables = new string[] {"StudentDetailsList", "SubjectDateList"};
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objPrintAdmitBO.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objPrintAdmitBO.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objPrintAdmitBO.SectionId, ParameterDirection.Input);
                sp.Add("@ExamId", DbType.Int32, objPrintAdmitBO.ExamId, ParameterDirection.Input);
                // Output parameters must be added before execution so the procedure can fill them.
                // Their values are read back afterwards with GetOutputParamValue.
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                _cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.PrintAdmitCard", dsCalendarYear, arrTables, sp);
                List<StudentDetailsList> objStudentDetailsList = new List<StudentDetailsList>();
                List<SubjectDateList> objSubjectDateList = new List<SubjectDateList>();
                this.objStudentDetailsList = objStudentDetailsList;
                this.objSubjectDateList = objSubjectDateList;
                // Convert.ToString turns a null or DBNull output into an empty string, so rCode
                // can be "" instead of a number when the procedure leaves it unset.
                string rCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // The DataSet was created above and is not reassigned, so this block always runs.
                // If the procedure returns fewer than two result sets, the Tables[1] lookup throws
                // and the catch reports code "0".
                if (dsCalendarYear != null)
                {

                    // String columns that hold DBNull become empty strings. BranchId and RollNo go
                    // through Convert.ToInt32, which throws on DBNull, so a single null roll
                    // number fails the whole call.
                    if (dsCalendarYear.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drRow1 in dsCalendarYear.Tables[0].Rows)
                        {
                            objStudentDetailsList.Add(new StudentDetailsList()
                            {
                                StudentName = Convert.ToString(drRow1["StudentName"]),
                                FatherName = Convert.ToString(drRow1["FatherName"]),
                                AdmissionNumber = Convert.ToString(drRow1["AdmissionNumber"]),
                                ClassMasterName = Convert.ToString(drRow1["ClassMasterName"]),
                                SectionName = Convert.ToString(drRow1["SectionName"]),
                                BranchId = Convert.ToInt32(drRow1["BranchId"]),
                                ExaminationName = Convert.ToString(drRow1["ExaminationName"]),
                                ExaminationCenter = Convert.ToString(drRow1["ExaminationCenter"]),
                                ExamTime = Convert.ToString(drRow1["ExamTime"]),
                                ImagePath = Convert.ToString(drRow1["ImagePath"]),
                                RollNo = Convert.ToInt32(drRow1["RollNo"])


                            });
                        }
                    }

                    // The timetable rows are independent of the student rows. An exam with
                    // students but no subjects still returns the students, with an empty
                    // SubjectDateList.
                    if (dsCalendarYear.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow drRow in dsCalendarYear.Tables[1].Rows)
                        {
                            objSubjectDateList.Add(new SubjectDateList()
                            {

                                Subject = Convert.ToString(drRow["Subject"]),
                                date = Convert.ToString(drRow["date"]),
 
                            });
                        }
                    }

                    // Both lists are wrapped in a fresh PrintAdmitBO rather than the request
                    // object, so the response carries no request IDs.
                    List<PrintAdmitBO> arrlist1 = new List<PrintAdmitBO>();
                    arrlist1.Add(new PrintAdmitBO() { StudentDetailsList = objStudentDetailsList,SubjectDateList = objSubjectDateList });

                    response.responseCode = rCode;
                    // RecordCount adds the rows of both tables. For example, 30 students and 6
                    // subjects give 36, so this value is not a student count.
                    response.RecordCount = dsCalendarYear.Tables[0].Rows.Count + dsCalendarYear.Tables[1].Rows.Count;
                    response.responseObject = arrlist1;
                    response.responseMessage = rMsg;
                }

            }
            catch (Exception ex)
            {
                // On failure, responseObject is never set and only the code, the count and the
                // exception message describe the result.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }



        /// <summary>
        /// Follows the same flow as GetPrintAdmitCard but calls dbo.PrintAdmitCardNew, narrows the
        /// request to a student, and maps extra contact, branch and signature columns.
        /// </summary>
        public ResponsePrintAdmitBO GetPrintAdmitCardNew(PrintAdmitBO objPrintAdmitBO)
        {

            ResponsePrintAdmitBO response = new ResponsePrintAdmitBO();
            
            try

            {

                DataSet dsCalendarYear = new DataSet();
                Hashtable ht = new Hashtable();
                string _conString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor _cmd = new CommandExecutor(_conString, true);
                string[] arrTables = new string[] {"StudentDetailsList", "SubjectDateList"};
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objPrintAdmitBO.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objPrintAdmitBO.ClassId, ParameterDirection.Input);
				                // StudentId is sent as DbType.String, unlike the Int32 ids around
				                // it, so the procedure receives it as text.
				                sp.Add("@StudentId", DbType.String, objPrintAdmitBO.StudentId, ParameterDirection.Input);

                sp.Add("@SectionId", DbType.Int32, objPrintAdmitBO.SectionId, ParameterDirection.Input);
                sp.Add("@ExamId", DbType.Int32, objPrintAdmitBO.ExamId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int32, 0, ParameterDirection.Output);
                // The result-set names and order match the older method, so table 0 is still
                // students and table 1 is still subjects.
                _cmd.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "dbo.PrintAdmitCardNew", dsCalendarYear, arrTables, sp);
                List<StudentDetailsList> objStudentDetailsList = new List<StudentDetailsList>();
                List<SubjectDateList> objSubjectDateList = new List<SubjectDateList>();
                this.objStudentDetailsList = objStudentDetailsList;
                this.objSubjectDateList = objSubjectDateList;
                string rCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                if (dsCalendarYear != null)
                {

                    if (dsCalendarYear.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drRow1 in dsCalendarYear.Tables[0].Rows)
                        {
                            // Every column named here must exist in table 0. A missing column, for
                            // example DisplayBranchName, throws ArgumentException and the whole
                            // call returns code "0". BranchName is read from the DisplayBranchName
                            // column.
                            objStudentDetailsList.Add(new StudentDetailsList()
                            {
                                EmailId = Convert.ToString(drRow1["EmailId"]),
                                MobileNo1 = Convert.ToString(drRow1["MobileNo1"]),
                                AddressLine1 = Convert.ToString(drRow1["AddressLine1"]),
                                StudentName = Convert.ToString(drRow1["StudentName"]),
                                FatherName = Convert.ToString(drRow1["FatherName"]),
                                MotherName = Convert.ToString(drRow1["MotherName"]),
                                DOB = Convert.ToString(drRow1["DOB"]),
                                AdmissionNumber = Convert.ToString(drRow1["AdmissionNumber"]),
                                ClassMasterName = Convert.ToString(drRow1["ClassMasterName"]),
                                SectionName = Convert.ToString(drRow1["SectionName"]),
                                BranchId = Convert.ToInt32(drRow1["BranchId"]),
                                ExaminationName = Convert.ToString(drRow1["ExaminationName"]),
                                ExaminationCenter = Convert.ToString(drRow1["ExaminationCenter"]),
                                ExamTime = Convert.ToString(drRow1["ExamTime"]),
                                ImagePath = Convert.ToString(drRow1["ImagePath"]),
                                RollNo = Convert.ToInt32(drRow1["RollNo"]),
                                BranchLogo = Convert.ToString(drRow1["BranchLogo"]),
                                BranchName = Convert.ToString(drRow1["DisplayBranchName"]),
                                TeacherSignaturePath = Convert.ToString(drRow1["TeacherSignaturePath"]),
                                Session = Convert.ToString(drRow1["Session"])

                            });
                        }
                    }

                    if (dsCalendarYear.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow drRow in dsCalendarYear.Tables[1].Rows)
                        {
                            // Besides Subject and date, each timetable row must now include a
                            // DayName column.
                            objSubjectDateList.Add(new SubjectDateList()
                            {

                                Subject = Convert.ToString(drRow["Subject"]),
                                date = Convert.ToString(drRow["date"]),
                                DayName = Convert.ToString(drRow["DayName"]),

 
                            });
                        }
                    }

                    List<PrintAdmitBO> arrlist1 = new List<PrintAdmitBO>();
                    arrlist1.Add(new PrintAdmitBO() { StudentDetailsList = objStudentDetailsList, SubjectDateList = objSubjectDateList });

                    response.responseCode = rCode;
                    // This is the same count rule as the older method: student rows plus subject
                    // rows.
                    response.RecordCount = dsCalendarYear.Tables[0].Rows.Count + dsCalendarYear.Tables[1].Rows.Count;
                    response.responseObject = arrlist1;
                    response.responseMessage = rMsg;
                }

            }
            catch (Exception ex)
            {
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }
    }



    /// <summary>
    /// Reads, saves and updates fee priority numbers through the single procedure
    /// dbo.FeePriorityNo, choosing which parameters to send from the request's Action.
    /// </summary>
    public class PriorityNumber
    {

        private static PriorityNumber priorityNumber = null;
        public static PriorityNumber _getInstance
        {
            get
            {
                if (priorityNumber == null)
                {
                    priorityNumber = new PriorityNumber();

                }
                return priorityNumber;
            }
        }
        /// <summary>
        /// Holds the rows mapped by the latest call on the shared instance. It is replaced after
        /// the procedure runs, whatever the action was.
        /// </summary>
        public List<PriorityNumberList> objPriorityNumberList { get; set; }
        /// <summary>
        /// Branches on Action ("save", "update" or "get", compared case-insensitively), adds the
        /// matching parameters, runs the procedure and maps whatever rows it returns. Save and
        /// update therefore also return rows when the procedure sends them.
        /// </summary>
        public ResponsePriorityNumberBO SaveUpdateGetPriorityNumber(PriorityNumberBO objPriorityNumberBO)
        {

            ResponsePriorityNumberBO response = new ResponsePriorityNumberBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable ht = new Hashtable();
               
                string _conString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor _cmd = new CommandExecutor(_conString, true);

                DataSet dsFeeGroup = new DataSet();
                // Single result-set name. Only Tables[0] is read afterwards.
                string[] arrTables = new string[] { "Fee Group" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Action is passed unchanged, so "Save" reaches the procedure as "Save" even
                // though the branch tests use ToLower. A null Action throws at the first ToLower
                // and is reported as code "0".
                sp.Add("@Action", DbType.String, objPriorityNumberBO.Action, ParameterDirection.Input);

                // These locals start at 0, so an empty priorityNumberList sends zeros for every id
                // instead of failing.
                int BranchId = 0;
                int IsActive = 0;
                int FeeId = 0;
                int PriorityId = 0;
                int PriorityNumber = 0;
                int CreatedBy = 0;

                if (objPriorityNumberBO.Action.ToLower() == "save")
                {
                    // Each pass overwrites the locals, so only the last list entry is sent. For
                    // example, with entries for fees 3, 5 and 8, only fee 8 is saved. A null list
                    // throws here.
                    foreach (PriorityNumberList s in objPriorityNumberBO.priorityNumberList)
                    {
                        BranchId = s.BranchId;
                        FeeId = s.FeeId;
                        PriorityId = s.PriorityId;
                        PriorityNumber = s.PriorityNumber;
                        IsActive = s.IsActive;
                        CreatedBy = s.CreatedBy;
                    }
                    sp.Add("@FeeId", DbType.Int32, FeeId, ParameterDirection.Input);
                    sp.Add("@PriorityId", DbType.Int32, PriorityId, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    sp.Add("@PriorityNumber", DbType.Int32, PriorityNumber, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    // Any IsActive other than 1 is sent as 0. For example, 2 or -1 becomes 0.
                    if (IsActive == 1)
                    {
                        sp.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    // The caller's IP address is sent with every action, including "get".
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                
               else if (objPriorityNumberBO.Action.ToLower() == "update")
                {
                    foreach (PriorityNumberList s in objPriorityNumberBO.priorityNumberList)
                    {
                        BranchId = s.BranchId;
                        FeeId = s.FeeId;
                        PriorityId = s.PriorityId;
                        PriorityNumber = s.PriorityNumber;
                        IsActive = s.IsActive;
                        CreatedBy = s.CreatedBy;
                    }
                    sp.Add("@FeeId", DbType.Int32, FeeId, ParameterDirection.Input);
                    sp.Add("@PriorityId", DbType.Int32, PriorityId, ParameterDirection.Input);
                    sp.Add("@PriorityNumber", DbType.Int32, PriorityNumber, ParameterDirection.Input);
                    // In the update branch BranchId is declared DbType.String, while the save and
                    // get branches use Int32.
                    sp.Add("@BranchId", DbType.String, BranchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, CreatedBy, ParameterDirection.Input);
                    if (IsActive == 1)
                    {
                        sp.Add("@IsActive", DbType.Int32, 1, ParameterDirection.Input);
                    }
                    else
                    {
                        sp.Add("@IsActive", DbType.Int32, 0, ParameterDirection.Input);
                    }
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }

                else if (objPriorityNumberBO.Action.ToLower() == "get")
                {
                    // Only BranchId is taken from the last entry. PriorityId stays 0 because this
                    // loop never assigns it.
                    foreach (PriorityNumberList s in objPriorityNumberBO.priorityNumberList)
                    {
                        BranchId = s.BranchId;
             
                    }
                    // The get action sends DBNull for the fields it does not filter on, so the
                    // procedure has to accept nulls for these.
                    sp.Add("@FeeId", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@PriorityId", DbType.Int32, PriorityId, ParameterDirection.Input);
                    sp.Add("@PriorityNumber", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    sp.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@IsActive", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    sp.Add("@ipAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                }
                // The outputs are added in every case. For an Action that matches none of the
                // three branches, the procedure receives only @Action and these two.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cmd.ExecuteDataSet(CommandType.StoredProcedure, "dbo.FeePriorityNo", dsFeeGroup, arrTables, sp);
                string rCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<PriorityNumberList> objPriorityNumberList = new List<PriorityNumberList>();
                this.objPriorityNumberList = objPriorityNumberList;
                if (dsFeeGroup != null)
                {
                    // When table 0 is empty, the code and message from the procedure are discarded
                    // and replaced with "Record not exist in database" and code "0". This happens
                    // even when a save succeeded but returned no rows.
                    if (dsFeeGroup.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drRow in dsFeeGroup.Tables[0].Rows)
                        {

                            objPriorityNumberList.Add(new PriorityNumberList()
                            {

                                BranchId = Convert.ToInt32(drRow["BranchId"]),
                                FeeId = Convert.ToInt32(drRow["FeeId"]),
                                FeeName = Convert.ToString(drRow["FeeName"]),
                                PriorityId = Convert.ToInt32(drRow["PriorityId"]),
                                PriorityNumber = Convert.ToInt32(drRow["PriorityNumber"]),
                                IsActive = Convert.ToInt32(drRow["IsActive"]),
                                CreatedOn = Convert.ToString(drRow["CreatedOn"])
                                });
                        }
                        // The rows are wrapped in a new PriorityNumberBO, which is the only
                        // element of responseObject.
                        List<PriorityNumberBO> arrlist1 = new List<PriorityNumberBO>();
                        arrlist1.Add(new PriorityNumberBO() { priorityNumberList = objPriorityNumberList });

                        response.responseCode = rCode;
                        response.responseMessage = rMsg;
                        // RecordCount is the number of rows in table 0.
                        response.RecordCount = dsFeeGroup.Tables[0].Rows.Count;
                        response.responseObject = arrlist1;
                    }
                    else
                    {
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // Exceptions, including a missing table 0 or a column conversion failure, end with
                // code "0". RecordCount keeps its default.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }


    }













    /// <summary>
    /// Fetches the payment details of a receipt, looked up by branch and receipt number, from
    /// Fee.ReceiptCancelCheckDetail.
    /// </summary>
    public class ReceiptCancelDetails
    {
        private static ReceiptCancelDetails recieptcanceldetails = null;
        public static ReceiptCancelDetails _getInstance
        {
            get
            {
                if (recieptcanceldetails == null)
                {
                    recieptcanceldetails = new ReceiptCancelDetails();
                }
                return recieptcanceldetails;
            }
        }
        /// <summary>
        /// Holds the rows from the latest call on the shared instance. It is replaced after the
        /// procedure has run.
        /// </summary>
        public List<ReceiptCancelDetailsList> objReceiptCancelDetailsList { get; set; }
        public ResponseReceiptCancelDetailsBO SaveUpdateGetReceiptCancelDetails(ReceiptCancelDetailsBO objReceiptCancelDetailsBO)
        {
            ResponseReceiptCancelDetailsBO response = new ResponseReceiptCancelDetailsBO();
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                Hashtable ht = new Hashtable();
               
                string _conString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                CommandExecutor _cmd = new CommandExecutor(_conString, true);

                DataSet dsPriorityNumber = new DataSet();
                string[] arrTables = new string[] { "FeeGroup" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objReceiptCancelDetailsBO.Action, ParameterDirection.Input);

               
                int BranchId = 0;
                int Receiptno = 0;
                // A null Action throws here and is reported as code "0". Action is compared
                // lower-cased but sent unchanged.
                if (objReceiptCancelDetailsBO.Action.ToLower() == "get")
                {
                    // Only the last entry's branch and receipt number are used. An empty list
                    // leaves both at 0, and a null list throws.
                    foreach (ReceiptCancelDetailsList s in objReceiptCancelDetailsBO.recieptcanceldetailsList)
                    {
                        BranchId = s.BranchId;
                        Receiptno = s.Receiptno;
                    }

                    sp.Add("@BranchId", DbType.Int32, BranchId, ParameterDirection.Input);
                    sp.Add("@Receiptno", DbType.Int32, Receiptno, ParameterDirection.Input);
                    }
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result lands in dsPriorityNumber. Only its first table is read.
                _cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.ReceiptCancelCheckDetail", dsPriorityNumber, arrTables, sp);
                string rCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<ReceiptCancelDetailsList> objReceiptCancelDetailsList = new List<ReceiptCancelDetailsList>();
                this.objReceiptCancelDetailsList = objReceiptCancelDetailsList;
                if (dsPriorityNumber != null)
                {
                    if (dsPriorityNumber.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drRow in dsPriorityNumber.Tables[0].Rows)
                        {

                            // The amounts go through Convert.ToInt32. If a column holds a decimal,
                            // the value is rounded half to even, so 1250.5 becomes 1250 and 1251.5
                            // becomes 1252. A DBNull amount throws and ends the call with code
                            // "0".
                            objReceiptCancelDetailsList.Add(new ReceiptCancelDetailsList()
                            {

                                BranchId = Convert.ToInt32(drRow["BranchId"]),
                                StudentId = Convert.ToInt32(drRow["StudentId"]),
                                Receiptno = Convert.ToInt32(drRow["Receiptno"]),
                                PaidDate = Convert.ToString(drRow["PaidDate"]),
                                GrossPayable = Convert.ToInt32(drRow["GrossPayable"]),
                                Concession = Convert.ToInt32(drRow["Concession"]),
                                DirectDiscount = Convert.ToInt32(drRow["DirectDiscount"]),
                                NetPayable = Convert.ToInt32(drRow["NetPayable"]),
                                Paid = Convert.ToInt32(drRow["Paid"]),
                                Balalnce = Convert.ToInt32(drRow["Balalnce"]),
                                AdmissionNumber = Convert.ToString(drRow["AdmissionNumber"]),
                                StudentName = Convert.ToString(drRow["StudentName"]),




                            });
                        }
                        List<ReceiptCancelDetailsBO> arrlist1 = new List<ReceiptCancelDetailsBO>();
                        arrlist1.Add(new ReceiptCancelDetailsBO() { recieptcanceldetailsList = objReceiptCancelDetailsList });

                        response.responseCode = rCode;
                        response.responseMessage = rMsg;
                        // RecordCount is the number of rows the procedure returned for the lookup.
                        response.RecordCount = dsPriorityNumber.Tables[0].Rows.Count;
                        response.responseObject = arrlist1;
                    }
                    else
                    {
                        // With no rows, the message and code from the procedure are replaced by
                        // this fixed message and code "0".
                        response.responseMessage = "Record not exist in database";
                        response.RecordCount = 0;
                        response.responseCode = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
            }
            return response;
        }

    }


    /// <summary>
    /// Runs the transport-amount revision procedures for one student, either for one month or for a
    /// list of months. These calls return only the procedure's code and message.
    /// </summary>
    public class RevisedTransportAmt
    {
        private static RevisedTransportAmt objectRevisedTransportAmt = null;
        public static RevisedTransportAmt _getInstance
        {
            get
            {
                if (objectRevisedTransportAmt == null)
                {
                    objectRevisedTransportAmt = new RevisedTransportAmt();

                }
                // Returns the same instance on every call after the first. Unlike the other
                // classes, this class keeps no per-call state.
                return objectRevisedTransportAmt;
            }
        }

        /************************Save Revised Transport Amount************************/
        public ResponseRevisedTransportAmtBO RevisedTransportAmts(RevisedTransportAmtBO objRevisedTransportAmtBO)
        {

            ResponseRevisedTransportAmtBO response = new ResponseRevisedTransportAmtBO();
            try

            {

                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string _conString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor _cmd = new CommandExecutor(_conString, true);

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objRevisedTransportAmtBO.BranchId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int32, objRevisedTransportAmtBO.StudentId, ParameterDirection.Input);
                sp.Add("@MonthId", DbType.Int32, objRevisedTransportAmtBO.MonthId, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Here @Rcode is declared Int16, so the procedure's return code must fit in a
                // short.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // ExecuteDBQuery reads no result sets, so any rows the procedure selects are
                // ignored.
                _cmd.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "Fee.RevisedTransportAmt", sp);

                string rCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                // The procedure's code and message are passed through unchanged, so the caller
                // decides success from rCode.
                response.responseCode = rCode;
                response.responseMessage = rMsg;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // On failure, code "0" and the exception message replace anything the procedure
                // may have set.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }


                /************************Save Revised Transport Amount Class Multiple Record************************/
        public ResponseRevisedTransportAmtBO RevisedTransportAmtsMulti(RevisedTransportAmtBO objRevisedTransportAmtBO)
        {

            ResponseRevisedTransportAmtBO response = new ResponseRevisedTransportAmtBO();
            try

            {

                DataSet ds = new DataSet();
                Hashtable ht = new Hashtable();
                string _conString = (string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"];
                DataTable dt = new DataTable();
                CommandExecutor _cmd = new CommandExecutor(_conString, true);

                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@BranchId", DbType.Int32, objRevisedTransportAmtBO.BranchId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int32, objRevisedTransportAmtBO.StudentId, ParameterDirection.Input);
                // MonthIdList is sent as one string. Fee.RevisedTransportAmtMulti determines how
                // that string is split into months.
                sp.Add("@MonthIdList", DbType.String, objRevisedTransportAmtBO.MonthIdList, ParameterDirection.Input);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // All months are handled in this single procedure call, so there is one code and
                // one message for the whole list.
                _cmd.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "Fee.RevisedTransportAmtMulti", sp);

                string rCode = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string rMsg = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));

                response.responseCode = rCode;
                response.responseMessage = rMsg;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // As in the single-month method, any exception is reported as code "0" with its
                // message.
                response.responseCode = "0";
                response.RecordCount = 0;
                response.responseMessage = ex.Message;
            }
            return response;
        }
    }
}
