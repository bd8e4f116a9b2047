/*
 * Loads everything the fee screen needs for one student, looked up by admission number. It sends
 * the request's action to the stored procedure, together with branch, school, admission number and
 * check values. It then maps up to five result sets in a fixed order: student details, ledger
 * receipts, fee months, fee heads and a payable summary. The five lists go back inside a single
 * wrapper object, with the procedure's own output code and message. If the first result set is
 * empty, nothing is mapped and a fixed "not found" reply is returned instead. Any exception
 * becomes a response with code "0" and the exception text as its message.
 */
using BusinessLayer.GALMEVIO.BO;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using dal;
using System.Data.SqlClient;

namespace BusinessLayer.GALMEVIO.API
{
    public partial class StudentFee
    {

        #region GetParticularStudentRecord With Admission number and checking button
        /// <summary>
        /// Builds the response from one call to the procedure. The student-record result set acts
        /// as a gate for mapping all the other result sets. The method never throws: every failure,
        /// including a null Action, is turned into a code "0" response by the catch block.
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentRecordWithAdmissionandcheckingbutton(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO objResponseBO = new ResponseStudentFeeBO();

            try
            {
                DataSet ds = new DataSet();

                // The connection string is read from the application-wide "Setting" Hashtable.
                // This only works inside an ASP.NET request; if HttpContext.Current is null or the
                // key is missing, the exception is caught and reported as code "0".
                Hashtable htConnectionString = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmd = new CommandExecutor(htConnectionString["ConnectionString"].ToString(), true);

                // These names label the returned result sets by position, so the procedure's
                // output order must match. The code below reads them only by index, 0 to 4.
                string[] tablenames = { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                spParameters.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // The comparison ignores case, so "Get Student Record" also matches. For any other
                // action only @Action and the two output parameters are sent. A null Action throws
                // here and ends up in the catch block.
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    spParameters.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    spParameters.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    spParameters.Add("@Admno", DbType.String, objStudentFeeBO.Admno, ParameterDirection.Input);
                    spParameters.Add("@Check", DbType.String, objStudentFeeBO.Check, ParameterDirection.Input);
                    // A month limit of 0 and null audit fields are sent because this path only
                    // reads data and records no user or IP.
                    spParameters.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input);
                    spParameters.Add("@CreatedBy", DbType.Int32, DBNull.Value, ParameterDirection.Input);
                    spParameters.Add("@IpAddress", DbType.String, DBNull.Value, ParameterDirection.Input);

                }

                // These output parameters are filled by the procedure and read back after
                // execution. They become the response code and message on the success path.
                spParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                spParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                int exec = cmd.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeewithAdmissionandcheckingbutton", ds, tablenames, spParameters);
                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                string ErrorCode = Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                string ErrorMsg = Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                // Only a non-empty first result set (the student row) allows mapping. If it is
                // empty, the reply is "No Record Found !" even when later result sets hold rows.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a database null into an empty string.
                            // Convert.ToInt32 throws on a null, so a null id column such as
                            // RouteId or Cid sends the whole call to the catch block.
                            objParticularStudentRecordList.Add(new ParticularStudentRecordList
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
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"])


                            });
                        }
                    }
                    // Result sets 1 to 4 are reached by index. If the procedure returns fewer than
                    // five, an IndexOutOfRangeException is caught and reported as code "0".
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[1].Rows)
                        {
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList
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
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),

                            });

                        }
                    }
                    // MonthOrder is kept as text here, while MonthValue is converted to an
                    // integer.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[2].Rows)
                        {
                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList
                            {
                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]),
                                MonthOrder = Convert.ToString(dr["MonthOrder"])



                            });

                        }
                    }

                    // Every amount and percentage column is converted with Convert.ToInt32.
                    // Decimal values are rounded to the nearest whole number, with halves going to
                    // the even number, so 12.5 becomes 12 and 13.5 becomes 14.
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[3].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList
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
                            objPayableList.Add(new PayableList
                            {

                                FirstMonthName = Convert.ToString(dr["FirstMonthName"] is DBNull ? "" : dr["FirstMonthName"]),
                                FirstMonthOrder = Convert.ToInt32(dr["FirstMonthOrder"] is DBNull ? 0 : dr["FirstMonthOrder"]),
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"] is DBNull ? 0 : dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"] is DBNull ? 0 : dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"] is DBNull ? 0 : dr["NetPayable"])
                            });

                        }
                    }


                    // The five lists are wrapped in a one-element list of StudentFeeBO, because
                    // responseObject carries a list.
                    List<StudentFeeBO> objvalidation = new List<StudentFeeBO>();
                    objvalidation.Add(new StudentFeeBO
                    {
                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList
                    });

                    objResponseBO.responseCode = ErrorCode;
                    // RecordCount is the total of all five row counts, not the number of students.
                    // For example, 1 student row, 3 ledger rows, 12 months, 20 fee heads and 1
                    // payable row give 37.
                    objResponseBO.RecordCount = ds.Tables[0].Rows.Count + ds.Tables[1].Rows.Count + ds.Tables[2].Rows.Count + ds.Tables[3].Rows.Count + ds.Tables[4].Rows.Count;
                    objResponseBO.responseObject = objvalidation;
                    objResponseBO.responseMessage = ErrorMsg;
                }
                else
                {
                    objResponseBO.responseCode = "0";
                    objResponseBO.RecordCount = 0;
                    objResponseBO.responseMessage = "No Record Found !";
                }
            }
            catch (Exception ex)
            {
                // responseObject is left unset here, so callers must check responseCode before
                // reading it.
                objResponseBO.responseCode = "0";
                objResponseBO.RecordCount = 0;
                objResponseBO.responseMessage = ex.Message;
            }

            return objResponseBO;
        }
        #endregion
    }
}
