/*
 * Runs student list and label queries against SQL Server stored procedures and returns the results
 * wrapped in ResponseStudent. Each method reads the connection string from the "Setting" hashtable
 * held in the web application state, builds a new CommandExecutor and SpParameters, copies filter
 * values from the incoming Student into input parameters, and adds @Rcode and @Rmessage outputs
 * that become the response code and message. Two methods turn each returned row into a typed
 * Student, and the other three serialize the whole result table into a JSON string carried by a
 * single Student. The methods share nothing except the application settings, so they can be called
 * in any order. Any exception is caught and returned as response code "0" with the exception text
 * and a null responseObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System.Diagnostics;
using System.Web;
using System.Collections;
using System.Configuration;

namespace BusinessLayer.VALRIVEX.API
{
   public partial class Student:Common
    {
        /// <summary>
        /// Returns students that match school, class, section, branch, student id, status and an
        /// optional date range, with one typed Student per returned row. Action is passed through
        /// unchanged, so the procedure decides how to use it. The dates arrive as day-month-year
        /// text and are reordered to year-month-day before they are sent.
        /// </summary>
        public ResponseStudent GetStudentListWithFilter3DateFilterSOLROTIA(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {
                string[] TableNames = { "StudentMaster" };
                // This needs a live request. Outside one, HttpContext.Current is null, and a
                // missing "Setting" entry leaves ht null. In both cases the next dereference
                // throws, no database call is made, and the catch returns code "0".
                Hashtable ht = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnectionString = (string)ht["ConnectionString"];
                CommandExecutor objCommandExecuter = new CommandExecutor(strConnectionString, true);
                DataSet ds = new DataSet();
                SpParameters prm = new SpParameters(RdbmsType.SqlServer);
                prm.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                prm.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                prm.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                prm.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                prm.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // A supplied value must be exactly two-digit day, two-digit month and four-digit
                // year joined by hyphens. ParseExact with "dd-MM-yyyy" rejects slashes,
                // single-digit parts or trailing text with a FormatException, which ends in the
                // catch as code "0".
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    DateTime dFromDate = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The parsed date goes out as text under DbType.String, not as a date type.
                    // Because it is re-formatted, the input order day-month-year reaches the
                    // procedure as year-month-day, with the year moved to the front and the day
                    // moved to the end.
                    prm.Add("@FromDate", DbType.String, dFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // DBNull.Value is used rather than an empty string, so the procedure sees SQL
                    // NULL when no start date was given.
                    prm.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    // ToDate follows the same rule as FromDate but is checked on its own, so
                    // either end can be sent as NULL while the other carries a date.
                    DateTime dToDate = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                     prm.Add("@ToDate", DbType.String, dToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    prm.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                prm.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);

                prm.Add("@StudentStatus", DbType.Int32, objStudent.StudentStatus, ParameterDirection.Input);
                // @Rcode and @Rmessage are declared as outputs with placeholder values. The
                // procedure fills them, and they can only be read after ExecuteDataSet has run.
                prm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter3DateWiseSOLROTIA", ds, TableNames, prm);
                // Convert.ToString turns a null or DBNull output into an empty string, so an unset
                // code or message reaches the caller as "".
                string RCODE = Convert.ToString(prm.GetOutputParamValue("@Rcode"));
                string RMESSEAGE = Convert.ToString(prm.GetOutputParamValue("@Rmessage"));

                // The list is created before the table check. A result with no usable table
                // therefore still returns an empty list, not null, alongside the procedure's code
                // and message.
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // Rows are read only when the procedure returns exactly one table. Zero tables or
                // several tables leave the list empty, while RCODE and RMESSEAGE are still passed
                // on.
                if (ds != null && ds.Tables.Count== 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each row must contain every column named below, or indexing throws and
                        // the whole call returns code "0". Only some id columns and the dates are
                        // guarded: NULL there becomes 0 or null. NULL string columns become empty
                        // strings. A NULL in an unguarded integer, long or boolean column, such as
                        // Cid, HouseId, ClassMasterId, CategoryId, PermanentEducationNum or the
                        // Check flags, makes Convert throw, which fails the whole call rather than
                        // skipping the row. Dates come back as dd-MM-yyyy text, the same format
                        // the filters take.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                        {
                            Cid = Convert.ToInt32(dr["Cid"]),
                            concessionName = Convert.ToString(dr["concessionName"]),
                            HouseId= Convert.ToInt32(dr["HouseId"]),
                            Housename= Convert.ToString(dr["Housename"]),
                            StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            GenderId = (dr["GenderId"] == DBNull.Value || dr["GenderId"] == null) ? 0 : Convert.ToInt32(dr["GenderId"].ToString()),
                            CityName = Convert.ToString(dr["CityName"]),
                            CityId = (dr["CityId"] == DBNull.Value || dr["CityId"] == null) ? 0 : Convert.ToInt32(dr["CityId"].ToString()),
                            State = Convert.ToString(dr["StateName"]),
                            StateId = (dr["StateMasterId"] == DBNull.Value || dr["StateMasterId"] == null) ? 0 : Convert.ToInt32(dr["StateMasterId"].ToString()),
                            CountryName = Convert.ToString(dr["CountryName"]),
                            CountryId = (dr["CountryMasterId"] == DBNull.Value || dr["CountryMasterId"] == null) ? 0 : Convert.ToInt32(dr["CountryMasterId"].ToString()),
                            Pincode = Convert.ToString(dr["Pincode"]),
                            DOB = dr["DOB"] == DBNull.Value || dr["DOB"] == null ? null : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                            AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                            AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                            MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                            LandlineNo = Convert.ToString(dr["LandlineNo"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            Guardian1Name = Convert.ToString(dr["Guardian1Name"]),
                            EducationalBackground = Convert.ToString(dr["EducationalBackground"]),
                            CurrentSchool = Convert.ToString(dr["CurrentSchool"]),
                            SubjectList = Convert.ToString(dr["ClassSubjectList"]),
                            ClassName = Convert.ToString(dr["ClassMasterName"]),
                            ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                            IsActive = Convert.ToInt32(dr["IsActive"]),
                            HaveAppacces = Convert.ToInt32(dr["HaveAppacces"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            Section = Convert.ToString(dr["SectionName"]),
                            SectionId = (dr["SectionId"] == DBNull.Value || dr["SectionId"] == null) ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                            IsDnd = dr["IsDND"] != null && dr["IsDND"] != DBNull.Value ? Convert.ToBoolean(dr["IsDND"]) : false,
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                            AadharNumber = Convert.ToString(dr["AadharNumber"]),
                            BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                            AnniversaryDate = dr["anniversaryDate"] == DBNull.Value || dr["anniversaryDate"] == null ? null : Convert.ToDateTime(dr["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            AdmissionDate = dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null ? null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(dr["CategoryId"]),
                            CategoryName = Convert.ToString(dr["CategoryName"]),
                            TransportId = Convert.ToInt32(dr["TransportId"]),
                            TransportName = Convert.ToString(dr["TransportName"]),
                            TerminalId = Convert.ToInt32(dr["TerminalId"]),
                            TerminalName = Convert.ToString(dr["TerminalName"]),
                            FatherJobName = Convert.ToString(dr["FatherJobName"]),
                            FatherMaxQualificationName = Convert.ToString(dr["FatherMaxQualificationName"]),
                            MotherJobName = Convert.ToString(dr["MotherJobName"]),
                            MotherMaxQualificationName = Convert.ToString(dr["MotherMaxQualificationName"]),
                            AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                            FeeGroupId = (dr["FeeGroupId"] == DBNull.Value || dr["FeeGroupId"] == null) ? 0 : Convert.ToInt32(dr["FeeGroupId"].ToString()),
                            FeeGroupName = Convert.ToString(dr["FeeGroup"]),
                            FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                            ACID = (dr["ACID"] == DBNull.Value || dr["ACID"] == null) ? 0 : Convert.ToInt32(dr["ACID"].ToString()),
                            HouseName = Convert.ToString(dr["HouseName"]),
                            ImagePath = Convert.ToString(dr["ImagePath"]),
                            StudentType = Convert.ToString(dr["StudentType"]),
                            SRNNo = Convert.ToString(dr["SRNNo"]),
                            SubCategory = Convert.ToString(dr["SubCategory"]),
                            AppDownload = Convert.ToString(dr["AppDownload"]),
                            BranchAddress = Convert.ToString(dr["BranchAddress"]),
                            BranchPhoneNo = Convert.ToString(dr["BranchPhoneNo"]),
                            BranchEmail = Convert.ToString(dr["BranchEmail"]),
                            AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                            SchoolCode = Convert.ToString(dr["SchoolCode"]),
                            BranchLogo = Convert.ToString(dr["BranchLogo"]),
                            CurrentBatch = Convert.ToString(dr["CurrentBatch"]),
                            UseTransport = Convert.ToString(dr["UseTransport"]),
                            UseCafeteria = Convert.ToString(dr["UseCafeteria"]),
                            BusNo = Convert.ToString(dr["BusNo"]),
                            SiblingName = Convert.ToString(dr["SiblingName"]),
                            SiblingClass = Convert.ToString(dr["SiblingClass"]),
                            BloodGroup = Convert.ToString(dr["BloodGroup"]),
                            SchoolLoginCode = Convert.ToString(dr["SchoolLoginCode"]),
                            Username = Convert.ToString(dr["Username"]),
                            EmailId = Convert.ToString(dr["EmailId"]),
                            
                            AnnualIncome = Convert.ToString(dr["annualincome"]),
                            HostelNo = Convert.ToString(dr["hostelno"]),
                            RegistrationNoix = Convert.ToString(dr["RegistrationNoix"]),
                            RegistrationNox = Convert.ToString(dr["RegistrationNox"]),
                            FatherImage = Convert.ToString(dr["fatherimage"]),
                            MotherImage = Convert.ToString(dr["motherimage"]),
                            GuardianImage1 = Convert.ToString(dr["GuardianImage1"]),
                            GuardianImage2 = Convert.ToString(dr["GuardianImage2"]),
                            Remarks = Convert.ToString(dr["Remarks"]),
                            ConcessionName = Convert.ToString(dr["ConcessionName"]),
                            CBSERollNoX = Convert.ToString(dr["CBSERollNoX"]),
                            CBSERollNoXII = Convert.ToString(dr["CBSERollNoXII"]),
                            PermanentEducationNum = Convert.ToInt64(dr["PermanentEducationNum"]),
                            ShiftRemarks = Convert.ToString(dr["ShiftRemarks"]),
                            CheckBirthCertificate = Convert.ToBoolean(dr["CheckBirthCertificate"]),
                            CheckAadharCard = Convert.ToBoolean(dr["CheckAadharCard"]),
                            CheckFamilyId = Convert.ToBoolean(dr["CheckFamilyId"]),
                            CheckTC = Convert.ToBoolean(dr["CheckTC"]),
                            CheckStudentImage = Convert.ToBoolean(dr["CheckStudentImage"]),
                            CheckResult = Convert.ToBoolean(dr["CheckResult"]),
                            CheckPENNo = Convert.ToBoolean(dr["CheckPENNo"]),
                            CheckSRNNo = Convert.ToBoolean(dr["CheckSRNNo"]),
                            RoomId = Convert.ToInt32(dr["RoomId"]),
                            RoomNo = Convert.ToString(dr["RoomNo"]),
                            ApaarId=Convert.ToString(dr["ApaarId"])
                        });
                    }
                }

                // On the normal path the code and message are whatever the procedure set, even if
                // it reported a problem. Only a thrown exception produces the fixed code "0".
                return new ResponseStudent { responseCode = RCODE, responseMessage = RMESSEAGE, responseObject = objStudentList };

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Callers can tell a thrown failure from a query that matched no students: the
                // failure has a null responseObject, while no match gives an empty list.
                return new ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };

            }
        }
        /// <summary>
        /// Lists hostel names for one branch, returning one Student per row with only HostelName
        /// and BranchId filled.
        /// </summary>
        public ResponseStudent GetHostelNameForGalbelia(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {
                string[] TableNames = { "StudentMaster" };
                Hashtable ht = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnectionString = (string)ht["ConnectionString"];
                CommandExecutor objCommandExecuter = new CommandExecutor(strConnectionString, true);
                DataSet ds = new DataSet();
                SpParameters prm = new SpParameters(RdbmsType.SqlServer);
                // BranchId is the only input and is sent as given, so an unset value of 0 reaches
                // the procedure unchanged.
                prm.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                prm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetHostelNamesOfGalbelia", ds, TableNames, prm);
                string RCODE = Convert.ToString(prm.GetOutputParamValue("@Rcode"));
                string RMESSEAGE = Convert.ToString(prm.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // The same single-table rule applies: anything other than exactly one table leaves
                // the list empty.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // A NULL HostelName becomes an empty string, but a NULL BranchId makes
                        // Convert.ToInt32 throw and fails the whole call.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                        {
                            HostelName = Convert.ToString(dr["HostelName"]),
                            BranchId = Convert.ToInt32(dr["BranchId"])
                        });
                    }
                }
                return new ResponseStudent { responseCode = RCODE, responseMessage = RMESSEAGE, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // As in the list method, a failure returns code "0", the exception text and no
                // list.
                return new ResponseStudent() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Returns a student report filtered by branch, class, section, house name and hostel name
        /// as raw JSON rather than typed objects. The caller therefore sees exactly the columns the
        /// procedure returns, and no column names are checked here.
        /// </summary>
        public ResponseStudent GetStudentListReportForGalbelia(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;           
            try
            {
                String JsonData = string.Empty;
                string[] TableNames = { "StudentMaster" };
                Hashtable ht = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnectionString = (string)ht["ConnectionString"];
                CommandExecutor objCommandExecuter = new CommandExecutor(strConnectionString, true);
                DataSet ds = new DataSet();
                SpParameters prm = new SpParameters(RdbmsType.SqlServer);
                prm.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                prm.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                prm.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                // This method filters by house and hostel names, sent as strings, rather than by
                // ids.
                prm.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input);
                prm.Add("@HostelName", DbType.String, objStudent.HostelName, ParameterDirection.Input);
                prm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name carries the examptc schema in brackets. The other procedures
                // in this file are named either with dbo or with no schema.
                objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "[examptc].[GetStudentListReportForGalbelia]", ds, TableNames, prm);
                String RCODE = Convert.ToString(prm.GetOutputParamValue("@Rcode"));
                String RMESSEAGE = Convert.ToString(prm.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    // Serialization happens only when exactly one table came back. Otherwise
                    // JsonData keeps its string.Empty start value.
                    if (ds.Tables.Count == 1)
                    {
                        // Json.NET writes a DataTable as an array holding one object per row,
                        // keyed by column name, so an empty table serializes to "[]".
                        JsonData = Newtonsoft.Json.JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    // The list always holds exactly one Student whose only set field is
                    // dtasstring, even when there are no rows.
                    List<BusinessLayer.VALRIVEX.BO.Student> objClassSectionList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                    objClassSectionList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                    {
                        dtasstring = (JsonData == "[]" ? "" : JsonData)

                    });
                    objResponseStudent = new ResponseStudent();
                    objResponseStudent.responseCode = RCODE;
                    objResponseStudent.responseMessage = RMESSEAGE;
                    objResponseStudent.responseObject = objClassSectionList;

                }
                // The response carries the procedure's code and message together with the
                // one-element list.
                return objResponseStudent;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Failures are reported the same way as in the other methods: code "0", the
                // exception text, and a null responseObject.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
        }

        /// <summary>
        /// Returns label data for students in a branch, filtered by class, section, gender, house,
        /// fee group, hostel, admission number and admission status. The result is a JSON string in
        /// the same single-Student shape as the report method.
        /// </summary>
        public ResponseStudent GetStudentDataForLables(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                String JsonData = string.Empty;
                string[] TableNames = { "StudentMaster" };
                Hashtable ht = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnectionString = (string)ht["ConnectionString"];
                CommandExecutor objCommandExecuter = new CommandExecutor(strConnectionString, true);
                DataSet ds = new DataSet();
                SpParameters prm = new SpParameters(RdbmsType.SqlServer);
                prm.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                prm.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                prm.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                // Filter values are taken from the Student object without checks, so an unset
                // property reaches the procedure as whatever value it holds.
                prm.Add("@Gender", DbType.Int32, objStudent.Gender, ParameterDirection.Input);
                prm.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input);
                // The FeeGroup property is what gets sent under the @FeeGroupId name.
                prm.Add("@FeeGroupId", DbType.String, objStudent.FeeGroup, ParameterDirection.Input);
                prm.Add("@HostelId", DbType.String, objStudent.HostelId, ParameterDirection.Input);
                prm.Add("@AdmissionNum", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                prm.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                prm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The output code and message are read only after this call, and the result
                // follows the same one-table rule as the report.
                objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudentDataForLables", ds, TableNames, prm);
                String RCODE = Convert.ToString(prm.GetOutputParamValue("@Rcode"));
                String RMESSEAGE = Convert.ToString(prm.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        // With rows present, this is a JSON array with one object per row, keyed
                        // by the columns the procedure returned.
                        JsonData = Newtonsoft.Json.JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<BusinessLayer.VALRIVEX.BO.Student> objClassSectionList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                    objClassSectionList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                    {
                        dtasstring = (JsonData == "[]" ? "" : JsonData)

                    });
                    objResponseStudent = new ResponseStudent();
                    objResponseStudent.responseCode = RCODE;
                    objResponseStudent.responseMessage = RMESSEAGE;
                    objResponseStudent.responseObject = objClassSectionList;

                }
                // The response always holds one Student whose dtasstring is either "" or the JSON
                // array text.
                return objResponseStudent;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
        }
        /// <summary>
        /// Returns the GetRegStudentDataForLables result for one branch, using only BranchId as
        /// input. The JSON comes back in the same single-Student shape as GetStudentDataForLables.
        /// </summary>
        public ResponseStudent GetRegStudentDataForLables(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                String JsonData = string.Empty;
                string[] TableNames = { "StudentMaster" };
                Hashtable ht = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnectionString = (string)ht["ConnectionString"];
                CommandExecutor objCommandExecuter = new CommandExecutor(strConnectionString, true);
                DataSet ds = new DataSet();
                SpParameters prm = new SpParameters(RdbmsType.SqlServer);
                prm.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                prm.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                prm.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Apart from the procedure name and the single input, the steps match the other
                // label method: run the procedure, read the outputs, then serialize the single
                // table.
                objCommandExecuter.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetRegStudentDataForLables", ds, TableNames, prm);
                String RCODE = Convert.ToString(prm.GetOutputParamValue("@Rcode"));
                String RMESSEAGE = Convert.ToString(prm.GetOutputParamValue("@Rmessage"));
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        JsonData = Newtonsoft.Json.JsonConvert.SerializeObject(ds.Tables[0]);
                    }
                    List<BusinessLayer.VALRIVEX.BO.Student> objClassSectionList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                    objClassSectionList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                    {
                        dtasstring = (JsonData == "[]" ? "" : JsonData)

                    });
                    objResponseStudent = new ResponseStudent();
                    objResponseStudent.responseCode = RCODE;
                    objResponseStudent.responseMessage = RMESSEAGE;
                    objResponseStudent.responseObject = objClassSectionList;

                }
                // On the normal path the response carries the procedure's own code and message,
                // whatever they are.
                return objResponseStudent;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                // Only thrown exceptions reach here, and they are returned as code "0" with the
                // exception text and a null responseObject.
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
        }
    }
}
