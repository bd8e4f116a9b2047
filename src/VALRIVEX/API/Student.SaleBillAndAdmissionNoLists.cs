/*
 * Loads student lists and class subjects by running SQL Server stored procedures and copying each
 * returned row into BO.Student objects, which are wrapped in a ResponseStudent. Every method
 * follows the same path: it reads the connection string from the application-wide settings
 * Hashtable, builds a parameter set, runs the procedure into a DataSet, reads the @Rcode and
 * @Rmessage output values, and maps rows by column name. The shown methods read and write no
 * instance state; each call builds its own executor, DataSet and result list. Any exception is
 * caught and turned into a response with code "0", the exception text and a null object, such as a
 * missing column or a DBNull in a conversion with no guard.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        public ResponseStudent GetStudentListWithFilter4(BO.Student objStudent)
        {
            // Everything, reading the settings included, sits inside the try. A failure anywhere
            // therefore reaches the caller as a code "0" response, not as a thrown exception.
            try
            {
                Hashtable objSetting = new Hashtable();
                // HttpContext.Current is null when no web request is in progress, so calling this
                // outside a request throws here and the catch returns code "0". The "Setting"
                // entry must also be a Hashtable, or the cast fails the same way.
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                // The connection string is looked up on every call, not cached on the instance.
                string strCon = (string)objSetting["ConnectionString"];
                // A new executor is built per call from that connection string, and nothing from
                // it is kept after the method returns.
                CommandExecutor CE = new CommandExecutor(strCon, true);
                DataSet ds = new DataSet();
                // These names are handed to the executor along with the DataSet. The mapping below
                // still reads results by index, Tables[0], not by this name.
                string[] strTable = new string[] { "StudentMaster" };
                // Parameters are built for SQL Server, and the names added below must match the
                // parameters the stored procedure declares.
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Values are taken from objStudent as they are. Ids left at 0 are still sent, and
                // how 0 or the Action text narrows the result is decided inside the procedure, not
                // here.
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                // Both status outputs are added before execution so the procedure can set them.
                // They are read back only after ExecuteDataSet returns.
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ds is not reassigned afterwards, so the rows mapped below are whatever this call
                // puts into that same DataSet object.
                CE.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter4", ds, strTable, sp);
                // Rcode is turned into a string to fit responseCode, the same field the catch
                // fills with the string "0".
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                // Created before the table checks so the success response always carries a list,
                // which may be empty but is never null.
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    // Any other table count, whether zero or more than one, skips mapping
                    // entirely. The caller then gets an empty list with the procedure's code and
                    // message.
                    if (ds.Tables.Count == 1)
                    {
                        // One BO.Student is built per row, in the order the procedure returns
                        // them. Nothing is sorted or de-duplicated here, so duplicate rows give
                        // duplicate students.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Text columns go through Convert.ToString, so a DBNull becomes an
                            // empty string. Guarded id columns (GenderId, CityId, StateMasterId,
                            // CountryMasterId, SectionId, FeeGroupId, ACID) become 0 for DBNull;
                            // otherwise their text is parsed as a whole number. Date columns
                            // become null for DBNull, otherwise dd-MM-yyyy text: a DOB of 7 March
                            // 2010 gives "07-03-2010". Unguarded ints such as ClassMasterId,
                            // CategoryId, TransportId or TerminalId throw on DBNull, which
                            // abandons the whole list. Password is always set to an empty string.
                            objStudentList.Add(new BO.Student
                            {
                                Date = Convert.ToString(row["Date"]),
                                StudentId = Convert.ToInt32(row["StudentMasterId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                Gender = Convert.ToString(row["Gender"]),
                                GenderId = row["GenderId"] == DBNull.Value || row["GenderId"] == null ? 0 : Convert.ToInt32(row["GenderId"].ToString()),
                                CityName = Convert.ToString(row["CityName"]),
                                CityId = row["CityId"] == DBNull.Value || row["CityId"] == null ? 0 : Convert.ToInt32(row["CityId"].ToString()),
                                State = Convert.ToString(row["StateName"]),
                                StateId = row["StateMasterId"] == DBNull.Value || row["StateMasterId"] == null ? 0 : Convert.ToInt32(row["StateMasterId"].ToString()),
                                CountryName = Convert.ToString(row["CountryName"]),
                                CountryId = row["CountryMasterId"] == DBNull.Value || row["CountryMasterId"] == null ? 0 : Convert.ToInt32(row["CountryMasterId"].ToString()),
                                Pincode = Convert.ToString(row["Pincode"]),
                                DOB = row["DOB"] == DBNull.Value || row["DOB"] == null ? (string)null : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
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
                                SectionId = row["SectionId"] == DBNull.Value || row["SectionId"] == null ? 0 : Convert.ToInt32(row["SectionId"].ToString()),
                                RollNo = Convert.ToString(row["RollNo"]),
                                AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                BankAccountNo = Convert.ToString(row["ParentsAccountNumber"]),
                                AnniversaryDate = row["anniversaryDate"] == DBNull.Value || row["anniversaryDate"] == null ? (string)null : Convert.ToDateTime(row["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = row["AdmissionDate"] == DBNull.Value || row["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(row["AdmissionDate"]).ToString("dd-MM-yyyy"),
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
                                FeeGroupId = row["FeeGroupId"] == DBNull.Value || row["FeeGroupId"] == null ? 0 : Convert.ToInt32(row["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(row["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(row["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(row["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(row["FamilyIdNo"]),
                                ACID = row["ACID"] == DBNull.Value || row["ACID"] == null ? 0 : Convert.ToInt32(row["ACID"].ToString()),
                                HouseName = Convert.ToString(row["HouseName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                FatherImage = Convert.ToString(row["FatherImage"]),
                                MotherImage = Convert.ToString(row["MotherImage"]),
                                GuardianImage1 = Convert.ToString(row["GuardianImage1"]),
                                GuardianImage2 = Convert.ToString(row["GuardianImage2"]),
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
                                BoardingPointParents = Convert.ToString(row["BoardingPointParents"]),
                                NOS = Convert.ToString(row["NOS"]),
                                BoardingPointOffice = Convert.ToString(row["BoardingPointOffice"]),
                                TransportChargesPM = Convert.ToString(row["TransportChargesPM"]),
                                IcardstripColour = Convert.ToString(row["IcardstripColour"]),
                                SignatureTransportIncharge = Convert.ToString(row["SignatureTransportIncharge"]),
                                RouteNo = Convert.ToString(row["RouteNo"]),
                                ParentsSignature = Convert.ToString(row["ParentsSignature"]),
                                ParentsName = Convert.ToString(row["ParentsName"]),
                                RelationWithStudent = Convert.ToString(row["RelationWithStudent"])
                            });
                        }
                    }
                }
                // On the normal path the procedure's code and message pass through unchanged
                // together with the list, which can be empty.
                return new ResponseStudent
                {
                    responseCode = code,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception exception)
            {
                StackTrace stackTrace = new StackTrace();
                // The exception text goes to the caller as responseMessage, and responseObject is
                // null rather than an empty list. Callers must therefore check for null before
                // reading it.
                return new ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = exception.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Inside the next method a local variable with this same name hides the property. The list
        /// built there goes into each student's AdmissionList, and this property is neither read
        /// nor assigned by any method here.
        /// </summary>
        public List<BO.AdmissionList> objAdmissionList { get; set; }
        /// <summary>
        /// Looks up students for a school by admission number under the given action. It also
        /// collects the admission numbers from the procedure's second result set, and every
        /// returned student carries that collection in its AdmissionList property.
        /// </summary>
        public ResponseStudent GetStudentListWithFilter3DateFilterbyAdmissionNo(BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string strCon = (string)objSetting["ConnectionString"];
                CommandExecutor CE = new CommandExecutor(strCon, true);
                DataSet ds = new DataSet();
                // Two names are given because this procedure is read as two result sets: students
                // in Tables[0] and admission numbers in Tables[1].
                string[] strTable = new string[] { "StudentMaster", "AdmissionList" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                // The admission number is sent as a string, so leading zeros or letters in it
                // reach the procedure intact.
                sp.Add("@AdmissionNo", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                sp.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                CE.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter3DateWisebyAdmissioNo", ds, strTable, sp);
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // This local is the list handed to each student below; it hides the property of
                // the same name for the rest of the method.
                List<BO.AdmissionList> objAdmissionList = new List<BO.AdmissionList>();
                if (ds != null)
                {
                    // Both Tables[1] and Tables[0] are read inside this block. A result with
                    // exactly one table throws at the first loop and ends in the catch's code "0"
                    // response.
                    if (ds.Tables.Count > 0)
                    {
                        // Admission numbers are gathered first so the complete list exists before
                        // any student object is built and points at it.
                        foreach (DataRow row in ds.Tables[1].Rows)
                        {
                            objAdmissionList.Add(new BO.AdmissionList
                            {
                                AdmissionNumber = Convert.ToString(row["AdmissionNumber"])
                            });
                        }

                        // Students come from the first table. Compared with
                        // GetStudentListWithFilter4, this mapping adds guardian, educational
                        // background, remarks, CBSE roll, PEN and document-check fields, and
                        // leaves out Date and the transport card and boarding fields.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Every student gets the same objAdmissionList instance, not a copy.
                            // With three students and five admission numbers there is one list of
                            // five referenced three times, so changing it through one student
                            // changes it for all. IsDND becomes false on DBNull, while
                            // PermanentEducationNum and the Check columns are converted directly,
                            // so a DBNull in any of them fails the whole call. Lower-case names
                            // such as fatherimage still resolve, because DataRow column lookup
                            // falls back to a case-insensitive match.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(row["StudentMasterId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                Gender = Convert.ToString(row["Gender"]),
                                GenderId = row["GenderId"] == DBNull.Value || row["GenderId"] == null ? 0 : Convert.ToInt32(row["GenderId"].ToString()),
                                CityName = Convert.ToString(row["CityName"]),
                                CityId = row["CityId"] == DBNull.Value || row["CityId"] == null ? 0 : Convert.ToInt32(row["CityId"].ToString()),
                                State = Convert.ToString(row["StateName"]),
                                StateId = row["StateMasterId"] == DBNull.Value || row["StateMasterId"] == null ? 0 : Convert.ToInt32(row["StateMasterId"].ToString()),
                                CountryName = Convert.ToString(row["CountryName"]),
                                CountryId = row["CountryMasterId"] == DBNull.Value || row["CountryMasterId"] == null ? 0 : Convert.ToInt32(row["CountryMasterId"].ToString()),
                                Pincode = Convert.ToString(row["Pincode"]),
                                DOB = row["DOB"] == DBNull.Value || row["DOB"] == null ? (string)null : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
                                AddressLine1 = Convert.ToString(row["AddressLine1"]),
                                AddressLine2 = Convert.ToString(row["AddressLine2"]),
                                MobileNo1 = Convert.ToString(row["MobileNo1"]),
                                MobileNo2 = Convert.ToString(row["MobileNo2"]),
                                LandlineNo = Convert.ToString(row["LandlineNo"]),
                                FatherName = Convert.ToString(row["FatherName"]),
                                MotherName = Convert.ToString(row["MotherName"]),
                                Guardian1Name = Convert.ToString(row["Guardian1Name"]),
                                EducationalBackground = Convert.ToString(row["EducationalBackground"]),
                                CurrentSchool = Convert.ToString(row["CurrentSchool"]),
                                SubjectList = Convert.ToString(row["ClassSubjectList"]),
                                ClassName = Convert.ToString(row["ClassMasterName"]),
                                ClassId = Convert.ToInt32(row["ClassMasterId"]),
                                IsActive = Convert.ToInt32(row["IsActive"]),
                                HaveAppacces = Convert.ToInt32(row["HaveAppacces"]),
                                BranchId = Convert.ToInt32(row["BranchId"]),
                                BranchName = Convert.ToString(row["BranchName"]),
                                Section = Convert.ToString(row["SectionName"]),
                                SectionId = row["SectionId"] == DBNull.Value || row["SectionId"] == null ? 0 : Convert.ToInt32(row["SectionId"].ToString()),
                                IsDnd = row["IsDND"] == DBNull.Value || row["IsDND"] == null ? false : Convert.ToBoolean(row["IsDND"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                BankAccountNo = Convert.ToString(row["ParentsAccountNumber"]),
                                AnniversaryDate = row["anniversaryDate"] == DBNull.Value || row["anniversaryDate"] == null ? (string)null : Convert.ToDateTime(row["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = row["AdmissionDate"] == DBNull.Value || row["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(row["AdmissionDate"]).ToString("dd-MM-yyyy"),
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
                                FeeGroupId = row["FeeGroupId"] == DBNull.Value || row["FeeGroupId"] == null ? 0 : Convert.ToInt32(row["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(row["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(row["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(row["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(row["FamilyIdNo"]),
                                ACID = row["ACID"] == DBNull.Value || row["ACID"] == null ? 0 : Convert.ToInt32(row["ACID"].ToString()),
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
                                FatherImage = Convert.ToString(row["fatherimage"]),
                                MotherImage = Convert.ToString(row["motherimage"]),
                                GuardianImage1 = Convert.ToString(row["GuardianImage1"]),
                                GuardianImage2 = Convert.ToString(row["GuardianImage2"]),
                                Remarks = Convert.ToString(row["Remarks"]),
                                ConcessionName = Convert.ToString(row["ConcessionName"]),
                                CBSERollNoX = Convert.ToString(row["CBSERollNoX"]),
                                CBSERollNoXII = Convert.ToString(row["CBSERollNoXII"]),
                                PermanentEducationNum = Convert.ToInt64(row["PermanentEducationNum"]),
                                ShiftRemarks = Convert.ToString(row["ShiftRemarks"]),
                                CheckBirthCertificate = Convert.ToBoolean(row["CheckBirthCertificate"]),
                                CheckAadharCard = Convert.ToBoolean(row["CheckAadharCard"]),
                                CheckFamilyId = Convert.ToBoolean(row["CheckFamilyId"]),
                                CheckTC = Convert.ToBoolean(row["CheckTC"]),
                                CheckStudentImage = Convert.ToBoolean(row["CheckStudentImage"]),
                                CheckResult = Convert.ToBoolean(row["CheckResult"]),
                                CheckPENNo = Convert.ToBoolean(row["CheckPENNo"]),
                                CheckSRNNo = Convert.ToBoolean(row["CheckSRNNo"]),
                                DeActiveStatus = Convert.ToString(row["DeActiveStatus"]),
                                AdmissionList = objAdmissionList
                            });
                        }
                    }
                }
                // Returned even when the loops add nothing. An empty list here still differs from
                // the catch path, which returns a null object.
                return new ResponseStudent
                {
                    responseCode = code,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception exception)
            {
                StackTrace stackTrace = new StackTrace();
                // Failures end the same way as in the other methods: code "0", the exception text,
                // and a null responseObject.
                return new ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = exception.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Returns students for sale-bill use through SP_GETStudentListWithFilterForSaleBill,
        /// filtered by action, class, section, branch and student id. Its row mapping is narrower
        /// than the other student queries and stops at AppDownload.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterConcatFatherForSaleBillMaster(BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string strCon = (string)objSetting["ConnectionString"];
                CommandExecutor CE = new CommandExecutor(strCon, true);
                DataSet ds = new DataSet();
                string[] strTable = new string[] { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // No @SchoolId is sent here; from this side only the class, section, branch and
                // student ids narrow the query.
                sp.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The same two status outputs are read back after the call, just as in the other
                // methods.
                CE.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterForSaleBill", ds, strTable, sp);
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    // As in GetStudentListWithFilter4, rows are mapped only when exactly one table
                    // comes back. Otherwise the list stays empty.
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // GenderId, CityId, StateMasterId, CountryMasterId and SectionId are
                            // converted here without the DBNull-to-0 guard used in the other
                            // student methods. A single student missing any of them makes the
                            // whole call return code "0" instead of a list. Only the dates,
                            // FeeGroupId and ACID are guarded. Branch details, login, sibling and
                            // image fields other than ImagePath are not filled and keep their
                            // defaults.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(row["StudentMasterId"]),
                                StudentName = Convert.ToString(row["StudentName"]),
                                EnrollmentNo = Convert.ToString(row["EnrollmentNo"]),
                                Gender = Convert.ToString(row["Gender"]),
                                GenderId = Convert.ToInt32(row["GenderId"]),
                                CityName = Convert.ToString(row["CityName"]),
                                CityId = Convert.ToInt32(row["CityId"]),
                                State = Convert.ToString(row["StateName"]),
                                StateId = Convert.ToInt32(row["StateMasterId"]),
                                CountryName = Convert.ToString(row["CountryName"]),
                                CountryId = Convert.ToInt32(row["CountryMasterId"]),
                                Pincode = Convert.ToString(row["Pincode"]),
                                DOB = row["DOB"] == DBNull.Value || row["DOB"] == null ? (string)null : Convert.ToDateTime(row["DOB"]).ToString("dd-MM-yyyy"),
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
                                SectionId = Convert.ToInt32(row["SectionId"]),
                                RollNo = Convert.ToString(row["RollNo"]),
                                AdmissionNo = Convert.ToString(row["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(row["AadharNumber"]),
                                BankAccountNo = Convert.ToString(row["ParentsAccountNumber"]),
                                AnniversaryDate = row["anniversaryDate"] == DBNull.Value || row["anniversaryDate"] == null ? (string)null : Convert.ToDateTime(row["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = row["AdmissionDate"] == DBNull.Value || row["AdmissionDate"] == null ? (string)null : Convert.ToDateTime(row["AdmissionDate"]).ToString("dd-MM-yyyy"),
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
                                FeeGroupId = row["FeeGroupId"] == DBNull.Value || row["FeeGroupId"] == null ? 0 : Convert.ToInt32(row["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(row["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(row["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(row["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(row["FamilyIdNo"]),
                                ACID = row["ACID"] == DBNull.Value || row["ACID"] == null ? 0 : Convert.ToInt32(row["ACID"].ToString()),
                                HouseName = Convert.ToString(row["HouseName"]),
                                ImagePath = Convert.ToString(row["ImagePath"]),
                                StudentType = Convert.ToString(row["StudentType"]),
                                SRNNo = Convert.ToString(row["SRNNo"]),
                                SubCategory = Convert.ToString(row["SubCategory"]),
                                AppDownload = Convert.ToString(row["AppDownload"])
                            });
                        }
                    }
                }
                // The list, which may be empty, is returned with the procedure's own code and
                // message.
                return new ResponseStudent
                {
                    responseCode = code,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception exception)
            {
                StackTrace stackTrace = new StackTrace();
                // The caller gets code "0" with the exception text and a null object.
                return new ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = exception.Message,
                    responseObject = null
                };
            }
        }

        /// <summary>
        /// Lists the subjects of one class in one branch, using BO.Student only as a carrier. Each
        /// item gets ClassSubjectId, SubjectId and SubjectName, and every other property keeps its
        /// default value.
        /// </summary>
        public ResponseStudent GetClassWiseSubjectForToolAssignment(BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = new Hashtable();
                objSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string strCon = (string)objSetting["ConnectionString"];
                CommandExecutor CE = new CommandExecutor(strCon, true);
                DataSet ds = new DataSet();
                string[] strTable = new string[] { "StudentMaster" };
                SpParameters sp = new SpParameters(RdbmsType.SqlServer);
                // Unlike the student queries, no @Action is sent. The procedure receives just the
                // branch and class ids plus the two status outputs.
                sp.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                sp.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                sp.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sp.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is qualified with the ReportCard schema, so SQL Server looks
                // it up in that schema rather than the caller's default one.
                CE.ExecuteDataSet(CommandType.StoredProcedure, "ReportCard.GetClassWiseSubjectForToolAssignment", ds, strTable, sp);
                string code = Convert.ToString(sp.GetOutputParamValue("@Rcode"));
                string message = Convert.ToString(sp.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    // Mapping runs only when exactly one result table is returned; any other count
                    // yields an empty subject list.
                    if (ds.Tables.Count == 1)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // ClassSubjectId and SubjectId are converted directly, so a DBNull in
                            // either throws and the caller gets code "0". A DBNull SubjectName
                            // becomes an empty string instead.
                            objStudentList.Add(new BO.Student
                            {
                                ClassSubjectId = Convert.ToInt32(row["ClassSubjectId"]),
                                SubjectId = Convert.ToInt32(row["SubjectId"]),
                                SubjectName = Convert.ToString(row["SubjectName"]),
                            });
                        }
                    }
                }
                // The subjects are returned in the procedure's row order, with its code and
                // message.
                return new ResponseStudent
                {
                    responseCode = code,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception exception)
            {
                StackTrace stackTrace = new StackTrace();
                // As in the other methods, an exception becomes code "0" with its message and a
                // null object.
                return new ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = exception.Message,
                    responseObject = null
                };
            }
        }
    }
}
