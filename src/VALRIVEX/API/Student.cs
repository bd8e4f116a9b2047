/*
 * Reads student records through SQL Server stored procedures and returns them as ResponseStudent
 * objects, each holding a result code, a message and a list of BO.Student items. Every public
 * method follows the same path: it takes the connection string from the application-level
 * "Setting" hashtable and builds input parameters from the passed BO.Student. It adds the @Rcode
 * and @Rmessage output parameters, runs one procedure into a DataSet, reads the two outputs and
 * copies each row of the single result table into a new BO.Student. Any exception along that path
 * is caught and returned as code "0" with the exception text and a null list. The methods share no
 * state with one another, so they can be called in any order on the instance from _getInstance.
 */
using System;
using System.Collections.Generic;
using dal;
using System.Data;
using System.Collections;
using System.Web;
using System.Diagnostics;
using System.Configuration;
using BusinessLayer.VALRIVEX.BO;
using System.Net.Http;
using Newtonsoft.Json;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        private static Student student;
        /// <summary>
        /// Returns one shared Student: the first read constructs it and stores it in student, and
        /// every later read returns that same object.
        /// </summary>
        public static Student _getInstance
        {
            get
            {
                if (student == null)
                {
                    student = new Student();
                }
                return student;
            }
        }
        /// <summary>
        /// Each call builds its own list and returns it; the list is also kept here, as
        /// SavedetailsShiftBranch returns this field.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.Student> objStudentList
        {
            get;
            set;
        }

        /// <summary>
        /// Sends an action, a deactivation status, remarks, the inserting user, a student id and an
        /// optional deactivation date to SP_GETDelStudentList. It maps the returned rows with a
        /// shorter column set than the filter methods below. Unlike those methods, it checks no
        /// column for NULL before converting it.
        /// </summary>
        public ResponseStudent GetDeleteStudentList(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            // Everything from reading the connection string to mapping the last row sits inside
            // this try, so any failure ends in the catch rather than reaching the caller.
            try
            {
                Hashtable htTables = new Hashtable();

                    // The connection string is read from the "Setting" hashtable in Application
                    // state under the key "ConnectionString". HttpContext.Current is null outside
                    // an ASP.NET request, so a call made without a request context throws here,
                    // and the catch turns that into code "0".
                    CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                    DataSet dsStudent = new DataSet();
                    // Name given to the result table loaded into dsStudent. The mapping below
                    // reads Tables[0] by index, not by this name.
                    string[] TableNames = { "StudentMaster" };

                    SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                    // @Action and the other values are passed through unchanged. Which rows come
                    // back for them is decided inside the procedure.
                    objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                    objSpParameters.Add("@DeActiveStatus", DbType.String, objStudent.DeActiveStatus, ParameterDirection.Input);
                    objSpParameters.Add("@DeActiveRemarks", DbType.String, objStudent.DeActivateRemarks, ParameterDirection.Input);
                    objSpParameters.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                    objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                    // DeactiveDate arrives as text. When it is null or empty, DBNull is sent so
                    // that the procedure receives SQL NULL instead of a date.
                    if (!string.IsNullOrEmpty(objStudent.DeactiveDate))
                    {
                        // ParseExact with the invariant culture accepts only a two-digit day, a
                        // two-digit month and a four-digit year joined by hyphens. A one-digit day
                        // such as 5 instead of 05, another separator or a time part throws
                        // FormatException before the procedure runs, and the catch returns code
                        // "0".
                        DateTime DeactiveDateee = DateTime.ParseExact(objStudent.DeactiveDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // The parsed date is reformatted year first and sent as a string, so an
                        // input of dd-MM-yyyy such as 07-03-YYYY reaches the procedure as
                        // YYYY-03-07.
                        objSpParameters.Add("@DeactiveDate", DbType.String, DeactiveDateee.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objSpParameters.Add("@DeactiveDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }
                    // The output parameters only declare their types here; the procedure writes
                    // their values. Because @Rcode is Int16, any code it sets must fit in -32768
                    // to 32767.
                    objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // Runs the procedure and fills dsStudent. The output values can only be read
                    // after this call returns.
                    objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStudentList", dsStudent, TableNames, objSpParameters);

                    // Convert.ToString turns a null or DBNull output into an empty string, so code
                    // and message are "" when the procedure never sets them, not null.
                    string code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                    string message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));


                    // The list starts empty, so a procedure that returns no rows still gives a
                    // non-null, empty list together with its code and message.
                    List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                    // Rows are mapped only when exactly one table came back. No table, or more
                    // than one result set, skips the mapping and leaves the list empty instead of
                    // reading the first table.
                    if (dsStudent != null && dsStudent.Tables.Count == 1)
                    {
                        foreach (DataRow objDataRows in dsStudent.Tables[0].Rows)
                        {
                            // Each row must carry every column named below, or the indexer throws
                            // ArgumentException. The Int32 columns and DOB are converted with no
                            // NULL check, so a NULL in any of them throws InvalidCastException and
                            // the whole call returns code "0" with no list. String columns turn
                            // NULL into "". DOB is stored as dd-MM-yyyy text.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                            {
                                StudentId = Convert.ToInt32(objDataRows["StudentMasterId"]),
                                StudentName = Convert.ToString(objDataRows["StudentName"]),
                                EnrollmentNo = Convert.ToString(objDataRows["EnrollmentNo"]),
                                Gender = Convert.ToString(objDataRows["Gender"]),
                                GenderId = Convert.ToInt32(objDataRows["GenderId"]),
                                CityName = Convert.ToString(objDataRows["CityName"]),
                                CityId = Convert.ToInt32(objDataRows["CityId"]),
                                State = Convert.ToString(objDataRows["StateName"]),
                                StateId = Convert.ToInt32(objDataRows["StateMasterId"]),
                                CountryName = Convert.ToString(objDataRows["CountryName"]),
                                CountryId = Convert.ToInt32(objDataRows["CountryMasterId"]),
                                Pincode = Convert.ToString(objDataRows["Pincode"]),
                                DOB = Convert.ToDateTime(objDataRows["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(objDataRows["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRows["AddressLine2"]),
                                MobileNo1 = Convert.ToString(objDataRows["MobileNo1"]),
                                MobileNo2 = Convert.ToString(objDataRows["MobileNo2"]),
                                LandlineNo = Convert.ToString(objDataRows["LandlineNo"]),
                                FatherName = Convert.ToString(objDataRows["FatherName"]),
                                MotherName = Convert.ToString(objDataRows["MotherName"]),
                                SubjectList = Convert.ToString(objDataRows["ClassSubjectList"]),
                                ClassName = Convert.ToString(objDataRows["ClassMasterName"]),
                                IsActive = Convert.ToInt32(objDataRows["IsActive"]),
                                HaveAppacces= Convert.ToInt32(objDataRows["HaveAppacces"])
                                ,BranchId = Convert.ToInt32(objDataRows["BranchId"])
                                ,BranchName = Convert.ToString(objDataRows["BranchName"])
                                ,Section = Convert.ToString(objDataRows["SectionName"])
                                ,RollNo = Convert.ToString(objDataRows["RollNo"])

                            });
                        }
                    }

                // On the success path responseObject is always a list, possibly empty, and the
                // code and message are whatever the procedure set.
                return new ResponseStudent()
                {
                    responseCode = code,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // On failure the code is "0", the message is the exception text and the list is
                // null. Callers can tell a caught exception from an empty result by this null
                // list.
                return new ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        
        /// <summary>
        /// Sends an action together with school, class, section, branch and student ids to
        /// SP_GETStudentListWithFilter2, and maps the widest column set in this class. Selected id
        /// and date columns are checked for NULL before conversion, so missing values in them do
        /// not fail the whole call.
        /// </summary>
        public ResponseStudent GetStudentListWithFilter2(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            // One try covers the connection, the procedure call and every row conversion, so one
            // bad row makes the whole call return code "0".
            try
            {
                Hashtable htTables = new Hashtable();

                // This needs a live HttpContext and a "Setting" hashtable in Application state, as
                // in GetDeleteStudentList; without either, this line throws and the catch answers.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsStudent = new DataSet();
                string[] TableNames = { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // The ids are sent as Int32 values exactly as held in objStudent. Which of them
                // narrow the result, and for which values, is left to the procedure.
                objSpParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Fills dsStudent from the procedure; @Rcode and @Rmessage are read only after
                // this returns.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter2", dsStudent, TableNames, objSpParameters);

                // A missing output becomes "" through Convert.ToString, not null.
                string code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

                    List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                    // Only a single result table is mapped; any other table count returns an empty
                    // list with the procedure's code and message.
                    if (dsStudent != null && dsStudent.Tables.Count == 1)
                    {
                        foreach (DataRow objDataRows in dsStudent.Tables[0].Rows)
                        {
                            // GenderId, CityId, StateMasterId, CountryMasterId, SectionId,
                            // FeeGroupId and ACID become 0 when NULL. Otherwise each goes through
                            // ToString and back, so a stored 2 becomes "2" and then 2.
                            // StudentMasterId, ClassMasterId, IsActive, HaveAppacces, BranchId,
                            // CategoryId, TransportId and TerminalId have no such check and throw
                            // on NULL. DOB, anniversaryDate and AdmissionDate become null when
                            // NULL, while text columns become "". Some columns map to other
                            // property names, such as AdmissionNumber to AdmissionNo,
                            // ParentsAccountNumber to BankAccountNo and FeeGroup to FeeGroupName,
                            // so a column renamed in the procedure must be renamed in these
                            // strings too.
                            objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                            {
                                StudentId = Convert.ToInt32(objDataRows["StudentMasterId"]),
                                StudentName = Convert.ToString(objDataRows["StudentName"]),
                                EnrollmentNo = Convert.ToString(objDataRows["EnrollmentNo"]),
                                Gender = Convert.ToString(objDataRows["Gender"]),
                                GenderId = (objDataRows["GenderId"] == DBNull.Value || objDataRows["GenderId"] == null)
                                                ? 0 
                                                : Convert.ToInt32(objDataRows["GenderId"].ToString()),
                                CityName = Convert.ToString(objDataRows["CityName"]),
                                CityId = (objDataRows["CityId"] == DBNull.Value || objDataRows["CityId"] == null)
                                                ? 0
                                                : Convert.ToInt32(objDataRows["CityId"].ToString()),                            
                                State = Convert.ToString(objDataRows["StateName"]),
                                StateId = (objDataRows["StateMasterId"] == DBNull.Value || objDataRows["StateMasterId"] == null)
                                                ? 0 
                                                : Convert.ToInt32(objDataRows["StateMasterId"].ToString()),
                                CountryName = Convert.ToString(objDataRows["CountryName"]),
                                CountryId = (objDataRows["CountryMasterId"] == DBNull.Value || objDataRows["CountryMasterId"] == null)
                                                ? 0
                                                : Convert.ToInt32(objDataRows["CountryMasterId"].ToString()),
                                Pincode = Convert.ToString(objDataRows["Pincode"]),                                                                         
                                DOB = (objDataRows["DOB"] == DBNull.Value || objDataRows["DOB"] == null)
                                                ? null
                                                : Convert.ToDateTime(objDataRows["DOB"]).ToString("dd-MM-yyyy"),                           
                                AddressLine1 = Convert.ToString(objDataRows["AddressLine1"]),
                                AddressLine2 = Convert.ToString(objDataRows["AddressLine2"]),
                                MobileNo1 = Convert.ToString(objDataRows["MobileNo1"]),
                                MobileNo2 = Convert.ToString(objDataRows["MobileNo2"]),
                                LandlineNo = Convert.ToString(objDataRows["LandlineNo"]),
                                FatherName = Convert.ToString(objDataRows["FatherName"]),
                                MotherName = Convert.ToString(objDataRows["MotherName"]),
                                SubjectList = Convert.ToString(objDataRows["ClassSubjectList"]),
                                ClassName = Convert.ToString(objDataRows["ClassMasterName"]),
                                ClassId = Convert.ToInt32(objDataRows["ClassMasterId"]),
                                IsActive = Convert.ToInt32(objDataRows["IsActive"]),
                                HaveAppacces = Convert.ToInt32(objDataRows["HaveAppacces"]),
                                BranchId = Convert.ToInt32(objDataRows["BranchId"]),
                                BranchName = Convert.ToString(objDataRows["BranchName"]),
                                Section = Convert.ToString(objDataRows["SectionName"]),
                                SectionId = (objDataRows["SectionId"] == DBNull.Value || objDataRows["SectionId"] == null )
                                                ? 0
                                                : Convert.ToInt32(objDataRows["SectionId"].ToString()),
                                RollNo = Convert.ToString(objDataRows["RollNo"]),
                                AdmissionNo = Convert.ToString(objDataRows["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(objDataRows["AadharNumber"]),
                                BankAccountNo = Convert.ToString(objDataRows["ParentsAccountNumber"]),                                                     
                                AnniversaryDate = (objDataRows["anniversaryDate"] == DBNull.Value || objDataRows["anniversaryDate"] == null)
                                                    ? null
                                                    : Convert.ToDateTime(objDataRows["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = (objDataRows["AdmissionDate"] == DBNull.Value || objDataRows["AdmissionDate"] == null)
                                                    ? null
                                                    : Convert.ToDateTime(objDataRows["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(objDataRows["CategoryId"]),
                                CategoryName = Convert.ToString(objDataRows["CategoryName"]),
                                TransportId = Convert.ToInt32(objDataRows["TransportId"]),
                                TransportName = Convert.ToString(objDataRows["TransportName"]),
                                TerminalId = Convert.ToInt32(objDataRows["TerminalId"]),
                                TerminalName = Convert.ToString(objDataRows["TerminalName"]),
                                FatherJobName = Convert.ToString(objDataRows["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(objDataRows["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(objDataRows["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(objDataRows["MotherMaxQualificationName"]),
                                AdmissionStatus = Convert.ToString(objDataRows["AdmissionStatus"]),
                                FeeGroupId = (objDataRows["FeeGroupId"] == DBNull.Value || objDataRows["FeeGroupId"] == null)
                                                ? 0
                                                : Convert.ToInt32(objDataRows["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(objDataRows["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(objDataRows["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(objDataRows["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(objDataRows["FamilyIdNo"]),
                                ACID = (objDataRows["ACID"] == DBNull.Value || objDataRows["ACID"] == null)
                                                ? 0
                                                : Convert.ToInt32(objDataRows["ACID"].ToString()),
                                HouseName = Convert.ToString(objDataRows["HouseName"]),
                                ImagePath = Convert.ToString(objDataRows["ImagePath"]),

                                StudentType = Convert.ToString(objDataRows["StudentType"]),
                                SRNNo = Convert.ToString(objDataRows["SRNNo"]),
                                SubCategory = Convert.ToString(objDataRows["SubCategory"]),

                                AppDownload = Convert.ToString(objDataRows["AppDownload"]),
                                BranchAddress = Convert.ToString(objDataRows["BranchAddress"]),
                                BranchPhoneNo = Convert.ToString(objDataRows["BranchPhoneNo"]),
                                BranchEmail = Convert.ToString(objDataRows["BranchEmail"]),
                                AffiliationNo = Convert.ToString(objDataRows["AffiliationNo"]),
                                SchoolCode = Convert.ToString(objDataRows["SchoolCode"]),
                                BranchLogo = Convert.ToString(objDataRows["BranchLogo"]),
                                CurrentBatch = Convert.ToString(objDataRows["CurrentBatch"]),
                                CBSERollNo = Convert.ToString(objDataRows["CBSERollNo"]),
                                TeacherSignaturePath = Convert.ToString(objDataRows["TeacherSignaturePath"]),
                                Session = Convert.ToString(objDataRows["Session"]),
                                RegistrationNoix = Convert.ToString(objDataRows["RegistrationNoix"]),
                                RegistrationNox = Convert.ToString(objDataRows["RegistrationNox"])


                            });
                        }
                    }
                
                // A successful call always returns a list here, empty when no rows came back.
                return new ResponseStudent()
                {
                    responseCode = code,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // As in the other methods, a caught exception gives code "0", its message and a
                // null list.
                return new ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }


        /// <summary>
        /// Takes the same six input parameters and applies the same NULL rules as
        /// GetStudentListWithFilter2, but calls SP_GETStudentListWithFilter2WithAllStudents. It
        /// does not read RegistrationNoix or RegistrationNox, so that procedure need not return
        /// those columns, and the two properties keep their defaults.
        /// </summary>
        public ResponseStudent GETStudentListWithFilter2WithAllStudents(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            // Every step through the row mapping is inside this try, so any exception becomes a
            // code "0" response.
            try
            {
                Hashtable htTables = new Hashtable();

                // Needs the same request context and "Setting" entry as the methods above.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsStudent = new DataSet();
                string[] TableNames = { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the procedure name differs from GetStudentListWithFilter2; the parameter
                // set is identical.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter2WithAllStudents", dsStudent, TableNames, objSpParameters);

                // Empty string rather than null when the procedure leaves an output unset.
                string code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));


                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // As above, zero or several result tables leave the list empty.
                if (dsStudent != null && dsStudent.Tables.Count == 1)
                {
                    foreach (DataRow objDataRows in dsStudent.Tables[0].Rows)
                    {
                        // Column names and NULL handling match GetStudentListWithFilter2 column
                        // for column, except for the two registration columns. A column changed in
                        // one mapping therefore needs the same change in the other. A NULL in an
                        // unchecked int column, such as CategoryId or BranchId, throws and fails
                        // the whole call.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                        {
                            StudentId = Convert.ToInt32(objDataRows["StudentMasterId"]),
                            StudentName = Convert.ToString(objDataRows["StudentName"]),
                            EnrollmentNo = Convert.ToString(objDataRows["EnrollmentNo"]),
                            Gender = Convert.ToString(objDataRows["Gender"]),
                            GenderId = (objDataRows["GenderId"] == DBNull.Value || objDataRows["GenderId"] == null)
                                            ? 0
                                            : Convert.ToInt32(objDataRows["GenderId"].ToString()),
                            CityName = Convert.ToString(objDataRows["CityName"]),
                            CityId = (objDataRows["CityId"] == DBNull.Value || objDataRows["CityId"] == null)
                                            ? 0
                                            : Convert.ToInt32(objDataRows["CityId"].ToString()),
                            State = Convert.ToString(objDataRows["StateName"]),
                            StateId = (objDataRows["StateMasterId"] == DBNull.Value || objDataRows["StateMasterId"] == null)
                                            ? 0
                                            : Convert.ToInt32(objDataRows["StateMasterId"].ToString()),
                            CountryName = Convert.ToString(objDataRows["CountryName"]),
                            CountryId = (objDataRows["CountryMasterId"] == DBNull.Value || objDataRows["CountryMasterId"] == null)
                                            ? 0
                                            : Convert.ToInt32(objDataRows["CountryMasterId"].ToString()),
                            Pincode = Convert.ToString(objDataRows["Pincode"]),
                            DOB = (objDataRows["DOB"] == DBNull.Value || objDataRows["DOB"] == null)
                                            ? null
                                            : Convert.ToDateTime(objDataRows["DOB"]).ToString("dd-MM-yyyy"),
                            AddressLine1 = Convert.ToString(objDataRows["AddressLine1"]),
                            AddressLine2 = Convert.ToString(objDataRows["AddressLine2"]),
                            MobileNo1 = Convert.ToString(objDataRows["MobileNo1"]),
                            MobileNo2 = Convert.ToString(objDataRows["MobileNo2"]),
                            LandlineNo = Convert.ToString(objDataRows["LandlineNo"]),
                            FatherName = Convert.ToString(objDataRows["FatherName"]),
                            MotherName = Convert.ToString(objDataRows["MotherName"]),
                            SubjectList = Convert.ToString(objDataRows["ClassSubjectList"]),
                            ClassName = Convert.ToString(objDataRows["ClassMasterName"]),
                            ClassId = Convert.ToInt32(objDataRows["ClassMasterId"]),
                            IsActive = Convert.ToInt32(objDataRows["IsActive"]),
                            HaveAppacces = Convert.ToInt32(objDataRows["HaveAppacces"]),
                            BranchId = Convert.ToInt32(objDataRows["BranchId"]),
                            BranchName = Convert.ToString(objDataRows["BranchName"]),
                            Section = Convert.ToString(objDataRows["SectionName"]),
                            SectionId = (objDataRows["SectionId"] == DBNull.Value || objDataRows["SectionId"] == null)
                                            ? 0
                                            : Convert.ToInt32(objDataRows["SectionId"].ToString()),
                            RollNo = Convert.ToString(objDataRows["RollNo"]),
                            AdmissionNo = Convert.ToString(objDataRows["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(objDataRows["AadharNumber"]),
                            BankAccountNo = Convert.ToString(objDataRows["ParentsAccountNumber"]),
                            AnniversaryDate = (objDataRows["anniversaryDate"] == DBNull.Value || objDataRows["anniversaryDate"] == null)
                                                ? null
                                                : Convert.ToDateTime(objDataRows["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = (objDataRows["AdmissionDate"] == DBNull.Value || objDataRows["AdmissionDate"] == null)
                                                ? null
                                                : Convert.ToDateTime(objDataRows["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(objDataRows["CategoryId"]),
                            CategoryName = Convert.ToString(objDataRows["CategoryName"]),
                            TransportId = Convert.ToInt32(objDataRows["TransportId"]),
                            TransportName = Convert.ToString(objDataRows["TransportName"]),
                            TerminalId = Convert.ToInt32(objDataRows["TerminalId"]),
                            TerminalName = Convert.ToString(objDataRows["TerminalName"]),
                            FatherJobName = Convert.ToString(objDataRows["FatherJobName"]),
                            FatherMaxQualificationName = Convert.ToString(objDataRows["FatherMaxQualificationName"]),
                            MotherJobName = Convert.ToString(objDataRows["MotherJobName"]),
                            MotherMaxQualificationName = Convert.ToString(objDataRows["MotherMaxQualificationName"]),
                            AdmissionStatus = Convert.ToString(objDataRows["AdmissionStatus"]),
                            FeeGroupId = (objDataRows["FeeGroupId"] == DBNull.Value || objDataRows["FeeGroupId"] == null)
                                            ? 0
                                            : Convert.ToInt32(objDataRows["FeeGroupId"].ToString()),
                            FeeGroupName = Convert.ToString(objDataRows["FeeGroup"]),
                            FatherAadharNo = Convert.ToString(objDataRows["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(objDataRows["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(objDataRows["FamilyIdNo"]),
                            ACID = (objDataRows["ACID"] == DBNull.Value || objDataRows["ACID"] == null)
                                            ? 0
                                            : Convert.ToInt32(objDataRows["ACID"].ToString()),
                            HouseName = Convert.ToString(objDataRows["HouseName"]),
                            ImagePath = Convert.ToString(objDataRows["ImagePath"]),

                            StudentType = Convert.ToString(objDataRows["StudentType"]),
                            SRNNo = Convert.ToString(objDataRows["SRNNo"]),
                            SubCategory = Convert.ToString(objDataRows["SubCategory"]),

                            AppDownload = Convert.ToString(objDataRows["AppDownload"]),
                            BranchAddress = Convert.ToString(objDataRows["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(objDataRows["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(objDataRows["BranchEmail"]),
                            AffiliationNo = Convert.ToString(objDataRows["AffiliationNo"]),
                            SchoolCode = Convert.ToString(objDataRows["SchoolCode"]),
                            BranchLogo = Convert.ToString(objDataRows["BranchLogo"]),
                            CurrentBatch = Convert.ToString(objDataRows["CurrentBatch"]),
                            CBSERollNo = Convert.ToString(objDataRows["CBSERollNo"]),
                            TeacherSignaturePath = Convert.ToString(objDataRows["TeacherSignaturePath"]),
                            Session= Convert.ToString(objDataRows["Session"])

                        });
                    }
                }

                // Success returns the procedure's code and message with a list that may be empty
                // but is never null.
                return new ResponseStudent()
                {
                    responseCode = code,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // Failure returns code "0", the exception text and a null list.
                return new ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Sends an action with school, branch, class and section ids to
        /// [dbo].[GETStudentListForCommonQuery] and maps a short column set per student. No student
        /// id is sent. The id is read from a column named StudentId rather than StudentMasterId as
        /// in the other methods.
        /// </summary>
        public ResponseStudent GETStudentListForCommonQuery(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            // The response object is created before the try. The catch replaces it with a fresh
            // object before filling in the failure values.
            ResponseStudent objResponseStudent = new ResponseStudent();
            // The try spans the connection, the procedure call and the mapping, so any failure is
            // answered by the catch below.
            try
            {
                Hashtable htTables = new Hashtable();

                // Depends on HttpContext.Current and the "Setting" hashtable, like the other
                // methods; outside a request this throws.
                CommandExecutor objCommandExecutor = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsStudent = new DataSet();
                string[] TableNames = { "StudentMaster" };

                SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
                // Parameters are added in a different order from the filter methods; the procedure
                // receives them by their names.
                objSpParameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSpParameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objSpParameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSpParameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSpParameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Unlike the other methods, this procedure name carries the dbo schema and
                // brackets.
                objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GETStudentListForCommonQuery]", dsStudent, TableNames, objSpParameters);

                // Either output becomes "" if the procedure does not set it.
                string code = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // Mapping happens only for exactly one result table; otherwise the list stays
                // empty.
                if (dsStudent != null && dsStudent.Tables.Count == 1)
                {
                    foreach (DataRow objDataRows in dsStudent.Tables[0].Rows)
                    {
                        // StudentId and AppAccessId are converted with no NULL check, so a NULL in
                        // either throws and the call returns code "0". DOB becomes null when NULL
                        // and otherwise dd-MM-yyyy text. Text columns become "" when NULL.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                        {
                            StudentId = Convert.ToInt32(objDataRows["StudentId"]),
                            StudentName = Convert.ToString(objDataRows["StudentName"]),
                            FatherName = Convert.ToString(objDataRows["FatherName"]),
                            MotherName = Convert.ToString(objDataRows["MotherName"]),
                            RollNo = Convert.ToString(objDataRows["RollNo"]),
                            Gender = Convert.ToString(objDataRows["Gender"]),
                            MobileNo1 = Convert.ToString(objDataRows["MobileNo1"]),
                            MobileNo2 = Convert.ToString(objDataRows["MobileNo2"]),
                            ImagePath = Convert.ToString(objDataRows["ImagePath"]),
                            ClassName = Convert.ToString(objDataRows["ClassMasterName"]),
                            Section = Convert.ToString(objDataRows["SectionName"]),
                            AdmissionNo = Convert.ToString(objDataRows["AdmissionNumber"]),
                            DOB = (objDataRows["DOB"] == DBNull.Value || objDataRows["DOB"] == null)
                                                ? null
                                                : Convert.ToDateTime(objDataRows["DOB"]).ToString("dd-MM-yyyy"),
                            AddressLine1 = Convert.ToString(objDataRows["AddressLine1"]),
                            AppAccessId = Convert.ToInt32(objDataRows["AppAccessId"])

                        });
                    }
                }

                // The response is filled only after every row has been mapped, so a failure
                // partway through never returns a partial list.
                objResponseStudent.responseCode = code;
                objResponseStudent.responseMessage = message;
                objResponseStudent.responseObject = objStudentList;

                return objResponseStudent;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // A new object replaces the earlier one, and the failure values are set on it:
                // code "0", the exception text and a null list.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;

                return objResponseStudent;
            }
        }



    }
}
