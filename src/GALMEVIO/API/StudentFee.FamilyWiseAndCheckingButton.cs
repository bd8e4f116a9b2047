/*
 * Loads a student's fee details from SQL Server stored procedures and shapes them into
 * ResponseStudentFeeBO objects for the API layer. Each method follows the same path. It reads the
 * connection string from ASP.NET application state, adds input parameters plus the @Rmessage and
 * @Rcode outputs, and runs one procedure into a DataSet. It then copies each result table, by
 * index, into typed lists and wraps those lists in a single StudentFeeBO inside the response. The
 * family-wise lookup and the receipt history are keyed by Acid, and the checking-button pair by
 * StudentId and Check. Every failure inside a method is caught and returned as response code "0"
 * with the exception's message.
 */
namespace BusinessLayer.GALMEVIO.API
{
    using BusinessLayer.GALMEVIO.API;
    using BusinessLayer.GALMEVIO.BO;
    using dal;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;

    public partial class StudentFee
    {
        /// <summary>
        /// Returns the student record, ledger, fee months, assigned fees and payable totals for the
        /// given BranchId, SchoolId and Acid, packed into one StudentFeeBO. The five result sets
        /// are read by position, so the procedure's table order must match tableNames. Only
        /// Tables[0] decides whether anything is returned at all.
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentRecordFamilyWise(StudentFeeBO objStudentFeeBO)
        {
            // Created before the try so the catch can fill it in, and the method returns this
            // object instead of letting an exception escape.
            ResponseStudentFeeBO responseStudentFeeBO = new ResponseStudentFeeBO();
            try
            {
                DataSet objDS = new DataSet();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                // The connection string comes from the "Setting" hashtable in ASP.NET application
                // state, so this only works while HttpContext.Current is set. Outside a request,
                // or with the key missing, the resulting exception is caught below and reported as
                // code "0".
                CommandExecutor objCE = new CommandExecutor(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                // These names label the five DataSet tables in result-set order. The code below
                // reads the tables by index 0 to 4, so the names and the indexes must stay
                // aligned.
                string[] tableNames = new string[] { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };
                SpParameters objSPForFind = new SpParameters(RdbmsType.SqlServer);

                // @Action is always sent, but the other inputs are added only for "get student
                // record". The comparison is made after ToLower, so "Get Student Record" also
                // matches. With any other action the procedure receives only @Action and the two
                // outputs. A null Action throws here and ends as a code "0" response.
                objSPForFind.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    objSPForFind.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objSPForFind.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    objSPForFind.Add("@Acid", DbType.String, objStudentFeeBO.Acid, ParameterDirection.Input);
                    // MonthOrderTo is fixed at 0 in this lookup, while the fee method at the end
                    // of this class passes the caller's value. CreatedBy and IpAddress are sent as
                    // database nulls.
                    objSPForFind.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input); objSPForFind.Add("@CreatedBy", DbType.Int32, DBNull.Value);
                    objSPForFind.Add("@IpAddress", DbType.String, DBNull.Value);

                }




                // These output parameters carry the procedure's own status. On success they are
                // read after ExecuteDataSet has run and passed through unchanged as responseCode
                // and responseMessage.
                objSPForFind.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSPForFind.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // Fills objDS with the result sets the procedure returns. If it returns fewer than
                // five, one of the Tables[n] lookups below throws, and the catch reports that as
                // code "0".
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFeeWithAcid", objDS, tableNames, objSPForFind);

                // These lists are local to this call, so rows from an earlier call do not show up
                // in this response.
                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                // @Rcode is declared Int16, so a returned 1 becomes the string "1" here. Callers
                // compare responseCode as text.
                string Rcode = Convert.ToString(objSPForFind.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPForFind.GetOutputParamValue("@Rmessage"));


                // Only the first result set gates the response. With no student record rows, the
                // method answers "No Record Found !" with code "0", even if the other four tables
                // hold rows.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    List<StudentFeeBO> objlistdata;

                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[0].Rows)
                        {

                            // Each integer field goes through Convert.ToInt32 with no DBNull
                            // guard, so a null in any of them throws InvalidCastException and the
                            // whole call fails as code "0". String fields turn DBNull into an
                            // empty string. If an amount column is decimal, Convert.ToInt32 rounds
                            // half to even, so 12.5 becomes 12 and 13.5 becomes 14.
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
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"]),
                                Monthname = Convert.ToString(dr["Monthname"])


                            });
                        }



                    }

                    // Ledger rows copy StudentId here, unlike the receipt-history method, so a
                    // caller can tell apart rows for different students in this one list. PaidDate
                    // goes through Convert.ToString, so a date value is formatted with the
                    // server's current culture.
                    if (objDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[1].Rows)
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
                                FeeGroup = Convert.ToString(dr["FeeGroup"])




                            });
                        }



                    }
                    // MonthOrder is kept as a string while MonthValue is an int. A caller sorting
                    // by MonthOrder therefore gets text order ("10" before "2") unless it converts
                    // the values first.
                    if (objDS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[2].Rows)
                        {

                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList
                            {

                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]),
                                MonthOrder = Convert.ToString(dr["MonthOrder"])


                            });
                        }



                    }

                    // Fee rows keep StudentId in this method. The checking-button lookup maps the
                    // same columns without it.
                    if (objDS.Tables[3].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDS.Tables[3].Rows)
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
                                StudentId = Convert.ToInt32(dr["StudentId"])

                            });
                        }



                    }
                    // Only this table guards against DBNull: a missing month name becomes "" and
                    // missing numbers become 0. A payable row with empty columns therefore still
                    // maps instead of throwing.
                    if (objDS.Tables[4].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDS.Tables[4].Rows)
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


                    // All five lists go into one StudentFeeBO inside a one-element list. Callers
                    // read the first element of responseObject whether the tables had one row or
                    // many.
                    objlistdata = new List<StudentFeeBO>();
                    objlistdata.Add(new StudentFeeBO
                    {

                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList
                    });

                    responseStudentFeeBO.responseCode = Rcode;
                    // RecordCount adds up the rows of all five tables, not the number of students.
                    // For example, 1 record, 3 ledger, 12 month, 20 fee and 1 payable rows give
                    // 37.
                    responseStudentFeeBO.RecordCount = objDS.Tables[0].Rows.Count + objDS.Tables[1].Rows.Count + objDS.Tables[2].Rows.Count + objDS.Tables[3].Rows.Count + objDS.Tables[4].Rows.Count;
                    responseStudentFeeBO.responseObject = objlistdata;
                    responseStudentFeeBO.responseMessage = Rmessage;



                }
                else
                {
                    // responseObject is not assigned on this path, so callers should check
                    // responseCode or RecordCount before reading it.
                    responseStudentFeeBO.responseCode = "0";
                    responseStudentFeeBO.RecordCount = 0;
                    responseStudentFeeBO.responseMessage = "No Record Found !";
                }


            }
            catch (Exception ex)
            {
                // Any exception, from a missing setting to a bad column, becomes code "0",
                // RecordCount 0 and the exception text. Nothing is rethrown, so callers must check
                // responseCode.
                responseStudentFeeBO.responseCode = "0";
                responseStudentFeeBO.RecordCount = 0;
                responseStudentFeeBO.responseMessage = ex.Message;
            }
            return responseStudentFeeBO;
        }




        public ResponseStudentFeeBO PreviousStudentreceiptFamilyWise(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO responseStudentFeeBO = new ResponseStudentFeeBO();
            try
            {
                DataSet objDS = new DataSet();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                CommandExecutor objCE = new CommandExecutor(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                // Only one result set is named, and it is read as Tables[0].
                string[] tableNames = new string[] { "StudentLedger" };
                SpParameters objSPForFind = new SpParameters(RdbmsType.SqlServer);

                objSPForFind.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                objSPForFind.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                objSPForFind.Add("@Acid", DbType.String, objStudentFeeBO.Acid, ParameterDirection.Input);
                objSPForFind.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSPForFind.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // A missing result set makes Tables[0] throw below, which the catch turns into
                // code "0".
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "Fee.PreviousStudentreceiptFamilyWise", objDS, tableNames, objSPForFind);

                objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                objStudentFeeList = new List<StudentFeeList>();
                objPayableList = new List<PayableList>();

                string Rcode = Convert.ToString(objSPForFind.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPForFind.GetOutputParamValue("@Rmessage"));


                // As in the lookups, no ledger rows means "No Record Found !" with code "0".
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    List<StudentFeeBO> objlistdata;

                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[0].Rows)
                        {

                            // StudentId is not mapped in this method, so it is left unset on every
                            // ledger entry returned here. All integer amounts still throw on
                            // DBNull.
                            objParticularStudentLedgerList.Add(new ParticularStudentLedgerList
                            {

                                BranchId = Convert.ToInt32(dr["BranchId"]),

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





                    objlistdata = new List<StudentFeeBO>();
                    objlistdata.Add(new StudentFeeBO
                    {

                        particularStudentLedgerList = objParticularStudentLedgerList

                    });

                    responseStudentFeeBO.responseCode = Rcode;
                    // RecordCount here is simply the number of ledger rows: 4 receipts give 4.
                    responseStudentFeeBO.RecordCount = objDS.Tables[0].Rows.Count;
                    responseStudentFeeBO.responseObject = objlistdata;
                    responseStudentFeeBO.responseMessage = Rmessage;



                }
                else
                {
                    responseStudentFeeBO.responseCode = "0";
                    responseStudentFeeBO.RecordCount = 0;
                    responseStudentFeeBO.responseMessage = "No Record Found !";
                }


            }
            catch (Exception ex)
            {
                responseStudentFeeBO.responseCode = "0";
                responseStudentFeeBO.RecordCount = 0;
                responseStudentFeeBO.responseMessage = ex.Message;
            }
            return responseStudentFeeBO;
        }

        /// <summary>
        /// Runs the same five-table lookup as the family-wise method, but keyed by StudentId and
        /// Check instead of Acid and against a different procedure. The record mapping here leaves
        /// out NetPayable and Monthname, and the fee rows leave out StudentId.
        /// </summary>
        public ResponseStudentFeeBO GetParticularStudentRecordWithcheckingbutton(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO responseStudentFeeBO = new ResponseStudentFeeBO();
            try
            {
                DataSet objDS = new DataSet();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                CommandExecutor objCE = new CommandExecutor(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                string[] tableNames = new string[] { "StudentRecord", "StudentLedger", "FeeMonths", "StudentFee", "PayableList" };
                SpParameters objSPForFind = new SpParameters(RdbmsType.SqlServer);

                objSPForFind.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                if (objStudentFeeBO.Action.ToLower() == "get student record")
                {
                    objSPForFind.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objSPForFind.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    objSPForFind.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    // Check is passed through as an int. How it changes the rows returned is
                    // decided inside the procedure.
                    objSPForFind.Add("@Check", DbType.Int32, objStudentFeeBO.Check, ParameterDirection.Input);
                    objSPForFind.Add("@MonthOrderTo", DbType.Int32, 0, ParameterDirection.Input); objSPForFind.Add("@CreatedBy", DbType.Int32, DBNull.Value);
                    objSPForFind.Add("@IpAddress", DbType.String, DBNull.Value);

                }

                objSPForFind.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSPForFind.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                // The fee method at the end of this class calls this same procedure with the
                // action "get student fee" and expects a two-table layout. This call expects five
                // tables.
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFee13August2024", objDS, tableNames, objSPForFind);

                List<ParticularStudentRecordList> objParticularStudentRecordList = new List<ParticularStudentRecordList>();
                List<ParticularStudentLedgerList> objParticularStudentLedgerList = new List<ParticularStudentLedgerList>();
                List<ParticularStudentFeeMonthsList> objParticularStudentFeeMonthsList = new List<ParticularStudentFeeMonthsList>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                // Read after the procedure has run, so they hold its returned status rather than
                // the initial values of "" and 0.
                string Rcode = Convert.ToString(objSPForFind.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPForFind.GetOutputParamValue("@Rmessage"));


                // Same gate as the family-wise lookup: no rows in the first table yields code "0"
                // and "No Record Found !".
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    List<StudentFeeBO> objlistdata;

                    if (objDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[0].Rows)
                        {

                            // Same null rule as before: an integer field such as RouteId or Cid
                            // that holds DBNull throws, and the call ends as code "0".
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
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                ImagePath = Convert.ToString(dr["ImagePath"])

                            });
                        }



                    }

                    if (objDS.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[1].Rows)
                        {

                            // The ledger mapping matches the family-wise lookup, including
                            // StudentId and the Balalnce column name.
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
                                FeeGroup = Convert.ToString(dr["FeeGroup"])




                            });
                        }



                    }
                    if (objDS.Tables[2].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDS.Tables[2].Rows)
                        {

                            objParticularStudentFeeMonthsList.Add(new ParticularStudentFeeMonthsList
                            {

                                MonthValue = Convert.ToInt32(dr["MonthValue"]),
                                Months = Convert.ToString(dr["Months"]),
                                MonthOrder = Convert.ToString(dr["MonthOrder"])


                            });
                        }



                    }

                    if (objDS.Tables[3].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDS.Tables[3].Rows)
                        {

                            // The fee rows here omit StudentId, so when several students' fees
                            // come back, the rows cannot be told apart by student from this list
                            // alone.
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
                                NetPayable = Convert.ToInt32(dr["NetPayable"])


                            });
                        }



                    }
                    // As in the family-wise lookup, payable nulls become "" for the month name and
                    // 0 for numbers.
                    if (objDS.Tables[4].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDS.Tables[4].Rows)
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


                    objlistdata = new List<StudentFeeBO>();
                    objlistdata.Add(new StudentFeeBO
                    {

                        particularStudentRecordList = objParticularStudentRecordList,
                        particularStudentLedgerList = objParticularStudentLedgerList,
                        particularStudentFeeMonthsList = objParticularStudentFeeMonthsList,
                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList
                    });

                    responseStudentFeeBO.responseCode = Rcode;
                    // RecordCount sums the rows of all five tables, as in the family-wise lookup.
                    responseStudentFeeBO.RecordCount = objDS.Tables[0].Rows.Count + objDS.Tables[1].Rows.Count + objDS.Tables[2].Rows.Count + objDS.Tables[3].Rows.Count + objDS.Tables[4].Rows.Count;
                    responseStudentFeeBO.responseObject = objlistdata;
                    responseStudentFeeBO.responseMessage = Rmessage;



                }
                else
                {
                    responseStudentFeeBO.responseCode = "0";
                    responseStudentFeeBO.RecordCount = 0;
                    responseStudentFeeBO.responseMessage = "No Record Found !";
                }


            }
            catch (Exception ex)
            {
                // Failures are reported the same way as in the other methods, with the exception
                // message returned as responseMessage.
                responseStudentFeeBO.responseCode = "0";
                responseStudentFeeBO.RecordCount = 0;
                responseStudentFeeBO.responseMessage = ex.Message;
            }
            return responseStudentFeeBO;
        }


        /// <summary>
        /// Fetches the fee lines and payable totals for one student under the action "get student
        /// fee". Unlike the lookups, it has no "No Record Found !" branch. An empty result still
        /// returns the procedure's code and message, with empty lists and RecordCount 0.
        /// </summary>
        public ResponseStudentFeeBO AddUpdateGetStudentFeeWithcheckingbutton(StudentFeeBO objStudentFeeBO)
        {
            ResponseStudentFeeBO responseStudentFeeBO = new ResponseStudentFeeBO();
            try
            {
                DataSet objDS = new DataSet();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                CommandExecutor objCE = new CommandExecutor(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                // Two result sets are expected: fee lines as Tables[0] and payable totals as
                // Tables[1]. A missing second table throws below and ends as code "0".
                string[] tableNames = new string[] { "StudentFee", "PayableFee" };
                SpParameters objSPForFind = new SpParameters(RdbmsType.SqlServer);

                objSPForFind.Add("@Action", DbType.String, objStudentFeeBO.Action, ParameterDirection.Input);
                // Here the compared action is "get student fee", again after ToLower. Any other
                // action sends only @Action and the two outputs.
                if (objStudentFeeBO.Action.ToLower() == "get student fee")
                {
                    objSPForFind.Add("@SchoolId", DbType.Int32, objStudentFeeBO.SchoolId, ParameterDirection.Input);
                    objSPForFind.Add("@BranchId", DbType.Int32, objStudentFeeBO.BranchId, ParameterDirection.Input);
                    objSPForFind.Add("@StudentId", DbType.Int32, objStudentFeeBO.StudentId, ParameterDirection.Input);
                    objSPForFind.Add("@Check", DbType.Int32, objStudentFeeBO.Check, ParameterDirection.Input);
                    // MonthOrderTo comes from the caller here, rather than being fixed at 0 as in
                    // the two lookups.
                    objSPForFind.Add("@MonthOrderTo", DbType.Int32, objStudentFeeBO.MonthOrderTo, ParameterDirection.Input);
                    objSPForFind.Add("@CreatedBy", DbType.Int32, DBNull.Value); objSPForFind.Add("@IpAddress", DbType.String, DBNull.Value);

                }


                objSPForFind.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objSPForFind.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);

                objCE.ExecuteDataSet(CommandType.StoredProcedure, "Fee.AddUpdateGetStudentFee13August2024", objDS, tableNames, objSPForFind);
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                List<PayableList> objPayableList = new List<PayableList>();

                string Rcode = Convert.ToString(objSPForFind.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(objSPForFind.GetOutputParamValue("@Rmessage"));


                if (objDS != null)
                {
                    List<StudentFeeBO> objlistdata;

                    // Fee rows map every integer column through Convert.ToInt32 without a DBNull
                    // guard, so one null amount fails the whole call.
                    if (objDS.Tables[0].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDS.Tables[0].Rows)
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
                                NetPayable = Convert.ToInt32(dr["NetPayable"])



                            });
                        }




                    }

                    if (objDS.Tables[1].Rows.Count > 0)
                    {

                        foreach (DataRow dr in objDS.Tables[1].Rows)
                        {

                            // As in the lookups, a null total becomes 0, and only GrossPayable,
                            // Concession and NetPayable are filled.
                            objPayableList.Add(new PayableList
                            {
                                GrossPayable = Convert.ToInt32(dr["GrossPayable"] is DBNull ? 0 : dr["GrossPayable"]),
                                Concession = Convert.ToInt32(dr["Concession"] is DBNull ? 0 : dr["Concession"]),
                                NetPayable = Convert.ToInt32(dr["NetPayable"] is DBNull ? 0 : dr["NetPayable"])
                            });
                        }



                    }




                    // Only studentFeeList and payableList are set on this StudentFeeBO. The
                    // record, ledger and month lists are not assigned.
                    objlistdata = new List<StudentFeeBO>();
                    objlistdata.Add(new StudentFeeBO
                    {

                        studentFeeList = objStudentFeeList,
                        payableList = objPayableList
                    });

                    responseStudentFeeBO.responseCode = Rcode;
                    // RecordCount counts fee rows plus payable rows: 6 fee lines and 1 total give
                    // 7.
                    responseStudentFeeBO.RecordCount = objDS.Tables[0].Rows.Count + objDS.Tables[1].Rows.Count;
                    responseStudentFeeBO.responseObject = objlistdata;
                    responseStudentFeeBO.responseMessage = Rmessage;



                }

            }
            catch (Exception ex)
            {
                // As in the other methods, any exception becomes code "0", RecordCount 0 and the
                // exception message.
                responseStudentFeeBO.responseCode = "0";
                responseStudentFeeBO.RecordCount = 0;
                responseStudentFeeBO.responseMessage = ex.Message;
            }
            return responseStudentFeeBO;
        }


    }


}
