/*
 * Fetches student data for exam and certificate screens, and updates a student's image path, by
 * calling SQL Server stored procedures, one per public method. Every method follows the same path.
 * It reads the connection string from the application-wide "Setting" hashtable, binds input
 * parameters taken from the passed BO.Student along with the @Rcode and @Rmessage output
 * parameters, fills a DataSet, and maps its rows into new BO.Student objects. The procedure's code
 * and message go back unchanged in a ResponseStudent together with the mapped list. Each call
 * builds its own executor, parameters and lists, and any exception is turned into a response
 * instead of propagating to the caller.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        #region Exam module


        /// <summary>
        /// Lists the students of one branch, class and section with the identifying columns used on
        /// exam screens. Only BranchId, ClassId and SectionId are read from the argument, so the
        /// caller may leave its other properties unset.
        /// </summary>
        public ResponseStudent GetAllStudentsIdandName(BO.Student objStudent)
        {
            try
            {
                Hashtable htparameters = new Hashtable();
                // Needs a live request context, because HttpContext.Current and its "Setting"
                // application entry are read here. If either is missing, the resulting exception
                // is caught below and the call returns code "0" instead of throwing.
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters inputParameters = new SpParameters(dal.RdbmsType.SqlServer);
                inputParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                inputParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                inputParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);

                // Both output parameters are declared before the command runs so the procedure has
                // somewhere to write its return code and message. The values 0 and "" only give
                // the binding a starting value and are not what the caller receives.
                inputParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The single name in tableNames matches the one result set this procedure is
                // expected to return.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetAllStudentsIdandName", ds, tableNames, inputParameters);
                // Read only after ExecuteDataSet, because output parameter values exist only once
                // the command has run. Convert.ToString turns the returned objects into the
                // strings that ResponseStudent carries.
                string Rcode = Convert.ToString(inputParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(inputParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // Rows are mapped only when exactly one result set came back. With zero or with
                // several, the list is returned empty, but the procedure's code and message are
                // still passed on.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Convert.ToString turns a DBNull column into "", so a missing father name
                        // or roll number shows as an empty string rather than null. StudentId has
                        // no such guard: a DBNull there makes Convert.ToInt32 throw, and the whole
                        // call ends in the catch block, losing every row.
                        objStudentList.Add(new BO.Student
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName=Convert.ToString(dr["FatherName"]),
                            AdmissionNo=Convert.ToString(dr["AdmissionNumber"]),
                            RollNo= Convert.ToString(dr["RollNo"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            Section = Convert.ToString(dr["SectionName"]),
                        });
                    }



                }
                // Worked case: a procedure that sets @Rcode to 1, sets @Rmessage to a text and
                // returns three rows gives responseCode "1", that text, and a list of three
                // students.
                return new ResponseStudent { responseCode = Rcode, responseMessage = RMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Any failure, from a missing setting to a bad column cast, returns code "0" with
                // the exception's message and a null list. Callers must therefore check
                // responseObject for null before reading it.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Lists the subjects linked to a class in one branch. BO.Student is reused as the carrier,
        /// with only ClassSubjectId and SubjectName filled, so every other property keeps its
        /// default value.
        /// </summary>
        public ResponseStudent GetClassWiseSubject(BO.Student objStudent)
        {
            try
            {
                Hashtable htparameters = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters inputParameters = new SpParameters(dal.RdbmsType.SqlServer);
                inputParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // No SectionId is sent, so the result covers the whole class whatever section the
                // caller's object names.
                inputParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);

                inputParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetClassWiseSubject", ds, tableNames, inputParameters);
                string Rcode = Convert.ToString(inputParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(inputParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // As in the student list above, any result-set count other than one returns an
                // empty list along with the procedure's code.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A DBNull ClassSubjectId makes Convert.ToInt32 throw. That sends the call
                        // to the catch block, so one bad row costs the caller every subject.
                        objStudentList.Add(new BO.Student
                        {

                            ClassSubjectId=Convert.ToInt32(dr["ClassSubjectId"]),
                            SubjectName=Convert.ToString(dr["SubjectName"])
                           
                        });
                    }



                }
                return new ResponseStudent { responseCode = Rcode, responseMessage = RMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Same failure contract as the other methods: code "0", the exception message, and
                // a null list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        List<BO.StudentSubjectList> objStudentSubjectList { get; set; }
        /// <summary>
        /// Loads one student's full record, with branch header fields and that student's subjects,
        /// from SP_GETStudentDetailForSLC. Only BranchId and StudentId of the argument are sent.
        /// The procedure must return student rows first and subject rows second, because the
        /// mapping below reads the result sets by position.
        /// </summary>
        public ResponseStudent GetStudentDetailForSLC(BO.Student objStudent)
        {
            try
            {
                Hashtable htparameters = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                // Two names are given because two result sets are expected: student rows at index
                // 0 and subject rows at index 1.
                string[] tableNames = { "StudentMaster", "SubjectList" };
                SpParameters inputParameters = new SpParameters(dal.RdbmsType.SqlServer);
                inputParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                inputParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                inputParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentDetailForSLC", ds, tableNames, inputParameters);
                string Rcode = Convert.ToString(inputParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(inputParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // This list is created fresh on every call. It is filled from the second result
                // set and then handed to the students built from the first.
                List<StudentSubjectList> objStudentSubjectList = new List<StudentSubjectList>();
                if (ds != null && ds.Tables.Count > 0)
                {
                  
                    // Subject rows are read before student rows so the finished subject list
                    // already exists when each student's StudentAssignedSubjectList is assigned.
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        // Each subject keeps only SubjectId and SubjectName. A DBNull SubjectId
                        // throws during the conversion and ends the call with code "0".
                        objStudentSubjectList.Add(new BO.StudentSubjectList
                        {

                            SubjectId = Convert.ToInt32(dr["SubjectId"]),
                            SubjectName = Convert.ToString(dr["SubjectName"])
                            
                        });
                    }


                    // Every student built in this loop receives the same list object, not its own
                    // copy. A change made to StudentAssignedSubjectList through one student is
                    // therefore seen through all of them.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // PEN is the one numeric column guarded against DBNull: a null gives
                        // PermanentEducationNum 0, while ClassId, SectionId and BranchId throw on
                        // null. Dates are either null or text in the form day-month-year; for
                        // example, 7 August 2012 becomes "07-08-2012". Empty text columns become
                        // "".
                        objStudentList.Add(new BO.Student
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                            AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                            LandlineNo = Convert.ToString(dr["LandlineNo"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            ClassId=Convert.ToInt32(dr["ClassId"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            SRNNo=Convert.ToString(dr["SRNNo"]),
                            SubCategory=Convert.ToString(dr["SubCategory"]),
                            EnrollmentNo=Convert.ToString(dr["EnrollmentNo"]),
                            Pincode=Convert.ToString(dr["Pincode"]),
                            CityName=Convert.ToString(dr["CityName"]),
                            State=Convert.ToString(dr["StateName"]),
                            CountryName=Convert.ToString(dr["CountryName"]),
                            PermanentEducationNum=dr["PEN"] == DBNull.Value ? 0 : Convert.ToInt64(dr["PEN"]),
                            FatherAadharNo=Convert.ToString(dr["FatherAadharNo"]),
                            MotherAadharNo=Convert.ToString(dr["MotherAadharNo"]),
                            FamilyIdNo=Convert.ToString(dr["FamilyIdNo"]),
                            AdmissionNo=Convert.ToString(dr["AdmissionNumber"]),
                            AadharNumber=Convert.ToString(dr["AadharNumber"]),
                            BankAccountNo=Convert.ToString(dr["ParentsAccountNumber"]),    
                            CurrentBatch=Convert.ToString(dr["CurrentBatch"]), 
                            DOB = dr["DateOfBirth"] == DBNull.Value || dr["DateOfBirth"] == null ? (string)null : Convert.ToDateTime(dr["DateOfBirth"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            BranchAddress = Convert.ToString(dr["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(dr["BranchEmail"]),
                            AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                            SchoolCode = Convert.ToString(dr["SchoolCode"]),
                            BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            StudentAssignedSubjectList=objStudentSubjectList


                        });
                    }



                }
                // The caller receives a list even when the procedure finds no student. In that
                // case the list is empty, and @Rcode and @Rmessage tell why.
                return new ResponseStudent { responseCode = Rcode, responseMessage = RMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Any exception, including a result set lacking a mapped column, is reported here
                // as code "0" with a null list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Loads student certificate details by branch, class, section and student. Only the first
        /// result set is mapped, so a second one, if returned, is ignored. The subject comes as one
        /// text value from the "Subject" column into SubjectName, not as a list. This method also
        /// fills EmailId and AnnualIncome but never sets PermanentEducationNum.
        /// </summary>
        public ResponseStudent GetStudentDetailSubjectCertificate(BO.Student objStudent)
        {
            try
            {
                Hashtable htparameters = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster", "SubjectList" };
                SpParameters inputParameters = new SpParameters(dal.RdbmsType.SqlServer);

                // All four ids are sent as given. How the procedure treats a zero id depends on
                // its own logic, not on this method.
                inputParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                inputParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                inputParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                inputParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                inputParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStudentDetailSubjectCertificate", ds, tableNames, inputParameters);
                string Rcode = Convert.ToString(inputParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(inputParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // A subject list is made here even though this method never fills it.
                List<StudentSubjectList> objStudentSubjectList = new List<StudentSubjectList>();
                // Unlike the one-table methods, any count of at least one result set is accepted
                // here. Only Tables[0] is read.
                if (ds != null && ds.Tables.Count > 0)
                {
                   
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The mapping is column for column the same as the other detail method,
                        // except for the additions noted for this method. DOB and AdmissionDate
                        // become null for DBNull and otherwise text such as "15-01-2009" for 15
                        // January 2009.
                        objStudentList.Add(new BO.Student
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                            AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                            LandlineNo = Convert.ToString(dr["LandlineNo"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            SRNNo = Convert.ToString(dr["SRNNo"]),
                            SubCategory = Convert.ToString(dr["SubCategory"]),
                            EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                            Pincode = Convert.ToString(dr["Pincode"]),
                            CityName = Convert.ToString(dr["CityName"]),
                            State = Convert.ToString(dr["StateName"]),
                            CountryName = Convert.ToString(dr["CountryName"]),
                            
                            FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                            AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(dr["AadharNumber"]),
                            BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                            CurrentBatch = Convert.ToString(dr["CurrentBatch"]),
                            DOB = dr["DateOfBirth"] == DBNull.Value || dr["DateOfBirth"] == null ? (string)null : Convert.ToDateTime(dr["DateOfBirth"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            BranchAddress = Convert.ToString(dr["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(dr["BranchEmail"]),
                            AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                            SchoolCode = Convert.ToString(dr["SchoolCode"]),
                            BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            EmailId = Convert.ToString(dr["EmailId"]),
                            SubjectName = Convert.ToString(dr["Subject"]),
                            AnnualIncome=Convert.ToString(dr["AnnualIncome"])

                        });
                    }



                }
                // objStudentList holds one entry per row of the first result set, in the order the
                // procedure returned them.
                return new ResponseStudent { responseCode = Rcode, responseMessage = RMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // On failure, the caller gets code "0" and the exception text with no list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Loads transfer-certificate details using the same four ids as the subject certificate.
        /// The mapping mirrors the single-student detail method: subjects from the second result
        /// set are attached to each student. The PEN column is not read here, so
        /// PermanentEducationNum keeps its default value.
        /// </summary>
        public ResponseStudent GetStudentDetailTransferCertificate(BO.Student objStudent)
        {
            try
            {
                Hashtable htparameters = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster", "SubjectList" };
                SpParameters inputParameters = new SpParameters(dal.RdbmsType.SqlServer);
                inputParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                inputParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                inputParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                inputParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                inputParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStudentDetailTransferCertificate", ds, tableNames, inputParameters);
                string Rcode = Convert.ToString(inputParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(inputParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                List<StudentSubjectList> objStudentSubjectList = new List<StudentSubjectList>();
                if (ds != null && ds.Tables.Count > 0)
                {
                   

                    // Subjects are collected first so the complete list can be assigned while the
                    // students are built. Each subject holds only SubjectId and SubjectName.
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        objStudentSubjectList.Add(new BO.StudentSubjectList
                        {

                            SubjectId = Convert.ToInt32(dr["SubjectId"]),
                            SubjectName = Convert.ToString(dr["SubjectName"])

                        });
                    }

                    // As in the single-student detail method, all students from this call share
                    // one subject list object rather than separate copies.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objStudentList.Add(new BO.Student
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                            AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                            LandlineNo = Convert.ToString(dr["LandlineNo"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            ClassId = Convert.ToInt32(dr["ClassId"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            SectionId = Convert.ToInt32(dr["SectionId"]),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            SRNNo = Convert.ToString(dr["SRNNo"]),
                            SubCategory = Convert.ToString(dr["SubCategory"]),
                            EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                            Pincode = Convert.ToString(dr["Pincode"]),
                            CityName = Convert.ToString(dr["CityName"]),
                            State = Convert.ToString(dr["StateName"]),
                            CountryName = Convert.ToString(dr["CountryName"]),
                            
                            FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                            AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(dr["AadharNumber"]),
                            BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                            CurrentBatch = Convert.ToString(dr["CurrentBatch"]),
                            DOB = dr["DateOfBirth"] == DBNull.Value || dr["DateOfBirth"] == null ? (string)null : Convert.ToDateTime(dr["DateOfBirth"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            BranchAddress = Convert.ToString(dr["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(dr["BranchEmail"]),
                            AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                            SchoolCode = Convert.ToString(dr["SchoolCode"]),
                            BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            StudentAssignedSubjectList = objStudentSubjectList


                        });
                    }
                }
                // The procedure's code and message are returned as strings. For example, an @Rcode
                // of 1 reaches the caller as "1".
                return new ResponseStudent { responseCode = Rcode, responseMessage = RMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // Exceptions, including conversion errors on any row, produce code "0", the
                // message, and a null list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Returns just the id and name of each student in a branch, class and section, for
        /// selection lists. The result is only mapped when exactly one result set comes back.
        /// </summary>
        public ResponseStudent GetStudentIdandNameSessionWise(BO.Student objStudent)
        {
            try
            {
                Hashtable htparameters = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters inputParameters = new SpParameters(dal.RdbmsType.SqlServer);
                inputParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                inputParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                inputParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);

                inputParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs examptc.GetStudentIdandNameSessionWise with the branch, class and section
                // ids. Any session filtering is left to the procedure, since no session value is
                // sent from here.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "examptc.GetStudentIdandNameSessionWise", ds, tableNames, inputParameters);
                string Rcode = Convert.ToString(inputParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(inputParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Only StudentId and StudentName are filled, and a DBNull StudentId ends
                        // the call through the catch block.
                        objStudentList.Add(new BO.Student
                        {
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            StudentName = Convert.ToString(dr["StudentName"])
                           
                        });
                    }



                }
                return new ResponseStudent { responseCode = Rcode, responseMessage = RMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // As elsewhere, a failure returns code "0" with a null list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        #endregion

        /// <summary>
        /// Sends a new ImagePath for one student and maps the rows the procedure returns. Each row
        /// becomes a BO.Student carrying only ImagePath, and the response also reports how many
        /// rows came back.
        /// </summary>
        public ResponseStudent UpdateStudentImage(BO.Student objStudent)
        {
            try
            {
                Hashtable htparameters = new Hashtable();
                CommandExecutor cmd = new CommandExecutor((string)((Hashtable)System.Web.HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters inputParameters = new SpParameters(dal.RdbmsType.SqlServer);
                inputParameters.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);
                inputParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);


                inputParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                inputParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet is used even though this is an update, so that any rows the
                // procedure selects after the change can be read back.
                cmd.ExecuteDataSet(CommandType.StoredProcedure, "UpdateStudentImage", ds, tableNames, inputParameters);
                string Rcode = Convert.ToString(inputParameters.GetOutputParamValue("@Rcode"));
                string RMessage = Convert.ToString(inputParameters.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                ResponseStudent ObjResponse= new ResponseStudent();
                // Rows are mapped only when exactly one result set is present, the same rule used
                // by the list methods above.
                if (ds != null && ds.Tables.Count == 1)
                {
                  
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        objStudentList.Add(new BO.Student
                        {
                          
                            ImagePath = Convert.ToString(dr["ImagePath"])
                        });
                    }

                }
                // RecordCount is the row count of the first result set. For example, one returned
                // row gives RecordCount 1 and a one-item list. Unlike the mapping above, this
                // reads Tables[0] without checking the count, so a call that returns no result set
                // ends in the catch block.
                return new ResponseStudent { RecordCount= ds.Tables[0].Rows.Count, responseCode = Rcode, responseMessage = RMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                // A failure leaves RecordCount at its default, with code "0" and a null list.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }


        public List<BO.StudentMedicalDetails> objStudentMedicalDetails { get; set; }
    }
}
