/*
 * Wraps three SQL Server stored procedures behind the partial Student API class and maps their
 * results into BO.ResponseStudent envelopes. Each method follows the same path: it reads the
 * connection string from the application-wide "Setting" hashtable, builds input parameters from
 * the incoming BO.Student plus the @Rcode and @Rmessage output parameters, and runs the procedure
 * into a DataSet. It then copies the output parameters into the response and converts the result
 * rows into BO.Student objects. Any exception is caught inside the method and returned as
 * responseCode "0" with the exception message and a null responseObject, so callers never see a
 * thrown error.
 */
using BusinessLayer.VALRIVEX.BO;
using Newtonsoft.Json;
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using dal;
using System.Diagnostics;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Sends BranchId and LetterNo to the letter-number procedure and returns whatever
        /// BranchId/LetterNo rows it yields, together with its output code and message.
        /// </summary>
        public ResponseStudent GetSaveLetterNo_CharacterCertificateSOLROTIA(BO.Student objStudent)  
        {
            try
            {
                // The empty Hashtable is replaced on the next line. If no request context is
                // available, or there is no "Setting" entry, the lookup of "ConnectionString"
                // fails and the catch block turns that into a "0" response.
                Hashtable Application = new Hashtable();
                Application = (HttpContext.Current.Application["Setting"] as Hashtable);
                CommandExecutor objCE = new CommandExecutor(Application["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // The table name passed to ExecuteDataSet with ds, so the procedure's result lands
                // in one named table.
                var arrTables = new string[] { "StudentMaster" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);

                
                objSpParams.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParams.Add("@LetterNo", DbType.Int32, objStudent.LetterNo, ParameterDirection.Input);
                // Both output parameters are read back only after ExecuteDataSet returns. @Rcode
                // is declared Int16, so a procedure value of 1 reaches the caller as the string
                // "1".
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetSaveLetterNo_CharacterCertificateSOLROTIA]", ds, arrTables, objSpParams);
                // Convert.ToString keeps these from throwing if the procedure leaves an output
                // parameter unset.
                var responseCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // Rows are mapped only when exactly one table came back. With zero or several
                // result sets, the list stays empty but the procedure's code and message are still
                // returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // A null BranchId or LetterNo column makes Convert.ToInt32 throw, and that
                        // row failure discards the whole result through the catch block.
                        objStudentList.Add(new BO.Student
                        {
                            BranchId = Convert.ToInt32(row["BranchId"]),
                           
                            LetterNo = Convert.ToInt32(row["LetterNo"]),

                        });
                    }
                }
                // A successful run returns the procedure's own code and message, even when it
                // produced no rows.
                return new BO.ResponseStudent
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentList
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // Failure path: "0" marks the error and the exception text becomes the message.
                // responseObject is null here, unlike the empty list of the success path.
                return new BO.ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Sends the filter values (Action, SchoolId, ClassId, SectionId, BranchId, StudentId) to
        /// the student-list procedure and turns each row into a fully populated BO.Student,
        /// including branch, parent, transport and identity fields.
        /// </summary>
        public ResponseStudent GetStudentListWithFilter3_CharacterCertificateSOLROTIA(BO.Student objStudent)
        {
            try
            {
                Hashtable Application = new Hashtable();
                Application = (HttpContext.Current.Application["Setting"] as Hashtable);
                CommandExecutor objCE = new CommandExecutor(Application["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                var arrTables = new string[] { "StudentMaster" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);

                // Action is passed as a string and StudentId as an int. How the procedure combines
                // them with the other filters is decided inside the procedure.
                objSpParams.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSpParams.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objSpParams.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParams.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParams.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParams.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter3_15June2024_CharacterCertificateSOLROTIA", ds, arrTables, objSpParams);
                var responseCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // As in the letter-number method, rows are read only when exactly one result table
                // is present. Otherwise an empty list is returned alongside the output code and
                // message.
                if (ds != null && ds.Tables.Count == 1)
                {


                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // The row's columns must all exist under these exact names, or the indexer
                        // throws and the whole call returns "0". String fields use
                        // Convert.ToString, which yields an empty string for DBNull. A few int
                        // columns (GenderId, CityId, StateMasterId, CountryMasterId, SectionId,
                        // FeeGroupId, ACID) are checked for DBNull first and fall back to 0, so a
                        // null GenderId becomes 0 and "2" becomes 2. The others, such as
                        // ClassMasterId, IsActive, CategoryId, TransportId, TerminalId and
                        // PermanentEducationNum (read as Int64), are converted directly, so a null
                        // in any of them fails the call. DOB, anniversaryDate and AdmissionDate
                        // become "dd-MM-yyyy" strings or null. Password is set to an empty string
                        // rather than read from the row.
                        objStudentList.Add(new BO.Student
                        {
                            Date = Convert.ToString(row["Date"]),
                            StudentId = Convert.ToInt32(row["StudentMasterId"]),
                            StudentName = Convert.ToString(row["StudentName"]),
                            EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                            Gender = Convert.ToString(row["Gender"]),
                            GenderId = (row["GenderId"] != DBNull.Value && row["GenderId"] != null) ? Convert.ToInt32(row["GenderId"].ToString()) : 0,
                            CityName = Convert.ToString(row["CityName"]),
                            CityId = (row["CityId"] != DBNull.Value && row["CityId"] != null) ? Convert.ToInt32(row["CityId"].ToString()) : 0,
                            State = Convert.ToString(row["StateName"]),
                            StateId = (row["StateMasterId"] != DBNull.Value && row["StateMasterId"] != null) ? Convert.ToInt32(row["StateMasterId"].ToString()) : 0,
                            CountryName = Convert.ToString(row["CountryName"]),
                            CountryId = (row["CountryMasterId"] != DBNull.Value && row["CountryMasterId"] != null) ? Convert.ToInt32(row["CountryMasterId"].ToString()) : 0,
                            Pincode = Convert.ToString(row["Pincode"]),
                            DOB = (row["DOB"] != DBNull.Value && row["DOB"] != null) ? Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy") : null,
                            AddressLine1 = Convert.ToString(row["AddressLine1"]),
                            AddressLine2 = Convert.ToString(row["AddressLine2"]),
                            MobileNo1 = Convert.ToString(row["MobileNo1"]),
                            MobileNo2 = Convert.ToString(row["MobileNo2"]),
                            LandlineNo = Convert.ToString(row["LandlineNo"]),
                            FatherName = Convert.ToString(row["FatherName"]),
                            MotherName = Convert.ToString(row["MotherName"]),
                            SubjectList = Convert.ToString(row["ClassSubjectList"]),
                            ClassName = Convert.ToString(row["ClassMasterName"]),
                            ClassId = Convert.ToInt32(row["ClassMasterId"]),
                            IsActive = Convert.ToInt32(row["IsActive"]),
                            HaveAppacces = Convert.ToInt32(row["HaveAppacces"]),
                            BranchId = Convert.ToInt32(row["BranchId"]),
                            BranchName = Convert.ToString(row["BranchName"]),
                            Section = Convert.ToString(row["SectionName"]),
                            SectionId = (row["SectionId"] != DBNull.Value && row["SectionId"] != null) ? Convert.ToInt32(row["SectionId"].ToString()) : 0,
                            RollNo = Convert.ToString(row["RollNo"]),
                            AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(row["AadharNumber"]),
                            BankAccountNo = Convert.ToString(row["ParentsAccountNumber"]),
                            AnniversaryDate = (row["anniversaryDate"] != DBNull.Value && row["anniversaryDate"] != null) ? Convert.ToDateTime(row["anniversaryDate"]).ToString("dd-MM-yyyy") : null,
                            AdmissionDate = (row["AdmissionDate"] != DBNull.Value && row["AdmissionDate"] != null) ? Convert.ToDateTime(row["AdmissionDate"]).ToString("dd-MM-yyyy") : null,
                            CategoryId = Convert.ToInt32(row["CategoryId"]),
                            CategoryName = Convert.ToString(row["CategoryName"]),
                            TransportId = Convert.ToInt32(row["TransportId"]),
                            TransportName = Convert.ToString(row["TransportName"]),
                            TerminalId = Convert.ToInt32(row["TerminalId"]),
                            TerminalName = Convert.ToString(row["TerminalName"]),
                            FatherJobName = Convert.ToString(row["FatherJobName"]),
                            FatherMaxQualificationName = Convert.ToString(row["FatherMaxQualificationName"]),
                            MotherJobName = Convert.ToString(row["MotherJobName"]),
                            MotherMaxQualificationName = Convert.ToString(row["MotherMaxQualificationName"]),
                            AdmissionStatus = Convert.ToString(row["AdmissionStatus"]),
                            FeeGroupId = (row["FeeGroupId"] != DBNull.Value && row["FeeGroupId"] != null) ? Convert.ToInt32(row["FeeGroupId"].ToString()) : 0,
                            FeeGroupName = Convert.ToString(row["FeeGroup"]),
                            FatherAadharNo = Convert.ToString(row["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(row["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(row["FamilyIdNo"]),
                            ACID = (row["ACID"] != DBNull.Value && row["ACID"] != null) ? Convert.ToInt32(row["ACID"].ToString()) : 0,
                            HouseName = Convert.ToString(row["HouseName"]),
                            ImagePath = Convert.ToString(row["ImagePath"]),
                            StudentType = Convert.ToString(row["StudentType"]),
                            SRNNo = Convert.ToString(row["SRNNo"]),
                            SubCategory = Convert.ToString(row["SubCategory"]),
                            AppDownload = Convert.ToString(row["AppDownload"]),
                            BranchAddress = Convert.ToString(row["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(row["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(row["BranchEmail"]),
                            AffiliationNo = Convert.ToString(row["AffiliationNo"]),
                            SchoolCode = Convert.ToString(row["SchoolCode"]),
                            UDISECode = Convert.ToString(row["UDISECode"]),
                            BranchLogo = Convert.ToString(row["BranchLogo"]),
                            CurrentBatch = Convert.ToString(row["CurrentBatch"]),
                            UseTransport = Convert.ToString(row["UseTransport"]),
                            UseCafeteria = Convert.ToString(row["UseCafeteria"]),
                            BusNo = Convert.ToString(row["BusNo"]),
                            SiblingName = Convert.ToString(row["SiblingName"]),
                            SiblingClass = Convert.ToString(row["SiblingClass"]),
                            BloodGroup = Convert.ToString(row["BloodGroup"]),
                            SchoolLoginCode = Convert.ToString(row["SchoolLoginCode"]),
                            Username = Convert.ToString(row["Username"]),
                            Password = string.Empty,
                            EmailId = Convert.ToString(row["EmailId"]),
                            AnnualIncome = Convert.ToString(row["annualincome"]),
                            HostelNo = Convert.ToString(row["hostelno"]),
                            RegistrationNoix = Convert.ToString(row["RegistrationNoix"]),
                            RegistrationNox = Convert.ToString(row["RegistrationNox"]),
                            Session = Convert.ToString(row["Session"]),
                            CBSERollNo = Convert.ToString(row["CBSERollNo"]),
                            FatherImage = Convert.ToString(row["FatherImage"]),
                            MotherImage = Convert.ToString(row["MotherImage"]),
                            CBSERollNoX = Convert.ToString(row["CBSERollNoX"]),
                            CBSERollNoXII = Convert.ToString(row["CBSERollNoXII"]),
                            GuardianImage1 = Convert.ToString(row["GuardianImage1"]),
                            GuardianImage2 = Convert.ToString(row["GuardianImage2"]),
                            PermanentEducationNum= Convert.ToInt64(row["PermanentEducationNum"]),
                            LetterNo = Convert.ToInt32(row["LetterNo"]),
            
                        });
                    }
                }
                // The output code and message come from the procedure. The list holds one
                // BO.Student per row of the single result table.
                return new BO.ResponseStudent
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentList
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // Same failure envelope as the other methods: code "0", the exception message, and
                // no list.
                return new BO.ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Runs the students-and-subjects procedure for a branch, class and section, and returns
        /// its three result tables as JSON strings instead of mapping them into typed objects.
        /// </summary>
        public ResponseStudent GetStudentsAndSubjects(BO.Student objStudent)
        {
            // These hold the serialized tables. They are declared outside the try, but only the
            // code inside the try reads them.
            string dtsstring1 = string.Empty;
            string dtsstring2 = string.Empty;
            string dtsstring3 = string.Empty;
            try
            {
               
                Hashtable Application = new Hashtable();
                Application = (HttpContext.Current.Application["Setting"] as Hashtable);
                CommandExecutor objCE = new CommandExecutor(Application["ConnectionString"].ToString(), true);
                DataSet ds = new DataSet();
                // Three names for the three expected result sets, used as the table names of ds in
                // this order.
                var arrTables = new string[] { "StudentMaster", "Subject", "Assigned" };
                SpParameters objSpParams = new SpParameters(RdbmsType.SqlServer);
                objSpParams.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParams.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParams.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCE.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentsAndSubjects", ds, arrTables, objSpParams);
                var responseCode = Convert.ToString(objSpParams.GetOutputParamValue("@Rcode"));
                var responseMessage = Convert.ToString(objSpParams.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                // ds is created as a new DataSet above, so this check always passes. The real
                // requirement is that at least three tables exist. If fewer come back,
                // ds.Tables[1] or ds.Tables[2] throws and the caller gets the "0" error response.
                if (ds!=null)
                {
                    // JsonConvert serializes each DataTable as a JSON array of row objects keyed
                    // by column name.
                    dtsstring1 =JsonConvert.SerializeObject( ds.Tables[0]);
                    dtsstring2 = JsonConvert.SerializeObject(ds.Tables[1]);
                    dtsstring3= JsonConvert.SerializeObject(ds.Tables[2]);
                    // The three strings are packed into a single BO.Student, so responseObject
                    // always holds one element on success. Note the field pairing: the first table
                    // goes to dtasstring, the second to dtasstring1 and the third to dtasstring3.
                    objStudentList.Add(new BO.Student
                        {
                            dtasstring=dtsstring1,
                            dtasstring1= dtsstring2,
                            dtasstring3=dtsstring3
                        });
                    
                }
                // On success the list has one entry, and the code and message are the ones the
                // procedure set.
                return new BO.ResponseStudent
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentList
                };
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                // Any failure, including a missing setting or too few result tables, is reported
                // here with code "0" and a null responseObject.
                return new BO.ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = e.Message,
                    responseObject = null
                };
            }
        }
    }
}
